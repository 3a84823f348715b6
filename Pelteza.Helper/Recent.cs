using System;
using System.Text;
using System.Collections.Specialized;

namespace Pelteza.Helper
{
	/// <summary>
	/// Keeps a list of recent names, with the oldest name at index 0. It is saved and loaded as a
	/// comma-joined string.
	/// </summary>
	public class Recent
	{
		private int _max = 10 ;
		public int MaxRecent
		{ 
			get { return _max ; } 
			set { _max = value ; } 
		}

		private StringCollection _currentRecent = new StringCollection();
		public StringCollection CurrentRecent
		{
			get
			{
				return _currentRecent;
			}
			set
			{
				_currentRecent = value ;
			}
		}
		public void Clear()
		{
			_currentRecent.Clear();
		}

		/// <summary>
		/// Empty or null names and names already in the list are ignored. When the list is at
		/// MaxRecent, the oldest entry is dropped to make room for a new name.
		/// </summary>
		public void Add(string name)
		{
			if (!string.IsNullOrEmpty(name))
			{
				if(!this._currentRecent.Contains(name))
				{
					if (this._currentRecent.Count >= _max )
					{
						this._currentRecent.RemoveAt(0);
					}
					this._currentRecent.Add(name);
				}
			}
		}

		/// <summary>
		/// Names longer than 32 characters become 35 characters: the first 3, then "...", then the
		/// last 29. A 40-character name keeps characters 0 to 2 and 11 to 39.
		/// </summary>
		public static string GetShortName(string name)
		{
			if (!string.IsNullOrEmpty(name))
			{
				if (name.Length > 32)
				{
					StringBuilder sb = new StringBuilder();
					sb.Append(name.Substring(0, 3));
					sb.Append("...");
					sb.Append(name.Substring((name.Length-29),29));
					return sb.ToString();
				}
			}
			return name;
		}

		/// <summary>
		/// Joins the entries with commas. An empty list gives an empty string.
		/// </summary>
		public string GetString()
		{
			string[] arr = new string[_currentRecent.Count];
			for (int i=0; i < _currentRecent.Count ; i++)
			{
				arr[i] = _currentRecent[i]; 
			}
			return String.Join(",",arr);
		}

		/// <summary>
		/// Appends to the current entries and does not replace them. A name that contains a comma
		/// is split into several entries.
		/// </summary>
		public void GetRecent(string recent )
		{
			if (!string.IsNullOrEmpty(recent))
			{
				try
				{
					this._currentRecent.AddRange(recent.Split(','));
				}
				catch
				{

				}
			}
		}

	}
}
