using System.Windows.Forms;

namespace Pelteza.Helper
{
	/// <summary>
	/// Displays user friendly messages
	/// </summary>
	public class UserMessage
	{
        /// <summary>
        /// Displays an error message
        /// </summary>
        /// <param name="error">error to be displayed</param>
        public static void ErrorMessage(string error)
        {
            // The box is modal and blocks the calling thread until the user clicks OK.
            MessageBox.Show(error, Resources.ERROR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            // Only errors are logged, and only after the box is dismissed. Information and warning
            // messages are shown but never logged.
            TcryptMessages.SendLogMessage(Log.LOGMSG.ERROR, error);
        }

        /// <summary>
        /// Displays an information message
        /// </summary>
        /// <param name="information">information to be displayed</param>
        public static void InformationMessage(string information)
        {
            MessageBox.Show(information, Resources.INFO_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Displays a warning message
        /// </summary>
        /// <param name="warning">warning to be displayed</param>
        public static void WarningMessage(string warning)
        {
            MessageBox.Show(warning, Resources.WARN_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
	}
}
