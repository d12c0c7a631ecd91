using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SqlConverter.CodeBox {
    /// <summary>
    /// 라인 번호가 붙은 에디터.
    /// </summary>
    public class CodeBox : RichTextBox {
        private const int EC_LEFTMARGIN = 0x1;
        private const int EM_SETMARGINS = 0xd3;
        private const int WM_SIZE = 5;
        private const int WM_PAINT = 0xf;
        private const int EM_GETFIRSTVISIBLELINE = 0xce;
        private const int EM_GETLINECOUNT = 0xba;
        private const int EM_GETLINE = 0xc4;
        private const int EM_LINELENGTH = 0xc1;
        private const int EM_POSFROMCHAR = 0xd6;

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, CodeBox.POINT wParam, int lParam);

        /// <summary>
        /// 줄번호를 그리기 위해 필요한 객체들.
        /// </summary>
        private Graphics g = null;
        private SolidBrush textBrush = null;
        private SolidBrush marginBrush = null;
        private Pen dotPen = null;
        private Pen solidPen = null;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 생성자.
        /// </summary>
        public CodeBox() {
            InitializeComponent();
            textBrush = new SolidBrush(Color.Black);
            marginBrush = new SolidBrush(Color.White);
            dotPen = new Pen(new SolidBrush(Color.LightSeaGreen));
            solidPen = new Pen(new SolidBrush(Color.Indigo));
            dotPen.DashStyle = DashStyle.Dot;
            solidPen.DashStyle = DashStyle.Solid;
            // Sets the left margin to 35 pixels, so text starts past the 30-pixel number gutter and
            // the lines drawn at 30 and 32.
            SendMessage(base.Handle, EM_SETMARGINS, EC_LEFTMARGIN, 35);
        }

        /// <summary>
        /// OS 에게서 받은 메시지를 가로챈다.
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m) {
            // The base control paints first; the gutter is drawn after it, otherwise the normal
            // paint would cover the numbers.
            base.WndProc(ref m);

            switch (m.Msg) {
                case WM_SIZE:
                    // A resize invalidates the old window graphics, so it is released and a new one
                    // is taken from the handle.
                    if (this.g != null)
                        this.g.Dispose();
                    this.g = System.Drawing.Graphics.FromHwnd(this.Handle);
                    break;
                case WM_PAINT:
                    if (this.g == null)
                        this.g = System.Drawing.Graphics.FromHwnd(this.Handle);
                    // Gutter width 30 matches the divider lines below and stays inside the
                    // 35-pixel margin set in the constructor.
                    this.g.FillRectangle(this.marginBrush, 0, 0, 30, this.Height);
                    this.g.DrawLine(this.dotPen, 30, 0, 30, this.Height);
                    this.g.DrawLine(this.solidPen, 32, 0, 32, this.Height);
                    int firstIndex = CodeBox.SendMessage(this.Handle, EM_GETFIRSTVISIBLELINE, 0, 0);
                    int lineCount = CodeBox.SendMessage(this.Handle, EM_GETLINECOUNT, 0, 0);
                    if (lineCount > 0) {
                        // With a character index of 0 this returns the length of the first line,
                        // so the next position lands on the second line.
                        int lineLength = CodeBox.SendMessage(this.Handle, EM_LINELENGTH, 0, 0);
                        int nextLineIndex = lineLength + 1;
                        CodeBox.POINT p1 = new CodeBox.POINT();
                        CodeBox.POINT p2 = new CodeBox.POINT();
                        CodeBox.SendMessage(this.Handle, EM_POSFROMCHAR, p1, nextLineIndex);
                        CodeBox.SendMessage(this.Handle, EM_POSFROMCHAR, p2, 0);
                        // Line height is the vertical gap between the first character and a
                        // character on the next line; for example y values 17 and 2 give 15
                        // pixels.
                        int lineheight = p1.y - p2.y;
                        // A zero height, as with a single line, would divide by zero, so one line
                        // number is drawn instead.
                        int showLineCounter = lineheight == 0 ? 1 : this.ClientRectangle.Height / lineheight;
                        // Numbers start from the first visible line, so after scrolling to line 40
                        // the top number reads 41.
                        for (int i = 0; i < showLineCounter && firstIndex + i < lineCount; i++)
                            this.g.DrawString((firstIndex + i + 1).ToString(), this.Font, this.textBrush, 0.0f, 5f + i * lineheight);
                        break;
                    }
                    break;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
            // Released after the handle is gone, so no later paint can reach them.
            if (disposing) {
                if (g != null)
                    g.Dispose();
                textBrush.Dispose();
                marginBrush.Dispose();
                dotPen.Dispose();
                solidPen.Dispose();
            }
        }

        #region Visual Studio 자동 생성 코드

        /// <summary>
        /// Sequential layout keeps x then y in order so the native call can write the position into
        /// this object.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class POINT {
            public int x;
            public int y;

            public POINT() {
            }
        }

        /// <summary>
        /// 이 에디터의 디자인 관련 코드.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // CodeBox
            // 
            this.Name = "CodeBox";
            this.Size = new System.Drawing.Size(485, 348);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
