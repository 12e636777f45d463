/*
 * Collects the pictures drawn on an NPOI sheet, with their cell anchors and raw bytes, optionally
 * limited to a row and column range. The public overloads dispatch on the sheet's concrete type to
 * a private walker for .xls (HSSF) or .xlsx (XSSF) sheets. Both walkers filter each picture
 * through IsInternalOrIntersect and store the result keyed by the picture's start row. Any other
 * ISheet implementation makes the call throw.
 */
using NPOI;
using NPOI.HSSF.UserModel;
using NPOI.POIFS.FileSystem;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;

namespace Lanravia
{
    /// <summary>
    /// Npoi扩展
    /// </summary>
    public static class NpoiExtend
    {
        /// <summary>
        /// 获取excel表格里所有图片的信息
        /// </summary>
        /// <param name="sheet"></param>
        /// <returns></returns>
        public static Dictionary<int, PicturesInfo> GetAllPictureInfos(this ISheet sheet)
        {
            // With every bound null, each bound falls back to the picture's own edges, so every
            // anchored picture passes the filter.
            return GetAllPictureInfos(sheet, null, null, null, null);
        }

        /// <summary>
        /// 获取excel表格里所有图片的信息
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="minRow">指定获取图片的范围，不指定を默认为sheet的所有图片</param>
        /// <param name="maxRow">指定获取图片的范围，不指定を默认为sheet的所有图片</param>
        /// <param name="minCol">指定获取图片的范围，不指定を默认为sheet的所有图片</param>
        /// <param name="maxCol">指定获取图片的范围，不指定を默认为sheet的所有图片</param>
        /// <param name="onlyInternal">仅满足传入的范围内，而非与传入的范围交叉，不指定時默认为true</param>
        /// <returns>图片信息，key为图片起始行，与传入的范围无关</returns>
        public static Dictionary<int, PicturesInfo> GetAllPictureInfos(this ISheet sheet, int? minRow, int? maxRow, int? minCol, int? maxCol,bool onlyInternal = true)
        {
            // The concrete type picks the walker, because pictures are reached differently in the
            // two formats.
            if (sheet is HSSFSheet)
            {
                return ((HSSFSheet)sheet).GetAllPictureInfos(minRow, maxRow, minCol, maxCol, onlyInternal);
            }

            if (sheet is XSSFSheet)
            {
                return ((XSSFSheet)sheet).GetAllPictureInfos(minRow, maxRow, minCol, maxCol, onlyInternal);
            }

            // Sheet types other than HSSFSheet and XSSFSheet are rejected.
            throw new Exception("未处理类型，没有为该类型添加：GetAllPicturesInfos()扩展方法！");
        }

