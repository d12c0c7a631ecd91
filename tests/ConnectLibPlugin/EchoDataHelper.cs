/*
 * Implements a test plug-in whose factory returns a new EchoDataHelper on every call. The helper
 * turns each call it supports into a DataTable built from the arguments it received, so the tests
 * can read back what reached it. FillDataTable(string) echoes the query text as one cell, Save
 * wraps the non-query name and parameters in a ResultData, and FillDataSet adds one table per
 * SpInfo. Every other override throws NotSupportedException.
 */
using System;
using System.Data;
using Melralia.BravoVex.Erpu.ConnectLib;
using Melralia.Common.Util;

namespace ConnectLibPlugin
{
    public class EchoDataHelperFactory : IDataHelperFactory
    {
        public DataHelperBase CreateInstance(DataHelperContext context)
        {
            return new EchoDataHelper();
        }
    }

    /// <summary>
    /// Answers with what it is given, so that the tests can see what reached the plug-in.
    /// A query text "fail" throws.
    /// </summary>
    public class EchoDataHelper : DataHelperBase
    {
        /// <summary>
        /// Builds a table named name with one column per value, named c0, c1 and so on as
        /// Columns.Count grows, and a single row holding the values; for {"A","B"} that is columns
        /// c0 and c1 and one row A, B. A null or empty array gives a table with no columns and no
        /// rows.
        /// </summary>
        static DataTable Row(string name, object[] values)
        {
            DataTable table = new DataTable(name);
            foreach (object value in values ?? new object[0])
                table.Columns.Add("c" + table.Columns.Count);
            if (values != null && values.Length > 0)
                table.Rows.Add(values);
            return table;
        }

        public override object FillDataTable(string cmdText)
        {
            if (cmdText == "fail")
                throw new InvalidOperationException(cmdText);
            return Row("query", new object[] { cmdText });
        }

        public override object Save(SpInfo spInfo)
        {
            // The non-query parameters become the one row of OutParamsSelect, and the tests expect
            // ExecuteNonQuery to hand them back as out parameters; no parameters means no row.
            return new ResultData { Result = true, OutParamsSelect = new ResultTable(Row(spInfo.SpNameNonQuery, (object[])spInfo.SpParamsNonQuery)) };
        }

        public override object FillDataSet(SpInfoCollection spInfoCollection)
        {
            DataSet dataSet = new DataSet();
            // Each SpInfo yields a table named by its SpNameSelect, so table order follows the
            // collection, and a null SpParamsSelect gives an empty table.
            foreach (SpInfo spInfo in spInfoCollection)
                dataSet.Tables.Add(Row(spInfo.SpNameSelect, (object[])spInfo.SpParamsSelect));
            return dataSet;
        }

        public override object ExecuteScalar(string cmdText) { throw new NotSupportedException(); }
        public override object ExecuteScalar(SpInfo spInfo) { throw new NotSupportedException(); }
        public override object ExecuteDataReader(SpInfo spInfo) { throw new NotSupportedException(); }
        public override object ExecSp(string spName, object[] parameters) { throw new NotSupportedException(); }
        public override object FillDataTable(SpInfo spInfo) { throw new NotSupportedException(); }
        public override object FillDataSet(string cmdText) { throw new NotSupportedException(); }
        public override object FillDataSet(string spName, object[] parameters) { throw new NotSupportedException(); }
        public override object Save(SpInfoCollection spInfoCollection) { throw new NotSupportedException(); }
    }
}
