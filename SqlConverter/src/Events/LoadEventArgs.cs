/*
 * Carries one load notification with a type, a name and two counts, set by the constructor and
 * exposed read-only.
 */
using System;

namespace SqlConverter.Events
{
	internal class LoadEventArgs
	{

		private string _type;

		private string _name;

		private int _allCount;
		
		private int _thisCount;
		
		/// <summary>
		/// Takes type before name, while FilterEventArgs takes name before type, so check the order
		/// when building either one.
		/// </summary>
		public LoadEventArgs( string type, string name, int allCount, int thisCount)
		{				
			this._type = type;
			this._name = name;
			this._allCount = allCount;
			this._thisCount = thisCount;
		}

		public string Type
		{
			get { return _type; }
		}

		public string Name
		{
			get { return _name; }
		}

		public int AllCount
		{
			get { return _allCount; }
		}
		
		public int ThisCount
		{
			get { return _thisCount; }
		}
	}
}
