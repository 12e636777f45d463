/*
 * Moves tabular data between DataTables and spreadsheet files for an ASP.NET MVC site, using NPOI
 * for .xls/.xlsx workbooks and LumenWorks CsvReader for CSV. Importers take an upload, a server
 * path or an http(s) URL, read the first sheet or the CSV records into a DataTable of string
 * columns, and report success, a code and a message through ResultModel. Exporters build CSV text
 * or an HSSF/XSSF workbook, optionally embedding pictures, then write the bytes into
 * HttpContext.Current.Response or wrap them in a FileContentResult via dieFile. The Get*
 * validators convert cell values and append "<br>"-terminated row/column messages to a shared
 * error string.
 */
using Lanravia.Enum;
using LumenWorks.Framework.IO.Csv;
using NPOI.HSSF.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Mvc;

namespace Lanravia
{
    /// <summary>
    /// Holds only static members; besides the Commond string there is no shared state, so each
    /// import or export call builds its own workbook, DataTable or writer and hands it back to the
    /// caller.
    /// </summary>
    public class ExcelHelper
    {
        /// <summary>
        /// Passed to the constructor of every ResultModel that the import methods build, so all
        /// import results carry the same value.
        /// </summary>
        private static string Commond = "ExcelUpload";

        /// <summary>
        /// Wraps already-built file bytes in a FileContentResult for an MVC action to return; every
        /// Action exporter below ends here. The content type defaults to the old Excel type unless
        /// the caller passes another, and a blank fileName leaves FileDownloadName unset, so MVC
        /// sends the bytes without an attachment name.
        /// </summary>
        public static ActionResult dieFile(byte[] sw, string fileName, string ContentType = "application/vnd.ms-excel", bool clear = true)
        {
            var result = new FileContentResult(sw, ContentType);
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                // URL-encoding keeps non-ASCII names, such as Chinese titles, intact in the
                // Content-Disposition header that FileDownloadName produces.
                result.FileDownloadName = HttpUtility.UrlEncode(fileName);
            }
            return result;
        }

        #region 获取Excel的值
        /// <summary>
        /// 获取Excel的值
        /// </summary>
        /// <param name="row"></param>
        /// <param name="cellIndex"></param>
        /// <returns></returns>
        public static string GetCellStringValue(NPOI.SS.UserModel.IRow row, int cellIndex)
        {
            // A cell that was never created comes back null from GetCell, and the method then
            // returns an empty string instead of throwing.
            var cell = row.GetCell(cellIndex);
            if (cell != null)
            {
                // Forcing the type to String lets StringCellValue be read from numeric or boolean
                // cells, but it also changes the stored type of that cell in the workbook, so
                // later reads of the same cell see text.
                cell.SetCellType(NPOI.SS.UserModel.CellType.String);
                return cell?.StringCellValue ?? "";
            }
            return "";
        }
        /// <summary>
        /// 获取Excel的值
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        public static string GetCellStringValue(NPOI.SS.UserModel.ICell cell)
        {
            // Same conversion as the row overload, for callers that already hold the cell, such as
            // the header loops and GetMergedRegionValue; the cell's type is rewritten to String
            // here too.
            if (cell != null)
            {
                cell.SetCellType(NPOI.SS.UserModel.CellType.String);
                return cell?.StringCellValue ?? "";
            }
            return "";
        }
        #endregion

        #region 数据验证
        /// <summary>
        /// 获取字符串
        /// </summary>
        /// <param name="value">值</param>
        /// <param name="min">最小长度</param>
        /// <param name="max">最大长度</param>
        /// <param name="rowidnum">行号</param>
        /// <param name="name">名称</param>
        /// <param name="iscannull">是否可以为空</param>
        /// <returns></returns>
        public static (string value, string error) GetString(object value, long min, long max, int rowidnum, string name, bool iscannull)
        {
            // The tuple overloads start from an empty error string, so the returned error
            // describes only this one field; callers that want one combined message for a whole
            // row use the ref overload instead.
            var error = string.Empty;
            return (GetString(value, min, max, rowidnum, name, ref error, iscannull), error);
        }
        /// <summary>
        /// 获取字符串
        /// </summary>
        /// <param name="value">值</param>
        /// <param name="min">最小长度</param>
        /// <param name="max">最大长度</param>
        /// <param name="rowidnum">行号</param>
        /// <param name="name">名称</param>
        /// <param name="iscannull">是否可以为空</param>
        /// <returns></returns>
        public static string GetString(object value, long min, long max, int rowidnum, string name, ref string error, bool iscannull)
        {
            // Null becomes "" and the text is trimmed before any check, and the trimmed text is
            // what the caller gets back, so surrounding spaces never count toward the length
            // limits.
            var str = (value?.ToString() ?? "").Trim();
            if (string.IsNullOrEmpty(str))
            {
                if (!iscannull)
                {
                    error += $"{rowidnum}行{name}列数据为必填项<br>";
                }
            }
            else
            {
                // A limit of zero or below turns that side off. With min 2 and max 5, "a" adds the
                // lower-bound message, "abcdef" (length 6) adds the upper-bound one, and "abc"
                // adds nothing.
                if (min > 0 && str.Length < min)
                {
                    error += $"{rowidnum}行{name}列数据字符长度应该大于等于{min}位<br>";
                }
                if (max > 0 && str.Length > max)
                {
                    error += $"{rowidnum}行{name}列数据字符长度应该小于等于{max}位<br>";
                }
            }
            // The string is returned even when messages were added, so callers must inspect error
            // rather than the value to know whether the field passed.
            return str;

        }

        /// <summary>
        /// 获取属性值
        /// </summary>
        /// <param name="value">值</param>
        /// <param name="list">带校验的属性字典(key:Excel中的字符串值,value:该字符串值的的下一个值)</param>
        /// <param name="rowidnum">行号</param>
        /// <param name="name">名称</param>
        /// <param name="iscannull">是否可以为空</param>
        /// <returns></returns>
        public static (T value, string error) GetAttribute<T>(object value, Dictionary<string, T> list, int rowidnum, string name, bool iscannull)
        {
            // Fresh error string per call, so the tuple's error belongs to this one attribute
            // only.
            var er = string.Empty;
            return (GetAttribute<T>(value, list, rowidnum, name, ref er, iscannull), er);
        }
        /// <summary>
        /// 获取属性值
        /// </summary>
        /// <param name="value">值</param>
        /// <param name="list">带校验的属性字典(key:Excel中的字符串值,value:该字符串值的的下一个值)</param>
        /// <param name="rowidnum">行号</param>
        /// <param name="name">名称</param>
        /// <param name="iscannull">是否可以为空</param>
        /// <returns></returns>
        public static T GetAttribute<T>(object value, Dictionary<string, T> list, int rowidnum, string name, ref string error, bool iscannull)
        {
            T result = default(T);
            // Unlike GetString, the text is not trimmed before lookup, so " A" only matches if the
            // dictionary has a key with that leading space.
            var str = value?.ToString() ?? "";
            if (string.IsNullOrWhiteSpace(str))
            {
                if (!iscannull)
                {
                    error += $"{rowidnum}行{name}列数据为必填项<br>";
                }
            }
            else if (list.ContainsKey(str))
            {
                // The match uses whatever comparer the caller's dictionary was built with; a null
                // dictionary throws here once the value is not blank.
                result = list[str];
            }
            else
            {
                // An unmatched non-blank value is reported even when iscannull is true, because
                // iscannull only excuses blank input.
                error += $"{rowidnum}行{name}列数据填写内容无法识别<br>";
            }
            // Blank or unrecognized input yields default(T), for example 0 for an int map or null
            // for a string map, so the value alone cannot tell a miss from a mapped default.
            return result;
        }

        /// <summary>
        /// 获取多属性值
        /// </summary>
        /// <param name="value">值</param>
        /// <param name="list">带校验的属性字典(key:Excel中的字符串值,value:该字符串值的的下一个值)</param>
        /// <param name="split">每一个值之间用什么符号分割</param>
        /// <param name="rowidnum">行号</param>
        /// <param name="name">名称</param>
        /// <param name="iscannull">是否可以为空</param>
        /// <returns></returns>
        public static (string value, string error) GetAttributes<T>(object value, Dictionary<string, T> list, char split, int rowidnum, string name, bool iscannull)
        {
            var er = string.Empty;
            return (GetAttributes<T>(value, list, split, rowidnum, name, ref er, iscannull), er);
        }
        /// <summary>
        /// 获取多属性值
        /// </summary>
        /// <param name="value">值</param>
        /// <param name="list">带校验的属性字典(key:Excel中的字符串值,value:该字符串值的的下一个值)</param>
        /// <param name="split">每一个值之间用什么符号分割</param>
        /// <param name="rowidnum">行号</param>
        /// <param name="name">名称</param>
        /// <param name="iscannull">是否可以为空</param>
        /// <returns></returns>
        public static string GetAttributes<T>(object value, Dictionary<string, T> list, char split, int rowidnum, string name, ref string error, bool iscannull)
        {
            // Maps each piece of a delimited cell through the dictionary and rejoins the mapped
            // values with the same separator, returning a string rather than a list.
            var returnstr = "";
            var str = value?.ToString() ?? "";
            if (string.IsNullOrWhiteSpace(str))
            {
                if (!iscannull)
                {
                    error += $"{rowidnum}行{name}列数据为必填项<br>";
                }
            }
            else
            {
                // With value "A,B", split ',' and list {A:1, B:2}, the parts are "A" and "B";
                // "A,,B" also yields an empty middle part, which is looked up like any other and
                // reported as unrecognized.
                var temp = str.Split(split);
                foreach (var item in temp)
                {
                    if (list.ContainsKey(item))
                    {
                        // Each mapped value is prefixed with the separator, giving ",1,2" for the
                        // example above; a null mapped value contributes only the separator.
                        returnstr += split + list[item]?.ToString();
                    }
                    else
                    {
                        // One unrecognized message is added per unknown part, so "A,X,Y" adds two
                        // messages while "A" still maps to "1".
                        error += $"{rowidnum}行{name}列数据填写内容无法识别<br>";
                    }
                }
                // If every part was unknown and the field is required, the required message is
                // added as well as the unrecognized ones, and the empty result is returned as is.
                if (string.IsNullOrWhiteSpace(returnstr) && !iscannull)
                {
                    error += $"{rowidnum}行{name}列数据为必填项<br>";
                }
                else if (!string.IsNullOrEmpty(returnstr))
                {
                    // Drops the leading separator added by the loop: ",1,2" becomes "1,2".
                    returnstr = returnstr.Substring(1);
                }
            }

            return returnstr;
        }

