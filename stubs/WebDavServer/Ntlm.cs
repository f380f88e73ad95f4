// Part of the Exchange WebDAV mailbox stand-in: the server side of NTLM (v1) authentication that the
// mailbox client's CredentialCache ("NTLM") answers; MD4 is written here because the framework has none.
using System;
using System.Security.Cryptography;
using System.Text;

namespace WebDavServer
{
    internal static class Ntlm
    {
        private const int FlagUnicode = 0x00000001;
        private const int FlagNtlm = 0x00000200;
        private const int FlagAlwaysSign = 0x00008000;

        private static readonly byte[] Signature = Encoding.ASCII.GetBytes("NTLMSSP\0");

        /// <summary>
        /// Message type (1, 2 or 3) of a token, 0 if it is no NTLM message.
        /// </summary>
        public static int MessageType(byte[] token)
        {
            if (token == null || token.Length < 12)
                return 0;
            for (int i = 0; i < Signature.Length; i++)
            {
                if (token[i] != Signature[i])
                    return 0;
            }
            return BitConverter.ToInt32(token, 8);
        }

        /// <summary>
        /// Type 2 (challenge) message carrying the server's challenge.
        /// </summary>
        public static byte[] CreateChallengeMessage(byte[] challenge)
        {
            byte[] msg = new byte[48];
            Buffer.BlockCopy(Signature, 0, msg, 0, 8);
            WriteInt(msg, 8, 2);
            WriteInt(msg, 16, 48);                      // empty target name at the end
            WriteInt(msg, 20, FlagUnicode | FlagNtlm | FlagAlwaysSign);
            Buffer.BlockCopy(challenge, 0, msg, 24, 8);
            WriteInt(msg, 44, 48);                      // empty target info at the end
            return msg;
        }

        /// <summary>
        /// Checks a type 3 (authenticate) message against the challenge and password; gives the user name.
        /// </summary>
        public static bool Verify(byte[] type3, byte[] challenge, string password, out string userName)
        {
            userName = null;
            if (MessageType(type3) != 3 || type3.Length < 52)
                return false;

            int flags = type3.Length >= 64 ? BitConverter.ToInt32(type3, 60) : FlagUnicode;
            Encoding enc = (flags & FlagUnicode) != 0 ? Encoding.Unicode : Encoding.ASCII;

            byte[] nt = ReadBuffer(type3, 20);
            byte[] user = ReadBuffer(type3, 36);
            if (nt == null || user == null)
                return false;
            userName = enc.GetString(user);

            if (nt.Length != 24)
                return false;

            byte[] expected = NtResponse(password, challenge);
            for (int i = 0; i < 24; i++)
            {
                if (expected[i] != nt[i])
                    return false;
            }
            return true;
        }

        private static byte[] NtResponse(string password, byte[] challenge)
        {
            byte[] key = new byte[21];
            Buffer.BlockCopy(Md4(Encoding.Unicode.GetBytes(password)), 0, key, 0, 16);
            byte[] res = new byte[24];
            for (int i = 0; i < 3; i++)
                Buffer.BlockCopy(DesEncrypt(key, i * 7, challenge), 0, res, i * 8, 8);
            return res;
        }

        private static byte[] DesEncrypt(byte[] key21, int offset, byte[] data)
        {
            byte[] k = new byte[8];
            byte[] b = new byte[7];
            Buffer.BlockCopy(key21, offset, b, 0, 7);
            k[0] = b[0];
            k[1] = (byte)((b[0] << 7) | (b[1] >> 1));
            k[2] = (byte)((b[1] << 6) | (b[2] >> 2));
            k[3] = (byte)((b[2] << 5) | (b[3] >> 3));
            k[4] = (byte)((b[3] << 4) | (b[4] >> 4));
            k[5] = (byte)((b[4] << 3) | (b[5] >> 5));
            k[6] = (byte)((b[5] << 2) | (b[6] >> 6));
            k[7] = (byte)(b[6] << 1);

            using (DES des = DES.Create())
            {
                des.Mode = CipherMode.ECB;
                des.Padding = PaddingMode.None;
                using (ICryptoTransform t = des.CreateEncryptor(k, new byte[8]))
                {
                    byte[] res = new byte[8];
                    t.TransformBlock(data, 0, 8, res, 0);
                    return res;
                }
            }
        }

        private static byte[] ReadBuffer(byte[] msg, int at)
        {
            int len = BitConverter.ToUInt16(msg, at);
            int offset = BitConverter.ToInt32(msg, at + 4);
            if (offset < 0 || offset + len > msg.Length)
                return null;
            byte[] res = new byte[len];
            Buffer.BlockCopy(msg, offset, res, 0, len);
            return res;
        }

        private static void WriteInt(byte[] buf, int at, int value)
        {
            byte[] v = BitConverter.GetBytes(value);
            Buffer.BlockCopy(v, 0, buf, at, 4);
        }

        #region MD4 (RFC 1320)

        internal static byte[] Md4(byte[] input)
        {
            uint[] h = { 0x67452301, 0xefcdab89, 0x98badcfe, 0x10325476 };
            int padLen = ((input.Length + 8) / 64 + 1) * 64;
            byte[] msg = new byte[padLen];
            Buffer.BlockCopy(input, 0, msg, 0, input.Length);
            msg[input.Length] = 0x80;
            long bits = (long)input.Length * 8;
            for (int i = 0; i < 8; i++)
                msg[padLen - 8 + i] = (byte)(bits >> (8 * i));

            int[] order2 = { 0, 4, 8, 12, 1, 5, 9, 13, 2, 6, 10, 14, 3, 7, 11, 15 };
            int[] order3 = { 0, 8, 4, 12, 2, 10, 6, 14, 1, 9, 5, 13, 3, 11, 7, 15 };
            int[] s1 = { 3, 7, 11, 19 };
            int[] s2 = { 3, 5, 9, 13 };
            int[] s3 = { 3, 9, 11, 15 };
            uint[] x = new uint[16];

            for (int block = 0; block < padLen; block += 64)
            {
                for (int i = 0; i < 16; i++)
                {
                    int o = block + i * 4;
                    x[i] = (uint)(msg[o] | (msg[o + 1] << 8) | (msg[o + 2] << 16) | (msg[o + 3] << 24));
                }

                uint a = h[0], b = h[1], c = h[2], d = h[3];
                for (int round = 0; round < 3; round++)
                {
                    for (int i = 0; i < 16; i++)
                    {
                        uint f;
                        int k;
                        int s;
                        if (round == 0)
                        {
                            f = (b & c) | (~b & d);
                            k = i;
                            s = s1[i % 4];
                        }
                        else if (round == 1)
                        {
                            f = ((b & c) | (b & d) | (c & d)) + 0x5A827999;
                            k = order2[i];
                            s = s2[i % 4];
                        }
                        else
                        {
                            f = (b ^ c ^ d) + 0x6ED9EBA1;
                            k = order3[i];
                            s = s3[i % 4];
                        }
                        uint t = a + f + x[k];
                        t = (t << s) | (t >> (32 - s));
                        a = d;
                        d = c;
                        c = b;
                        b = t;
                    }
                }
                h[0] += a;
                h[1] += b;
                h[2] += c;
                h[3] += d;
            }

            byte[] res = new byte[16];
            for (int i = 0; i < 4; i++)
                Buffer.BlockCopy(BitConverter.GetBytes(h[i]), 0, res, i * 4, 4);
            return res;
        }

        #endregion
    }
}
