using System;
using System.Runtime.InteropServices;

namespace ELBETO.Common.Crypto
{
    /// <summary>
    /// Inner state of the Rabbit cipher: eight state words, eight counters and the counter carry.
    /// </summary>
    public unsafe struct RABBIT_ctx
    {
        public fixed uint x[8];
        public fixed uint c[8];
        public uint carry;
    }

    /// <summary>
    /// Cipher context in the eSTREAM (ECRYPT) layout: the state after key setup, and the working
    /// state that IV setup starts from it.
    /// </summary>
    public struct ECRYPT_ctx
    {
        public RABBIT_ctx master_ctx;
        public RABBIT_ctx work_ctx;
    }

    /// <summary>
    /// The Rabbit stream cipher (RFC 4503) with the eSTREAM ECRYPT calls RabbitCryptoAscii makes,
    /// and the native-style allocation it pairs them with.
    /// </summary>
    public static unsafe class Module1
    {
        private static readonly uint[] A =
        {
            0x4D34D34D, 0xD34D34D3, 0x34D34D34, 0x4D34D34D, 0xD34D34D3, 0x34D34D34, 0x4D34D34D, 0xD34D34D3
        };

        /// <summary>
        /// Allocates unmanaged memory (operator new).
        /// </summary>
        public static void* @new(uint size)
        {
            return Marshal.AllocHGlobal((int)size).ToPointer();
        }

        /// <summary>
        /// Frees memory from <see cref="@new"/> (operator delete); null is ignored.
        /// </summary>
        public static void delete(void* p)
        {
            Marshal.FreeHGlobal((IntPtr)p);
        }

        private static uint Rotl(uint v, int n)
        {
            return (v << n) | (v >> (32 - n));
        }

        private static uint U8To32Little(byte* p)
        {
            return (uint)(p[0] | (p[1] << 8) | (p[2] << 16) | (p[3] << 24));
        }

        /// <summary>
        /// The g-function: square of the 32-bit sum, high word XOR low word.
        /// </summary>
        private static uint G(uint u, uint v)
        {
            ulong t = u + v;
            ulong square = t * t;
            return (uint)(square ^ (square >> 32));
        }

        /// <summary>
        /// Counter update followed by the next-state function.
        /// </summary>
        private static void NextState(RABBIT_ctx* p)
        {
            uint* g = stackalloc uint[8];
            for (int i = 0; i < 8; i++)
            {
                ulong t = (ulong)p->c[i] + A[i] + p->carry;
                p->c[i] = (uint)t;
                p->carry = (uint)(t >> 32);
            }
            for (int i = 0; i < 8; i++)
            {
                g[i] = G(p->x[i], p->c[i]);
            }
            p->x[0] = g[0] + Rotl(g[7], 16) + Rotl(g[6], 16);
            p->x[1] = g[1] + Rotl(g[0], 8) + g[7];
            p->x[2] = g[2] + Rotl(g[1], 16) + Rotl(g[0], 16);
            p->x[3] = g[3] + Rotl(g[2], 8) + g[1];
            p->x[4] = g[4] + Rotl(g[3], 16) + Rotl(g[2], 16);
            p->x[5] = g[5] + Rotl(g[4], 8) + g[3];
            p->x[6] = g[6] + Rotl(g[5], 16) + Rotl(g[4], 16);
            p->x[7] = g[7] + Rotl(g[6], 8) + g[5];
        }

