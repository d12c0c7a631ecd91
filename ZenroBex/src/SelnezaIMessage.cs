using System.Collections;
using System.Web;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Serialization.Formatters;

namespace ZenroBex
{
	public class SelnezaIMessage: IMessage
	{
		private IDictionary m_prop;

		#region IMessage Members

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

		#endregion


		#region IDictionary Members
		
		/// <summary>
		/// Throws until Properties has been set.
		/// </summary>
		public void Add(object p_key, object p_value)
		{
			m_prop.Add(p_key,p_value);
		}

		/// <summary>
		/// Keys are compared by value, so an equal but distinct key is removed too. Breaking
		/// right after Remove stops enumerating a changed table.
		/// </summary>
		public void Remove(object p_key)
		{
			foreach(object key in m_prop.Keys)
			{
				if(Equals(p_key, key))
				{
					m_prop.Remove(p_key);
					break;
				}
			}
		}
		#endregion
	}
}
