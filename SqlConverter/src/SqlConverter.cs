/*
 * A Windows Forms window that scans a database's procedures, triggers and functions for objects
 * the filter controller reports as RaiserrorError matches, then converts the ones the user checks
 * and shows the original and converted text side by side. The work runs in three steps that must
 * come in order. First, the settings dialog builds the connection and sets _isConnected. Next, the
 * filter fills the three checklists and the detected-text dictionaries through control_Detect.
 * Last, the conversion copies the checked entries and passes them to ChangeController, whose
 * control_Change events fill the result lists and the converted-text dictionaries. Nine
 * dictionaries keyed by object name hold the three stages for each object type, and the selection
 * handlers read them to fill the two code panes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using SqlConverter.CodeBox;
// DB 환경 접속정보 설정 클래스
using SqlConverter.Forms;
// DB 엔진 네임스페이스
using SqlConverter.DBConnection;
using SqlConverter.DataController;
using static SqlConverter.DataController.Engine;
// 로깅 네임스페이스
using SqlConverter.LogMaker;

using SqlConverter.MsgBox;
using SqlConverter.Events;
using Melralia.BravoVex.Erpu.ConnectLib;

namespace SqlConverter
{
    /// <summary>
    /// SQL Server 2008 변환 프로그램
    /// </summary>
	public class SqlConverter : System.Windows.Forms.Form , IDataObserver
	{
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 네뮤ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rAISEERROR구문찾기ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 변환하기ToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer3;
        /// <summary>
        /// These list views show the names reported by the conversion, each with the "[변환]" prefix
        /// that control_Change adds and the selection handlers strip again.
        /// </summary>
        private System.Windows.Forms.ListView _lbProcedure;
        private System.Windows.Forms.ColumnHeader _lvProcedureCol;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.ListView _lbTrigger;
        private System.Windows.Forms.ColumnHeader _lvTriggerCol;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.ListView _lbFunction;
        private System.Windows.Forms.ColumnHeader _lbFunctionCol;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage _tabLog;
        /// <summary>
        /// Log pane in the bottom tab. Connecting, filtering and converting each write their
        /// progress and results here through AddLogLine.
        /// </summary>
        private global::SqlConverter.LogMaker.LogEditor _log;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        /// <summary>
        /// _codeOriginal shows the text stored at detection, and _codeChange shows the text
        /// reported by the conversion for the selected object.
        /// </summary>
        private global::SqlConverter.CodeBox.CodeBox _codeOriginal;
        private global::SqlConverter.CodeBox.CodeBox _codeChange;
        private System.Windows.Forms.Button _btnProAllUnCheck;
        private System.Windows.Forms.Button _btnProAllCheck;
        /// <summary>
        /// checkedListBox1, 2 and 3 hold the procedure, trigger and function names found by the
        /// filter. Their item text is also the dictionary key.
        /// </summary>
        private System.Windows.Forms.CheckedListBox checkedListBox1;
        private System.Windows.Forms.Button _btnTriAllUnCheck;
        private System.Windows.Forms.Button _btnTriAllCheck;
        private System.Windows.Forms.CheckedListBox checkedListBox2;
        private System.Windows.Forms.Button _btnFnAllUnCheck;
        private System.Windows.Forms.Button _btnFnAllCheck;
        private System.Windows.Forms.CheckedListBox checkedListBox3;
        /// <summary>
        /// Each of these splits one tab horizontally. Panel1 holds the checklist and its two
        /// buttons, and Panel2 holds the result list. The filter and convert handlers switch which
        /// panel is collapsed.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitProcedure;
        private System.Windows.Forms.SplitContainer splitTrigger;
        private System.Windows.Forms.SplitContainer splitFunction;

        /// <summary>
        /// Maps each object name to the text found by the filter, one dictionary per object type.
        /// control_Detect fills them, and ModifyDictionary and the selection handlers read them.
        /// </summary>
        private Dictionary<string, string> _dicProcedureError;
        private Dictionary<string, string> _dicTriggerError;
        private Dictionary<string, string> _dicFunctionError;
        /// <summary>
        /// The subset of detected entries whose checklist item is checked. ModifyDictionary builds
        /// it, and it is handed to ModifyError.
        /// </summary>
        private Dictionary<string, string> _dicCheckedProcedureError;
        private Dictionary<string, string> _dicCheckedTriggerError;
        private Dictionary<string, string> _dicCheckedFunctionError;
        /// <summary>
        /// Maps each name to the converted text reported by control_Change. Their counts are logged
        /// as the converted totals.
        /// </summary>
        private Dictionary<string, string> _dicChangeProcedureError;
        private Dictionary<string, string> _dicChangeTriggerError;
        private Dictionary<string, string> _dicChangeFunctionError;

        /// <summary>
        /// The current database connection. It is null until a settings dialog is accepted and is
        /// replaced on each later acceptance.
        /// </summary>
        private global::SqlConverter.DBConnection.DBConnection conn;

        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Because components is null here, disposing only reaches base.Dispose, which releases the
		/// child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// Builds the layout. splitContainer3 stacks the work area over the log tab. Inside the
		/// work area, splitContainer1 puts the three object tabs on the left, and splitContainer2
		/// puts the original and converted code boxes on the right. The menu items call
		/// SettingServer_Clicked (also bound to F5), RAISEFilter_Clicked and Change_Clicked.
		/// </summary>
		private void InitializeComponent()
		{
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.네뮤ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rAISEERROR구문찾기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.변환하기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.splitProcedure = new System.Windows.Forms.SplitContainer();
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this._btnProAllUnCheck = new System.Windows.Forms.Button();
            this._btnProAllCheck = new System.Windows.Forms.Button();
            this._lbProcedure = new System.Windows.Forms.ListView();
            this._lvProcedureCol = new System.Windows.Forms.ColumnHeader();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.splitTrigger = new System.Windows.Forms.SplitContainer();
            this._btnTriAllCheck = new System.Windows.Forms.Button();
            this._btnTriAllUnCheck = new System.Windows.Forms.Button();
            this.checkedListBox2 = new System.Windows.Forms.CheckedListBox();
            this._lbTrigger = new System.Windows.Forms.ListView();
            this._lvTriggerCol = new System.Windows.Forms.ColumnHeader();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.splitFunction = new System.Windows.Forms.SplitContainer();
            this._btnFnAllCheck = new System.Windows.Forms.Button();
            this._btnFnAllUnCheck = new System.Windows.Forms.Button();
            this.checkedListBox3 = new System.Windows.Forms.CheckedListBox();
            this._lbFunction = new System.Windows.Forms.ListView();
            this._lbFunctionCol = new System.Windows.Forms.ColumnHeader();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._codeOriginal = new global::SqlConverter.CodeBox.CodeBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this._codeChange = new global::SqlConverter.CodeBox.CodeBox();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this._tabLog = new System.Windows.Forms.TabPage();
            this._log = new global::SqlConverter.LogMaker.LogEditor();
            this.menuStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.splitProcedure.Panel1.SuspendLayout();
            this.splitProcedure.Panel2.SuspendLayout();
            this.splitProcedure.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.splitTrigger.Panel1.SuspendLayout();
            this.splitTrigger.Panel2.SuspendLayout();
            this.splitTrigger.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.splitFunction.Panel1.SuspendLayout();
            this.splitFunction.Panel2.SuspendLayout();
            this.splitFunction.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this._tabLog.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 582);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1158, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.네뮤ToolStripMenuItem,
            this.rAISEERROR구문찾기ToolStripMenuItem,
            this.변환하기ToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1158, 24);
            this.menuStrip1.TabIndex = 2;
            this.menuStrip1.Text = "변환하기";
            // 
            // 네뮤ToolStripMenuItem
            // 
            this.네뮤ToolStripMenuItem.BackColor = System.Drawing.SystemColors.Control;
            this.네뮤ToolStripMenuItem.Name = "네뮤ToolStripMenuItem";
            this.네뮤ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.네뮤ToolStripMenuItem.Size = new System.Drawing.Size(91, 20);
            this.네뮤ToolStripMenuItem.Text = "접속정보설정";
            this.네뮤ToolStripMenuItem.Click += new System.EventHandler(this.SettingServer_Clicked);
            // 
            // rAISEERROR구문찾기ToolStripMenuItem
            // 
            this.rAISEERROR구문찾기ToolStripMenuItem.BackColor = System.Drawing.SystemColors.Control;
            this.rAISEERROR구문찾기ToolStripMenuItem.Name = "rAISEERROR구문찾기ToolStripMenuItem";
            this.rAISEERROR구문찾기ToolStripMenuItem.Size = new System.Drawing.Size(126, 20);
            this.rAISEERROR구문찾기ToolStripMenuItem.Text = "RAISEERROR 필터링";
            this.rAISEERROR구문찾기ToolStripMenuItem.Click += new System.EventHandler(this.RAISEFilter_Clicked);
            // 
            // 변환하기ToolStripMenuItem
            // 
            this.변환하기ToolStripMenuItem.BackColor = System.Drawing.SystemColors.Control;
            this.변환하기ToolStripMenuItem.Name = "변환하기ToolStripMenuItem";
            this.변환하기ToolStripMenuItem.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.변환하기ToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.변환하기ToolStripMenuItem.Text = "변환하기";
            this.변환하기ToolStripMenuItem.Click += new System.EventHandler(this.Change_Clicked);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tabControl2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(1158, 380);
            this.splitContainer1.SplitterDistance = 240;
            this.splitContainer1.TabIndex = 3;
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabPage1);
            this.tabControl2.Controls.Add(this.tabPage2);
            this.tabControl2.Controls.Add(this.tabPage3);
            this.tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl2.Location = new System.Drawing.Point(0, 0);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(240, 380);
            this.tabControl2.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.splitProcedure);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(232, 354);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Procedures";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // splitProcedure
            // 
            this.splitProcedure.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitProcedure.Location = new System.Drawing.Point(3, 3);
            this.splitProcedure.Name = "splitProcedure";
            this.splitProcedure.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitProcedure.Panel1
            // 
            this.splitProcedure.Panel1.Controls.Add(this.checkedListBox1);
            this.splitProcedure.Panel1.Controls.Add(this._btnProAllUnCheck);
            this.splitProcedure.Panel1.Controls.Add(this._btnProAllCheck);
            // 
            // splitProcedure.Panel2
            // 
            this.splitProcedure.Panel2.Controls.Add(this._lbProcedure);
            this.splitProcedure.Size = new System.Drawing.Size(226, 348);
            this.splitProcedure.SplitterDistance = 174;
            this.splitProcedure.TabIndex = 3;
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.Location = new System.Drawing.Point(4, 32);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(218, 148);
            this.checkedListBox1.TabIndex = 0;
            this.checkedListBox1.SelectedIndexChanged += new System.EventHandler(this.checkedListBox1_SelectedIndexChanged);
            // 
            // _btnProAllUnCheck
            // 
            this._btnProAllUnCheck.Location = new System.Drawing.Point(116, 3);
            this._btnProAllUnCheck.Name = "_btnProAllUnCheck";
            this._btnProAllUnCheck.Size = new System.Drawing.Size(106, 23);
            this._btnProAllUnCheck.TabIndex = 2;
            this._btnProAllUnCheck.Text = "선택해제";
            this._btnProAllUnCheck.UseVisualStyleBackColor = true;
            this._btnProAllUnCheck.Click += new System.EventHandler(this._btnProAllUnCheck_Click);
            // 
            // _btnProAllCheck
            // 
            this._btnProAllCheck.Location = new System.Drawing.Point(4, 3);
            this._btnProAllCheck.Name = "_btnProAllCheck";
            this._btnProAllCheck.Size = new System.Drawing.Size(106, 23);
            this._btnProAllCheck.TabIndex = 1;
            this._btnProAllCheck.Text = "전체선택";
            this._btnProAllCheck.UseVisualStyleBackColor = true;
            this._btnProAllCheck.Click += new System.EventHandler(this._btnProAllCheck_Click);
            // 
            // _lbProcedure
            // 
            this._lbProcedure.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._lvProcedureCol});
            this._lbProcedure.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lbProcedure.FullRowSelect = true;
            this._lbProcedure.GridLines = true;
            this._lbProcedure.Location = new System.Drawing.Point(0, 0);
            this._lbProcedure.Name = "_lbProcedure";
            this._lbProcedure.Size = new System.Drawing.Size(226, 170);
            this._lbProcedure.TabIndex = 0;
            this._lbProcedure.UseCompatibleStateImageBehavior = false;
            this._lbProcedure.View = System.Windows.Forms.View.Details;
            this._lbProcedure.SelectedIndexChanged += new System.EventHandler(this._lbProcedure_SelectedIndexChanged);
            // 
            // _lvProcedureCol
            // 
            this._lvProcedureCol.Text = "목록";
            this._lvProcedureCol.Width = 236;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.splitTrigger);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(232, 354);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Triggers";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // splitTrigger
            // 
            this.splitTrigger.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitTrigger.Location = new System.Drawing.Point(3, 3);
            this.splitTrigger.Name = "splitTrigger";
            this.splitTrigger.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitTrigger.Panel1
            // 
            this.splitTrigger.Panel1.Controls.Add(this._btnTriAllCheck);
            this.splitTrigger.Panel1.Controls.Add(this._btnTriAllUnCheck);
            this.splitTrigger.Panel1.Controls.Add(this.checkedListBox2);
            // 
            // splitTrigger.Panel2
            // 
            this.splitTrigger.Panel2.Controls.Add(this._lbTrigger);
            this.splitTrigger.Size = new System.Drawing.Size(226, 348);
            this.splitTrigger.SplitterDistance = 164;
            this.splitTrigger.TabIndex = 6;
            // 
            // _btnTriAllCheck
            // 
            this._btnTriAllCheck.Location = new System.Drawing.Point(4, 3);
            this._btnTriAllCheck.Name = "_btnTriAllCheck";
            this._btnTriAllCheck.Size = new System.Drawing.Size(106, 23);
            this._btnTriAllCheck.TabIndex = 4;
            this._btnTriAllCheck.Text = "전체선택";
            this._btnTriAllCheck.UseVisualStyleBackColor = true;
            this._btnTriAllCheck.Click += new System.EventHandler(this._btnTriAllCheck_Click);
            // 
            // _btnTriAllUnCheck
            // 
            this._btnTriAllUnCheck.Location = new System.Drawing.Point(116, 3);
            this._btnTriAllUnCheck.Name = "_btnTriAllUnCheck";
            this._btnTriAllUnCheck.Size = new System.Drawing.Size(106, 23);
            this._btnTriAllUnCheck.TabIndex = 5;
            this._btnTriAllUnCheck.Text = "선택해제";
            this._btnTriAllUnCheck.UseVisualStyleBackColor = true;
            this._btnTriAllUnCheck.Click += new System.EventHandler(this._btnTriAllUnCheck_Click);
            // 
            // checkedListBox2
            // 
            this.checkedListBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkedListBox2.FormattingEnabled = true;
            this.checkedListBox2.Location = new System.Drawing.Point(4, 32);
            this.checkedListBox2.Name = "checkedListBox2";
            this.checkedListBox2.Size = new System.Drawing.Size(218, 132);
            this.checkedListBox2.TabIndex = 3;
            this.checkedListBox2.SelectedIndexChanged += new System.EventHandler(this.checkedListBox2_SelectedIndexChanged);
            // 
            // _lbTrigger
            // 
            this._lbTrigger.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._lvTriggerCol});
            this._lbTrigger.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lbTrigger.FullRowSelect = true;
            this._lbTrigger.GridLines = true;
            this._lbTrigger.Location = new System.Drawing.Point(0, 0);
            this._lbTrigger.Name = "_lbTrigger";
            this._lbTrigger.Size = new System.Drawing.Size(226, 180);
            this._lbTrigger.TabIndex = 1;
            this._lbTrigger.UseCompatibleStateImageBehavior = false;
            this._lbTrigger.View = System.Windows.Forms.View.Details;
            this._lbTrigger.SelectedIndexChanged += new System.EventHandler(this._lbTrigger_SelectedIndexChanged);
            // 
            // _lvTriggerCol
            // 
            this._lvTriggerCol.Text = "목록";
            this._lvTriggerCol.Width = 236;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.splitFunction);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(232, 354);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Functions";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // splitFunction
            // 
            this.splitFunction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitFunction.Location = new System.Drawing.Point(3, 3);
            this.splitFunction.Name = "splitFunction";
            this.splitFunction.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitFunction.Panel1
            // 
            this.splitFunction.Panel1.Controls.Add(this._btnFnAllCheck);
            this.splitFunction.Panel1.Controls.Add(this._btnFnAllUnCheck);
            this.splitFunction.Panel1.Controls.Add(this.checkedListBox3);
            // 
            // splitFunction.Panel2
            // 
            this.splitFunction.Panel2.Controls.Add(this._lbFunction);
            this.splitFunction.Size = new System.Drawing.Size(226, 348);
            this.splitFunction.SplitterDistance = 174;
            this.splitFunction.TabIndex = 6;
            // 
            // _btnFnAllCheck
            // 
            this._btnFnAllCheck.Location = new System.Drawing.Point(5, 3);
            this._btnFnAllCheck.Name = "_btnFnAllCheck";
            this._btnFnAllCheck.Size = new System.Drawing.Size(106, 23);
            this._btnFnAllCheck.TabIndex = 4;
            this._btnFnAllCheck.Text = "전체선택";
            this._btnFnAllCheck.UseVisualStyleBackColor = true;
            this._btnFnAllCheck.Click += new System.EventHandler(this._btnFnAllCheck_Click);
            // 
            // _btnFnAllUnCheck
            // 
            this._btnFnAllUnCheck.Location = new System.Drawing.Point(117, 3);
            this._btnFnAllUnCheck.Name = "_btnFnAllUnCheck";
            this._btnFnAllUnCheck.Size = new System.Drawing.Size(106, 23);
            this._btnFnAllUnCheck.TabIndex = 5;
            this._btnFnAllUnCheck.Text = "선택해제";
            this._btnFnAllUnCheck.UseVisualStyleBackColor = true;
            this._btnFnAllUnCheck.Click += new System.EventHandler(this._btnFnAllUnCheck_Click);
            // 
            // checkedListBox3
            // 
            this.checkedListBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkedListBox3.FormattingEnabled = true;
            this.checkedListBox3.Location = new System.Drawing.Point(3, 32);
            this.checkedListBox3.Name = "checkedListBox3";
            this.checkedListBox3.Size = new System.Drawing.Size(220, 148);
            this.checkedListBox3.TabIndex = 3;
            this.checkedListBox3.SelectedIndexChanged += new System.EventHandler(this.checkedListBox3_SelectedIndexChanged);
            // 
            // _lbFunction
            // 
            this._lbFunction.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._lbFunctionCol});
            this._lbFunction.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lbFunction.FullRowSelect = true;
            this._lbFunction.GridLines = true;
            this._lbFunction.Location = new System.Drawing.Point(0, 0);
            this._lbFunction.Name = "_lbFunction";
            this._lbFunction.Size = new System.Drawing.Size(226, 170);
            this._lbFunction.TabIndex = 2;
            this._lbFunction.UseCompatibleStateImageBehavior = false;
            this._lbFunction.View = System.Windows.Forms.View.Details;
            this._lbFunction.SelectedIndexChanged += new System.EventHandler(this._lbFunction_SelectedIndexChanged);
            // 
            // _lbFunctionCol
            // 
            this._lbFunctionCol.Text = "목록";
            this._lbFunctionCol.Width = 236;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.groupBox1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.groupBox2);
            this.splitContainer2.Size = new System.Drawing.Size(914, 380);
            this.splitContainer2.SplitterDistance = 435;
            this.splitContainer2.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._codeOriginal);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(435, 380);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "원본";
            // 
            // _codeOriginal
            // 
            this._codeOriginal.Dock = System.Windows.Forms.DockStyle.Fill;
            this._codeOriginal.Location = new System.Drawing.Point(3, 17);
            this._codeOriginal.Name = "_codeOriginal";
            this._codeOriginal.Size = new System.Drawing.Size(429, 360);
            this._codeOriginal.TabIndex = 0;
            this._codeOriginal.Text = "";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this._codeChange);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(475, 380);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "변환";
            // 
            // _codeChange
            // 
            this._codeChange.Dock = System.Windows.Forms.DockStyle.Fill;
            this._codeChange.Location = new System.Drawing.Point(3, 17);
            this._codeChange.Name = "_codeChange";
            this._codeChange.Size = new System.Drawing.Size(469, 360);
            this._codeChange.TabIndex = 0;
            this._codeChange.Text = "";
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 24);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.splitContainer1);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.tabControl1);
            this.splitContainer3.Size = new System.Drawing.Size(1158, 558);
            this.splitContainer3.SplitterDistance = 380;
            this.splitContainer3.TabIndex = 4;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this._tabLog);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1158, 174);
            this.tabControl1.TabIndex = 0;
            // 
            // _tabLog
            // 
            this._tabLog.Controls.Add(this._log);
            this._tabLog.Location = new System.Drawing.Point(4, 22);
            this._tabLog.Name = "_tabLog";
            this._tabLog.Padding = new System.Windows.Forms.Padding(3);
            this._tabLog.Size = new System.Drawing.Size(1150, 148);
            this._tabLog.TabIndex = 0;
            this._tabLog.Text = "로그";
            this._tabLog.UseVisualStyleBackColor = true;
            // 
            // _log
            // 
            this._log.BackColor = System.Drawing.Color.White;
            this._log.Dock = System.Windows.Forms.DockStyle.Fill;
            this._log.Location = new System.Drawing.Point(3, 3);
            this._log.Name = "_log";
            this._log.Size = new System.Drawing.Size(1144, 142);
            this._log.TabIndex = 0;
            this._log.Text = "";
            // 
            // SqlConverter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1158, 604);
            this.Controls.Add(this.splitContainer3);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.KeyPreview = true;
            this.Name = "SqlConverter";
            this.Text = "SQL Converter";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.tabControl2.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.splitProcedure.Panel1.ResumeLayout(false);
            this.splitProcedure.Panel2.ResumeLayout(false);
            this.splitProcedure.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.splitTrigger.Panel1.ResumeLayout(false);
            this.splitTrigger.Panel2.ResumeLayout(false);
            this.splitTrigger.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.splitFunction.Panel1.ResumeLayout(false);
            this.splitFunction.Panel2.ResumeLayout(false);
            this.splitFunction.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this._tabLog.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion



        #region 전역 변수
        /// <summary>
        /// DB 접속 정보
        /// </summary>
        internal string ConnectionString { get; private set; }
        #endregion

        /// <summary>
        /// DB 접속 확인
        /// </summary>
        private Boolean _isConnected = false;

        /// <summary>
        /// 생성자
        /// </summary>
        public SqlConverter()
        {
            // Panel2 of each split is collapsed at start, so only the checklists show.
            // Change_Clicked reveals the result lists.
            InitializeComponent();
            // tabControl1 has the log tab as its only page, so index 0 shows the log.
            tabControl1.SelectedIndex = 0;
            // 로그인 정보 초기 세팅
            ConnectionString = "Data Source=localhost;User ID=db_user;Password=<password>;Initial Catalog=sample_db";


            // All nine dictionaries are created here, so the Clear calls in the click handlers can
            // run before any scan has happened.
            _dicProcedureError = new Dictionary<string, string>();
            _dicTriggerError = new Dictionary<string, string>();
            _dicFunctionError = new Dictionary<string, string>();

            _dicChangeProcedureError = new Dictionary<string, string>();
            _dicChangeTriggerError = new Dictionary<string, string>();
            _dicChangeFunctionError = new Dictionary<string, string>();

            _dicCheckedProcedureError = new Dictionary<string, string>();
            _dicCheckedTriggerError = new Dictionary<string, string>();
            _dicCheckedFunctionError = new Dictionary<string, string>();



            // With Panel2 collapsed, the checklist and buttons in Panel1 fill the whole tab.
            splitProcedure.Panel2Collapsed = true;
            splitTrigger.Panel2Collapsed = true;
            splitFunction.Panel2Collapsed = true;

        }
        /// <summary>
        /// DB Connection 인스턴스 생성
        /// </summary>
        private void InitializeConnection()
        {
            // The old connection is closed before it is replaced, so repeated setting changes do
            // not leave connections open.
            if (conn != null)
            {
                // DisconnectDatabase runs before the field is overwritten. Once conn is replaced,
                // the old object is no longer reachable from this form.
                conn.DisconnectDatabase();
                _log.AddLogLine("기존 접속을 종료하였습니다.");
            }

            // A new connection object is built from the current ConnectionString on each call,
            // with DBType.DIRECT as its kind.
            conn = DBConnectionFactory.CreateInstance(ConnectionString, DBType.DIRECT);

            // The flag follows the latest attempt. A failed reconnect blocks filtering even if an
            // earlier connection had succeeded.
            if (conn.ConnectDatabase())
            {
                _log.AddLogLine("접속 성공!");
                _isConnected = true;
            }
            else
            {
                _log.AddLogLine("접속 실패 - (접속정보를 다시 확인하시기 바랍니다.)");
                _isConnected = false;
            }
        }

        #region 메뉴 클릭 핸들러
        /// <summary>
        /// Opened from the first menu item or F5. The modal dialog blocks until it closes, and its
        /// ConnectionString is read afterwards.
        /// </summary>
        private void SettingServer_Clicked(object sender, EventArgs e)
        {
            Form_ServerSetting frm = new Form_ServerSetting();
            frm.ShowDialog();

            // Settings are applied only when the dialog is accepted. Cancelling keeps the current
            // connection string and connection.
            if (frm.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                // 세팅정보 갱신
                ConnectionString = frm.ConnectionString;
                // Connecting right away means a wrong connection string shows up in the log as a
                // failure and leaves _isConnected false.
                InitializeConnection();
            }
        }

        /// <summary>
        /// RAISEERROR 필터링 메서드
        /// </summary>
        /// <param name="sender">이벤트 기동 주체</param>
        /// <param name="e">이벤트 인자</param>
        private void RAISEFilter_Clicked(object sender, EventArgs e)
        {
            // The filter needs an open connection. _isConnected is set only by
            // InitializeConnection, so the settings dialog must have been accepted and the connect
            // must have succeeded first.
            if (!_isConnected)
            {
                // Returning here leaves the lists, dictionaries and panels from any earlier scan
                // as they were.
                MessageBox.Show("DB 와 연결되지 않았습니다. 접속정보를 확인하시기 바랍니다.");
                return;
            }

            // Every list and dictionary is reset before a new scan, so the results always describe
            // the latest scan only. The result panes are hidden again until the next conversion.
            splitProcedure.Panel2Collapsed = true;
            splitTrigger.Panel2Collapsed = true;
            splitFunction.Panel2Collapsed = true;
            // Un-collapsing Panel1 brings back the checklists that Change_Clicked hid.
            splitProcedure.Panel1Collapsed = false;
            splitTrigger.Panel1Collapsed = false;
            splitFunction.Panel1Collapsed = false;

            // The checklists are emptied along with the dictionaries cleared next, since
            // control_Detect refills both from the same events.
            checkedListBox1.Items.Clear();
            checkedListBox2.Items.Clear();
            checkedListBox3.Items.Clear();

            // These must be empty before the scan because control_Detect uses Dictionary.Add,
            // which throws on a name left over from the previous scan.
            _dicProcedureError.Clear();
            _dicTriggerError.Clear();
            _dicFunctionError.Clear();


            _dicCheckedProcedureError.Clear();
            _dicCheckedTriggerError.Clear();
            _dicCheckedFunctionError.Clear();

            // Converted text from an earlier conversion is dropped, so a selection handler cannot
            // show it against names detected by this scan.
            _dicChangeProcedureError.Clear();
            _dicChangeTriggerError.Clear();
            _dicChangeFunctionError.Clear();

            _log.AddLogLine("RAISEERROE 필터링을 시작합니다.");
            // A new controller is created on each click, so the handlers attached here belong to
            // this scan only.
            FilteringController controller = new FilteringController();
            controller.Detect += new FilterEventHandler(control_Detect);
            controller.Empty += new EmptyErrorEventHandler(control_Empty);

            // Detection results arrive through control_Detect and control_Empty while this call
            // runs. The counts logged below are read only after it returns.
            controller.IsErrorExist(conn);


            _log.AddLogLine("RAISEERROE 필터링이 완료 되었습니다.");
            // The {0:0000} format pads to four digits, so 7 is logged as "0007". Counts above 9999
            // print in full.
            _log.AddLogLine(string.Format("결과(프로시져) - 검출 : {0:0000}개", _dicProcedureError.Count));
            _log.AddLogLine(string.Format("결과( 트리거 ) - 검출 : {0:0000}개", _dicTriggerError.Count));
            _log.AddLogLine(string.Format("결과(  함수  ) - 검출 : {0:0000}개", _dicFunctionError.Count));

            // This closes the progress message that control_Detect keeps replacing during the
            // scan.
            MsgHandler.CloseMsg();
        } // method end

        /// <summary>
        /// RAISEERROR 변환
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Change_Clicked(object sender, EventArgs e)
        {
            // The checklists are hidden and the "[변환]" result lists hidden by the constructor and
            // by the filter become visible. Mono does not un-collapse the other panel by itself.
            splitProcedure.Panel1Collapsed = true;
            splitTrigger.Panel1Collapsed = true;
            splitFunction.Panel1Collapsed = true;
            splitProcedure.Panel2Collapsed = false;
            splitTrigger.Panel2Collapsed = false;
            splitFunction.Panel2Collapsed = false;


            // The result lists are emptied so that only names reported by this conversion appear
            // in them.
            RemoveViewItem(_lbProcedure);
            RemoveViewItem(_lbTrigger);
            RemoveViewItem(_lbFunction);

            // The results of an earlier conversion are dropped, so converting again without a new
            // filter starts from the current checks.
            _dicCheckedProcedureError.Clear();
            _dicCheckedTriggerError.Clear();
            _dicCheckedFunctionError.Clear();

            _dicChangeProcedureError.Clear();
            _dicChangeTriggerError.Clear();
            _dicChangeFunctionError.Clear();

            // ModifyDictionary copies the checked names into the _dicChecked* dictionaries. Those
            // dictionaries are what ModifyError receives, so this call must run before it.
            ModifyDictionary();

            _log.AddLogLine("RAISEERROE 변환 작업을 시작합니다.");
            // A fresh controller on each click keeps control_Change from being attached twice to
            // one controller.
            ChangeController controller = new ChangeController();
            controller.Change += new ChangeEventHandler(control_Change);
            // control_Change fills the _dicChange* dictionaries and the result lists during this
            // call. The "변환시도" and "변환" counts below compare how many items were sent with how
            // many were reported back.
            controller.ModifyError(conn, _dicCheckedProcedureError, _dicCheckedTriggerError, _dicCheckedFunctionError);

            // Example: if 4 procedures are checked and 3 are reported back, the log shows "변환시도 :
            // 0004개   변환 : 0003개".
            _log.AddLogLine("RAISEERROE 변환 작업이 완료되었습니다.");
            _log.AddLogLine(string.Format("결과(프로시져) - 변환시도 : {0:0000}개   변환 : {1:0000}개", _dicCheckedProcedureError.Count, _dicChangeProcedureError.Count));
            _log.AddLogLine(string.Format("결과( 트리거 ) - 변환시도 : {0:0000}개   변환 : {1:0000}개", _dicCheckedTriggerError.Count, _dicChangeTriggerError.Count));
            _log.AddLogLine(string.Format("결과(  함수  ) - 변환시도 : {0:0000}개   변환 : {1:0000}개", _dicCheckedFunctionError.Count, _dicChangeFunctionError.Count));

            // This closes the last progress or rollback message shown by control_Change.
            MsgHandler.CloseMsg();
           
        }

        /// <summary>
        /// 사전 수정
        /// </summary>
        private void ModifyDictionary()
        {
            // 프로시져
            for (int i = 0; i < checkedListBox1.Items.Count; i++)
            {
                // Only fully Checked items count. The ContainsKey guard skips any list entry that
                // has no detected text. The _dicChecked* dictionaries are cleared before each
                // conversion by Change_Clicked.
                if (checkedListBox1.GetItemCheckState(i) == CheckState.Checked)
                {
                    // Items were added as e.Name strings, so ToString returns the same name used
                    // as the key. Example: with three items and only the first and last checked,
                    // two entries are copied.
                    string key = checkedListBox1.Items[i].ToString();
                    if (_dicProcedureError.ContainsKey(key))
                        _dicCheckedProcedureError.Add(key, _dicProcedureError[key]);
                }
            }

            // 트리거
            for (int i = 0; i < checkedListBox2.Items.Count; i++)
            {
                // Triggers follow the same rule, reading from _dicTriggerError.
                if (checkedListBox2.GetItemCheckState(i) == CheckState.Checked)
                {
                    string key = checkedListBox2.Items[i].ToString();
                    if (_dicTriggerError.ContainsKey(key))
                        _dicCheckedTriggerError.Add(key, _dicTriggerError[key]);
                }
            }

            // 함수
            for (int i = 0; i < checkedListBox3.Items.Count; i++)
            {
                // Functions follow the same rule, reading from _dicFunctionError.
                if (checkedListBox3.GetItemCheckState(i) == CheckState.Checked)
                {
                    string key = checkedListBox3.Items[i].ToString();
                    if (_dicFunctionError.ContainsKey(key))
                        _dicCheckedFunctionError.Add(key, _dicFunctionError[key]);
                }
            }
        }

        #endregion

        #region 이벤트 핸들러

        /// <summary>
        /// Wired to the filter controller's Empty event in RAISEFilter_Clicked. It only logs, so
        /// the object gets no checklist entry and cannot be picked for conversion.
        /// </summary>
        private void control_Empty(object sender, EmptyErrorEventArgs e)
        {
            // This is raised for an object whose text came back empty. The message names the
            // object and says it was not converted. The wording says procedure regardless of the
            // object's type.
            _log.AddLogLine(string.Format(" {0} 프로시져의 텍스트가 없어 변환하지 않았습니다. ", e.Name));
        }

        /// <summary>
        /// 검출 이벤트 핸들러
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void control_Detect(object sender, FilterEventArgs e)
        {
            // Type codes are "P" for procedures, "TR" for triggers and "FN" for functions. Any
            // other code is ignored without a message.
            switch (e.Type)
            {
                case "P":
                    // The progress text is rebuilt on every event. {0:00000} pads the current
                    // index to five digits, so 42 shows as "00042".
                    MsgHandler.ShowMsg(string.Format(" 모든 프로시져 내의 RAISEERROR 검출중 입니다.    현재 - {0:00000} / 전체 - {1}", e.ThisCount, e.AllCount));
                    // Only objects matched as RaiserrorError are listed. Other results just
                    // advance the progress message.
                    if (e.RegexEnum == REGEX_TYPE.RaiserrorError)
                    {
                        checkedListBox1.Items.Add(e.Name);
                        // The object name is both the list text and the dictionary key, and the
                        // selection handlers rely on that pairing. Dictionary.Add throws on a
                        // repeated name within one scan.
                        _dicProcedureError.Add(e.Name, e.Contents);
                    }
                    break;
                // Triggers and functions repeat the procedure steps, each with its own checklist
                // and dictionary.
                case "TR":
                    MsgHandler.ShowMsg(string.Format(" 모든 트리거 내의 RAISEERROR 검출중 입니다.    현재 - {0:00000} / 전체 - {1}", e.ThisCount, e.AllCount));
                    if (e.RegexEnum == REGEX_TYPE.RaiserrorError)
                    {
                        checkedListBox2.Items.Add(e.Name);
                       
                        _dicTriggerError.Add(e.Name, e.Contents);
                    }
                    break;
                case "FN":
                    MsgHandler.ShowMsg(string.Format(" 모든 함수 내의 RAISEERROR 검출중 입니다.    현재 - {0:00000} / 전체 - {1}", e.ThisCount, e.AllCount));
                    if (e.RegexEnum == REGEX_TYPE.RaiserrorError)
                    {
                        checkedListBox3.Items.Add(e.Name);
                        _dicFunctionError.Add(e.Name, e.Contents);
                    }
                    break;
            }
        }

        /// <summary>
        /// 리스트뷰 항목 제거
        /// </summary>
        /// <param name="lv"></param>
        private void RemoveViewItem(ListView lv)
        {
            // Clearing the items leaves the list view's column header in place, so the "목록" column
            // stays visible.
            lv.Items.Clear();
        }

        /// <summary>
        /// 수정 이벤트 핸들러
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void control_Change(object sender, ChangeEventArgs e)
        {
            // Failures are told apart by markers in the message text. "[프로그램 오류]" starts a
            // rollback and "롤백완료" ends it. Changing either string in the controller breaks this
            // routing.
            if (!e.Success)
            {
                if (e.Contents.Contains("[프로그램 오류]"))
                {
                    MsgHandler.ShowMsg("ROLLBACK 작업이 시작됩니다.");
                    _log.AddLogLine(e.Contents + "\nROLLBACK 작업이 시작 되었습니다.");
                }
                else if (e.Contents.Contains("롤백완료"))
                {
                    // CloseMsg here closes the message box that was opened when the rollback
                    // started.
                    MsgHandler.CloseMsg();
                    _log.AddLogLine("ROLLBACK 작업이 종료 되었습니다.");
                }
                else
                {
                    // Any other failure text is logged unchanged, and the message box is left as
                    // it is.
                    _log.AddLogLine(e.Contents);
                }
            }
            // Only converted objects carry a type, so the "변환" count is the number of objects
            // actually converted; skipped and failed ones are only logged above.
            switch (e.Type)
            {
                // The switch is reached for every event, whether it succeeded or failed. Only the
                // Type value decides whether a name is listed and recorded.
                case "P":
                    MsgHandler.ShowMsg(string.Format(" 모든 프로시져 내의 RAISEERROR 변환 중 입니다.    현재 - {0:00000} / 전체 - {1}", e.ThisCount, e.AllCount));
                    
                        // The "[변환]" prefix is stripped again in _lbProcedure_SelectedIndexChanged
                        // to get back the dictionary key. The two must stay in step.
                        _lbProcedure.Items.Add(new ListViewItem("[변환]" + e.Name));
                    
                    // Dictionary.Add throws if the same name is reported twice within one
                    // conversion.
                    _dicChangeProcedureError.Add(e.Name, e.Contents);
                    break;
                case "TR":
                    // Same steps as the procedure case, writing to the trigger list and
                    // dictionary.
                    MsgHandler.ShowMsg(string.Format(" 모든 트리거 내의 RAISEERROR 변환 중 입니다.    현재 - {0:00000} / 전체 - {1}", e.ThisCount, e.AllCount));
                    
                        _lbTrigger.Items.Add(new ListViewItem("[변환]" + e.Name));
                    
                    _dicChangeTriggerError.Add(e.Name, e.Contents);
                    break;
                case "FN":
                    // Same steps as the procedure case, writing to the function list and
                    // dictionary.
                    MsgHandler.ShowMsg(string.Format(" 모든 함수 내의 RAISEERROR 변환 중 입니다.    현재 - {0:00000} / 전체 - {1}", e.ThisCount, e.AllCount));
                    
                        _lbFunction.Items.Add(new ListViewItem("[변환]" + e.Name));
                    
                    _dicChangeFunctionError.Add(e.Name, e.Contents);
                    break;
            }
        }

        /// <summary>
        /// 옵셔널 선택 용 이벤트
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkedListBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndexChanged also fires while the selection is being cleared. The Count
            // check skips that moment, when there is nothing to show.
            if (checkedListBox1.SelectedItems.Count == 1)
            {
                // The item text is the object name, the same key used in _dicProcedureError.
                string key = checkedListBox1.SelectedItems[0].ToString();

                // An empty name has nothing to look up, so both panes keep their current text.
                if (key != String.Empty)
                {
                    // The converted pane is cleared because unconverted items have no converted
                    // text yet.
                    _codeOriginal.Clear();
                    _codeChange.Clear();
                    // If the key is missing, the original pane stays empty after the Clear above.
                    if (_dicProcedureError.ContainsKey(key))
                        _codeOriginal.Text = _dicProcedureError[key];
                }

            }
        }

        /// <summary>
        /// Handles selection in the procedure result list shown after a conversion. It fills both
        /// panes so the original and converted text can be compared.
        /// </summary>
        private void _lbProcedure_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_lbProcedure.SelectedItems.Count == 1)
            {
                ListViewItem lv = _lbProcedure.SelectedItems[0];

                string key = lv.Text;
                // Removing the display prefix turns "[변환]name" back into the key used by both
                // dictionaries.
                key = key.Replace("[변환]", "");


                if (key != String.Empty)
                {
                    _codeOriginal.Clear();
                    _codeChange.Clear();

                    // The original text comes from the detection dictionary, which is not passed
                    // to ModifyError.
                    if (_dicProcedureError.ContainsKey(key))
                        _codeOriginal.Text = _dicProcedureError[key];
                    // An item shows converted text only if control_Change recorded it during the
                    // last conversion.
                    if (_dicChangeProcedureError.ContainsKey(key))
                        _codeChange.Text = _dicChangeProcedureError[key];
                }
            }
        }

        /// <summary>
        /// Trigger counterpart of checkedListBox1_SelectedIndexChanged. It shows only the detected
        /// text, because checklist items have no converted text yet.
        /// </summary>
        private void checkedListBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (checkedListBox2.SelectedItems.Count == 1)
            {
                string key = checkedListBox2.SelectedItems[0].ToString();

                if (key != String.Empty)
                {
                    _codeOriginal.Clear();
                    _codeChange.Clear();
                    if (_dicTriggerError.ContainsKey(key))
                        _codeOriginal.Text = _dicTriggerError[key];
                }
            }
        }

        /// <summary>
        /// Trigger counterpart of _lbProcedure_SelectedIndexChanged, reading _dicTriggerError and
        /// _dicChangeTriggerError.
        /// </summary>
        private void _lbTrigger_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_lbTrigger.SelectedItems.Count == 1)
            {
                ListViewItem lv = _lbTrigger.SelectedItems[0];

                string key = lv.Text;
                key = key.Replace("[변환]", "");


                if (key != String.Empty)
                {
                    _codeOriginal.Clear();
                    _codeChange.Clear();

                    if (_dicTriggerError.ContainsKey(key))
                        _codeOriginal.Text = _dicTriggerError[key];
                    if (_dicChangeTriggerError.ContainsKey(key))
                        _codeChange.Text = _dicChangeTriggerError[key];
                }
            }
        }

        /// <summary>
        /// Function counterpart of checkedListBox1_SelectedIndexChanged, reading _dicFunctionError.
        /// </summary>
        private void checkedListBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (checkedListBox3.SelectedItems.Count == 1)
            {
                string key = checkedListBox3.SelectedItems[0].ToString();

                if (key != String.Empty)
                {
                    _codeOriginal.Clear();
                    _codeChange.Clear();
                    if (_dicFunctionError.ContainsKey(key))
                        _codeOriginal.Text = _dicFunctionError[key];
                }
            }
        }

        /// <summary>
        /// Function counterpart of _lbProcedure_SelectedIndexChanged, reading _dicFunctionError and
        /// _dicChangeFunctionError.
        /// </summary>
        private void _lbFunction_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_lbFunction.SelectedItems.Count == 1)
            {
                ListViewItem lv = _lbFunction.SelectedItems[0];

                string key = lv.Text;
                key = key.Replace("[변환]", "");


                if (key != String.Empty)
                {
                    _codeOriginal.Clear();
                    _codeChange.Clear();

                    if (_dicFunctionError.ContainsKey(key))
                        _codeOriginal.Text = _dicFunctionError[key];
                    if (_dicChangeFunctionError.ContainsKey(key))
                        _codeChange.Text = _dicChangeFunctionError[key];
                }
            }
        }

        /// <summary>
        /// Checks every procedure name, so the next conversion sends every detected procedure.
        /// </summary>
        private void _btnProAllCheck_Click(object sender, EventArgs e)
        {
            // An empty list returns early, so the loop never runs on zero items.
            if (checkedListBox1.Items.Count < 1)
                return;

            for (int i = 0; i < checkedListBox1.Items.Count; i++)
            {
                // Example: with 5 items, the loop calls SetItemChecked for indexes 0 to 4.
                checkedListBox1.SetItemChecked(i, true);
            }
        }

        /// <summary>
        /// Clears every check, so ModifyDictionary copies no procedures and the next conversion
        /// sends none of them.
        /// </summary>
        private void _btnProAllUnCheck_Click(object sender, EventArgs e)
        {
            if (checkedListBox1.Items.Count < 1)
                return;
            for (int i = 0; i < checkedListBox1.Items.Count; i++)
            {
                // Only items that are currently checked are unchecked. Items left untouched raise
                // no ItemCheck event.
                if (checkedListBox1.GetItemCheckState(i) == CheckState.Checked)
                    checkedListBox1.SetItemChecked(i, false);
            }
        }

        /// <summary>
        /// Trigger counterpart of _btnProAllCheck_Click, working on checkedListBox2.
        /// </summary>
        private void _btnTriAllCheck_Click(object sender, EventArgs e)
        {
            if (checkedListBox2.Items.Count < 1)
                return;
            for (int i = 0; i < checkedListBox2.Items.Count; i++)
            {
                checkedListBox2.SetItemChecked(i, true);
            }
        }

        /// <summary>
        /// Trigger counterpart of _btnProAllUnCheck_Click, working on checkedListBox2.
        /// </summary>
        private void _btnTriAllUnCheck_Click(object sender, EventArgs e)
        {
            if (checkedListBox2.Items.Count < 1)
                return;
            for (int i = 0; i < checkedListBox2.Items.Count; i++)
            {
                if (checkedListBox2.GetItemCheckState(i) == CheckState.Checked)
                    checkedListBox2.SetItemChecked(i, false);
            }
        }

        /// <summary>
        /// Function counterpart of _btnProAllCheck_Click, working on checkedListBox3.
        /// </summary>
        private void _btnFnAllCheck_Click(object sender, EventArgs e)
        {
            if (checkedListBox3.Items.Count < 1)
                return;
            for (int i = 0; i < checkedListBox3.Items.Count; i++)
            {
                checkedListBox3.SetItemChecked(i, true);
            }
        }

        /// <summary>
        /// Function counterpart of _btnProAllUnCheck_Click, working on checkedListBox3.
        /// </summary>
        private void _btnFnAllUnCheck_Click(object sender, EventArgs e)
        {
            if (checkedListBox3.Items.Count < 1)
                return;
            for (int i = 0; i < checkedListBox3.Items.Count; i++)
            {
                if (checkedListBox3.GetItemCheckState(i) == CheckState.Checked)
                    checkedListBox3.SetItemChecked(i, false);
            }
        }
        #endregion

        /// <summary>
        /// 폼 이벤트 핸들러
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosed(EventArgs e)
        {
            // The open connection is released when the window closes. conn stays null if settings
            // were never applied.
            if (conn != null)
                conn.DisconnectDatabase();
            // The base call comes last, so the Closed event is raised after the connection has
            // been released.
            base.OnClosed(e);
        }

        #region 옵저버 인터페이스 구현
        /// <summary>
        /// These are empty because IDataObserver requires them and this form takes no action on
        /// these notifications.
        /// </summary>
        public void ConnectionEnd()
        {
            
        }

        public void ConnectionStart()
        {
            
        }
        #endregion
    }
}
