/*
 * Transforms the input array in place using a keystream seeded from the first three packet bytes
 * and the input length, and returns that same array.
 */
namespace AdapterIqFeed
{
    /// <summary>
    /// Cipher handler class.
    /// </summary>
    internal static class XorStreamCipher
    {
        /// <summary>
        /// Decrypts a message packet.
        /// </summary>
        /// <param name="packet">The incoming encrypted packet.</param>
        /// <param name="input">The byte array to decrypt.</param>
        /// <returns>A decrypted packet.</returns>
        public static byte[] ApplyKeystream(byte[] packet, byte[] input)
        {
            byte p1, key_pos, key;
            // Packet bytes 0 and 2 form a little-endian 16-bit start value, so the packet needs at
            // least three bytes.
            uint uint_msg_counter = (uint)(packet[0] + (packet[2] << 8));
            ushort seed;
            int length;
            int i;

            p1 = packet[1];
            length = input.Length;
            key_pos = (byte)(length + 11 ^ p1 + 7);

            uint_msg_counter = (uint)(uint_msg_counter + (key_pos << 3));
            seed = 0;

            for (i = 0; i < length; i++)
            {
                // The counter advances once per two bytes; its top 16 bits key byte i by their low
                // byte on even i and their high byte on odd i, e.g. seed 0x1234 gives 0x34 then
                // 0x12.
                if ((i & 1) == 0)
                {
                    uint_msg_counter = unchecked((uint_msg_counter * 214013u) + 2531011u);
                    seed = (ushort)(uint_msg_counter >> 16);
                }

                key = (byte)seed;
                seed = (ushort)(seed >> 8);

                byte old = input[i];
                input[i] = (byte)(input[i] ^ p1 ^ (key_pos + 3) ^ key);

                // Each byte's mask depends on the previous untransformed byte, so bytes must be
                // processed in order.
                key_pos = old;
            }

            return input;
        }
    }
}
