/*
 * Decrypts a Base64 text file with TripleDES in CBC mode and returns the plaintext as UTF-8 text.
 * The key is the UTF-8 bytes of the given key text, and the IV is its first eight bytes.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace NORLERIO.LBLL
{
    /// <summary>
    /// 报表模板的加密存储：UTF-8 的 RDLC 经 TripleDES(CBC, PKCS7) 加密后的 Base64 文本，
    /// 密钥为 strKey 的24个字符，IV 为密钥的前8个字节
    /// </summary>
    public static class TripleDES
    {
        public const string strKey = "NLRprint#2026$KeyFor3DES";

        public static string DecryptWithKeyFromFile(string strFilePath, string strKeyText)
        {
            // TripleDES needs 16 or 24 key bytes, so multi-byte characters in the key text change
            // the length.
            byte[] key = Encoding.UTF8.GetBytes(strKeyText);
            byte[] iv = new byte[8];
            Array.Copy(key, iv, 8);
            // A wrong key usually makes TransformFinalBlock throw on invalid padding.
            byte[] data = Convert.FromBase64String(File.ReadAllText(strFilePath));
            using (TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider { Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7 })
            using (ICryptoTransform decryptor = des.CreateDecryptor(key, iv))
            {
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }
    }
}