        /// <summary>
        /// 获取decimal
        /// </summary>
        /// <param name="value">值的</param>
        /// <param name="isequal">是否等于</param>
        /// <param name="min">最小值</param>
        /// <param name="max">最大值</param>
        /// <param name="rowidnum">行号</param>
        /// <param name="name">名称</param>
        /// <param name="iscannull">是否可以为空</param>
        /// <returns></returns>
        public static (decimal value, string error) GetDecimal(object value, bool isequal, decimal min, decimal max, int rowidnum, string name, bool iscannull, decimal defaultValue = 0)
        {
            var er = string.Empty;
            return (GetDecimal(value, isequal, min, max, rowidnum, name, ref er, iscannull, defaultValue), er);
        }
        /// <summary>
        /// 获取decimal
        /// </summary>
        /// <param name="value">值</param>
        /// <param name="isequal">是否等于</param>
        /// <param name="min">最小值</param>
        /// <param name="max">最大值</param>
        /// <param name="rowidnum">行号</param>
        /// <param name="name">名称</param>
        /// <param name="iscannull">是否可以为空</param>
        /// <returns></returns>
        public static decimal GetDecimal(object value, bool isequal, decimal min, decimal max, int rowidnum, string name, ref string error, bool iscannull, decimal defaultValue = 0)
        {
            // Blank input returns defaultValue, but a conversion failure below returns 0, so the
            // two cases give different values when defaultValue is not 0.
            var returnvalue = defaultValue;
            var str = value?.ToString() ?? "";
            if (string.IsNullOrEmpty(str.Trim()))
            {
                if (!iscannull) error += $"{rowidnum}行{name}列数据为必填项<br>";
            }
            else
            {
                try
                {
                    // Converts the original object rather than the trimmed text, so a numeric cell
                    // value converts directly and a string is parsed by Convert under the current
                    // culture.
                    returnvalue = Convert.ToDecimal(value);
                    // isequal picks inclusive or exclusive bounds. With min 0 and max 100, a value
                    // of 100 passes when isequal is true and is out of range when false. The
                    // bounds are always applied, so callers wanting no limit must pass extreme
                    // values.
                    if (isequal)
                    {
                        if (returnvalue < min || returnvalue > max)
                        {
                            error += $"{rowidnum}行{name}列数据为超出限定范围<br>";
                        }
                    }
                    else
                    {
                        if (returnvalue <= min || returnvalue >= max)
                        {
                            error += $"{rowidnum}行{name}列数据为超出限定范围<br>";
                        }
                    }
                }
                catch
                {
                    // An unparseable value such as "abc" resets the result to 0 and records a
                    // format message.
                    returnvalue = 0;
                    error += $"{rowidnum}行{name}列数据为格式错误<br>";
                }
            }
            return returnvalue;
        }

        /// <summary>
        /// 获取long
        /// </summary>
        /// <param name="value">值的</param>
        /// <param name="isequal">是否等于</param>
        /// <param name="min">最小值</param>
        /// <param name="max">最大值</param>
        /// <param name="rowidnum">行号</param>
        /// <param name="name">名称</param>
        /// <param name="iscannull">是否可以为空</param>
        /// <returns></returns>
        public static (long value, string error) GetLong(object value, bool isequal, long min, long max, int rowidnum, string name, bool iscannull, long defaultValue = 0)
        {
            var er = string.Empty;
            return (GetLong(value, isequal, min, max, rowidnum, name, ref er, iscannull, defaultValue), er);
        }
        /// <summary>
        /// 获取long
        /// </summary>
        /// <param name="value">值</param>
        /// <param name="isequal">是否等于</param>
        /// <param name="min">最小值</param>
        /// <param name="max">最大值</param>
        /// <param name="rowidnum">行号</param>
        /// <param name="name">名称</param>
        /// <param name="iscannull">是否可以为空</param>
        /// <returns></returns>
        public static long GetLong(object value, bool isequal, long min, long max, int rowidnum, string name, ref string error, bool iscannull, long defaultValue = 0)
        {
            // Blank input returns defaultValue; a failed conversion returns 0 instead.
            var returnvalue = defaultValue;
            var str = value?.ToString() ?? "";
            if (string.IsNullOrEmpty(str.Trim()))
            {
                if (!iscannull) error += $"{rowidnum}行{name}列数据为必填项<br>";
            }
            else
            {
                try
                {
                    // Convert.ToInt64 rounds a numeric object to the nearest even integer, so 2.5
                    // becomes 2 and 3.5 becomes 4, while a string such as "2.5" fails to parse and
                    // goes to the format-error branch.
                    returnvalue = Convert.ToInt64(value);
                    if (isequal)
                    {
                        if (returnvalue < min || returnvalue > max)
                        {
                            error += $"{rowidnum}行{name}列数据为超出限定范围<br>";
                        }
                    }
                    else
                    {
                        if (returnvalue <= min || returnvalue >= max)
                        {
                            error += $"{rowidnum}行{name}列数据为超出限定范围<br>";
                        }
                    }
                }
                catch
                {
                    returnvalue = 0;
                    error += $"{rowidnum}行{name}列数据为格式错误<br>";
                }
            }
            return returnvalue;
        }

        /// <summary>
        /// 获取时间
        /// </summary>
        /// <param name="value">值</param>
        /// <param name="isequal">是否等于</param>
        /// <param name="min">最小值</param>
        /// <param name="max">最大值</param>
        /// <param name="rowidnum">行号</param>
        /// <param name="name">名称</param>
        /// <param name="iscannull">是否可以为空</param>
        /// <returns></returns>
        public static (DateTime value, string error) GetDate(object value, bool isequal, DateTime? min, DateTime? max, int rowidnum, string name, bool iscannull)
        {
            var er = string.Empty;
            return (GetDate(value, isequal, min, max, rowidnum, name, ref er, iscannull), er);
        }
        public static DateTime GetDate(object value, bool isequal, DateTime? min, DateTime? max, int rowidnum, string name, ref string error, bool iscannull)
        {
            // Blank or unparseable input yields the value of TimeHelper.Now rather than a fixed
            // date, so two calls can return different values for the same bad input.
            var returnvalue = TimeHelper.Now;
            var str = value?.ToString() ?? "";
            if (string.IsNullOrEmpty(str.Trim()))
            {
                if (!iscannull) error += $"{rowidnum}行{name}列数据为必填项<br>";
            }
            else
            {
                try
                {
                    returnvalue = Convert.ToDateTime(value);
                    if (isequal)
                    {
                        // A null bound is skipped, so passing both bounds as null accepts any date
                        // that parses; the same inclusive/exclusive rule as GetDecimal applies to
                        // non-null bounds.
                        if ((min != null && returnvalue < min) || (max != null && returnvalue > max))
                        {
                            error += $"{rowidnum}行{name}列数据为超出限定范围<br>";
                        }
                    }
                    else
                    {
                        if ((min != null && returnvalue <= min) || (max != null && returnvalue >= max))
                        {
                            error += $"{rowidnum}行{name}列数据为超出限定范围<br>";
                        }
                    }
                }
                catch
                {
                    returnvalue = TimeHelper.Now;
                    error += $"{rowidnum}行{name}列数据为格式错误<br>";
                }
            }
            return returnvalue;
        }

        /// <summary>
        /// 获取bool
        /// </summary>
        /// <param name="value">值</param>
        /// <param name="eqlValue">等于哪个值返回true</param>
        /// <param name="defaultValue">默认返回的值</param>
        /// <returns></returns>
        public static bool GetIsBool(object value, object eqlValue, bool defaultValue)
        {
            // Blank or whitespace input returns defaultValue without comparing anything.
            string str1 = value?.ToString() ?? "";
            if (str1.Trim() != "")
            {
                // object.Equals needs matching type and value, so a string "1" does not equal an
                // int 1 and returns false.
                return Equals(value, eqlValue) ? true : false;
            }
            return defaultValue;
        }

        /// <summary>
        /// 转换到bool
        /// </summary>
        /// <param name="value">值</param>
        /// <param name="defaultValue">默认返回的值</param>
        /// <returns></returns>
        public static bool GetBool(object value, bool defaultValue)
        {
            // Checks in order: "0" gives false, "1" gives true, "true" in any case gives true, and
            // anything else is handed to Convert.ToBoolean; blank input returns defaultValue at
            // once.
            string str1 = value?.ToString() ?? "";
            if (str1.Trim() != "")
            {
                var istrue = value?.ToString() ?? "";
                if (istrue.Trim() == "0")
                {
                    return false;
                }
                var istrue1 = value?.ToString() ?? "";
                if (istrue1.Trim() == "1")
                {
                    return true;
                }
                var istrue3 = value?.ToString() ?? "";
                if (istrue3.Trim().ToLower() == "true")
                {
                    return true;
                }
                // Convert.ToBoolean accepts "False" in any case and treats a non-zero number as
                // true; text like "yes" throws, the catch leaves defaultValue unchanged, and that
                // value is returned.
                try
                {
                    defaultValue = Convert.ToBoolean(value);
                }
                catch
                {

                }
            }
            return defaultValue;
        }

        #endregion

