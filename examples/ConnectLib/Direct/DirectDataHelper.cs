/*
 * Supplies the data helper for the Direct call type, which runs raw SQL text against SQL Server.
 * The factory takes the connection string from the context's dictionary and hands it to
 * DirectDataHelper, which opens a fresh connection for each call. Only ExecuteScalar(string) and
 * FillDataTable(string) do work; every SpInfo, stored-procedure and DataSet overload throws
 * NotSupportedException.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Melralia.Common.Util;

namespace Melralia.BravoVex.Erpu.ConnectLib.Direct
{
    /// <summary>
    /// The example's plug-in: DatabaseCallType "Direct", query text run over System.Data.SqlClient
    /// with the connection string the caller puts in DataHelperContext.Dictionary.
    /// </summary>
    public class DirectDataHelperFactory : IDataHelperFactory
    {
        public DataHelperBase CreateInstance(DataHelperContext context)
        {
            // The string is copied into the helper once, so changing the dictionary entry later
            // does not affect a helper already created.
            return new DirectDataHelper(context.Dictionary["ConnectionString"]);
        }
    }

    public class DirectDataHelper : DataHelperBase
    {
        private string _connectionString;

        public DirectDataHelper(string connectionString)
        {
            _connectionString = connectionString;
        }

        public override object ExecuteScalar(string cmdText)
        {
            // The using block closes the connection as soon as the scalar has been read, so calls
            // never share a connection.
            using (SqlConnection connection = new SqlConnection(_connectionString))
            {
                connection.Open();
                // ExecuteScalar returns the first column of the first row, or null when the query
                // yields no rows.
                return new SqlCommand(cmdText, connection).ExecuteScalar();
            }
        }

        public override object FillDataTable(string cmdText)
        {
            DataTable table = new DataTable();
            // SqlDataAdapter opens and closes its own connection from the string, and Fill adds
            // the first result set's columns and rows to the empty table.
            new SqlDataAdapter(cmdText, _connectionString).Fill(table);
            return table;
        }

        /// <summary>
        /// These overloads always throw, so callers of this helper must use the two string
        /// overloads above.
        /// </summary>
        public override object ExecuteScalar(SpInfo spInfo) { throw new NotSupportedException(); }
        public override object ExecuteDataReader(SpInfo spInfo) { throw new NotSupportedException(); }
        public override object ExecSp(string spName, object[] parameters) { throw new NotSupportedException(); }
        public override object FillDataTable(SpInfo spInfo) { throw new NotSupportedException(); }
        public override object FillDataSet(string cmdText) { throw new NotSupportedException(); }
        public override object FillDataSet(string spName, object[] parameters) { throw new NotSupportedException(); }
        public override object FillDataSet(SpInfoCollection spInfoCollection) { throw new NotSupportedException(); }
        public override object Save(SpInfo spInfo) { throw new NotSupportedException(); }
        public override object Save(SpInfoCollection spInfoCollection) { throw new NotSupportedException(); }
    }
}
