/*
 * Converts a .docx file, given as a site-relative path mapped by FileHelper.MapPath, to HTML with
 * Mammoth, returning only the HTML and dropping the conversion warnings.
 */
using Mammoth;

namespace Lanravia
{
    public class WordHelper
    {
        ///<summary>
        ///读取word文件
        ///</summary>
        ///<param name="wordFile">word文件相对路径，如/upload/xxx.docx</param>
        ///<returns>页面内容</returns>
        public static string ReadWord(string wordFile)
        {
            return new DocumentConverter().ConvertToHtml(FileHelper.MapPath(wordFile)).Value;
        }
    }
}
