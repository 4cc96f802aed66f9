/// <summary>
/// Decodes data in place and returns the same array. Each byte is XORed with key[1], the prior
/// encoded byte plus 3, and a keystream byte from an LCG stepped every two bytes.
/// </summary>
internal static class PayloadDecoder {
	public static byte[] Decode(byte[] key, byte[] data) {
		int seed = (int)key[1];
		int length = data.Length;
		int previous = (int)((byte)(length + 11 ^ seed + 7));
		int state = (int)(key[0] | key[2] << 8) + (previous << 3);
		int bits = 0;
		for (int i = 0; i < length; i++) {
			if ((i & 1) == 0) {
				state = state * 214013 + 2531011;
				bits = state >> 16;
			}
			int mask = bits;
			bits >>= 8;
			int current = (int)data[i];
			data[i] = (byte)((int)(current ^ seed ^ previous + 3 ^ mask));
			previous = current;
		}
		return data;
	}
}