        /// <summary>
        /// Key setup from a 128-bit key; the work state equals the master state until IV setup.
        /// </summary>
        public static void ECRYPT_keysetup(ECRYPT_ctx* ctx, byte* key, uint keysize, uint ivsize)
        {
            uint k0 = U8To32Little(key);
            uint k1 = U8To32Little(key + 4);
            uint k2 = U8To32Little(key + 8);
            uint k3 = U8To32Little(key + 12);
            RABBIT_ctx* m = &ctx->master_ctx;

            m->x[0] = k0;
            m->x[2] = k1;
            m->x[4] = k2;
            m->x[6] = k3;
            m->x[1] = (k3 << 16) | (k2 >> 16);
            m->x[3] = (k0 << 16) | (k3 >> 16);
            m->x[5] = (k1 << 16) | (k0 >> 16);
            m->x[7] = (k2 << 16) | (k1 >> 16);

            m->c[0] = Rotl(k2, 16);
            m->c[2] = Rotl(k3, 16);
            m->c[4] = Rotl(k0, 16);
            m->c[6] = Rotl(k1, 16);
            m->c[1] = (k0 & 0xFFFF0000) | (k1 & 0xFFFF);
            m->c[3] = (k1 & 0xFFFF0000) | (k2 & 0xFFFF);
            m->c[5] = (k2 & 0xFFFF0000) | (k3 & 0xFFFF);
            m->c[7] = (k3 & 0xFFFF0000) | (k0 & 0xFFFF);
            m->carry = 0;

            for (int i = 0; i < 4; i++)
            {
                NextState(m);
            }
            for (int i = 0; i < 8; i++)
            {
                m->c[i] ^= m->x[(i + 4) & 7];
            }
            ctx->work_ctx = ctx->master_ctx;
        }

        /// <summary>
        /// IV setup from a 64-bit IV: the counters of the master state are mixed with the IV into
        /// the work state, which then runs four rounds.
        /// </summary>
        public static void ECRYPT_ivsetup(ECRYPT_ctx* ctx, byte* iv)
        {
            uint i0 = U8To32Little(iv);
            uint i2 = U8To32Little(iv + 4);
            uint i1 = (i0 >> 16) | (i2 & 0xFFFF0000);
            uint i3 = (i2 << 16) | (i0 & 0x0000FFFF);
            RABBIT_ctx* m = &ctx->master_ctx;
            RABBIT_ctx* w = &ctx->work_ctx;

            w->c[0] = m->c[0] ^ i0;
            w->c[1] = m->c[1] ^ i1;
            w->c[2] = m->c[2] ^ i2;
            w->c[3] = m->c[3] ^ i3;
            w->c[4] = m->c[4] ^ i0;
            w->c[5] = m->c[5] ^ i1;
            w->c[6] = m->c[6] ^ i2;
            w->c[7] = m->c[7] ^ i3;
            for (int i = 0; i < 8; i++)
            {
                w->x[i] = m->x[i];
            }
            w->carry = m->carry;

            for (int i = 0; i < 4; i++)
            {
                NextState(w);
            }
        }

        /// <summary>
        /// XORs msglen bytes of input with the keystream into output. Encryption and decryption
        /// (action 0 and 1) are the same transform. A part block at the end uses the front of a
        /// fresh keystream block.
        /// </summary>
        public static void ECRYPT_process_bytes(int action, ECRYPT_ctx* ctx, byte* input, byte* output, uint msglen)
        {
            RABBIT_ctx* w = &ctx->work_ctx;
            uint* s = stackalloc uint[4];
            for (uint done = 0; done < msglen; done += 16)
            {
                NextState(w);
                s[0] = w->x[0] ^ (w->x[5] >> 16) ^ (w->x[3] << 16);
                s[1] = w->x[2] ^ (w->x[7] >> 16) ^ (w->x[5] << 16);
                s[2] = w->x[4] ^ (w->x[1] >> 16) ^ (w->x[7] << 16);
                s[3] = w->x[6] ^ (w->x[3] >> 16) ^ (w->x[1] << 16);
                for (uint i = 0; i < 16 && done + i < msglen; i++)
                {
                    // The keystream words are little-endian.
                    byte k = (byte)(s[i / 4] >> (int)(8 * (i % 4)));
                    output[done + i] = (byte)(input[done + i] ^ k);
                }
            }
        }
    }
}
