/*
 * Drives the SqlConverter form as a user would. Each test gets a fresh SqlServerStandIn and a
 * newly shown form. It reaches private controls by field name through reflection, clicks menu
 * items and buttons with PerformClick, and reads results from the check lists, list view, code
 * boxes and the _log text. Connect answers the server-setting dialog from a timer, and Filter runs
 * the search menu item; most tests call both, in that order, first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SqlConverter.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// SqlConverter's jobs through its window, as Program starts it, against the SQL Server stand-in.
    /// </summary>
    public class SqlConverterTests : IDisposable
    {
        readonly SqlServerStandIn _server = new SqlServerStandIn();
        readonly SqlConverter.SqlConverter _form = new SqlConverter.SqlConverter();

        public SqlConverterTests()
        {
            _form.Show();
        }

        public void Dispose()
        {
            _form.Dispose();
            _server.Dispose();
        }

        /// <summary>
        /// Reads a private instance field by name from the form or a dialog.
        /// </summary>
        internal static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        T Control<T>(string name)
        {
            return Field<T>(_form, name);
        }

        string Log
        {
            get { return Control<RichTextBox>("_log").Text; }
        }

        static string[] Items(CheckedListBox list)
        {
            return list.Items.Cast<object>().Select(o => o.ToString()).ToArray();
        }

        /// <summary>
        /// 접속정보설정: the dialog opens, gets the connection string and 설정 is clicked.
        /// </summary>
        void Connect(string connectionString)
        {
            // The timer starts before the click because the click opens the dialog and is expected
            // not to return until it closes; the Windows Forms timer ticks on this thread while
            // the dialog's message loop runs.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                Form_ServerSetting dialog = Application.OpenForms.OfType<Form_ServerSetting>().FirstOrDefault(f => f.Visible);
                // Keeps polling every 50 ms until a visible dialog appears.
                if (dialog == null)
                    return;
                // Stopped first so a later tick cannot fill and click a second time.
                timer.Stop();
                Field<TextBox>(dialog, "_tbServerInfomation").Text = connectionString;
                Field<Button>(dialog, "_btnApply").PerformClick();
            };
            timer.Start();
            Control<ToolStripMenuItem>("네뮤ToolStripMenuItem").PerformClick();
            timer.Dispose();
        }

        void Filter()
        {
            Control<ToolStripMenuItem>("rAISEERROR구문찾기ToolStripMenuItem").PerformClick();
        }

        [Fact]
        public void StartShowsTabsPanesAndLog()
        {
            Assert.Equal("SQL Converter", _form.Text);
            Assert.Equal(new[] { "Procedures", "Triggers", "Functions" }, Control<TabControl>("tabControl2").TabPages.Cast<TabPage>().Select(p => p.Text));
            Assert.Equal("원본", Control<GroupBox>("groupBox1").Text);
            Assert.Equal("변환", Control<GroupBox>("groupBox2").Text);
            Assert.Equal("로그", Control<TabPage>("_tabLog").Text);
        }

        [Fact]
        public void ConnectLogsSuccessFailureAndReconnect()
        {
            Connect(_server.ConnectionString);
            Assert.Contains("접속 성공!", Log);
            // A wrong password; the log's second line reports the old connection ended and the
            // third the failure.
            Connect(_server.ConnectionString.Replace("YOUR_PASSWORD", "wrong"));
            string[] lines = Log.Split('\n');
            Assert.Contains("기존 접속을 종료하였습니다.", lines[1]);
            Assert.Contains("접속 실패 - ", lines[2]);
        }

        [Fact]
        public void FilterListsUnconvertedObjectsPerTab()
        {
            Connect(_server.ConnectionString);
            Filter();
            Assert.Equal(new[] { "usp_CheckStock", "usp_DeleteOrder", "usp_SaveOrder" }, Items(Control<CheckedListBox>("checkedListBox1")));
            Assert.Equal(new[] { "trg_Orders_Insert" }, Items(Control<CheckedListBox>("checkedListBox2")));
            Assert.Equal(new[] { "fn_GetPrice" }, Items(Control<CheckedListBox>("checkedListBox3")));
            // The encrypted procedure is logged and left out of the list.
            Assert.Contains("usp_PayrollSecret 프로시져의 텍스트가 없어 변환하지 않았습니다.", Log);
            // Counts are zero-padded to four digits.
            Assert.Contains("결과(프로시져) - 검출 : 0003개", Log);
            Assert.Contains("결과(  함수  ) - 검출 : 0001개", Log);
            // No visible MsgBox means the search finished without a blocking message.
            Assert.DoesNotContain(Application.OpenForms.OfType<SqlConverter.MsgBox.MsgBox>(), f => f.Visible);
        }

        [Fact]
        public void CheckedItemShowsItsText()
        {
            Connect(_server.ConnectionString);
            Filter();
            CheckedListBox list = Control<CheckedListBox>("checkedListBox2");
            // Selecting the trigger shows its original text.
            list.SelectedIndex = 0;
            Assert.Contains("RAISERROR 50006 '음수 수량은 입력할 수 없습니다.'", Control<RichTextBox>("_codeOriginal").Text);
        }

        [Fact]
        public void SelectAllAndClearOnEachTab()
        {
            Connect(_server.ConnectionString);
            Filter();
            foreach (string[] tab in new[] { new[] { "checkedListBox1", "_btnProAllCheck", "_btnProAllUnCheck" }, new[] { "checkedListBox2", "_btnTriAllCheck", "_btnTriAllUnCheck" }, new[] { "checkedListBox3", "_btnFnAllCheck", "_btnFnAllUnCheck" } })
            {
                CheckedListBox list = Control<CheckedListBox>(tab[0]);
                // The list's third parent is its TabPage, which is selected before the buttons are
                // clicked.
                Control<TabControl>("tabControl2").SelectedTab = (TabPage)list.Parent.Parent.Parent;
                Control<Button>(tab[1]).PerformClick();
                Assert.Equal(list.Items.Count, list.CheckedItems.Count);
                Control<Button>(tab[2]).PerformClick();
                Assert.Empty(list.CheckedItems);
            }
        }

        [Fact]
        public void ConvertRewritesCheckedObjectsAndFilterNoLongerListsThem()
        {
            Connect(_server.ConnectionString);
            Filter();
            Control<Button>("_btnProAllCheck").PerformClick();
            // The triggers tab is selected before its check-all button.
            Control<TabControl>("tabControl2").SelectedIndex = 1;
            Control<Button>("_btnTriAllCheck").PerformClick();
            Control<ToolStripMenuItem>("변환하기ToolStripMenuItem").PerformClick();

            ListView converted = Control<ListView>("_lbProcedure");
            Assert.Equal(new[] { "[변환]usp_CheckStock", "[변환]usp_DeleteOrder", "[변환]usp_SaveOrder" }, converted.Items.Cast<ListViewItem>().Select(i => i.Text));
            Assert.Contains("결과(프로시져) - 변환시도 : 0003개   변환 : 0003개", Log);
            converted.Items[2].Selected = true;
            // DoEvents lets the selection handler fill both code boxes.
            Application.DoEvents();
            Assert.Contains("RAISERROR 50001", Control<RichTextBox>("_codeOriginal").Text);
            // The new RAISERROR carries a comment with today's date as yyyy/MM/dd and the
            // statement before the change.
            Assert.Contains("RAISERROR('수량은 0보다 커야 합니다.', 16, 1) -- " + DateTime.Today.ToString("yyyy'/'MM'/'dd") + ":자동화 변경[RAISERROR], 변경전:RAISERROR 50001", Control<RichTextBox>("_codeChange").Text);

            Control<ToolStripMenuItem>("변환하기ToolStripMenuItem").PerformClick();
            // Converting again logs the same result a second time.
            Assert.Equal(2, Log.Split('\n').Count(l => l.Contains("결과(프로시져) - 변환시도 : 0003개   변환 : 0003개")));

            Filter();
            // After conversion the procedures and the trigger are no longer listed; fn_GetPrice
            // was never checked, so it remains.
            Assert.Empty(Control<CheckedListBox>("checkedListBox1").Items);
            Assert.Empty(Control<CheckedListBox>("checkedListBox2").Items);
            Assert.Equal(new[] { "fn_GetPrice" }, Items(Control<CheckedListBox>("checkedListBox3")));
        }

        [Fact]
        public void CloseDisconnects()
        {
            Connect(_server.ConnectionString);
            // The connection is taken before Close so its state can be checked afterwards.
            System.Data.SqlClient.SqlConnection connection = Field<SqlConverter.DBConnection.DBConnection>(_form, "conn").Connection;
            _form.Close();
            Assert.Equal(System.Data.ConnectionState.Closed, connection.State);
        }
    }
}
