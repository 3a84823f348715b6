using System.Windows.Forms;


namespace Pelteza.Helper
{
	/// <summary>
	/// Manages the Certificate and revocation list stores
	/// </summary>
	public class Store
    {
        /// <summary>
        /// database type
        /// </summary>
        public enum STORETYPE
        {
            /// <summary>
            /// database type for user stores
            /// </summary>
            USER,
            /// <summary>
            /// database type for machine stores
            /// </summary>
            MACHINE
        }
	}
}
