using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SqlConverter.LogMaker {
    /// <summary>
    /// 여러줄을 텍스트로 출력하는 에디터.
    /// </summary>
    public class LogEditor : RichTextBox {

        #region Visual Studio 자동 생성 코드

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // Components is never filled in the shown code, so normally only the base control is
            // disposed.
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// 이 컨트롤의 디자인 영역 코드.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // LogEditor
            // 
            this.Name = "LogEditor";
            this.Size = new System.Drawing.Size(215, 204);
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 생성자.
        /// </summary>
        public LogEditor() {
            InitializeComponent();
            // Filling its parent is set here, so any size from the designer is overridden once
            // placed.
            this.Dock = DockStyle.Fill;
            this.BackColor = Color.White;
        }

        /// <summary>
        /// 로그를 추가한다. 자동 줄바꿈
        /// </summary>
        /// <param name="logString"></param>
        public void AddLogLine(string logString) {
            //시간 찍기.
            this.SelectionStart = this.TextLength;
            // Moving the caret to the end first makes the colour apply to the appended text and
            // not to an existing selection.
            this.SelectionColor = Color.Green;
            this.AppendText(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "     ");
            this.SelectionStart = this.TextLength;

            this.SelectionColor = Color.Black;
            this.AppendText(logString + Environment.NewLine);
            this.SelectionStart = this.TextLength;

            // Resetting the colour keeps text typed or appended later from inheriting black.
            this.SelectionColor = SystemColors.WindowText;
            this.ScrollToCaret();
        }
    }
}
