using System;

namespace Unity.IO.Compression
{
    // Writes deflate output into a caller's buffer: bits least significant first, as deflate orders them.
    internal class OutputBuffer
    {
        private byte[] byteBuffer;
        private int pos;
        private uint bitBuf;
        private int bitCount;

        internal void UpdateBuffer(byte[] output)
        {
            byteBuffer = output;
            pos = 0;
        }

        internal int BytesWritten
        {
            get { return pos; }
        }

        internal int FreeBytes
        {
            get { return byteBuffer.Length - pos; }
        }

        // room the bits not yet written may take, in bytes
        internal int BitsInBuffer
        {
            get { return (bitCount / 8) + 1; }
        }

        internal void WriteUInt16(UInt16 value)
        {
            byteBuffer[pos++] = (byte)value;
            byteBuffer[pos++] = (byte)(value >> 8);
        }

        internal void WriteBits(int n, uint bits)
        {
            bitBuf |= bits << bitCount;
            bitCount += n;
            while (bitCount >= 8)
            {
                byteBuffer[pos++] = (byte)bitBuf;
                bitBuf >>= 8;
                bitCount -= 8;
            }
        }

        // writes the bits left over, padded to a byte boundary
        internal void FlushBits()
        {
            if (bitCount > 0)
            {
                byteBuffer[pos++] = (byte)bitBuf;
            }
            bitBuf = 0;
            bitCount = 0;
        }

        internal void WriteBytes(byte[] byteArray, int offset, int count)
        {
            FlushBits();
            Array.Copy(byteArray, offset, byteBuffer, pos, count);
            pos += count;
        }
    }
}
