using System.Data;
using System.Data.SqlClient;
using SqlConverter.Events;

namespace SqlConverter.DataController
{
    /// <summary>
    /// Lists procedures, triggers and scalar functions, raising one Detect per name, and returns
    /// the three tables together.
    /// </summary>
    class LoadDataController
    {
        public event LoadEventHandler Detect;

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

        public LoadDataController()
        {
            _procedure = "SELECT O.name FROM sysobjects O WHERE O.type = 'P'";
            _trigger = "SELECT O.name FROM sysobjects O WHERE O.type = 'TR'";
            _function = "SELECT O.name FROM sysobjects O WHERE O.type = 'FN'";

            _procedureCount = "SELECT COUNT(O.name) FROM sysobjects O WHERE O.type = 'P'";
            _triggerCount = "SELECT COUNT(O.name) FROM sysobjects O WHERE O.type = 'TR'";
            _functionCount = "SELECT COUNT(O.name) FROM sysobjects O WHERE O.type = 'FN'";
        }

        /// <summary>
        /// 데이터 세트에 저장 프로시저, 사용자 함수, 트리거를 유상하여 반환한다.
        /// </summary>
        /// <returns></returns>
        public DataSet LoadAllData(DBConnection.DBConnection conn)
        {
            DataTable dt_p = null;
            DataTable dt_t = null;
            DataTable dt_f = null;

            try
            {
                // 갯수 체크
                SqlCommand cmd = new SqlCommand(_procedureCount, conn.Connection);
                // The totals are read before the name lists, so objects created between the two
                // queries can make the index differ from the total.
                _pCount = (int)cmd.ExecuteScalar();
                cmd = new SqlCommand(_triggerCount, conn.Connection);
                _tCount = (int)cmd.ExecuteScalar();
                cmd = new SqlCommand(_functionCount, conn.Connection);
                _fCount = (int)cmd.ExecuteScalar();


                // 프로시저 체크
                cmd = new SqlCommand(_procedure, conn.Connection);
                using (SqlDataAdapter sda = new SqlDataAdapter())
                {
                    sda.SelectCommand = cmd;                    
                    dt_p = new DataTable();
                    sda.Fill(dt_p);
                }

                // Events fire as each table is filled, before the DataSet exists, so handlers see
                // names before the method returns.
                EventMaker(dt_p, "P");

                // 트리거 체크
                cmd = new SqlCommand(_trigger, conn.Connection);
                using (SqlDataAdapter sda = new SqlDataAdapter())
                {
                    sda.SelectCommand = cmd;
                    dt_t = new DataTable();
                    sda.Fill(dt_t);
                }

                EventMaker(dt_t, "TR");

                //사용자 함수 체크
                cmd = new SqlCommand(_function, conn.Connection);
                using (SqlDataAdapter sda = new SqlDataAdapter())
                {
                    sda.SelectCommand = cmd;                    
                    dt_f = new DataTable();
                    sda.Fill(dt_f);
                }

                EventMaker(dt_f, "FN");


                // Tables keep the fill order, procedures, triggers, functions, so callers can read
                // them as Tables[0], [1] and [2].
                DataSet dataSet = new DataSet();
                dataSet.Tables.Add(dt_p);
                dataSet.Tables.Add(dt_t);
                dataSet.Tables.Add(dt_f);

                return dataSet;
            }
            catch
            {
                // Any failure, including one thrown inside a Detect handler, returns null and
                // loses the partial results.
                return null;
            }
        }

        private void EventMaker(DataTable dt, string type)
        {
            int count = 0;
            // Any type other than P or TR uses the function count.
            if (type == "P")
                count = _pCount;
            else if(type == "TR")
                count = _tCount;
            else
                count = _fCount;

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow row = dt.Rows[i];
                // The last item reports i+1 equal to count; for example 5 procedures end at 5 of 5.
                OnDetect(new LoadEventArgs(type, row["name"].ToString(), count, i + 1));
            }
        }

        /// <summary>
        /// 이벤트 트리거 - Load
        /// </summary>
        /// <param name="e"></param>
        private void OnDetect(LoadEventArgs e)
        {
            if (Detect != null)
                Detect(this, e);
        }
    }
}
