/*
 * Opens and closes a SqlConnection built from the inherited connection string, reporting success
 * as a bool and writing any exception to the debug output instead of throwing.
 */
using System;
using System.Diagnostics;
using System.Data.SqlClient;

namespace SqlConverter.DBConnection
{
    class DirectConnection : DBConnection
    {
        public DirectConnection(string connectionString)
            :base(connectionString)
        {
        }

        /// <summary>
        /// 데이터베이스 접속
        /// </summary>
        /// <returns></returns>
        public override bool ConnectDatabase()
        {
            try
            {
                Connection = new SqlConnection(ConnectionString);
                Connection.Open();               

                return true;
            }
            catch (Exception ex)
            {
                // On failure Connection is reset to null, so callers must check the false result
                // before using it.
                Connection = null;
                Debug.Write(ex.ToString());

                return false;
            }
        }

        /// <summary>
        /// 데이터베이스 연결 종료
        /// </summary>
        /// <returns></returns>
        public override bool DisconnectDatabase()
        {
            try
            {
                // This assumes ConnectDatabase succeeded: a null Connection throws here, and that
                // is reported as false.
                Connection.Close();
                return true;
            }
            catch (Exception ex)
            {
                Debug.Write(ex.ToString());

                return false;
            }
        }
    }
}
