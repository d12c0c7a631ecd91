/*
 * Holds SingleValue defaults keyed by action state together with parameter name, so one parameter
 * name can carry separate Insert, Update and Delete defaults.
 */
using System;
using System.Collections.Generic;

namespace Melralia.Common.Util
{
    /// <summary>
    /// 작업 종류와 파라미터 이름별 기본값. 등록되지 않은 파라미터는 null
    /// </summary>
    [Serializable]
    public class SpParamsValueCollection
    {
        private Dictionary<string, SingleValue> _values = new Dictionary<string, SingleValue>(StringComparer.OrdinalIgnoreCase);

        public SingleValue this[ActionState state, string name]
        {
            get
            {
                SingleValue value;
                // The key joins the enum name and the parameter name, e.g. Update and "@Qty" give
                // "Update:@Qty"; the comparer ignores case, so "update:@qty" finds the same entry.
                return _values.TryGetValue(state + ":" + name, out value) ? value : null;
            }
            set { _values[state + ":" + name] = value; }
        }
    }
}
