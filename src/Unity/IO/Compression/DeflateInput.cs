namespace Unity.IO.Compression
{
    // The bytes still to be encoded: Count bytes of Buffer from StartIndex on.
    internal class DeflateInput
    {
        public byte[] Buffer { get; set; }

        public int Count { get; set; }

        public int StartIndex { get; set; }

        internal void ConsumeBytes(int n)
        {
            StartIndex += n;
            Count -= n;
        }
    }
}
