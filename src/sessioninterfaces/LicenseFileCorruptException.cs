/*
 * Exception type carrying its own message text, which only derived classes can set.
 */
using System;

namespace sessioninterfaces
{ 
    public class LicenseFileCorruptException : Exception
    {
        private string message;

        /// <summary>
        /// Hides, not overrides, Exception.Message.
        /// </summary>
        public new string Message 
        { 
            get { return message; }
            protected set { message = value; }
        }

        public override string ToString()
        {
            return Message;
        }
    }
}
