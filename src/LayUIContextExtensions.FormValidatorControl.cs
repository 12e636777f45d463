/*
 * Renders LayUI year and year-month picker inputs. Each control becomes a text input followed by a
 * jQuery-wrapped script that attaches a laydate picker to the input's id. ToLayHtml forwards to
 * ToHtml, which pairs the shared LayUI script list with the markup. The two builders differ in how
 * they treat the value. The year box defaults an empty or "0" value to the current year. The
 * year-month box reformats a non-blank value through DateFmt and leaves an empty value unselected.
 */
#region 使用命名空间

using Lanravia.Enum;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using static Lanravia.UIContextBase;

#endregion 使用命名空间

namespace Lanravia
{
    public static partial class LayUIContextExtensions
    {
        #region 年份框

        /// <summary>
        /// 将一个标准年份框转换为LayUI的HTML代码
        /// </summary>
        /// <param name="c">标准年份框</param>
        /// <returns>Layui静态脚本文件名和Layui的html代码</returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this YearBox c)
        {
            // Extension entry point that forwards to ToHtml.
            return ToHtml(c);
        }

        /// <summary>
        /// 将一个标准年份框转换为LayUI的HTML代码
        /// </summary>
        /// <param name="c">标准年份框</param>
        /// <returns>Layui静态脚本文件名和Layui的html代码</returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(YearBox c)
        {
            // The script list is always the shared LayUI list, even when c is null. In that case
            // the HTML part is an empty string.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_YearBox_RequiredScriptList(), Get_YearBox_ToHtml(c));
        }

        /// <summary>
        /// 将一个标准年份框转换为LayUI的HTML代码
        /// </summary>
        /// <param name="c">标准年份框</param>
        /// <returns>Layui的html代码</returns>
        private static string Get_YearBox_ToHtml(YearBox c)
        {
            if (c != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<input type=\"text\"");

                // Name and ID are inserted without encoding. The script reuses ID as a CSS
                // selector, so it must be a valid id.
                sb.AppendFormat(" name=\"{0}\" id=\"{1}\"", c.Name, c.ID);
                if (c.Readonly)
                {
                    sb.Append(" readonly=\"readonly\"");
                }
                if (c.Disable)
                {
                    sb.Append(" disabled=\"disabled\"");
                }
                // A custom class is appended after layui-input rather than replacing it.
                if (!string.IsNullOrEmpty(c.Class))
                {
                    sb.AppendFormat(" class=\"layui-input {0}\"", c.Class);
                }
                else
                {
                    sb.Append(" class=\"layui-input\"");
                }
                // maxlength is written only for positive values. Zero or a negative value omits
                // the attribute.
                if (c.MaxLength > 0)
                {
                    sb.AppendFormat(" maxlength=\"{0}\"", c.MaxLength);
                }
                // Param is appended verbatim straight after the previous attribute, so it must
                // start with a space to stay a separate attribute.
                if (!string.IsNullOrEmpty(c.Param))
                {
                    sb.Append(c.Param);
                }
                sb.Append(" autocomplete=\"off\"");
                // Title is written as the placeholder without encoding.
                sb.AppendFormat(" placeholder=\"{0}\"", c.Title);
                // Value is passed through EncodingHelper.ControlEncode before it goes into the
                // attribute.
                sb.AppendFormat(" value=\"{0}\"", EncodingHelper.ControlEncode(c.Value));
                sb.Append(" />");
                // The picker script comes right after the input, wrapped by
                // ScriptHelper.GetJqueryScript.
                sb.Append(ScriptHelper.GetJqueryScript(Get_YearBox_JavaScript(c)));
                return sb.ToString();
                
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 获得一个年份选择框的JavaScript脚本
        /// </summary>
        /// <param name="c">年份选择框</param>
        /// <returns>JavaScript脚本</returns>
        private static string Get_YearBox_JavaScript(YearBox c)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("layui.use('laydate', function(){" + Environment.NewLine);
            sb.Append("var laydate = layui.laydate;" + Environment.NewLine);
            sb.Append("laydate.render({" + Environment.NewLine);
            // eventElem points at "#wrap-placeholder-" + ID, and elem points at the input itself.
            sb.Append("eventElem: \"#wrap-placeholder-" + c.ID + "\"" + Environment.NewLine);
            sb.Append(",elem: \"#" + c.ID + "\"" + Environment.NewLine);
            sb.Append(",type: 'year'" + Environment.NewLine);
            sb.Append(",range: false " + Environment.NewLine);
            sb.Append(",trigger: 'click' " + Environment.NewLine);
            sb.Append(",show: false  " + Environment.NewLine);
            sb.Append(",showBottom: true " + Environment.NewLine);
            // The clear button is offered only when the box is editable. Readonly gives ['now',
            // 'confirm'], and otherwise the list is ['clear', 'now', 'confirm'].
            sb.AppendFormat(",btns: [{0}'now', 'confirm'] " + Environment.NewLine, c.Readonly ? "" : "'clear', ");
            sb.AppendFormat(",format: 'yyyy'" + Environment.NewLine);
            // An empty, whitespace or "0" value preselects the current year from TimeHelper.Now.
            // Any other value is JavaScript-string-encoded and used as is.
            if (string.IsNullOrWhiteSpace(c.Value) || c.Value == "0")
            {
                sb.Append(",value:\"" + TimeHelper.Now.Year.ToString() + "\"" + Environment.NewLine);
            }
            else
            {
                sb.Append(",value: \"" + HttpUtility.JavaScriptStringEncode(c.Value) + "\"" + Environment.NewLine);
            }
            // Min and Max are treated as years and expanded to January 1st. For example, Min N
            // gives min 'N-01-01'.
            sb.AppendFormat(",min: '{0}-01-01'" + Environment.NewLine, c.Min);
            sb.AppendFormat(",max: '{0}-01-01'" + Environment.NewLine, c.Max);
            // The ready and done callbacks are emitted with empty bodies.
            sb.Append(",ready: function(date){" + Environment.NewLine);
            sb.Append(" }" + Environment.NewLine);
            sb.Append(" ,done: function(value, date, endDate){" + Environment.NewLine);
            sb.Append("        }" + Environment.NewLine);
            sb.Append("      });" + Environment.NewLine);
            sb.Append(" });");
            return sb.ToString();
        }

