/*
 * Encodes an image as PNG in memory, whatever its source format, and returns it as a data URL
 * string ready for an img src.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Lanravia
{
    /// <summary>
    /// 图片扩展
    /// </summary>
    public static class ImageExtensions
    {
        /// <summary>
        /// 图片转为base64的data地址(png)
        /// </summary>
        public static string Lanravia_ToBase64(this Image image)
        {
            using (var ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Png);
                return "data:image/png;base64," + Convert.ToBase64String(ms.ToArray());
            }
        }
    }
}
