// Stands in for iTextSharp.text.pdf.qrcode (iTextSharp's QR encoder), only what BarcodeQRCode2 calls;
// the encoding is done by ZXing.Net. Cells are 1 for a dark module and 0 for a light one.
using System.Collections.Generic;

namespace iTextSharp.text.pdf.qrcode
{
    /// <summary>
    /// Copies ZXing.Net's QR bit matrix into a jagged sbyte array indexed [y][x], with hint keys
    /// mapped to ZXing's enum by name and every hint value passed on as its string.
    /// </summary>
    public enum EncodeHintType
    {
        ERROR_CORRECTION,
        CHARACTER_SET
    }

    public sealed class ByteMatrix
    {
        private readonly sbyte[][] bytes;

        public ByteMatrix(int width, int height)
        {
            bytes = new sbyte[height][];
            for (int i = 0; i < height; i++)
                bytes[i] = new sbyte[width];
        }

        public int GetWidth()
        {
            return bytes.Length == 0 ? 0 : bytes[0].Length;
        }

        public int GetHeight()
        {
            return bytes.Length;
        }

        public sbyte[][] GetArray()
        {
            return bytes;
        }
    }

    public sealed class QRCodeWriter
    {
        public ByteMatrix Encode(string contents, int width, int height, IDictionary<EncodeHintType, object> hints)
        {
            var zxingHints = new Dictionary<ZXing.EncodeHintType, object>();
            if (hints != null)
            {
                foreach (var kv in hints)
                    zxingHints[(ZXing.EncodeHintType)System.Enum.Parse(typeof(ZXing.EncodeHintType), kv.Key.ToString())] = kv.Value?.ToString();
            }
            ZXing.Common.BitMatrix bits = new ZXing.QrCode.QRCodeWriter().encode(contents, ZXing.BarcodeFormat.QR_CODE, width, height, zxingHints);
            var matrix = new ByteMatrix(bits.Width, bits.Height);
            sbyte[][] array = matrix.GetArray();
            for (int y = 0; y < bits.Height; y++)
                for (int x = 0; x < bits.Width; x++)
                    array[y][x] = bits[x, y] ? (sbyte)1 : (sbyte)0;
            return matrix;
        }
    }
}
