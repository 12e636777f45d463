/*
 * Adds chaining helpers to StringBuilder. They cover conditional appends, appends that end in a
 * newline and/or an HTML <br />, and builders that write whole HTML tables. Every method returns
 * the same builder so calls can be chained, and the conditional ones return it unchanged when the
 * condition is false. Each table builder writes one table element per call. Cell values come
 * either as strings or from selector functions applied to each list item.
 */
using NPOI.SS.Formula.Functions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Lanravia
{
    /// <summary>
    /// StringBuilder扩展
    /// </summary>
    public static class StringBuilderExtensions
    {

        #region 添加指定条件
        /// <summary>
        /// 添加字符串+换行 指定条件
        /// </summary>
        public static StringBuilder AppendLineIF(this StringBuilder @this, bool whereIF, string str)
        {
            if (whereIF)
            {
                // Append followed by AppendLine gives the string and then Environment.NewLine.
                return @this.Append(str).AppendLine();
            }
            return @this;
        }
        /// <summary>
        /// 添加指定条件
        /// </summary>
        public static StringBuilder AppendIF(this StringBuilder @this, bool whereIF, string str)
        {
            if (whereIF)
            {
                return @this.Append(str);
            }
            return @this;
        }
        /// <summary>
        /// 添加字符串+换行 指定条件
        /// </summary>
        public static StringBuilder AppendFormatLineIF(this StringBuilder @this, bool whereIF, string str, params object[] args)
        {
            if (whereIF)
            {
                // When whereIF is false the format string is never parsed, so a bad format throws
                // only when the condition holds.
                return @this.AppendFormat(str, args).AppendLine();
            }
            return @this;
        }
        /// <summary>
        /// 添加指定条件
        /// </summary>
        public static StringBuilder AppendFormatIF(this StringBuilder @this, bool whereIF, string str, params object[] args)
        {
            if (whereIF)
            {
                return @this.AppendFormat(str, args);
            }
            return @this;
        }
        #endregion

        #region 换行
        /// <summary>
        /// 添加字符串+换行 
        /// </summary>
        public static StringBuilder AppendFormatLine(this StringBuilder @this, string str, params object[] args)
        {
            return @this.AppendFormat(str, args).AppendLine();
        }
        /// <summary>
        /// 添加字符串+换行 
        /// </summary>
        public static StringBuilder AppendFormatBr(this StringBuilder @this, string str, params object[] args)
        {
            // Ends the text with an HTML <br /> and no newline; AppendFormatBrLine adds both.
            return @this.AppendFormat(str, args).Append("<br />");
        }
        /// <summary>
        /// 添加字符串+换行 
        /// </summary>
        public static StringBuilder AppendFormatBrLine(this StringBuilder @this, string str, params object[] args)
        {
            return @this.AppendFormat(str, args).AppendLine("<br />");
        }
        /// <summary>
        /// 添加字符串+换行 
        /// </summary>
        public static StringBuilder AppendBr(this StringBuilder @this, string str = null)
        {
            // A null str just gives "<br />", since null concatenates as an empty string.
            return @this.Append(str + "<br />");
        }
        /// <summary>
        /// 添加字符串+换行 
        /// </summary>
        public static StringBuilder AppendBrLine(this StringBuilder @this, string str = null)
        {
            return @this.AppendLine(str + "<br />");
        }
        #endregion

        #region 添加表格
        /// <summary>
        /// 列表方式添加表格
        /// </summary>
        public static StringBuilder AppendTableColumn(this StringBuilder @this, params string[] strArray)
        {
            // All strings go into a single row, one cell each; AppendTableRow puts each string in
            // its own row instead.
            @this.Append("<table style=\"width:100%;height:auto;\">");
            //值
            if (strArray != null)
            {
                // A null array still writes the table tags, just with no rows.
                @this.Append("<tr>");
                foreach (var item in strArray)
                {
                    @this.AppendFormat("<td style=\"vertical-align: text-top;\">{0}</td>", item);
                }
                @this.Append("</tr>");
            }

            return @this.Append("</table>");
        }
        /// <summary>
        /// 列表方式添加表格
        /// </summary>
        public static StringBuilder AppendTableRow(this StringBuilder @this, params string[] strArray)
        {
            @this.Append("<table style=\"width:100%;height:auto;\">");
            //值
            if (strArray != null)
            {
                foreach (var item in strArray)
                {
                    @this.AppendFormat("<tr><td style=\"vertical-align: text-top;\">{0}</td></tr>", item);
                }
            }
            return @this.Append("</table>");
        }
        /// <summary>
        /// 列表方式添加表格
        /// </summary>
        public static StringBuilder AppendTableColumn(this StringBuilder @this, params IList<string>[] strArray)
        {
            @this.Append("<table>");
            //值
            if (strArray != null)
            {
                // Each list is a column. The longest list sets the row count, and shorter columns
                // are padded with empty cells. Example: ["a","b"] and ["c"] give the rows a|c and
                // b|empty. With no lists passed the array is empty and Max throws.
                int maxLength = strArray.Select(x => x.Count).Max();
                for (int i = 0; i < maxLength; i++)
                {
                    @this.Append("<tr>");
                    foreach (var item in strArray)
                    {
                        if (item.Count > i)
                            @this.AppendFormat("<td>{0}</td>", item[i]);
                        else
                            @this.Append("<td></td>");
                    }
                    @this.Append("</tr>");
                }

            }
            return @this.Append("</table>");
        }

        /// <summary>
        /// 从数据库添加一列表格
        /// </summary>
        public static StringBuilder AppendTable<T>(this StringBuilder @this, IList<T> strArray, params Func<T, object>[] func)
        {
            @this.Append("<table>");

            if (strArray != null)
            {
                foreach (var item in strArray)
                {
                    @this.Append("<tr>");
                    // func is null only when null is passed explicitly, and then each row gets one
                    // empty cell. With no selectors, params gives an empty array and the rows have
                    // no cells.
                    if (func != null)
                    {
                        for (int j = 0; j < func.Length; j++)
                        {
                            @this.AppendFormat("<td>{0}</td>", func[j](item));
                        }
                    }
                    else
                        @this.Append("<td></td>");
                    @this.Append("</tr>");
                }

            }

            return @this.Append("</table>");
        }
        /// <summary>
        /// 从数据库添加一列表格
        /// </summary>
        public static StringBuilder AppendTable<T>(this StringBuilder @this, IList<T> strArray, params Func<T, (string, object)>[] func)
        {
            @this.Append("<table>");
            if (func != null && func.Length > 0)
            {
                // 添加表头行
                @this.Append("<tr>");
                // The header row takes Item1 from each selector applied to the first item, or to
                // default(T) when the list is null or empty. So a selector must be able to produce
                // its header without a real item: x => ("Name", x.Name) on an empty list of a
                // class type is called with null and throws.
                var firstItem = strArray?.Count > 0 ? strArray[0] : default(T);
                for (int j = 0; j < func.Length; j++)
                {
                    @this.AppendFormat("<td>{0}</td>", func[j](firstItem).Item1);
                }
                @this.Append("</tr>");
            }
            if (strArray != null)
            {
                foreach (var item in strArray)
                {
                    @this.Append("<tr>");
                    if (func != null)
                    {
                        for (int j = 0; j < func.Length; j++)
                        {
                            // Data rows use Item2 of each selector for every item, the first one
                            // included.
                            @this.AppendFormat("<td>{0}</td>", func[j](item).Item2);
                        }
                    }
                    else
                        @this.Append("<td></td>");
                    @this.Append("</tr>");
                }

            }

            return @this.Append("</table>");
        }
        /// <summary>
        /// 从数据库添加一列表格
        /// </summary>
        public static StringBuilder AppendTable<T>(this StringBuilder @this, IList<T> strArray, params Func<T, (string, string, object)>[] func)
        {
            @this.Append("<table>");
            if (func != null && func.Length > 0)
            {
                // 添加表头行
                @this.Append("<tr>");
                var firstItem = strArray?.Count > 0 ? strArray[0] : default(T);
                for (int j = 0; j < func.Length; j++)
                {
                    var tmp = func[j](firstItem);
                    // Item2 is a CSS width used on the header cell only. For example ("Name",
                    // "120px", x.Name) gives a header cell with style width:120px; and Name as its
                    // text, while data cells show Item3 with no width.
                    @this.AppendFormat("<td style=\"width:{1};\">{0}</td>", tmp.Item1, tmp.Item2);
                }
                @this.Append("</tr>");
            }

            if (strArray != null)
            {
                foreach (var item in strArray)
                {
                    @this.Append("<tr>");
                    if (func != null)
                    {
                        for (int j = 0; j < func.Length; j++)
                        {
                            @this.AppendFormat("<td>{0}</td>", func[j](item).Item3);
                        }
                    }
                    else
                        @this.Append("<td></td>");
                    @this.Append("</tr>");
                }
            }

            return @this.Append("</table>");
        }
        /// <summary>
        /// 从数据库添加一列表格
        /// </summary>
        public static StringBuilder AppendTable<T>(this StringBuilder @this, IList<T> strArray, params Func<T, (object, string)>[] func)
        {
            @this.Append("<table>");

            if (strArray != null)
            {
                foreach (var item in strArray)
                {
                    @this.Append("<tr>");
                    if (func != null)
                    {
                        for (int j = 0; j < func.Length; j++)
                        {
                            var tmp = func[j](item);
                            // There is no header row here. Each data cell carries its own width
                            // from Item2, with Item1 as its content.
                            @this.AppendFormat("<td style=\"width:{1};\">{0}</td>", tmp.Item1, tmp.Item2);
                        }
                    }
                    else
                        @this.Append("<td></td>");
                    @this.Append("</tr>");
                }
            }

            return @this.Append("</table>");
        }
        #endregion
    }
}
