/*
 * Renders four xmSelect-based pickers as HTML plus an inline script: a multi-select, a paged
 * remote multi-select, a single select and a paged remote single select. The public ToLayHtml
 * extensions forward to ToHtml overloads, and each overload pairs a Get_*_RequiredScriptList
 * result (the scripts needed) with the markup from the matching Get_*_ToHtml builder. Every
 * builder writes three things: a hidden native select that carries the posted value, an empty div
 * where xmSelect draws the visible widget, and a document-ready script. That script's on callback
 * copies the widget's choices back into the hidden select and fires its change event. Options come
 * from DictionaryList or ChosenDisableList; in the Ajax variants with FunMode.String they come
 * instead from an IChosenSelectAjaxHelper created by reflection from Param, which also supplies
 * the search URL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using static Lanravia.UIContextBase;

namespace Lanravia
{
    public static partial class LayUIContextExtensions
    {
        #region 下拉列表
        /// <summary>
        /// Builds the local multi-select. Only options whose keys appear in Value are written into
        /// the hidden select, in the order they appear in Value. Every option, selected or not,
        /// goes into the JSON data that xmSelect renders. A null control yields an empty string.
        /// </summary>
        private static string Get_ChosenList_ToHtml(ChosenList c)
        {
            if (c != null)
            {
                StringBuilder html = new StringBuilder();
                html.Append("<div");
                // The wrapper div appends "Box" to both Name and ID so it never clashes with the
                // select. The select takes the bare Name and ID and is the element the form posts.
                html.AppendFormat(" name=\"{0}Box\" id=\"{1}Box\"", c.Name, c.ID);
                if (!string.IsNullOrWhiteSpace(c.Class))
                {
                    html.AppendFormat(" class=\"layui-form-select {0}\"", " " + c.Class);
                }
                else
                {
                    html.Append(" class=\"layui-form-select\"");
                }
                html.Append(">");
                // The native select sits inside a hidden div and only carries posted values and
                // change events; users see the xmSelect widget drawn into the sibling div.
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
                // lay-ignore keeps LayUI's form module from restyling this select, which leaves
                // xmSelect as the only visible control. multiple lets the select hold several
                // selected options at once.
                html.Append(" multiple=\"true\" lay-ignore");
                string title = "";
                // One title serves two places: HTML-encoded as the select placeholder, and
                // script-escaped as the widget's tips. A blank or whitespace-only Title falls back
                // to the fixed prompt.
                if (string.IsNullOrWhiteSpace(c.Title))
                {
                    title = "Please Select Some Options";
                }
                else
                {
                    title = c.Title;
                }
                html.AppendFormat(" placeholder=\"{0}\"", EncodingHelper.ControlEncode(title));
                html.Append(">");

                List<SelectOption> xmSelectOptionList = new List<SelectOption>();
                // Value is a comma-separated key list, and a null Value becomes a single empty
                // entry. For Value "b,a" the list is ["b","a"], so key "b" gets position 0 and key
                // "a" gets position 1.
                List<string> valueStringToList = (c.Value ?? "").Split(',').ToList();
                // Maps each matched option to its position in Value so the selected options can be
                // written in Value's order instead of the dictionary's order. IndexOf returns the
                // first match, so two entries resolving to the same position would make Add throw
                // an ArgumentException.
                Dictionary<long, string> selectOptionDic = new Dictionary<long, string>();
                // String and Dictionary modes share this path. String mode differs only in first
                // loading DictionaryList from Param, so SetParam must run before DictionaryList is
                // read.
                if (c.FunMode == Enum.FunMode.String || c.FunMode == Enum.FunMode.Dictionary)
                {
                    if (c.FunMode == Enum.FunMode.String && !string.IsNullOrWhiteSpace(c.Param))
                    {
                        // In String mode, Param is evaluated into a string dictionary and passed to
                        // SetParam before DictionaryList is read below.
                        c.SetParam(EvalHelper.Eval<Dictionary<string, string>>("", c.Param));
                    }
                    // A null or empty DictionaryList leaves both the hidden select and the widget
                    // data without options.
                    if (c.DictionaryList != null && c.DictionaryList.Count > 0)
                    {
                        foreach (var item in c.DictionaryList)
                        {
                            // Keys are compared as whole list entries, so key "1" matches an entry
                            // "1" but not "10".
                            int selectIndex = valueStringToList.IndexOf(item.Key.ToString());
                            if (selectIndex > -1)
                            {
                                selectOptionDic.Add(selectIndex, "<option selected=\"selected\" value=\"" + EncodingHelper.ControlEncode(item.Key) + "\">" + EncodingHelper.ControlEncode(item.Value) + "</option>");
                                // The widget data entries carry the label in name and the key in
                                // value; the on callback below reads data.arr[i].name and
                                // data.arr[i].value back out of them.
                                xmSelectOptionList.Add(new SelectOption { name = item.Value, value = item.Key, selected = true, disabled = false });
                            }
                            else
                            {
                                xmSelectOptionList.Add(new SelectOption { name = item.Value, value = item.Key, selected = false, disabled = false });
                            }
                        }
                    }
                }
                else if (c.FunMode == Enum.FunMode.ChosenDisableList)
                {
                    if (c.ChosenDisableList != null && c.ChosenDisableList.Count > 0)
                    {
                        foreach (var item in c.ChosenDisableList)
                        {
                            // Disabled entries skip the Value lookup entirely. They are never
                            // preselected, even when their key appears in Value, and they never
                            // reach the hidden select.
                            if (!item.Disabled)
                            {
                                int selectIndex = valueStringToList.IndexOf(item.Value.ToString());
                                if (selectIndex > -1)
                                {
                                    selectOptionDic.Add(selectIndex, "<option selected=\"selected\" value=\"" + EncodingHelper.ControlEncode(item.Value) + "\">" + EncodingHelper.ControlEncode(item.Title) + "</option>");
                                    xmSelectOptionList.Add(new SelectOption { name = item.Title, value = item.Value, selected = true, disabled = false });
                                }
                                else
                                {
                                    xmSelectOptionList.Add(new SelectOption { name = item.Title, value = item.Value, selected = false, disabled = false });
                                }
                            }
                            else
                            {
                                // A disabled entry still appears in the widget list, flagged
                                // disabled so it cannot be picked.
                                xmSelectOptionList.Add(new SelectOption { name = item.Title, value = item.Value, selected = false, disabled = true });
                            }
                        }
                    }
                }
                // Worked example: Value "b,a" with dictionary order a, b stores {1: option a, 0:
                // option b}, and ordering by position emits option b then option a. Keys in Value
                // that match no option produce nothing.
                html.Append(string.Join("", selectOptionDic.OrderBy(m => m.Key).Select(m => m.Value)));
                html.AppendLine("</select>");
                html.Append("</div>");
                // xmSelect renders into this empty div. Its id, ID plus "_SelectBox", is the el
                // selector used in the script below.
                html.AppendFormat("<div id=\"{0}_SelectBox\"></div>", c.ID);
                html.AppendLine("</div>");
                html.AppendLine("<script language=\"javascript\" type=\"text/javascript\">");
                // Waiting for document ready guarantees that the hidden select and the target div
                // both exist before xmSelect.render looks them up.
                html.AppendLine("$(document).ready(function(){");
                html.AppendLine("var xmlElem=xmSelect.render({");
                html.Append("el: '#" + c.ID + "_SelectBox'");
                // The title goes through UI.GetJavaEscapeValue because it lands inside script text
                // rather than HTML.
                html.AppendLine(",tips: " + UI.GetJavaEscapeValue(title));
                html.AppendLine(",filterable: true");
                // The full option list, including unselected and disabled entries, is embedded as
                // JSON, so filtering (filterable) runs in the browser without server calls.
                html.AppendLine(",data: " + JsonHelper.ToJsonString(xmSelectOptionList));
                // Readonly and Disable both map to the widget's single disabled flag. ToLower
                // turns C#'s "True"/"False" into the JavaScript literals true/false.
                html.AppendLine(",disabled: " + (c.Disable || c.Readonly).ToString().ToLower());
                // On every change, the callback removes all options from the hidden select and
                // re-adds one selected option per chosen item, in the widget's order. It then
                // triggers change so listeners bound to the select see the new value. The
                // c.GetJqueryElement() text is written into the script as the target of these
                // calls.
                html.AppendLine(",on: function(data){");
                html.AppendFormat("   {0}.find('option').remove();", c.GetJqueryElement());
                html.AppendLine("     if(data.arr){");
                html.AppendLine("         for(var i=0;i<data.arr.length;i++){");
                html.AppendFormat("           {0}.append($('<option selected=\"selected\"></option>').val(data.arr[i].value).text(data.arr[i].name));", c.GetJqueryElement());
                html.AppendLine("         }");
                html.AppendLine("     }");
                html.AppendFormat("     {0}.change();", c.GetJqueryElement());
                html.AppendLine("}");
                // Worked example: Value ",3,5," trims to "3,5" and splits to ["3","5"]. A null or
                // empty Value gives [""]. The widget preselects the items whose values are in this
                // list.
                html.AppendLine(",initValue:" + (c.Value ?? "").Trim(',').Split(',').Lanravia_ToJsonString() + "");
                html.AppendLine(",done:function(){ ");
                html.AppendLine("}");
                html.AppendLine("});");
                // Registers the widget instance under its control ID in xmlSelectList, so that
                // array must already exist in page script before this runs.
                html.AppendLine("xmlSelectList.push({\"ID\":\"" + c.ID + "\",\"xmSelect\":xmlElem});");
                html.AppendLine("});");
                html.AppendLine("</script>");
                return html.ToString();
            }
            return "";
        }

        /// <summary>
        /// Returns the base LayUI script list with xm-select.js under PublicScriptPath added; the
        /// single-select variant reuses this same list.
        /// </summary>
        private static MyDictionary<string, Enum.ScriptType> Get_ChosenList_RequiredScriptList()
        {
            var requiredScriptList = Get_LayUI_RequiredScriptList();
            requiredScriptList.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/xm-select.js", Enum.ScriptType.javascript);
            return requiredScriptList;
        }

        /// <summary>
        /// Extension entry point for the paged remote multi-select. The returned pair holds the
        /// required scripts as Key and the markup as Value.
        /// </summary>
        public static KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToLayHtml(this ChosenListAjax c)
        {
            return LayUIContextExtensions.ToHtml(c);
        }

        public static KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(ChosenListAjax c)
        {
            // The script list and the markup are built independently; neither call depends on the
            // other.
            return new KeyValuePair<MyDictionary<string, Enum.ScriptType>, string>(Get_ChosenListAjax_RequiredScriptList(), Get_ChosenListAjax_ToHtml(c));
        }

        /// <summary>
        /// Multi-select whose options can be searched page by page on the server. In String mode, the
        /// type named in Param supplies both the URL and the labels for the current values.
        /// </summary>
        private static string Get_ChosenListAjax_ToHtml(ChosenListAjax c)
        {
            // The summary above covers String mode. In Dictionary and ChosenDisableList modes, the
            // same local option lists as the plain multi-select are used, but the result is
            // rendered with paging.
            if (c != null)
            {
                // api stays null outside String mode. A null api selects the local option branches
                // below and the local on callback in the script.
                IChosenSelectAjaxHelper api = null;
                if (c.FunMode == Enum.FunMode.String)
                {
                    // GetTypeAndParam splits Param into a type name (Key) and an argument string
                    // (Value). The type is loaded by name through AssemblyHelper and built with
                    // Activator.CreateInstance, so it needs a parameterless constructor, and the
                    // cast throws InvalidCastException unless the type implements
                    // IChosenSelectAjaxHelper.
                    KeyValuePair<string, string> KeyAndParam = IChosenSelectAjaxHelper.GetTypeAndParam(c.Param);
                    api = (IChosenSelectAjaxHelper)Activator.CreateInstance(AssemblyHelper.GetAssemblyType(KeyAndParam.Key));
                    if (api != null)
                    {
                        // SetApiParams runs before GetTitleSelectedList and GetApiUrl are called
                        // further down, so both see the parsed arguments.
                        api.SetApiParams(KeyAndParam.Value);
                    }
                }
                StringBuilder html = new StringBuilder();
                html.Append("<div");
                html.AppendFormat(" name=\"{0}Box\" id=\"{1}Box\"", c.Name, c.ID);
                if (!string.IsNullOrWhiteSpace(c.Class))
                {
                    html.AppendFormat(" class=\"layui-form-select {0}\"", " " + c.Class);
                }
                else
                {
                    html.Append(" class=\"layui-form-select\"");
                }
                html.Append(">");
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
                // Besides the hidden wrapper div, the select itself is also styled display:none
                // here.
                html.Append(" multiple=\"true\" lay-ignore style=\"display:none;\"");
                string title = "";
                if (string.IsNullOrWhiteSpace(c.Title))
                {
                    title = "Please Select Some Options";
                }
                else
                {
                    title = c.Title;
                }
                html.AppendFormat(" placeholder=\"{0}\"", EncodingHelper.ControlEncode(title));
                html.Append(">");
                // A placeholder option with an empty value and selectedIndex attribute 0 comes
                // first. The remote on callback later clears it with html(''); the local callback
                // keeps it and only deselects it.
                html.Append("<option value=\"\" selected=\"selected\" selectedIndex=\"" + 0.ToString() + "\">" + EncodingHelper.ControlEncode(title) + "</option>");
                List<SelectOption> xmSelectOptionList = new List<SelectOption>();
                if (api != null)
                {
                    // In remote mode, only the current values are known at render time, so the
                    // helper is asked for their labels. Each returned item becomes a selected
                    // option in the hidden select and a data entry that keeps the item's own
                    // selected and disabled flags. All other options arrive from the server as the
                    // user searches or pages.
                    var selectLists = api.GetTitleSelectedList(c.Value);
                    if (selectLists != null && selectLists.Count > 0)
                    {
                        foreach (var item in selectLists)
                        {
                            html.AppendFormat("<option selected=\"selected\" value=\"{0}\">{1}</option>", EncodingHelper.ControlEncode(item.value), EncodingHelper.ControlEncode(item.name));
                            xmSelectOptionList.Add(new SelectOption { name = item.name, value = item.value, selected = item.selected, disabled = item.disabled });
                        }
                    }
                }
                else if (c.FunMode == Enum.FunMode.Dictionary)
                {
                    if (c.FunMode == Enum.FunMode.String && !string.IsNullOrWhiteSpace(c.Param))
                    {
                        c.SetParam(EvalHelper.Eval<Dictionary<string, string>>("", c.Param));
                    }
                    if (c.DictionaryList != null && c.DictionaryList.Count > 0)
                    {
                        foreach (var item in c.DictionaryList)
                        {
                            // Membership is tested by wrapping both sides in commas. For Value
                            // "3,15" the text is ",3,15,", so key "15" finds ",15," but key "5"
                            // finds no ",5,". Selected options are emitted in dictionary order
                            // here, not Value order.
                            if (("," + c.Value + ",").IndexOf("," + item.Key.ToString() + ",") > -1)
                            {
                                html.AppendFormat("<option selected=\"selected\" value=\"{0}\">{1}</option>", EncodingHelper.ControlEncode(item.Key), EncodingHelper.ControlEncode(item.Value));
                                xmSelectOptionList.Add(new SelectOption { name = item.Value, value = item.Key, selected = true, disabled = false });
                            }
                            else
                            {
                                xmSelectOptionList.Add(new SelectOption { name = item.Value, value = item.Key, selected = false, disabled = false });
                            }
                        }
                    }
                }
                else if (c.FunMode == Enum.FunMode.ChosenDisableList)
                {
                    if (c.ChosenDisableList != null && c.ChosenDisableList.Count > 0)
                    {
                        foreach (var item in c.ChosenDisableList)
                        {
                            // As in the local multi-select, disabled entries are never preselected
                            // and are not written to the hidden select.
                            if (!item.Disabled)
                            {
                                if (("," + c.Value + ",").IndexOf("," + item.Value.ToString() + ",") > -1)
                                {
                                    html.AppendFormat("<option selected=\"selected\" value=\"{0}\">{1}</option>", EncodingHelper.ControlEncode(item.Value), EncodingHelper.ControlEncode(item.Title));
                                    xmSelectOptionList.Add(new SelectOption { name = item.Title, value = item.Value, selected = true, disabled = false });
                                }
                                else
                                {
                                    xmSelectOptionList.Add(new SelectOption { name = item.Title, value = item.Value, selected = false, disabled = false });
                                }
                            }
                            else
                            {
                                xmSelectOptionList.Add(new SelectOption { name = item.Title, value = item.Value, selected = false, disabled = true });
                            }
                        }
                    }
                }
                html.Append("</select>");
                html.Append("</div>");
                // The widget container id is ID plus "_Select", and the el selector below targets
                // it.
                html.AppendFormat("<div id=\"{0}_Select\"></div>", c.ID);
                html.AppendLine("</div>");
                html.AppendLine("<script language=\"javascript\" type=\"text/javascript\">");
                html.AppendLine("$(document).ready(function(){");
                // The widget instance is held in a variable named after the control ID, local to
                // the ready callback. Unlike the local variants, it is not pushed onto
                // xmlSelectList.
                html.AppendLine("var " + c.ID + "_xmSelect=xmSelect.render({");
                html.Append("el: '#" + c.ID + "_Select'");
                html.AppendLine(",tips: " + UI.GetJavaEscapeValue(title));
                html.AppendLine(",filterable: true");
                // paging splits the dropdown list into pages, and autoRow lets the selected labels
                // wrap across rows.
                html.AppendLine(",paging: true");
                html.AppendLine(",autoRow: true");
                if (api != null)
                {
                    // remoteSearch and pageRemote hand both keyword filtering and paging to
                    // remoteMethod, so each search term or page change triggers a server request.
                    html.AppendLine(",remoteSearch: true,pageRemote: true");
                    html.AppendLine(",remoteMethod: function(val, cb, show, pageIndex){");
                    // Posts the page index and keyword to the helper's URL. On success,
                    // msg.content.data becomes the option list and msg.content.pageSize is passed
                    // as the second argument of cb.
                    html.AppendLine("postdata('" + api.GetApiUrl() + "',{'page':pageIndex,'keyWord':val,selected:null},function(msg){");
                    html.AppendLine("\tif(msg.success) { ");
                    html.AppendLine("\t\tcb(msg.content.data, msg.content.pageSize);");
                    // When the reply asks for login, msg.content opens in a 90% by 90% window and
                    // the list is cleared with cb([], 0).
                    html.AppendLine("\t} else if(msg.isNeedLogin){ ");
                    html.AppendLine("\t\twindow.OpenHtml(msg.content,'90%','90%');cb([], 0);");
                    html.AppendLine("\t} else { ");
                    // Any other unsuccessful reply shows msg.showMessage and msg.content through
                    // Alert, then clears the list.
                    html.AppendLine("\t\tAlert(msg.showMessage,3,msg.content,false,'error');cb([], 0);");
                    html.AppendLine("\t} ");
                    html.AppendLine("} ,true,true ,function(){");
                    html.AppendLine("},function(textStatus, errorThrown){");
                    // The transport-failure callback also calls cb([], 0), so a failed request
                    // still ends with an empty list rather than leaving the widget waiting.
                    html.AppendLine("\tcb([], 0);");
                    html.AppendLine("});");
                    html.AppendLine("}");
                    html.AppendLine(",on: function(data){");
                    // The hidden select holds only what the widget has chosen, so it is emptied
                    // with html('') and rebuilt from data.arr. Each option is marked selected and
                    // given a selectedIndex attribute of its 1-based position, which follows the
                    // placeholder's 0.
                    html.AppendFormat("   {0}.html('');", c.GetJqueryElement());
                    html.AppendLine("     if(data.arr){");
                    html.AppendLine("         for(var i=0;i<data.arr.length;i++){");
                    html.AppendFormat("           {0}.append($('<option selected=\"selected\"></option>').attr('selectedIndex',(i+1)).val(data.arr[i].value).text(data.arr[i].name))", c.GetJqueryElement());
                    html.AppendLine("         }");
                    html.AppendLine("     }");
                    html.AppendFormat("     {0}.change();", c.GetJqueryElement());
                    html.AppendLine("}");
                }
                else
                {
                    html.AppendLine(",on: function(data){");
                    // val('') clears the current selection. For each chosen item, the callback
                    // reuses the option with that value or appends a new one. This matters because
                    // unselected local options exist only in the widget data, not in the select,
                    // until they are first chosen.
                    html.AppendFormat("   {0}.val('');", c.GetJqueryElement());
                    html.AppendLine("     if(data.arr){");
                    html.AppendLine("         for(var i=0;i<data.arr.length;i++){");
                    html.AppendFormat("           let currSelectOption = {0}.find('option[value=\"'+data.arr[i].value+'\"]');", c.GetJqueryElement());
                    html.AppendFormat("           if(currSelectOption.length==0){{ currSelectOption=$('<option></option>').val(data.arr[i].value).text(data.arr[i].name).appendTo({0}); }}", c.GetJqueryElement());
                    html.Append("           currSelectOption.prop('selected',true);");
                    html.Append("           currSelectOption.attr('selectedIndex',(i+1));");
                    html.AppendLine("         }");
                    html.AppendLine("     }");
                    html.AppendFormat("     {0}.change();", c.GetJqueryElement());
                    html.AppendLine("}");
                }
                // data holds the helper's labelled current values in remote mode, or the full
                // local option list otherwise.
                html.AppendLine(",data: " + JsonHelper.ToJsonString(xmSelectOptionList));
                html.AppendLine(",disabled: " + (c.Disable || c.Readonly).ToString().ToLower());
                // A null Value is treated as an empty list string.
                html.AppendLine(",initValue:" + (c.Value ?? "").Trim(',').Split(',').Lanravia_ToJsonString() + "");
                // done is an empty callback; xmSelect calls it after rendering.
                html.AppendLine(",done:function(){ ");
                html.AppendLine("}");
                html.AppendLine("});");
                html.AppendLine("});");
                html.AppendLine("</script>");
                return html.ToString();
            }
            return "";
        }

        /// <summary>
        /// Returns the same script set as the local multi-select: base LayUI scripts plus
        /// xm-select.js.
        /// </summary>
        private static MyDictionary<string, Enum.ScriptType> Get_ChosenListAjax_RequiredScriptList()
        {
            var requiredScriptList = Get_LayUI_RequiredScriptList();
            requiredScriptList.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/xm-select.js", Enum.ScriptType.javascript);
            return requiredScriptList;
        }
        #endregion

        #region 单选下拉框
        /// <summary>
        /// Extension entry point for the single select; it forwards to the ToHtml overload below.
        /// </summary>
        public static KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToLayHtml(this ChosenSelect c)
        {
            return LayUIContextExtensions.ToHtml(c);
        }

        public static KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(ChosenSelect c)
        {
            return new KeyValuePair<MyDictionary<string, Enum.ScriptType>, string>(Get_ChosenSelect_RequiredScriptList(), Get_ChosenSelect_ToHtml(c));
        }

        /// <summary>
        /// Builds the local single select. Unlike the multi-select, every enabled and disabled
        /// option is written into the hidden select, because the on callback only toggles selected
        /// on existing options found by value and never creates them.
        /// </summary>
        private static string Get_ChosenSelect_ToHtml(ChosenSelect c)
        {
            if (c != null)
            {
                StringBuilder html = new StringBuilder();
                html.Append("<div");
                html.AppendFormat(" name=\"{0}Box\" id=\"{1}Box\"", c.Name, c.ID);
                if (!string.IsNullOrWhiteSpace(c.Class))
                {
                    html.AppendFormat(" class=\"layui-form-select {0}\"", " " + c.Class);
                }
                else
                {
                    html.Append(" class=\"layui-form-select\"");
                }
                html.Append(">");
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
                // No multiple attribute is set, so the browser keeps at most one option selected.
                html.Append(" lay-ignore ");
                string title = "";
                if (string.IsNullOrWhiteSpace(c.Title))
                {
                    // The single-select default prompt asks for one option where the multi-select
                    // asks for some.
                    title = "Please Select One Option";
                }
                else
                {
                    title = c.Title;
                }
                html.AppendFormat(" placeholder=\"{0}\"", EncodingHelper.ControlEncode(title));
                html.Append(">");
                // The placeholder option has an empty value and is marked selected. Under the HTML
                // selectedness rules for a single select, a later option also marked selected
                // takes over, so a match in Value replaces the placeholder.
                html.Append("<option value=\"\" selected=\"selected\">" + EncodingHelper.ControlEncode(title) + "</option>");
                List<SelectOption> xmSelectOptionList = new List<SelectOption>();
                if (c.FunMode == Enum.FunMode.String || c.FunMode == Enum.FunMode.Dictionary)
                {
                    if (c.FunMode == Enum.FunMode.String && !string.IsNullOrWhiteSpace(c.Param))
                    {
                        c.SetParam(EvalHelper.Eval<Dictionary<string, string>>("", c.Param));
                    }
                    if (c.DictionaryList != null && c.DictionaryList.Count > 0)
                    {
                        foreach (var item in c.DictionaryList)
                        {
                            // Value is compared to the key with ==, so one whole value must match.
                            // A comma list such as "a,b" matches nothing, and the placeholder
                            // stays selected.
                            if (c.Value == item.Key)
                            {
                                html.AppendFormat("<option selected=\"selected\" value=\"{0}\">{1}</option>", EncodingHelper.ControlEncode(item.Key), EncodingHelper.ControlEncode(item.Value));
                                xmSelectOptionList.Add(new SelectOption { name = item.Value, value = item.Key, selected = true, disabled = false });
                            }
                            else
                            {
                                html.AppendFormat("<option value=\"{0}\">{1}</option>", EncodingHelper.ControlEncode(item.Key), EncodingHelper.ControlEncode(item.Value));
                                xmSelectOptionList.Add(new SelectOption { name = item.Value, value = item.Key, selected = false, disabled = false });
                            }
                        }
                    }
                }
                else if (c.FunMode == Enum.FunMode.ChosenDisableList)
                {
                    if (c.ChosenDisableList != null && c.ChosenDisableList.Count > 0)
                    {
                        foreach (var item in c.ChosenDisableList)
                        {
                            if (!item.Disabled)
                            {
                                if (c.Value == item.Value)
                                {
                                    html.AppendFormat("<option selected=\"selected\" value=\"{0}\">{1}</option>", EncodingHelper.ControlEncode(item.Value), EncodingHelper.ControlEncode(item.Title));
                                    xmSelectOptionList.Add(new SelectOption { name = item.Title, value = item.Value, selected = true, disabled = false });
                                }
                                else
                                {
                                    html.AppendFormat("<option value=\"{0}\">{1}</option>", EncodingHelper.ControlEncode(item.Value), EncodingHelper.ControlEncode(item.Title));
                                    xmSelectOptionList.Add(new SelectOption { name = item.Title, value = item.Value, selected = false, disabled = false });
                                }
                            }
                            else
                            {
                                // Disabled entries also carry the disabled attribute in the hidden
                                // select, so they cannot be selected there either.
                                html.AppendFormat("<option value=\"{0}\" disabled=\"disabled\">{1}</option>", EncodingHelper.ControlEncode(item.Value), EncodingHelper.ControlEncode(item.Title));
                                xmSelectOptionList.Add(new SelectOption { name = item.Title, value = item.Value, selected = false, disabled = true });
                            }
                        }
                    }
                }
                html.AppendLine("</select>");
                html.Append("</div>");
                html.AppendFormat("<div id=\"{0}_Select\"></div>", c.ID);
                html.AppendLine("</div>");
                html.AppendLine("<script language=\"javascript\" type=\"text/javascript\">");
                html.AppendLine("$(document).ready(function(){");
                html.AppendLine("var xmlElem=xmSelect.render({");
                html.Append("el: '#" + c.ID + "_Select'");
                html.AppendLine(",tips: " + UI.GetJavaEscapeValue(title));
                html.AppendLine(",filterable: true");
                // radio limits the widget to one choice, and clickClose closes the dropdown as
                // soon as a choice is made.
                html.AppendLine(",radio: true,clickClose: true");
                // The label model shows the chosen item as plain text, with empty left and right
                // wrappers and ", " as the separator.
                html.AppendLine(",model:{label: {type: 'text',text:{left: '',right: '',separator: ', ',},}}");
                html.AppendLine(",data: " + JsonHelper.ToJsonString(xmSelectOptionList));
                html.AppendLine(",disabled: " + (c.Disable || c.Readonly).ToString().ToLower());
                html.AppendLine(",on: function(data){");
                // val('') resets the select to the empty-valued placeholder. The matching option
                // is then selected by value, and radio mode leaves at most one item in data.arr.
                // If the value has no option, the placeholder remains, so the select posts an
                // empty value.
                html.AppendFormat("   {0}.val('');", c.GetJqueryElement());
                html.AppendLine("     if(data.arr){");
                html.AppendLine("         for(var i=0;i<data.arr.length;i++){");
                html.AppendFormat("           {0}.find('option[value=\"'+data.arr[i].value+'\"]').prop('selected',true)", c.GetJqueryElement());
                html.AppendLine("         }");
                html.AppendLine("     }");
                html.AppendFormat("     {0}.change();", c.GetJqueryElement());
                html.AppendLine("}");
                html.AppendLine("});");
                // As with the local multi-select, the instance is registered in xmlSelectList
                // under the control ID.
                html.AppendLine("xmlSelectList.push({\"ID\":\"" + c.ID + "\",\"xmSelect\":xmlElem});");
                html.AppendLine("});");
                html.AppendLine("</script>");
                return html.ToString();
            }
            return "";
        }

        /// <summary>
        /// A single select needs exactly the same scripts as the local multi-select, so it reuses
        /// that list.
        /// </summary>
        private static MyDictionary<string, Enum.ScriptType> Get_ChosenSelect_RequiredScriptList()
        {
            return Get_ChosenList_RequiredScriptList();
        }
        #endregion

        #region 异步单选下拉框
        /// <summary>
        /// Extension entry point for the paged remote single select; it forwards to the ToHtml
        /// overload below.
        /// </summary>
        public static KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToLayHtml(this ChosenSelectAjax c)
        {
            return LayUIContextExtensions.ToHtml(c);
        }

        public static KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(ChosenSelectAjax c)
        {
            // Pairs the xm-select script list with the remote single-select markup.
            return new KeyValuePair<MyDictionary<string, Enum.ScriptType>, string>(Get_ChosenSelectAjax_RequiredScriptList(), Get_ChosenSelectAjax_ToHtml(c));
        }

        /// <summary>
        /// Builds the remote single select. In String mode, an IChosenSelectAjaxHelper created from
        /// Param supplies the label for the current value and the search URL. Other modes use the
        /// local option lists with paging. A null control yields an empty string.
        /// </summary>
        private static string Get_ChosenSelectAjax_ToHtml(ChosenSelectAjax c)
        {
            if (c != null)
            {
                IChosenSelectAjaxHelper api = null;
                if (c.FunMode == Enum.FunMode.String)
                {
                    // Same reflection sequence as the remote multi-select: split Param, load the
                    // named type, create it, then hand it the argument string.
                    KeyValuePair<string, string> KeyAndParam = IChosenSelectAjaxHelper.GetTypeAndParam(c.Param);
                    api = (IChosenSelectAjaxHelper)Activator.CreateInstance(AssemblyHelper.GetAssemblyType(KeyAndParam.Key));
                    if (api != null)
                    {
                        api.SetApiParams(KeyAndParam.Value);
                    }
                }
                StringBuilder html = new StringBuilder();
                html.Append("<div");
                html.AppendFormat(" name=\"{0}Box\" id=\"{1}Box\"", c.Name, c.ID);
                if (!string.IsNullOrWhiteSpace(c.Class))
                {
                    html.AppendFormat(" class=\"layui-form-select {0}\"", " " + c.Class);
                }
                else
                {
                    html.Append(" class=\"layui-form-select\"");
                }
                html.Append(">");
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
                // The select is hidden twice, by the wrapper div and by its own display:none
                // style, and it has no multiple attribute.
                html.Append(" lay-ignore style=\"display:none;\"");
                string title = "";
                if (string.IsNullOrWhiteSpace(c.Title))
                {
                    title = "Please Select One Option";
                }
                else
                {
                    title = c.Title;
                }
                html.AppendFormat(" placeholder=\"{0}\"", EncodingHelper.ControlEncode(title));
                html.Append(">");
                // The empty-valued placeholder comes first, so with no matched option the select
                // posts an empty value.
                html.Append("<option value=\"\" selected=\"selected\">" + EncodingHelper.ControlEncode(title) + "</option>");
                List<SelectOption> xmSelectOptionList = new List<SelectOption>();
                if (api != null)
                {
                    // The helper resolves labels for the current Value. Each returned item is
                    // written as a selected option and as a data entry, and more options load from
                    // the server on search or paging.
                    var selectLists = api.GetTitleSelectedList(c.Value);
                    if (selectLists != null && selectLists.Count > 0)
                    {
                        foreach (var item in selectLists)
                        {
                            html.AppendFormat("<option selected=\"selected\" value=\"{0}\">{1}</option>", EncodingHelper.ControlEncode(item.value), EncodingHelper.ControlEncode(item.name));
                            xmSelectOptionList.Add(new SelectOption { name = item.name, value = item.value, selected = item.selected, disabled = item.disabled });
                        }
                    }
                }
                else if (c.FunMode == Enum.FunMode.Dictionary)
                {
                    if (c.FunMode == Enum.FunMode.String && !string.IsNullOrWhiteSpace(c.Param))
                    {
                        c.SetParam(EvalHelper.Eval<Dictionary<string, string>>("", c.Param));
                    }
                    if (c.DictionaryList != null && c.DictionaryList.Count > 0)
                    {
                        foreach (var item in c.DictionaryList)
                        {
                            // Exact == comparison against Value, as in the local single select.
                            if (c.Value == item.Key)
                            {
                                html.AppendFormat("<option selected=\"selected\" value=\"{0}\">{1}</option>", EncodingHelper.ControlEncode(item.Key), EncodingHelper.ControlEncode(item.Value));
                                xmSelectOptionList.Add(new SelectOption { name = item.Value, value = item.Key, selected = true, disabled = false });
                            }
                            else
                            {
                                html.AppendFormat("<option value=\"{0}\">{1}</option>", EncodingHelper.ControlEncode(item.Key), EncodingHelper.ControlEncode(item.Value));
                                xmSelectOptionList.Add(new SelectOption { name = item.Value, value = item.Key, selected = false, disabled = false });
                            }
                        }
                    }
                }
                else if (c.FunMode == Enum.FunMode.ChosenDisableList)
                {
                    if (c.ChosenDisableList != null && c.ChosenDisableList.Count > 0)
                    {
                        foreach (var item in c.ChosenDisableList)
                        {
                            // Enabled entries are compared to Value; disabled ones are written
                            // with the disabled attribute and never preselected.
                            if (!item.Disabled)
                            {
                                if (c.Value == item.Value)
                                {
                                    html.AppendFormat("<option selected=\"selected\" value=\"{0}\">{1}</option>", EncodingHelper.ControlEncode(item.Value), EncodingHelper.ControlEncode(item.Title));
                                    xmSelectOptionList.Add(new SelectOption { name = item.Title, value = item.Value, selected = true, disabled = false });
                                }
                                else
                                {
                                    html.AppendFormat("<option value=\"{0}\">{1}</option>", EncodingHelper.ControlEncode(item.Value), EncodingHelper.ControlEncode(item.Title));
                                    xmSelectOptionList.Add(new SelectOption { name = item.Title, value = item.Value, selected = false, disabled = false });
                                }
                            }
                            else
                            {
                                html.AppendFormat("<option value=\"{0}\" disabled=\"disabled\">{1}</option>", EncodingHelper.ControlEncode(item.Value), EncodingHelper.ControlEncode(item.Title));
                                xmSelectOptionList.Add(new SelectOption { name = item.Title, value = item.Value, selected = false, disabled = true });
                            }
                        }
                    }
                }
                html.Append("</select>");
                html.Append("</div>");
                html.AppendFormat("<div id=\"{0}_Select\"></div>", c.ID);
                html.AppendLine("</div>");
                html.AppendLine("<script language=\"javascript\" type=\"text/javascript\">");
                html.AppendLine("$(document).ready(function(){");
                // The instance is stored in a variable named after the control ID, local to the
                // ready callback, and is not added to xmlSelectList.
                html.AppendLine("var " + c.ID + "_xmSelect=xmSelect.render({");
                html.Append("el: '#" + c.ID + "_Select'");
                html.AppendLine(",tips: " + UI.GetJavaEscapeValue(title));
                html.AppendLine(",filterable: true");
                html.AppendLine(",paging: true");
                html.AppendLine(",autoRow: true");
                // Paging and autoRow are combined with radio and clickClose, so a paged list still
                // yields one choice and closes after it.
                html.AppendLine(",radio: true,clickClose: true");
                if (api != null)
                {
                    // Remote search and remote paging both go through remoteMethod, which is built
                    // the same way as in the remote multi-select.
                    html.AppendLine(",remoteSearch: true,pageRemote: true");
                    html.AppendLine(",remoteMethod: function(val, cb, show, pageIndex){");
                    // The reply handling matches the multi-select: success feeds content.data and
                    // content.pageSize to cb, a login request opens a window, and errors alert and
                    // clear the list.
                    html.AppendLine("postdata('" + api.GetApiUrl() + "',{'page':pageIndex,'keyWord':val,selected:null},function(msg){");
                    html.AppendLine("\tif(msg.success) { ");
                    html.AppendLine("\t\tcb(msg.content.data, msg.content.pageSize);");
                    html.AppendLine("\t} else if(msg.isNeedLogin){ ");
                    html.AppendLine("\t\twindow.OpenHtml(msg.content,'90%','90%');cb([], 0);");
                    html.AppendLine("\t} else { ");
                    html.AppendLine("\t\tAlert(msg.showMessage,3,msg.content,false,'error');cb([], 0);");
                    html.AppendLine("\t} ");
                    html.AppendLine("} ,true,true ,function(){");
                    html.AppendLine("},function(textStatus, errorThrown){");
                    html.AppendLine("\tcb([], 0);");
                    html.AppendLine("});");
                    html.AppendLine("}");
                    html.AppendLine(",on: function(data){");
                    // The hidden select is rebuilt from the widget's choice with html(''), which
                    // also removes the placeholder. No selectedIndex attribute is added here,
                    // unlike the remote multi-select.
                    html.AppendFormat("   {0}.html('');", c.GetJqueryElement());
                    html.AppendLine("     if(data.arr){");
                    html.AppendLine("         for(var i=0;i<data.arr.length;i++){");
                    html.AppendFormat("           {0}.append($('<option selected=\"selected\"></option>').val(data.arr[i].value).text(data.arr[i].name))", c.GetJqueryElement());
                    html.AppendLine("         }");
                    html.AppendLine("     }");
                    html.AppendFormat("     {0}.change();", c.GetJqueryElement());
                    html.AppendLine("}");
                }
                else
                {
                    html.AppendLine(",on: function(data){");
                    // val('') resets to the placeholder, and the chosen value's option is
                    // selected. Every local option was already written into the select, so none
                    // need creating.
                    html.AppendFormat("   {0}.val('');", c.GetJqueryElement());
                    html.AppendLine("     if(data.arr){");
                    html.AppendLine("         for(var i=0;i<data.arr.length;i++){");
                    html.AppendFormat("           {0}.find('option[value=\"'+data.arr[i].value+'\"]').prop('selected',true)", c.GetJqueryElement());
                    html.AppendLine("         }");
                    html.AppendLine("     }");
                    html.AppendFormat("     {0}.change();", c.GetJqueryElement());
                    html.AppendLine("}");
                }
                // data carries the helper's labelled current value in remote mode, or the full
                // local list otherwise.
                html.AppendLine(",data: " + JsonHelper.ToJsonString(xmSelectOptionList));
                html.AppendLine(",disabled: " + (c.Disable || c.Readonly).ToString().ToLower());
                // No initValue is passed here, so preselection in the widget relies entirely on
                // the selected flags inside the data entries.
                html.AppendLine("});");
                html.AppendLine("});");
                html.AppendLine("</script>");
                return html.ToString();
            }
            return "";
        }

        /// <summary>
        /// Returns the base LayUI scripts plus xm-select.js, the same set the other pickers use.
        /// </summary>
        private static MyDictionary<string, Enum.ScriptType> Get_ChosenSelectAjax_RequiredScriptList()
        {
            var requiredScriptList = Get_LayUI_RequiredScriptList();
            requiredScriptList.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/xm-select.js", Enum.ScriptType.javascript);
            return requiredScriptList;
        }
        #endregion
    }
}
