using System;

namespace Unity.IO.Compression
{
    internal class CopyEncoder
    {

        private const int PaddingSize = 5;  // 5 pad bytes = 1 byte set bits + 4 bytes length

        // this is the maximum value for uncompressed block, so that total block size (including 5 padding bytes) is
        // 65536 bytes
        private const int MaxUncompressedBlockSize = 65536;


        // takes at most blockSize bytes from input
        // outputs at most blockSize + 5 bytes into output
        public void GetBlock(DeflateInput input, OutputBuffer output, bool isFinal)
        {
            int count = 0;
            if (input != null)
            {
                count = Math.Min(input.Count, output.FreeBytes - PaddingSize - output.BitsInBuffer);
                if (count > MaxUncompressedBlockSize - PaddingSize)
                {
                    count = MaxUncompressedBlockSize - PaddingSize;
                }
            }
            if (isFinal)
            {
                output.WriteBits(3, 1);  // 1 = final
            }
            else
            {
                output.WriteBits(3, 0);
            }

            output.FlushBits();   // pad to byte boundary

            WriteLenNLen((UInt16)count, output);

            if (input != null && count > 0)
            {
                output.WriteBytes(input.Buffer, input.StartIndex, count);
                input.ConsumeBytes(count);
            }
        }

        // writes length and 1's compliment of length, two fields in stored block header
        private void WriteLenNLen(UInt16 len, OutputBuffer output)
        {
            output.WriteUInt16(len);
            UInt16 complement = (UInt16)~len;
            output.WriteUInt16(complement);
        }

    }
}
