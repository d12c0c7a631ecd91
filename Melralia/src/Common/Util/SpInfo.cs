using System;

namespace Melralia.Common.Util
{
    /// <summary>
    /// 한 번의 조회 또는 저장에 쓰이는 프로시저 이름, 파라미터와 데이터
    /// </summary>
    [Serializable]
    public class SpInfo
    {
        public SpInfo()
        {
            SpParamsValues = new SpParamsValueCollection();
        }

        public string SpNameSelect { get; set; }
        public string SpNameInsert { get; set; }
        public string SpNameUpdate { get; set; }
        public string SpNameDelete { get; set; }
        public string SpNameNonQuery { get; set; }

        /// <summary>
        /// 조회와 NonQuery 파라미터는 값의 배열(object[])
        /// </summary>
        public object SpParamsSelect { get; set; }
        public object SpParamsNonQuery { get; set; }

        /// <summary>
        /// 저장 파라미터는 DataValue 컬럼 이름의 배열
        /// </summary>
        public string[] SpParamsInsert { get; set; }
        public string[] SpParamsUpdate { get; set; }
        public string[] SpParamsDelete { get; set; }

        public SpParamsValueCollection SpParamsValues { get; private set; }

        public string CompanyID { get; set; }
        public string UserID { get; set; }

        /// <summary>
        /// 저장할 DataTable
        /// </summary>
        public object DataValue { get; set; }
    }
}
