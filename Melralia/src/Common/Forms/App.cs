/*
 * Static holder for application-wide database settings and accessors for SystemEnv and DB. The
 * call type defaults to Remoting, the database type to MSSQL, and the connection string starts
 * null; changing the connection string calls DB.ReSet.
 */
using Melralia.Common.Forms;

namespace Melralia.Common.Forms
{
    public static class App
    {
        private static DatabaseCallType dbcallType = DatabaseCallType.Remoting;
        private static DatabaseType dbtype = DatabaseType.MSSQL;
        private static string connectionString = null;
        private static string databaseAddress;

        public static SystemEnv SystemEnv { get { return SystemEnv.GetInstance(); } }
        public static DatabaseCallType DatabaseCallType
        {
            get { return dbcallType; }
            set { dbcallType = value; }
        }
        public static DatabaseType DatabaseType
        {
            get { return dbtype; }
            set { dbtype = value; }
        }
        public static string DatabaseAddress
        {
            get { return databaseAddress; }
            set { databaseAddress = value; }
        }
        public static string ConnectionString
        {
            get { return connectionString; }
            set
            {
                // Assigning an equal string skips ReSet, so only a real change reaches DB.
                if (value != connectionString)
                {
                    connectionString = value;
                    DB.ReSet();
                }
            }
        }
        /// <summary>
        /// Each read calls DB.Getinstance() instead of keeping a reference here.
        /// </summary>
        public static DB DB { get { return DB.Getinstance(); } }
    }
}
