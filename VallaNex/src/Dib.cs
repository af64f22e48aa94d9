/*
 * Reads and writes BMP images that hold either 1-bit pixels with a two-entry palette or 24-bit
 * pixels, keeping pixels in memory as packed 1-bit rows. Nested structs mirror the file header,
 * info header and palette; each one reads or writes its fields at fixed byte offsets through
 * Conversioni. The file header's data offset (62 with a palette, 54 without) tells the two layouts
 * apart. LoadMono reads the headers in file order and rejects other formats. It turns a 24-bit
 * image into 1-bit rows by setting a bit for every nonzero pixel and rewrites both headers to
 * match, after which ConvertToMono24 lets Save expand those bits back into 24-bit pixels.
 */
using System;

namespace VallaNex
{
    /// <summary>
    /// Holds one image: the two headers, the palette, and PixelMap, whose rows are
    /// RoundedWidthInByte bytes apart. Save writes the headers unchanged, so they must stay
    /// consistent with each other and with PixelMap.
    /// </summary>
    class Dib
    {
        #region BITMAPFILEHEADER
        /// <summary>
        /// The 14-byte header at the start of the file. bfOffBits is where pixels begin: 62 is 14 +
        /// 40 for the two headers plus 8 for two palette entries, and 54 is the two headers alone.
        /// IsMono, IsMono24 and ExistPalette key on it.
        /// </summary>
        struct BITMAPFILEHEADER
        {
            const ushort BmpId = 19778;
            const uint BmpMonoOffset = 0x3e;
            const uint BmpMono24Offset = 0x36;
            /// <summary>
            /// Byte positions of each field inside the 14-byte buffer; bfSize at 2 takes four
            /// bytes, so the reserved words start at 6 and 8.
            /// </summary>
            const int OffsetType = 0;
            const int OffsetSize = 2;
            const int OffsetReserved1 = 6;
            const int OffsetReserved2 = 8;
            const int OffsetOffBits = 10;
            internal const int Length = 14;

            private ushort bfType;
            private uint bfSize;
            private ushort bfReserved1;
            private ushort bfReserved2;
            private uint bfOffBits;

            /// <summary>
            /// Header for a 1-bit image whose pixel data is NumByte bytes; the file size is the
            /// 62-byte offset plus NumByte, e.g. 62 + 40 = 102 for ten rows of 4 bytes.
            /// </summary>
            internal BITMAPFILEHEADER(uint NumByte)
            {
                bfType = BmpId;
                bfReserved1 = 0;
                bfReserved2 = 0;
                bfOffBits = BmpMonoOffset;
                bfSize = bfOffBits + NumByte;
            }

            /// <summary>
            /// Pixel24bit picks the 54-byte offset, which leaves no room for a palette.
            /// </summary>
            internal BITMAPFILEHEADER(uint NumByte, bool Pixel24bit)
            {
                bfType = BmpId;
                bfReserved1 = 0;
                bfReserved2 = 0;
                bfOffBits = Pixel24bit ? BmpMono24Offset : BmpMonoOffset;
                bfSize = bfOffBits + NumByte;
            }

            /// <summary>
            /// Reads 14 bytes and decodes each field from its offset; any exception from the stream
            /// or the decoding gives false.
            /// </summary>
            internal bool Load(System.IO.FileStream fs)
            {
                try
                {
                    byte[] Buffer = new byte[Length];
                    fs.Read(Buffer, 0, Buffer.Length);
                    bfType = Conversioni.ByteArrayToUInt16(Buffer, OffsetType);
                    bfSize = Conversioni.ByteArrayToUInt32(Buffer, OffsetSize);
                    bfReserved1 = Conversioni.ByteArrayToUInt16(Buffer, OffsetReserved1);
                    bfReserved2 = Conversioni.ByteArrayToUInt16(Buffer, OffsetReserved2);
                    bfOffBits = Conversioni.ByteArrayToUInt32(Buffer, OffsetOffBits);
                }
                catch
                {
                    return false;
                }

                return true;
            }

