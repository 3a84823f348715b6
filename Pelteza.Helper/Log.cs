/*
 * Defines the severity levels for log records, numbered upward from DEBUG at zero.
 */
namespace Pelteza.Helper
{
	public class Log
	{
		public enum LOGMSG : int
		{
			DEBUG = 0,
			INFO,
			WARN,
			ERROR,
			FATAL

		};
	}
}
