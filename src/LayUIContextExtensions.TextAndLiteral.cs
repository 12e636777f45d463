/*
 * Turns form-control models into LayUI-styled HTML strings. Each control gets a public ToLayHtml
 * extension that calls a static ToHtml. ToHtml pairs the result of the control's
 * Get_X_RequiredScriptList with the markup from its Get_X_ToHtml in one KeyValuePair. Several
 * script getters return null, so callers must accept a null key. A null control yields an empty
 * markup string. The KindEditor, select and CodeMirror renderers also emit inline scripts that run
 * on document ready: they restore values from Base64 or JSON and start the client widget.
 * RadioList and SelectCreatDisable call SetParam on the model while rendering, so rendering
 * changes the model it reads.
 */
using Lanravia.Enum;
using HtmlAgilityPack;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Lanravia
{
    public static partial class LayUIContextExtensions
    {
        /// <summary>
        /// Builds an empty textarea and a document-ready script. The script first fills the
        /// textarea from a Base64 copy of Value, then hands the element to KindEditor. Sending the
        /// content as Base64 keeps quotes, tags and "&lt;/textarea&gt;" in the stored HTML from
        /// breaking the markup or the script. Returns "" for a null control.
        /// </summary>
        private static string Get_KindEditor_ToHtml(UIContextBase.KindEditor c)
        {
            if (c != null)
            {
                StringBuilder buffer = new StringBuilder();
                buffer.Append("<textarea autocomplete=\"off\"");
                buffer.AppendFormat(" name=\"{0}\" id=\"{1}\"", c.Name, c.ID);
                if (c.Readonly)
                {
                    buffer.Append(" readonly=\"readonly\"");
                }
                if (c.Disable)
                {
                    buffer.Append(" disabled=\"disabled\"");
                }
                // A custom class is added after the LayUI base class, so Class "wide" gives
                // class="layui-textarea wide"; an empty Class leaves only the base class.
                if (!string.IsNullOrEmpty(c.Class))
                {
                    buffer.AppendFormat(" class=\"layui-textarea {0}\"", c.Class);
                }
                else
                {
                    buffer.Append(" class=\"layui-textarea\"");
                }
                // Only a positive MaxLength writes the attribute; zero or a negative value leaves
                // the length unlimited.
                if (c.MaxLength > 0)
                {
                    buffer.AppendFormat(" maxlength=\"{0}\"", c.MaxLength);
                }
                // Param is written verbatim as extra attribute text, so it must carry its own
                // leading space and quoting. It is placed before the default style and
                // placeholder.
                if (!string.IsNullOrEmpty(c.Param))
                {
                    buffer.Append(c.Param);
                }
                // The default size is added only when Param has no " style=" text, so the tag gets
                // a single style. For example, Param " style=\"height:400px;\"" suppresses the
                // 220px default. The match is case-sensitive and needs the leading space.
                if ((c.Param ?? "").IndexOf(" style=") == -1)
                {
                    buffer.Append(" style=\"width:100%;height:220px;\"");
                }
                var templatePath = Common.GetRootDirectory() + Common.ScriptPath + "js/";
                // Title is written as the placeholder text.
                buffer.AppendFormat(" placeholder=\"{0}\"", c.Title);
                buffer.Append(">");
                // The element is closed empty on purpose; its content arrives through the Base64
                // line in the ready handler below.
                buffer.Append("</textarea>");
                buffer.Append("<script language=\"javascript\" type=\"text/javascript\">" + Environment.NewLine);
                buffer.Append("$(document).ready(function(){" + Environment.NewLine);
                // Null Value is treated as "". This runs before KindEditor.create in the same
                // handler, so the editor starts from the restored text. It relies on a client-side
                // Base64 object being present on the page.
                buffer.AppendFormat("$(\"#{0}\").val(Base64.decode(\"{1}\"));", c.ID, EncodingHelper.EncodeBase64(c.Value ?? "")).AppendLine();
                // KindEditor.ready is nested inside the jQuery ready handler. The three "});"
                // lines further down close, in order, the create options, KindEditor.ready and the
                // document-ready function.
                buffer.Append("KindEditor.ready(function(K) {" + Environment.NewLine);
                buffer.Append("\tK.create('#" + c.ID + "', {" + Environment.NewLine);


                // The editor loads two stylesheets. One is the prettify stylesheet for code
                // blocks. The other is a per-site template stylesheet whose file name is built
                // from HttpContext.Current.Items["WebInfoId"], plus a random query value so the
                // browser fetches it again each time. This needs an active HTTP request context;
                // without one, HttpContext.Current is null and the line throws.
                List<string> cssList = new List<string>() { templatePath + "kindeditor/plugins/code/prettify.css", templatePath + "kindeditor/template/template_" + System.Web.HttpContext.Current.Items["WebInfoId"] + ".css?t=" + NumberHelper.RndDateTimeNum() };
                // The list is serialized as JSON, so the paths land in the script as a valid
                // JavaScript array literal.
                buffer.AppendFormat("\tcssPath : {0},\n", cssList.Lanravia_ToJsonString());
                var jsPath = Common.GetRootDirectory() + Common.ScriptPath + "js/";
                buffer.Append("jsPath:\"" + jsPath + "\",");
                // The upload, file-manager and template endpoints all come from
                // CommonMvc.GetItemSysApiUrl under "ApiManager", so the editor posts to the system
                // API rather than to a page-relative URL.
                buffer.Append("\tuploadJson : '" + CommonMvc.GetItemSysApiUrl("ApiManager", "kindeditor_uploadjson") + "'," + Environment.NewLine);
                // tokenJson is emitted only when the cached upload configuration turns server
                // upload off. The client-side upload then has a URL from which to request an
                // upload token.
                if (UploadConfigManager.GetConfigByCache().IsUseServerUpload == false)
                {
                    buffer.Append("tokenJson:'" + CommonMvc.GetItemSysApiUrl("ApiManager", "GetUploadToken") + "',");
                }
                buffer.Append("\tfileManagerJson : '" + CommonMvc.GetItemSysApiUrl("ApiManager", "kindeditor_filemanager") + "'," + Environment.NewLine);
                buffer.AppendFormat("\ttemplateManagerJson : '" + CommonMvc.GetItemSysApiUrl("ApiManager", "kindtemplate") + "',\n");
                buffer.Append("\tallowFileManager : true," + Environment.NewLine);
                buffer.Append("\turlType : ''," + Environment.NewLine);
                // afterChange copies the editor's HTML back into the textarea on every edit, so a
                // normal form post submits the edited content instead of the initial value.
                buffer.Append("\tafterChange : function() {" + Environment.NewLine);
                buffer.AppendFormat("\tK('#{0}').val(this.html());" + Environment.NewLine, c.ID);
                buffer.Append("\t}," + Environment.NewLine);
                buffer.Append("\tfilterMode : false" + Environment.NewLine);
                buffer.Append("\t,allowImageUpload : true" + Environment.NewLine);
                buffer.Append("\t,allowImageRemote : true" + Environment.NewLine);
                buffer.Append("\t,allowFileManager : true" + Environment.NewLine);
                buffer.Append("\t,width : \"100%\"" + Environment.NewLine);
                buffer.Append("\t});" + Environment.NewLine);
                buffer.Append("\t});" + Environment.NewLine);
                buffer.Append("\t});" + Environment.NewLine);
                buffer.Append("\t</script>" + Environment.NewLine);
                return buffer.ToString();
            }
            return "";
        }

        /// <summary>
        /// KindEditor needs its core script and the zh_cn language pack. Both are keyed by their
        /// full URL under the site's script folder and marked as JavaScript.
        /// </summary>
        private static MyDictionary<string, ScriptType> Get_KindEditor_RequiredScriptList()
        {
            return new MyDictionary<string, ScriptType>()
            {
                {Common.GetRootDirectory()+Common.ScriptPath+"js/kindeditor/kindeditor.js" ,ScriptType.javascript},
                {Common.GetRootDirectory()+Common.ScriptPath+"js/kindeditor/lang/zh_cn.js" ,ScriptType.javascript}
            };
        }

        /// <summary>
        /// Extension entry point for Literal; it delegates to ToHtml, so both calls return the same
        /// pair.
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.Literal c)
        {
            return ToHtml(c);
        }

        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.Literal c)
        {
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_Literal_RequiredScriptList(), Get_Literal_ToHtml(c));
        }
        /// <summary>
        /// Literal output is just the HTML-encoded Value, so text such as "a&lt;b" shows literally
        /// instead of being parsed as markup. A null control gives "".
        /// </summary>
        private static string Get_Literal_ToHtml(UIContextBase.Literal c)
        {
            if (c != null)
            {
                return EncodingHelper.HtmlEncode(c.Value);
            }
            return "";
        }

        /// <summary>
        /// A plain literal needs no client script, so this returns null rather than an empty
        /// dictionary.
        /// </summary>
        private static MyDictionary<string, ScriptType> Get_Literal_RequiredScriptList()
        {
            return null;
        }

        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.LiteralNotEncoded c)
        {
            return ToHtml(c);
        }

        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.LiteralNotEncoded c)
        {
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_LiteralNotEncoded_RequiredScriptList(), Get_LiteralNotEncoded_ToHtml(c));
        }
        /// <summary>
        /// Unlike Literal, Value is inserted without encoding and is treated as markup. The
        /// wrapping flex div centres it vertically within the available height, so Value
        /// "&lt;b&gt;Hi&lt;/b&gt;" shows bold centred text.
        /// </summary>
        private static string Get_LiteralNotEncoded_ToHtml(UIContextBase.LiteralNotEncoded c)
        {
            if (c != null)
            {
                return "<div style=\"display:flex;align-items: center;height:100%;\">" + c.Value + "</div>";
            }
            return "";
        }

        /// <summary>
        /// No scripts are needed; null means "nothing to load".
        /// </summary>
        private static MyDictionary<string, ScriptType> Get_LiteralNotEncoded_RequiredScriptList()
        {
            return null;
        }

        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.PassWord c)
        {
            return ToHtml(c);
        }

        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.PassWord c)
        {
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_PassWord_RequiredScriptList(), Get_PassWord_ToHtml(c));
        }
        /// <summary>
        /// Writes a LayUI password input using the same attribute order as the other text controls.
        /// The current Value is written into the value attribute through ControlEncode, so an
        /// existing password is pre-filled. autocomplete is switched off for the field.
        /// </summary>
        private static string Get_PassWord_ToHtml(UIContextBase.PassWord c)
        {
            if (c != null)
            {
                StringBuilder buffer = new StringBuilder();
                buffer.Append("<input type=\"password\"");
                buffer.AppendFormat(" name=\"{0}\" id=\"{1}\"", c.Name, c.ID);
                if (c.Readonly)
                {
                    buffer.Append(" readonly=\"readonly\"");
                }
                if (c.Disable)
                {
                    buffer.Append(" disabled=\"disabled\"");
                }
                // A custom class follows the LayUI base class, so Class "short" gives
                // class="layui-input short".
                if (!string.IsNullOrEmpty(c.Class))
                {
                    buffer.AppendFormat(" class=\"layui-input {0}\"", c.Class);
                }
                else
                {
                    buffer.Append(" class=\"layui-input\"");
                }
                if (c.MaxLength > 0)
                {
                    buffer.AppendFormat(" maxlength=\"{0}\"", c.MaxLength);
                }
                // Param is copied verbatim, so it must bring its own leading space. It comes
                // before autocomplete, placeholder and value.
                if (!string.IsNullOrEmpty(c.Param))
                {
                    buffer.Append(c.Param);
                }
                buffer.Append(" autocomplete=\"off\"");
                buffer.AppendFormat(" placeholder=\"{0}\"", c.Title);
                buffer.AppendFormat(" value=\"{0}\"", EncodingHelper.ControlEncode(c.Value));
                buffer.Append(" />");
                return buffer.ToString();
            }
            return "";
        }

        /// <summary>
        /// No extra client scripts are needed for a password box.
        /// </summary>
        private static MyDictionary<string, ScriptType> Get_PassWord_RequiredScriptList()
        {
            return null;
        }

        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.RadioList c)
        {
            return ToHtml(c);
        }
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.RadioList c)
        {
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_RadioList_RequiredScriptList(), Get_RadioList_ToHtml(c));
        }
        /// <summary>
        /// Renders a span wrapper and one radio input per option. All radios share c.Name so the
        /// browser treats them as a single group; the span carries the ID and Title. The option
        /// source depends on FunMode. String and Dictionary use DictionaryList, with keys as
        /// submitted values and entries as labels. ChosenDisableList uses items that carry a Title,
        /// a Value and a Disabled flag. Any other mode, or an empty list, leaves the span empty.
        /// </summary>
        private static string Get_RadioList_ToHtml(UIContextBase.RadioList c)
        {
            if (c != null)
            {
                System.Text.StringBuilder buffer = new System.Text.StringBuilder();
                buffer.AppendFormat("<span id=\"{0}\" title=\"{1}\"", c.ID, c.Title);
                buffer.Append(" style=\"display:inline-block;\"");
                if (!string.IsNullOrEmpty(c.Class))
                {
                    // The span gets "RadioList" plus any custom class. The same custom class is
                    // also repeated on each radio input below.
                    buffer.AppendFormat(" class=\"RadioList {0}\"", c.Class);
                }
                else
                {
                    buffer.Append(" class=\"RadioList\"");
                }
                buffer.Append(">");
                if (c.FunMode == FunMode.String || c.FunMode == FunMode.Dictionary)
                {
                    // In String mode the Param text is evaluated into a dictionary and given to
                    // SetParam before DictionaryList is read, so this step must stay ahead of the
                    // loop. Blank Param skips parsing and uses whatever DictionaryList already
                    // holds.
                    if (c.FunMode == FunMode.String && (!string.IsNullOrWhiteSpace(c.Param)))
                    {

                        c.SetParam(EvalHelper.Eval<Dictionary<string, string>>("", c.Param));
                    }
                    if (c.DictionaryList != null && c.DictionaryList.Count > 0)
                    {
                        foreach (var dic in c.DictionaryList)
                        {
                            buffer.Append("<input type=\"radio\"");
                            buffer.AppendFormat(" name=\"{0}\"", c.Name);
                            if (c.Readonly)
                            {
                                buffer.Append(" readonly=\"readonly\"");
                            }
                            if (c.Disable)
                            {
                                buffer.Append(" disabled=\"disabled\"");
                            }
                            if (!string.IsNullOrEmpty(c.Class))
                            {
                                buffer.AppendFormat(" class=\"{0}\"", c.Class);
                            }
                            // Selection is an exact, case-sensitive string match against the key.
                            // Value "2" with keys "1", "2", "3" checks only the second radio;
                            // Value "02" checks none.
                            if (c.Value == dic.Key)
                            {
                                buffer.Append(" checked=\"checked\"");
                            }
                            // The key goes into value through ControlEncode. The dictionary entry
                            // goes into title, which LayUI shows as the radio's label text.
                            buffer.AppendFormat(" value=\"{0}\"", EncodingHelper.ControlEncode(dic.Key));

                            buffer.Append(" autocomplete=\"off\"");
                            buffer.AppendFormat(" title=\"{0}\" />", dic.Value);
                        }
                    }
                }
                else if (c.FunMode == FunMode.ChosenDisableList && c.ChosenDisableList != null && c.ChosenDisableList.Count > 0)
                {
                    foreach (var dic in c.ChosenDisableList)
                    {
                        buffer.Append("<input type=\"radio\"");
                        buffer.AppendFormat(" name=\"{0}\"", c.Name);
                        if (c.Readonly)
                        {
                            buffer.Append(" readonly=\"readonly\"");
                        }
                        // When the whole control is disabled, every radio is disabled and Value is
                        // read as a comma-separated set. Both sides are wrapped in commas, so
                        // Value "1,10" checks items "1" and "10" but not "0". Without the
                        // wrapping, "1" would also match inside "10".
                        if (c.Disable)
                        {
                            buffer.Append(" disabled=\"disabled\"");
                            if (("," + c.Value + ",").IndexOf("," + dic.Value + ",") > -1)
                            {
                                buffer.Append(" checked=\"checked\"");
                            }
                        }
                        else if (dic.Disabled)
                        {
                            buffer.Append(" disabled=\"disabled\"");
                        }
                        else if (c.Value == dic.Value)
                        {
                            buffer.Append(" checked=\"checked\"");
                        }
                        if (!string.IsNullOrEmpty(c.Class))
                        {
                            buffer.AppendFormat(" class=\"{0}\"", c.Class);
                        }
                        buffer.AppendFormat(" value=\"{0}\"", EncodingHelper.ControlEncode(dic.Value));

                        buffer.Append(" autocomplete=\"off\"");
                        buffer.AppendFormat(" title=\"{0}\" />", dic.Title);
                    }
                }
                buffer.Append("</span>");
                return buffer.ToString();
            }
            return "";
        }

        /// <summary>
        /// The radios are rendered as LayUI form elements, so the common LayUI script set is
        /// required.
        /// </summary>
        private static MyDictionary<string, ScriptType> Get_RadioList_RequiredScriptList()
        {
            return Get_LayUI_RequiredScriptList();
        }

        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.SelectCreatDisable c)
        {
            return ToHtml(c);
        }

        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.SelectCreatDisable c)
        {
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_SelectCreatDisable_RequiredScriptList(), Get_SelectCreatDisable_ToHtml(c));
        }
        /// <summary>
        /// Renders a hidden native select that holds the submitted value, next to a visible
        /// xmSelect widget. The widget offers filtering, single choice and creation of new entries.
        /// When the user picks or types a value, the widget's on handler selects or appends the
        /// matching option in the hidden select and raises change. This keeps the form post and any
        /// change listeners in step. A null control gives "".
        /// </summary>
        private static string Get_SelectCreatDisable_ToHtml(UIContextBase.SelectCreatDisable c)
        {
            if (c != null)
            {
                System.Text.StringBuilder buffer = new System.Text.StringBuilder();
                buffer.Append("<div");
                // The outer wrapper reuses Name and ID with a "Box" suffix, so it does not collide
                // with the select's own name and id.
                buffer.AppendFormat(" name=\"{0}Box\" id=\"{1}Box\"", c.Name, c.ID);
                if (!string.IsNullOrWhiteSpace(c.Class))
                {
                    buffer.AppendFormat(" class=\"layui-form-select {0}\"", " " + c.Class);
                }
                else
                {
                    buffer.Append(" class=\"layui-form-select\"");
                }
                buffer.Append(">");
                // The native select sits in a display:none div and is marked lay-ignore, so LayUI
                // leaves it unstyled. Users see only the xmSelect widget.
                buffer.Append("<div style=\"display:none;\">");
                buffer.AppendFormat("<select name=\"{0}\" id=\"{1}\"", c.Name, c.ID);
                buffer.Append(" autocomplete=\"off\"");
                if (c.Readonly)
                {
                    buffer.Append(" readonly=\"readonly\"");
                }
                if (c.Disable)
                {
                    buffer.Append(" disabled=\"disabled\"");
                }
                buffer.Append(" lay-ignore");
                string txt = "";
                // A blank Title falls back to a fixed prompt. The same text is used for the
                // placeholder, the empty first option and the xmSelect tips.
                if (string.IsNullOrWhiteSpace(c.Title))
                {

                    txt = "Please Select Or Input One Option";
                }
                else
                {
                    txt = c.Title;
                }
                buffer.AppendFormat(" placeholder=\"{0}\"", txt);


                buffer.Append(">");
                // The empty-valued prompt option starts selected. If no other option is marked
                // selected, the form submits "" until the widget chooses a value.
                buffer.Append("<option value=\"\" selected=\"selected\">" + txt + "</option>");
                var selectOptions = new List<SelectOption>();
                if (c.FunMode == FunMode.String || c.FunMode == FunMode.Dictionary)
                {
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    // Param is evaluated into a dictionary, and a null result becomes an empty
                    // dictionary, so the later Any and Add calls have an object to work on.
                    if (!string.IsNullOrWhiteSpace(c.Param))
                    {
                        dic = EvalHelper.Eval<Dictionary<string, string>>("", c.Param) ?? new Dictionary<string, string>();
                    }
                    // A saved Value that is not among the keys is added with itself as label, so a
                    // previously typed entry still appears. For example, options "A" and "B" with
                    // Value "C" gain a third entry "C".
                    if (!string.IsNullOrEmpty(c.Value) && dic.Any(m => m.Key == c.Value) == false)
                    {
                        dic.Add(c.Value, c.Value);
                    }
                    // The option loop below reads only ChosenDisableList. In this mode, options
                    // appear only through what SetParam(dic) leaves in that list.
                    c.SetParam(dic);
                }
                else
                {
                    // When the model already has a list, this is the same list object, so Add
                    // changes the model's own list. A missing list is replaced with an empty one
                    // before a custom Value is appended.
                    var chdis = c.ChosenDisableList ?? new List<ChosenDisableModel>();
                    if (!string.IsNullOrEmpty(c.Value) && chdis.Any(m => m.Value == c.Value) == false)
                    {
                        // A Value not found in the list is added as an enabled item whose title
                        // and value are both Value, mirroring the dictionary branch.
                        chdis.Add(new ChosenDisableModel() { Title = c.Value, Value = c.Value, Disabled = false });
                    }
                    c.SetParam(chdis);
                }
                if (c.ChosenDisableList != null && c.ChosenDisableList.Count > 0)
                {
                    // Each item produces both a native option and a matching SelectOption for the
                    // widget's data, so the hidden select and the widget list the same values in
                    // the same order.
                    foreach (var dic in c.ChosenDisableList)
                    {
                        if (dic.Disabled == false)
                        {
                            // Only an enabled item whose Value matches exactly is marked selected,
                            // in both the option and the SelectOption.
                            if (c.Value == dic.Value)
                            {
                                buffer.AppendFormat("<option selected=\"selected\" value=\"{0}\">{1}</option>", EncodingHelper.ControlEncode(dic.Value), dic.Title);
                                selectOptions.Add(new SelectOption() { name = dic.Title, value = dic.Value, selected = true, disabled = false });
                            }
                            else
                            {
                                buffer.AppendFormat("<option value=\"{0}\">{1}</option>", EncodingHelper.ControlEncode(dic.Value), dic.Title);
                                selectOptions.Add(new SelectOption() { name = dic.Title, value = dic.Value, selected = false, disabled = false });
                            }
                        }
                        else
                        {
                            // Disabled items are listed but can never be selected here, even when
                            // they equal Value.
                            buffer.AppendFormat("<option value=\"{0}\" disabled=\"disabled\">{1}</option>", EncodingHelper.ControlEncode(dic.Value), dic.Title);
                            selectOptions.Add(new SelectOption() { name = dic.Title, value = dic.Value, selected = false, disabled = true });
                        }
                    }
                }
                buffer.AppendLine("</select>");

                buffer.Append("</div>");
                // Empty mount point that xmSelect.render targets through "#" + ID + "_Select".
                buffer.AppendFormat("<div id=\"{0}_Select\"></div>", c.ID);
                buffer.AppendLine("</div>");
                buffer.AppendLine("<script language=\"javascript\" type=\"text/javascript\">");
                buffer.AppendLine("$(document).ready(function(){");
                buffer.AppendLine("var xmlElem=xmSelect.render({");
                buffer.Append("el: '#" + c.ID + "_Select'");
                // The prompt passes through UI.GetJavaEscapeValue, so it is written as an escaped
                // JavaScript value rather than raw text.
                buffer.AppendLine(",tips: " + UI.GetJavaEscapeValue(txt));
                buffer.AppendLine(",filterable: true");
                // Typed text becomes a new option whose name and value are both that text; the on
                // handler then writes it into the hidden select.
                buffer.AppendLine(",create: function(val, arr){return {name: val,value: val}}");
                buffer.AppendLine(",radio: true,clickClose: true");
                buffer.AppendLine(",model:{label: {type: 'text',text:{left: '',right: '',separator: ', ',},}}");
                buffer.AppendLine(",data: " + JsonHelper.ToJsonString(selectOptions));
                // The widget is disabled when the control is Disable or Readonly. bool.ToString()
                // gives "True" or "False", and lower-casing turns that into a JavaScript literal.
                buffer.AppendLine(",disabled: " + (c.Disable || c.Readonly).ToString().ToLower());
                // For each selected item, the handler looks for an option in the hidden select
                // with the same value attribute. An existing option is marked selected; a created
                // value is appended as a new selected option. change() is then fired on the
                // select.
                buffer.AppendLine(",on: function(data){");
                buffer.AppendLine("     if(data.arr){");
                buffer.AppendLine("         for(var i=0;i<data.arr.length;i++){");
                buffer.AppendFormat("           var opt={0}.find('option[value=\"'+data.arr[i].value+'\"]');",c.GetJqueryElement());
                buffer.AppendLine("           if(opt.length>0)");
                buffer.AppendLine("             {");
                buffer.AppendLine("                 opt.prop('selected',true)");
                buffer.AppendLine("             }else{");
                buffer.AppendFormat("             {0}.append('<option selected=\"selected\" value=\"'+data.arr[i].value+'\">'+data.arr[i].value+'</option>');",c.GetJqueryElement());
                buffer.AppendLine("             }");
                buffer.AppendLine("         }");
                buffer.AppendLine("     }");
                buffer.AppendFormat("     {0}.change();",c.GetJqueryElement());
                buffer.AppendLine("}");
                // initValue is a one-element JSON array holding Value, so the widget opens with
                // the saved choice shown.
                buffer.AppendLine(",initValue:" + new List<string>() { c.Value }.Lanravia_ToJsonString());
                buffer.AppendLine("});");
                // The widget is pushed onto a page-level xmlSelectList array with its ID, so other
                // scripts can find it later. The page must define that array before this handler
                // runs.
                buffer.AppendLine("xmlSelectList.push({\"ID\":\"" + c.ID + "\",\"xmSelect\":xmlElem});");
                buffer.AppendLine("});");
                buffer.AppendLine("</script>");
                return buffer.ToString();
            }
            return "";
        }

        /// <summary>
        /// Shares the ChosenList script set, which supplies what this xmSelect markup needs.
        /// </summary>
        private static MyDictionary<string, ScriptType> Get_SelectCreatDisable_RequiredScriptList()
        {
            return Get_ChosenList_RequiredScriptList();
        }

        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.ShowImage c)
        {
            return ToHtml(c);
        }

        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.ShowImage c)
        {
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_ShowImage_RequiredScriptList(), Get_ShowImage_ToHtml(c));
        }
        /// <summary>
        /// Builds a single upload-list item holding an image whose src is the encoded Value. The
        /// image is hidden if it fails to load, and DrawImage is called with 200 and 200 once it
        /// loads. The item is then passed to Get_Uploader_ShowHtml with the control ID, which
        /// supplies the surrounding uploader markup. A null control gives "".
        /// </summary>
        private static string Get_ShowImage_ToHtml(UIContextBase.ShowImage c)
        {
            if (c != null)
            {
                StringBuilder buffer = new StringBuilder();
                buffer.Append("        <li class=\"layui-upload-item\">" + Environment.NewLine);
                buffer.Append("            <div class=\"layui-upload-imagebox\">" + Environment.NewLine);
                // The image id is "ShowImage" plus the control ID, so scripts can find it
                // separately from the control itself.
                buffer.AppendFormat("                <img id=\"ShowImage{0}\" src=\"{1}\" class=\"layui-upload-image\" border=\"0\"", c.ID, EncodingHelper.ControlEncode(c.Value));
                // The error handler clears itself after the first run, so a failing src hides the
                // image once and cannot re-trigger the handler.
                buffer.AppendFormat(" onerror=\"javascript:this.style.display='none';this.onerror=null;\"");
                buffer.AppendFormat(" onload=\"javascript:DrawImage(this,200,200);\" />" + Environment.NewLine);
                buffer.Append("            </div>" + Environment.NewLine);
                buffer.Append("         </li>" + Environment.NewLine);

                StringBuilder buffer2 = new StringBuilder();
                buffer2.Append(Get_Uploader_ShowHtml(c.ID, buffer.ToString()));
                return buffer2.ToString();
            }
            return "";
        }

        /// <summary>
        /// Uses the uploader's script set because the markup comes from Get_Uploader_ShowHtml.
        /// </summary>
        private static MyDictionary<string, ScriptType> Get_ShowImage_RequiredScriptList()
        {
            return Get_Uploader_RequiredScriptList();
        }
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.ShowLink c)
        {
            return ToHtml(c);
        }

        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.ShowLink c)
        {
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_ShowLink_RequiredScriptList(), Get_ShowLink_ToHtml(c));
        }
        /// <summary>
        /// Renders a link that opens in a new tab, with Title as both text and tooltip. Null or
        /// empty Value produces an inert javascript:void(0) href; otherwise Value, passed through
        /// ControlEncode, becomes the href. A null control gives "".
        /// </summary>
        private static string Get_ShowLink_ToHtml(UIContextBase.ShowLink c)
        {
            if (c != null)
            {
                if (string.IsNullOrEmpty(c.Value ?? ""))
                {
                    return string.Format("<a href=\"javascript:void(0);\" target=\"_blank\"  title=\"{1}\">{0}</a>", c.Title, c.Title);
                }
                return string.Format("<a href=\"{1}\" target=\"_blank\" title=\"{2}\">{0}</a>", c.Title, EncodingHelper.ControlEncode(c.Value), c.Title);
            }
            return "";
        }

        /// <summary>
        /// A plain link needs no scripts.
        /// </summary>
        private static MyDictionary<string, ScriptType> Get_ShowLink_RequiredScriptList()
        {
            return null;
        }

        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.Switch c)
        {
            return ToHtml(c);
        }

        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.Switch c)
        {
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_Switch_RequiredScriptList(), Get_Switch_ToHtml(c));
        }
        /// <summary>
        /// Renders a checkbox styled by LayUI as a switch. The value attribute is fixed at "True",
        /// so the field posts "True" only when switched on and is omitted when off. A null control
        /// gives "".
        /// </summary>
        private static string Get_Switch_ToHtml(UIContextBase.Switch c)
        {
            if (c != null)
            {
                StringBuilder buffer = new StringBuilder();
                buffer.Append("<input type=\"checkbox\"");
                buffer.AppendFormat(" name=\"{0}\" id=\"{1}\"", c.Name, c.ID);
                if (c.Readonly)
                {
                    buffer.Append(" readonly=\"readonly\"");
                }
                if (c.Disable)
                {
                    buffer.Append(" disabled=\"disabled\"");
                }
                if (!string.IsNullOrEmpty(c.Class))
                {
                    buffer.AppendFormat(" class=\"{0}\"", c.Class);
                }
                if (c.MaxLength > 0)
                {
                    buffer.AppendFormat(" maxlength=\"{0}\"", c.MaxLength);
                }
                // Comparison is case-insensitive on the text form. Value "True" or "true" checks
                // the switch; "1", "yes" or "" leave it off.
                if (c.Value.ToString().ToLower() == true.ToString().ToLower())
                {
                    buffer.Append(" checked=\"checked\"");
                }
                // The trailing space lets Param be appended straight after lay-skin.
                buffer.Append(" lay-skin=\"switch\" ");
                if (!string.IsNullOrEmpty(c.Param))
                {
                    buffer.Append(c.Param);
                }
                // true.ToString() gives "True", which is the text a switched-on field submits.
                buffer.Append(" value=\"" + true.ToString() + "\"");
                buffer.Append(" autocomplete=\"off\"");
                buffer.AppendFormat(" title=\"{0}\"", c.Title);
                buffer.Append(" />");
                return buffer.ToString();
            }
            return "";
        }

        private static MyDictionary<string, ScriptType> Get_Switch_RequiredScriptList()
        {
            // LayUI renders the switch skin, so its common script set is required.
            return Get_LayUI_RequiredScriptList();
        }

        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.TextArea c)
        {
            return ToHtml(c);
        }

        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.TextArea c)
        {
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_TextArea_RequiredScriptList(), Get_TextArea_ToHtml(c));
        }
        /// <summary>
        /// Plain LayUI textarea with a fixed inline size. Value is HTML-encoded between the tags,
        /// so content such as "&lt;b&gt;" or "&lt;/textarea&gt;" shows as text and cannot end the
        /// element early. No client scripts are needed. A null control gives "".
        /// </summary>
        private static string Get_TextArea_ToHtml(UIContextBase.TextArea c)
        {
            if (c != null)
            {
                StringBuilder buffer = new StringBuilder();
                buffer.Append("<textarea style=\"width:100%; height:80px;\" ");
                buffer.AppendFormat(" name=\"{0}\" id=\"{1}\"", c.Name, c.ID);
                if (c.Readonly)
                {
                    buffer.Append(" readonly=\"readonly\"");
                }
                if (c.Disable)
                {
                    buffer.Append(" disabled=\"disabled\"");
                }
                if (!string.IsNullOrEmpty(c.Class))
                {
                    buffer.AppendFormat(" class=\"layui-textarea {0}\"", c.Class);
                }
                else
                {
                    buffer.Append(" class=\"layui-textarea\"");
                }
                if (c.MaxLength > 0)
                {
                    buffer.AppendFormat(" maxlength=\"{0}\"", c.MaxLength);
                }
                // Param is written verbatim after the class and maxlength attributes and must
                // carry its own leading space.
                if (!string.IsNullOrEmpty(c.Param))
                {
                    buffer.Append(c.Param);
                }
                buffer.Append(" autocomplete=\"off\"");
                buffer.AppendFormat(" placeholder=\"{0}\"", c.Title);
                buffer.Append(">");
                buffer.Append(EncodingHelper.HtmlEncode(c.Value));
                buffer.Append("</textarea>");
                return buffer.ToString();
            }
            return "";
        }

        /// <summary>
        /// A plain textarea needs no scripts.
        /// </summary>
        private static MyDictionary<string, ScriptType> Get_TextArea_RequiredScriptList()
        {
            return null;
        }
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.TextAreaCodeMirror c)
        {
            return ToHtml(c);
        }

        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.TextAreaCodeMirror c)
        {
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_TextAreaCodeMirror_RequiredScriptList(), Get_TextAreaCodeMirror_ToHtml(c));
        }
        /// <summary>
        /// Emits an empty textarea plus a ready script that fills it from Base64 and then asks
        /// layui to load the LanraviaCodeMirror module. The script renders the module onto "#" +
        /// ID. Filling the textarea before rendering means the editor opens with the saved text.
        /// Base64 transport keeps quotes and tags in the code from breaking the markup or the
        /// script. A null control gives "".
        /// </summary>
        private static string Get_TextAreaCodeMirror_ToHtml(UIContextBase.TextAreaCodeMirror c)
        {
            if (c != null)
            {
                StringBuilder buffer = new StringBuilder();
                buffer.Append("<textarea style=\"width:100%; height:80px;\" ");
                buffer.AppendFormat(" name=\"{0}\" id=\"{1}\"", c.Name, c.ID);
                if (c.Readonly)
                {
                    buffer.Append(" readonly=\"readonly\"");
                }
                if (c.Disable)
                {
                    buffer.Append(" disabled=\"disabled\"");
                }
                if (!string.IsNullOrEmpty(c.Class))
                {
                    buffer.AppendFormat(" class=\"layui-textarea {0}\"", c.Class);
                }
                else
                {
                    buffer.Append(" class=\"layui-textarea\"");
                }
                if (c.MaxLength > 0)
                {
                    buffer.AppendFormat(" maxlength=\"{0}\"", c.MaxLength);
                }
                if (!string.IsNullOrEmpty(c.Param))
                {
                    buffer.Append(c.Param);
                }
                buffer.Append(" autocomplete=\"off\"");
                buffer.AppendFormat(" placeholder=\"{0}\"", c.Title);
                buffer.Append(">");
                buffer.Append("</textarea>");
                buffer.AppendLine();
                buffer.AppendLine("<script language=\"javascript\" type=\"text/javascript\">");
                buffer.AppendLine("$(document).ready(function(){");
                // Null Value becomes "" before encoding, so the textarea starts empty instead of
                // failing.
                buffer.AppendFormat("$(\"#{0}\").val(Base64.decode(\"{1}\"));", c.ID, EncodingHelper.EncodeBase64(c.Value ?? "")).AppendLine();
                buffer.AppendLine("    layui.use(['LanraviaCodeMirror'], function(){");
                buffer.AppendLine("    var LanraviaCodeMirror=layui.LanraviaCodeMirror;");
                // The editor instance is held in a variable local to the layui.use callback, so
                // code outside that callback cannot reach it by this name.
                buffer.AppendLine("var "+c.ID+"_LanraviaCodeMirror=LanraviaCodeMirror.render('#" + c.ID + "')");
                buffer.AppendLine("    });");
                buffer.AppendLine("});");
                buffer.AppendLine("</script>");
                return buffer.ToString();
            }
            return "";
        }

        /// <summary>
        /// Starts from the LayUI script set and appends the CodeMirror core, the selection-pointer
        /// addon, the language modes, the LanraviaCodeMirror wrapper and the CodeMirror stylesheet,
        /// in that order. All paths are built from LayUIContext.PublicScriptPath. Add is called
        /// directly on the dictionary returned by Get_LayUI_RequiredScriptList.
        /// </summary>
        private static MyDictionary<string, ScriptType> Get_TextAreaCodeMirror_RequiredScriptList()
        {
            var requiredScriptList = Get_LayUI_RequiredScriptList();
            requiredScriptList.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/LanraviaCodeMirror/codemirror.js", ScriptType.javascript);
            requiredScriptList.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/LanraviaCodeMirror/selection-pointer.js", ScriptType.javascript);
            requiredScriptList.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/LanraviaCodeMirror/xml.js", ScriptType.javascript);//支持XML类型

            requiredScriptList.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/LanraviaCodeMirror/javascript.js", ScriptType.javascript);//支持JavaScript类型
            requiredScriptList.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/LanraviaCodeMirror/css.js", ScriptType.javascript);//支持CSS类型
            requiredScriptList.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/LanraviaCodeMirror/htmlmixed.js", ScriptType.javascript);//支持htmlmixed类型
            requiredScriptList.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/LanraviaCodeMirror/clike.js", ScriptType.javascript);//支持C、C++、Java、C#类型

            requiredScriptList.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/LanraviaCodeMirror/LanraviaCodeMirror.js", ScriptType.javascript);

            requiredScriptList.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/LanraviaCodeMirror/codemirror.css", ScriptType.css);

            return requiredScriptList;
        }
        /// <summary>
        /// Extension entry point for TextAreaEval; it delegates to the ToHtml overload for that
        /// type.
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.TextAreaEval c)
        {
            return ToHtml(c);
        }
    }
}
