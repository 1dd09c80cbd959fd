/*
 * Reads fixed-size blocks from a COM IStream or a .NET Stream and reports an IStream's current
 * offset; each strict Read wraps its TryRead and throws when fewer bytes than the buffer length
 * arrive.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using MITEZA.Localization;

namespace FENDALIO.IO
{
    public static class ComStreamReader
    {
        public static int TryRead(IStream stream, byte[] buffer)
        {
            // IStream.Read reports its byte count through an unmanaged pointer, so a four-byte
            // cell is allocated here and freed once the count is copied out.
            var ptrReadCount = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(int)));

            stream.Read(buffer, buffer.Length, ptrReadCount);

            var readCount = Marshal.ReadInt32(ptrReadCount);

            Marshal.FreeCoTaskMem(ptrReadCount);

            return readCount;
        }

        public static void Read(IStream stream, byte[] buffer)
        {
            if (TryRead(stream, buffer) != buffer.Length)
                throw new InvalidOperationException(ResourceStrings.ComReader_CouldnotReadBuffer);
        }

        public static int TryRead(Stream stream, byte[] buffer)
        {
            return stream.Read(buffer, 0, buffer.Length);
        }

        public static void Read(Stream stream, byte[] buffer)
        {
            if(TryRead(stream, buffer) != buffer.Length)
                throw new InvalidOperationException(ResourceStrings.ComReader_CouldnotReadBuffer);
        }

        public static long GetPosition(IStream stream)
        {
            var ptrPosition = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(long)));

            // Seeking zero bytes from the current spot moves nothing, so the position written back
            // is the present one.
            stream.Seek(0, (int)STREAM_SEEK.STREAM_SEEK_CUR, ptrPosition);

            var position = Marshal.ReadInt64(ptrPosition);

            Marshal.FreeCoTaskMem(ptrPosition);

            return position;
        }
    }
}
