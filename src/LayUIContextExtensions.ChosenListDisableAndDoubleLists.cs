/*
 * Builds server-side HTML and JavaScript strings for LayUI form controls and for one kind of
 * tree-table column. Each public ToHtml pairs a dictionary of required script and stylesheet paths
 * with the markup string, and each ToLayHtml extension simply forwards to it. The switch column
 * emits a layui column object whose per-row template draws a checkbox plus an inline script that
 * posts the toggled status and reloads the table. The multi-select control writes a hidden
 * multiple select as the real form field and an xm-select widget that copies its choices back into
 * that select. The double-image control renders rows for existing values and a template for new
 * uploads, with scripts that serialize every row to JSON in the hidden field, and hands the pieces
 * to Get_Uploader_UploadHtml.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanravia.Enum;

namespace Lanravia
{
    /// <summary>
    /// 业务模型关于LayUI扩展
    /// </summary>
    public static partial class LayUIContextExtensions
    {
        /// <summary>
        /// 获取开关列表项的模板内容(Tree列表Javascript)
        /// </summary>
        /// <param name="lang">语言ID</param>
        /// <param name="isGridTranslate">是否Grid翻译</param>
        /// <param name="isAlertTranslate">是否Alert翻译</param> 
        /// <param name="langCommand">语言命令</param> 
        /// <param name="gc">列对象</param>
        /// <param name="tableId">列表ID</param>
        private static string GridColumn_TreeTable_ToJavascript(long lang, bool isGridTranslate, bool isAlertTranslate, string langCommand, GridColumnSwitch gc, string tableId)
        {
            // The result is a JavaScript object literal for one layui table column, meant to be
            // spliced into a cols array. Field, title and align are placed between single quotes
            // as they are, so those values must not contain an unescaped single quote.
            StringBuilder builder = new StringBuilder();
            builder.Append("{");
            builder.AppendFormat("field: '{0}'", gc.name);
            // The title is looked up through LangHelper.GetLang under the key "gridList_" plus the
            // column name, with gc.display and the translate flag also passed; for a column named
            // Status the key is gridList_Status.
            builder.AppendFormat(", title: '{0}'", LangHelper.GetLang(lang, langCommand, "gridList_" + gc.name, gc.display, isGridTranslate, 0L));
            // Width is written without quotes, so gc.width must format as a bare JavaScript number
            // or expression.
            builder.AppendFormat(", width:{0}", gc.width);
            builder.AppendFormat(", escape: {0}", gc.escape ? "true" : "false");
            builder.AppendFormat(", sort: {0}", gc.sortable ? "true" : "false");
            builder.AppendFormat(", hide: {0}", gc.hide ? "true" : "false");
            builder.AppendFormat(", align: '{0}'", gc.align);

            // The templet runs in the browser once per row, with d holding that row's data; its
            // return value becomes the cell HTML.
            builder.AppendLine(", templet:function(d){");
            // The row id is taken from the first truthy of d.ID, d.id and d.Id, so an id of 0 in
            // ID falls through to the later properties.
            builder.Append(" var id=d.ID?d.ID:(d.id?d.id:d.Id);");
            // The value of the row field named by gc.name decides whether the switch starts
            // checked, and its negation is what gets posted.
            builder.AppendFormat(" var value=d.{0};", gc.name);
            // ifStr is raw JavaScript evaluated per row, with d, id and value in scope; rows that
            // fail it get a non-breaking space instead of a switch.
            if (!string.IsNullOrWhiteSpace(gc.ifStr))
            {
                builder.AppendLine("if(" + gc.ifStr + "){");
            }
            // Everything from here to the closing script tag is one single-quoted JavaScript
            // string joined with '+', which is why the inner quotes are backslash-escaped.
            builder.Append(" return '");
            // The element id prefix combines table id, column name and the value of
            // NumberHelper.RndNum(4), and the row id is appended in the browser. If RndNum gives
            // 4821, table t1, column Status and row 7 produce FlexGCBTO_t1_Status_4821_7, so two
            // switch columns in one table do not share ids.
            string id = "FlexGCBTO_" + tableId + "_" + gc.name + "_" + NumberHelper.RndNum(4) + "_";
            // lay-skin="switch" makes layui.form draw its switch element beside this checkbox; the
            // checked attribute is added only when value is truthy.
            builder.Append("<input type=\"checkbox\"  id=\"" + id + "'+id+'\" value=\"true\" lay-skin=\"switch\" '+(value?'checked=\"checked\"':'')+' />'");
            builder.Append("+'<script language=\"javascript\" type=\"text/javascript\">'");
            // The bound script waits for document ready and for the table and form modules before
            // it attaches the click handler.
            builder.Append("+'$(document).ready(function(){'");
            builder.Append("+'layui.use([\"table\", \"form\"], function(){'");
            builder.Append("+'     var table = layui.table,form = layui.form; '");

            // The endpoint is resolved once on the server for the whole column. Every row posts to
            // the same URL, and only the id and status differ.
            var url = CommonMvc.GetItemSysApiUrl(gc.Controller, gc.Url);
            // The click is caught on the layui switch drawn beside the hidden checkbox, and the
            // handler returns false, so the switch never flips by itself. The posted status is the
            // opposite of the value captured when the row was drawn. The switch only shows the new
            // state after table.reload, which calls a page-level function named getOption followed
            // by the table ID; that function must exist on the page.
            // off() first: layui's tip for a cut-off cell copies the cell with this script, whose
            // second run finds the same parent by id and would bind a second post.
            builder.Append("+'$(\"#" + id + "'+id+'\").parent().off(\"click\",\".layui-form-switch\").on(\"click\",\".layui-form-switch\",function(){postdata(\"" + url + "\",$.extend({},{},{\"id\":\"'+id+'\",\"status\":'+(!value)+'}), function(msg){if (msg.success){table.reload(\"" + tableId + "\",getOption" + tableId + "());}else if(msg.isNeedLogin){ OpenHtml(msg.content,\"100%\",\"100%\");}else{ Alert(msg.showMessage, 3, msg.content, false, \"error\");}},true,true);return false;});'");

            // This closes the layui.use callback, and the next append closes the ready handler.
            // The two closings must stay in the reverse order of the two opening calls above.
            builder.Append("+'});'");

            builder.Append("+'});'");
            // The closing tag is split into '</'+'script>' so that an HTML parser reading the
            // enclosing page script does not end that block at this text.
            builder.Append("+'</'+'script>';");

            // This is the same ifStr test as the one that opened the if block. Both must stay in
            // step, or the templet's braces become unbalanced.
            if (!string.IsNullOrWhiteSpace(gc.ifStr))
            {
                builder.AppendLine("}else{");
                // Rows that fail the condition render a non-breaking space, so the cell is not
                // left empty.
                builder.AppendLine("return '&nbsp;';");
                builder.AppendLine("}");
            }
            // The first brace closes the templet function and the second closes the column object
            // opened at the start.
            builder.AppendLine("}");
            builder.AppendLine("}");

            return builder.ToString();
        }

        /// <summary>
        /// 获取LayUI 的树形表格需要的脚本（可重写）
        /// </summary>
        private static MyDictionary<string, ScriptType> Get_TreeTable_RequiredScriptList()
        {
            // The base LayUI script list is extended with treeTable.js through
            // Lanravia_AddOrCover, and that result is returned directly.
            return Get_LayUI_RequiredScriptList().Lanravia_AddOrCover(LayUIContext.PublicScriptPath + "js/layui/append/treeTable.js", ScriptType.javascript);
        }

        #region 下拉列表可选值类型

        /// <summary>
        /// 转层Html(返回所有脚本+Html)
        /// </summary> 
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.ChosenListDisable c)
        {
            // Forwarding means the extension form and the static form always produce the same
            // pair.
            return ToHtml(c);
        }
        /// <summary>
        /// 转层Html(返回所有脚本+Html)
        /// </summary> 
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.ChosenListDisable c)
        {
            // The script list does not depend on c. A null control therefore still yields the
            // xm-select scripts, paired with an empty markup string.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_ChosenListDisable_RequiredScriptList(), Get_ChosenListDisable_ToHtml(c));
        }
        /// <summary>
        /// 获取对象输出Html
        /// </summary>
        /// <param name="c">控件</param>
        private static string Get_ChosenListDisable_ToHtml(UIContextBase.ChosenListDisable c)
        {
            // A null control produces an empty string rather than an exception.
            if (c != null)
            {
                StringBuilder html = new StringBuilder();
                html.Append("<div");
                // The wrapper's name and id are the control's Name and ID with "Box" appended, so
                // they never clash with the hidden select, which uses Name and ID unchanged.
                html.AppendFormat(" name=\"{0}Box\" id=\"{1}Box\"", c.Name, c.ID);
                if (!string.IsNullOrWhiteSpace(c.Class))
                {
                    // A custom class is appended after layui-form-select with an extra leading
                    // space, so the base class is always kept.
                    html.AppendFormat(" class=\"layui-form-select {0}\"", " " + c.Class);
                }
                else
                {
                    html.Append(" class=\"layui-form-select\"");
                }
                html.Append(">");
                #region 数据层（用于获取下拉值）
                // The hidden select is the real form field: it carries the submitted values and is
                // the element the widget writes into. lay-ignore keeps layui.form from restyling
                // it.
                html.Append("<div style=\"display:none;\">");
                html.AppendFormat("<select name=\"{0}\" id=\"{1}\"", c.Name, c.ID);
                html.Append(" autocomplete=\"off\"");
                if (c.Readonly)
                {
                    html.Append(" readonly=\"readonly\"");
                }
                if (c.Disable)
                {
                    html.Append(" disabled=\"disabled\"");
                }
                html.Append(" multiple=\"true\" lay-ignore");
                // The resolved title is used three times: as the select placeholder, as the text
                // of the empty first option, and as the widget tips.
                string title = "";
                if (string.IsNullOrWhiteSpace(c.Title))
                {
                    title = "Please Select Some Options";
                }
                else
                {
                    title = c.Title;
                }
                html.AppendFormat(" placeholder=\"{0}\"", title);
                html.Append(">");
                // The first option has an empty value and starts selected. It is written only to
                // the hidden select and is never added to the widget data.
                html.Append("<option value=\"\" selected=\"selected\">" + title + "</option>");
                // selectOptions mirrors every option written below in the same order, with the
                // same selected and disabled flags, and becomes the widget's data, so the hidden
                // select and the widget list stay aligned.
                List<SelectOption> selectOptions = new List<SelectOption>();
                // Dictionary mode takes keys as values and dictionary values as display text. A
                // null or empty dictionary leaves only the placeholder option.
                if (c.FunMode == FunMode.Dictionary)
                {
                    if (c.DictionaryList != null && c.DictionaryList.Count > 0)
                    {
                        foreach (KeyValuePair<string, string> item in c.DictionaryList)
                        {
                            // Both the stored value and the key are wrapped in commas, so only
                            // whole comma-separated entries match. Value "1,12" selects keys 1 and
                            // 12 but not 2, and "1, 12" does not select 12 because of the space.
                            if (("," + c.Value + ",").IndexOf("," + item.Key.ToString() + ",") > -1)
                            {
                                // The key is encoded with EncodingHelper.ControlEncode for the
                                // attribute and the text with HtmlEncode, while selectOptions
                                // keeps the raw key and text because it is later serialized as
                                // JSON.
                                html.AppendFormat("<option selected=\"selected\" value=\"{0}\">{1}</option>", EncodingHelper.ControlEncode(item.Key), HttpUtility.HtmlEncode(item.Value));
                                selectOptions.Add(new SelectOption() { name = item.Value, value = item.Key, selected = true, disabled = false });
                            }
                            else
                            {
                                html.AppendFormat("<option value=\"{0}\">{1}</option>", EncodingHelper.ControlEncode(item.Key), HttpUtility.HtmlEncode(item.Value));
                                selectOptions.Add(new SelectOption() { name = item.Value, value = item.Key, selected = false, disabled = false });
                            }
                        }
                    }
                }
                else if (c.FunMode == FunMode.ChosenDisableList || c.FunMode == FunMode.String)
                {
                    // In String mode a non-empty Param is evaluated into the disable list and
                    // stored on the control before the list is read below. This mutates the
                    // control, and the list check that follows depends on this order.
                    if (c.FunMode == FunMode.String && !string.IsNullOrWhiteSpace(c.Param))
                    {
                        c.SetParam(EvalHelper.Eval<IList<ChosenDisableModel>>("", c.Param));
                    }
                    // This check runs after the String-mode evaluation above, so a Param that
                    // evaluates to null or an empty list leaves only the placeholder option.
                    if (c.ChosenDisableList != null && c.ChosenDisableList.Count > 0)
                    {
                        foreach (ChosenDisableModel item in c.ChosenDisableList)
                        {
                            // Disabled entries are never marked selected, even if their value
                            // appears in Value, so they cannot show as chosen.
                            if (!item.Disabled)
                            {
                                // This uses the same comma-wrapped whole-entry match as the
                                // dictionary branch.
                                if (("," + c.Value + ",").IndexOf("," + item.Value.ToString() + ",") > -1)
                                {
                                    html.AppendFormat("<option selected=\"selected\" value=\"{0}\">{1}</option>", EncodingHelper.ControlEncode(item.Value), HttpUtility.HtmlEncode(item.Title));
                                    selectOptions.Add(new SelectOption() { name = item.Title, value = item.Value, selected = true, disabled = false });
                                }
                                else
                                {
                                    html.AppendFormat("<option value=\"{0}\">{1}</option>", EncodingHelper.ControlEncode(item.Value), HttpUtility.HtmlEncode(item.Title));
                                    selectOptions.Add(new SelectOption() { name = item.Title, value = item.Value, selected = false, disabled = false });
                                }
                            }
                            else
                            {
                                // Disabled entries are still listed in both the select and the
                                // widget data, but are flagged disabled in each.
                                html.AppendFormat("<option value=\"{0}\" disabled=\"disabled\">{1}</option>", EncodingHelper.ControlEncode(item.Value), HttpUtility.HtmlEncode(item.Title));
                                selectOptions.Add(new SelectOption() { name = item.Title, value = item.Value, selected = false, disabled = true });
                            }
                        }
                    }
                }
                html.AppendLine("</select>");
                html.Append("</div>");
                #endregion

                #region 选择层
                // This empty div is the mount point the widget renders into; its id is the control
                // ID plus "_Select".
                html.AppendFormat("<div id=\"{0}_Select\"></div>", c.ID);
                #endregion

                html.AppendLine("</div>");

                html.AppendLine("<script language=\"javascript\" type=\"text/javascript\">");
                html.AppendLine("$(document).ready(function(){");
                // The widget is rendered after document ready, into the mount div, and kept in
                // xmlElem so it can be registered below.
                html.AppendLine("var xmlElem=xmSelect.render({");
                html.Append("el: '#" + c.ID + "_Select'");
                // The title goes through UI.GetJavaEscapeValue so it lands in the script as a
                // JavaScript value, not as raw text.
                html.AppendLine(",tips: " + UI.GetJavaEscapeValue(title));
                // filterable adds a search box to the dropdown.
                html.AppendLine(",filterable: true");
                // The widget data is the JSON form of selectOptions, so its order and its selected
                // and disabled flags match the hidden select.
                html.AppendLine(",data: " + JsonHelper.ToJsonString(selectOptions));
                // The widget is disabled when either Disable or Readonly is set. For example,
                // Readonly true with Disable false still renders ",disabled: true".
                html.AppendLine(",disabled: " + (c.Disable || c.Readonly).ToString().ToLower());
                // On each change the handler clears the hidden select, marks every option whose
                // value matches an entry in data.arr, then triggers change so listeners on the
                // hidden select see the new selection.
                html.AppendLine(",on: function(data){");
                // GetJqueryElement is emitted as a JavaScript expression in front of .val, so it
                // must evaluate to the hidden select's jQuery object.
                html.AppendFormat("   {0}.val('');", c.GetJqueryElement());
                html.AppendLine("     if(data.arr){");
                html.AppendLine("         for(var i=0;i<data.arr.length;i++){");
                // Each chosen value is placed inside a double-quoted attribute selector, so it is
                // matched against the option value exactly.
                html.AppendFormat("           {0}.find('option[value=\"'+data.arr[i].value+'\"]').prop('selected',true)", c.GetJqueryElement());
                html.AppendLine("         }");
                html.AppendLine("     }");
                html.AppendFormat("     {0}.change();", c.GetJqueryElement());
                html.AppendLine("}");
                html.AppendLine("});");
                // This pushes onto a page-level xmlSelectList array, which must already exist when
                // the script runs. Other page scripts can then find the widget by control ID.
                html.AppendLine("xmlSelectList.push({\"ID\":\"" + c.ID + "\",\"xmSelect\":xmlElem});");
                html.AppendLine("});");
                html.AppendLine("</script>");
                return html.ToString();
            }
            // A null control yields an empty string.
            return "";
        }
        /// <summary>
        /// 获取LayUI 的列表（多选）需要的脚本
        /// </summary>
        private static MyDictionary<string, ScriptType> Get_ChosenListDisable_RequiredScriptList()
        {
            // The base LayUI list is extended with xm-select.js, which xmSelect.render in the
            // markup depends on.
            var dic = Get_LayUI_RequiredScriptList();
            dic.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/xm-select.js", ScriptType.javascript);
            return dic;
        }
        #endregion

        #region 双图片文本
        /// <summary>
        /// 转层Html(返回所有脚本+Html)
        /// </summary> 
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.DoubleImageAndTexts c)
        {
            // Forwarding means the extension form and the static form always produce the same
            // pair.
            return ToHtml(c);
        }
        /// <summary>
        /// 转层Html(返回所有脚本+Html)
        /// </summary> 
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.DoubleImageAndTexts c)
        {
            // The script list and the markup are built independently; the list adds the cropper
            // assets to the uploader scripts.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_DoubleImageAndTexts_RequiredScriptList(), Get_DoubleImageAndTexts_ToHtml(c));
        }
        /// <summary>
        /// 获取对象输出Html
        /// </summary>
        /// <param name="c">控件</param>
        private static string Get_DoubleImageAndTexts_ToHtml(UIContextBase.DoubleImageAndTexts c)
        {
            if (c != null)
            {
                // The stored value is trimmed, with null treated as empty, and parsed by
                // GetListValue into rows carrying Image, SelectedImage and Texts. Each row becomes
                // one list item below.
                IList<DoubleImageAndTextsListModel> value_list = UIContextBase.DoubleImageAndTexts.GetListValue((c.Value ?? "").Trim());//值列表
                // shtml collects the server-rendered items for the existing value and is passed to
                // the uploader as its initial list content.
                StringBuilder shtml = new StringBuilder();
                if (value_list != null && value_list.Count > 0)
                {
                    foreach (DoubleImageAndTextsListModel item in value_list)
                    {
                        // Each item has a left column with two image boxes and a right column for
                        // the text fields, followed by a delete link. Elements use names suffixed
                        // with the control ID instead of ids, because they repeat once per item
                        // and the serializer finds them by name.
                        shtml.Append("<li class=\"layui-upload-item layui-row layui-col-space5\" style=\"width:calc(100% - 12px);border: 1px solid #d1d1d1;\">")
                                .Append("<div class=\"layui-col-xs12 layui-col-sm4 layui-col-md3 layui-col-lg2\">")
                                .Append("<div class=\"layui-upload-imagebox layui-col-xs12 layui-col-sm12 layui-col-md12 layui-col-lg12\" style=\"margin-bottom:5px;\">")
                                .AppendFormat("<img name=\"UploaderImage{0}\" src=\"{1}\" class=\"layui-upload-image\" border=\"0\"", c.ID, HttpUtility.HtmlAttributeEncode(item.Image))
                                .Append(" onerror=\"javascript:this.style.display='none';this.onerror=null;\"")
                                .Append(" onload=\"javascript:DrawImage(this,200,200);\" />")
                                .Append("<div class=\"img_move layui-icon\">" + IconHelper.snowflake.ToString() + "</div>")
                                .Append("<div class=\"img_change layui-icon\">" + IconHelper.picture.ToString() + "</div>")
                                .Append(c.IsCrop ? "<div class=\"img_edit layui-icon\" name=\"UploaderImage0_Cropbtn" + c.ID + "\">" + IconHelper.edit.ToString() + "</div>" : "")
                                .Append("</div>")
                                .Append("<div class=\"layui-upload-imagebox layui-col-xs12 layui-col-sm12 layui-col-md12 layui-col-lg12\">")
                                .AppendFormat("<img name=\"UploaderSelectedImage{0}\" src=\"{1}\" class=\"layui-upload-image\" border=\"0\"", c.ID, HttpUtility.HtmlAttributeEncode(item.SelectedImage))
                                .Append(" onerror=\"javascript:this.style.display='none';this.onerror=null;\"")
                                .Append(" onload=\"javascript:DrawImage(this,200,200);\" />")
                                .Append("<div class=\"img_change layui-icon\">" + IconHelper.picture.ToString() + "</div>")
                                .Append(c.IsCrop ? "<div class=\"img_edit layui-icon\" name=\"UploaderImage1_Cropbtn" + c.ID + "\">" + IconHelper.edit.ToString() + "</div>" : "")
                                .Append("</div>")
                                .Append("</div>")
                                .Append("<div class=\"layui-col-xs12 layui-col-sm8 layui-col-md9 layui-col-lg10\">");
                        // The fields come from the control's Texts definition, and the item's
                        // texts fill them by position. With three definitions and item texts
                        // ["a","b"], the third field is empty, and any extra item texts are
                        // dropped.
                        if (c.Texts != null)
                        {
                            for (int i = 0; i < c.Texts.Count; i++)
                            {
                                string v = "";
                                // When item.Texts is null, the null-conditional count is null, the
                                // comparison is false, and v stays empty.
                                if ((item.Texts?.Count) > i)
                                {
                                    v = HttpUtility.HtmlEncode(item.Texts[i]);
                                }
                                if (c.Texts[i].IsTextArea)
                                {
                                    shtml.Append("<div class=\"layui-upload-textbox\">")
                                        .AppendFormat("<textarea type=\"text\" name=\"UploaderText_{0}\" placeholder=\"{1}\" class=\"layui-textarea\" autocomplete=\"off\"", c.ID, c.Texts[i].Title)
                                        .Append(string.Format(" maxlength=\"{0}\"", c.Texts[i].MaxLength));
                                    if (c.Readonly)
                                    {
                                        shtml.Append(" readonly=\"readonly\"");
                                    }
                                    if (c.Disable)
                                    {
                                        shtml.Append(" disabled=\"disabled\"");
                                    }
                                    shtml.Append(">" + v + "</textarea>")
                                        .Append("</div>");
                                }
                                else
                                {
                                    // Index 1 of the format is the encoded value and index 2 is
                                    // the title placeholder.
                                    shtml.Append("<div class=\"layui-upload-textbox\">")
                                        .AppendFormat("<input type=\"text\" name=\"UploaderText_{0}\" placeholder=\"{2}\" class=\"layui-input\" value=\"{1}\" autocomplete=\"off\"", c.ID, v, c.Texts[i].Title)
                                        .Append(string.Format(" maxlength=\"{0}\"", c.Texts[i].MaxLength));
                                    if (c.Readonly)
                                    {
                                        shtml.Append(" readonly=\"readonly\"");
                                    }
                                    if (c.Disable)
                                    {
                                        shtml.Append(" disabled=\"disabled\"");
                                    }
                                    shtml.Append(" />")
                                        .Append("</div>");
                                }
                            }
                        }
                        // Each item gets its own delete link. Its click is handled by a delegated
                        // handler bound once on the list box, so links added later work too.
                        shtml.Append("</div>")
                            .Append("<div class=\"layui-upload-linkbox layui-col-xs12 layui-col-sm12 layui-col-md12 layui-col-lg12\" style=\"display: flex; padding: 5px 10px; height: auto;\">")
                            .AppendFormat("<a href=\"javascript:void(0);\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>", c.ID)
                            .Append("</div>")
                            .Append("</li>");
                    }

                }
                // This suffix, together with the control ID, makes the generated function names
                // unique, so two controls or a repeated render do not overwrite each other's
                // functions.
                string randownjs = NumberHelper.RndDateTimeNum();
                bool isremoteimage = false;
                // js runs after a new upload and appends one fresh item. The item is built inside
                // a single-quoted JavaScript string, which is why the onerror quotes below are
                // written as \\'.
                StringBuilder js = new StringBuilder();
                js.AppendFormat("         $(\"#Uploadershowbox{0}\").append($('", c.ID);
                js.Append("<li class=\"layui-upload-item layui-row layui-col-space5\" style=\"width:calc(100% - 12px);border: 1px solid #d1d1d1;\">")
                    .Append("<div class=\"layui-col-xs12 layui-col-sm4 layui-col-md3 layui-col-lg2\">")
                    .Append("<div class=\"layui-upload-imagebox layui-col-xs12 layui-col-sm12 layui-col-md12 layui-col-lg12\" style=\"margin-bottom:5px;\">")
                    .AppendFormat("<img name=\"UploaderImage{0}\" src=\"'+data.filename+'\" class=\"layui-upload-image\" border=\"0\"", c.ID)
                    .Append(" onerror=\"javascript:this.style.display=\\'none\\';this.onerror=null;\"")
                    .Append(" onload=\"javascript:DrawImage(this,200,200);\" />")
                    .Append("<div class=\"img_move layui-icon\">" + IconHelper.snowflake.ToString() + "</div>")
                    .Append("<div class=\"img_change layui-icon\">" + IconHelper.picture.ToString() + "</div>")
                    .Append(c.IsCrop ? "<div class=\"img_edit layui-icon\" name=\"UploaderImage0_Cropbtn" + c.ID + "\">" + IconHelper.edit.ToString() + "</div>" : "")
                    .Append("</div>")
                    .Append("<div class=\"layui-upload-imagebox layui-col-xs12 layui-col-sm12 layui-col-md12 layui-col-lg12\">")
                    .AppendFormat("<img name=\"UploaderSelectedImage{0}\" src=\"\" class=\"layui-upload-image\" border=\"0\"", c.ID)
                    .Append(" onerror=\"javascript:this.style.display=\\'none\\';this.onerror=null;\"")
                    .Append(" onload=\"javascript:DrawImage(this,200,200);\" />")
                    .Append("<div class=\"img_change layui-icon\">" + IconHelper.picture.ToString() + "</div>")
                    .Append(c.IsCrop ? "<div class=\"img_edit layui-icon\" name=\"UploaderImage1_Cropbtn" + c.ID + "\">" + IconHelper.edit.ToString() + "</div>" : "")
                    .Append("</div>")
                    .Append("</div>")
                    .Append("<div class=\"layui-col-xs12 layui-col-sm8 layui-col-md9 layui-col-lg10\">");
                // The new item receives one empty field per text definition, so its Texts array
                // has the same length as in existing items.
                if (c.Texts != null)
                {
                    for (int i = 0; i < c.Texts.Count; i++)
                    {
                        string v = "";
                        if (c.Texts[i].IsTextArea)
                        {
                            js.Append("<div class=\"layui-upload-textbox\">")
                                .AppendFormat("<textarea type=\"text\" name=\"UploaderText_{0}\" placeholder=\"{2}\" class=\"layui-textarea\" value=\"{1}\" autocomplete=\"off\"", c.ID, v, c.Texts[i].Title)
                                .Append(string.Format(" maxlength=\"{0}\"", c.Texts[i].MaxLength));
                            if (c.Readonly)
                            {
                                js.Append(" readonly=\"readonly\"");
                            }
                            if (c.Disable)
                            {
                                js.Append(" disabled=\"disabled\"");
                            }
                            js.Append("></textarea>")
                                .Append("</div>");
                        }
                        else
                        {
                            js.Append("<div class=\"layui-upload-textbox\">")
                                .AppendFormat("<input type=\"text\" name=\"UploaderText_{0}\" placeholder=\"{2}\" class=\"layui-input\" value=\"{1}\" autocomplete=\"off\"", c.ID, v, c.Texts[i].Title, i)
                                .Append(string.Format(" maxlength=\"{0}\"", c.Texts[i].MaxLength));
                            if (c.Readonly)
                            {
                                js.Append(" readonly=\"readonly\"");
                            }
                            if (c.Disable)
                            {
                                js.Append(" disabled=\"disabled\"");
                            }
                            js.Append(" />")
                                .Append("</div>");
                        }
                    }
                }
                js.Append("</div>")
                    .Append("<div class=\"layui-upload-linkbox layui-col-xs12 layui-col-sm12 layui-col-md12 layui-col-lg12\" style=\"display: flex; padding: 5px 10px; height: auto;\">")
                    .AppendFormat("<a href=\"javascript:void(0);\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>", c.ID)
                    .Append("</div>")
                    .Append("</li>");
                // This closes the string literal and the append call begun at the start of js.
                js.AppendFormat("'));" + Environment.NewLine);
                // The clearing div is removed and re-appended so it always stays after the newest
                // item.
                js.AppendFormat("         $(\"#Uploadershowbox{0}\").find(\"#Uploaderdivclear{0}\").remove();" + Environment.NewLine, c.ID);
                js.AppendFormat("         $(\"#Uploadershowbox{0}\").append('<div id=\"Uploaderdivclear{0}\" style=\"clear:both;\"></div>');" + Environment.NewLine, c.ID);
                js.Append("  $(\"#Uploadershowbox" + c.ID + "\").show(100);" + Environment.NewLine);
                // Rerunning the serializer puts the new row into the hidden value, and form.render
                // restyles the newly inserted inputs.
                js.Append("  DoubleImageAndTexts_" + c.ID + "_get_" + randownjs + "();" + Environment.NewLine);
                js.Append("layui.use('form', function(){layui.form.render();});");
                // after runs once along with the control and wires up sorting, deletion,
                // serialization and change tracking for the list box.
                StringBuilder after = new StringBuilder();
                // Sortable makes the li items reorderable by dragging .img_move only. onEnd
                // reserializes, so the JSON order follows the on-screen order.
                after.AppendFormat("var sortable = Sortable.create($('#Uploadershowbox{0}')[0],", c.ID)
                    .AppendLine("{draggable:'li',animation:150,handle:'.img_move',onEnd:function(){")
                    .AppendLine("   DoubleImageAndTexts_" + c.ID + "_get_" + randownjs + "();")
                    .AppendLine("}")
                    .Append("}")
                    .AppendLine(");");
                // The delete binder attaches a delegated click on the box. It removes the clicked
                // item only when the element given as text, which is the hidden field #ID, is not
                // disabled, and then reserializes.
                after.Append("function Uploaderdelimagetext_" + c.ID + "_list_" + randownjs + "(that,text,box){" + Environment.NewLine);
                after.Append("     $(box).on(\"click\",that,function(){" + Environment.NewLine);
                after.Append("         if(!$(text).prop(\"disabled\")){" + Environment.NewLine);
                after.Append("             $(this).parents(\"li\").eq(0).remove();" + Environment.NewLine);
                after.Append("             DoubleImageAndTexts_" + c.ID + "_get_" + randownjs + "();" + Environment.NewLine);
                after.Append("         }" + Environment.NewLine);
                after.Append("     });" + Environment.NewLine);
                after.Append("}" + Environment.NewLine);
                // The serializer walks each li in document order and collects the main image src,
                // the selected image src and all text values into one object per item. It stores
                // JSON such as [{"Image":"a.png","SelectedImage":"b.png","Texts":["x","y"]}] in
                // the hidden field and shows or hides the box based on the count.
                after.Append("function DoubleImageAndTexts_" + c.ID + "_get_" + randownjs + "(){" + Environment.NewLine);
                after.Append("     var data=[];" + Environment.NewLine);
                after.Append("     $(\"#Uploadershowbox" + c.ID + "\").find(\"li\").each(function(index, element) {" + Environment.NewLine);
                after.Append("             data.push({" + Environment.NewLine);
                after.Append("                 \"Image\":$(element).find(\"img[name='UploaderImage" + c.ID + "']\").attr(\"src\")" + Environment.NewLine);
                after.Append("                 ,\"SelectedImage\":$(element).find(\"img[name='UploaderSelectedImage" + c.ID + "']\").attr(\"src\")" + Environment.NewLine);
                after.AppendFormat("           ,\"Texts\":$(element).find(\"[name='UploaderText_{0}']\").map(function(){{return $(this).val();}}).get()" + Environment.NewLine, c.ID);
                after.Append("             });" + Environment.NewLine);
                after.Append("     });" + Environment.NewLine);
                after.Append("     " + c.GetJqueryElement() + ".val(JSON.stringify(data));" + Environment.NewLine);
                after.Append("     if(data.length>0){$(\"#Uploadershowbox" + c.ID + "\").show(100);}else{$(\"#Uploadershowbox" + c.ID + "\").hide();}" + Environment.NewLine);
                after.Append("}" + Environment.NewLine);
                // The change binder listens on the box for changes from inputs and textareas,
                // which fire on blur rather than on each keystroke. It then serializes once
                // immediately, so the hidden value is rebuilt from the rendered items on load.
                after.Append("function DoubleImageAndTexts_" + c.ID + "_bind_" + randownjs + "(that,box){" + Environment.NewLine);
                after.Append("     $(box).on(\"change\",that,function(){" + Environment.NewLine);
                after.Append("        DoubleImageAndTexts_" + c.ID + "_get_" + randownjs + "();" + Environment.NewLine);
                after.Append("     });" + Environment.NewLine);
                after.Append("     DoubleImageAndTexts_" + c.ID + "_get_" + randownjs + "();" + Environment.NewLine);
                after.Append("}" + Environment.NewLine);
                // Both binders are invoked right away with this control's selectors. Delegation on
                // the box lets later-appended items work without rebinding.
                after.AppendFormat("    DoubleImageAndTexts_{0}_bind_" + randownjs + "(\"li input,li textarea\",\"#Uploadershowbox{0}\");" + Environment.NewLine, c.ID);
                after.AppendFormat("    Uploaderdelimagetext_{0}_list_" + randownjs + "(\"a[name='Uploaderdel{0}']\",\"#{0}\",\"#Uploadershowbox{0}\");" + Environment.NewLine, c.ID);
                // With no stored rows, the empty box starts hidden; the serializer shows it again
                // once an item exists.
                if (value_list == null || value_list.Count == 0)
                {
                    after.AppendFormat("         $(\"#Uploadershowbox{0}\").hide();" + Environment.NewLine, c.ID);
                }
                if (isremoteimage)
                {
                    after.AppendFormat("    Uploaderremoteimglist(\"#Uploaderremote{0}\",\"#Uploadershowbox{0} li .layui-upload-imagebox\",\"{1}\",\"{2}\",\"{3}\",\"{4}\"", c.ID, "img.layui-upload-image", "src", CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploaderRemote"), (int)c.UploadType);
                    after.Append(",function(data,li,index,count){");
                    after.Append("       $(li).find(\"img.layui-upload-image\").hide().attr(\"src\",data.filename).show(100);" + Environment.NewLine);
                    after.Append("         DoubleImageAndTexts_" + c.ID + "_get_" + randownjs + "();" + Environment.NewLine);
                    after.Append("       loadTips(\"第\"+index+\"张图片转存成功，总共\"+count+\"张图！\",null,false,null,true);" + Environment.NewLine);
                    after.Append("    }," + c.GetJqueryElement() + Environment.NewLine);
                    after.Append(");" + Environment.NewLine);
                }
                // The crop handler is delegated on the list box and covers both crop buttons of
                // every item, including ones appended later.
                if (c.IsCrop)
                {
                    after.AppendLine();
                    after.AppendFormat("$(\"#Uploadershowbox{0}\").on(\"click\",\"[name='UploaderImage0_Cropbtn{0}'],[name='UploaderImage1_Cropbtn{0}']\",function()", c.ID);
                    after.AppendLine("{");
                    after.Append("var liimg= $(this).parents(\".layui-upload-imagebox\").eq(0).find(\".layui-upload-image\");");
                    after.Append("var src= liimg.attr('src');");
                    // The button name picks the size: the selected-image button uses SelectedWidth
                    // and SelectedHeight, the other uses Width and Height, and a value of zero or
                    // below becomes null. With Width 300, Height 200 and SelectedWidth 0, the main
                    // crop saves 300 by 200 and the selected crop gets a null width.
                    after.AppendFormat("var currWidth = $(this).attr(\"name\")==\"UploaderImage1_Cropbtn{0}\"?{1}:{2};", c.ID, c.SelectedWidth <= 0 ? "null" : c.SelectedWidth.ToString(), c.Width <= 0 ? "null" : c.Width.ToString());
                    after.AppendFormat("var currHeight = $(this).attr(\"name\")==\"UploaderImage1_Cropbtn{0}\"?{1}:{2};", c.ID, c.SelectedHeight <= 0 ? "null" : c.SelectedHeight.ToString(), c.Height <= 0 ? "null" : c.Height.ToString());
                    after.AppendLine();
                    // Cropping is skipped when the image has no src, for example a selected image
                    // that was never uploaded.
                    after.AppendLine("if(typeof(src)!='undefined'&&src!=null&&src!=''){");
                    after.AppendLine("layui.use([\"croppers\"], function () {");
                    after.AppendLine("var croppers = layui.croppers;");
                    after.AppendLine("croppers.render({");
                    after.AppendLine("area: ['900px', '600px']");
                    after.AppendLine(",saveW: currWidth");
                    after.AppendLine(",saveH: currHeight");
                    if (c.Scale)
                    {
                        // With Scale set, the crop box is locked to width divided by height, such
                        // as 300/200 giving 1.5, and falls back to 1 when either size is null.
                        after.AppendLine(",mark: (currWidth==null||currHeight==null?1:currWidth/currHeight)");
                    }
                    // The upload data object holds the upload type as a number, followed by the
                    // UploadHelper.GetCookieValue text inserted unquoted after a comma. That text
                    // must therefore be a valid JavaScript key-value fragment.
                    after.AppendFormat(", data:{{\"uploadtype\":{0}{1}}}", (int)c.UploadType, "," + UploadHelper.GetCookieValue());
                    after.AppendLine(", imgUrl: src");
                    // Cropped images are posted to the same JqueryUploader endpoint that the
                    // uploader uses.
                    after.AppendFormat(", url: \"{0}\"", CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploader"));
                    after.AppendLine();
                    after.AppendLine(", done: function (url) { ");
                    // On success the image is briefly hidden, given the returned URL, and faded
                    // back in.
                    after.Append("liimg.hide().attr(\"src\",url).show(100);");
                    // Rerunning the serializer writes the cropped image's new src to the hidden
                    // value.
                    after.Append("    DoubleImageAndTexts_" + c.ID + "_get_" + randownjs + "();");
                    after.AppendLine("}");
                    after.AppendLine("});");
                    after.AppendLine("});");
                    after.AppendLine("}");
                    after.AppendLine("});");
                }
                // This snippet runs after an .img_change upload. It relies on the variables that
                // and data being in scope where the uploader inserts it. The trailing serializer call
                // rebuilds the stored JSON.
                StringBuilder onchange = new StringBuilder()
                    .Append("that.parents(\".layui-upload-imagebox\").eq(0).find(\".layui-upload-image\").attr(\"src\",data.filename).show(100);")
                    .Append("DoubleImageAndTexts_" + c.ID + "_get_" + randownjs + "();");
                // Get_Uploader_UploadHtml builds the final markup from the existing items, the
                // new-item script, the one-time script, the ".img_change" selector and the
                // onchange snippet. Its positional arguments must keep this order to match that
                // method's parameters.
                StringBuilder shtml_out = new StringBuilder();
                shtml_out.Append(Get_Uploader_UploadHtml(c.ID,
                                    c.Name, c.Title, c.Value, false, c.MaxLength, c.Param, c.Class, c.Readonly,
                                    c.Disable, isremoteimage, shtml.ToString(), true,
                                    c.UploadType, js.ToString(), after.ToString(), true, ".img_change", onchange.ToString()));

                return shtml_out.ToString();
            }
            return "";
        }
        /// <summary>
        /// 获取LayUI 的LayUIUploaderList需要的脚本（可重写）
        /// </summary>
        private static MyDictionary<string, ScriptType> Get_DoubleImageAndTexts_RequiredScriptList()
        {
            // The uploader's script list is extended with the cropper stylesheets and scripts,
            // which the croppers.render call in the crop handler needs.
            MyDictionary<string, ScriptType> dic = Get_Uploader_RequiredScriptList();
            dic.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/css/publish.css", ScriptType.css);
            dic.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/cropper/cropper.css", ScriptType.css);
            dic.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/cropper/cropper.js", ScriptType.javascript);
            dic.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/croppers.js", ScriptType.javascript);
            return dic;
        }
        #endregion

        #region 双文本列表类型
        /// <summary>
        /// 转层Html(返回所有脚本+Html)
        /// </summary> 
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.DoubleTextList c)
        {
            // Forwarding means the extension form and the static form always produce the same
            // pair.
            return ToHtml(c);
        }
        /// <summary>
        /// 转层Html(返回所有脚本+Html)
        /// </summary> 
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.DoubleTextList c)
        {
            // The script list and the markup are built by the DoubleTextList helpers and returned
            // together as one pair.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_DoubleTextList_RequiredScriptList(), Get_DoubleTextList_ToHtml(c));
        }
        #endregion
    }
}
