/*
 * Encrypts strings with Rijndael under the fixed static key and IV and writes the ciphertext as
 * lowercase hex, and turns such hex back into the original string. Text is converted through
 * UTF-16 (UnicodeEncoding), so decryption only recovers strings that ZasifrujRetezec produced with
 * the same key and IV. Any failure makes either method return null instead of throwing.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Windows.Forms;
// popis: je použito šifrování AES-256 CipherMode CBC, kód je upravený ze stránek msdn

namespace evriVan
{
    public class Sifrovani
    {
        /// <summary>
        /// The 32-byte key gives a 256-bit key, and the 16-byte IV matches the default 128-bit
        /// block; both methods must share the same values to round-trip.
        /// </summary>
        private static byte[] key = { 0x00, 0x00, 0x00, 0x00,
                                     0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                                     0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                                     0x00, 0x00, 0x00, 0x00};

        private static byte[] IV = {0x2A, 0x2B, 0x2C, 0x2D,
                                   0x2E, 0x2F,  0x30, 0x31, 0x34, 0x35,  0x36,  0x37, 0x38, 0x39, 0x3A, 0x3B};

        public static string ZasifrujRetezec(string retezec)
        {
            string array = null;
            try
            {
                UnicodeEncoding byteConverter = new UnicodeEncoding();
                byte[] text;
                // RijndaelManaged pads with PKCS7 by default, and FlushFinalBlock writes that last
                // padded block. So "Ahoj" (8 UTF-16 bytes) becomes 16 bytes, which is 32 hex
                // characters.
                ICryptoTransform encryptor = new RijndaelManaged().CreateEncryptor(Sifrovani.key, Sifrovani.IV);
                System.IO.MemoryStream msEncrypt = new MemoryStream();
                CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);
                text = byteConverter.GetBytes(retezec);
                csEncrypt.Write(text, 0, (int)text.Length);
                csEncrypt.FlushFinalBlock();
                byte[] numArray = msEncrypt.ToArray();
                StringBuilder sb = new StringBuilder();
                byte[] byteArray = numArray;
                for (int i = 0; i < byteArray.Length; i++)
                {
                    byte byt = byteArray[i];
                    // Each byte becomes exactly two hex digits, which RozsifrujRetezec reads back
                    // in pairs.
                    sb.AppendFormat("{0:x2}", byt);
                }
                array = sb.ToString();
                sb = null;
            }
            catch
            {
                array = null;
            }
            return array;
        }

        public static string RozsifrujRetezec(string sifra)
        {
            string array = null;
            try
            {
                RijndaelManaged aes = new RijndaelManaged();
                // An odd length cannot form whole hex pairs; the exception is caught below and the
                // method returns null.
                if (sifra.Length % 2 != 0)
                {
                    throw new ApplicationException("Neplatná délka zašifrovaného řetězce.");
                }
                byte[] text;
                int num = sifra.Length >> 1;
                text = new byte[sifra.Length >> 1];
                for (int i = 0; i < num; i++)
                {
                    string hex = sifra.Substring(i * 2, 2);
                    text[i] = (byte)(int.Parse(hex, System.Globalization.NumberStyles.AllowHexSpecifier));
                }
                ICryptoTransform decryptor = aes.CreateDecryptor(Sifrovani.key, Sifrovani.IV);
                CryptoStream csDecrypt = new CryptoStream(new MemoryStream(text), decryptor, CryptoStreamMode.Read);
                // The buffer is sized to the hex length, which is twice the ciphertext size, and
                // bytes that are not filled stay zero.
                text = new byte[sifra.Length];
                csDecrypt.Read(text, 0, (int)text.Length);
                // Trailing zero bytes decode to NUL characters and are trimmed. For "Ahoj" the
                // 32-byte buffer holds 8 text bytes and 24 zeros, which gives 12 NUL characters to
                // remove.
                array = new UnicodeEncoding().GetString(text).TrimEnd(new char[] { '\0' });
            }
            catch
            {
                array = null;
            }
            return array;
        }
    }
}
