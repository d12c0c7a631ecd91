using System.Data.SqlClient;

namespace SqlConverter.DBConnection {
    /// <summary>
    /// DBConnection 인스턴스를 생성하는 팩토리
    /// </summary>
    class DBConnectionFactory {
        /// <summary>
        /// 스태틱 팩토리 메소드
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static DBConnection CreateInstance(string connectionString, DBType type) {
            // Any type other than remoting gets a direct connection, including values added to the
            // enum later.
            if (type == DBType.REMOTING)
                return new RemotingConnection(connectionString);
            else
                return new DirectConnection(connectionString);
        }
    }
}
