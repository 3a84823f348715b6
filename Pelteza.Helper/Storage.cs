/*
 * Lists storage kinds numbered from zero: file, token and cloud.
 */
namespace Pelteza.Helper
{
	public class Storage
	{
		public enum TYPE : int
		{
			FILE = 0 ,
			TOKEN ,
			CLOUD

        }
	}
}
