using System;
using System.IO;
using System.Windows.Forms;
using System.Text;

namespace ZenroBex.IO
{
	public class FileIO
	{
		// Log 파일을 남기기 위하여 경로를 C:/ERPU_SinkLog로 고정시킴
		private static string LogPath = @"C:/ERPU_SinkLog";
		// Writers in this process take turns, so two errors at once do not collide on the file.
		private static object m_lock = new object();

		public static void Write(String msg)
		{
			string day = null; string nowTime = null;
			// One DateTime.Now read feeds both strings, so a line never lands in a file dated
			// differently from its own timestamp.
			WriteDate(ref day, ref nowTime);
			StreamWriter sw = null;
			System.Threading.Monitor.Enter(m_lock);
			try
			{	
				//경로가 존재하지 않을 경우 기본경로 생성

				if(!Directory.Exists(LogPath))
				{
					Directory.CreateDirectory(LogPath);
				}
				sw = new StreamWriter(LogPath + "\\" + day + "_Sink.log", true, Encoding.UTF8);
						
				// 파일에 날짜 와 메시지를 같이 기록
				sw.WriteLine("[" + nowTime + "] " + msg);
			}
			catch(Exception ex)
			{
				// A logging failure surfaces here, so a caller that logs from its own catch block
				// throws this exception instead of its own.
				throw new Exception("Exception is occurred at FileIO", ex);
			}
			finally
			{
				if(( sw != null))
				{
					sw.Close();
				}
				System.Threading.Monitor.Exit(m_lock);
			}		
		}

		#region Helper Functions
		// 파일 이름에 쓸 날짜와 로그에 쓸 일시 문자열을 만든다
		private static void WriteDate(ref string day, ref string nowtime)
		{
			string strTime = null;

			DateTime date_Time = DateTime.Now;
			//날짜
			//----------------------------------------------------
			strTime += date_Time.Year.ToString(); // 년
			
			// Month and day are padded to two digits, so day is always eight characters for a
			// four-digit year.
			if(date_Time.Month < 10) strTime += "0" + date_Time.Month.ToString();
			else strTime += date_Time.Month.ToString(); // 월
			
			if(date_Time.Day < 10) strTime += "0" + date_Time.Day.ToString();
			else strTime += date_Time.Day.ToString(); // 일
			// strTime keeps growing after this, so nowtime is day followed by HHmmss; hour 9,
			// minute 5, second 7 append "090507".
			day = strTime;
			//시간
			//----------------------------------------------------
			if(date_Time.Hour < 10) strTime += "0" + date_Time.Hour.ToString(); 
			else strTime += date_Time.Hour.ToString(); // 시
		
			if(date_Time.Minute < 10) strTime += "0" + date_Time.Minute.ToString();
			else strTime += date_Time.Minute.ToString();// 분
			
			if(date_Time.Second < 10) strTime += "0" + date_Time.Second.ToString();
			else strTime += date_Time.Second.ToString(); // 초
			nowtime = strTime;
		}
		#endregion
	}
}
