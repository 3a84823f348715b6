namespace pkiNote.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("pkiNote.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static string EMAIL_FEEDBACK {
            get {
                return ResourceManager.GetString("EMAIL_FEEDBACK");
            }
        }
        
        internal static string EMAIL_FEEDBACK_TITLE {
            get {
                return ResourceManager.GetString("EMAIL_FEEDBACK_TITLE");
            }
        }
        
        internal static string LINK_GETCERTIFICATE {
            get {
                return ResourceManager.GetString("LINK_GETCERTIFICATE");
            }
        }
        
        internal static string MSG_APP_QUIT {
            get {
                return ResourceManager.GetString("MSG_APP_QUIT");
            }
        }
        
        internal static string MSG_APP_QUIT_TITLE {
            get {
                return ResourceManager.GetString("MSG_APP_QUIT_TITLE");
            }
        }
        
        internal static string MSG_APP_SAVE {
            get {
                return ResourceManager.GetString("MSG_APP_SAVE");
            }
        }
        
        internal static string MSG_APP_SAVE_TITLE {
            get {
                return ResourceManager.GetString("MSG_APP_SAVE_TITLE");
            }
        }
        
        internal static string MSG_ERROR_FEEDBACK_EMAIL {
            get {
                return ResourceManager.GetString("MSG_ERROR_FEEDBACK_EMAIL");
            }
        }
        
        internal static string MSG_INFO_EXPORTED_CERTIFICATE_TOCLIPBOARD {
            get {
                return ResourceManager.GetString("MSG_INFO_EXPORTED_CERTIFICATE_TOCLIPBOARD");
            }
        }
        
        internal static string USER_GUIDE {
            get {
                return ResourceManager.GetString("USER_GUIDE");
            }
        }
        
        internal static string USER_QUICKGUIDE {
            get {
                return ResourceManager.GetString("USER_QUICKGUIDE");
            }
        }
    }
}
