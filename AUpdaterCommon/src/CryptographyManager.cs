/*
 * Encrypts and decrypts whole files with DES, and GenerateKey produces key strings for them. The
 * same ASCII string supplies both the key and the IV. Both file methods log any exception and turn
 * it into a RetCode. They close the streams they opened, and only on success call
 * SetEveryonePermission on the output file, whose code then becomes the result.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Cryptography; 

namespace AUpdaterCommon
{
    public static class CryptographyManager
    {
        [DllImport("KERNEL32.DLL" , EntryPoint="RtlZeroMemory")]
        public static extern bool ZeroMemory(IntPtr pDestination, int pLength);
        
        /// <summary>
        /// The random 8-byte key from DES.Create has the top bit of each byte cleared, so every
        /// value is 0 to 127. ASCII.GetString then gives 8 characters, and ASCII.GetBytes turns
        /// them back into the same 8 bytes.
        /// </summary>
        public static string GenerateKey()
        {
            DESCryptoServiceProvider tmpDESCryptoServiceProvider = (DESCryptoServiceProvider)DES.Create();
            return Encoding.ASCII.GetString(tmpDESCryptoServiceProvider.Key.Select(b => (byte)(b & 0x7F)).ToArray());
        }

        public static AUpdaterGlobal.RetCodes EncryptFile(string pSourceFullFilename, string pDestinationFullFilename, string pKey)
        {
            AUpdaterGlobal.RetCodes tmpRetCode = AUpdaterGlobal.RetCodes.Ok;
            FileStream tmpSourceFileStream = null;
            FileStream tmpDestinationFileStream = null;
            ICryptoTransform tmpCryptoTransform = null;
            CryptoStream tmpCryptoStream = null;
            byte[] tmpData = null;
            try
            {
                tmpSourceFileStream = new System.IO.FileStream(pSourceFullFilename, FileMode.Open, FileAccess.Read);
                tmpDestinationFileStream = new System.IO.FileStream(pDestinationFullFilename, FileMode.Create, FileAccess.Write);

                DESCryptoServiceProvider tmpDESCryptoServiceProvider = new DESCryptoServiceProvider();
                // The key string must encode to exactly 8 bytes, the DES key and block size. Any
                // other length makes this setter throw. The destination was already created above,
                // so it is left behind empty.
                tmpDESCryptoServiceProvider.Key = Encoding.ASCII.GetBytes(pKey);
                tmpDESCryptoServiceProvider.IV = Encoding.ASCII.GetBytes(pKey);
                tmpCryptoTransform = tmpDESCryptoServiceProvider.CreateEncryptor();
                tmpCryptoStream = new CryptoStream(tmpDestinationFileStream, tmpCryptoTransform, CryptoStreamMode.Write);
                
                // The whole source is read into one buffer, so memory use grows with the file
                // size.
                tmpData = new byte[tmpSourceFileStream.Length];
                tmpSourceFileStream.Read(tmpData,0,tmpData.Length); 

                tmpCryptoStream.Write(tmpData, 0, tmpData.Length);
                // FlushFinalBlock writes the padded last block. Without it, the output would lack
                // its final bytes.
                tmpCryptoStream.FlushFinalBlock();
            }
            catch (Exception ex)
            {
                tmpRetCode = AUpdaterGlobal.WriteException(ex);
            }

            // The crypto stream is closed first, which also closes the destination stream it
            // wraps. If the crypto stream was never created, the separate Close below releases the
            // destination.
            if (tmpCryptoStream != null)
            {
                tmpCryptoStream.Close();
            }

            if (tmpSourceFileStream != null)
            {
                tmpSourceFileStream.Close();
            }

            if (tmpDestinationFileStream != null)
            {
                tmpDestinationFileStream.Close();
            }

            tmpData = null;

            if (tmpRetCode == AUpdaterGlobal.RetCodes.Ok)
            {
                tmpRetCode = SystemUtil.SetEveryonePermission(pDestinationFullFilename);
            }

            return tmpRetCode;
        }

        /// <summary>
        /// Reverses EncryptFile with the same key string. The source is read through a read-mode
        /// CryptoStream, decoded by a StreamReader, and the resulting text is written to the
        /// destination.
        /// </summary>
        public static AUpdaterGlobal.RetCodes DecryptFile(string pSourceFullFilename, string pDestinationFullFilename, string pKey)
        {
            AUpdaterGlobal.RetCodes tmpRetCode = AUpdaterGlobal.RetCodes.Ok;
            FileStream tmpSourceFileStream = null;
            ICryptoTransform tmpCryptoTransform = null;
            StreamWriter tmpDestinationStreamWriter = null;
            CryptoStream tmpCryptoStream = null;
            try
            {
                DESCryptoServiceProvider tmpDESCryptoServiceProvider = new DESCryptoServiceProvider();
                tmpDESCryptoServiceProvider.Key = Encoding.ASCII.GetBytes(pKey);
                tmpDESCryptoServiceProvider.IV = Encoding.ASCII.GetBytes(pKey);

                tmpSourceFileStream = new System.IO.FileStream(pSourceFullFilename, FileMode.Open, FileAccess.Read);
                tmpCryptoTransform = tmpDESCryptoServiceProvider.CreateDecryptor();
                tmpCryptoStream = new CryptoStream(tmpSourceFileStream, tmpCryptoTransform, CryptoStreamMode.Read);
                // The destination is created only after the key, IV and decryptor are set. A key
                // of the wrong length therefore throws before any output file exists.
                tmpDestinationStreamWriter = new StreamWriter(pDestinationFullFilename);
                tmpDestinationStreamWriter.Write(new StreamReader(tmpCryptoStream).ReadToEnd());
            }
            catch (Exception ex)
            {
                tmpRetCode = AUpdaterGlobal.WriteException(ex);
            }

            if (tmpSourceFileStream != null)
            {
                tmpSourceFileStream.Close();
            }

            // The writer is closed after a failure too, so a destination created before the error
            // stays on disk with whatever was written.
            if (tmpDestinationStreamWriter != null)
            {
                tmpDestinationStreamWriter.Flush();
                tmpDestinationStreamWriter.Close();
            }

            if (tmpRetCode == AUpdaterGlobal.RetCodes.Ok)
            {
                tmpRetCode = SystemUtil.SetEveryonePermission(pDestinationFullFilename);
            }

            return tmpRetCode;
        }
    }
}
