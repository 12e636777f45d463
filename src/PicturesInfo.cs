/*
 * Holds a picture's cell anchor (corner rows, columns and offsets) together with its raw image
 * bytes, and implements IClientAnchor so the result can be used wherever an anchor is expected.
 */
using NPOI.SS.UserModel;

namespace Lanravia
{
    /// <summary>
    /// 保存图片在excel中的位置信息和图片数据
    /// </summary>
    public class PicturesInfo : IClientAnchor
    {
        /// <summary>
        /// 图片起始行
        /// </summary>
        public int Row1 { get; set; }
        public int Row2 { get; set; }
        public int Col1 { get; set; }
        public int Col2 { get; set; }

        public int Dx1 { get; set; }

        public int Dy1 { get; set; }

        public int Dy2 { get; set; }

        public int Dx2 { get; set; }

        public AnchorType AnchorType { get; set; }

        /// <summary>
        /// Raw image bytes as read from the workbook; they are set only by the constructors.
        /// </summary>
        public byte[] PictureData { get; private set; }

        /// <summary>
        /// AnchorType is not copied here, so it keeps its default value.
        /// </summary>
        public PicturesInfo(IClientAnchor client, byte[] pictureData)
        {
            Row1 = client.Row1;
            Row2 = client.Row2;
            Col1 = client.Col1;
            Col2 = client.Col2;
            Dx1 = client.Dx1;
            Dx2 = client.Dx2;
            Dy1 = client.Dy1;
            Dy2 = client.Dy2;
            PictureData = pictureData;
        }

        /// <summary>
        /// Builds an entry from cell bounds alone; the Dx and Dy offsets stay 0.
        /// </summary>
        public PicturesInfo(int minRow, int maxRow, int minCol, int maxCol, byte[] pictureData)
        {
            Row1 = minRow;
            Row2 = maxRow;
            Col1 = minCol;
            Col2 = maxCol;
            PictureData = pictureData;
        }
    }
}
