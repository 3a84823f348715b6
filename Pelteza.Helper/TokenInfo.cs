/*
 * Holds descriptive data for one token kind. Its properties carry component-model attributes that
 * set each one's label, description and category. ReadOnly(false) leaves them editable in viewers
 * that honour the attribute. Id is marked Browsable(false), so such viewers hide it.
 */
using System;
using System.ComponentModel;

namespace Pelteza.Helper
{
	public class TokenInfo
	{
		/// <summary>
		/// The IKEY100 default never survives construction, because the class's single constructor
		/// always overwrites it.
		/// </summary>
		private Token.TYPE _type = Token.TYPE.IKEY100;
		private string _name = "";
		/// <summary>
		/// The constructor does not set Serial, so it stays empty until it is assigned through the
		/// property.
		/// </summary>
		private string _serial = "";
		private string _id = "";
		private string _manufacturer = "";
		private string _url = "";
		/// <summary>
		/// _maxSize starts at zero, but the constructor always sets it; the Token catalogue passes
		/// 8192 or 32000.
		/// </summary>
		private int _maxSize ;


		public TokenInfo(Token.TYPE type, string name, string id, string manufacturer, string url, int maxSize)
		{
			_type = type;
			_name = name;
			_id = id;
			_manufacturer = manufacturer;
			_url = url;
			_maxSize = maxSize;
		}


		[ReadOnly(false),
		DisplayName("Type"),
		Description("Token type"),
		Category("Token")]
		public Token.TYPE Type
		{
			get { return _type; }
			set { _type = value; }
		}

		[ReadOnly(false),
		DisplayName("Name"),
		Description("Token Name"),
		Category("Token")]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		[ReadOnly(false),
		DisplayName("Serial"),
		Description("Token serial Number"),
		Category("Token")]
		public string Serial
		{
			get { return _serial; }
			set { _serial = value; }
		}

		/// <summary>
		/// Browsable(false) hides only the display of Id; the value stays readable and writable
		/// through code.
		/// </summary>
		[Browsable(false),
		DisplayName("Id"),
		ReadOnly(false),
		Description("Token ID"),
		Category("Token")]
		public string Id
		{
			get { return _id; }
			set { _id = value; }
		}

		[ReadOnly(false),
		DisplayName("Manufacturer"),
		Description("Token manufacturer"),
		Category("Token")]
		public string Manufacturer
		{
			get { return _manufacturer; }
			set { _manufacturer = value; }
		}

		[ReadOnly(false),
		DisplayName("Web Site URL"),
		Description("Manufacturer web site URL"),
		Category("Token")]
		public string Url
		{
			get { return _url; }
			set { _url = value; }
		}

		[ReadOnly(false),
		DisplayName("Max Size"),
		Description("Token memory max size"),
		Category("Token")]
		public int MaxSize
		{
			get { return _maxSize; }
			set { _maxSize = value; }
		}


	}

}
