/*
 * Holds a method return as plain settable fields, so code can fill one in and hand it on as an
 * IMethodReturnMessage. Each property only stores or returns its field. Nothing is checked or
 * derived except the two name lookups, which read parameters from MethodBase. Exception is always
 * null, so the message always reads as a successful return.
 */
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Reflection;

namespace ZenroBex
{
	public class SelnezaCustomResponse : IMethodReturnMessage, IMethodMessage
	{
		private string m_Uri;
		private string m_MethodName;
		private object m_MethodSignature;
		private string m_TypeName;
		private object m_ReturnValue;
		private object[] m_OutArgs;
		private LogicalCallContext m_CallContext;
		private int m_OutArgCount;
		private object[] m_Args;
		private int m_ArgCount;
		private bool m_HasVarArgs;
		private MethodBase m_MethodBase;
		/// <summary>
		/// Null until set; nothing here creates a table.
		/// </summary>
		private IDictionary m_prop;

		#region IMethodMessage Members

		public System.Collections.IDictionary Properties
		{
			get
			{
				return m_prop;
			}
			set
			{
				m_prop = value;
			}
		}

		public object[] OutArgs
		{
			get
			{
				return m_OutArgs;
			}
			set
			{
				m_OutArgs = value;
			}
		}

		public int OutArgCount
		{
			get
			{
				return m_OutArgCount;
			}
			set
			{
				m_OutArgCount = value;
			}
		}

		public object GetOutArg(int argNum)
		{
			// Indexes OutArgs directly: an unset array throws NullReferenceException and a bad
			// index throws IndexOutOfRangeException.
			return m_OutArgs[argNum];
		}

		public int ArgCount
		{
			get
			{
				return m_ArgCount;
			}
			set
			{
				m_ArgCount = value;
			}
		}

		public object[] Args
		{
			get
			{
				return m_Args;
			}
			set
			{
				m_Args = value;
			}
		}

		public object GetArg(int argNum)
		{
			return m_Args[argNum];
		}

		/// <summary>
		/// Returns the name of the method's parameter at index; MethodBase must be set.
		/// </summary>
		public string GetArgName(int index)
		{
			// The index counts every parameter, whether in, out or ref.
			return m_MethodBase.GetParameters()[index].Name;
		}

		public System.Reflection.MethodBase MethodBase
		{
			get
			{
				return m_MethodBase;
			}
			set
			{
				m_MethodBase = value;
			}
		}

		public string MethodName
		{
			get
			{
				return m_MethodName;
			}
			set
			{
				m_MethodName = value;
			}
		}

		public bool HasVarArgs
		{
			get
			{
				return m_HasVarArgs;
			}
			set
			{
				m_HasVarArgs = value;
			}
		}

		public System.Runtime.Remoting.Messaging.LogicalCallContext LogicalCallContext
		{
			get
			{
				return m_CallContext;
			}
			set
			{
				m_CallContext = value;
			}
		}

		public object MethodSignature
		{
			get
			{
				return m_MethodSignature;
			}
			set
			{
				m_MethodSignature = value;
			}
		}

		public string TypeName
		{
			get
			{
				return m_TypeName;
			}
			set
			{
				m_TypeName = value;
			}
		}

		public string Uri
		{
			get
			{
				return m_Uri;
			}
			set
			{
				m_Uri = value;
			}
		}

		#endregion

		#region IMethodReturnMessage Members

		public System.Exception Exception
		{
			get
			{
				return null;
			}
		}

		public object ReturnValue
		{
			get
			{
				return m_ReturnValue;
			}
			set
			{
				m_ReturnValue = value;
			}
		}

		/// <summary>
		/// Same as GetArgName, but counts only the out and ref parameters.
		/// </summary>
		public string GetOutArgName(int index)
		{
			foreach (ParameterInfo param in m_MethodBase.GetParameters())
			{
				// The && skips the decrement for plain parameters. For (int a, ref int b, out int
				// c) and index 1, a is passed over, b brings index to 0, and c matches and is
				// returned.
				if (param.ParameterType.IsByRef && index-- == 0)
					return param.Name;
			}
			// Null when index is at or past the number of out and ref parameters.
			return null;
		}

		#endregion
	}
}