            /// <summary>
            /// True only for the 62-byte layout, which LoadMono uses to decide whether two palette
            /// entries follow the info header.
            /// </summary>
            internal bool ExistPalette()
            {
                return bfOffBits == BmpMonoOffset;
            }

            internal bool IsMono()
            {
                return bfType == BmpId && bfOffBits == BmpMonoOffset;
            }

            internal bool IsMono24()
            {
                return bfType == BmpId && bfOffBits == BmpMono24Offset;
            }

            /// <summary>
            /// Rewrites a 24-bit header to the 1-bit layout after LoadMono has packed the pixels;
            /// ByteWidth * Height is the new pixel size. It does nothing unless the header is
            /// 24-bit.
            /// </summary>
            internal void ConvertToMono(uint ByteWidth, uint Height)
            {
                if (IsMono24())
                {
                    bfSize = BmpMonoOffset + ByteWidth * Height;
                    bfOffBits = BmpMonoOffset;
                }
            }

            /// <summary>
            /// Reverse of ConvertToMono. SizeImage must already be the 24-bit image size, so the
            /// info header has to be converted first.
            /// </summary>
            internal void ConvertToMono24(uint SizeImage)
            {
                if (IsMono())
                {
                    bfSize = BmpMono24Offset + SizeImage;
                    bfOffBits = BmpMono24Offset;
                }
            }

            /// <summary>
            /// Encodes the fields at the same offsets Load reads and writes the 14 bytes; a failure
            /// returns false.
            /// </summary>
            internal bool Save(System.IO.FileStream fs)
            {
                try
                {
                    byte[] Buffer = new byte[Length];
                    Conversioni.UInt16ToByteArray(bfType, ref Buffer, OffsetType);
                    Conversioni.UInt32ToByteArray(bfSize, ref Buffer, OffsetSize);
                    Conversioni.UInt16ToByteArray(bfReserved1, ref Buffer, OffsetReserved1);
                    Conversioni.UInt16ToByteArray(bfReserved2, ref Buffer, OffsetReserved2);
                    Conversioni.UInt32ToByteArray(bfOffBits, ref Buffer, OffsetOffBits);
                    fs.Write(Buffer, 0, Buffer.Length);
                }
                catch
                {
                    return false;
                }

                return true;
            }
        }
        #endregion

        #region BITMAPINFOHEADER
        /// <summary>
        /// The 40-byte info header. Rows are padded to a multiple of 4 bytes, and biSizeImage must
        /// equal padded row bytes times height, as IsMono and IsMono24 require.
        /// </summary>
        struct BITMAPINFOHEADER
        {
            const uint MonoSize = 40;
            const int OffsetSize = 0;
            const int OffsetWidth = 4;
            const int OffsetHeight = 8;
            const int OffsetPlanes = 12;
            const int OffsetBitCount = 14;
            const int OffsetCompression = 16;
            const int OffsetSizeImage = 20;
            const int OffsetXPelsPerMeter = 24;
            const int OffsetYPelsPerMeter = 28;
            const int OffsetClrUsed = 32;
            const int OffsetClrImportant = 36;
            internal const int Length = 40;

            private uint biSize;
            private int biWidth;
            private int biHeight;
            private ushort biPlanes;
            private ushort biBitCount;
            private uint biCompression;
            private uint biSizeImage;
            private int biXPelsPerMeter;
            private int biYPelsPerMeter;
            private uint biClrUsed;
            private uint biClrImportant;

            /// <summary>
            /// 1-bit, single-plane and uncompressed; for a 10x10 image each row is 4 bytes and
            /// biSizeImage is 40.
            /// </summary>
            internal BITMAPINFOHEADER(uint Width, uint Height)
            {
                biSize = MonoSize;
                biWidth = (int)Width;
                biHeight = (int)Height;
                biPlanes = 1;
                biBitCount = 1;
                biCompression = 0;
                uint RoundedWidthInByte = CalcWidthInByte(1, Width);
                biSizeImage = RoundedWidthInByte * Height;
                biXPelsPerMeter = 0;
                biYPelsPerMeter = 0;
                biClrUsed = 0;
                biClrImportant = 0;
            }

