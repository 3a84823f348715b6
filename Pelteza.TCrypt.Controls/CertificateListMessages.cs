namespace Pelteza.TCrypt.Controls
{
	/// <summary>
	/// What the certificate list holds and shows, for the host's Certificates menu.
	/// </summary>
	public class CertificateListState
	{
		/// <summary>
		/// A personal (My) certificate is chosen.
		/// </summary>
		public bool IsPersonal;

		/// <summary>
		/// The friends list holds certificates.
		/// </summary>
		public bool IsFriends;

		/// <summary>
		/// A friend's certificate is selected.
		/// </summary>
		public bool IsFriendSelected;

		/// <summary>
		/// The Friends tab is shown.
		/// </summary>
		public bool IsFriendsView;
	} // CertificateListState

	public class CertificateListMessages
	{
		public delegate void CertificateListStateMessageEventHandler(CertificateListState state);

		/// <summary>
		/// Static events hold their subscribers until those subscribers unsubscribe.
		/// </summary>
		public static event CertificateListStateMessageEventHandler CertificateListStateMessage;

		protected CertificateListMessages()
		{
		}

		public static void SendCertificateListStateMessage(CertificateListState state)
		{
			CertificateListStateMessage?.Invoke(state);
		}
	} // CertificateListMessages
} // Pelteza.TCrypt.Controls
