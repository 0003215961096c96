/*
 * Wraps a native Rabbit stream-cipher context so strings can be encrypted and decrypted. The
 * constructor allocates the context and loads the key. Each encrypt or decrypt call first resets
 * the IV and then runs the bytes through native buffers, so one keyed instance can serve many
 * messages. Encryption returns the cipher bytes as Base64, and decryption turns Base64 back into
 * ASCII text. Dispose frees the context.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
namespace ELBETO.Common.Crypto
{
    public class RabbitCryptoAscii : IDisposable
    {
        /// <summary>
        /// Native context owned by this instance; it is allocated in the constructor and freed by
        /// init when Dispose runs.
        /// </summary>
        unsafe private ECRYPT_ctx* ctx;

        /// <summary>
        /// Sets up the cipher with a 16-character key (128 bits, one ANSI byte per character).
        /// </summary>
        public unsafe RabbitCryptoAscii(string key)
        {
            this.ctx = (ECRYPT_ctx*)Module1.@new((uint)sizeof(ECRYPT_ctx));
            IntPtr nstrKey = Marshal.StringToHGlobalAnsi(key);
            // The 128 is the key size in bits and the 64 is the IV size in bits, so an IV string
            // should give 8 ANSI bytes.
            Module1.ECRYPT_keysetup(this.ctx, (byte*)nstrKey.ToPointer(), 128, 64);
            Marshal.FreeHGlobal(nstrKey);
        }
        
        unsafe private void init()
        {
            Module1.delete(ctx);
            ctx = null;
        }
        
        public unsafe string EncryptString(string PlainText, string IV)
        {
            String ciphertext = null;
            
            //Setup IV
            IntPtr nstrMsg = Marshal.StringToHGlobalAnsi(IV);
            // IV setup restarts the keystream on every call, so the same key, IV and text always
            // give the same cipher bytes.
            Module1.ECRYPT_ivsetup(this.ctx, (byte*)nstrMsg.ToPointer());
            Marshal.FreeHGlobal(nstrMsg);
            //Do Encrpytion/Decrpytion
            int len = PlainText.Length;
            IntPtr strTmp = Marshal.StringToHGlobalAnsi(PlainText);
            byte* unEncrypted = (byte*)strTmp.ToPointer();
            byte* cipherTxt = (byte*)Module1.@new((uint)len);
            Module1.ECRYPT_process_bytes(0, this.ctx, unEncrypted, cipherTxt, (uint)len);
            //transform
            var buffer2 = new byte[len];
            Marshal.Copy((IntPtr)cipherTxt, buffer2, 0, len);
            ciphertext = Convert.ToBase64String(buffer2);
            Marshal.FreeHGlobal(strTmp);
            Module1.delete(cipherTxt);
            return ciphertext;
        }

        public unsafe string DecryptString(string CipherText, string IV)
        {
            String plaintext = null;
            
            //Setup IV
            IntPtr nstrMsg = Marshal.StringToHGlobalAnsi(IV);
            Module1.ECRYPT_ivsetup(this.ctx, (byte*)nstrMsg.ToPointer());
            Marshal.FreeHGlobal(nstrMsg);
            byte[] cipherbyts = null;
            //Do Encrpytion/Decrpytion
            //transform
            cipherbyts = Convert.FromBase64String(CipherText);
            int len = cipherbyts.Length;
            byte* cipherTxt = (byte*)Module1.@new((uint)len);
            byte* outP = (byte*)Module1.@new((uint)len);
            Marshal.Copy(cipherbyts, 0, (IntPtr)cipherTxt, len);
            Module1.ECRYPT_process_bytes(1, this.ctx, cipherTxt, outP, (uint)len);
            var encoding = new ASCIIEncoding();
            // ASCIIEncoding turns any output byte above 127 into '?'.
            plaintext = new string((sbyte*)outP,0,len,encoding);
            Module1.delete(outP);
            Module1.delete(cipherTxt);
            return plaintext;
        }
        
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // Releases the native context and nulls the pointer.
                init();
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
