using System;

namespace Melralia.Common.Util
{
    /// <summary>
    /// 행에 같은 이름의 컬럼이 없을 때 쓰이는 파라미터 기본값
    /// </summary>
    [Serializable]
    public class SingleValue
    {
        public object DefaultValue { get; set; }
    }
}
