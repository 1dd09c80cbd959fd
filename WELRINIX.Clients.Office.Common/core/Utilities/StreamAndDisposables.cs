/*
 * Pairs a stream with a list of disposables tied to it. The implicit conversion lets a plain
 * Stream stand wherever this type is expected, starting with an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace WELRINIX.Clients.Office.Common.Utilities
{
    public class StreamAndDisposables
    {
        public Stream Stream { get; private set; }
        public List<IDisposable> Disposables { get; private set; }

        public StreamAndDisposables(Stream stream)
        {
            Stream = stream;
            Disposables = new List<IDisposable>();
        }

        public static implicit operator StreamAndDisposables(Stream stream)
        {
            return new StreamAndDisposables(stream);
        }
    }
}
