namespace Pelteza.Helper
{
	/// <summary>
	/// Where the protection keys come from and how protected text is written out.
	/// </summary>
	public class Mode
	{
		public enum KEYTYPE : int
		{
			PASSWORD = 0,
			CERTIFICATE
		};

		/// <summary>
		/// The values are the indexes of the output type in the options combo box.
		/// </summary>
		public enum OUTPUTFORMAT : int
		{
			BASE64 = 0,
			HEXADECIMAL = 1
		};
	}
}
