using System;

namespace MITEZA.OfficeUi
{
    public class JsonEventArgs : EventArgs
    {
        /// <summary>
        /// This property is used to retain/transmit the message object JSON.
        /// </summary>
        public string Json { get; set; }

        /// <summary>
        /// Initializes the event arguments with the message object JSON.
        /// </summary>
        /// <param name="json"></param>
        public JsonEventArgs(string json)
        {
            // The string is stored as given, with no parsing or null check.
            this.Json = json;
        }
    }
}
