using System;

namespace Melralia.Common.Util
{
    /// <summary>
    /// 플러그인이 돌려주는 실행 결과: 성공 여부, 데이터(DataTable, DataSet)와 OUTPUT 파라미터
    /// </summary>
    [Serializable]
    public class ResultData
    {
        public bool Result { get; set; }
        public object DataValue { get; set; }
        public ResultTable OutParamsSelect { get; set; }
    }
}
