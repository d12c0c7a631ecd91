/*
 * Carries one filter notification: a REGEX_TYPE value, contents, name, type and two counts. All of
 * them are set once by the constructor and can only be read afterward.
 */
namespace SqlConverter.Events
{
	using System;
	
	using static global::SqlConverter.DataController.Engine;
	
	
	public class FilterEventArgs
	{
		
		private REGEX_TYPE _regexEnum;
		
		private string _contents;
		
		private string _name;
		
		private string _type;
		
		private int _allCount;
		
		private int _thisCount;
		
		/// <summary>
		/// Stores the arguments as given without checks, so null strings or negative counts pass
		/// through unchanged.
		/// </summary>
		public FilterEventArgs(REGEX_TYPE regexEnum, string contents, string name, string type, int allCount, int thisCount)
		{
			this._regexEnum = regexEnum;
			this._contents = contents;
			this._name = name;
			this._type = type;
			this._allCount = allCount;
			this._thisCount = thisCount;
		}

		public REGEX_TYPE RegexEnum
		{
			get
			{
				return this._regexEnum;
			}
		}
		
		public string Contents
		{
			get
			{
				return this._contents;
			}
		}
		
		public string Name
		{
			get
			{
				return this._name;
			}
		}
		
		public string Type
		{
			get
			{
				return this._type;
			}
		}
		
		public int AllCount
		{
			get
			{
				return this._allCount;
			}
		}
		
		public int ThisCount
		{
			get
			{
				return this._thisCount;
			}
		}
	}
}
