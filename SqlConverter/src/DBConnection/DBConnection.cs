using System.Data.SqlClient;

namespace SqlConverter.DBConnection
{
    /// <summary>
    /// Holds a connection string and the SqlConnection built from it; subclasses decide how to open
    /// and close it.
    /// </summary>
    public abstract class DBConnection
    {
        /// <summary>
        /// 접속정보
        /// </summary>
        private string _connectionString;

        /// <summary>
        /// 접속 정보 속성
        /// </summary>
        public string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        /// <summary>
        /// DB와의 접속 어댑터
        /// </summary>
        private SqlConnection _connection;

        /// <summary>
        /// DB와의 접속 어댑터 속성
        /// </summary>
        public SqlConnection Connection
        {
            // Null until a successful connect, and reset to null again when the connect fails.
            get { return _connection; }
            set { _connection = value; }
        }

        /// <summary>
        /// 생성자
        /// </summary>
        public DBConnection(string connectionString)
        {
            // Storing the string does not connect; ConnectDatabase must be called before
            // Connection is used.
            ConnectionString = connectionString;
        }

        /// <summary>
        /// 데이터베이스에 연결하는 메소드
        /// </summary>
        public abstract bool ConnectDatabase();

        /// <summary>
        /// 데이터베이스와 연결을 종료하는 메소드
        /// </summary>
        public abstract bool DisconnectDatabase();
    }
}
