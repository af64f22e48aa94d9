/*
 * Encrypts and decrypts data two ways. CryptographyManager handles whole files with DES. It takes
 * the key as an ASCII string whose bytes serve as both key and IV, and it reports failures as
 * RetCodes instead of throwing. Encryption uses Rijndael on byte arrays, base64 strings and files.
 * Each password overload derives key and IV through PasswordDeriveBytes with the same fixed salt,
 * so data can only be read back by the matching Decrypt overload with the same password. No state
 * is shared: every call builds its own algorithm object and streams.
 */
using GigaTouch.XmlConversion;
using static GigaTouch.GigaTouchGlobal;
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace GigaTouch.GTGlobal
{
    public static class CryptographyManager
    {
        #region COSTANTS
        #endregion

        #region VARIABLES
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Returned unchanged on every get. If passed as pKey to EncryptFile or DecryptFile, a
        /// string must encode to exactly 8 ASCII bytes to be accepted as a DES key.
        /// </summary>
        public static string BinStructureEncryptionKey
        {
            get { return "CHANGEME"; }
        }

        public static string PackageStructureEncryptionKey
        {
            get { return "CHANGEME"; }
        }
        #endregion

        #region FUNCTIONS
        /// <summary>
        /// Binds to the Windows RtlZeroMemory export, which writes pLength zero bytes starting at
        /// pDestination; it only runs on Windows.
        /// </summary>
        [DllImport("KERNEL32.DLL", EntryPoint = "RtlZeroMemory")]
        public static extern bool ZeroMemory(System.IntPtr pDestination, int pLength);

        // generate a new encription key
        public static string GenerateKey()
        {
            // A newly created DES provider already holds a random 8-byte key.
            DESCryptoServiceProvider desCryptoServiceProvider = ((DESCryptoServiceProvider)DES.Create());

            // Masking with 0x7F keeps every byte within 0–127, so ASCII.GetBytes in EncryptFile
            // and DecryptFile turns the string back into the same 8 bytes. For example, 0xC5
            // becomes 0x45.
            return System.Text.Encoding.ASCII.GetString(desCryptoServiceProvider.Key.Select(b => (byte)(b & 0x7F)).ToArray());
        }

        // encrypt a file (src = dst allowed)
        public static RetCodes EncryptFile(string pSourceFullFilename, string pDestinationFullFilename, string pKey)
        {
            // Stays Ok unless the catch replaces it with the code returned by WriteException.
            RetCodes retCode = RetCodes.Ok;
            FileStream sourceFileStream = null;
            FileStream destinationFileStream = null;
            ICryptoTransform dESCryptoTransform = null;
            CryptoStream cryptoStream = null;
            byte[] bufferRead = null;

            try
            {
                // Initialize the file streams			
                sourceFileStream = new FileStream(pSourceFullFilename, FileMode.Open, FileAccess.Read);
                // FileMode.Create makes the destination or truncates an existing one.
                destinationFileStream = new FileStream(pDestinationFullFilename, FileMode.Create, FileAccess.Write);

                // Create variables to help with parallel data transfer from one file to the other			
                dESCryptoTransform = new DESCryptoServiceProvider() 
                { 
                    Key = System.Text.Encoding.ASCII.GetBytes(pKey), 
                    IV = System.Text.Encoding.ASCII.GetBytes(pKey) 
                }.CreateEncryptor();
                // The encryptor above uses pKey's ASCII bytes as both Key and IV. A key that does
                // not give exactly 8 bytes throws during that setup and ends in the catch with
                // nothing encrypted.
                cryptoStream = new CryptoStream(destinationFileStream, dESCryptoTransform, CryptoStreamMode.Write);
                // The whole source is held in one buffer and read with a single Read call.
                bufferRead = new byte[sourceFileStream.Length];

                // Read it, encrypt it and write it out to another file		
                sourceFileStream.Read(bufferRead, 0, bufferRead.Length);
                cryptoStream.Write(bufferRead, 0, bufferRead.Length);
                // Writes the last block with padding; without it the final partial block would
                // never reach the file and decryption would fail.
                cryptoStream.FlushFinalBlock();
            }
            catch (Exception e)
            {
                // Something went wrong so return the exception back to the caller			
                retCode = GigaTouchGlobal.WriteException(e);
            }

            // The crypto stream is closed before the file streams so that any buffered output
            // reaches the destination first.
            if (cryptoStream != null)
                cryptoStream.Close();

            if (sourceFileStream != null)
                sourceFileStream.Close();

            if (destinationFileStream != null)
                destinationFileStream.Close();

            bufferRead = null;

            // Permissions are changed only after a successful write, and the result of that call
            // becomes the method's result.
            if (retCode == RetCodes.Ok)
            {
                retCode = SystemUtil.SetEveryonePermission(pDestinationFullFilename);
            }

            return retCode;
        }

        // decrypt a file (src = dst allowed)
        public static RetCodes DecryptFile(string pSourceFullFilename, string pDestinationFullFilename, string pKey)
        {
            RetCodes retCode = RetCodes.Ok;
            FileStream sourceFileStream = null;
            ICryptoTransform dESCryptoTransform = null;
            StreamWriter destinationStreamWriter = null;
            CryptoStream cryptoStream = null;

            try
            {
                DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider();
                dESCryptoServiceProvider.Key = System.Text.Encoding.ASCII.GetBytes(pKey);
                // Key and IV must match what EncryptFile used, which they do when the same pKey
                // string is given.
                dESCryptoServiceProvider.IV = System.Text.Encoding.ASCII.GetBytes(pKey);
                sourceFileStream = new FileStream(pSourceFullFilename, FileMode.Open, FileAccess.Read);
                dESCryptoTransform = dESCryptoServiceProvider.CreateDecryptor();
                cryptoStream = new CryptoStream(sourceFileStream, dESCryptoTransform, CryptoStreamMode.Read);
                destinationStreamWriter = new StreamWriter(pDestinationFullFilename);
                // Decrypted bytes are read back as text rather than raw bytes. A wrong key usually
                // fails on padding here, and the catch turns that into a return code.
                string crypt = new StreamReader(cryptoStream).ReadToEnd();
                destinationStreamWriter.Write(crypt);
            }
            catch (Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }

            if (sourceFileStream != null)
                sourceFileStream.Close();

            // The writer is flushed and closed even after a failure, so a destination that was
            // already opened may be left partial or empty.
            if (destinationStreamWriter != null)
            {
                destinationStreamWriter.Flush();
                destinationStreamWriter.Close();
            }

            if (retCode == RetCodes.Ok)
            {
                retCode = SystemUtil.SetEveryonePermission(pDestinationFullFilename);
            }

            return retCode;
        }
        #endregion
    }

    public class Encryption
    {
        /// <summary>
        /// Uses the algorithm's default mode and padding, so the output length is rounded up to
        /// whole 16-byte blocks.
        /// </summary>
        public static byte[] Encrypt(byte[] clearData, byte[] Key, byte[] IV)
        {
            MemoryStream ms = new MemoryStream();
            Rijndael alg = Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;
            CryptoStream cs = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(clearData, 0, clearData.Length);
            // Closing the crypto stream flushes the padded final block into ms; ToArray still
            // works on a closed MemoryStream.
            cs.Close();
            return ms.ToArray();
        }

        /// <summary>
        /// Encrypt a string using Rijndael encryption.
        /// </summary>
        /// <param name="clearText">Text to encrypt.</param>
        /// <param name="Password">Password to encrypt with.</param>
        /// <returns>The base64 encoded, encrypted string.</returns>
        public static string Encrypt(string clearText, string Password)
        {
            // Text is encoded as UTF-16, and Decrypt(string, string) decodes with the same
            // encoding. For example, "ab" becomes 4 bytes, pads to 16 bytes of cipher and yields a
            // 24-character base64 string.
            byte[] clearBytes = System.Text.Encoding.Unicode.GetBytes(clearText);
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[]
	{0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07,
	0x08, 0x09, 0x0a, 0x0b, 0x0c});
            // Successive GetBytes calls continue one derived stream, so the 32-byte key and the
            // 16-byte IV differ. Every overload must call them in this order to get the same pair.
            return Convert.ToBase64String(Encrypt(clearBytes, pdb.GetBytes(32), pdb.GetBytes(16)));
        }

        /// <summary>
        /// Encrypt bytes using Rijndael encryption.
        /// </summary>
        /// <param name="clearData">Data to encrypt.</param>
        /// <param name="Password">Password to encrypt with.</param>
        /// <returns>The encrypted data.</returns>
        public static byte[] Encrypt(byte[] clearData, string Password)
        {
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[]
	{0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07,
	0x08, 0x09, 0x0a, 0x0b, 0x0c});
            return Encrypt(clearData, pdb.GetBytes(32), pdb.GetBytes(16));
        }

        /// <summary>
        /// Encrypt a file using Rijndael encryption.
        /// </summary>
        /// <param name="fileIn">File to encrypt.</param>
        /// <param name="fileOut">Encrypted file.</param>
        /// <param name="Password">Password to encrypt with.</param>
        public static void Encrypt(string fileIn, string fileOut, string Password)
        {
            FileStream fsIn = new FileStream(fileIn, FileMode.Open, FileAccess.Read);
            FileStream fsOut = new FileStream(fileOut, FileMode.Create, FileAccess.Write);

            // Same salt and derivation as the byte and string overloads, so a file written here
            // decrypts with any matching Decrypt overload.
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[]
	{0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07,
	0x08, 0x09, 0x0a, 0x0b, 0x0c});

            Rijndael alg = Rijndael.Create();
            alg.Key = pdb.GetBytes(32);
            alg.IV = pdb.GetBytes(16);
            CryptoStream cs = new CryptoStream(fsOut,
                alg.CreateEncryptor(), CryptoStreamMode.Write);

            int data;
            int bufferSize = 4096;
            byte[] buffer = new byte[bufferSize];
            // Copies in 4096-byte chunks, so file size does not affect memory use. The last pass
            // writes zero bytes when Read returns 0 and then ends the loop.
            do
            {
                data = fsIn.Read(buffer, 0, bufferSize);

                cs.Write(buffer, 0, data);
            } while (data != 0);

            // Closing cs writes the final padded block and also closes fsOut underneath it, so
            // fsOut needs no separate Close.
            cs.Close();
            fsIn.Close();
        }

        /// <summary>
        /// Decrypt bytes using Rijndael decryption.
        /// </summary>
        /// <param name="cipherData">Bytes to decrypt.</param>
        /// <param name="Key">Key to decrypt with.</param>
        /// <param name="IV">IV to decrypt with.</param>
        /// <returns>The decrypted data.</returns>
        public static byte[] Decrypt(byte[] cipherData, byte[] Key, byte[] IV)
        {
            // Empty input returns an empty array without decrypting. Encrypt never produces empty
            // output, because even empty input pads to one 16-byte block.
            if (cipherData.Length == 0)
            {
                return new byte[0];
            }
            MemoryStream ms = new MemoryStream();
            Rijndael alg = Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;
            CryptoStream cs = new CryptoStream(ms, alg.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(cipherData, 0, cipherData.Length);
            // Close runs the final block, which removes padding; a wrong key or IV usually throws
            // here as a padding error.
            cs.Close();
            return ms.ToArray();
        }

        /// <summary>
        /// Decrypt a base64 encoded string using Rijndael decryption.
        /// </summary>
        /// <param name="cipherText">Base64 encoded string to decrpyt.</param>
        /// <param name="Password">Password to decrypt with.</param>
        /// <returns>The decrypted string.</returns>
        public static string Decrypt(string cipherText, string Password)
        {
            byte[] cipherBytes;

            try
            {
                // Both null and malformed base64 throw here, and both make the method return an
                // empty string.
                cipherBytes = Convert.FromBase64String(cipherText);
            }
            catch
            {
                return "";
            }

            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[]
	{0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07,
	0x08, 0x09, 0x0a, 0x0b, 0x0c});
            byte[] decryptedData = Decrypt(cipherBytes, pdb.GetBytes(32), pdb.GetBytes(16));
            // Decodes as UTF-16 to match Encrypt(string, string); bytes produced by a different
            // encoding would come back garbled.
            return System.Text.Encoding.Unicode.GetString(decryptedData);
        }

        /// <summary>
        /// Decrypt bytes using Rijndael encryption.
        /// </summary>
        /// <param name="cipherData">Data to decrypt.</param>
        /// <param name="Password">Password to decrypt with.</param>
        /// <returns>The decrypted data.</returns>
        public static byte[] Decrypt(byte[] cipherData, string Password)
        {
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[]
	{0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07,
	0x08, 0x09, 0x0a, 0x0b, 0x0c});
            // Same key and IV derivation as Encrypt(byte[], string), so it reverses that overload.
            return Decrypt(cipherData, pdb.GetBytes(32), pdb.GetBytes(16));
        }

        /// <summary>
        /// Decrypt a file using Rijndael encryption.
        /// </summary>
        /// <param name="fileIn">File to decrypt.</param>
        /// <param name="fileOut">Decrypted file.</param>
        /// <param name="Password">Password to decrypt with.</param>
        public static void Decrypt(string fileIn,
                string fileOut, string Password)
        {
            FileStream fsIn = new FileStream(fileIn, FileMode.Open, FileAccess.Read);
            FileStream fsOut = new
                FileStream(fileOut, FileMode.Create, FileAccess.Write);

            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[]
	{0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07,
	0x08, 0x09, 0x0a, 0x0b, 0x0c});
            Rijndael alg = Rijndael.Create();
            alg.Key = pdb.GetBytes(32);
            alg.IV = pdb.GetBytes(16);
            // Writing ciphertext into a decrypting stream strips the padding when the stream is
            // closed.
            CryptoStream cs = new CryptoStream(fsOut, alg.CreateDecryptor(), CryptoStreamMode.Write);

            int data;
            int bufferSize = 4096;
            byte[] buffer = new byte[bufferSize];
            do
            {
                data = fsIn.Read(buffer, 0, bufferSize);

                cs.Write(buffer, 0, data);
            } while (data != 0);

            // Closes fsOut as well and may throw on bad padding, in which case fsIn is left open.
            cs.Close();

            fsIn.Close();
        }
    }
}
