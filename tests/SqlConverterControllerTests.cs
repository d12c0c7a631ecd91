/*
 * Runs FilteringController and ChangeController against a SqlServerStandIn database through a
 * DIRECT DBConnection that the constructor opens and Dispose closes. The filter test collects
 * Detect and Empty events from IsErrorExist. The change tests pass procedure and function texts to
 * ModifyError, collect Change events in _changes, and read back stored definitions with
 * sp_helptext to see what was committed or rolled back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using SqlConverter;
using SqlConverter.DataController;
using SqlConverter.DBConnection;
using SqlConverter.Events;
using Xunit;

namespace Tests
{
    /// <summary>
    /// FilteringController and ChangeController against the SQL Server stand-in.
    /// </summary>
    public class SqlConverterControllerTests : IDisposable
    {
        readonly SqlServerStandIn _server = new SqlServerStandIn();
        readonly DBConnection _conn;
        readonly List<ChangeEventArgs> _changes = new List<ChangeEventArgs>();

        public SqlConverterControllerTests()
        {
            _conn = DBConnectionFactory.CreateInstance(_server.ConnectionString, DBType.DIRECT);
            Assert.True(_conn.ConnectDatabase());
        }

        public void Dispose()
        {
            _conn.DisconnectDatabase();
            _server.Dispose();
        }

        /// <summary>
        /// sp_helptext returns a definition as several rows of text, so they are concatenated in
        /// order.
        /// </summary>
        string HelpText(string name)
        {
            SqlCommand command = new SqlCommand("sp_helptext", _conn.Connection) { CommandType = CommandType.StoredProcedure };
            command.Parameters.AddWithValue("@objname", name);
            string text = string.Empty;
            using (SqlDataReader reader = command.ExecuteReader())
                while (reader.Read())
                    text += reader[0];
            return text;
        }

        void Change(Dictionary<string, string> procedures, Dictionary<string, string> functions)
        {
            ChangeController controller = new ChangeController();
            controller.Change += delegate(object sender, ChangeEventArgs e) { _changes.Add(e); };
            // The triggers argument is passed as null.
            controller.ModifyError(_conn, procedures, null, functions);
        }

        [Fact]
        public void FilterRaisesDetectPerTypeAndEmptyForEncrypted()
        {
            List<FilterEventArgs> detected = new List<FilterEventArgs>();
            List<string> empty = new List<string>();
            FilteringController controller = new FilteringController();
            controller.Detect += delegate(object sender, FilterEventArgs e) { detected.Add(e); };
            controller.Empty += delegate(object sender, EmptyErrorEventArgs e) { empty.Add(e.Name); };
            controller.IsErrorExist(_conn);

            // Only usp_PayrollSecret raises Empty, and it raises no Detect.
            Assert.Equal(new[] { "usp_PayrollSecret" }, empty);
            // Events come grouped as procedures, then triggers, then functions.
            Assert.Equal(new[] { "P", "P", "P", "P", "P", "TR", "TR", "FN", "FN" }, detected.Select(e => e.Type));
            // Every procedure event carries the same AllCount, 6.
            Assert.All(detected.Where(e => e.Type == "P"), e => Assert.Equal(6, e.AllCount));
            FilterEventArgs converted = detected.Single(e => e.Name == "usp_CloseMonth");
            // usp_CloseMonth is classed as RaiserrorFixed, while the trigger is RaiserrorError
            // with one match.
            Assert.Equal(Engine.REGEX_TYPE.RaiserrorFixed, converted.RegexEnum);
            Assert.StartsWith("CREATE PROCEDURE usp_CloseMonth", converted.Contents);
            FilterEventArgs trigger = detected.Single(e => e.Name == "trg_Orders_Insert");
            Assert.Equal(Engine.REGEX_TYPE.RaiserrorError, trigger.RegexEnum);
            Assert.Equal(1, trigger.ThisCount);
            Assert.StartsWith("CREATE TRIGGER [dbo].[trg_Orders_Insert]", trigger.Contents);
        }

        [Fact]
        public void ChangeSkipsKnownStatementErrorAndCommitsTheRest()
        {
            string original = HelpText("usp_SaveOrder");
            // usp_Dropped is expected to fail with the statement-error message and be skipped;
            // usp_SaveOrder with its own text and usp_GetOrder with a [NEOE] schema are expected
            // to succeed.
            Change(new Dictionary<string, string> { { "usp_Dropped", "CREATE PROCEDURE usp_Dropped AS RAISERROR 50009 'x'" }, { "usp_SaveOrder", original },
                { "usp_GetOrder", "CREATE PROCEDURE [NEOE].[usp_GetOrder] AS RAISERROR 50009 'x'" } }, null);

            Assert.StartsWith("[자체 구문 오류]    발생 항목 : usp_Dropped", _changes[0].Contents);
            Assert.Equal(new[] { "usp_SaveOrder", "usp_GetOrder" }, _changes.Where(e => e.Success).Select(e => e.Name));
            // CREATE becomes ALTER, the [NEOE]. prefix is dropped, and RAISERROR 50009 'x' becomes
            // RAISERROR('x', 16, 1).
            Assert.StartsWith("ALTER PROCEDURE  usp_GetOrder AS RAISERROR('x', 16, 1)", HelpText("usp_GetOrder"));
            string altered = HelpText("usp_SaveOrder");
            Assert.StartsWith("ALTER PROCEDURE [dbo].[usp_SaveOrder]", altered);
            // The rewritten statement is followed by a trailing comment.
            Assert.Contains("RAISERROR('수량은 0보다 커야 합니다.', 16, 1) -- ", altered);
        }

        [Fact]
        public void ChangeRollsBackEverythingOnAnyOtherError()
        {
            string original = HelpText("usp_SaveOrder");
            // A function text under the procedure's name is expected to raise a program error, so
            // every change, including usp_SaveOrder, is rolled back and the last event reports the
            // rollback.
            Change(new Dictionary<string, string> { { "usp_SaveOrder", original } },
                new Dictionary<string, string> { { "usp_GetOrder", "CREATE FUNCTION usp_GetOrder() RETURNS INT AS BEGIN RETURN 1 END" } });

            Assert.Contains(_changes, e => e.Contents.StartsWith("[프로그램 오류]    발생 항목 : usp_GetOrder"));
            Assert.Equal("롤백완료", _changes.Last().Contents);
            Assert.Equal(original, HelpText("usp_SaveOrder"));
        }
    }
}
