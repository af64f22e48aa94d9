/*
 * Provides symmetric encryption of byte arrays, strings and files with Rijndael, using either an
 * explicit key and IV or a password. The password overloads all derive a 32-byte key and then a
 * 16-byte IV from the password and the shared class salt. They then either call the key/IV byte
 * overloads or run their own streaming loop. Because every overload derives key and IV the same
 * way, data encrypted by one password overload can be decrypted by the matching Decrypt overload
 * with the same password.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace AUpdaterCommon
{
    public class Encryption
    {

        /// <summary>
        /// Salt shared by every password-based overload; changing it makes all previously encrypted
        /// data undecryptable with the same password.
        /// </summary>
        private static byte[] densalt = Encoding.ASCII.GetBytes("<SALT_PLACEHOLDER>");


        /// <summary>
        /// Encrypt a byte[] and return a byte[] with the given key
        /// </summary>
        public static byte[] Encrypt(byte[] clearData, byte[] Key, byte[] IV)
        {
            // Writes through a CryptoStream into memory; Close must come before ToArray because it
            // flushes the final padded block, so with the default padding the output is always a
            // multiple of 16 bytes, and an empty input still yields one 16-byte block.
            MemoryStream ms = new MemoryStream();
            Rijndael alg = Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;
            CryptoStream cs = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(clearData, 0, clearData.Length);
            cs.Close();
            byte[] encryptedData = ms.ToArray();
            return encryptedData;

        }

        /// <summary>
        /// Encrypt a string and return a string with the given key
        /// </summary>
        public static string Encrypt(string clearText, string Password)
        {
            // Text is encoded as UTF-16 and the ciphertext is returned as Base64; for example a
            // 5-character string gives 10 bytes, padded to one 16-byte block, which becomes 24
            // Base64 characters.
            byte[] clearBytes = System.Text.Encoding.Unicode.GetBytes(clearText);
            // GetBytes continues the derived stream, so the first 32 bytes become the key and the
            // next 16 the IV; the calls must stay in this order to match Decrypt.
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, densalt);
            return Convert.ToBase64String(Encrypt(clearBytes, pdb.GetBytes(32), pdb.GetBytes(16)));

        }

        /// <summary>
        /// Encrypt a byte[] and return a byte[] with the given key
        /// </summary>
        public static byte[] Encrypt(byte[] clearData, string Password)
        {
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, densalt);
            return Encrypt(clearData, pdb.GetBytes(32), pdb.GetBytes(16));
        }

        /// <summary>
        /// Encrypt a file to another file with the given key
        /// </summary>
        public static void Encrypt(string fileIn, string fileOut, string Password)
        {
            // fout is created or truncated before encryption begins; closing cs at the end writes
            // the final padded block and also closes fout.
            FileStream fin = new FileStream(fileIn, FileMode.Open, FileAccess.Read);
            FileStream fout = new FileStream(fileOut, FileMode.Create, FileAccess.Write);

            // Password based Key and IV generation
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, densalt);
            Rijndael alg = Rijndael.Create();
            alg.Key = pdb.GetBytes(32);
            alg.IV = pdb.GetBytes(16);
            CryptoStream cs = new CryptoStream(fout, alg.CreateEncryptor(), CryptoStreamMode.Write);

            //Read block of bytes
            int bufferLen = 4096;
            byte[] buffer = new byte[bufferLen];
            int bytesRead;
            // The last pass reads 0 bytes and writes nothing, which ends the loop once the whole
            // file has gone through.
            do
            {
                bytesRead = fin.Read(buffer, 0, bufferLen);
                cs.Write(buffer, 0, bytesRead);
            } while (bytesRead != 0);

            //Close
            cs.Close();
            fin.Close();
        }

        /// <summary>
        /// Decrypt a byte[] and return a byte[] with the given key
        /// </summary>
        public static byte[] Decrypt(byte[] cipherData, byte[] Key, byte[] IV)
        {
            // Empty ciphertext returns an empty array without touching the cipher, so an empty
            // input never reaches the padding check.
            if (cipherData.Length == 0)
                return new byte[0];
            MemoryStream ms = new MemoryStream();
            Rijndael alg = Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;
            CryptoStream cs = new CryptoStream(ms, alg.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(cipherData, 0, cipherData.Length);
            // Padding is checked when the stream is closed, so a wrong key or IV typically
            // surfaces here as an exception.
            cs.Close();
            byte[] decryptedData = ms.ToArray();
            return decryptedData;
        }

        /// <summary>
        /// Decrypt a string and return a string with the given key
        /// </summary>
        public static string Decrypt(string cipherText, string Password)
        {
            byte[] cipherBytes;
            try
            {
                // Text that is not valid Base64 yields an empty string rather than an exception; a
                // wrong password is not caught here and still reaches the byte-array Decrypt.
                cipherBytes = Convert.FromBase64String(cipherText);
            }
            catch
            {
                return "";
            }
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, densalt);
            byte[] decryptedData = Decrypt(cipherBytes, pdb.GetBytes(32), pdb.GetBytes(16));
            return System.Text.Encoding.Unicode.GetString(decryptedData);
        }

        /// <summary>
        /// Decrypt a byte[] and return a byte[] with the given key
        /// </summary>
        public static byte[] Decrypt(byte[] cipherData, string Password)
        {
            // Uses the same key-then-IV derivation as the password Encrypt overloads, which is
            // what lets the two round-trip.
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, densalt);
            return Decrypt(cipherData, pdb.GetBytes(32), pdb.GetBytes(16));
        }

        /// <summary>
        /// Decrypt a file to another file with the given key
        /// </summary>
        public static void Decrypt(string fileIn, string fileOut, string Password)
        {
            FileStream fin = new FileStream(fileIn, FileMode.Open, FileAccess.Read);
            FileStream fout = new FileStream(fileOut, FileMode.Create, FileAccess.Write);

            // Password based key and IV
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, densalt);
            Rijndael alg = Rijndael.Create();
            alg.Key = pdb.GetBytes(32);
            alg.IV = pdb.GetBytes(16);
            // Mirrors the file Encrypt: same derivation and 4096-byte loop, with decryption
            // applied as the bytes are written to fout.
            CryptoStream cs = new CryptoStream(fout, alg.CreateDecryptor(), CryptoStreamMode.Write);

            //Read block of bytes
            int bufferLen = 4096;
            byte[] buffer = new byte[bufferLen];
            int bytesRead;
            do
            {
                bytesRead = fin.Read(buffer, 0, bufferLen);

                cs.Write(buffer, 0, bytesRead);
            } while (bytesRead != 0);

            //Close
            cs.Close();
            fin.Close();
        }

    }
}
