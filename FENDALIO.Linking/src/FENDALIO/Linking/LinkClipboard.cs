/*
 * Gives the one process-wide link clipboard, a shared-memory clipboard in binary format under a
 * fixed name. It is reached only through Instance.
 */
using FENDALIO.IPC.SharedMemory;
using System;

namespace FENDALIO.Linking
{
    public class LinkClipboard : PubSubSharedMemoryClipboard
    {
        private static readonly LinkClipboard _instance = new LinkClipboard();

        /// <summary>
        /// The timeout argument is ten seconds given in milliseconds (10000).
        /// </summary>
        private LinkClipboard()
            : base("MITEZA.Linking.LinkClipboard", 51200, 512000, (int)TimeSpan.FromSeconds(10).TotalMilliseconds, SharedClipboardFormat.Binary)
        {
        }

        public static LinkClipboard Instance
        {
            get
            {
                return LinkClipboard._instance;
            }
        }
    }
}
