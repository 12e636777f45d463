/*
 * String helpers for replacing one occurrence and for measuring and truncating text by display
 * width. In that width, any character above code 255, such as a Chinese character, counts as two
 * and every other character as one. The truncation helpers trim the input first and fit an
 * optional padding suffix inside the length limit.
 */
using Newtonsoft.Json;
using System;
using System.Text.RegularExpressions;

namespace Lanravia
{
    /// <summary>
    /// String扩展
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// 字符串替换一次
        /// </summary>
        public static string ReplaceOnce(this String str, string oldStr, string newStr)
        {
            // IndexOf(string) compares using the current culture. Only the first match is
            // replaced: "a-b-c" with "-" and "+" gives "a+b-c". An empty oldStr matches at index
            // 0, so newStr is prepended.
            Int32 start = str.IndexOf(oldStr);

            if (start > -1)
            {
                return str.Substring(0, start) + newStr + str.Substring(start + oldStr.Length);
            }
            return str;
        }

        /// <summary>
        /// 计算字符串长度，isChineseDouble表示中文长度为两个字节
        /// </summary>
        /// <param name="source"></param>
        /// <param name="isChineseDouble"></param>
        /// <returns></returns>
        public static int Lanravia_GetLength(this string source, bool isChineseDouble = false)
        {
            if (source == null)
                return 0;
            // Without isChineseDouble the plain char count is returned untrimmed; with it, the
            // width is measured after Trim.
            if (isChineseDouble)
                return Lanravia_GetChineseLength(source);
            return source.Length;
        }
        /// <summary>
        /// 计算字符串长度，中文长度为两个字节
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static int Lanravia_GetChineseLength(this string source)
        {
            if (source == null)
                return 0;
            // Each character outside \x00-\xff is replaced by two asterisks, so the resulting
            // length is the width; "ab中" becomes "ab**", width 4.
            return Regex.Replace((source ?? "").Trim(), @"[^\x00-\xff]", "**").Length;
        }
        /// <summary>
        /// 截取字符串
        /// </summary>
        /// <param name="source"></param>
        /// <param name="maxlength">最大长度(一个中文为两个字符)</param>
        /// <param name="pad">添加的字符串</param>
        /// <returns></returns>
        public static string Lanravia_SubChineseStringPading(this string source, long maxlength, string pad = null)
        {
            if (source == null)
                return null;
            string newstr = (source ?? "").Trim();
            if (maxlength > 0)
            {
                //获取长度
                int length = Lanravia_GetChineseLength(newstr);
                int padlen = Lanravia_GetChineseLength(pad ?? "");
                // The pad's width is reserved inside maxlength. Characters are kept while their
                // running width stays within what is left, and the first character that would go
                // past it is dropped.
                if (length > maxlength)
                {
                    int len = 0;//当前大小
                    int len2 = 0;//要截取的位置
                    char[] vs = newstr.ToCharArray();
                    for (int i = 0; i < vs.Length; i++)
                    {
                        if (Convert.ToInt32(vs[i]) > 255)
                        {
                            len += 2;
                        }
                        else
                        {
                            len++;
                        }
                        // Example: "中文测试" (width 8) with maxlength 5 and pad "..." (width 3)
                        // leaves 2, which the first character reaches exactly, so the result is
                        // "中...". With maxlength 6 the budget is 3, the second character reaches 4
                        // and is dropped, giving "中..." again. If the budget is zero or less, only
                        // the pad remains.
                        if (len >= (maxlength - padlen))
                        {
                            if (len > (maxlength - padlen))
                            {
                                len2 = i;
                                break;
                            }
                            else
                            {
                                len2 = i + 1;
                                break;
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(pad))
                    {
                        newstr = newstr.Substring(0, len2) + pad;
                    }
                    else
                    {
                        newstr = newstr.Substring(0, len2);
                    }
                }
            }
            return newstr;
        }
        /// <summary>
        /// 字符串截取。末尾添加拼接符
        /// </summary>
        /// <param name="source"></param>
        /// <param name="maxlength"></param>
        /// <param name="pad">添加的字符串</param>
        /// <returns></returns>
        public static string Lanravia_SubStringPading(this string source, int maxlength, string pad = null)
        {
            if (source == null)
                return null;
            string newstr = (source ?? "").Trim();
            // Here length is counted in chars and the pad is part of maxlength: "abcdefgh" with 5
            // and "..." gives "ab...". A pad longer than maxlength makes the Substring length
            // negative, which throws.
            if (newstr.Length > maxlength && maxlength > 0)
            {
                if (!string.IsNullOrEmpty(pad))
                {
                    newstr = newstr.Substring(0, maxlength - pad.Length) + pad;
                }
                else
                {
                    newstr = newstr.Substring(0, maxlength);
                }
            }
            return newstr;
        }
    }
}
