namespace Pelteza.TCrypt.Controls.Properties {
    /// <summary>
    ///   Một lớp tài nguyên nghiêm ngặt kiểu để tra cứu các chuỗi đã được bản địa hóa, v.v.
    /// </summary>
    // Lớp này được tự động tạo bởi lớp StronglyTypedResourceBuilder
    // thông qua một công cụ như ResGen hoặc Visual Studio.
    // Để thêm hoặc loại bỏ một thành viên, hãy chỉnh sửa tệp .ResX của bạn và sau đó chạy lại ResGen
    // với tùy chọn /str hoặc xây dựng lại dự án VS của bạn.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Trả về thể hiện ResourceManager được lưu vào bộ nhớ đệm bởi lớp này.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Pelteza.TCrypt.Controls.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Ghi đè thuộc tính CurrentUICulture của luồng hiện tại cho tất cả
        ///   các lượt tra cứu tài nguyên bằng lớp Kiểu tài nguyên mạnh này.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap basket {
            get {
                object obj = ResourceManager.GetObject("basket", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap decrypt_key2_48 {
            get {
                object obj = ResourceManager.GetObject("decrypt_key2_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap encrypt_key1_48 {
            get {
                object obj = ResourceManager.GetObject("encrypt_key1_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap encrypt_key2_48 {
            get {
                object obj = ResourceManager.GetObject("encrypt_key2_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ERROR_DECRKEY_EMPTY {
            get {
                return ResourceManager.GetString("ERROR_DECRKEY_EMPTY", resourceCulture);
            }
        }
        
        internal static string ERROR_ENCRKEY_EMPTY {
            get {
                return ResourceManager.GetString("ERROR_ENCRKEY_EMPTY", resourceCulture);
            }
        }
        
        internal static string ERROR_KEY_BADKEY {
            get {
                return ResourceManager.GetString("ERROR_KEY_BADKEY", resourceCulture);
            }
        }
        
        internal static string ERROR_NO_FRIENDCERTS {
            get {
                return ResourceManager.GetString("ERROR_NO_FRIENDCERTS", resourceCulture);
            }
        }
        
        internal static string ERROR_NO_MY {
            get {
                return ResourceManager.GetString("ERROR_NO_MY", resourceCulture);
            }
        }
        
        internal static string ERROR_PSW {
            get {
                return ResourceManager.GetString("ERROR_PSW", resourceCulture);
            }
        }
        
        internal static string ERROR_PSW_EMPTY {
            get {
                return ResourceManager.GetString("ERROR_PSW_EMPTY", resourceCulture);
            }
        }
        
        internal static string ERROR_TITLE {
            get {
                return ResourceManager.GetString("ERROR_TITLE", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap export {
            get {
                object obj = ResourceManager.GetObject("export", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string GBNAME_DECERTS {
            get {
                return ResourceManager.GetString("GBNAME_DECERTS", resourceCulture);
            }
        }
        
        internal static string GBNAME_DEPSW {
            get {
                return ResourceManager.GetString("GBNAME_DEPSW", resourceCulture);
            }
        }
        
        internal static string GBNAME_ENCERTS {
            get {
                return ResourceManager.GetString("GBNAME_ENCERTS", resourceCulture);
            }
        }
        
        internal static string GBNAME_ENPSW {
            get {
                return ResourceManager.GetString("GBNAME_ENPSW", resourceCulture);
            }
        }
        
        internal static string IMAGE_KEY_NEW {
            get {
                return ResourceManager.GetString("IMAGE_KEY_NEW", resourceCulture);
            }
        }
        
        internal static string IMAGE_KEY_OFF {
            get {
                return ResourceManager.GetString("IMAGE_KEY_OFF", resourceCulture);
            }
        }
        
        internal static string IMAGE_KEY_ON {
            get {
                return ResourceManager.GetString("IMAGE_KEY_ON", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap import {
            get {
                object obj = ResourceManager.GetObject("import", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap key {
            get {
                object obj = ResourceManager.GetObject("key", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap key_import1_48 {
            get {
                object obj = ResourceManager.GetObject("key_import1_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string KEYBUTTON_CHANGE {
            get {
                return ResourceManager.GetString("KEYBUTTON_CHANGE", resourceCulture);
            }
        }
        
        internal static string KEYBUTTON_CREATE {
            get {
                return ResourceManager.GetString("KEYBUTTON_CREATE", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap lock_folder {
            get {
                object obj = ResourceManager.GetObject("lock-folder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string MSG_CHANGE_SESSIONKEY {
            get {
                return ResourceManager.GetString("MSG_CHANGE_SESSIONKEY", resourceCulture);
            }
        }
        
        internal static string MSG_CHANGE_TITLE {
            get {
                return ResourceManager.GetString("MSG_CHANGE_TITLE", resourceCulture);
            }
        }
        
        internal static string MSG_DECRYPTKEY_OK {
            get {
                return ResourceManager.GetString("MSG_DECRYPTKEY_OK", resourceCulture);
            }
        }
        
        internal static string MSG_ENCRYPTKEYS_DECODE {
            get {
                return ResourceManager.GetString("MSG_ENCRYPTKEYS_DECODE", resourceCulture);
            }
        }
        
        internal static string MSG_ENCRYPTKEYS_OK {
            get {
                return ResourceManager.GetString("MSG_ENCRYPTKEYS_OK", resourceCulture);
            }
        }
        
        internal static string MSG_ERROR_CERTNOTFOUND {
            get {
                return ResourceManager.GetString("MSG_ERROR_CERTNOTFOUND", resourceCulture);
            }
        }
        
        internal static string MSG_ERROR_DECODE_KEY {
            get {
                return ResourceManager.GetString("MSG_ERROR_DECODE_KEY", resourceCulture);
            }
        }
        
        internal static string MSG_PROCESS_CANCEL {
            get {
                return ResourceManager.GetString("MSG_PROCESS_CANCEL", resourceCulture);
            }
        }
        
        internal static string MSG_RENEW_KEY {
            get {
                return ResourceManager.GetString("MSG_RENEW_KEY", resourceCulture);
            }
        }
        
        internal static string MSG_WARN_DEMO {
            get {
                return ResourceManager.GetString("MSG_WARN_DEMO", resourceCulture);
            }
        }
        
        internal static string MSG_WARN_TITLE {
            get {
                return ResourceManager.GetString("MSG_WARN_TITLE", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap redo {
            get {
                object obj = ResourceManager.GetObject("redo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap smallkey_on {
            get {
                object obj = ResourceManager.GetObject("smallkey_on", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap smallkey_on1 {
            get {
                object obj = ResourceManager.GetObject("smallkey_on1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string STATUS_CREATE_KEY {
            get {
                return ResourceManager.GetString("STATUS_CREATE_KEY", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap tools {
            get {
                object obj = ResourceManager.GetObject("tools", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap undo {
            get {
                object obj = ResourceManager.GetObject("undo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap unlock_folder_blue {
            get {
                object obj = ResourceManager.GetObject("unlock-folder-blue", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap user_1 {
            get {
                object obj = ResourceManager.GetObject("user_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap world_keys2_48 {
            get {
                object obj = ResourceManager.GetObject("world_keys2_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap world_keys2_481 {
            get {
                object obj = ResourceManager.GetObject("world_keys2_481", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap certifcate_import2 {
            get {
                object obj = ResourceManager.GetObject("certifcate_import2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap certificate_user1_gray {
            get {
                object obj = ResourceManager.GetObject("certificate_user1_gray", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string CONTENTNAME_CERTIFICATE {
            get {
                return ResourceManager.GetString("CONTENTNAME_CERTIFICATE", resourceCulture);
            }
        }
        
        internal static string CONTENTNAME_CIPHER {
            get {
                return ResourceManager.GetString("CONTENTNAME_CIPHER", resourceCulture);
            }
        }
        
        internal static string CONTENTNAME_ENKEYS {
            get {
                return ResourceManager.GetString("CONTENTNAME_ENKEYS", resourceCulture);
            }
        }
        
        internal static string CONTENTNAME_PLAIN {
            get {
                return ResourceManager.GetString("CONTENTNAME_PLAIN", resourceCulture);
            }
        }
        
        internal static string CONTENTNAME_SIGNATURE {
            get {
                return ResourceManager.GetString("CONTENTNAME_SIGNATURE", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap copy {
            get {
                object obj = ResourceManager.GetObject("copy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cut {
            get {
                object obj = ResourceManager.GetObject("cut", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap delete {
            get {
                object obj = ResourceManager.GetObject("delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string EMAIL_CIPHER_BODYTEXT {
            get {
                return ResourceManager.GetString("EMAIL_CIPHER_BODYTEXT", resourceCulture);
            }
        }
        
        internal static string EMAIL_CIPHER_TITLE {
            get {
                return ResourceManager.GetString("EMAIL_CIPHER_TITLE", resourceCulture);
            }
        }
        
        internal static string EMAIL_SIGN_BODYTEXT {
            get {
                return ResourceManager.GetString("EMAIL_SIGN_BODYTEXT", resourceCulture);
            }
        }
        
        internal static string EMAIL_SIGN_TITLE {
            get {
                return ResourceManager.GetString("EMAIL_SIGN_TITLE", resourceCulture);
            }
        }
        
        internal static string ERROR_SIGNATURE_EMPTY {
            get {
                return ResourceManager.GetString("ERROR_SIGNATURE_EMPTY", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap font {
            get {
                object obj = ResourceManager.GetObject("font", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string IMAGE_CERT_OFF {
            get {
                return ResourceManager.GetString("IMAGE_CERT_OFF", resourceCulture);
            }
        }
        
        internal static string IMAGE_CERT_ON {
            get {
                return ResourceManager.GetString("IMAGE_CERT_ON", resourceCulture);
            }
        }
        
        internal static string IMAGE_CIPHER_OFF {
            get {
                return ResourceManager.GetString("IMAGE_CIPHER_OFF", resourceCulture);
            }
        }
        
        internal static string IMAGE_CIPHER_ON {
            get {
                return ResourceManager.GetString("IMAGE_CIPHER_ON", resourceCulture);
            }
        }
        
        internal static string IMAGE_PLAIN_OFF {
            get {
                return ResourceManager.GetString("IMAGE_PLAIN_OFF", resourceCulture);
            }
        }
        
        internal static string IMAGE_PLAIN_ON {
            get {
                return ResourceManager.GetString("IMAGE_PLAIN_ON", resourceCulture);
            }
        }
        
        internal static string IMAGE_SESSIONKEYS_OFF {
            get {
                return ResourceManager.GetString("IMAGE_SESSIONKEYS_OFF", resourceCulture);
            }
        }
        
        internal static string IMAGE_SESSIONKEYS_ON {
            get {
                return ResourceManager.GetString("IMAGE_SESSIONKEYS_ON", resourceCulture);
            }
        }
        
        internal static string IMAGE_SIGN_OFF {
            get {
                return ResourceManager.GetString("IMAGE_SIGN_OFF", resourceCulture);
            }
        }
        
        internal static string IMAGE_SIGN_ON {
            get {
                return ResourceManager.GetString("IMAGE_SIGN_ON", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap info {
            get {
                object obj = ResourceManager.GetObject("info", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap locked {
            get {
                object obj = ResourceManager.GetObject("locked", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string MSG_ERROR_ACCESS_STORE {
            get {
                return ResourceManager.GetString("MSG_ERROR_ACCESS_STORE", resourceCulture);
            }
        }
        
        internal static string MSG_ERROR_CIPHER_EMAIL {
            get {
                return ResourceManager.GetString("MSG_ERROR_CIPHER_EMAIL", resourceCulture);
            }
        }
        
        internal static string MSG_ERROR_DECRYPT {
            get {
                return ResourceManager.GetString("MSG_ERROR_DECRYPT", resourceCulture);
            }
        }
        
        internal static string MSG_ERROR_ENCRYPT {
            get {
                return ResourceManager.GetString("MSG_ERROR_ENCRYPT", resourceCulture);
            }
        }
        
        internal static string MSG_ERROR_NOBODYTEXT {
            get {
                return ResourceManager.GetString("MSG_ERROR_NOBODYTEXT", resourceCulture);
            }
        }
        
        internal static string MSG_ERROR_SIGN {
            get {
                return ResourceManager.GetString("MSG_ERROR_SIGN", resourceCulture);
            }
        }
        
        internal static string MSG_ERROR_SIGNED_EMAIL {
            get {
                return ResourceManager.GetString("MSG_ERROR_SIGNED_EMAIL", resourceCulture);
            }
        }
        
        internal static string MSG_ERROR_TOOBIG {
            get {
                return ResourceManager.GetString("MSG_ERROR_TOOBIG", resourceCulture);
            }
        }
        
        internal static string MSG_ERROR_VERIFY {
            get {
                return ResourceManager.GetString("MSG_ERROR_VERIFY", resourceCulture);
            }
        }
        
        internal static string MSG_QUESTION_DELETE {
            get {
                return ResourceManager.GetString("MSG_QUESTION_DELETE", resourceCulture);
            }
        }
        
        internal static string MSG_QUESTION_TITLE {
            get {
                return ResourceManager.GetString("MSG_QUESTION_TITLE", resourceCulture);
            }
        }
        
        internal static string MSG_VERIFY_BAD {
            get {
                return ResourceManager.GetString("MSG_VERIFY_BAD", resourceCulture);
            }
        }
        
        internal static string MSG_WARNING_EMAIL {
            get {
                return ResourceManager.GetString("MSG_WARNING_EMAIL", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap opened {
            get {
                object obj = ResourceManager.GetObject("opened", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap paste {
            get {
                object obj = ResourceManager.GetObject("paste", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Plain1_48_gray {
            get {
                object obj = ResourceManager.GetObject("Plain1_48_gray", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap preferences {
            get {
                object obj = ResourceManager.GetObject("preferences", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap reload {
            get {
                object obj = ResourceManager.GetObject("reload", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap safe5_48_gray {
            get {
                object obj = ResourceManager.GetObject("safe5_48_gray", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap sign3_48_gray {
            get {
                object obj = ResourceManager.GetObject("sign3_48_gray", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string STATUS_TEXT {
            get {
                return ResourceManager.GetString("STATUS_TEXT", resourceCulture);
            }
        }
        
        internal static string TEXTFILE_EXT {
            get {
                return ResourceManager.GetString("TEXTFILE_EXT", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap view {
            get {
                object obj = ResourceManager.GetObject("view", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap world_keys2_48_gray {
            get {
                object obj = ResourceManager.GetObject("world_keys2_48_gray", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
