/*
 * Describes one log record through six properties. The System.ComponentModel attributes set each
 * property's label and description and group them under three categories. ReadOnly(true) marks
 * every property as not editable in viewers that honour these attributes.
 */
using System;
using System.ComponentModel;

namespace Pelteza.Helper
{
	public class LogInfo
	{
		[ReadOnly(true),
		DisplayName("Date and Time"),
		Description("Log date and time"),
		Category("Log record")]
		public DateTime CreateDate { get; set; }

		/// <summary>
		/// Type holds a Log.LOGMSG level, whose named values run from DEBUG (0) to FATAL (4).
		/// </summary>
		[ReadOnly(true),
		DisplayName("Type"),
		Description("Log record type"),
		Category("Log record")]
		public Log.LOGMSG Type { get; set; }

		[DisplayName("Application"),
		ReadOnly(true),
		Description("Log application name"),
		Category("Names")]
		public string Application { get; set; }

		[DisplayName("Computer"),
		ReadOnly(true),
		Description("Log computer name"),
		Category("Names")]
		public string Computer { get; set; }

		[DisplayName("User"),
		ReadOnly(true),
		Description("Log user name"),
		Category("Names")]
		public string User { get; set; }

		[ReadOnly(true),
		DisplayName("Message"),
		Description("Log message text"),
		Category("Content")]
		public string Message { get; set; }

	}

}