        /// <summary>
        /// .xls
        /// </summary>
        /// <param name="sheet"></param>
        private static Dictionary<int, PicturesInfo> GetAllPictureInfos(this HSSFSheet sheet, int? minRow, int? maxRow, int? minCol, int? maxCol, bool onlyInternal = true)
        {
            Dictionary<int, PicturesInfo> result = new Dictionary<int, PicturesInfo>();

            // A sheet with no drawing yields null here, and the method returns an empty
            // dictionary.
            HSSFShapeContainer shapeContainer = sheet.DrawingPatriarch as HSSFShapeContainer;
            if (shapeContainer != null)
            {
                foreach (HSSFShape shape in shapeContainer.Children)
                {
                    // Only pictures anchored to cells are read; other shapes and anchor kinds are
                    // skipped.
                    if ((shape is HSSFPicture) && (shape.Anchor) is HSSFClientAnchor)
                    {
                        HSSFPicture pic = (HSSFPicture)shape;
                        HSSFClientAnchor anchor = (HSSFClientAnchor)shape.Anchor;
                        if (anchor != null)
                        {
                            if (IsInternalOrIntersect(minRow, maxRow, minCol, maxCol, anchor.Row1, anchor.Row2,anchor.Col1, anchor.Col2,onlyInternal))
                            {
                                // Because the key is Row1, a later picture that starts on the same
                                // row replaces an earlier one.
                                result[anchor.Row1] = new PicturesInfo(anchor, pic.PictureData.Data);//key为图片开始的行
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// .xlsx
        /// </summary>
        /// <param name="sheet"></param>
        private static Dictionary<int, PicturesInfo> GetAllPictureInfos(this XSSFSheet sheet, int? minRow, int? maxRow, int? minCol, int? maxCol, bool onlyInternal = true)
        {
            Dictionary<int, PicturesInfo> result = new Dictionary<int, PicturesInfo>();
            // In .xlsx the pictures sit in drawing parts related to the sheet, so each relation is
            // checked for an XSSFDrawing.
            foreach (POIXMLDocumentPart dr in ((POIXMLDocumentPart)sheet).GetRelations())
            {
                if (dr is XSSFDrawing)
                {
                    XSSFDrawing drawing = (XSSFDrawing)dr;
                    foreach (XSSFShape shape in drawing.GetShapes())
                    {
                        if (shape is XSSFPicture)
                        {
                            XSSFPicture pic = (XSSFPicture)shape;

                            IClientAnchor anchor = pic.ClientAnchor;
                            if (anchor != null)
                            {
                                if (IsInternalOrIntersect(minRow, maxRow, minCol, maxCol, anchor.Row1, anchor.Row2, anchor.Col1, anchor.Col2, onlyInternal))
                                {
                                    // Same keying as the .xls walker: pictures starting on the
                                    // same row overwrite one another.
                                    result[anchor.Row1] = new PicturesInfo(anchor, pic.PictureData.Data);
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 图片 是 在 <para>传入的范围内</para> 
        /// 还是<para>与传入的范围有交叉</para>，由传入的<para>onlyInternal</para>控制 <para>默认为true表示在范围内</para>
        /// </summary>
        /// <param name="rangeMinRow"></param>
        /// <param name="rangeMaxRow"></param>
        /// <param name="rangeMinCol"></param>
        /// <param name="rangeMaxCol"></param>
        /// <param name="pictureMinRow"></param>
        /// <param name="pictureMaxRow"></param>
        /// <param name="pictureMinCol"></param>
        /// <param name="pictureMaxCol"></param>
        /// <param name="onlyInternal"></param>
        /// <returns></returns>
        static bool IsInternalOrIntersect(int? rangeMinRow, int? rangeMaxRow,int? rangeMinCol,int? rangeMaxCol, int pictureMinRow, int pictureMaxRow, int pictureMinCol, int pictureMaxCol, bool onlyInternal)
        {
            // A null bound falls back to the picture's own edge, so that side of the test always
            // passes.
            int rangeMinR = rangeMinRow ?? pictureMinRow;
            int rangeMaxR = rangeMaxRow ?? pictureMaxRow;
            int rangeMinC = rangeMinCol ?? pictureMinCol;
            int rangeMaxC = rangeMaxCol ?? pictureMaxCol;

            if (onlyInternal)
            {
                // Containment is inclusive: a picture whose edges touch the range edges still
                // counts as inside.
                return
                    rangeMinR <= pictureMinRow &&
                    rangeMaxR >= pictureMaxRow &&
                    rangeMinC <= pictureMinCol &&
                    rangeMaxC >= pictureMaxCol;
            }
            else
            {
                int rangeHeight = Math.Abs(rangeMaxR - rangeMinR);
                int pictureHeight = Math.Abs(pictureMaxRow - pictureMinRow);
                // The sums are twice the midpoints, so this is twice the distance between the
                // centers of range and picture along the rows.
                int rangePictureHeight = Math.Abs((rangeMaxR + rangeMinR) - (pictureMaxRow + pictureMinRow));

                int rangeWidth = Math.Abs(rangeMaxC - rangeMinC);
                int pictureWidth = Math.Abs(pictureMaxCol - pictureMinCol);
                int rangePictureWidth = Math.Abs((rangeMaxC + rangeMinC) - (pictureMaxCol + pictureMinCol));

                // Two spans overlap when their combined lengths reach twice the center distance;
                // e.g. range rows 0 to 4 and picture rows 5 to 7 give 4 + 2 = 6 < 8, so no
                // overlap, while picture rows 4 to 7 give 4 + 3 = 7 >= 7, which overlaps because
                // both include row 4.
                return
                    rangeHeight + pictureHeight >= rangePictureHeight &&//高有交叉
                    rangeWidth + pictureWidth >= rangePictureWidth; //宽有交叉

            }
        }

        


    }
}
