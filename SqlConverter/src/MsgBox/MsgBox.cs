/*
 * A borderless waiting window centred on the screen, with a title line and a progress line stacked
 * on one panel; callers change the two texts through SetMsg and SetMsgTitle.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SqlConverter.MsgBox {
    /// <summary>
    /// 대기 화면 창.
    /// </summary>
    public class MsgBox : Form {
        private Panel panel1;
        private Label _lblMsg2;
        private Label _lblMsg;
        private System.ComponentModel.IContainer components = null;

        public MsgBox() {
            this.InitializeComponent();
        }

        /// <summary>
        /// 현재 진행 상황을 설정.
        /// </summary>
        /// <param name="msg"></param>
        public void SetMsg(string msg) {
            // The whole label text is replaced, so the designer default is lost; the leading
            // spaces indent the text, which is left-aligned.
            _lblMsg2.Text = "                 진행 상황 : " + msg;
        }

        /// <summary>
        /// 대기창 제목 설정.
        /// </summary>
        /// <param name="title"></param>
        public void SetMsgTitle(string title) {
            // The title label is centred, so no padding is added here.
            _lblMsg.Text = title;
        }

        #region Visual Studio 자동 생성 코드

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// 디자인 관련 부분
        /// </summary>
        private void InitializeComponent() {
            this.panel1 = new System.Windows.Forms.Panel();
            this._lblMsg = new System.Windows.Forms.Label();
            this._lblMsg2 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panel1.Controls.Add(this._lblMsg2);
            this.panel1.Controls.Add(this._lblMsg);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(634, 75);
            this.panel1.TabIndex = 0;
            // 
            // _lblMsg
            // 
            this._lblMsg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this._lblMsg.BackColor = System.Drawing.Color.Snow;
            this._lblMsg.Location = new System.Drawing.Point(-2, 0);
            this._lblMsg.Name = "_lblMsg";
            this._lblMsg.Size = new System.Drawing.Size(636, 36);
            this._lblMsg.TabIndex = 1;
            this._lblMsg.Text = "작업중 입니다...";
            this._lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _lblMsg2
            // 
            this._lblMsg2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this._lblMsg2.BackColor = System.Drawing.Color.Snow;
            this._lblMsg2.Location = new System.Drawing.Point(-2, 36);
            this._lblMsg2.Name = "_lblMsg2";
            this._lblMsg2.Size = new System.Drawing.Size(636, 39);
            this._lblMsg2.TabIndex = 2;
            this._lblMsg2.Text = "진행 상황 : ";
            this._lblMsg2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MsgBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.SteelBlue;
            this.ClientSize = new System.Drawing.Size(658, 99);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "MsgBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MSgBox";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