        #region 媒体-导入
        /// <summary>
        /// 导出CSV文件
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="fileName"></param>
        /// <param name="ishastitle"></param>
        public static void ExcelCSVOut(DataTable dt, string fileName, bool ishastitle)
        {
            // Writes the CSV text straight into the current response; this needs
            // HttpContext.Current and returns nothing for an MVC action to use.
            using (var sw = ExcelOutCSV(dt, fileName, ishastitle))
            {
                HttpContext.Current.Response.Buffer = true;
                HttpContext.Current.Response.Clear();
                // Charset and ContentEncoding both use the server's default code page, so the
                // downloaded CSV is not UTF-8, unlike the UTF-8 text ExcelCSVOutAction produces.
                HttpContext.Current.Response.Charset = Encoding.Default.BodyName;
                HttpContext.Current.Response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(GetExcelFileName(ExcelType.csv, fileName)));
                HttpContext.Current.Response.ContentEncoding = Encoding.Default;
                HttpContext.Current.Response.Write(sw);
                // Response.End stops the request after the body is flushed, so code after a call
                // to this method in the same request does not run normally.
                HttpContext.Current.Response.End();
            }
        }
        /// <summary>
        /// 导出CSV文件
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="fileName"></param>
        /// <param name="ishastitle"></param>
        public static ActionResult ExcelCSVOutAction(DataTable dt, string fileName, bool ishastitle)
        {
            using (var sw = ExcelOutCSV(dt, fileName, ishastitle))
            {
                // The UTF-8 preamble is put in front of the text so spreadsheet programs that open
                // the file detect UTF-8 instead of guessing a local code page.
                var filebody = Encoding.UTF8.GetPreamble().Concat(Encoding.UTF8.GetBytes(sw.ToString())).ToArray();
                return dieFile(filebody, GetExcelFileName(ExcelType.csv, fileName));
            }
        }

        /// <summary>
        /// 导出Excel文件
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="fileName"></param>
        /// <param name="ishastitle"></param>
        public static StringWriter ExcelOutCSV(DataTable dt, string fileName, bool ishastitle)
        {
            // Renders the table as CSV in memory. Every field, header or data, is wrapped in
            // double quotes and separated by commas, with one line per row ending in the writer's
            // NewLine.
            var sw = new StringWriter();

            // A null or row-less table produces just one line break, even when columns exist and
            // ishastitle is true, so no header is written for an empty table.
            if (dt == null || dt.Rows.Count == 0)
            {
                sw.Write(sw.NewLine);
            }
            else
            {
                var colCount = dt.Columns.Count;

                //写入列标题
                if (ishastitle)
                {
                    for (int i = 0; i < colCount; i++)
                    {
                        // Header cells use the column's ToString, which for a DataColumn is its
                        // name.
                        sw.Write("\"" + dt.Columns[i]?.ToString() + "\"");

                        if (i < colCount - 1)
                        {
                            sw.Write(",");
                        }
                    }
                    sw.Write(sw.NewLine);
                }

                //写入列内容
                foreach (DataRow dr in dt.Rows)
                {
                    for (int j = 0; j < colCount; j++)
                    {
                        if (!Convert.IsDBNull(dr[j]))
                        {
                            // Embedded quotes are doubled for CSV: a value He said "hi" is written
                            // as "He said ""hi""". DBNull becomes an empty quoted field below.
                            sw.Write("\"" + dr[j].ToString().Replace("\"", "\"\"") + "\"");
                        }
                        else
                        {
                            sw.Write("\"\"");
                        }
                        if (j < colCount - 1)
                        {
                            sw.Write(",");
                        }
                    }
                    sw.Write(sw.NewLine);
                }
            }
            // The writer is closed before it is returned; its ToString still yields the text,
            // which is how both callers read it.
            sw.Close();

            return sw;
        }
        /// <summary>
        /// 默认的Excel文件名
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public static string GetExcelFileName(ExcelType exceltype, string title)
        {
            // Builds the download name: a blank title becomes a timestamp with 18 digits, then
            // five random digits and the extension; otherwise the extension is appended unless the
            // title already ends with it.
            title = (title ?? "").Trim();
            if (string.IsNullOrWhiteSpace(title))
            {
                // Seeding from a new Guid's hash keeps two calls in the same clock tick from
                // drawing the same number; Next(10000, 99999) gives 10000 to 99998, always five
                // digits.
                Random ran = new Random(Guid.NewGuid().GetHashCode());
                title = TimeHelper.Now.ToString("yyyyMMddHHmmssffff");
                title += ran.Next(10000, 99999).ToString() + "." + exceltype.ToString();
            }
            // The check ignores case: for xlsx, "Report" becomes "Report.xlsx", and "Report.XLSX"
            // is kept as given.
            if (!title.ToLower().EndsWith("." + exceltype.ToString()))
            {
                title += "." + exceltype.ToString();
            }
            return title;
        }
        /// <summary>
        /// 默认的Excel文件名
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public static string GetExcelTite(ExcelType exceltype, string title)
        {
            // Produces the sheet name passed to CreateSheet by both workbook exporters; only a
            // trailing ".xlsx" is removed.
            title = (title ?? "").Trim();
            if (string.IsNullOrWhiteSpace(title))
            {
                Random ran = new Random(Guid.NewGuid().GetHashCode());
                title = TimeHelper.Now.ToString("yyyyMMddHHmmssffff");
                title += ran.Next(10000, 99999).ToString() + ".xls";
            }
            // The match ignores case, so "Report.XLSX" becomes "Report", while "Report.xls" and
            // the generated blank-title name ending in ".xls" keep their extension.
            if (title.ToLower().EndsWith("." + ExcelType.xlsx.ToString()))
            {
                title = title.Substring(0, title.ToLower().LastIndexOf("." + ExcelType.xlsx.ToString()));
            }
            return title;
        }
        /// <summary>
        /// 通过Content-type指定输出格式来导出Excel文件（无列标题）
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="fileName"></param>
        /// <param name="ishastitle"></param>
        public static ActionResult ExcelOutAction(DataTable dt, Lanravia.Enum.ExcelType exceltype, string fileName, bool ishastitle)
        {
            // Any ExcelType other than csv or xls is exported as xlsx.
            if (exceltype == ExcelType.csv)
            {
                return ExcelCSVOutAction(dt, fileName, ishastitle);
            }
            else if (exceltype == ExcelType.xls)
            {
                return ExcelXLSOutAction(dt, fileName, ishastitle);
            }
            else
            {
                return ExcelXLSXOutAction(dt, fileName, ishastitle);
            }
        }
        /// <summary>
        /// 通过Content-type指定输出格式来导出Excel文件（无列标题）
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="fileName"></param>
        /// <param name="ishastitle"></param>
        public static void ExcelOut(DataTable dt, Lanravia.Enum.ExcelType exceltype, string fileName, bool ishastitle)
        {
            // Same dispatch as ExcelOutAction but through the methods that write to the response
            // and end it.
            if (exceltype == ExcelType.csv)
            {
                ExcelCSVOut(dt, fileName, ishastitle);
            }
            else if (exceltype == ExcelType.xls)
            {
                ExcelXLSOut(dt, fileName, ishastitle);
            }
            else
            {
                ExcelXLSXOut(dt, fileName, ishastitle);
            }
        }

        /// <summary>
        /// 获取Excel数据
        /// </summary>
        /// <param name="ExcelFile">上传的Excel</param>
        /// <param name="SaveDirectory">临时文件存储路径</param>
        /// <param name="maxlength">文件最大大小，为0表示不限制</param>
        /// <param name="ishastitle">是否有标题行,即第一行数据为标题字段</param>
        /// <returns></returns>
        public static ResultModel<(NPOI.SS.UserModel.IWorkbook sheet, DataTable dt)> ExcelIn(HttpPostedFile ExcelFile, string SaveDirectory, long maxlength, bool ishastitle)
        {
            // Checks the upload's name, extension and size, saves it under a random name in
            // SaveDirectory, parses it with ExcelIn(string, bool) and deletes the saved copy
            // afterwards. Codes 1001, 1002 and 1004 mark the early rejections and 0 a caught
            // exception. A null ExcelFile throws before any check.
            var resultjson = new ResultModel<(NPOI.SS.UserModel.IWorkbook sheet, DataTable dt)>(Commond);
            if ((ExcelFile.FileName ?? "").Trim() == "")
            {
                resultjson.Set(false, 1001, "请您选择Excel文件", default, false);
                return resultjson;
            }

            // The extension is taken after the last dot and lowercased, so "data.backup.XLSX"
            // gives ".xlsx" and a name with no dot gives "", which the whitelist then rejects.
            string FileEextension = ExcelFile.FileName;
            if (FileEextension.IndexOf(".") > -1)
            {
                FileEextension = FileEextension.Substring(FileEextension.LastIndexOf(".")).ToLower();
            }
            else
            {
                FileEextension = "";
            }
            if (FileEextension != ".xls" && FileEextension != ".xlsx" && FileEextension != ".csv")
            {
                resultjson.Set(false, 1002, "只可以选择Excel文件", default, false);
                return resultjson;
            }
            // A maxlength of 0 or less turns the size check off; only a positive limit is compared
            // with the stream length in bytes.
            if (maxlength > 0 && ExcelFile.InputStream.Length > maxlength)
            {
                var msg = string.Empty;
                // Builds the limit for the message with integer division: 3145728 gives "3M",
                // 1500000 gives "1M", and exactly 1048576 is not above the threshold, so it shows
                // as "1024k".
                if (maxlength > 1048576)
                {
                    msg = (maxlength / 1024 / 1024) + "M";
                }
                else
                {
                    msg = (maxlength / 1024) + "k";
                }
                resultjson.Set(false, 1004, $"上传文件过大，请选择{msg}以内的Excel文件", default, false);
                return resultjson;
            }

            // The saved file gets a timestamp plus random digits and the original extension, so
            // concurrent uploads with the same client name do not overwrite each other.
            Random ran = new Random(Guid.NewGuid().GetHashCode());
            string FileName = TimeHelper.Now.ToString("yyyyMMddHHmmssffff");
            FileName += ran.Next(10000, 99999).ToString() + FileEextension;
            SaveDirectory = SaveDirectory ?? "";
            // A trailing "/" is added so that SaveDirectory + FileName forms a path; an empty
            // directory is left empty and maps relative to the current request.
            if (SaveDirectory != "" && !SaveDirectory.EndsWith("/"))
            {
                SaveDirectory += "/";
            }

            string localPath = "";
            try
            {
                if (!Directory.Exists(HttpContext.Current.Server.MapPath(SaveDirectory)))
                {
                    Directory.CreateDirectory(HttpContext.Current.Server.MapPath(SaveDirectory));
                }
                localPath = HttpContext.Current.Server.MapPath(SaveDirectory + FileName);

                // The file must be on disk before parsing because ExcelIn(string, bool) opens it
                // by path; a physical path passed there makes its MapPath call fail, and that
                // method then uses the path as given.
                ExcelFile.SaveAs(localPath);

                resultjson = ExcelIn(localPath, ishastitle);

            }
            catch (Exception ex)
            {
                resultjson.Set(false, 0, "操作失败：" + ex.Message, default, false);
            }
            finally
            {
                // The saved copy is removed whether parsing succeeded or threw; localPath stays ""
                // if MapPath failed, and File.Exists("") is false, so nothing is deleted then.
                if (File.Exists(localPath))
                {
                    File.Delete(localPath);
                }
            }
            return resultjson;
        }

        /// <summary>
        /// 获取Excel数据,带图片哟
        /// </summary>
        /// <param name="excelpath">Excel在服务器的路径绝对路径或相对相同目录下的相对路径</param> 
        /// <param name="ishastitle">是否有标题行,即第一行数据为标题字段</param>
        /// <returns></returns>
        public static ResultModel<(NPOI.SS.UserModel.IWorkbook sheet, DataTable dt)> ExcelInHasImage(string excelpath, bool ishastitle)
        {
            var resultjson = new ResultModel<(NPOI.SS.UserModel.IWorkbook sheet, DataTable dt)>(Commond);
            // The path is trimmed and lowercased before use, so the file is opened by its
            // lowercased name; on case-sensitive storage a mixed-case path will not be found.
            excelpath = (excelpath ?? "").Trim().ToLower();
            if (excelpath == "")
            {
                resultjson.Set(false, 2001, "请您选择Excel文件", default, false);
                return resultjson;
            }

            // Only workbook extensions pass here; CSV goes through ExcelIn(string, bool). On code
            // 2002 the method skips the else branch and returns the result at the end.
            if (!excelpath.EndsWith(".xls") && !excelpath.EndsWith(".xlsx"))
            {
                resultjson.Set(false, 2002, "只可以选择.xls;.xlsx文件", default, false);
            }
            else
            {
                var filePath = excelpath;
                try
                {
                    // MapPath turns a site-relative path into a physical one; when it throws, for
                    // example on an absolute disk path, the catch keeps the path unchanged.
                    filePath = HttpContext.Current.Server.MapPath(filePath);
                }
                catch { }
                var dt = new DataTable("excel");
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    //此事一定要用IWorkbook，不能用HSSFWorkbook，它两者的区别是前者支持image ，后者不支持
                    var workbook = NPOI.SS.UserModel.WorkbookFactory.Create(fs);
                    var sheet = workbook.GetSheetAt(0);
                    // startCol is really the 1-based index of the first data row: 1 without a
                    // header, and set to 2 after the header is read, so the loop below starts at
                    // sheet row 0 or 1.
                    int startCol = 1;
                    var Head = sheet.GetRow(startCol - 1);
                    var colids = new Dictionary<int, string>();
                    if (ishastitle)
                    {
                        Head = sheet.GetRow(startCol - 1);
                        if (Head != null)
                        {
                            foreach (NPOI.SS.UserModel.ICell cell in Head.Cells)
                            {
                                cell.SetCellType(NPOI.SS.UserModel.CellType.String);
                                // Header texts are trimmed and a repeated name is skipped, so only
                                // the first column with that name is imported; cells in skipped
                                // columns are ignored for every data row.
                                if (!dt.Columns.Contains(GetCellStringValue(cell).Trim()))
                                {
                                    var column = new DataColumn(GetCellStringValue(cell).Trim(), typeof(string));
                                    dt.Columns.Add(column);
                                    colids.Add(cell.ColumnIndex, GetCellStringValue(cell).Trim());
                                }
                            }
                        }
                        startCol = 2;
                    }
                    else
                    {
                        Head = sheet.GetRow(startCol - 1);
                        if (Head != null)
                        {
                            foreach (NPOI.SS.UserModel.ICell cell in Head.Cells)
                            {
                                // Without a header, columns are named from the first row's
                                // physical cells: cells at indexes 0, 1 and 3 give c0, c1 and c3,
                                // and data in columns absent from the first row is never read.
                                var column = new DataColumn("c" + cell.ColumnIndex.ToString(), typeof(string));
                                dt.Columns.Add(column);
                                colids.Add(cell.ColumnIndex, ("c" + cell.ColumnIndex.ToString()).Trim());
                            }

                        }
                    }
                    // Fails with 2003 when the first row is missing or yields no usable column
                    // names.
                    if (colids.Count <= 0)
                    {
                        resultjson.Set(false, 2003, "读取表头失败!", default, false);
                        return resultjson;
                    }
                    // The bound includes PhysicalNumberOfRows, but the loop ends earlier at the
                    // first missing row, so data after an empty row is not read.
                    for (int r = startCol - 1; r <= sheet.PhysicalNumberOfRows; r++)
                    {
                        var rowm = sheet.GetRow(r);
                        if (rowm == null)
                        {
                            break;
                        }
                        try
                        {
                            var dr1 = dt.NewRow();
                            foreach (NPOI.SS.UserModel.ICell cell in rowm.Cells)
                            {
                                // Only cells whose column index was registered from the header row
                                // are copied, converted to text by GetValue.
                                if (colids.ContainsKey(cell.ColumnIndex))
                                {
                                    dr1[colids[cell.ColumnIndex]] = GetValue(cell, workbook);
                                }
                            }
                            // Any exception while filling or adding the row is swallowed by the
                            // catch below, so that row is silently dropped and reading continues.
                            dt.Rows.Add(dr1);
                        }
                        catch { }
                    }
                    // An empty sheet still counts as success, with code 2004, and the workbook and
                    // empty table are returned.
                    if (dt.Rows.Count == 0)
                    {
                        resultjson.Set(true, 2004, "Excel表为空表,无数据!", (workbook, dt), false);
                        return resultjson;
                    }
                    resultjson.Set(true, 0, "操作成功，共获取" + dt.Rows.Count + "条数据！", (workbook, dt), false);
                }

            }

            return resultjson;
        }
        /// <summary>
        /// 获取Excel数据,带图片哟
        /// </summary>
        /// <param name="excelpath">Excel在服务器的路径绝对路径或相对相同目录下的相对路径</param> 
        /// <returns></returns>
        public static ResultModel<NPOI.SS.UserModel.IWorkbook> ExcelInHasImage(string excelpath)
        {
            // Opens the first workbook at the path without building a DataTable, for callers that
            // read sheets, cells or pictures themselves; the same path lowercasing, extension
            // check and MapPath fallback apply.
            var resultjson = new ResultModel<NPOI.SS.UserModel.IWorkbook>(Commond);
            excelpath = (excelpath ?? "").Trim().ToLower();
            if (excelpath == "")
            {
                resultjson.Set(false, 2001, "请您选择Excel文件", default, false);
                return resultjson;
            }

            if (!excelpath.EndsWith(".xls") && !excelpath.EndsWith(".xlsx"))
            {
                resultjson.Set(false, 2002, "只可以选择.xls;.xlsx文件", default, false);
            }
            else
            {
                var filePath = excelpath;
                try
                {
                    filePath = HttpContext.Current.Server.MapPath(filePath);
                }
                catch { }
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    //此事一定要用IWorkbook，不能用HSSFWorkbook，它两者的区别是前者支持image ，后者不支持
                    var workbook = NPOI.SS.UserModel.WorkbookFactory.Create(fs);
                    // The workbook is fully loaded while the stream is open, so it stays usable
                    // after the using block closes the file.
                    resultjson.Set(true, 0, "操作成功", workbook, false);
                }

            }

            return resultjson;
        }
        /// <summary>
        /// 获取Excel数据
        /// </summary>
        /// <param name="excelpath">Excel在服务器的路径绝对路径或相对相同目录下的相对路径,或者以“http://”开头的远程Excel地址</param>
        /// <param name="ishastitle">是否有标题行,即第一行数据为标题字段</param>
        /// <returns></returns>
        public static ResultModel<(NPOI.SS.UserModel.IWorkbook sheet, DataTable dt)> ExcelIn(string excelpath, bool ishastitle)
        {
            var resultjson = new ResultModel<(NPOI.SS.UserModel.IWorkbook sheet, DataTable dt)>(Commond);
            //文件类型检查
            var FileEextension = excelpath;
            // The extension comes from the last dot of the whole string, so a URL like
            // "a.xlsx?v=1" yields ".xlsx?v=1" and is rejected; a null path throws here.
            if (FileEextension.IndexOf(".") > -1)
            {
                FileEextension = FileEextension.Substring(FileEextension.LastIndexOf(".")).ToLower();
            }
            else
            {
                FileEextension = "";
            }
            if (FileEextension != ".xls" && FileEextension != ".xlsx" && FileEextension != ".csv")
            {
                resultjson.Set(false, 1002, "只可以选择Excel文件", default, false);
                return resultjson;
            }

            if (excelpath.ToLower().StartsWith("http://") || excelpath.ToLower().StartsWith("https://"))
            {
                //远程Excel文件
                using (System.Net.WebClient mywebclient = new System.Net.WebClient())
                {
                    // Both readers work on the in-memory copy, so the download finishes before any
                    // parsing begins.
                    using (MemoryStream ms = new MemoryStream(mywebclient.DownloadData(excelpath)))
                    {
                        if (FileEextension == ".xls" || FileEextension == ".xlsx")
                        {
                            resultjson = ExcelXLSIn(ms, ishastitle);
                        }
                        else
                        {
                            resultjson = ExcelCSVIn(ms, ishastitle);
                        }
                    }
                }
            }
            else
            {
                var filePath = excelpath;
                try
                {
                    // A site-relative path is mapped to disk; when MapPath throws, as for an
                    // already physical path, the path is used unchanged.
                    filePath = HttpContext.Current.Server.MapPath(filePath);
                }
                catch { }

                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    if (FileEextension == ".xls" || FileEextension == ".xlsx")
                    {
                        resultjson = ExcelXLSIn(fs, ishastitle);
                    }
                    else
                    {
                        resultjson = ExcelCSVIn(fs, ishastitle);
                    }
                }
            }

            return resultjson;
        }

        /// <summary>
        /// 导入Excel文件（现针对无表格合并的数据）
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="ishastitle"></param>
        /// <returns></returns>
        static ResultModel<(NPOI.SS.UserModel.IWorkbook sheet, DataTable dt)> ExcelXLSIn(Stream stream, bool ishastitle)
        {
            // Reads the first sheet into a DataTable with one string column per usable header,
            // returning the workbook alongside it; the rules match ExcelInHasImage except that
            // blank header texts are skipped here.
            var resultjson = new ResultModel<(NPOI.SS.UserModel.IWorkbook sheet, DataTable dt)>(Commond);

            var dt = new DataTable("excel");
            //此事一定要用IWorkbook，不能用HSSFWorkbook，它两者的区别是前者支持image ，后者不支持
            var workbook = NPOI.SS.UserModel.WorkbookFactory.Create(stream);
            var sheet = workbook.GetSheetAt(0);
            int startCol = 1;
            var Head = sheet.GetRow(startCol - 1);
            var colids = new Dictionary<int, string>();
            if (ishastitle)
            {
                Head = sheet.GetRow(startCol - 1);
                if (Head != null)
                {
                    foreach (NPOI.SS.UserModel.ICell cell in Head.Cells)
                    {
                        cell.SetCellType(NPOI.SS.UserModel.CellType.String);
                        var cellvalue = GetCellStringValue(cell).Trim();
                        // Blank headers and repeated names get no column, so their cells are not
                        // imported; header "Name", "", "Name", "Age" registers only indexes 0 and
                        // 3.
                        if (!string.IsNullOrWhiteSpace(cellvalue) && !dt.Columns.Contains(cellvalue))
                        {
                            var column = new DataColumn(cellvalue, typeof(string));
                            dt.Columns.Add(column);
                            colids.Add(cell.ColumnIndex, cellvalue);
                        }
                    }
                }
                // With a header, data starts on the second sheet row.
                startCol = 2;
            }
            else
            {
                Head = sheet.GetRow(startCol - 1);
                if (Head != null)
                {
                    foreach (NPOI.SS.UserModel.ICell cell in Head.Cells)
                    {
                        var column = new DataColumn("c" + cell.ColumnIndex.ToString(), typeof(string));
                        dt.Columns.Add(column);
                        colids.Add(cell.ColumnIndex, ("c" + cell.ColumnIndex.ToString()).Trim());
                    }

                }
            }
            if (colids.Count <= 0)
            {
                resultjson.Set(false, 2003, "读取表头失败!", default, false);
                return resultjson;
            }
            // Same row rule as in ExcelInHasImage: reading stops at the first missing row.
            for (int r = startCol - 1; r <= sheet.PhysicalNumberOfRows; r++)
            {
                var rowm = sheet.GetRow(r);
                if (rowm == null)
                {
                    break;
                }
                try
                {
                    var dr1 = dt.NewRow();
                    foreach (NPOI.SS.UserModel.ICell cell in rowm.Cells)
                    {
                        if (colids.ContainsKey(cell.ColumnIndex))
                        {
                            dr1[colids[cell.ColumnIndex]] = GetValue(cell, workbook);
                        }
                    }
                    // A row that throws while being filled is skipped by the empty catch without
                    // any message.
                    dt.Rows.Add(dr1);
                }
                catch (Exception)
                {
                }
            }
            if (dt.Rows.Count == 0)
            {
                resultjson.Set(true, 2004, "Excel表为空表,无数据!", (workbook, dt), false);
                return resultjson;
            }
            resultjson.Set(true, 0, "操作成功，共获取" + dt.Rows.Count + "条数据！", (workbook, dt), false);
            return resultjson;
        }

        /// <summary>
        /// 读取csv文件流数据
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="ishastitle"></param>
        /// <returns></returns>
        static ResultModel<(NPOI.SS.UserModel.IWorkbook sheet, DataTable dt)> ExcelCSVIn(Stream stream, bool ishastitle)
        {
            // Reads CSV records into a DataTable of string columns. No workbook exists for CSV, so
            // the first tuple item is always null on success.
            var resultjson = new ResultModel<(NPOI.SS.UserModel.IWorkbook sheet, DataTable dt)>(Commond);
            var dt = new DataTable("excel");
            // Text is decoded with the server's default code page, the same encoding ExcelCSVOut
            // writes.
            using (var read = new StreamReader(stream, Encoding.Default))
            {
                using (var csv = new LumenWorks.Framework.IO.Csv.CsvReader(read, ishastitle))
                {
                    if (csv != null)
                    {
                        // Records with fewer fields than expected get empty strings for the
                        // missing ones instead of raising an error.
                        csv.MissingFieldAction = LumenWorks.Framework.IO.Csv.MissingFieldAction.ReplaceByEmpty;
                        var colids = new Dictionary<int, string>();
                        if (ishastitle)
                        {
                            // colindex advances for every header, including skipped blanks and
                            // duplicates, so registered keys stay aligned with field positions in
                            // each record.
                            var colindex = 0;
                            foreach (var item in csv.GetFieldHeaders())
                            {
                                var cellvalue = (item ?? "").Trim();
                                if (!string.IsNullOrWhiteSpace(cellvalue) && !dt.Columns.Contains(cellvalue))
                                {
                                    var column = new DataColumn(cellvalue, typeof(string));
                                    dt.Columns.Add(column);
                                    colids.Add(colindex, cellvalue);
                                }
                                colindex++;
                            }
                        }
                        else
                        {
                            // FieldCount without headers comes from the first record, which
                            // becomes data; columns are named c0, c1 and so on.
                            for (int i = 0; i < csv.FieldCount; i++)
                            {
                                var column = new DataColumn("c" + i.ToString(), typeof(string));
                                dt.Columns.Add(column);
                                colids.Add(i, ("c" + i.ToString()).Trim());
                            }
                        }
                        while (csv.ReadNextRecord())
                        {
                            var datarow = dt.NewRow();
                            for (int i = 0; i < csv.FieldCount; i++)
                            {
                                if (colids.ContainsKey(i))
                                {
                                    // Only fields whose position was registered are copied; fields
                                    // of skipped header positions are dropped.
                                    datarow[colids[i]] = csv[i] ?? "";
                                }
                            }
                            dt.Rows.Add(datarow);
                        }
                        if (dt.Rows.Count == 0)
                        {
                            // An empty file still reports success, with code 2004, and an empty
                            // table.
                            resultjson.Set(true, 2004, "Excel表为空表,无数据!", (null, dt), false);
                        }
                        else
                        {
                            resultjson.Set(true, 0, "操作成功，共获取" + dt.Rows.Count + "条数据！", (null, dt), false);
                        }
                        return resultjson;
                    }
                    else
                    {
                        resultjson.Set(false, 3003, "Excel表为空表,无数据!", default, false);
                    }

                }
            }
            return resultjson;
        }
        #endregion 媒体 - 导入。 Excel
        #region 生成xlsx

        #region 合并单元格
        /// <summary>
        /// 获取合并单元格值
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="rowIndex"></param>
        /// <param name="colIndex"></param>
        /// <returns></returns>
        public static string GetMergedRegionValue(NPOI.SS.UserModel.ISheet sheet, int rowIndex, int colIndex)
        {
            // Returns the text of the top-left cell of the merged region holding the given cell,
            // or null when the cell is not merged.
            var region = GetCellMergedRegion(sheet, rowIndex, colIndex);
            if (region != null)
            {
                // A missing row or cell is created so the read always has a cell, which adds an
                // empty cell to the sheet; GetCellStringValue also rewrites its type to String.
                var firsrRow = sheet.GetRow(region.FirstRow) ?? sheet.CreateRow(region.FirstRow);
                return GetCellStringValue(firsrRow.GetCell(region.FirstColumn) ?? firsrRow.CreateCell(region.FirstColumn));
            }
            return null;
        }
        /// <summary>
        /// 创建单元格样式
        /// </summary>
        /// <param name="workbook"></param>
        /// <param name="fontSize"></param>
        /// <param name="alignment"></param>
        /// <param name="verticalAlignment"></param>
        /// <returns></returns>
        public static NPOI.SS.UserModel.ICellStyle CreateCellStyle(NPOI.SS.UserModel.IWorkbook workbook, short fontSize, NPOI.SS.UserModel.HorizontalAlignment alignment = NPOI.SS.UserModel.HorizontalAlignment.Center, NPOI.SS.UserModel.VerticalAlignment verticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center)
        {
            // Short form: default font name, not bold, black text on a white solid fill and thin
            // borders, with the given size and alignment.
            return CreateCellStyle(workbook, "", fontSize, false, NPOI.HSSF.Util.HSSFColor.Black.Index, NPOI.HSSF.Util.HSSFColor.White.Index, alignment, verticalAlignment, NPOI.SS.UserModel.BorderStyle.Thin);
        }
        /// <summary>
        /// 创建单元格样式
        /// </summary>
        /// <param name="workbook"></param>
        /// <param name="fontName"></param>
        /// <param name="fontSize"></param>
        /// <param name="isBold"></param>
        /// <param name="fontColor"></param>
        /// <param name="bgColor"></param>
        /// <returns></returns>
        public static NPOI.SS.UserModel.ICellStyle CreateCellStyle(NPOI.SS.UserModel.IWorkbook workbook, string fontName, short fontSize, bool isBold, short fontColor, short bgColor, NPOI.SS.UserModel.HorizontalAlignment alignment = NPOI.SS.UserModel.HorizontalAlignment.Center, NPOI.SS.UserModel.VerticalAlignment verticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center, NPOI.SS.UserModel.BorderStyle border = NPOI.SS.UserModel.BorderStyle.Thin)
        {
            // Each call adds a new font and a new cell style to the workbook, so a style built
            // once and reused across cells keeps the workbook's style count down.
            NPOI.SS.UserModel.IFont dataFont = workbook.CreateFont();
            if (!string.IsNullOrWhiteSpace(fontName)) dataFont.FontName = fontName;//设置字体
            dataFont.FontHeightInPoints = fontSize; // 设置字号
            dataFont.IsBold = isBold;//设置加粗
            dataFont.Color = fontColor;//设置字体颜色  

            // The fill colour only shows because the pattern below is set to a solid foreground;
            // every style gets text wrapping and the same border on all four sides.
            var dataStyle = workbook.CreateCellStyle();//单元格式
            dataStyle.SetFont(dataFont);//设置字体
            dataStyle.FillForegroundColor = bgColor;//设置背景色
            dataStyle.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;//设置背景用到的模式：单色前景
            dataStyle.WrapText = true; // 设置为true表示该单元格自动换行
            dataStyle.BorderLeft = border;//设置左边框
            dataStyle.BorderRight = border;//设置右边框
            dataStyle.BorderTop = border;//设置顶边框
            dataStyle.BorderBottom = border;//设置底边框


            dataStyle.Alignment = alignment;
            dataStyle.VerticalAlignment = verticalAlignment;
            return dataStyle;
        }

        /// <summary>
        /// 合并单元格(这个方法须知：sheet要创建后，单元格也要创建后再调用该方法)
        /// </summary>
        /// <param name="sheet">工作表对象</param>
        /// <param name="startRowIndex">起始行索引（从0开始）</param>
        /// <param name="startColIndex">起始列索引（从0开始）</param>
        /// <param name="rowCount">合并的行数</param>
        /// <param name="colCount">合并的列数</param>
        public static NPOI.SS.UserModel.ICell MergeCells(NPOI.SS.UserModel.ISheet sheet, int startRowIndex, int startColIndex, int rowCount = 1, int colCount = 1)
        {
            // Validates the arguments, registers a merged region when it spans more than one cell,
            // and returns the top-left cell, creating its row and cell if needed.
            if (sheet == null)
            {
                throw new ArgumentNullException(nameof(sheet));
            }

            if (startRowIndex < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(startRowIndex));
            }

            if (startColIndex < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(startColIndex));
            }

            if (rowCount < 1)
            {
                throw new ArgumentOutOfRangeException(nameof(rowCount), "行数必须至少为1");
            }

            if (colCount < 1)
            {
                throw new ArgumentOutOfRangeException(nameof(colCount), "列数必须至少为1");
            }

            // 如果需要合并单元格，创建CellRangeAddress并添加到sheet中
            if (rowCount > 1 || colCount > 1)
            {
                // End indexes are inclusive: start row 2, start column 1, rowCount 3 and colCount
                // 2 merge rows 2 to 4 and columns 1 to 2.
                int endRowIndex = startRowIndex + rowCount - 1;
                int endColIndex = startColIndex + colCount - 1;
                var cellRangeAddress = new NPOI.SS.Util.CellRangeAddress(startRowIndex, endRowIndex, startColIndex, endColIndex);
                sheet.AddMergedRegion(cellRangeAddress);
            }
            // 获取或创建起始行
            var row = sheet.GetRow(startRowIndex) ?? sheet.CreateRow(startRowIndex);
            // 获取或创建起始单元格
            return row.GetCell(startColIndex) ?? row.CreateCell(startColIndex);
        }

        /// <summary>
        /// 设置图片
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="rowIndex"></param>
        /// <param name="maxRowindex"></param>
        /// <param name="colIndex"></param>
        /// <param name="maxColIndex"></param>
        /// <param name="imgUrl"></param>
        public static void SetImage(NPOI.SS.UserModel.ICell cell, int rowIndex, int maxRowindex, int colIndex, int maxColIndex, string imgUrl)
        {
            // Embeds a picture into the cell's sheet, anchored from (colIndex, rowIndex) to
            // (maxColIndex, maxRowindex). Any failure in loading or inserting is caught and only
            // logged, so the export continues without that picture.
            if (!string.IsNullOrWhiteSpace(imgUrl))
            {
                try
                {
                    byte[] imageBytes = null;
                    if (imgUrl.StartsWith("/") && !imgUrl.StartsWith("//"))
                    {
                        var imgLocationUrl = FileHelper.WwwrootMapPath(imgUrl);
                        if (FileHelper.IsExist(imgLocationUrl))
                        {
                            imageBytes = File.ReadAllBytes(imgLocationUrl);
                        }
                    }
                    else if (imgUrl.StartsWith("//") || imgUrl.StartsWith("http://") || imgUrl.StartsWith("https://"))
                    {
                        //网络图片处理
                        using (WebClient webClient = new WebClient())
                        {
                            // A protocol-relative address such as "//host/a.png" is fetched over
                            // plain http by adding "http:".
                            imageBytes = webClient.DownloadData(imgUrl.StartsWith("//") ? "http:" + imgUrl : imgUrl);
                        }
                    }
                    if (imageBytes != null)
                    {
                        // The anchor coordinates are zero-based cell corners, so the picture is
                        // stretched over the rectangle between them.
                        var drawingPatriarch = cell.Sheet.CreateDrawingPatriarch();
                        //anchor主要用于设置图片的属性
                        var anchor = cell.Sheet.Workbook.GetCreationHelper().CreateClientAnchor();
                        //图片插入坐标
                        anchor.Col1 = colIndex; //1对应B列
                        anchor.Row1 = rowIndex; //0对应第1行
                        anchor.Col2 = maxColIndex; //2对应C列
                        anchor.Row2 = maxRowindex; //1对应第2行

                        //把图片插入到相应的位置（webp暂时无法读取）
                        NPOI.SS.UserModel.PictureType pictureType = NPOI.SS.UserModel.PictureType.Unknown;
                        // The bytes are decoded with System.Drawing to detect the format and read
                        // the pixel size; a format it cannot decode throws and falls to the catch.
                        using (MemoryStream ms = new MemoryStream(imageBytes))
                        {
                            using (var image = new Bitmap(ms))
                            {
                                if (image.RawFormat.Equals(ImageFormat.Png))
                                {
                                    pictureType = NPOI.SS.UserModel.PictureType.PNG;
                                }
                                else if (image.RawFormat.Equals(ImageFormat.Jpeg))
                                {
                                    pictureType = NPOI.SS.UserModel.PictureType.JPEG;
                                }
                                else if (image.RawFormat.Equals(ImageFormat.Gif))
                                {
                                    pictureType = NPOI.SS.UserModel.PictureType.GIF;
                                }
                                else if (image.RawFormat.Equals(ImageFormat.Tiff))
                                {
                                    pictureType = NPOI.SS.UserModel.PictureType.TIFF;
                                }
                                else if (image.RawFormat.Equals(ImageFormat.Emf))
                                {
                                    pictureType = NPOI.SS.UserModel.PictureType.EMF;
                                }
                                else if (image.RawFormat.Equals(ImageFormat.Wmf))
                                {
                                    pictureType = NPOI.SS.UserModel.PictureType.WMF;
                                }
                                else
                                {
                                    pictureType = NPOI.SS.UserModel.PictureType.Unknown;
                                }

                                // 计算列宽和行高（基于图片宽度和高度）
                                // 列宽单位为1/256字符宽度，估算：1字符 ≈ 8.43图片宽度像素（可能误差较大，建议保留扩展空间）
                                int colWidthInChars = Math.Min((int)(image.Width * 256 / 8.43), 255 * 256);
                                // Width only grows: it keeps the larger of the current width and
                                // the estimate. A 100-pixel-wide image gives 25600 / 8.43 ≈ 3036;
                                // the cap of 255 × 256 applies from about 2150 pixels, the most
                                // NPOI accepts.
                                cell.Sheet.SetColumnWidth(colIndex, Math.Max(cell.Sheet.GetColumnWidth(colIndex), colWidthInChars));

                                // 行高单位为1/20点，根据图片高度计算
                                int rowHeightInPoints = image.Height * 20;
                                // Height also only grows. A 40-pixel-high image gives 800
                                // twentieths of a point; from 1639 pixels the value exceeds
                                // short.MaxValue and is capped at 32767.
                                cell.Row.Height = (short)Math.Min(Math.Max(cell.Row.Height, rowHeightInPoints), short.MaxValue);
                            }
                        }
                        // The bytes are added to the workbook and the picture is placed with the
                        // anchor computed above.
                        int pictureIndex = cell.Sheet.Workbook.AddPicture(imageBytes, pictureType);
                        drawingPatriarch.CreatePicture(anchor, pictureIndex);
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged with only the exception message, not the image address.
                    LogHelper.DeBug("导出Excel时获取图片失败:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 自适应设置表格宽度（单位字符）
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="colIndex"></param>
        public static void DoMinWidth(NPOI.SS.UserModel.ICell cell, int colIndex)
        {
            // Sets a fixed width, in NPOI's 1/256-character units, regardless of the cell's
            // content; the cell only provides the sheet.
            var tempWidth = 6073;
            cell.Sheet.SetColumnWidth(colIndex, tempWidth);
        }

        #endregion

        /// <summary>
        /// 获取某一个单元格属于哪个区域
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="rowIndex"></param>
        /// <param name="colIndex"></param>
        /// <returns></returns>
        public static NPOI.SS.Util.CellRangeAddress GetCellMergedRegion(NPOI.SS.UserModel.ISheet sheet, int rowIndex, int colIndex)
        {
            // Scans every merged region and returns the first one whose inclusive bounds contain
            // the cell; with region rows 2 to 4 and columns 1 to 2, cell (3, 2) matches and (5, 2)
            // does not.
            foreach (NPOI.SS.Util.CellRangeAddress region in sheet.MergedRegions)
            {
                if (rowIndex >= region.FirstRow && rowIndex <= region.LastRow && colIndex >= region.FirstColumn && colIndex <= region.LastColumn)
                {
                    return region;
                }
            }
            return null;
        }
        #endregion

        #region 取值相关
        /// <summary>
        /// 获取当前行的值
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public static Dictionary<int, string> GetCurrentRowValues(NPOI.SS.UserModel.IRow row)
        {
            // Maps each physically present cell's column index to its text; gaps in the row
            // produce no key, and a null row gives an empty dictionary.
            Dictionary<int, string> result = new Dictionary<int, string>();
            if (row != null)
            {
                foreach (NPOI.SS.UserModel.ICell cell in row.Cells)
                {
                    // Each cell is converted through GetCellStringValue, which rewrites its type
                    // to String in the workbook.
                    result.Add(cell.ColumnIndex, ExcelHelper.GetCellStringValue(cell));
                }
            }
            return result;
        }
        /// <summary>
        /// 根据所有标题组合截取数据
        /// </summary>
        /// <param name="str">数据的标题可能值</param>
        /// <param name="isHasTitle">是否有标题</param>
        /// <param name="lanraviaIndex">从0开始。为没有标题栏默认的截取的第几个数据</param>
        /// <param name="currentColumns">实际的Excel标题栏名称,key为索引，value为索引对应的数据</param>
        /// <returns></returns>
        public static KeyValuePair<int, string> GetColumnsName(string[] str, bool isHasTitle, int lanraviaIndex, Dictionary<int, string> currentColumns)
        {

            //如果没有标题栏
            if (!isHasTitle)
            {
                // Without a header, the column is chosen by a fixed zero-based position; with one,
                // by matching candidate titles.
                return GetColumnsName(lanraviaIndex, currentColumns);
            }
            else
            {
                return GetColumnsName(str, currentColumns);
            }
        }
        /// <summary>
        /// 根据具体的索引获取值
        /// </summary>
        /// <param name="lanraviaIndex">从0开始索引值</param>
        /// <param name="currentColumns">实际的Excel标题栏名称,key为索引，value为索引对应的数据</param>
        /// <returns></returns>
        public static KeyValuePair<int, string> GetColumnsName(int lanraviaIndex, Dictionary<int, string> currentColumns)
        {
            // Returns the pair for that position; a null dictionary or a missing key gives (-1,
            // "null").
            if (currentColumns != null)
            {
                if (currentColumns.ContainsKey(lanraviaIndex))
                {
                    return new KeyValuePair<int, string>(lanraviaIndex, currentColumns[lanraviaIndex]);
                }
            }
            // The "not found" result is the literal text "null", not a null reference, so callers
            // compare the key with -1.
            return new KeyValuePair<int, string>(-1, "null");
        }
        /// <summary>
        /// 根据所有标题组合截取数据
        /// </summary>
        /// <param name="str">数据的标题可能值</param>
        /// <param name="currentColumns">实际的Excel标题栏名称,key为索引，value为索引对应的数据</param>
        /// <returns></returns>
        public static KeyValuePair<int, string> GetColumnsName(string[] str, Dictionary<int, string> currentColumns)
        {
            if (currentColumns != null)
            {
                foreach (string item in str)
                {
                    // Candidates are tried in order and the first one that matches any header,
                    // ignoring case and surrounding spaces, wins; FirstOrDefault yields (0, null)
                    // when nothing matches.
                    var tmpstr = currentColumns.FirstOrDefault(x=>x.Value.ToLower().Trim() == item.ToLower().Trim());
                    // The blank-value check rejects that default pair, so an unmatched candidate
                    // is not mistaken for column 0.
                    if(!string.IsNullOrWhiteSpace(tmpstr.Value) && tmpstr.Key > -1)
                    {
                        return tmpstr;
                    }
                }
            }
            return new KeyValuePair<int, string>(-1, "null");
        }

        /// <summary>
        /// 根据所有标题组合截取数据
        /// </summary>
        /// <param name="str">数据的标题可能值</param>
        /// <param name="isHasTitle">是否有标题</param>
        /// <param name="lanraviaNum">如果没有标题栏。那么获取数第几列的数据</param>
        /// <param name="dts">实际的Excel的内容</param>
        /// <returns></returns>
        public static string GetColumnsName(string[] str, bool isHasTitle, int lanraviaNum, DataTable dts)
        {
            // Returns the DataTable column name to read for a field, or the text "null" when none
            // fits.
            var colname = "null";
            //如果有标题栏
            if (isHasTitle)
            {
                //循环获取数据列。的循环
                foreach (string item in str)
                {
                    // The loops never stop early, so the last match wins: with candidates "Name"
                    // and "Title" both present, the "Title" column is returned, using the table's
                    // own spelling.
                    for (int i = 0; i < dts.Columns.Count; i++)
                    {
                        if (item.ToLower().Trim() == dts.Columns[i].ColumnName.ToLower().Trim())
                        {
                            colname = dts.Columns[i].ColumnName;
                        }
                    }
                }
            }
            else
            {
                // lanraviaNum is 1-based here, so 3 selects Columns[2]. A value of 0 or one larger
                // than the column count returns "null".
                if (lanraviaNum > 0 && dts.Columns.Count >= lanraviaNum)
                {
                    colname = dts.Columns[lanraviaNum - 1].ColumnName;
                }

            }


            return colname;
        }
        #endregion

        /// <summary>
        /// 获取值
        /// </summary>
        /// <param name="li"></param>
        /// <param name="workbook"></param>
        /// <returns></returns>
        static string GetValue(NPOI.SS.UserModel.ICell li, NPOI.SS.UserModel.IWorkbook workbook)
        {
            // Turns a cell into text: formulas are evaluated, numeric cells with one of the listed
            // built-in date formats are printed as dates or times, and everything else is
            // converted to a trimmed string.
            var value = string.Empty;
            if (li.CellType == NPOI.SS.UserModel.CellType.Formula)
            {
                // The evaluator works on the workbook passed in, so formulas that refer to other
                // cells or sheets of that workbook resolve.
                NPOI.SS.UserModel.IFormulaEvaluator eva = workbook.GetCreationHelper().CreateFormulaEvaluator();
                NPOI.SS.UserModel.CellValue H_1 = eva.Evaluate(li);
                // A numeric result is printed with the current culture's default formatting, so 3
                // becomes "3" and 0.5 becomes "0.5"; any other result uses StringValue.
                if (H_1.CellType == NPOI.SS.UserModel.CellType.Numeric)
                {
                    value = H_1.NumberValue.ToString();
                }
                else
                {
                    value = H_1.StringValue;
                }
            }
            else if (li.CellType == NPOI.SS.UserModel.CellType.Numeric)
            {
                // The choice depends only on the style's built-in format index; a date cell with a
                // custom format index falls through to the string conversion below.
                var dataFormat = li.CellStyle.DataFormat;
                if (dataFormat == 14)//日期
                {
                    value = li.DateCellValue?.ToString("yyyy-MM-dd") ?? "";
                }
                else if (dataFormat == 17)//年月
                {
                    value = li.DateCellValue?.ToString("yyyy-MM") ?? "";
                }
                else if (dataFormat == 20)//时分
                {
                    value = li.DateCellValue?.ToString("HH:mm") ?? "";
                }
                else if (dataFormat == 21)//时分秒
                {
                    value = li.DateCellValue?.ToString("HH:mm:ss") ?? "";
                }
                else if (dataFormat == 22)//标准
                {
                    value = li.DateCellValue?.ToString("yyyy-MM-dd HH:mm:ss") ?? "";
                }
                else if (dataFormat == 31)//年月日格
                {
                    value = li.DateCellValue?.ToString("yyyy-MM-dd") ?? "";
                }
                else if (dataFormat == 32)//时分秒格
                {
                    value = li.DateCellValue?.ToString("HH:mm") ?? "";
                }
                else if (dataFormat == 57)//年月格
                {
                    value = li.DateCellValue?.ToString("yyyy-MM") ?? "";
                }
                else if (dataFormat == 58)//月日格
                {
                    value = li.DateCellValue?.ToString("MM-dd") ?? "";
                }
                else
                {
                    // Plain numbers are converted through the String cell type, which rewrites the
                    // cell in the workbook and yields its text.
                    li.SetCellType(NPOI.SS.UserModel.CellType.String);
                    value = (li.StringCellValue ?? "").Trim();
                }
            }
            else
            {
                // Text, boolean, blank and other cell types go through the same forced String
                // conversion and are trimmed.
                li.SetCellType(NPOI.SS.UserModel.CellType.String);
                value = (li.StringCellValue ?? "").Trim();
            }
            return value;
        }

        /// <summary>
        /// 导出Excel文件
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="fileName"></param>
        /// <param name="ishastitle"></param>
        public static void ExcelXLSOut(DataTable dt, string fileName, bool ishastitle)
        {
            // Builds an .xls workbook and streams it as an attachment on the current response,
            // then ends the request.
            using (MemoryStream ms = ExcelOutXLS(dt, fileName, ishastitle))
            {
                var myByteData = ms.ToArray();
                HttpContext.Current.Response.Buffer = true;
                HttpContext.Current.Response.Clear();
                HttpContext.Current.Response.Charset = Encoding.Default.BodyName;
                HttpContext.Current.Response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(GetExcelFileName(ExcelType.xls, fileName)));
                HttpContext.Current.Response.ContentEncoding = Encoding.Default;
                // Binary content is written as is; the charset settings above do not change the
                // workbook bytes.
                HttpContext.Current.Response.BinaryWrite(myByteData);
                HttpContext.Current.Response.End();
            }
        }

        /// <summary>
        /// 导出Excel文件
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="fileName"></param>
        /// <param name="ishastitle"></param>
        public static void ExcelXLSOut(DataTable dt, List<string> imgCols, string fileName, bool ishastitle)
        {
            // Same as the overload above, but cells in the listed columns are rendered as pictures
            // loaded from their text.
            using (MemoryStream ms = ExcelOutXLS(dt, imgCols, fileName, ishastitle))
            {
                var myByteData = ms.ToArray();
                HttpContext.Current.Response.Buffer = true;
                HttpContext.Current.Response.Clear();
                HttpContext.Current.Response.Charset = Encoding.Default.BodyName;
                HttpContext.Current.Response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(GetExcelFileName(ExcelType.xls, fileName)));
                HttpContext.Current.Response.ContentEncoding = Encoding.Default;
                HttpContext.Current.Response.BinaryWrite(myByteData);
                HttpContext.Current.Response.End();
            }
        }
        /// <summary>
        /// 导出Excel文件
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="fileName"></param>
        /// <param name="ishastitle"></param>
        public static ActionResult ExcelXLSOutAction(DataTable dt, string fileName, bool ishastitle)
        {
            // The bytes are copied out with ToArray before the using block disposes the stream, so
            // the FileContentResult keeps its own array.
            using (MemoryStream ms = ExcelOutXLS(dt, fileName, ishastitle))
            {
                return dieFile(ms.ToArray(), GetExcelFileName(ExcelType.xls, fileName));
            }
        }
        /// <summary>
        /// 导出Excel文件
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="fileName"></param>
        /// <param name="ishastitle"></param>
        public static ActionResult ExcelXLSOutAction(DataTable dt, List<string> imgCols, string fileName, bool ishastitle)
        {
            using (MemoryStream ms = ExcelOutXLS(dt, imgCols, fileName, ishastitle))
            {
                return dieFile(ms.ToArray(), GetExcelFileName(ExcelType.xls, fileName));
            }
        }
        /// <summary>
        /// 导出Excel文件
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="fileName"></param>
        /// <param name="ishastitle"></param>
        public static MemoryStream ExcelOutXLS(DataTable dt, string fileName, bool ishastitle)
        {
            // A null picture-column list makes every column plain text.
            return ExcelOutXLS(dt, null, fileName, ishastitle);
        }
        /// <summary>
        /// 导出Excel文件
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="fileName"></param>
        /// <param name="ishastitle"></param>
        public static MemoryStream ExcelOutXLS(DataTable dt, List<string> imgCols, string fileName, bool ishastitle)
        {
            // Writes an optional header row and one row per DataRow into a new HSSF workbook,
            // turning cells of the listed columns into embedded pictures and all others into
            // string cells, then serializes the workbook into a memory stream.
            imgCols = imgCols ?? new List<string>();
            // HSSF produces the older .xls format, which holds at most 65536 rows per sheet, so a
            // table longer than that makes CreateRow fail.
            NPOI.HSSF.UserModel.HSSFWorkbook workbook = new NPOI.HSSF.UserModel.HSSFWorkbook();
            // The sheet name comes from GetExcelTite, which keeps a ".xls" ending in the name.
            NPOI.SS.UserModel.ISheet sheet = workbook.CreateSheet(GetExcelTite(ExcelType.xls, fileName));
            if (dt != null && ishastitle)
            {
                NPOI.SS.UserModel.IRow dataRow = sheet.CreateRow(0);
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    dataRow.CreateCell(i, NPOI.SS.UserModel.CellType.String).SetCellValue(dt.Columns[i].ColumnName);
                }
            }
            if (dt != null)
            {
                // Data rows start at sheet row 1 when a header was written and at row 0 otherwise.
                var rowindex = 0;
                if (ishastitle)
                {
                    rowindex = 1;
                }
                //将数据逐步写入sheet中
                foreach (DataRow row in dt.Rows)
                {
                    NPOI.SS.UserModel.IRow dataRow = sheet.CreateRow(rowindex);
                    var colindex = 0;
                    //一行数据循环
                    foreach (DataColumn column in dt.Columns)
                    {
                        // Picture columns are matched by exact column name; such cells get no text
                        // cell, only the picture.
                        if (imgCols.Contains(column.ColumnName))
                        {
                            var imgUrl = row[column.ColumnName]?.ToString() ?? "";
                            if (!string.IsNullOrWhiteSpace(imgUrl))
                            {
                                try
                                {
                                    byte[] imageBytes = null;
                                    // The same source rules as SetImage: a site path read from
                                    // disk when it exists, "//" or http(s) downloaded, anything
                                    // else ignored and logged below.
                                    if (imgUrl.StartsWith("/") && !imgUrl.StartsWith("//"))
                                    {
                                        var imgLocationUrl = FileHelper.WwwrootMapPath(imgUrl);
                                        if (FileHelper.IsExist(imgLocationUrl))
                                        {
                                            imageBytes = File.ReadAllBytes(imgLocationUrl);
                                        }
                                    }
                                    else if (imgUrl.StartsWith("//") || imgUrl.StartsWith("http://") || imgUrl.StartsWith("https://"))
                                    {
                                        //网络图片处理
                                        using (WebClient webClient = new WebClient())
                                        {
                                            imageBytes = webClient.DownloadData(imgUrl.StartsWith("//") ? "http:" + imgUrl : imgUrl);
                                        }
                                    }

                                    if (imageBytes != null)
                                    {
                                        NPOI.SS.UserModel.IDrawing drawingPatriarch = sheet.CreateDrawingPatriarch();
                                        NPOI.SS.UserModel.IClientAnchor anchor = workbook.GetCreationHelper().CreateClientAnchor();
                                        //图片插入坐标
                                        anchor.Col1 = colindex; //1对应B列
                                        // The anchor covers exactly one cell, from (colindex,
                                        // rowindex) to the next column and row, so the picture is
                                        // scaled into that cell.
                                        anchor.Row1 = rowindex; //0对应第1行
                                        anchor.Col2 = colindex + 1; //2对应C列
                                        anchor.Row2 = rowindex + 1; //1对应第2行

                                        //把图片插入到相应的位置
                                        NPOI.SS.UserModel.PictureType pictureType = NPOI.SS.UserModel.PictureType.Unknown;
                                        using (MemoryStream ms = new MemoryStream(imageBytes))
                                        {
                                            using (var image = new Bitmap(ms))
                                            {
                                                if (image.RawFormat.Equals(ImageFormat.Png))
                                                {
                                                    pictureType = NPOI.SS.UserModel.PictureType.PNG;
                                                }
                                                else if (image.RawFormat.Equals(ImageFormat.Jpeg))
                                                {
                                                    pictureType = NPOI.SS.UserModel.PictureType.JPEG;
                                                }
                                                else if (image.RawFormat.Equals(ImageFormat.Gif))
                                                {
                                                    pictureType = NPOI.SS.UserModel.PictureType.GIF;
                                                }
                                                else if (image.RawFormat.Equals(ImageFormat.Tiff))
                                                {
                                                    pictureType = NPOI.SS.UserModel.PictureType.TIFF;
                                                }
                                                else if (image.RawFormat.Equals(ImageFormat.Emf))
                                                {
                                                    pictureType = NPOI.SS.UserModel.PictureType.EMF;
                                                }
                                                else if (image.RawFormat.Equals(ImageFormat.Wmf))
                                                {
                                                    pictureType = NPOI.SS.UserModel.PictureType.WMF;
                                                }
                                                else
                                                {
                                                    pictureType = NPOI.SS.UserModel.PictureType.Unknown;
                                                }

                                                // 计算列宽和行高（基于图片宽度和高度）
                                                // 列宽单位为1/256字符宽度，估算：1字符 ≈ 8.43图片宽度像素（可能误差较大，建议保留扩展空间）
                                                int colWidthInChars = Math.Min((int)(image.Width * 256 / 8.43), 255 * 256);
                                                // The width is overwritten, not grown as in
                                                // SetImage, so the last picture processed in a
                                                // column decides its width; the cap of 255
                                                // characters is the most NPOI accepts.
                                                sheet.SetColumnWidth(colindex, colWidthInChars);

                                                // 行高单位为1/20点，根据图片高度计算
                                                int rowHeightInPoints = image.Height * 20;
                                                // The row height is overwritten by each picture in
                                                // the row, so the last picture column in the row
                                                // decides it, capped at short.MaxValue.
                                                dataRow.Height = (short)Math.Min(rowHeightInPoints, short.MaxValue);
                                            }
                                        }
                                        // The picture is added with the detected type, or Unknown
                                        // when System.Drawing reports another format.
                                        int pictureIndex = workbook.AddPicture(imageBytes, pictureType);
                                        drawingPatriarch.CreatePicture(anchor, pictureIndex);
                                    }
                                    else
                                    {
                                        // Reached when a site path does not exist or the text is
                                        // not a recognized address.
                                        LogHelper.DeBug("导出Excel时获取图片失败!" + imgUrl);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    LogHelper.DeBug("导出Excel时获取图片失败:" + ex.Message);
                                }
                            }
                        }
                        else
                        {

                            // DBNull prints as an empty string, so null values become empty text
                            // cells.
                            dataRow.CreateCell(colindex, NPOI.SS.UserModel.CellType.String).SetCellValue(row[column.ColumnName]?.ToString() ?? "");
                        }
                        colindex++;
                    }
                    rowindex++;
                }
            }

            // The stream is left positioned after the written data; callers here use ToArray, so a
            // caller reading it as a stream would first reset Position to 0.
            MemoryStream result = new MemoryStream();
            workbook.Write(result, false);
            return result;
        }

        /// <summary>
        /// 导出xlsx的Excel
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="fileName"></param>
        /// <param name="ishastitle"></param>
        public static void ExcelXLSXOut(DataTable dt, string fileName, bool ishastitle)
        {
            // Same response-writing flow as ExcelXLSOut but with an .xlsx workbook and file name.
            using (MemoryStream ms = ExcelOutXLSX(dt, fileName, ishastitle))
            {
                var myByteData = ms.ToArray();
                HttpContext.Current.Response.Buffer = true;
                HttpContext.Current.Response.Clear();
                HttpContext.Current.Response.Charset = Encoding.Default.BodyName;
                HttpContext.Current.Response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(GetExcelFileName(ExcelType.xlsx, fileName)));
                HttpContext.Current.Response.ContentEncoding = Encoding.Default;
                HttpContext.Current.Response.BinaryWrite(myByteData);
                HttpContext.Current.Response.End();
            }
        }

        /// <summary>
        /// 导出xlsx的Excel
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="fileName"></param>
        /// <param name="ishastitle"></param>
        public static void ExcelXLSXOut(DataTable dt, List<string> imgCols, string fileName, bool ishastitle)
        {
            // Same as above with picture columns.
            using (MemoryStream ms = ExcelOutXLSX(dt, imgCols, fileName, ishastitle))
            {
                var myByteData = ms.ToArray();
                HttpContext.Current.Response.Buffer = true;
                HttpContext.Current.Response.Clear();
                HttpContext.Current.Response.Charset = Encoding.Default.BodyName;
                HttpContext.Current.Response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(GetExcelFileName(ExcelType.xlsx, fileName)));
                HttpContext.Current.Response.ContentEncoding = Encoding.Default;
                HttpContext.Current.Response.BinaryWrite(myByteData);
                HttpContext.Current.Response.End();
            }
        }
        /// <summary>
        /// 导出xlsx的Excel
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="fileName"></param>
        /// <param name="ishastitle"></param>
        public static ActionResult ExcelXLSXOutAction(DataTable dt, string fileName, bool ishastitle)
        {
            // Returns the .xlsx bytes as a FileContentResult, with the name from GetExcelFileName.
            using (MemoryStream ms = ExcelOutXLSX(dt, fileName, ishastitle))
            {
                return dieFile(ms.ToArray(), GetExcelFileName(ExcelType.xlsx, fileName));
            }
        }
        /// <summary>
        /// 导出xlsx的Excel
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="fileName"></param>
        /// <param name="ishastitle"></param>
        public static ActionResult ExcelXLSXOutAction(DataTable dt, List<string> imgCols, string fileName, bool ishastitle)
        {
            // Picture-column variant of the action above.
            using (MemoryStream ms = ExcelOutXLSX(dt, imgCols, fileName, ishastitle))
            {
                return dieFile(ms.ToArray(), GetExcelFileName(ExcelType.xlsx, fileName));
            }
        }
        /// <summary>
        /// 导出xlsx的Excel
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="fileName"></param>
        /// <param name="ishastitle"></param>
        public static MemoryStream ExcelOutXLSX(DataTable dt, string fileName, bool ishastitle)
        {
            // Without picture columns every cell is written as text.
            return ExcelOutXLSX(dt, null, fileName, ishastitle);
        }
        /// <summary>
        /// 导出xlsx的Excel
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="fileName"></param>
        /// <param name="ishastitle"></param>
        public static MemoryStream ExcelOutXLSX(DataTable dt, List<string> imgCols, string fileName, bool ishastitle)
        {
            // Mirrors ExcelOutXLS step for step, with the same header, row, picture and sizing
            // rules; only the workbook type differs.
            imgCols = imgCols ?? new List<string>();
            // XSSF writes the .xlsx format, which allows far more rows per sheet than .xls.
            NPOI.XSSF.UserModel.XSSFWorkbook workbook = new NPOI.XSSF.UserModel.XSSFWorkbook();
            // A title ending in ".xlsx" loses that extension here before it becomes the sheet
            // name.
            NPOI.SS.UserModel.ISheet sheet = workbook.CreateSheet(GetExcelTite(ExcelType.xlsx, fileName));
            if (dt != null && ishastitle)
            {
                NPOI.SS.UserModel.IRow dataRow = sheet.CreateRow(0);
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    dataRow.CreateCell(i, NPOI.SS.UserModel.CellType.String).SetCellValue(dt.Columns[i].ColumnName);
                }
            }
            if (dt != null)
            {
                var rowindex = 0;
                if (ishastitle)
                {
                    rowindex = 1;
                }
                //将数据逐步写入sheet中
                foreach (DataRow row in dt.Rows)
                {
                    NPOI.SS.UserModel.IRow dataRow = sheet.CreateRow(rowindex);
                    var colindex = 0;
                    //一行数据循环
                    foreach (DataColumn column in dt.Columns)
                    {
                        if (imgCols.Contains(column.ColumnName))
                        {
                            var imgUrl = row[column.ColumnName]?.ToString() ?? "";
                            if (!string.IsNullOrWhiteSpace(imgUrl))
                            {
                                try
                                {
                                    byte[] imageBytes = null;
                                    if (imgUrl.StartsWith("/") && !imgUrl.StartsWith("//"))
                                    {
                                        var imgLocationUrl = FileHelper.WwwrootMapPath(imgUrl);
                                        if (FileHelper.IsExist(imgLocationUrl))
                                        {
                                            imageBytes = File.ReadAllBytes(imgLocationUrl);
                                        }
                                    }
                                    else if (imgUrl.StartsWith("//") || imgUrl.StartsWith("http://") || imgUrl.StartsWith("https://"))
                                    {
                                        //网络图片处理
                                        using (WebClient webClient = new WebClient())
                                        {
                                            imageBytes = webClient.DownloadData(imgUrl.StartsWith("//") ? "http:" + imgUrl : imgUrl);
                                        }
                                    }

                                    if (imageBytes != null)
                                    {
                                        NPOI.SS.UserModel.IDrawing drawingPatriarch = sheet.CreateDrawingPatriarch();
                                        NPOI.SS.UserModel.IClientAnchor anchor = workbook.GetCreationHelper().CreateClientAnchor();
                                        //图片插入坐标
                                        anchor.Col1 = colindex; //1对应B列
                                        anchor.Row1 = rowindex; //0对应第1行
                                        anchor.Col2 = colindex + 1; //2对应C列
                                        anchor.Row2 = rowindex + 1; //1对应第2行

                                        //把图片插入到相应的位置
                                        NPOI.SS.UserModel.PictureType pictureType = NPOI.SS.UserModel.PictureType.Unknown;
                                        using (MemoryStream ms = new MemoryStream(imageBytes))
                                        {
                                            using (var image = new Bitmap(ms))
                                            {
                                                if (image.RawFormat.Equals(ImageFormat.Png))
                                                {
                                                    pictureType = NPOI.SS.UserModel.PictureType.PNG;
                                                }
                                                else if (image.RawFormat.Equals(ImageFormat.Jpeg))
                                                {
                                                    pictureType = NPOI.SS.UserModel.PictureType.JPEG;
                                                }
                                                else if (image.RawFormat.Equals(ImageFormat.Gif))
                                                {
                                                    pictureType = NPOI.SS.UserModel.PictureType.GIF;
                                                }
                                                else if (image.RawFormat.Equals(ImageFormat.Tiff))
                                                {
                                                    pictureType = NPOI.SS.UserModel.PictureType.TIFF;
                                                }
                                                else if (image.RawFormat.Equals(ImageFormat.Emf))
                                                {
                                                    pictureType = NPOI.SS.UserModel.PictureType.EMF;
                                                }
                                                else if (image.RawFormat.Equals(ImageFormat.Wmf))
                                                {
                                                    pictureType = NPOI.SS.UserModel.PictureType.WMF;
                                                }
                                                else
                                                {
                                                    pictureType = NPOI.SS.UserModel.PictureType.Unknown;
                                                }
                                                // 计算列宽和行高（基于图片宽度和高度）
                                                // 列宽单位为1/256字符宽度，估算：1字符 ≈ 8.43图片宽度像素（可能误差较大，建议保留扩展空间）
                                                int colWidthInChars = Math.Min((int)(image.Width * 256 / 8.43), 255 * 256);
                                                // As in ExcelOutXLS, each picture overwrites its
                                                // column's width.
                                                sheet.SetColumnWidth(colindex, colWidthInChars);

                                                // 行高单位为1/20点，根据图片高度计算
                                                int rowHeightInPoints = image.Height * 20;
                                                dataRow.Height = (short)Math.Min(rowHeightInPoints, short.MaxValue);
                                            }
                                        }
                                        int pictureIndex = workbook.AddPicture(imageBytes, pictureType);
                                        drawingPatriarch.CreatePicture(anchor, pictureIndex);
                                    }
                                    else
                                    {
                                        LogHelper.DeBug("导出Excel时获取图片失败!" + imgUrl);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    LogHelper.DeBug("导出Excel时获取图片失败:" + ex.Message);
                                }
                            }
                        }
                        else
                        {

                            dataRow.CreateCell(colindex, NPOI.SS.UserModel.CellType.String).SetCellValue(row[column.ColumnName]?.ToString() ?? "");
                        }
                        colindex++;
                    }
                    rowindex++;
                }
            }

            // Serialized into a fresh memory stream that the caller owns and disposes.
            MemoryStream result = new MemoryStream();
            workbook.Write(result, false);
            return result;
        }
    }
}
