/*
 * Copies a whole seekable stream into a byte array and leaves the stream positioned at its start.
 */
using System.IO;

namespace Lanravia
{
    public static class StreamExtensions
    {
        /// <summary>
        /// to a byte array
        /// </summary>
        public static byte[] Lanravia_ToBytes(this Stream stream)
        {
            byte[] data = new byte[stream.Length];
            stream.Seek(0, SeekOrigin.Begin);
            int offset = 0, read;
            // Read may return fewer bytes than asked, so this loops until the buffer is full or
            // Read returns 0.
            while (offset < data.Length && (read = stream.Read(data, offset, data.Length - offset)) > 0)
                offset += read;
            // Rewinds to 0, not to the position the stream had before the call.
            stream.Seek(0, SeekOrigin.Begin);
            return data;
        }
    }
}
