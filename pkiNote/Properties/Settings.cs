using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace pkiNote.Properties
{
    /// <summary>
    /// The user's settings, read by mainForm.ParametersLoad and written by ParametersSave.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        // Serial number of My certificate
        [UserScopedSetting, DefaultSettingValue("")]
        public string textSignSerial
        {
            // Empty until a certificate of mine is chosen.
            get { return (string)this["textSignSerial"]; }
            set { this["textSignSerial"] = value; }
        }

        // Serial numbers of the friends' certificates, separated by ':'
        [UserScopedSetting, DefaultSettingValue("")]
        public string textEncryptSerials
        {
            get { return (string)this["textEncryptSerials"]; }
            set { this["textEncryptSerials"] = value; }
        }

        /// <summary>
        /// Stored as text and parsed by the Size converter: width 892, height 619.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("892, 619")]
        public Size size
        {
            get { return (Size)this["size"]; }
            set { this["size"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("50, 50")]
        public Point location
        {
            get { return (Point)this["location"]; }
            set { this["location"] = value; }
        }

        /// <summary>
        /// Stored as the FormWindowState name and parsed back into the enum.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("Normal")]
        public FormWindowState state
        {
            get { return (FormWindowState)this["state"]; }
            set { this["state"] = value; }
        }

        /// <summary>
        /// Characters per line, used only while lineBreak is true; the Options dialog allows 10 to
        /// 100.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("64")]
        public int lineSize
        {
            get { return (int)this["lineSize"]; }
            set { this["lineSize"] = value; }
        }

        // 0: password, 1: certificates
        [UserScopedSetting, DefaultSettingValue("0")]
        public int keyType
        {
            get { return (int)this["keyType"]; }
            set { this["keyType"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool addMyToFriends
        {
            get { return (bool)this["addMyToFriends"]; }
            set { this["addMyToFriends"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool lineBreak
        {
            get { return (bool)this["lineBreak"]; }
            set { this["lineBreak"] = value; }
        }

        // Index of the output type: 0 Base64, 1 hexadecimal
        [UserScopedSetting, DefaultSettingValue("0")]
        public int outputType
        {
            // Same order as the items of cbOutputType in optionsForm, so the index can be copied
            // either way.
            get { return (int)this["outputType"]; }
            set { this["outputType"] = value; }
        }
    }
}
