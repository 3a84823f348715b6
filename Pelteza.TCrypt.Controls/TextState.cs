/*
 * Holds a plain mutable record of text content, flags for which operations apply to it, change and
 * selection markers, and a line and column position.
 */
using System;
using Pelteza.Helper;

namespace Pelteza.TCrypt.Controls
{
    public class TextState
    {
        public String Content = "";
        public bool Encrypt = false;
        public bool Decrypt = false;
        public bool Sign = false;
        public bool Verify = false;
        public bool ContentChanged = false;
        public bool ContentSelected = false;
        /// <summary>
        /// The only field without an initializer, so it holds its type's default until assigned.
        /// </summary>
        public Objects.TYPE ContentType;
        public bool Email = false;
        public bool Import = false;
        public int Line = 0;
        public int Column = 0;
        /// <summary>
        /// The only flag that starts true.
        /// </summary>
        public bool ViewMenu = true;
    }
}