            /// <summary>
            /// With Pixel24bit, a 10x10 image gets 32-byte rows and a biSizeImage of 320.
            /// </summary>
            internal BITMAPINFOHEADER(uint Width, uint Height, bool Pixel24bit)
            {
                biSize = MonoSize;
                biWidth = (int)Width;
                biHeight = (int)Height;
                biPlanes = 1;
                biBitCount = Pixel24bit ? (ushort)24 : (ushort)1;
                biCompression = 0;
                uint RoundedWidthInByte = CalcWidthInByte(biBitCount, Width);
                biSizeImage = RoundedWidthInByte * Height;
                biXPelsPerMeter = 0;
                biYPelsPerMeter = 0;
                biClrUsed = 0;
                biClrImportant = 0;
            }

            /// <summary>
            /// Callers see the dimensions as ushort; each cast keeps only the low 16 bits of the
            /// stored int.
            /// </summary>
            internal ushort Height { get { return (ushort)biHeight; } }
            internal ushort Width { get { return (ushort)biWidth; } }
            internal uint SizeImage { get { return biSizeImage; } }
            internal uint BitCount { get { return biBitCount; } }

            /// <summary>
            /// Accepts only an uncompressed, single-plane, 1-bit header whose biSizeImage equals
            /// the padded size.
            /// </summary>
            internal bool IsMono()
            {
                uint RoundedWidthInByte = CalcWidthInByte(biBitCount, (uint)biWidth);
                return biSize == MonoSize && biPlanes == 1 && biBitCount == 1 && biCompression == 0 &&
                    biSizeImage == (uint)(RoundedWidthInByte * biHeight);
            }

            internal bool IsMono24()
            {
                uint RoundedWidthInByte = CalcWidthInByte(biBitCount, (uint)biWidth);
                return biSize == MonoSize && biPlanes == 1 && biBitCount == 24 && biCompression == 0 &&
                    biSizeImage == (uint)(RoundedWidthInByte * biHeight);
            }

            /// <summary>
            /// After LoadMono packs 24-bit pixels into bits, this switches the header to 1 bit and
            /// recomputes biSizeImage for 1-bit rows. It has no effect unless the header is 24-bit.
            /// </summary>
            internal void ConvertToMono()
            {
                if (IsMono24())
                {
                    biBitCount = 1;
                    uint RoundedWidthInByte = CalcWidthInByte(biBitCount, (uint)biWidth);
                    biSizeImage = (uint)(RoundedWidthInByte * biHeight);
                }
            }

            /// <summary>
            /// The 1-bit header becomes 24-bit, and biSizeImage grows to the 24-bit padded size,
            /// e.g. from 40 to 320 for 10x10.
            /// </summary>
            internal void ConvertToMono24()
            {
                if (IsMono())
                {
                    biBitCount = 24;
	                uint RoundedWidthInByte = CalcWidthInByte(biBitCount, (uint)biWidth);
	                biSizeImage = (uint)(RoundedWidthInByte * biHeight);
                }
            }

            /// <summary>
            /// Bytes per row, padded to a 4-byte boundary. Addition binds tighter than shift, so
            /// this is ((bits + 31) &gt;&gt; 5) &lt;&lt; 2. For 1 bit x 10 pixels, 41 &gt;&gt; 5 =
            /// 1, giving 4 bytes; for 24 x 10, 271 &gt;&gt; 5 = 8, giving 32.
            /// </summary>
            internal static uint CalcWidthInByte(uint BitPerPixel, uint WidthInPixel)
            {
                uint Product = BitPerPixel * WidthInPixel;
                Product = Product + 31 >> 5 << 2;

                return Product;
            }

