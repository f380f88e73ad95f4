/*
 * Decrypts passwords kept in an older stored form by calling the Windows CryptoAPI through
 * P/Invoke. DecryptOldPassword converts the input through SettingsHelper.StringConverter,
 * Base64-decodes it, decrypts it with an RC4 key derived from the MD5 hash of a fixed string, and
 * reads the result as UTF-16. The steps run in a strict order: acquire a provider context, create
 * and fill the hash, derive the key, destroy the hash, then decrypt. Any failure makes it return
 * the converted input instead of throwing.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Microsoft.Win32;
using Rensalio.Common;



namespace Rensalio.PopMonger.ProjectSettings
{
    public class Crypto
    {
        #region WinApi wraper
        /// <summary>
        /// Declarations imported from advapi32; each algorithm id is built in CryptoAPI style as
        /// class | type | sub-id.
        /// </summary>
        private class WinApi
        {
            /// <summary>
            /// For example, CALG_MD5 = (4 &lt;&lt; 13) | 0 | 3 = 0x8003 and CALG_RC4 = (3 &lt;&lt;
            /// 13) | (4 &lt;&lt; 9) | 1 = 0x6801. The const operands are compile-time values, so
            /// declaring them after these static fields does not affect initialization.
            /// </summary>
            public static readonly uint CALG_MD5 = ((uint)(ALG_CLASS_HASH | ALG_TYPE_ANY | ALG_SID_MD5));
            public static readonly uint CALG_DES = ((uint)(ALG_CLASS_DATA_ENCRYPT | ALG_TYPE_BLOCK | ALG_SID_DES));
            public static readonly uint CALG_RC2 = ((uint)(ALG_CLASS_DATA_ENCRYPT | ALG_TYPE_BLOCK | ALG_SID_RC2));
            public static readonly uint CALG_RC4 = ((uint)(ALG_CLASS_DATA_ENCRYPT | ALG_TYPE_STREAM | ALG_SID_RC4));

            private const uint ALG_CLASS_HASH = (4 << 13);
            private const uint ALG_TYPE_ANY = (0);
            private const uint ALG_CLASS_DATA_ENCRYPT = (3 << 13);
            private const uint ALG_TYPE_STREAM = (4 << 9);
            private const uint ALG_TYPE_BLOCK = (3 << 9);
            private const uint ALG_SID_DES = 1;
            private const uint ALG_SID_RC4 = 1;
            private const uint ALG_SID_RC2 = 2;
            private const uint ALG_SID_MD5 = 3;
            // Dll string
            private const string CryptDll = "advapi32.dll";
            // Advanced "Windows base cryptogprahic provider"
            public const string MS_DEF_PROV = "Microsoft Base Cryptographic Provider v1.0";
            public const uint PROV_RSA_FULL = 1;
            public const uint CRYPT_VERIFYCONTEXT = 0xF0000000;
            public const uint CRYPT_EXPORTABLE = 0x00000001;
            // Imported methods
            [DllImport(CryptDll, SetLastError = true, CharSet = CharSet.Auto)]
            public static extern bool CryptAcquireContext(out System.IntPtr phProv, string pszContainer, string pszProvider, uint dwProvType, uint dwFlags);
            [DllImport(CryptDll, SetLastError = true, CharSet = CharSet.Auto)]
            public static extern bool CryptReleaseContext(System.IntPtr hProv, uint dwFlags);
            [DllImport(CryptDll, SetLastError = true, CharSet = CharSet.Auto)]
            public static extern bool CryptDeriveKey(System.IntPtr hProv, uint Algid, IntPtr hBaseData, uint dwFlags, out IntPtr phKey);
            [DllImport(CryptDll, SetLastError = true, CharSet = CharSet.Auto)]
            public static extern bool CryptCreateHash(System.IntPtr hProv, uint Algid, IntPtr hKey, uint dwFlags, out IntPtr phHash);
            [DllImport(CryptDll, SetLastError = true, CharSet = CharSet.Auto)]
            public static extern bool CryptHashData(System.IntPtr hHash, Byte[] pbData, uint dwDataLen, uint dwFlags);
            [DllImport(CryptDll, SetLastError = true, CharSet = CharSet.Auto)]
            public static extern bool CryptDecrypt(System.IntPtr hKey, IntPtr hHash, bool Final, uint dwFlags, byte[] pbData, ref uint pdwDataLen);
            [DllImport(CryptDll, SetLastError = true, CharSet = CharSet.Auto)]
            public static extern bool CryptDestroyHash(System.IntPtr hHash);
            [DllImport(CryptDll, SetLastError = true, CharSet = CharSet.Auto)]
            public static extern bool CryptDestroyKey(System.IntPtr hKey);
        }
        #endregion

        /// <summary>
        /// The class is used only through its static method.
        /// </summary>
        private Crypto() { }

        public static string DecryptOldPassword(string password)
        {
            IntPtr provHandle = IntPtr.Zero;
            IntPtr keyHandle = IntPtr.Zero;
            IntPtr hHash = IntPtr.Zero;
            string passwordStr = string.Empty;
            try
            {
                password = SettingsHelper.StringConverter(password);                
                // The default key container is tried first; if that fails, the call is retried
                // with CRYPT_VERIFYCONTEXT, which needs no stored key container. If both fail, the
                // exception is swallowed below.
                if (!WinApi.CryptAcquireContext(out provHandle, null, WinApi.MS_DEF_PROV, WinApi.PROV_RSA_FULL, 0) &&
                    !WinApi.CryptAcquireContext(out provHandle, null, WinApi.MS_DEF_PROV, WinApi.PROV_RSA_FULL, WinApi.CRYPT_VERIFYCONTEXT))
                    throw new Exception();

                // create a hash object
                if (!WinApi.CryptCreateHash(provHandle, WinApi.CALG_MD5, IntPtr.Zero, 0, out hHash))
                    throw new Exception();
                
                string keyContainer = "KEY_PLACEHOLDER";
                // Encoding.Unicode uses two bytes per character, so the byte count is Length * 2;
                // a 10-character string hashes 20 bytes.
                if (!WinApi.CryptHashData(hHash, Encoding.Unicode.GetBytes(keyContainer), (uint)keyContainer.Length * 2, 0))
                    throw new Exception();
                // generate a key from hashed buffer (key container) <= key pass
                if (!WinApi.CryptDeriveKey(provHandle, WinApi.CALG_RC4, hHash, 0, out keyHandle))
                    throw new Exception();
                
                // explicitly destroy the hash to erase its contents from memory
                WinApi.CryptDestroyHash(hHash);
                // Zeroing the handle marks the hash as already destroyed.
                hHash = IntPtr.Zero;
                // Malformed Base64 throws FormatException, which lands in the catch and leads to
                // the fallback return.
                byte[] data = Convert.FromBase64String(password);
                uint dataLength = (uint)data.Length;
                // RC4 is a stream cipher, so the data is decrypted in place at its original
                // length; Final is true because the whole buffer is one block.
                if (!WinApi.CryptDecrypt(keyHandle, IntPtr.Zero, true, 0, data, ref dataLength))
                    throw new Exception();
                password = Encoding.Unicode.GetString(data);
                // Embedded NULs turn into spaces and the trim then drops those at the ends, so
                // "pw\0\0" becomes "pw".
                password = password.Replace('\0', ' ');
                return password.Trim();
            }
            catch (Exception) { }
            finally
            {
                // Runs on both paths, releasing the provider context and destroying the derived
                // key whenever their handles were set.
                if (provHandle != IntPtr.Zero)
                    WinApi.CryptReleaseContext(provHandle, 0);
                if (keyHandle != IntPtr.Zero)
                    WinApi.CryptDestroyKey(keyHandle);
            }
            // Reached only when a step failed; it returns the input as converted by
            // StringConverter, not the original text.
            return password;
        }

    }
}
