/*
 * Keeps one shared waiting window for the whole process. ShowMsg creates it on first use, then
 * sets its text, keeps it on top and shows it. CloseMsg hides it without disposing it, so the next
 * ShowMsg reuses the same window.
 */
using System.Threading;
using System.Windows.Forms;

namespace SqlConverter.MsgBox {
    /// <summary>
    /// 대기 화면 창을 띄우고 삭제.
    /// </summary>
    public class MsgHandler {
        /// <summary>
        /// Null until the first ShowMsg; after that it is never cleared.
        /// </summary>
        private static MsgBox _box;

        /// <summary>
        /// 대기 화면 보기
        /// </summary>
        /// <param name="msg"></param>
        public static void ShowMsg(string msg) {
            Cursor.Current = Cursors.WaitCursor;
            if (_box == null) {
                _box = new MsgBox();
                _box.TopMost = true;
                _box.SetMsg(msg);
                _box.Show();
            }
            else {
                _box.TopMost = true;
                _box.SetMsg(msg);
                _box.Show();
            }
            // This pumps pending messages so the window can paint while the caller keeps the UI
            // thread busy.
            Application.DoEvents();
        }

        /// <summary>
        /// 대기 화면 보기. 제목 변경 가능.
        /// </summary>
        /// <param name="title"></param>
        /// <param name="msg"></param>
        public static void ShowMsg(string title, string msg) {
            Cursor.Current = Cursors.WaitCursor;
            if (_box == null) {
                _box = new MsgBox();
                _box.TopMost = true;
                _box.SetMsg(msg);
                _box.SetMsgTitle(title);
                _box.Show();
            }
            else {
                _box.TopMost = true;
                _box.SetMsg(msg);
                _box.SetMsgTitle(title);
                _box.Show();
            }
            Application.DoEvents();
        }

        /// <summary>
        /// 대기 화면 닫기.
        /// </summary>
        public static void CloseMsg() {
            // The window stays up for at least 200 ms and gets to paint its last message before it
            // is hidden.
            Thread.Sleep(200);
            Application.DoEvents();
            // A call made before any ShowMsg only resets the cursor.
            if (_box != null)
                _box.Visible = false;
            Cursor.Current = Cursors.Default;
        }
    }
}
