using iTextSharp.text.pdf.qrcode;
using System.Collections.Generic;
using System.Drawing;

namespace iTextSharp.text.pdf
{
    /**
* Implements the QR code
*/
    public class BarcodeQRCode2
    {
        /// <summary>
        /// Holds the encoded matrix; both image methods read its actual size rather than the width
        /// and height passed in.
        /// </summary>
        private ByteMatrix bm;


        /** Creates a QRCode. It's dimensions are (width, height) and the
         * content is <CODE>content</CODE>.
         * @param content the text
         * @param width the width
         * @param height the height
         * @param hints for encoding
         */
        public BarcodeQRCode2(string content, int width, int height, IDictionary<EncodeHintType, object> hints)
        {
            QRCodeWriter qc = new QRCodeWriter();
            // The encoder is given the requested width and height, so the matrix may be larger
            // than the bare QR symbol.
            this.bm = qc.Encode(content, width, height, hints);
        }

        private byte[] GetBitMatrix()
        {
            int width = bm.GetWidth();
            int height = bm.GetHeight();
            // Each row is padded to whole bytes, so rows never share a byte. A width of 21 gives 3
            // bytes per row, and the last 3 bits stay zero.
            int bytesPerLine = (width + 7) / 8;
            byte[] bits = new byte[bytesPerLine * height];
            sbyte[][] sarray = bm.GetArray();
            for (int i = 0; i < height; i++)
            {
                sbyte[] rowSbyte = sarray[i];
                for (int j = 0; j < width; j++)
                {
                    if (rowSbyte[j] != 0)
                    {
                        int offset = bytesPerLine * i + (j / 8);
                        // Bits are packed most significant first: column 0 is 0x80 and column 7 is
                        // 0x01 of the same byte.
                        bits[offset] |= (byte)((0x80 >> (j % 8)));
                    }
                }
            }
            return bits;
        }

        public Bitmap GetImage()
        {
            sbyte[][] sarray = bm.GetArray();
            // One bitmap pixel per matrix cell, with no scaling or added margin.
            Bitmap bitmap = new Bitmap(bm.GetWidth(), bm.GetHeight());

            Graphics gr = Graphics.FromImage(bitmap);
            gr.Clear(Color.White);
            for (var X = 0; X <= bm.GetWidth() - 1; X++)
            {
                // The rows of the array run down the image, so sarray.Length is the height.
                for (var Y = 0; Y <= sarray.Length - 1; Y++)
                {
                    // Cells holding 0 are drawn white and any other value black.
                    if (sarray[Y][X] != 0)
                    {
                        gr.FillRectangle(Brushes.Black, X, Y, 1, 1);
                    }
                    else
                    {
                        gr.FillRectangle(Brushes.White, X, Y, 1, 1);
                    }
                }
            }
            return bitmap;
        }

    }
}
