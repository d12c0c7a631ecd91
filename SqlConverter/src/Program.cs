/*
 * Starts the Windows Forms application with visual styles enabled and runs the SqlConverter form
 * until it closes.
 */
using System;
using System.Windows.Forms;

namespace SqlConverter
{
    static class Program
    {
        /// <summary>
        /// 해당 응용 프로그램의 주 진입점입니다.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new SqlConverter());
        }
    }
}