        /// <summary>
        /// 获得年份选择框的LayUI必备静态脚本文件列表
        /// </summary>
        /// <returns>Layui必备静态脚本文件列表</returns>
        private static MyDictionary<string, ScriptType> Get_YearBox_RequiredScriptList()
        {
            // Year boxes need nothing beyond the base LayUI scripts.
            return Get_LayUI_RequiredScriptList();
        }

        #endregion 年份框

        #region 年月框

        /// <summary>
        /// 将一个标准年月框转换为LayUI的HTML代码
        /// </summary>
        /// <param name="c">标准年月框</param>
        /// <returns>Layui静态脚本文件名和Layui的html代码</returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this YearMonthBox c)
        {
            // Extension entry point that forwards to ToHtml.
            return ToHtml(c);
        }

        /// <summary>
        /// 将一个标准年月框转换为LayUI的HTML代码
        /// </summary>
        /// <param name="c">标准年月框</param>
        /// <returns>Layui静态脚本文件名和Layui的html代码</returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(YearMonthBox c)
        {
            // Pairs the shared LayUI script list with the markup. A null c gives an empty HTML
            // string.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_YearMonthBox_RequiredScriptList(), Get_YearMonthBox_ToHtml(c));
        }

        /// <summary>
        /// 将一个标准年月框转换为LayUI的HTML代码
        /// </summary>
        /// <param name="c">标准年月框</param>
        /// <returns>Layui的html代码</returns>
        private static string Get_YearMonthBox_ToHtml(YearMonthBox c)
        {
            if (c != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<input type=\"text\"");

                sb.AppendFormat(" name=\"{0}\" id=\"{1}\"", c.Name, c.ID);
                if (c.Readonly)
                {
                    sb.Append(" readonly=\"readonly\"");
                }
                if (c.Disable)
                {
                    sb.Append(" disabled=\"disabled\"");
                }
                if (!string.IsNullOrEmpty(c.Class))
                {
                    sb.AppendFormat(" class=\"layui-input {0}\"", c.Class);
                }
                else
                {
                    sb.Append(" class=\"layui-input\"");
                }
                if (c.MaxLength > 0)
                {
                    sb.AppendFormat(" maxlength=\"{0}\"", c.MaxLength);
                }
                if (!string.IsNullOrEmpty(c.Param))
                {
                    sb.Append(c.Param);
                }
                sb.Append(" autocomplete=\"off\"");
                sb.AppendFormat(" placeholder=\"{0}\"", c.Title);
                // A blank value is written as is. Any other value is parsed by
                // SetHelper.GetDateTime, which is given TimeHelper.Now, and rewritten in DateFmt,
                // so the input shows the same format the picker uses.
                if (string.IsNullOrWhiteSpace(c.Value))
                {
                    sb.AppendFormat(" value=\"{0}\"", EncodingHelper.ControlEncode(c.Value));
                }
                else
                {
                    // For example, a stored full date with DateFmt "yyyy-MM" shows only its year
                    // and month.
                    sb.AppendFormat(" value=\"{0}\"", EncodingHelper.ControlEncode(SetHelper.GetDateTime(c.Value, TimeHelper.Now).ToString(c.DateFmt)));
                }
                sb.Append(" />");
                sb.Append(ScriptHelper.GetJqueryScript(Get_YearMonthBox_JavaScript(c)));
                return sb.ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 获得一个年月选择框的JavaScript脚本
        /// </summary>
        /// <param name="c">年月选择框</param>
        /// <returns>JavaScript脚本</returns>
        private static string Get_YearMonthBox_JavaScript(YearMonthBox c)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("layui.use('laydate', function(){" + Environment.NewLine);
            sb.Append("var laydate = layui.laydate;" + Environment.NewLine);
            sb.Append("laydate.render({" + Environment.NewLine);
            sb.Append("eventElem: \"#wrap-placeholder-" + c.ID + "\"" + Environment.NewLine);
            sb.Append(",elem: \"#" + c.ID + "\"" + Environment.NewLine);
            sb.Append(",type: 'month'" + Environment.NewLine);
            sb.Append(",range: false " + Environment.NewLine);
            sb.Append(",trigger: 'click' " + Environment.NewLine);
            sb.Append(",show: false  " + Environment.NewLine);
            sb.Append(",showBottom: true " + Environment.NewLine);
            sb.AppendFormat(",btns: [{0}'now', 'confirm'] " + Environment.NewLine, c.Readonly ? "" : "'clear', ");
            // The picker format is DateFmt, the same pattern used for the input value at render
            // time, so the two strings agree.
            sb.AppendFormat(",format: '{0}'" + Environment.NewLine, c.DateFmt);
            // A blank value renders value:null, so no month is preselected. The year box instead
            // defaults to the current year.
            if (string.IsNullOrWhiteSpace(c.Value))
            {
                sb.Append(",value:null" + Environment.NewLine);
            }
            else
            {
                sb.Append(",value: \"" + SetHelper.GetDateTime(c.Value, TimeHelper.Now).ToString(c.DateFmt) + "\"" + Environment.NewLine);
            }
            // Min and Max here are full date values, formatted as yyyy-MM-dd, rather than the bare
            // years that YearBox uses.
            sb.AppendFormat(",min: '{0}'" + Environment.NewLine, c.Min.ToString("yyyy-MM-dd"));
            sb.AppendFormat(",max: '{0}'" + Environment.NewLine, c.Max.ToString("yyyy-MM-dd"));
            sb.Append(",ready: function(date){" + Environment.NewLine);
            sb.Append(" }" + Environment.NewLine);
            sb.Append(" ,done: function(value, date, endDate){" + Environment.NewLine);
            sb.Append("        }" + Environment.NewLine);
            sb.Append("      });" + Environment.NewLine);
            sb.Append(" });");
            return sb.ToString();
        }

        /// <summary>
        /// 获得年月选择框的LayUI必备静态脚本文件列表
        /// </summary>
        /// <returns>Layui必备静态脚本文件列表</returns>
        private static MyDictionary<string, ScriptType> Get_YearMonthBox_RequiredScriptList()
        {
            return Get_LayUI_RequiredScriptList();
        }

        #endregion 年月框
    }
}
