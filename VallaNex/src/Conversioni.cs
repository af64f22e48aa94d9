namespace VallaNex {
    /// <summary>
    /// Fixed-width helpers for packing numbers and text into byte buffers; the plain methods are
    /// little-endian (low byte first) and the Msb ones are big-endian.
    /// </summary>
    internal static class Conversioni {
        /// <summary>Converte una stringa in un array di byte di lunghezza fissa</summary>
        /// <param name="Stringa">string</param>
        /// <param name="LungArray">byte[] dimension</param>
        /// <returns>The ByteArray</returns>
        internal static byte[] StringaToByteArray(string Stringa, uint LungArray) {
            // A new byte array is zero-filled already, so the explicit zero loops only restate
            // that and can be dropped without changing the result.
            byte[] TempArray = new byte[LungArray];
            if (Stringa == null) {
                for (int i = 0; i < TempArray.Length; i++) {
                    TempArray[i] = 0;
                }
                return TempArray;
            }
            int j = 0;
            // Each char is cut to its low 8 bits, so characters above 255 lose their high byte; a
            // longer string is truncated to LungArray bytes with no terminator.
            for (; j < System.Math.Min(Stringa.Length, TempArray.Length); j++) {
                TempArray[j] = (byte)Stringa[j];
            }
            // A shorter string leaves the tail zero, e.g. "AB" into 4 bytes gives 41 42 00 00.
            for (; j < TempArray.Length; j++) {
                TempArray[j] = 0;
            }
            return TempArray;
        }
        /// <summary>Converte un array di byte come una stringa</summary>
        /// <param name="Dati">byte array</param>
        /// <returns>string</returns>
        internal static string ByteArrayToStringa(byte[] Dati) {
            string Temp = "";
            // Reads 16-bit little-endian units, unlike the one-byte-per-char writer above, so the
            // two methods are not inverses. An odd final byte is ignored, and an empty array makes
            // Length - 1 wrap as uint, letting the loop read index 0 and throw.
            for (uint i = 0; i < Dati.Length - 1; i += 2) {
                // A 00 00 pair ends the text; a single zero byte inside a pair does not.
                if ((Dati[i] == 0) && (Dati[i + 1] == 0)) {
                    break;
                }
                // Builds the string one char at a time, so the cost grows with the square of the
                // length on long buffers.
                Temp += (char)ByteArrayToUInt16(Dati, i);
            }
            return Temp;
        }
        /// <summary>32bit integer to byte array</summary>
        /// <param name="Valore">The integer to convert</param>
        /// <param name="Dati">Empty byte array to be filled</param>
        /// <param name="Offset">Offset in byte array</param>
        internal static void UInt32ToByteArray(uint Valore, ref byte[] Dati, uint Offset) {
            // Little-endian: 0x12345678 at Offset 0 gives 78 56 34 12. Dati must hold Offset + 4
            // bytes or this throws.
            Dati[Offset] = (byte)(Valore);
            Dati[Offset + 1] = (byte)(Valore >> 8);
            Dati[Offset + 2] = (byte)(Valore >> 16);
            Dati[Offset + 3] = (byte)(Valore >> 24);
        }
        /// <summary>32bit integer to byte array (ordine MSB)</summary>
        /// <param name="Valore">32bit integer</param>
        /// <param name="Dati">byte array</param>
        /// <param name="Offset">offset in dati</param>
        internal static void UInt32ToByteArrayMsb(uint Valore, ref byte[] Dati, uint Offset) {
            // Big-endian: 0x12345678 gives 12 34 56 78.
            Dati[Offset] = (byte)(Valore >> 24);
            Dati[Offset + 1] = (byte)(Valore >> 16);
            Dati[Offset + 2] = (byte)(Valore >> 8);
            Dati[Offset + 3] = (byte)(Valore >> 0);
        }
        /// <summary>16bit integer to byte array (ordine MSB)</summary>
        /// <param name="Valore">16bit integer</param>
        /// <param name="Dati">byte array</param>
        /// <param name="Offset">offset in dati</param>
        internal static void UInt16ToByteArrayMsb(ushort Valore, ref byte[] Dati, uint Offset) {
            // Big-endian: 0x1234 gives 12 34.
            Dati[Offset] = (byte)(Valore >> 8);
            Dati[Offset + 1] = (byte)(Valore >> 0);
        }
        /// <summary>16 bit integer to byte array</summary>
        /// <param name="Valore">The integer to convert</param>
        /// <param name="Dati">Empty byte array to be filled</param>
        /// <param name="Offset">Offset in byte array</param>
        internal static void UInt16ToByteArray(ushort Valore, ref byte[] Dati, uint Offset) {
            // Little-endian: 0x1234 gives 34 12.
            Dati[Offset] = (byte)(Valore);
            Dati[Offset + 1] = (byte)(Valore >> 8);
        }
        /// <summary>24 bit integer to byte array</summary>
        /// <param name="Valore">The integer to convert</param>
        /// <param name="Dati">Empty byte array to be filled</param>
        /// <param name="Offset">Offset in byte array</param>
        internal static void UInt24ToByteArray(uint Valore, ref byte[] Dati, uint Offset) {
            // Only the low 24 bits are written; bits 24 to 31 of Valore are dropped, so 0x01234567
            // is stored as 67 45 23.
            Dati[Offset] = (byte)(Valore);
            Dati[Offset + 1] = (byte)(Valore >> 8);
            Dati[Offset + 2] = (byte)(Valore >> 16);
        }
        /// <summary>Byte array to Uint32</summary>
        /// <param name="Dati">Byte array</param>
        /// <param name="Offset">Offset</param>
        /// <returns>32bit unsigned integer</returns>
        internal static uint ByteArrayToUInt32(byte[] Dati, uint Offset) {
            // Bytes 78 56 34 12 read back as 0x12345678; the + here acts like | because the
            // shifted bytes never overlap.
            return ((uint)Dati[Offset] + ((uint)Dati[Offset + 1] << 8) + ((uint)Dati[Offset + 2] << 16) + ((uint)Dati[Offset + 3] << 24));
        }
        /// <summary>Byte array to Uint24</summary>
        /// <param name="Dati">Byte array</param>
        /// <param name="Offset">Offset</param>
        /// <returns>24bit unsigned integer</returns>
        internal static uint ByteArrayToUInt24(byte[] Dati, uint Offset) {
            // The result is always at most 0xFFFFFF.
            return ((uint)Dati[Offset] + ((uint)Dati[Offset + 1] << 8) + ((uint)Dati[Offset + 2] << 16));
        }
        /// <summary>Byte array to ushort</summary>
        /// <param name="Dati">Byte array</param>
        /// <param name="Offset">Offset</param>
        /// <returns>16bit unsigned integer</returns>
        internal static ushort ByteArrayToUInt16(byte[] Dati, uint Offset) {
            return (ushort)((ushort)Dati[Offset] + ((ushort)Dati[Offset + 1] << 8));
        }
        /// <summary>32bit byte array to integer (ordine MSB)</summary>
        /// <param name="Dati">byte array</param>
        /// <param name="Offset">offset in Dati</param>
        /// <returns>32bit integer</returns>
        internal static uint ByteArrayToUInt32Msb(byte[] Dati, uint Offset) {
            // Bytes 12 34 56 78 read back as 0x12345678.
            return (((uint)Dati[Offset] << 24) + ((uint)Dati[Offset + 1] << 16) + ((uint)Dati[Offset + 2] << 8) + ((uint)Dati[Offset + 3] << 0));
        }
        /// <summary>16bit byte array to integer (ordine MSB)</summary>
        /// <param name="Dati">byte array</param>
        /// <param name="Offset">offset in Dati</param>
        /// <returns>16bit integer</returns>
        internal static ushort ByteArrayToUInt16Msb(byte[] Dati, uint Offset) {
            return (ushort)(((uint)Dati[Offset] << 8) + ((uint)Dati[Offset + 1] << 0));
        }
        /// <summary>Converte un array di 4 byte in un dword</summary>
        /// <param name="Dati">base array</param>
        /// <returns>value</returns>
        internal static uint QuattroByteToDword(byte[] Dati) {
            // These wrappers always use offset 0; the array needs at least 4, 3 or 2 bytes
            // respectively.
            return ByteArrayToUInt32(Dati, 0);
        }
        /// <summary>Converte un dword in un array di 4 byte</summary>
        internal static void DwordToQuattroByte(ref byte[] Dati, uint Valore) {
            UInt32ToByteArray(Valore, ref Dati, 0);
        }
        /// <summary>Converte un array di 3 byte in un dword</summary>
        /// <param name="Dati">base array</param>
        /// <returns>value</returns>
        internal static uint TreByteToDword(byte[] Dati) {
            return ByteArrayToUInt24(Dati, 0);
        }
        /// <summary>Converte un dword in un array di 3 byte</summary>
        internal static void DwordToTreByte(ref byte[] Dati, uint Valore) {
            UInt24ToByteArray(Valore, ref Dati, 0);
        }
        /// <summary>Converte un array di 2 byte in un word</summary>
        /// <param name="Dati">base array</param>
        /// <returns>value</returns>
        internal static ushort DueByteToWord(byte[] Dati) {
            return ByteArrayToUInt16(Dati, 0);
        }
        /// <summary>Converte un word in un array di 2 byte</summary>
        internal static void WordToDueByte(ref byte[] Dati, ushort Valore) {
            UInt16ToByteArray(Valore, ref Dati, 0);
        }
    }
}
