/*
 * Base class for user validation checks. It gives subclasses query and stored-procedure helpers
 * that run through Global.MainFrame, and UserValidateErrorType is the immutable result of a check.
 */
using System.Data;
using Melralia.Common.Util;

namespace Melralia.Common.Forms
{
    /// <summary>
    /// 사용자가 상속받아 구현하여야 하나??외부로 노출되서는 안되기 때문에 dll내부에 추가하였음
    /// </summary>
    public abstract class UserValidateBase : IUserValidate
    {
        public UserValidateBase()
        {
        }

        /// <summary>
        /// Without an override, every company, group and user passes with an empty message.
        /// </summary>
        public virtual UserValidateErrorType Validate(string company, string group, string user)
        {
            return new UserValidateErrorType(string.Empty, true);
        }

        /// <summary>
        /// Returns null instead of running the query when no main frame is set, so subclasses must
        /// handle a null table.
        /// </summary>
        protected DataTable ExcuteQuery(string query)
        {
            if (Global.MainFrame == null)
                return null;

            return Global.MainFrame.FillDataTable(query);
        }

        protected ResultData ExcuteSp(string spname, object[] parameters)
        {
            if (Global.MainFrame == null)
                return null;

            // The as cast yields null when the call returns anything other than ResultData, just
            // as when MainFrame is missing.
            return Global.MainFrame.ExecSp(spname, parameters) as ResultData;
        }
    }

    public class UserValidateErrorType
    {
        /// <summary>
        /// Private, so every result must be built with an explicit message and success flag.
        /// </summary>
        private UserValidateErrorType()
        {
        }

        public UserValidateErrorType(string message, bool success)
        {
            this.Message = message;
            this.Success = success;
        }

        private string _Message;
        public string Message
        {
            get
            {
                return _Message;
            }
            private set
            {
                _Message = value;
            }
        }

        private bool _Success;
        public bool Success
        {
            get
            {
                return _Success;
            }
            private set
            {
                _Success = value;
            }
        }
    }
}
