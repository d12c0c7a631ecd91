/*
 * Event arguments reporting an invocation: a result object, a completion flag and an optional call
 * name, all read-only after construction.
 */
using System;

namespace Melralia.Common.Forms
{
    public class InvokeEventArgs : EventArgs
    {
        private object resultValue;
        private bool isComplete;
        private string callName;
        public object Values { get { return resultValue; } }
        public bool IsComplete { get { return isComplete; } }
        public string CallName { get { return callName; } }
        /// <summary>
        /// This overload leaves CallName null; use the three-argument form when handlers tell calls
        /// apart by name.
        /// </summary>
        public InvokeEventArgs(object values, bool iscomplete)
        {
            this.resultValue = values;
            this.isComplete = iscomplete;
        }
        public InvokeEventArgs(object values, bool iscomplete, string callname)
        {
            this.resultValue = values;
            this.isComplete = iscomplete;
            this.callName = callname;
        }
    }
}
