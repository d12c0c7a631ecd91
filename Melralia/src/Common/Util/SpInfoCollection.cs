using System;
using System.Collections.Generic;

namespace Melralia.Common.Util
{
    /// <summary>
    /// 한 번에 처리되는 SpInfo의 목록
    /// </summary>
    [Serializable]
    public class SpInfoCollection : List<SpInfo>
    {
    }
}
