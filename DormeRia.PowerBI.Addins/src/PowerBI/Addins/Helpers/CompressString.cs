/*
 * Turns a string into Base64 text made of a 4-byte length prefix (the UTF-8 byte count, in the
 * machine's byte order from BitConverter) followed by GZip data, and turns such text back into the
 * string. Decompress uses the prefix to size its output buffer, so it reads only text laid out the
 * way Compress writes it.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace DormeRia.PowerBI.Addins.Helpers
{
    class CompressString
    {
        public static string Compress(string text)
        {
            // The prefix stores the length of this UTF-8 array, not the character count; for
            // example "é" is one character but two bytes.
            byte[] buffer = Encoding.UTF8.GetBytes(text);

            MemoryStream compressedStream = new MemoryStream();
            {
                // Passing true leaves compressedStream open after the GZip stream is disposed, and
                // disposing it writes the last GZip block, so it must close before the data is
                // read back.
                using (GZipStream zipStream = new GZipStream(compressedStream, CompressionMode.Compress, true))
                    zipStream.Write(buffer, 0, buffer.Length);

                // Rewinds so the read below starts at the first compressed byte.
                compressedStream.Position = 0;

                MemoryStream rawStream = new MemoryStream();
                {
                    byte[] compressed = new byte[compressedStream.Length];
                    compressedStream.Read(compressed, 0, compressed.Length);

                    // Four extra bytes at the front hold the uncompressed length; for example, 30
                    // compressed bytes give a 34-byte array.
                    byte[] gZipBuffer = new byte[compressed.Length + 4];
                    Buffer.BlockCopy(compressed, 0, gZipBuffer, 4, compressed.Length);
                    Buffer.BlockCopy(BitConverter.GetBytes(buffer.Length), 0, gZipBuffer, 0, 4);
                    return Convert.ToBase64String(gZipBuffer);
                }
            }
        }

        public static string Decompress(string compressedText)
        {
            byte[] gZipBuffer = Convert.FromBase64String(compressedText);

            using (MemoryStream memoryStream = new MemoryStream())
            {
                int dataLength = BitConverter.ToInt32(gZipBuffer, 0);
                // Copies only the GZip part, skipping the 4-byte prefix read above.
                memoryStream.Write(gZipBuffer, 4, gZipBuffer.Length - 4);

                // The output is sized from the prefix, so it holds exactly that many bytes.
                byte[] buffer = new byte[dataLength];

                memoryStream.Position = 0;

                // A read may return fewer bytes than asked, so reading goes on until the buffer is full.
                using (GZipStream zipStream = new GZipStream(memoryStream, CompressionMode.Decompress))
                    for (int read = 0, count; read < buffer.Length && (count = zipStream.Read(buffer, read, buffer.Length - read)) > 0; read += count)
                    {
                    }

                return Encoding.UTF8.GetString(buffer);
            }
        }
    }
}
