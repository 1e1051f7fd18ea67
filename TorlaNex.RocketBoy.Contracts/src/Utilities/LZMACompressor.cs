/*
 * Unpacks a .lzma stream into another stream, reading the header itself and handing the compressed
 * rest to SharpCompress's LzmaStream.
 */
using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace TorlaNex.RocketBoy.Utilities
{
    public static class LZMACompressor
    {
        /// <summary>
        /// Decodes a .lzma stream: 5 property bytes, the 8-byte little-endian decoded size, then
        /// the compressed data.
        /// </summary>
        public static void DecompressStreamLZMA(Stream inStream, Stream outStream)
        {
            byte[] properties = new byte[5];
            byte[] sizeBytes = new byte[8];
            // A short read is treated as a cut-off header and is not retried.
            if (inStream.Read(properties, 0, 5) != 5 || inStream.Read(sizeBytes, 0, 8) != 8)
                throw new EndOfStreamException("LZMA header is cut short");

            long outSize = BitConverter.ToInt64(sizeBytes, 0);
            // The compressed length is whatever follows the 13 header bytes, so inStream must be
            // seekable for Length and Position to work.
            using (var lzma = new LzmaStream(properties, inStream, inStream.Length - inStream.Position, outSize))
            {
                lzma.CopyTo(outStream);
            }
        }
    }
}
