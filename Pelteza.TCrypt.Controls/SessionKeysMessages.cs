/*
 * Relays session-key messages through static events: a caller invokes a Send method, which raises
 * the matching event for every subscribed handler, so senders and receivers hold no references to
 * each other. SessionKeysState carries the flags subscribers apply.
 */
namespace Pelteza.TCrypt.Controls
{
  /// <summary>
  /// Import and Export default to false and ViewMenu to true, so a fresh state disables both
  /// actions but keeps the View menu shown.
  /// </summary>
  public class SessionKeysState
  {
    #region Enable/Disable
    /// <summary>
    /// Enable/Disable Import
    /// </summary>
    public bool Import;

    /// <summary>
    /// Enable/Disable Export
    /// </summary>
    public bool Export;

    /// <summary>
    /// Make View menu visible/invisible
    /// </summary>
    public bool ViewMenu = true;

    #endregion Enable/Disable
  } // SessionKeysState

  public class SessionKeysMessages
  {
    #region Delegates

    public delegate void SessionKeysStateMessageEventHandler(SessionKeysState state);
    public delegate void SessionKeysImportMessageEventHandler(string sessionKeys);
    public delegate void SessionKeysExportMessageEventHandler(string sessionKeys);
    #endregion Delegates

    #region Events

    public static event SessionKeysStateMessageEventHandler SessionKeysStateMessage;
    public static event SessionKeysImportMessageEventHandler SessionKeysImportMessage;
    public static event SessionKeysExportMessageEventHandler SessionKeysExportMessage;

    #endregion Events

    /// <summary>
    /// Protected so only derived classes can construct it; all members are static.
    /// </summary>
    protected SessionKeysMessages()
    {
    }

    #region Functions

    #region Send
    public static void SendSessionKeysStateMessage(SessionKeysState state)
    {
      // With no subscribers the null-conditional call does nothing instead of throwing.
      SessionKeysStateMessage?.Invoke(state);
    }

    public static void SendSessionKeysImportMessage(string sessionKeys)
    {
      // Handlers run synchronously on the sender's thread, in subscription order.
      SessionKeysImportMessage?.Invoke(sessionKeys);
    }

    public static void SendSessionKeysExportMessage(string sessionKeys)
    {
      SessionKeysExportMessage?.Invoke(sessionKeys);
    }
    #endregion Send

    #endregion Functions
  } // SessionKeysMessages
} // Pelteza.TCrypt.Controls
