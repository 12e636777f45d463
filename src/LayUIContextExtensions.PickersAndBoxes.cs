/*
 * Turns form-control descriptions (chosen select, color picker, date and date-time boxes,
 * drop-down list, float and int boxes, icon picker, rich editor) into HTML strings with inline
 * initialization script. Each control type has the same chain: the ToLayHtml extension forwards to
 * the static ToHtml, which pairs the control's required-script dictionary (the key) with the
 * markup built by its private Get_X_ToHtml (the value). The markup builders read the control's
 * Name, ID, Class, Title, Value, Readonly, Disable and related settings. Most controls hang a
 * script on jQuery's document-ready, so the target elements exist before the widget is rendered. A
 * null control yields an empty markup string, but ToHtml still returns its script list.
 */
using Lanravia.Enum;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;

namespace Lanravia
{
    public static partial class LayUIContextExtensions
    {
        /// <summary>
        /// ChosenSelectDisable对象转换为MVC的html字符串
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.ChosenSelectDisable c)
        {
            // Extension form of ToHtml, so a view can write c.ToLayHtml() and get exactly the same
            // pair as calling the static method.
            return ToHtml(c);
        }

        /// <summary>
        /// ChosenSelectDisable对象转换为MVC的html字符串
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.ChosenSelectDisable c)
        {
            // The script list is built without looking at c, so a null control still returns the
            // requirements with an empty markup value.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(
                    key: Get_ChosenSelectDisable_RequiredScriptList()
                    , value: Get_ChosenSelectDisable_ToHtml(c)
                    );
        }

        /// <summary>
        /// 取得ChosenSelectDisable的html
        /// </summary>
        private static string Get_ChosenSelectDisable_ToHtml(UIContextBase.ChosenSelectDisable c)
        {
            // A null control produces "" instead of throwing, which lets ToHtml hand back a usable
            // pair either way.
            if (c != null)
            {
                StringBuilder sb = new StringBuilder();
                // The layout is an outer div (Name and ID suffixed with Box), a hidden native
                // select carrying Name and ID, and an empty div with ID suffix _Select as the
                // mount point for xmSelect. For ID "city" the elements are "cityBox", "city" and
                // "city_Select".
                sb.Append("<div");
                sb.AppendFormat(@" name=""{0}Box"" id=""{1}Box""", c.Name, c.ID);
                if (!string.IsNullOrWhiteSpace(c.Class))
                {
                    // The format already has a space before {0} and the argument adds another, so
                    // the attribute reads "layui-form-select  extra"; class lists split on
                    // whitespace, so both names still apply.
                    sb.AppendFormat(@" class=""layui-form-select {0}""", " " + c.Class);
                }
                else
                {
                    sb.Append(@" class=""layui-form-select""");
                }
                sb.Append(">");
                // The native select stays in the form and is what gets posted; the visible widget
                // is xmSelect, which copies each pick back into this hidden select through the on
                // callback below.
                sb.Append(@"<div style=""display:none;"">");
                sb.AppendFormat(@"<select name=""{0}"" id=""{1}""", c.Name, c.ID);
                sb.Append(@" autocomplete=""off""");
                if (c.Readonly)
                {
                    sb.Append(@" readonly=""readonly""");
                }
                if (c.Disable)
                {
                    sb.Append(@" disabled=""disabled""");
                }
                // lay-ignore keeps layui's form module from restyling this select, since xmSelect
                // supplies the visible control.
                sb.Append(@" lay-ignore");
                // One placeholder string feeds the placeholder attribute, the empty first option
                // and xmSelect's tips, so all three show the same prompt; null or whitespace Title
                // falls back to the built-in English text.
                string placeholder = "";
                if (string.IsNullOrWhiteSpace(c.Title))
                {
                    placeholder = "Please Select One Option";
                }
                else
                {
                    placeholder = c.Title;
                }
                sb.AppendFormat(@" placeholder=""{0}""", placeholder);
                sb.Append(">");
                // This empty option is marked selected first. In a single select the last option
                // carrying selected wins, so a later item that matches Value overrides it.
                sb.Append(@"<option value="""" selected=""selected"">" + placeholder + "</option>");
                // Mirrors every rendered option with its name, value, selected and disabled state,
                // so the JSON given to xmSelect matches the hidden select item for item.
                List<SelectOption> options = new List<SelectOption>();
                // In String mode the Param text is evaluated and the result goes through
                // SetParam before ChosenDisableList is read below. Moving this after the loop
                // would render the list as it stood before evaluation.
                if (c.FunMode == FunMode.String && !string.IsNullOrWhiteSpace(c.Param))
                {
                    c.SetParam(EvalHelper.Eval<IList<ChosenDisableModel>>("", c.Param));
                }
                // With a null or empty list only the placeholder option is rendered, and options
                // serializes as an empty array.
                if (c.ChosenDisableList != null && c.ChosenDisableList.Count > 0)
                {
                    foreach (var item in c.ChosenDisableList)
                    {
                        // Three cases: enabled and equal to Value is selected, enabled otherwise
                        // is plain, disabled is emitted with disabled and is never marked selected
                        // even when it equals Value. With Value "2" and items 1 (enabled), 2
                        // (enabled), 3 (disabled), option 2 is selected and option 3 is disabled.
                        if (!item.Disabled)
                        {
                            // Plain string equality, so "02" does not match "2" and letter case
                            // must agree.
                            if (c.Value == item.Value)
                            {
                                // In the markup the value goes through ControlEncode and the title
                                // through WebUtility.HtmlEncode. The options list keeps the raw
                                // Title and Value and passes them to ToJsonString instead.
                                sb.AppendFormat(@"<option selected=""selected"" value=""{0}"">{1}</option>", EncodingHelper.ControlEncode(item.Value), WebUtility.HtmlEncode(item.Title));
                                options.Add(new SelectOption()
                                {
                                    name = item.Title,
                                    value = item.Value,
                                    selected = true,
                                    disabled = false
                                });
                            }
                            else
                            {
                                sb.AppendFormat(@"<option value=""{0}"">{1}</option>", EncodingHelper.ControlEncode(item.Value), WebUtility.HtmlEncode(item.Title));
                                options.Add(new SelectOption()
                                {
                                    name = item.Title,
                                    value = item.Value,
                                    selected = false,
                                    disabled = false
                                });
                            }
                        }
                        else
                        {
                            // Disabled items still appear in the native select so the full list is
                            // visible, and xmSelect receives disabled: true for them.
                            sb.AppendFormat(@"<option value=""{0}"" disabled=""disabled"">{1}</option>", EncodingHelper.ControlEncode(item.Value), WebUtility.HtmlEncode(item.Title));
                            options.Add(new SelectOption()
                            {
                                name = item.Title,
                                value = item.Value,
                                selected = false,
                                disabled = true
                            });
                        }
                    }
                }
                // Closes the select and its hidden wrapper, then emits the empty _Select div that
                // xmSelect.render targets by ID.
                sb.AppendLine("</select>");
                sb.Append("</div>");
                sb.AppendFormat(@"<div id=""{0}_Select""></div>", c.ID);
                sb.AppendLine("</div>");
                // Running inside document-ready ensures the _Select div and the hidden select
                // exist before the widget looks them up.
                sb.AppendLine(@"<script language=""javascript"" type=""text/javascript"">");
                sb.AppendLine("$(document).ready(function(){");
                // el points at the _Select div. filterable turns on search, radio with clickClose
                // asks for single selection, and the model block shows the chosen label as plain
                // text.
                sb.AppendLine("var xmlElem=xmSelect.render({");
                sb.Append("el: '#" + c.ID + "_Select'");
                // The placeholder goes through UI.GetJavaEscapeValue before it is written as the
                // tips value.
                sb.AppendLine(",tips: " + UI.GetJavaEscapeValue(placeholder));
                sb.AppendLine(",filterable: true");
                sb.AppendLine(",radio: true,clickClose: true");
                sb.AppendLine(",model:{label: {type: 'text',text:{left: '',right: '',separator: ', ',},}}");
                // The same options list built in the loop becomes the widget's data, so the
                // initial selection and disabled states carry over.
                sb.AppendLine(",data: " + JsonHelper.ToJsonString(options));
                // Disable or Readonly disables the widget. bool.ToString gives "True" or "False",
                // and ToLower turns that into the JavaScript literal true or false.
                sb.AppendLine(",disabled: " + (c.Disable || c.Readonly).ToString().ToLower());
                // On every pick the hidden select is cleared, each option whose value is in
                // data.arr is marked selected, and change() fires so handlers bound to the native
                // select run. Picking item "2" gives val(''), then option[value="2"] selected,
                // then change.
                sb.AppendLine(",on: function(data){");
                sb.AppendFormat("   {0}.val('');", c.GetJqueryElement());
                sb.AppendLine("     if(data.arr){");
                sb.AppendLine("         for(var i=0;i<data.arr.length;i++){");
                sb.AppendFormat("           {0}.find('option[value=\"'+data.arr[i].value+'\"]').prop('selected',true)", c.GetJqueryElement());
                sb.AppendLine("         }");
                sb.AppendLine("     }");
                sb.AppendFormat("     {0}.change();", c.GetJqueryElement());
                sb.AppendLine("}");
                sb.AppendLine("});");
                // Registers the widget under the control ID in the page-level xmlSelectList array.
                // That array has to be defined before this script runs, or push fails.
                sb.AppendLine("xmlSelectList.push({\"ID\":\"" + c.ID + "\",\"xmSelect\":xmlElem});");
                sb.AppendLine("});");
                sb.AppendLine(@"</script>");
                return sb.ToString();
            }
            // A null control produces no markup.
            return "";
        }
        private static MyDictionary<string, ScriptType> Get_ChosenSelectDisable_RequiredScriptList()
        {
            // Shares the ChosenList requirement set, so changing that list also changes what this
            // control pulls in.
            return Get_ChosenList_RequiredScriptList();
        }

        /// <summary>
        /// colorPicker对象转换为MVC的html字符串
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.ColorPicker c)
        {
            // Extension form of the color picker's ToHtml.
            return ToHtml(c);
        }

        /// <summary>
        /// ColorPicker对象转换为MVC的html字符串
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.ColorPicker c)
        {
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(
                    key: Get_ColorPicker_RequiredScriptList()
                    , value: Get_ColorPicker_ToHtml(c)
                    );
        }

        /// <summary>
        /// 取得ColorPicker的html
        /// </summary>
        private static string Get_ColorPicker_ToHtml(UIContextBase.ColorPicker c)
        {
            if (c != null)
            {
                StringBuilder sb = new StringBuilder();
                // The posted value lives in a hidden input. The layui colorpicker draws into the
                // separate _colorpicker div and writes the chosen colour back into this input
                // through done.
                sb.Append(@"<input type=""hidden""");
                sb.AppendFormat(@" name=""{0}"" id=""{1}""", c.Name, c.ID);
                if (c.Readonly)
                {
                    sb.Append(@" readonly=""readonly""");
                }
                if (c.Disable)
                {
                    sb.Append(@" disabled=""disabled""");
                }
                // Only null or "" counts as no class here, so a whitespace Class still takes the
                // first branch.
                if (!string.IsNullOrEmpty(c.Class))
                {
                    sb.AppendFormat(@" class=""layui-input {0}""", c.Class);
                }
                else
                {
                    sb.Append(@" class=""layui-input""");
                }
                if (c.MaxLength > 0)
                {
                    sb.AppendFormat(" maxlength=\"{0}\"", c.MaxLength);
                }
                // Param is inserted verbatim inside the tag right after the previous attribute, so
                // it has to be extra attribute text that starts with a space.
                if (!string.IsNullOrEmpty(c.Param))
                {
                    sb.Append(c.Param);
                }
                sb.Append(@" autocomplete=""off""");
                sb.AppendFormat(@" placeholder=""{0}""", c.Title);
                // The current value is written as the input's value through ControlEncode, and it
                // also seeds the picker's initial colour below.
                sb.AppendFormat(@" value=""{0}""", EncodingHelper.ControlEncode(c.Value));

                sb.AppendLine(" />");
                sb.AppendFormat("<div id=\"{0}_colorpicker\"></div>", c.ID);
                sb.AppendLine("<script language=\"javascript\" type=\"text/javascript\">");
                sb.AppendLine("$(document).ready(function(){");
                // layui.use loads the colorpicker module before the callback renders it.
                sb.AppendLine("layui.use('colorpicker', function(){");
                sb.AppendLine("var colorpicker = layui.colorpicker;");
                sb.AppendLine("colorpicker.render({");
                sb.AppendFormat("elem: '#{0}_colorpicker'", c.ID);
                // A null Value becomes "", so the picker gets an empty colour instead of a missing
                // argument.
                sb.Append(",color: " + UI.GetJavaEscapeValue(c.Value ?? ""));
                sb.Append(",format: 'rgb'");
                sb.Append(",alpha: true");
                sb.AppendLine(",size: 'sm'");
                sb.AppendLine(",done: function(color){");
                // done writes the colour into the hidden input by ID. No change event is
                // triggered, unlike the chosen select.
                sb.AppendFormat(@"$(""#{0}"").val(color);", c.ID);
                sb.AppendLine("}");
                sb.AppendLine("});");
                sb.AppendLine("});");
                sb.AppendLine("});");
                sb.AppendLine(@"</script>");

                return sb.ToString();
            }
            return "";
        }
        private static MyDictionary<string, ScriptType> Get_ColorPicker_RequiredScriptList()
        {
            // The script-list key is null for this control, not an empty dictionary, so code that
            // merges lists has to allow a null key.
            return null;
        }

        /// <summary>
        /// DateBox对象转换为MVC的html字符串
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.DateBox c)
        {
            return ToHtml(c);
        }

        /// <summary>
        /// DateBox对象转换为MVC的html字符串
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.DateBox c)
        {
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(
                    key: Get_DateBox_RequiredScriptList()
                    , value: Get_DateBox_ToHtml(c)
                    );
        }

        /// <summary>
        /// 取得DateBox的html
        /// </summary>
        private static string Get_DateBox_ToHtml(UIContextBase.DateBox c)
        {
            if (c != null)
            {
                StringBuilder sb = new StringBuilder();
                // A visible text input that laydate attaches to. The script is built separately
                // and wrapped by ScriptHelper.GetJqueryScript with an empty second argument.
                sb.Append(@"<input type=""text""");
                sb.AppendFormat(@" name=""{0}"" id=""{1}""", c.Name, c.ID);
                if (c.Readonly)
                {
                    sb.Append(@" readonly=""readonly""");
                }
                if (c.Disable)
                {
                    sb.Append(@" disabled=""disabled""");
                }
                if (!string.IsNullOrEmpty(c.Class))
                {
                    sb.AppendFormat(@" class=""layui-input {0}""", c.Class);
                }
                else
                {
                    sb.Append(@" class=""layui-input""");
                }
                if (c.MaxLength > 0)
                {
                    sb.AppendFormat(" maxlength=\"{0}\"", c.MaxLength);
                }
                if (!string.IsNullOrEmpty(c.Param))
                {
                    // Same rule as the colour picker: Param is raw attribute text appended inside
                    // the input tag.
                    sb.Append(c.Param);
                }
                sb.Append(@" autocomplete=""off""");
                sb.AppendFormat(@" placeholder=""{0}""", c.Title);
                sb.AppendFormat(@" value=""{0}""", EncodingHelper.ControlEncode(c.Value));

                sb.Append(" />");
                // The script is appended after the input, so the element named in elem exists in
                // the markup before the script text.
                sb.Append(ScriptHelper.GetJqueryScript(Get_DateBox_JavaScript(c), ""));
                return sb.ToString();
            }
            return "";
        }

        /// <summary>
        /// 取得DateBox的javascript
        /// </summary>
        private static string Get_DateBox_JavaScript(UIContextBase.DateBox c)
        {
            StringBuilder sb = new StringBuilder();
            // Loads the laydate module and renders a single-date picker bound to the input.
            sb.Append("layui.use('laydate', function(){");
            sb.Append("var laydate = layui.laydate;");
            sb.Append("laydate.render({");
            // eventElem targets an element with id wrap-placeholder-{ID}, while elem binds the
            // picker to the input itself.
            sb.Append("eventElem: \"#wrap-placeholder-" + c.ID + "\"");
            sb.Append(",elem: \"#" + c.ID + "\"");
            sb.Append(",type: 'date'");
            sb.Append(",range: false ");
            // trigger 'click' opens the picker when clicked, show false keeps it closed at render,
            // and showBottom keeps the button bar.
            sb.Append(",trigger: 'click' ");
            sb.Append(",show: false  ");
            sb.Append(",showBottom: true ");
            // The clear button is offered only when the box is editable. Readonly false gives
            // ['clear', 'now', 'confirm'], Readonly true gives ['now', 'confirm'].
            sb.AppendFormat(",btns: [{0}'now', 'confirm'] " + Environment.NewLine, !c.Readonly ? "'clear', " : "");
            // DateFmt is placed between single quotes as given and controls how laydate formats
            // the chosen date.
            sb.AppendFormat(",format: '{0}'" + Environment.NewLine, c.DateFmt);
            // An empty or whitespace Value becomes value:null so the picker starts blank.
            // Otherwise the value goes through GetJavaEscapeValue.
            if (string.IsNullOrWhiteSpace(c.Value))
            {
                sb.Append(",value:null" + Environment.NewLine);
            }
            else
            {
                sb.Append(",value: " + UI.GetJavaEscapeValue(c.Value) + Environment.NewLine);
            }
            // Min and Max are written as date only (yyyy-MM-dd), so any time part is dropped here.
            // The date-time box keeps HH:mm:ss.
            sb.AppendFormat(",min: '{0}'" + Environment.NewLine, c.Min.ToString("yyyy-MM-dd"));
            sb.AppendFormat(",max: '{0}'" + Environment.NewLine, c.Max.ToString("yyyy-MM-dd"));
            // The ready and done callbacks are empty, so picking a date adds no work beyond
            // laydate's own handling of the bound input.
            sb.Append(",ready: function(date){" + Environment.NewLine);
            sb.Append(" }" + Environment.NewLine);
            sb.Append(" ,done: function(value, date, endDate){" + Environment.NewLine);
            sb.Append("        }" + Environment.NewLine);
            sb.Append("      });" + Environment.NewLine);
            sb.Append(" });");
            return sb.ToString();
        }

        /// <summary>
        /// DateBox必须的协同脚本
        /// </summary>
        private static MyDictionary<string, ScriptType> Get_DateBox_RequiredScriptList()
        {
            // Reuses the shared LayUI requirement set, since laydate is loaded through layui.use.
            return Get_LayUI_RequiredScriptList();
        }

        /// <summary>
        /// DateTimeBox对象转换为MVC的html字符串
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.DateTimeBox c)
        {
            return ToHtml(c);
        }

        /// <summary>
        /// DateTimeBox对象转换为MVC的html字符串
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.DateTimeBox c)
        {
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(
                    key: Get_DateTimeBox_RequiredScriptList()
                    , value: Get_DateTimeBox_ToHtml(c)
                    );
        }

        /// <summary>
        /// 取得DateTimeBox的html
        /// </summary>
        private static string Get_DateTimeBox_ToHtml(UIContextBase.DateTimeBox c)
        {
            // Builds the same input markup as the date box. Only the generated laydate script
            // differs.
            if (c != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(@"<input type=""text""");
                sb.AppendFormat(@" name=""{0}"" id=""{1}""", c.Name, c.ID);
                if (c.Readonly)
                {
                    sb.Append(@" readonly=""readonly""");
                }
                if (c.Disable)
                {
                    sb.Append(@" disabled=""disabled""");
                }
                if (!string.IsNullOrEmpty(c.Class))
                {
                    sb.AppendFormat(@" class=""layui-input {0}""", c.Class);
                }
                else
                {
                    sb.Append(@" class=""layui-input""");
                }
                if (c.MaxLength > 0)
                {
                    sb.AppendFormat(" maxlength=\"{0}\"", c.MaxLength);
                }
                if (!string.IsNullOrEmpty(c.Param))
                {
                    sb.Append(c.Param);
                }
                sb.Append(@" autocomplete=""off""");
                sb.AppendFormat(@" placeholder=""{0}""", c.Title);
                sb.AppendFormat(@" value=""{0}""", EncodingHelper.ControlEncode(c.Value));

                sb.Append(" />");
                sb.Append(ScriptHelper.GetJqueryScript(Get_DateTimeBox_JavaScript(c), ""));
                return sb.ToString();
            }
            return "";
        }

        /// <summary>
        /// 取得DateTimeBox的javascript
        /// </summary>
        private static string Get_DateTimeBox_JavaScript(UIContextBase.DateTimeBox c)
        {
            // Matches the date box script except that each part ends with a newline, type is
            // 'datetime', and Min and Max carry a 24-hour time.
            StringBuilder sb = new StringBuilder();
            sb.Append("layui.use('laydate', function(){" + Environment.NewLine);
            sb.Append("var laydate = layui.laydate;" + Environment.NewLine);
            sb.Append("laydate.render({" + Environment.NewLine);
            sb.Append("eventElem: \"#wrap-placeholder-" + c.ID + "\"" + Environment.NewLine);
            sb.Append(",elem: \"#" + c.ID + "\"" + Environment.NewLine);
            sb.Append(",type: 'datetime'" + Environment.NewLine);
            sb.Append(",range: false " + Environment.NewLine);
            sb.Append(",trigger: 'click' " + Environment.NewLine);
            sb.Append(",show: false  " + Environment.NewLine);
            sb.Append(",showBottom: true " + Environment.NewLine);
            // Same clear-button rule as the date box: the clear button is offered only when the
            // box is not read-only.
            sb.AppendFormat(",btns: [{0}'now', 'confirm'] " + Environment.NewLine, !c.Readonly ? "'clear', " : "");
            sb.AppendFormat(",format: '{0}'" + Environment.NewLine, c.DateFmt);
            if (string.IsNullOrWhiteSpace(c.Value))
            {
                sb.Append(",value:null" + Environment.NewLine);
            }
            else
            {
                sb.Append(",value: " + UI.GetJavaEscapeValue(c.Value) + Environment.NewLine);
            }
            // HH is the 24-hour hour, so limits like 13:05:00 keep their afternoon meaning without
            // an AM/PM marker.
            sb.AppendFormat(",min: '{0}'" + Environment.NewLine, c.Min.ToString("yyyy-MM-dd HH:mm:ss"));
            sb.AppendFormat(",max: '{0}'" + Environment.NewLine, c.Max.ToString("yyyy-MM-dd HH:mm:ss"));
            sb.Append(",ready: function(date){" + Environment.NewLine);
            sb.Append(" }" + Environment.NewLine);
            sb.Append(" ,done: function(value, date, endDate){" + Environment.NewLine);
            sb.Append("        }" + Environment.NewLine);
            sb.Append("      });" + Environment.NewLine);
            sb.Append(" });");
            return sb.ToString();
        }

        /// <summary>
        /// DateTimeBox必须的协同脚本
        /// </summary>
        private static MyDictionary<string, ScriptType> Get_DateTimeBox_RequiredScriptList()
        {
            // Shares the LayUI requirement set with the date box.
            return Get_LayUI_RequiredScriptList();
        }

        /// <summary>
        /// DropDownList对象转换为MVC的html字符串
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.DropDownList c)
        {
            return ToHtml(c);
        }

        /// <summary>
        /// DropDownList对象转换为MVC的html字符串
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.DropDownList c)
        {
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(
                    key: Get_DropDownList_RequiredScriptList()
                    , value: Get_DropDownList_ToHtml(c)
                    );
        }

        /// <summary>
        /// 取得DropDownList的html
        /// </summary>
        private static string Get_DropDownList_ToHtml(UIContextBase.DropDownList c)
        {
            // Renders a plain native select with no widget script, which is why its script list is
            // null.
            if (c != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat(@"<select name=""{0}"" id=""{1}""", c.Name, c.ID);
                sb.Append(@" autocomplete=""off""");
                if (c.Readonly)
                {
                    sb.Append(@" readonly=""readonly""");
                }
                if (c.Disable)
                {
                    sb.Append(@" disabled=""disabled""");
                }
                // The fixed inline size keeps the select compact because lay-ignore leaves it
                // unstyled by layui.
                sb.Append(@" style=""min-width:80px;height:24px;line-height:24px;vertical-align:middle;""");
                if (!string.IsNullOrWhiteSpace(c.Class))
                {
                    sb.AppendFormat(@" class=""{0}""", c.Class);
                }
                sb.AppendFormat(@" title=""{0}""", c.Title);
                if (!string.IsNullOrWhiteSpace(c.Class))
                {
                    sb.AppendFormat(@" class=""{0}""", " " + c.Class);
                }
                // lay-ignore keeps layui from replacing this select with its own styled drop-down.
                sb.Append(" lay-ignore");
                sb.Append(">");
                string placeholder = "";
                // The fallback prompt text differs slightly from the chosen select's fallback.
                if (string.IsNullOrWhiteSpace(c.Title))
                {
                    placeholder = "Please Select an Option";
                }
                else
                {
                    placeholder = c.Title;
                }
                // Unlike the chosen select, the empty option is marked selected only when Value is
                // blank. With a Value set, the matching item below is the only selected option.
                if (string.IsNullOrWhiteSpace(c.Value))
                {
                    sb.Append(@"<option selected=""selected"" value="""">" + placeholder + "</option>");
                }
                else
                {
                    sb.Append(@"<option value="""">" + placeholder + "</option>");
                }
                // In Dictionary and String modes each key is the option value and each value
                // is the display text. String mode first evaluates Param into such a
                // dictionary and passes it through SetParam before DictionaryList is read.
                if (c.FunMode == FunMode.String || c.FunMode == FunMode.Dictionary)
                {
                    if (c.FunMode == FunMode.String && !string.IsNullOrWhiteSpace(c.Param))
                    {
                        c.SetParam(EvalHelper.Eval<Dictionary<string, string>>("", c.Param));
                    }
                    // Options appear in the dictionary's enumeration order, and the key is
                    // compared with Value using exact string equality.
                    if (c.DictionaryList != null && c.DictionaryList.Count > 0)
                    {
                        foreach (var item in c.DictionaryList)
                        {
                            if (c.Value == item.Key)
                            {
                                // The key is the option value (ControlEncode) and the dictionary
                                // value is the HTML-encoded text.
                                sb.AppendFormat(@"<option selected=""selected"" value=""{0}"">{1}</option>", EncodingHelper.ControlEncode(item.Key), WebUtility.HtmlEncode(item.Value));
                            }
                            else
                            {
                                sb.AppendFormat(@"<option value=""{0}"">{1}</option>", EncodingHelper.ControlEncode(item.Key), WebUtility.HtmlEncode(item.Value));
                            }
                        }
                    }
                }
                else if (c.FunMode == FunMode.ChosenDisableList)
                {
                    // Same three-way rule as the chosen select (selected, plain, disabled). In
                    // this mode Param is not evaluated, so ChosenDisableList has to be filled
                    // already.
                    if (c.ChosenDisableList != null && c.ChosenDisableList.Count > 0)
                    {
                        foreach (var item in c.ChosenDisableList)
                        {
                            if (!item.Disabled)
                            {
                                if (c.Value == item.Value)
                                {
                                    sb.AppendFormat(@"<option selected=""selected"" value=""{0}"">{1}</option>", EncodingHelper.ControlEncode(item.Value), WebUtility.HtmlEncode(item.Title));
                                }
                                else
                                {
                                    sb.AppendFormat(@"<option value=""{0}"">{1}</option>", EncodingHelper.ControlEncode(item.Value), WebUtility.HtmlEncode(item.Title));
                                }
                            }
                            else
                            {
                                sb.AppendFormat(@"<option value=""{0}"" disabled=""disabled"">{1}</option>", EncodingHelper.ControlEncode(item.Value), WebUtility.HtmlEncode(item.Title));
                            }
                        }
                    }
                }
                // Any other FunMode reaches this point with only the placeholder option inside the
                // select.
                sb.Append("</select>");
                return sb.ToString();
            }
            return "";
        }
        private static MyDictionary<string, ScriptType> Get_DropDownList_RequiredScriptList()
        {
            // A null script list: the native select needs no extra files.
            return null;
        }

        /// <summary>
        /// FloatBox对象转换为MVC的html字符串
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.FloatBox c)
        {
            return ToHtml(c);
        }

        /// <summary>
        /// FloatBox对象转换为MVC的html字符串
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.FloatBox c)
        {
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(
                    key: Get_FloatBox_RequiredScriptList()
                    , value: Get_FloatBox_ToHtml(c)
                    );
        }

        /// <summary>
        /// 取得FloatBox的html
        /// </summary>
        private static string Get_FloatBox_ToHtml(UIContextBase.FloatBox c)
        {
            // A text input for decimal numbers. The floatbox class and the numeral call set up
            // numeric entry.
            if (c != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(@"<input type=""text""");
                sb.AppendFormat(@" name=""{0}"" id=""{1}""", c.Name, c.ID);
                if (c.Readonly)
                {
                    sb.Append(@" readonly=""readonly""");
                }
                if (c.Disable)
                {
                    sb.Append(@" disabled=""disabled""");
                }
                if (!string.IsNullOrEmpty(c.Class))
                {
                    sb.AppendFormat(@" class=""layui-input floatbox {0}""", c.Class);
                }
                else
                {
                    sb.Append(@" class=""layui-input floatbox""");
                }
                if (c.MaxLength > 0)
                {
                    sb.AppendFormat(" maxlength=\"{0}\"", c.MaxLength);
                }
                if (!string.IsNullOrEmpty(c.Param))
                {
                    // Param is raw attribute text appended inside the tag, as for the other
                    // inputs.
                    sb.Append(c.Param);
                }
                sb.Append(@" autocomplete=""off""");
                sb.AppendFormat(@" placeholder=""{0}""", c.Title);
                sb.AppendFormat(@" value=""{0}""", EncodingHelper.ControlEncode(c.Value));

                sb.Append(" />");
                // Calls numeral on the jQuery element with Scale, Min and Max in that order. With
                // Scale 2, Min 0 and Max 100 the call reads .numeral(2,0,100,""). Min and Max are
                // written with ToString().
                sb.Append(ScriptHelper.GetJqueryScript(c.GetJqueryElement() + ".numeral(" + c.Scale.ToString() + "," + c.Min.ToString() + "," + c.Max.ToString() + ",\"\");", ""));
                return sb.ToString();
            }
            return "";
        }

        /// <summary>
        /// FloatBox必须的协同脚本
        /// </summary>
        private static MyDictionary<string, ScriptType> Get_FloatBox_RequiredScriptList()
        {
            // The single UI.js entry is built by joining GetRootDirectory, ScriptPath and the
            // relative file path, so the first two must join cleanly with "js/LayUI/UI.js".
            return new MyDictionary<string, ScriptType>()
            {
                { Common.GetRootDirectory()+Common.ScriptPath+"js/LayUI/UI.js",ScriptType.javascript}
            };
        }

        /// <summary>
        /// IconPicker对象转换为MVC的html字符串
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.IconPicker c)
        {
            return ToHtml(c);
        }

        /// <summary>
        /// IconPicker对象转换为MVC的html字符串
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.IconPicker c)
        {
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(
                    key: Get_IconPicker_RequiredScriptList()
                    , value: Get_IconPicker_ToHtml(c)
                    );
        }

        /// <summary>
        /// 取得IconPicker的html
        /// </summary>
        private static string Get_IconPicker_ToHtml(UIContextBase.IconPicker c)
        {
            // The text input is hidden with layui-hide. iconPicker renders its own control against
            // the input's ID and keeps the chosen icon class in it.
            if (c != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(@"<input type=""text""");
                sb.AppendFormat(@" name=""{0}"" id=""{1}""", c.Name, c.ID);
                if (c.Readonly)
                {
                    sb.Append(@" readonly=""readonly""");
                }
                if (c.Disable)
                {
                    sb.Append(@" disabled=""disabled""");
                }
                if (!string.IsNullOrEmpty(c.Class))
                {
                    sb.AppendFormat(@" class=""layui-hide {0}""", c.Class);
                }
                else
                {
                    sb.Append(@" class=""layui-hide""");
                }
                if (c.MaxLength > 0)
                {
                    sb.AppendFormat(" maxlength=\"{0}\"", c.MaxLength);
                }
                if (!string.IsNullOrEmpty(c.Param))
                {
                    sb.Append(c.Param);
                }
                // lay-filter is set to the control ID so layui event filters can address this
                // input.
                sb.Append("  lay-filter=\"" + c.ID + "\"");
                sb.Append(@" autocomplete=""off""");
                sb.AppendFormat(@" placeholder=""{0}""", c.Title);
                sb.AppendFormat(@" value=""{0}""", EncodingHelper.ControlEncode(c.Value));

                sb.Append(" />");
                sb.AppendLine(@"<script language=""javascript"" type=""text/javascript"">");
                sb.AppendLine("$(document).ready(function(){");
                // Loads iconPicker, form and layer together before rendering.
                sb.AppendLine("    layui.use(['iconPicker', 'form', 'layer'], function(){");
                sb.AppendLine("    var iconPicker = layui.iconPicker,form = layui.form,layer = layui.layer; ");
                sb.AppendLine("     iconPicker.render({");
                sb.AppendLine("         elem: '#" + c.ID + "',");
                // fontClass stores the icon's class name as the value. search and page with limit
                // 16 give a searchable list of 16 icons per page.
                sb.AppendLine("         type: 'fontClass',");
                sb.AppendLine("         search: true,");
                sb.AppendLine("         page: true,");
                sb.AppendLine("         limit: 16,");
                // The click and success callbacks are empty, so selection has no side effects
                // beyond iconPicker's own handling.
                sb.AppendLine("         click: function (data) {");
                sb.AppendLine("         },");
                sb.AppendLine("         success: function(d) {");
                sb.AppendLine("         }");
                sb.AppendLine("     });");
                sb.AppendLine("   });");
                sb.AppendLine("});");
                sb.AppendLine(@"</script>");
                return sb.ToString();
            }
            return "";
        }

        /// <summary>
        /// IconPicker必须的协同脚本
        /// </summary>
        private static MyDictionary<string, ScriptType> Get_IconPicker_RequiredScriptList()
        {
            // Starts from the LayUI requirement set and adds iconPicker.js. Its path is based on
            // LayUIContext.PublicScriptPath, not the Common root and script path used for UI.js.
            MyDictionary<string, ScriptType> list = Get_LayUI_RequiredScriptList();
            list.Add(LayUIContext.PublicScriptPath + "js/layui/append/iconPicker/iconPicker.js", ScriptType.javascript);
            return list;
        }

        /// <summary>
        /// IntBox对象转换为MVC的html字符串
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.IntBox c)
        {
            return ToHtml(c);
        }

        /// <summary>
        /// IntBox对象转换为MVC的html字符串
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.IntBox c)
        {
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(
                    key: Get_IntBox_RequiredScriptList()
                    , value: Get_IntBox_ToHtml(c)
                    );
        }

        /// <summary>
        /// 取得IntBox的html
        /// </summary>
        private static string Get_IntBox_ToHtml(UIContextBase.IntBox c)
        {
            // Identical to the float box except for the intbox class and a scale of zero in the
            // numeral call.
            if (c != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(@"<input type=""text""");
                sb.AppendFormat(@" name=""{0}"" id=""{1}""", c.Name, c.ID);
                if (c.Readonly)
                {
                    sb.Append(@" readonly=""readonly""");
                }
                if (c.Disable)
                {
                    sb.Append(@" disabled=""disabled""");
                }
                if (!string.IsNullOrEmpty(c.Class))
                {
                    sb.AppendFormat(@" class=""layui-input intbox {0}""", c.Class);
                }
                else
                {
                    sb.Append(@" class=""layui-input intbox""");
                }
                if (c.MaxLength > 0)
                {
                    sb.AppendFormat(" maxlength=\"{0}\"", c.MaxLength);
                }
                if (!string.IsNullOrEmpty(c.Param))
                {
                    sb.Append(c.Param);
                }
                sb.Append(@" autocomplete=""off""");
                sb.AppendFormat(@" placeholder=""{0}""", c.Title);
                sb.AppendFormat(@" value=""{0}""", EncodingHelper.ControlEncode(c.Value));

                sb.Append(" />");
                // The first numeral argument is fixed at 0, so no decimal places are allowed. With
                // Min 1 and Max 10 the call reads .numeral(0,1,10,"").
                sb.Append(ScriptHelper.GetJqueryScript(c.GetJqueryElement() + ".numeral(0," + c.Min.ToString() + "," + c.Max.ToString() + ",\"\");", ""));
                return sb.ToString();
            }
            return "";
        }
        private static MyDictionary<string, ScriptType> Get_IntBox_RequiredScriptList()
        {
            // Same UI.js requirement as the float box, built the same way.
            return new MyDictionary<string, ScriptType>()
            {
                { Common.GetRootDirectory()+Common.ScriptPath+"js/LayUI/UI.js",ScriptType.javascript}
            };
        }

        /// <summary>
        /// KindEditor对象转换为MVC的html字符串
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.KindEditor c)
        {
            // Extension form of the rich editor's ToHtml.
            return ToHtml(c);
        }

        /// <summary>
        /// KindEditor对象转换为MVC的html字符串
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.KindEditor c)
        {
            // Follows the same pairing as every other control: the required-script list as key,
            // the generated markup as value.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(
                    key: Get_KindEditor_RequiredScriptList()
                    , value: Get_KindEditor_ToHtml(c)
                    );
        }
    }
}
