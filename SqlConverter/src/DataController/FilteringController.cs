/*
 * Scans the stored procedures, triggers and scalar functions listed in sysobjects, reads each
 * object's text with sp_helptext, and classifies it with Engine's RAISERROR check. IsErrorExist
 * drives the work: it first stores the three object counts in fields, then for each type fills a
 * table of names and hands it to EventMaker. EventMaker raises Detect once per object with its
 * type, position and total, or Empty when the text cannot be read. The caller must pass a
 * connection whose Connection is already open.
 */
using System.Data;
using System.Data.SqlClient;
using SqlConverter.Events;

namespace SqlConverter.DataController
{
    class FilteringController
    {   
        /// <summary>
        /// Raised for every object whose text was read; the text is carried only for RAISERROR
        /// findings.
        /// </summary>
        public event FilterEventHandler Detect;
        public event EmptyErrorEventHandler Empty; //본문을 읽지 못했을 경우

        #region Set data controllers

        /// <summary>
        /// 저장 프로시저를 체크하는 컬럼의 쿼리문
        /// </summary>
        private string _procedure;

        /// <summary>
        /// 트리거를 체크하는 컬럼의 쿼리문
        /// </summary>
        private string _trigger;

        /// <summary>
        /// 사용자 함수를 체크하는 컬럼의 쿼리문
        /// </summary>
        private string _function;


        /// <summary>
        /// 저장 프로시저 갯수를 체크하는 쿼리문
        /// </summary>
        private string _procedureCount;

        /// <summary>
        /// 트리거 갯수를 체크하는 쿼리문
        /// </summary>
        private string _triggerCount;

        /// <summary>
        /// 사용자 함수 갯수를 체크하는 쿼리문
        /// </summary>
        private string _functionCount;

        /// <summary>
        /// 정규표현식을 처리하는 클래스
        /// </summary>
        private Engine engine;

        #endregion

        #region Set method controllers

        /// <summary>
        /// 프로시저 갯수
        /// </summary>
        private int _pCount = 0;

        /// <summary>
        /// 트리거 갯수
        /// </summary>
        private int _tCount = 0;

        /// <summary>
        /// 사용자함수 갯수
        /// </summary>
        private int _fCount = 0;

        #endregion
      
        public FilteringController()
        {
            _procedure = "SELECT O.name FROM sysobjects O WHERE O.type = 'P'";
            _trigger = "SELECT O.name FROM sysobjects O WHERE O.type = 'TR'";
            _function = "SELECT O.name FROM sysobjects O WHERE O.type = 'FN'";

            _procedureCount = "SELECT COUNT(O.name) FROM sysobjects O WHERE O.type = 'P'";
            _triggerCount = "SELECT COUNT(O.name) FROM sysobjects O WHERE O.type = 'TR'";
            _functionCount = "SELECT COUNT(O.name) FROM sysobjects O WHERE O.type = 'FN'";

            engine = new Engine();
        }

        /// <summary>
        /// [DEBUG] 해당 오류 확인 출력 메소드
        /// </summary>
        public void IsErrorExist(DBConnection.DBConnection conn)
        {
            DataTable dt_p = new DataTable();
            DataTable dt_t = new DataTable();
            DataTable dt_f = new DataTable();
           
            // 갯수 체크
            SqlCommand cmd = new SqlCommand(_procedureCount, conn.Connection);
            // The counts must be stored before any EventMaker call, because EventMaker reads these
            // fields as the total in each event; COUNT returns int, so the cast matches the
            // scalar.
            _pCount = (int)cmd.ExecuteScalar();
            cmd = new SqlCommand(_triggerCount, conn.Connection);
            _tCount = (int)cmd.ExecuteScalar();
            cmd = new SqlCommand(_functionCount, conn.Connection);
            _fCount = (int)cmd.ExecuteScalar();

            // 프로시저
            cmd = new SqlCommand(_procedure, conn.Connection);
            using (SqlDataAdapter sda = new SqlDataAdapter())
            {
                sda.SelectCommand = cmd;
                dt_p = new DataTable();
                sda.Fill(dt_p);
            }

            // All procedure events are raised before the trigger query runs, so handlers see the
            // groups in the order P, TR, FN.
            EventMaker(conn, dt_p, "P");

            // 트리거
            cmd = new SqlCommand(_trigger, conn.Connection);
            using (SqlDataAdapter sda = new SqlDataAdapter())
            {
                sda.SelectCommand = cmd;
                dt_t = new DataTable();
                sda.Fill(dt_t);
            }

            EventMaker(conn, dt_t, "TR");

            //사용자 함수
            cmd = new SqlCommand(_function, conn.Connection);
            using (SqlDataAdapter sda = new SqlDataAdapter())
            {
                sda.SelectCommand = cmd;
                dt_f = new DataTable();
                sda.Fill(dt_f);
            }

            EventMaker(conn, dt_f, "FN");

        }

        private void EventMaker(DBConnection.DBConnection conn, DataTable dt, string type)
        {
            // A null table or an empty type skips the whole group without raising any event.
            if (dt == null || type == string.Empty)
                return;
            
            int count = 0;
            // An unknown type leaves count at 0, so its events would report a total of 0.
            switch (type)
            {
                case "P":
                    count = _pCount;
                    break;
                case "TR":
                    count = _tCount;
                    break;
                case "FN":
                    count = _fCount;
                    break;
            }

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow row = dt.Rows[i];

                // Each object gets a new command on the shared connection; sp_helptext returns the
                // definition as rows of text, which are appended in order into one string.
                SqlCommand command = conn.Connection.CreateCommand();
                string txt = string.Empty;
                string objectName = row["name"].ToString();
                command.CommandText = "sp_helptext";
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@objname", objectName);
                try
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string line = reader[0].ToString();
                            txt += line;
                        }
                    }
                }
                catch
                {
                    // Any failure while reading the text raises Empty with the object's name and
                    // moves to the next row, with no Detect event for that object.
                    OnEmptyError(new EmptyErrorEventArgs(objectName));
                    continue;
                }


                // RaiserrorError is checked first, then RaiserrorFixed; any other result is
                // reported as OK with null text.
                if (engine.IsErrorRAISERROR(txt) == Engine.REGEX_TYPE.RaiserrorError)
                {
                    // The last argument is the 1-based position, so with 5 procedures the events
                    // run from 1 of 5 to 5 of 5.
                    OnDetect(new FilterEventArgs(Engine.REGEX_TYPE.RaiserrorError, txt, objectName, type, count, i + 1));
                }
                else if (engine.IsErrorRAISERROR(txt) == Engine.REGEX_TYPE.RaiserrorFixed)
                {
                    OnDetect(new FilterEventArgs(Engine.REGEX_TYPE.RaiserrorFixed, txt, objectName, type, count, i + 1));
                }
                else
                {                    
                    OnDetect(new FilterEventArgs(Engine.REGEX_TYPE.OK, null, objectName, type, count, i + 1));
                }
            }
        }

        /// <summary>
        /// 이벤트 트리거 - EmptyError
        /// </summary>
        /// <param name="e"></param>
        private void OnEmptyError(EmptyErrorEventArgs e)
        {
            // With no handler attached, objects whose text fails to read leave no trace.
            if (Empty != null)
                Empty(this, e);
        }

        /// <summary>
        /// 이벤트 트리거 - Detect
        /// </summary>
        /// <param name="e"></param>
        private void OnDetect(FilterEventArgs e)
        {
            // Without a subscriber the scan still queries every object, but nothing receives the
            // results.
            if (Detect != null)
                Detect(this, e);
        }
    }
}