            /// <summary>
            /// Reads 40 bytes; the signed fields come from the unsigned decode by a cast that keeps
            /// their bits.
            /// </summary>
            internal bool Load(System.IO.FileStream fs)
            {
                try
                {
                    byte[] Buffer = new byte[Length];
                    fs.Read(Buffer, 0, Buffer.Length);
                    biSize = Conversioni.ByteArrayToUInt32(Buffer, OffsetSize);
                    biWidth = (int)Conversioni.ByteArrayToUInt32(Buffer, OffsetWidth);
                    biHeight = (int)Conversioni.ByteArrayToUInt32(Buffer, OffsetHeight);
                    biPlanes = Conversioni.ByteArrayToUInt16(Buffer, OffsetPlanes);
                    biBitCount = Conversioni.ByteArrayToUInt16(Buffer, OffsetBitCount);
                    biCompression = Conversioni.ByteArrayToUInt32(Buffer, OffsetCompression);
                    biSizeImage = Conversioni.ByteArrayToUInt32(Buffer, OffsetSizeImage);
                    biXPelsPerMeter = (int)Conversioni.ByteArrayToUInt32(Buffer, OffsetXPelsPerMeter);
                    biYPelsPerMeter = (int)Conversioni.ByteArrayToUInt32(Buffer, OffsetYPelsPerMeter);
                    biClrUsed = Conversioni.ByteArrayToUInt32(Buffer, OffsetClrUsed);
                    biClrImportant = Conversioni.ByteArrayToUInt32(Buffer, OffsetClrImportant);

                    // A stored size of 0 is replaced by the computed padded size, so the IsMono
                    // and IsMono24 size check can still match.
                    if (biSizeImage == 0)
                    {
                        uint ByteWidth = CalcWidthInByte(biBitCount, (uint)biWidth);
                        biSizeImage = (uint)(ByteWidth * biHeight);
                    }
                }
                catch
                {
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Writes the fields back in the same layout Load reads, casting the signed values to
            /// uint bit for bit.
            /// </summary>
            internal bool Save(System.IO.FileStream fs)
            {
                try
                {
                    byte[] Buffer = new byte[Length];
                    Conversioni.UInt32ToByteArray(biSize, ref Buffer, OffsetSize);
                    Conversioni.UInt32ToByteArray((uint)biWidth, ref Buffer, OffsetWidth);
                    Conversioni.UInt32ToByteArray((uint)biHeight, ref Buffer, OffsetHeight);
                    Conversioni.UInt16ToByteArray(biPlanes, ref Buffer, OffsetPlanes);
                    Conversioni.UInt16ToByteArray(biBitCount, ref Buffer, OffsetBitCount);
                    Conversioni.UInt32ToByteArray(biCompression, ref Buffer, OffsetCompression);
                    Conversioni.UInt32ToByteArray(biSizeImage, ref Buffer, OffsetSizeImage);
                    Conversioni.UInt32ToByteArray((uint)biXPelsPerMeter, ref Buffer, OffsetXPelsPerMeter);
                    Conversioni.UInt32ToByteArray((uint)biYPelsPerMeter, ref Buffer, OffsetYPelsPerMeter);
                    Conversioni.UInt32ToByteArray(biClrUsed, ref Buffer, OffsetClrUsed);
                    Conversioni.UInt32ToByteArray(biClrImportant, ref Buffer, OffsetClrImportant);
                    fs.Write(Buffer, 0, Buffer.Length);
                }
                catch
                {
                    return false;
                }

                return true;
            }
        }
        #endregion

        #region RGBQUAD
        /// <summary>
        /// One palette entry, stored on disk as blue, green, red and a reserved byte.
        /// </summary>
        struct RGBQUAD
        {
            const int OffsetBlue = 0;
            const int OffsetGreen = 1;
            const int OffsetRed = 2;
            const int OffsetReserved = 3;

            private byte rgbBlue;
            private byte rgbGreen;
            private byte rgbRed;
            private byte rgbReserved;

            /// <summary>
            /// Entries built here always get a reserved byte of 0.
            /// </summary>
            internal RGBQUAD(byte Blue, byte Green, byte Red)
            {
                rgbBlue = Blue;
                rgbGreen = Green;
                rgbRed = Red;
                rgbReserved = 0;
            }

            internal static uint Length { get { return 4; } }

            /// <summary>
            /// Load and Save each move exactly 4 bytes; an exception yields false.
            /// </summary>
            internal bool Load(System.IO.FileStream fs)
            {
                try
                {
                    byte[] Buffer = new byte[Length];
                    fs.Read(Buffer, 0, Buffer.Length);
                    rgbBlue = Buffer[OffsetBlue];
                    rgbGreen = Buffer[OffsetGreen];
                    rgbRed = Buffer[OffsetRed];
                    rgbReserved = Buffer[OffsetReserved];
                }
                catch
                {
                    return false;
                }

                return true;
            }

            internal bool Save(System.IO.FileStream fs)
            {
                try
                {
                    byte[] Buffer = new byte[Length];
                    Buffer[OffsetBlue] = rgbBlue;
                    Buffer[OffsetGreen] = rgbGreen;
                    Buffer[OffsetRed] = rgbRed;
                    Buffer[OffsetReserved] = rgbReserved;
                    fs.Write(Buffer, 0, Buffer.Length);
                }
                catch
                {
                    return false;
                }

                return true;
            }
        }
        #endregion

        #region MonoPalette
        /// <summary>
        /// The two entries of a 1-bit palette, read and written in order: a clear pixel bit selects
        /// the first entry and a set bit the second.
        /// </summary>
        struct MonoPalette
        {
            private RGBQUAD RgbBlack;
            private RGBQUAD RgbWhite;

            internal MonoPalette(RGBQUAD Black, RGBQUAD White)
            {
                RgbBlack = Black;
                RgbWhite = White;
            }

            internal static uint Length { get { return RGBQUAD.Length * 2; } }

            /// <summary>
            /// Stops at the first entry that fails, so a false result may leave the stream partly
            /// consumed.
            /// </summary>
            internal bool Load(System.IO.FileStream fs)
            {
                if (!RgbBlack.Load(fs))
                    return false;
                if (!RgbWhite.Load(fs))
                    return false;

                return true;
            }

            internal bool Save(System.IO.FileStream fs)
            {
                if (!RgbBlack.Save(fs))
                    return false;
                if (!RgbWhite.Save(fs))
                    return false;

                return true;
            }
        }
        #endregion

        /// <summary>
        /// After Dib() both header structs stay zeroed until LoadMono fills them.
        /// </summary>
        private BITMAPFILEHEADER FileHeader;
        private BITMAPINFOHEADER InfoHeader;
        private MonoPalette Palette;
        /// <summary>
        /// Packed 1-bit rows, or a buffer with 24-bit row stride when built by the Pixel24bit
        /// constructor; it is null after Dib() until LoadMono or the Pixel setter assigns it.
        /// </summary>
        private byte[] PixelMap = null;
        /// <summary>
        /// Row stride used to index PixelMap. LoadMono leaves it at the 1-bit stride, and
        /// ConvertToMono24 does not change it, which is what the 24-bit path of Save reads with.
        /// </summary>
        private uint RoundedWidthInByte;

        /// <summary>
        /// The cast keeps the low 16 bits of the stride.
        /// </summary>
        internal ushort ByteWidth{get{return (ushort)RoundedWidthInByte;}}
        internal ushort Width { get { return InfoHeader.Width; } }
        internal ushort Height { get { return InfoHeader.Height; } }

        /// <summary>
        /// The buffer is used as given, so it should hold Height rows of ByteWidth bytes for Save
        /// to read.
        /// </summary>
        internal byte[] Pixel { set { PixelMap = value; } }
        /// <summary>
        /// Returns one byte of the map, which in 1-bit rows packs eight pixels, or 0 for an index
        /// past the end.
        /// </summary>
        internal byte GetPixel(uint NumPixel)
        {
            if(NumPixel < PixelMap.Length)
            {
                return PixelMap[NumPixel];
            }
            return 0;
        }

        /// <summary>
        /// Empty object for LoadMono: only the palette is set, black then white, and a 24-bit file
        /// keeps it because it carries no palette of its own.
        /// </summary>
        internal Dib()
        {
            Palette = new MonoPalette(new RGBQUAD(0x00, 0x00, 0x00), new RGBQUAD(0xff, 0xff, 0xff));
        }

        /// <summary>
        /// New 1-bit image with all bits clear; the file header gets the pixel size, e.g. 4 * 10 =
        /// 40 bytes for 10x10.
        /// </summary>
        internal Dib(uint Width, uint Height)
        {
            RoundedWidthInByte = BITMAPINFOHEADER.CalcWidthInByte(1, Width);
            FileHeader = new BITMAPFILEHEADER(RoundedWidthInByte * Height);
            InfoHeader = new BITMAPINFOHEADER(Width, Height);
            Palette = new MonoPalette(new RGBQUAD(0x00, 0x00, 0x00), new RGBQUAD(0xff, 0xff, 0xff));
            PixelMap = new byte[Height * RoundedWidthInByte];
        }

        /// <summary>
        /// Pixel24bit selects 24-bit headers and a buffer with 24-bit row stride; the palette is
        /// still set, but Save writes it only for 1-bit images.
        /// </summary>
        internal Dib(uint Width, uint Height, bool Pixel24bit)
        {
            if (Pixel24bit)
            {
                RoundedWidthInByte = BITMAPINFOHEADER.CalcWidthInByte(24, Width);
                FileHeader = new BITMAPFILEHEADER(RoundedWidthInByte * Height, Pixel24bit);
                InfoHeader = new BITMAPINFOHEADER(Width, Height, Pixel24bit);
                Palette = new MonoPalette(new RGBQUAD(0x00, 0x00, 0x00), new RGBQUAD(0xff, 0xff, 0xff));
                PixelMap = new byte[Height * RoundedWidthInByte];
            }
            else
            {
                RoundedWidthInByte = BITMAPINFOHEADER.CalcWidthInByte(1, Width);
                FileHeader = new BITMAPFILEHEADER(RoundedWidthInByte * Height);
                InfoHeader = new BITMAPINFOHEADER(Width, Height);
                Palette = new MonoPalette(new RGBQUAD(0x00, 0x00, 0x00), new RGBQUAD(0xff, 0xff, 0xff));
                PixelMap = new byte[Height * RoundedWidthInByte];
            }
        }

        /// <summary>
        /// Order matters: the info header must switch first so FileHeader receives the 24-bit
        /// SizeImage for bfSize. PixelMap and RoundedWidthInByte stay 1-bit, and Save expands them.
        /// </summary>
        internal void ConvertToMono24()
        {
            InfoHeader.ConvertToMono24();
            FileHeader.ConvertToMono24(InfoHeader.SizeImage);
        }

        /// <summary>
        /// Returns true on success. On false, NotMono tells a format rejection (true) from a read
        /// failure (false). The headers are read in file order, and each is checked before the next
        /// is read.
        /// </summary>
        internal bool LoadMono(System.IO.FileStream fs, out bool NotMono)
        {
            bool Load;
            NotMono = false;

            Load = FileHeader.Load(fs);
            if (!Load)
                return false;

            // Either layout is accepted here; the info header check below settles the bit depth.
            if (FileHeader.IsMono() == false && FileHeader.IsMono24() == false)
            {
                NotMono = true;
                return false;
            }

            Load = InfoHeader.Load(fs);
            if (!Load)
                return false;

            if (InfoHeader.IsMono() == false && InfoHeader.IsMono24() == false)
            {
                NotMono = true;
                return false;
            }

            // A palette follows the headers only in the 62-byte layout; for a 24-bit file the
            // palette set by the constructor is kept.
            if(FileHeader.ExistPalette())
            {
                Load = Palette.Load(fs);
                if (!Load)
                    return false;
            }

            // Stride of the rows as stored in the file, needed to walk the 24-bit source rows.
            RoundedWidthInByte = BITMAPINFOHEADER.CalcWidthInByte(InfoHeader.BitCount, InfoHeader.Width);

            if (InfoHeader.BitCount == 1)
            {
                // 1-bit data is read straight into PixelMap in file order.
                PixelMap = new byte[InfoHeader.SizeImage];
                try
                {
                    fs.Read(PixelMap, 0, PixelMap.Length);
                }
                catch
                {
                    return false;
                }

                return true;
            }
            else
            {
                // The whole 24-bit pixel block is read at once and then packed.
                byte[] Px = new byte[InfoHeader.SizeImage];

                // The 24-bit source is packed into a 1-bit map whose rows take z bytes, that is
                // ceil(Width / 8) padded up to a multiple of 4. For Width 10, z = 4.
                uint z = BITMAPINFOHEADER.CalcWidthInByte(1, InfoHeader.Width);

                // A new array starts zeroed, so only the set bits need writing.
                PixelMap = new byte[z * InfoHeader.Height];

                try
                {
                    fs.Read(Px, 0, Px.Length);
                    for (uint j = 0; j < InfoHeader.Height; j++)
                    {
                        for (uint i = 0; i < InfoHeader.Width; i++)
                        {
                            // Any nonzero 3-byte pixel becomes a set bit, most significant bit
                            // first: pixel i = 10 goes to byte j * z + 1 with mask 0x80 >> 2 =
                            // 0x20.
                            if(Conversioni.ByteArrayToUInt24(Px, j * RoundedWidthInByte + i * 3) != 0)
                                PixelMap[j * z + i / 8] |= (byte)(0x80 >> (int)(i % 8));
                        }
                    }
                }
                catch
                {
                    return false;
                }

                // Both headers are rewritten to the 1-bit layout so that BitCount, SizeImage and a
                // later Save match the packed map; the file header takes z and the unchanged
                // Height.
                FileHeader.ConvertToMono(z, InfoHeader.Height);
                InfoHeader.ConvertToMono();
                // Recomputed now that BitCount is 1, which gives z.
                RoundedWidthInByte = BITMAPINFOHEADER.CalcWidthInByte(InfoHeader.BitCount, InfoHeader.Width);
                return true;
            }
        }

        /// <summary>
        /// Writes the headers, then the palette (1-bit images only, matching the 62 versus 54 byte
        /// offset), then the pixels. It returns false at the first failing step, leaving the stream
        /// partly written.
        /// </summary>
        internal bool Save(System.IO.FileStream fs)
        {
            bool Save;

            Save = FileHeader.Save(fs);
            if (!Save)
                return false;

            Save = InfoHeader.Save(fs);
            if (!Save)
                return false;

            if (InfoHeader.BitCount == 1)
            {
                Save = Palette.Save(fs);
                if (!Save)
                    return false;
            }

            try
            {
                if (InfoHeader.BitCount == 1)
                {
                    fs.Write(PixelMap, 0, PixelMap.Length);
                }
                else
                {
                    // With the arrays as named, a set bit writes three 0xff bytes and a clear bit
                    // three 0x00 bytes.
                    byte[] Black = new byte[]{ 0xff, 0xff, 0xff };
                    byte[] White = new byte[]{ 0x00, 0x00, 0x00 };

                    // Padded 24-bit row size; i counts the bytes written in the current row.
                    uint ByteWidth = BITMAPINFOHEADER.CalcWidthInByte(InfoHeader.BitCount, InfoHeader.Width);

                    for (uint j = 0; j < InfoHeader.Height; j++)
                    {
                        uint i = 0;
                        for (uint k = 0; k < InfoHeader.Width; k++)
                        {
                            // PixelMap is read as 1-bit rows that are RoundedWidthInByte apart, as
                            // LoadMono leaves them.
                            if((PixelMap[j * RoundedWidthInByte + k / 8] & (0x80 >> (int)(k % 8))) != 0)
                            {
                                fs.Write(Black, 0, Black.Length);
                            }
                            else
                            {
                                fs.Write(White, 0, White.Length);
                            }
                            i += 3;
                        }
                        // Pads each row with zero bytes up to the 4-byte boundary: width 10 writes
                        // 30 bytes, then 2 padding bytes to reach 32.
                        while(i < ByteWidth)
                        {
                            fs.Write(White, 0, 1);
                            i++;
                        }
                    }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}
