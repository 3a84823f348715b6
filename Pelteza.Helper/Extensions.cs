/*
 * Defines three string constants, each a file extension that starts with a dot.
 */
namespace Pelteza.Helper
{
	public class Extensions 
	{
		public const string Zip = ".TFZIP";
		public const string Cms = ".SCONT";
		public const string ECms = ".ESCONT";

	}
}
