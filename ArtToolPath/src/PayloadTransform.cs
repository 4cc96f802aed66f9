internal static class PayloadTransform
{
    public static byte[] ApplyKeystream(byte[] header, byte[] data)
    {
        // Needs a header of at least three bytes. data is rewritten in place and the same array is
        // returned. Each output byte also depends on the previous input byte.
        byte mask = header[1];
        int length = data.Length;
        byte previous = (byte)((length + 11) ^ (mask + 7));
        uint seed = (header[0] | ((uint)header[2] << 8)) + ((uint)previous << 3);
        ushort stream = 0;
        for (int index = 0; index < length; index++) {
            if ((index & 1) == 0) {
                // Each step gives 16 bits: the low byte serves an even index, and the high byte
                // serves the next one.
                seed = (seed * 214013u) + 2531011u;
                stream = (ushort)(seed >> 16);
            }
            byte streamByte = (byte)stream;
            stream >>= 8;
            byte input = data[index];
            data[index] = (byte)(input ^ mask ^ (previous + 3) ^ streamByte);
            previous = input;
        }
        return data;
    }
}
