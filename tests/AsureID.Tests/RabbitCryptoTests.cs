/*
 * Checks the Rabbit stream cipher against the RFC 4503 keystream vectors, then checks that
 * RabbitCryptoAscii's string encryption equals a XOR with that same keystream, written as Base64.
 * Keystream calls the cipher's unsafe entry points directly: key setup, an optional IV setup, then
 * processing a buffer of zeros.
 */
using System;
using System.Text;
using ELBETO.Common.Crypto;
using Xunit;

namespace AsureID.Tests
{
    public unsafe class RabbitCryptoTests
    {
        private static byte[] Bytes(string hex)
        {
            // Each pair of hex digits becomes one byte, so a 32-digit key gives 16 bytes; an odd
            // trailing digit is dropped.
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
            return bytes;
        }

        /// <summary>Keystream of the cipher RabbitCryptoAscii calls, with or without IV setup.</summary>
        private static byte[] Keystream(byte[] key, byte[] iv, int length)
        {
            // Encrypting zeros returns the keystream itself, since each output byte is the input
            // byte XORed with a keystream byte. Key setup is given 128 key bits and 64 IV bits,
            // which match a 16-byte key and an 8-byte IV.
            ECRYPT_ctx ctx = new ECRYPT_ctx();
            byte[] zeros = new byte[length];
            byte[] output = new byte[length];
            fixed (byte* k = key)
                Module1.ECRYPT_keysetup(&ctx, k, 128, 64);
            if (iv != null)
                fixed (byte* v = iv)
                    Module1.ECRYPT_ivsetup(&ctx, v);
            fixed (byte* z = zeros)
            fixed (byte* o = output)
                Module1.ECRYPT_process_bytes(0, &ctx, z, o, (uint)length);
            return output;
        }

        [Theory]
        // RFC 4503 appendix A.1 (no IV setup) and A.2 (zero key, IV setup), in eSTREAM byte order.
        [InlineData("ACC351DCF162FC3BFE363D2E29132891", null, "9C51E28784C37FE9A127F63EC8F32D3D19FC5485AA53BF96885B40F461CD76F55E4C4D20203BE58A5043DBFB737454E5")]
        [InlineData("43009BC001ABE9E933C7E08715749583", null, "9B60D002FD5CEB32ACCD41A0CD0DB10CAD3EFF4C1192707B5A01170FCA9FFC952874943AAD4741923F7FFC8BDEE54996")]
        [InlineData("00000000000000000000000000000000", "0000000000000000", "EDB70567375DCD7CD89554F85E27A7C68D4ADC7032298F7BD4EFF504ACA6295F668FBF478ADB2BE51E6CDE292B82DE2A")]
        [InlineData("00000000000000000000000000000000", "2717F4D21A56EBA6", "4D1051A123AFB670BF8D8505C8D85A44035BC3ACC667AEAE5B2CF44779F2C896CB5115F034F03D31171CA75F89FCCB9F")]
        public void RabbitGivesTheRfc4503Keystream(string key, string iv, string keystream)
        {
            // 48 bytes covers the three 16-byte blocks that each vector lists.
            Assert.Equal(Bytes(keystream), Keystream(Bytes(key), iv == null ? null : Bytes(iv), 48));
        }

        [Fact]
        public void RabbitCryptoAsciiEncryptsWithThatKeystreamAndDecrypts()
        {
            // SIFAdapter's form: a 16-character key, an 8-character IV, ASCII text.
            string plain = "Card holder 0042, Building 7";
            byte[] expected = Encoding.ASCII.GetBytes(plain);
            // Both strings are ASCII, so 16 characters give the 128-bit key and 8 give the 64-bit
            // IV that the helper sets up.
            byte[] keystream = Keystream(Encoding.ASCII.GetBytes("KEY_PLACEHOLDER!"), Encoding.ASCII.GetBytes("IV_PLACE"), expected.Length);
            for (int i = 0; i < expected.Length; i++)
                expected[i] ^= keystream[i];

            using (RabbitCryptoAscii crypto = new RabbitCryptoAscii("KEY_PLACEHOLDER!"))
            {
                string cipher = crypto.EncryptString(plain, "IV_PLACE");
                // The cipher text is the XORed bytes in Base64, and decrypting with the same IV
                // must give back the plain text.
                Assert.Equal(Convert.ToBase64String(expected), cipher);
                Assert.Equal(plain, crypto.DecryptString(cipher, "IV_PLACE"));
            }
        }
    }
}
