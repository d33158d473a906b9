/*
 * Gives HRTools its gzip compress and decompress functions; SetDelegates has to run before
 * HRTools.compress or HRTools.decompress is used. Both work entirely in memory.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace a2i2m.system
{
    /// <summary>
    /// The compression used for attachments (gzip), handed to HRTools.
    /// </summary>
    public static class Compressing
    {
        public static void SetDelegates()
        {
            HRTools.compress = Compress;
            HRTools.decompress = Decompress;
        }

        private static byte[] Compress(byte[] data)
        {
            MemoryStream output = new MemoryStream();
            // Disposing the GZipStream writes the gzip trailer into output; ToArray still works
            // after the stream has been closed.
            using (GZipStream zip = new GZipStream(output, CompressionMode.Compress))
                zip.Write(data, 0, data.Length);
            return output.ToArray();
        }

        private static byte[] Decompress(byte[] data)
        {
            MemoryStream output = new MemoryStream();
            // Input that is not gzip data makes the read throw InvalidDataException.
            using (GZipStream zip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
                zip.CopyTo(output);
            return output.ToArray();
        }
    }
}
