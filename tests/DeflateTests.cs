/*
 * Checks the stored-block encoder by running CopyEncoder.GetBlock into an output buffer of a
 * chosen size. It reads back the five-byte block header and what is left of the input. A final
 * block must inflate through System.IO.Compression back to the input. A block with too little room
 * must stop short and leave the rest of the input unread.
 */
using System.IO;
using System.IO.Compression;
using Unity.IO.Compression;
using Xunit;

public class DeflateTests
{
	static byte[] Block (byte[] input, int room, bool isFinal, out DeflateInput left)
	{
		left = new DeflateInput { Buffer = input, StartIndex = 0, Count = input.Length };
		var output = new OutputBuffer ();
		var bytes = new byte[room];
		output.UpdateBuffer (bytes);
		new CopyEncoder ().GetBlock (left, output, isFinal);
		return bytes [..output.BytesWritten];
	}

	[Fact]
	public void FinalBlockInflatesToTheInput ()
	{
		byte[] input = System.Text.Encoding.ASCII.GetBytes ("trucks fight in arenas over 13 levels");
		byte[] block = Block (input, 100, true, out DeflateInput left);
		// The first byte 1 sets the final bit with stored type 0, then comes LEN 37 as two
		// little-endian bytes and its one's complement. The text is 37 bytes long.
		Assert.Equal (new byte[] { 1, (byte)input.Length, 0, (byte)~input.Length, 0xff }, block [..5]);
		Assert.Equal (0, left.Count);
		var inflated = new MemoryStream ();
		new DeflateStream (new MemoryStream (block), CompressionMode.Decompress).CopyTo (inflated);
		Assert.Equal (input, inflated.ToArray ());
	}

	[Fact]
	public void BlockIsCutShortByTheOutputsRoom ()
	{
		byte[] block = Block (new byte[50], 20, false, out DeflateInput left);
		// 20 bytes of room, less 5 of padding and 1 for the header bits: 14 bytes go in, not final
		Assert.Equal (new byte[] { 0, 14, 0, 0xf1, 0xff }, block [..5]);
		// 5 header bytes plus the 14 data bytes.
		Assert.Equal (19, block.Length);
		// 50 bytes in, 14 written, 36 left, with StartIndex moved past the 14.
		Assert.Equal (36, left.Count);
		Assert.Equal (14, left.StartIndex);
	}
}
