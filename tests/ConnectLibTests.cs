/*
 * Tests DataHelperManager against the EchoDataHelper plug-in. Each test's constructor initializes
 * the static manager with DatabaseCallType "Test", the test host's base directory and an Observer
 * that appends "start" and "end" to _seen. The tests check that a call reaches the plug-in between
 * those two notifications even when it throws, and how ExecuteNonQuery and GetDataSet map their
 * arguments onto SpInfo. They also check that a folder without the plug-in makes initialization
 * throw FileNotFoundException, and which parameter values Save writes to Trace.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Melralia.BravoVex.Erpu.ConnectLib;
using Melralia.Common.Util;
using Xunit;

namespace Tests
{
    /// <summary>
    /// DataHelperManager through the tests' plug-in (Melralia.BravoVex.Erpu.ConnectLib.Test.dll).
    /// </summary>
    public class ConnectLibTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with an empty list.
        /// </summary>
        readonly List<string> _seen = new List<string>();

        class Observer : IDataObserver
        {
            readonly List<string> _seen;
            public Observer(List<string> seen) { _seen = seen; }
            public void ConnectionStart() { _seen.Add("start"); }
            public void ConnectionEnd() { _seen.Add("end"); }
        }

        public ConnectLibTests()
        {
            // Re-initializing per instance points the static manager's observer at this instance's
            // list.
            Initialize(AppDomain.CurrentDomain.BaseDirectory);
        }

        void Initialize(string startupPath)
        {
            DataHelperContext context = new DataHelperContext();
            // Together with StartupPath this selects the plug-in assembly; a folder without it
            // fails, as InitializeFailsWhenPluginFileIsMissing shows.
            context.DatabaseCallType = "Test";
            context.StartupPath = startupPath;
            DataHelperManager.Initialize(context, new Observer(_seen));
        }

        [Fact]
        public void CallGoesToPluginBetweenStartAndEnd()
        {
            DataTable table = DataHelperManager.GetDataTable("SELECT 1");
            // The echo plug-in puts the query text in row 0, column 0.
            Assert.Equal("SELECT 1", table.Rows[0][0]);
            // Exactly one start and one end per call, in that order.
            Assert.Equal(new[] { "start", "end" }, _seen);
        }

        [Fact]
        public void EndStillRunsWhenPluginThrows()
        {
            // The text "fail" makes the plug-in throw; the caller sees the same exception type and
            // end is still recorded.
            Assert.Throws<InvalidOperationException>(() => DataHelperManager.GetDataTable("fail"));
            Assert.Equal(new[] { "start", "end" }, _seen);
        }

        [Fact]
        public void ExecuteNonQueryTakesOutParametersFromFirstRow()
        {
            object[] outParameters;
            // Save's echo puts A, B, C in the first row of OutParamsSelect, ExecuteNonQuery
            // returns that row as outParameters, and the true result comes from Result.
            Assert.True(DataHelperManager.ExecuteNonQuery("usp_Save", new object[] { "A", "B", "C" }, out outParameters));
            Assert.Equal(new object[] { "A", "B", "C" }, outParameters);
            // An empty parameter array gives an echo table without rows, so outParameters comes
            // back null.
            DataHelperManager.ExecuteNonQuery("usp_Save", new object[0], out outParameters);
            Assert.Null(outParameters);
        }

        [Fact]
        public void GetDataSetMakesOneSpInfoPerName()
        {
            // Names and parameter arrays pair by index; the null array for usp_B gives a table
            // with no rows.
            DataSet dataSet = DataHelperManager.GetDataSet(new[] { "usp_A", "usp_B" }, new object[][] { new object[] { "1" }, null });
            Assert.Equal(new[] { "usp_A", "usp_B" }, dataSet.Tables.Cast<DataTable>().Select(t => t.TableName));
            Assert.Equal("1", dataSet.Tables[0].Rows[0][0]);
            Assert.Empty(dataSet.Tables[1].Rows);
        }

        [Fact]
        public void InitializeFailsWhenPluginFileIsMissing()
        {
            // The temp folder holds no plug-in file.
            Assert.Throws<FileNotFoundException>(() => Initialize(Path.GetTempPath()));
        }

        /// <summary>
        /// Only WriteLine is recorded, so each captured entry is one whole trace line.
        /// </summary>
        class Listener : TraceListener
        {
            public readonly List<string> Lines = new List<string>();
            public override void Write(string message) { }
            public override void WriteLine(string message) { Lines.Add(message); }
        }

        [Fact]
        public void TraceOfSaveShowsInsertUpdateAndDeleteParameters()
        {
            DataTable table = new DataTable();
            table.Columns.Add("NM_ITEM");
            table.Rows.Add("updated");
            table.Rows.Add("deleted");
            // AcceptChanges makes both rows Unchanged, so the next edits give one Modified row,
            // one Deleted row whose original value "deleted" is still readable, and one Added row.
            table.AcceptChanges();
            table.Rows[0][0] = "updated2";
            table.Rows[1].Delete();
            table.Rows.Add("inserted");
            SpInfo spInfo = new SpInfo { SpNameInsert = "usp_Ins", SpNameUpdate = "usp_Upd", SpNameDelete = "usp_Del", SpNameNonQuery = "usp_Save", CompanyID = "C01", UserID = "U01", DataValue = table };
            // Expected mapping from the trace: CD_COMPANY takes CompanyID, ID_INSERT and ID_UPDATE
            // take UserID, and NM_ITEM takes the column value; the lower-case cd_company still
            // yields C01.
            spInfo.SpParamsInsert = new[] { "CD_COMPANY", "ID_INSERT", "NM_ITEM", "QT_ITEM" };
            spInfo.SpParamsUpdate = new[] { "cd_company", "ID_UPDATE", "NM_ITEM" };
            spInfo.SpParamsDelete = new[] { "CD_COMPANY", "NM_ITEM" };
            // QT_ITEM has no column in the table, so for inserts its value comes from this
            // DefaultValue of 5.
            spInfo.SpParamsValues[ActionState.Insert, "QT_ITEM"] = new SingleValue { DefaultValue = 5 };

            Listener listener = new Listener();
            // Trace.Listeners is process-wide, so the listener is removed in finally even if Save
            // throws.
            Trace.Listeners.Add(listener);
            try
            {
                DataHelperManager.Save(spInfo);
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }

            // Expected order is insert, update, delete, then the non-query name; only lines
            // starting with "┃sp." are compared.
            Assert.Equal(new[] {
                "┃sp.SpNameInsert = usp_Ins", "┃sp.SpParamsInsert[0] = C01", "┃sp.SpParamsInsert[1] = U01", "┃sp.SpParamsInsert[2] = inserted", "┃sp.SpParamsInsert[3] = 5",
                "┃sp.SpNameUpdate = usp_Upd", "┃sp.SpParamsUpdate[0] = C01", "┃sp.SpParamsUpdate[1] = U01", "┃sp.SpParamsUpdate[2] = updated2",
                "┃sp.SpNameDelete = usp_Del", "┃sp.SpParamsDelete[0] = C01", "┃sp.SpParamsDelete[1] = deleted",
                "┃sp.SpNameNonQuery = usp_Save" }, listener.Lines.Where(l => l.StartsWith("┃sp.")));
        }
    }
}
