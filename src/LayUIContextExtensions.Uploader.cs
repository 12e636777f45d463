/*
 * Builds the HTML and inline jQuery script for LayUI form controls: a multi-line text area, a
 * single-line text box, a UEditor rich-text editor, and upload widgets for APK, Excel and favicon
 * files. Each public ToHtml returns a pair. The Key holds the script and stylesheet references the
 * page must include, or null when none are needed. The Value holds the markup. Each ToLayHtml
 * extension just forwards to the matching ToHtml. Each upload control builds three pieces: the
 * preview item HTML, the JavaScript to run after a successful upload, and the extra binding
 * JavaScript. It then hands them to Get_Uploader_UploadHtml, which wraps them in the shared upload
 * layout and emits the bindUploadBtn calls. GetUploadFileAfterSetName adds optional JavaScript
 * that copies the uploaded file's original name into another field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.UI;

namespace Lanravia
{
    public static partial class LayUIContextExtensions
    {
        #region 文本域多行 TextAreaEval
        /// <summary>
        /// The Key of the returned pair is null because this control needs no extra scripts, so
        /// callers that merge script lists must allow a null Key.
        /// </summary>
        public static KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UIContextBase.TextAreaEval c)
        {
            return new KeyValuePair<MyDictionary<string, Enum.ScriptType>, string>(Get_TextAreaEval_RequiredScriptList(), Get_TextAreaEval_ToHtml(c));
        }

        /// <summary>
        /// Returns an empty string for a null control rather than throwing. Otherwise it writes one
        /// textarea element, adding each attribute only when its flag or value calls for it.
        /// </summary>
        private static string Get_TextAreaEval_ToHtml(UIContextBase.TextAreaEval c)
        {
            if (c != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<textarea style=\"width:100%; height:80px;\" ");
                sb.AppendFormat(" name=\"{0}\" id=\"{1}\"", c.Name, c.ID);
                if (c.Readonly) sb.Append(" readonly=\"readonly\"");
                if (c.Disable) sb.Append(" disabled=\"disabled\"");
                // The layui-textarea class is always present and any custom classes follow it. For
                // example, Class "w50" gives class="layui-textarea w50".
                if (!string.IsNullOrEmpty(c.Class)) sb.AppendFormat(" class=\"layui-textarea {0}\"", c.Class);
                else sb.Append(" class=\"layui-textarea\"");
                // maxlength is written only for positive values, so 0 or a negative MaxLength
                // leaves the field without a length limit.
                if (c.MaxLength > 0) sb.AppendFormat(" maxlength=\"{0}\"", c.MaxLength);
                // Param is appended as raw attribute text with no separator added, so it must
                // begin with its own leading space, for example " data-x=\"1\"".
                if (!string.IsNullOrEmpty(c.Param)) sb.Append(c.Param);
                sb.Append(" autocomplete=\"off\"");
                sb.AppendFormat(" placeholder=\"{0}\"", c.Title);
                sb.Append(">");
                // Stored HTML line breaks are turned back into real newlines before encoding,
                // case-insensitively. For example, "a<BR>b<br />c" becomes "a", "b" and "c" on
                // separate lines. "<br/>" without the space matches neither pattern and is encoded
                // as literal text.
                sb.Append(System.Web.HttpUtility.HtmlEncode(System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(c.Value, "<br />", Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase), "<br>", Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase)));
                sb.Append("</textarea>");
                return sb.ToString();
            }
            return "";
        }

        /// <summary>
        /// Null means the text area needs no scripts beyond the page defaults.
        /// </summary>
        private static MyDictionary<string, Enum.ScriptType> Get_TextAreaEval_RequiredScriptList()
        {
            return null;
        }

        #endregion

        #region 文本框单行 TextBox
        /// <summary>
        /// Extension form of ToHtml, so a control can be written as c.ToLayHtml().
        /// </summary>
        public static KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToLayHtml(this UIContextBase.TextBox c)
        {
            return ToHtml(c);
        }

        public static KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UIContextBase.TextBox c)
        {
            return new KeyValuePair<MyDictionary<string, Enum.ScriptType>, string>(Get_TextBox_RequiredScriptList(), Get_TextBox_ToHtml(c));
        }

        /// <summary>
        /// Same attribute sequence as the text area, but written as a self-closing input. The value
        /// goes through EncodingHelper.ControlEncode here, where the text area uses
        /// HttpUtility.HtmlEncode.
        /// </summary>
        private static string Get_TextBox_ToHtml(UIContextBase.TextBox c)
        {
            if (c != null)
            {
                StringBuilder sb = new StringBuilder();
                // The order is type, name/id, state flags, class, maxlength, raw Param,
                // autocomplete, placeholder, then value. Param therefore lands before the fixed
                // autocomplete and placeholder attributes.
                sb.Append("<input type=\"text\"");
                sb.AppendFormat(" name=\"{0}\" id=\"{1}\"", c.Name, c.ID);
                if (c.Readonly) sb.Append(" readonly=\"readonly\"");
                if (c.Disable) sb.Append(" disabled=\"disabled\"");
                if (!string.IsNullOrEmpty(c.Class)) sb.AppendFormat(" class=\"layui-input {0}\"", c.Class);
                else sb.Append(" class=\"layui-input\"");
                if (c.MaxLength > 0) sb.AppendFormat(" maxlength=\"{0}\"", c.MaxLength);
                if (!string.IsNullOrEmpty(c.Param)) sb.Append(c.Param);
                sb.Append(" autocomplete=\"off\"");
                sb.AppendFormat(" placeholder=\"{0}\"", c.Title);
                sb.AppendFormat(" value=\"{0}\"", EncodingHelper.ControlEncode(c.Value));
                sb.Append(" />");
                return sb.ToString();
            }
            return "";
        }

        /// <summary>
        /// Null, as for the text area: the text box relies only on scripts already on the page.
        /// </summary>
        private static MyDictionary<string, Enum.ScriptType> Get_TextBox_RequiredScriptList()
        {
            return null;
        }
        #endregion

        /// <summary>
        /// Extension form of the UEditor ToHtml.
        /// </summary>
        public static KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToLayHtml(this UIContextBase.UEditor c)
        {
            return ToHtml(c);
        }

        /// <summary>
        /// Pairs the UEditor script list, which is never null, with the editor markup.
        /// </summary>
        public static KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UIContextBase.UEditor c)
        {
            return new KeyValuePair<MyDictionary<string, Enum.ScriptType>, string>(Get_UEditor_RequiredScriptList(), Get_UEditor_ToHtml(c));
        }

        /// <summary>
        /// Writes a textarea that holds the field value and is posted under c.Name, then an empty
        /// script element that becomes the editor container, then a ready script. That script
        /// creates UE_{Name}, fills the editor from the textarea once it is ready, and writes the
        /// editor content back to the textarea on each change. The JavaScript variable is built
        /// from Name while DOM lookups use ID, so Name must be usable inside a JavaScript
        /// identifier.
        /// </summary>
        private static string Get_UEditor_ToHtml(UIContextBase.UEditor c)
        {
            if (c != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<textarea autocomplete=\"off\"");
                sb.AppendFormat(" name=\"{0}\" id=\"{1}\"", c.Name, c.ID);
                if (c.Readonly) sb.Append(" readonly=\"readonly\"");
                if (c.Disable) sb.Append(" disabled=\"disabled\"");
                if (!string.IsNullOrEmpty(c.Class)) sb.AppendFormat(" class=\"layui-textarea {0}\"", c.Class);
                else sb.Append(" class=\"layui-textarea\"");
                if (c.MaxLength > 0) sb.AppendFormat(" maxlength=\"{0}\"", c.MaxLength);
                if (!string.IsNullOrEmpty(c.Param)) sb.Append(c.Param);
                // The default style hides and sizes the textarea only when Param has no " style="
                // text. The match is case-sensitive and needs the leading space, so Param "
                // style=\"height:200px\"" suppresses the default but " STYLE=..." does not.
                if (string.IsNullOrEmpty(c.Param) || c.Param.IndexOf(" style=") == -1)
                {
                    sb.Append(" style=\"width:100%;height:450px;display:none;\"");
                }
                // remotelink already ends in "js/", and the serverUrl, iframeCssUrl and editor
                // paths below are appended to it.
                string remotelink = Common.GetRootDirectory() + Common.ScriptPath + "js/";
                sb.AppendFormat(" placeholder=\"{0}\"", c.Title);
                sb.Append(">");
                // The HTML content is encoded here so it survives as textarea text. The ready
                // callback reads it back with .val(), which yields the decoded HTML for
                // setContent.
                sb.Append(System.Web.HttpUtility.HtmlEncode(c.Value));
                sb.Append("</textarea>");

                // This script element, not the textarea, is the element UEditor attaches to. Its
                // id is "{ID}_ueditor", and MaxLength is copied in even when it is zero.
                sb.AppendFormat("<script id=\"{0}_ueditor\" name=\"{0}_ueditor\" maxlength=\"{1}\" type=\"text/plain\">", c.ID, c.MaxLength);
                sb.Append("</script>");
                sb.Append("<script language=\"javascript\" type=\"text/javascript\">" + Environment.NewLine);
                sb.Append("$(document).ready(function(){" + Environment.NewLine);
                // Opens the UE.getEditor call. Its options object is written line by line below
                // and closed by the "});" after maximumWords.
                sb.AppendFormat("\tvar UE_{0} = UE.getEditor('{0}_ueditor',", c.Name);
                sb.AppendLine("{");
                sb.AppendLine("serverUrl: '" + remotelink + "/UEditor/config',");
                string jsPath = Common.GetRootDirectory() + Common.ScriptPath + "js/";
                sb.Append("jsPath:\"" + jsPath + "\",");
                sb.AppendLine("topOffset: 0,");
                // Each site gets its own template stylesheet, chosen by
                // HttpContext.Current.Items["WebInfoId"]. The t parameter from
                // NumberHelper.RndDateTimeNum changes the URL on each render so the browser
                // refetches it. Because this reads HttpContext.Current, it needs an active
                // request; outside one, HttpContext.Current is null and this line throws a
                // NullReferenceException.
                sb.AppendLine("iframeCssUrl:'" + remotelink + "kindeditor/template/template_" + System.Web.HttpContext.Current.Items["WebInfoId"] + ".css?t=" + NumberHelper.RndDateTimeNum() + "',");
                sb.AppendLine("autotypeset: {");
                sb.AppendLine("   removeEmptyline: false,");
                sb.AppendLine("   mergeEmptyline: false");
                sb.AppendLine("},");
                sb.AppendLine("autoHeightEnabled: true,");
                sb.AppendLine("allowDivTransToP: false,");
                sb.AppendLine("autoFloatEnabled: false,");
                // Auto-save is on and auto-float is off, so the toolbar stays in place while
                // editing.
                sb.AppendLine("enableAutoSave: true,");
                // maximumWords is written only for a positive MaxLength. With MaxLength 0 an empty
                // line is emitted instead and the option list ends after enableAutoSave.
                sb.AppendLine(c.MaxLength > 0 ? ("maximumWords: " + c.MaxLength.ToString()) : "");
                sb.AppendLine("});");
                // setContent must wait for the editor's ready event, because the editor instance
                // cannot accept content before it is initialised.
                sb.AppendLine("UE_" + c.Name + ".ready(function() {");
                sb.AppendLine("UE_" + c.Name + ".setContent($('#" + c.ID + "').val());");
                // Keeps the hidden textarea in step with the editor, so a normal form post sends
                // the edited HTML under c.Name without any extra submit hook.
                sb.AppendLine("UE_" + c.Name + ".addListener('contentChange',function() {");
                sb.AppendLine("$('#" + c.ID + "').val(UE_" + c.Name + ".getContent());");
                sb.AppendLine("});");
                sb.AppendLine("});");
                // Closes the $(document).ready wrapper opened above.
                sb.Append("\t});" + Environment.NewLine);
                sb.Append("\t</script>" + Environment.NewLine);
                return sb.ToString();
            }
            return "";
        }

        /// <summary>
        /// Lists everything the editor needs. The first entry is inline JavaScript (javacontent)
        /// that sets window.UEDITOR_HOME_URL to the UEditor folder. It is followed by the colour
        /// picker, the editor config, the core editor, the zh-cn language pack and the default
        /// theme stylesheet.
        /// </summary>
        private static MyDictionary<string, Enum.ScriptType> Get_UEditor_RequiredScriptList()
        {
            string uePath = Common.GetRootDirectory() + Common.ScriptPath + "js/UEditor/";
            return new MyDictionary<string, Enum.ScriptType>() {
                { "window.UEDITOR_HOME_URL = '"+uePath+"';",Enum.ScriptType.javacontent },
                { Common.GetRootDirectory() + Common.ScriptPath + "js/colorpicker/colorpicker-min.js", Enum.ScriptType.javascript},
                { Common.GetRootDirectory() + Common.ScriptPath + "js/UEditor/ueditor.config.js", Enum.ScriptType.javascript},
                { Common.GetRootDirectory() + Common.ScriptPath + "js/UEditor/ueditor.min.js", Enum.ScriptType.javascript},
                { Common.GetRootDirectory() + Common.ScriptPath + "js/UEditor/lang/zh-cn/zh-cn.js", Enum.ScriptType.javascript},
                { Common.GetRootDirectory() + Common.ScriptPath + "js/UEditor/themes/default/css/ueditor.css", Enum.ScriptType.css}};
        }

        #region 单图片/附件 UploaderImage，UploaderFile
        /// <summary>
        /// Shared layout for every upload control. It writes the upload button "Uploader_{Id}_btn",
        /// the value field, an optional remote-transfer link, and the preview list
        /// "Uploadershowbox{Id}" that wraps the caller's content. After that it writes one ready
        /// script that defines and runs bindNewItem, binds the main button, and appends otherJs.
        /// The success script runs inside the upload complete callback, where data is the upload
        /// response. isMuti maps to the uploader's multiple flag. isListItem makes each completed
        /// upload re-run bindNewItem.
        /// </summary>
        private static string Get_Uploader_UploadHtml(string Id, string Name, string Title, string Value, bool isShowText
            , long MaxLength, string Param, string Class, bool Readonly, bool Disable, bool isOpenRemote
            , string content, bool isMuti, Enum.UploadType UploadType, string success, string otherJs
            , bool isListItem = false, string itemImgSelector = null, string itemImgChange = null)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<div class=\"layui-upload layui-upload-custom\">" + Environment.NewLine);
            sb.Append("<div class=\"layui-upload-title\">" + Environment.NewLine);
            sb.Append("<button type=\"button\" class=\"layui-btn\" id=\"Uploader_" + Id + "_btn\">" + IconHelper.upload.ToString() + "点击上传</button>" + Environment.NewLine);
            // isShowText picks a visible text input or a hidden textarea. Both carry the same
            // name, id and attributes, so scripts and form posts find the value either way. Every
            // caller in this file passes true.
            if (isShowText) sb.Append("<input type=\"text\"");
            else sb.Append("<textarea style=\"display:none;\"");
            sb.AppendFormat(" name=\"{0}\" id=\"{1}\"", Name, Id);
            if (Readonly) sb.Append(" readonly=\"readonly\"");
            if (Disable) sb.Append(" disabled=\"disabled\"");
            if (!string.IsNullOrEmpty(Class)) sb.AppendFormat(" class=\"layui-input {0}\"", Class);
            else sb.Append(" class=\"layui-input\"");
            if (MaxLength > 0) sb.AppendFormat(" maxlength=\"{0}\"", MaxLength);
            if (!string.IsNullOrEmpty(Param)) sb.Append(Param);
            sb.Append(" autocomplete=\"off\"");
            // Title fills both the tooltip and the placeholder.
            sb.AppendFormat(" title=\"{0}\"", Title);
            sb.AppendFormat(" placeholder=\"{0}\"", Title);
            if (isShowText)
            {
                // The value is HTML-encoded in both branches. The input puts it in the value
                // attribute and the textarea places it between the tags.
                sb.AppendFormat(" value=\"{0}\"", System.Web.HttpUtility.HtmlEncode(Value));
                sb.Append(" />" + Environment.NewLine);
            }
            else
            {
                sb.AppendFormat(">{0}", System.Web.HttpUtility.HtmlEncode(Value));
                sb.Append("</textarea>" + Environment.NewLine);
            }
            // The remote-transfer link "Uploaderremote{Id}" is rendered only when isOpenRemote is
            // set. Callers bind it later through Uploaderremoteimg in otherJs. Without a visible
            // text box it gets an extra left-aligned class.
            if (isOpenRemote)
            {
                sb.AppendFormat("<a href=\"javascript:void(0);\" id=\"Uploaderremote{0}\" name=\"Uploaderremote{0}\" class=\"layui-upload-remote " + (isShowText ? "" : "layui-upload-remote-left") + "\" title=\"转存\">" + IconHelper.download_circle.ToString() + "</a>" + Environment.NewLine, Id);
            }
            sb.Append("        <div style=\"clear:both;\"></div>" + Environment.NewLine);
            sb.Append("</div>" + Environment.NewLine);
            sb.Append("<blockquote class=\"layui-upload-content\">" + Environment.NewLine);
            // "Uploadershowbox{Id}" is the element that success and delete scripts show or hide,
            // and the element searched for per-item buttons and "Uploaderdel{Id}" delete links.
            sb.Append("<ul class=\"layui-row layui-col-space10 layui-upload-list\" id=\"Uploadershowbox" + Id + "\">" + Environment.NewLine);
            sb.Append(content + Environment.NewLine);
            sb.Append("  <div id=\"Uploaderdivclear" + Id + "\" style=\"clear:both;\"></div>" + Environment.NewLine);
            sb.Append("</ul>" + Environment.NewLine);
            sb.Append("</blockquote>" + Environment.NewLine);
            sb.Append("</div>" + Environment.NewLine);

            string jsPath = Common.GetRootDirectory() + Common.ScriptPath + "js/";
            // Turns the extension list into the pipe-separated form passed as extall. For example
            // ".jpg;.png;.gif" becomes "jpg|png|gif": each ";." turns into "|" and the leading dot
            // is trimmed.
            var exts = UploadHelper.GetUploadExts(UploadType)
                .Replace(";.", "|")
                .TrimStart('.');
            sb.Append("<script language=\"javascript\" type=\"text/javascript\">" + Environment.NewLine);
            sb.Append("$(document).ready(function(){" + Environment.NewLine);
            // bindNewItem is always defined and called once right away. Without an itemImgSelector
            // its body is empty. With one, it binds a single-file, auto-start uploader to every
            // matching element inside the show box. Each completed upload closes the tips window
            // and runs itemImgChange.
            sb.Append("function bindNewItem(){");
            if (!string.IsNullOrWhiteSpace(itemImgSelector))
            {
                sb.AppendLine()
                .Append("bindUploadBtn({")
                .Append("btns:$(\"#Uploadershowbox" + Id + "\").find(\"" + itemImgSelector + "\"),")
                .Append("queueID:\"#Uploader_Queue" + Id + "\",")
                .Append("jsPath:\"" + jsPath + "\",")
                .Append("apiPath:\"" + CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploader") + "\",")
                .Append((UploadConfigManager.GetConfigByCache().IsUseServerUpload ? "" : "tokenPath:\"" + CommonMvc.GetItemSysApiUrl("ApiManager", "GetUploadToken") + "\","))
                .Append("extall:\"" + exts + "\",")
                .Append(string.Format("maxsize:{0},", UploadHelper.GetMaxSize(UploadType)))
                .Append(string.Format("adddata:{{\"uploadtype\":{0},{1}}},", (int)UploadType, UploadHelper.GetCookieValue()))
                .Append("complete:function(data,index,upload,that){window.TipsClose();" + itemImgChange + "},")
                .Append("multiple:" + false.ToString().ToLower() + ",")
                .Append("auto:true")
                .Append("});");
            }
            sb.AppendLine("}bindNewItem();");
            // Binds the main button with the same paths, extensions, size limit and extra data as
            // the per-item binding. Its complete callback runs the caller's success script and,
            // when isListItem is set, calls bindNewItem again so newly added items get their own
            // handlers.
            sb.Append("bindUploadBtn({")
                .Append("btns:\"#Uploader_" + Id + "_btn\",")
                .Append("queueID:\"#Uploader_Queue" + Id + "\",")
                .Append("jsPath:\"" + jsPath + "\",")
                .Append("apiPath:\"" + CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploader") + "\",")
                .Append((UploadConfigManager.GetConfigByCache().IsUseServerUpload ? "" : "tokenPath:\"" + CommonMvc.GetItemSysApiUrl("ApiManager", "GetUploadToken") + "\","))
                .Append("extall:\"" + exts + "\",")
                .Append(string.Format("maxsize:{0},", UploadHelper.GetMaxSize(UploadType)))
                .Append(string.Format("adddata:{{\"uploadtype\":{0},{1}}},", (int)UploadType, UploadHelper.GetCookieValue()))
                .Append("complete:function(data,index,upload,that){")
                .Append(success + (isListItem ? "bindNewItem();" : "")).Append("},")
                .Append("multiple:" + isMuti.ToString().ToLower() + ",")
                .Append("auto:true")
                .Append("});");
            // The non-short-circuit | gives the same result as || for two bools. Either flag
            // disables the upload button and hides the delete links inside this control's show
            // box.
            if (Readonly | Disable)
            {
                sb.AppendFormat("        $(\"#Uploader_{0}_btn\").prop('disabled',true);" + Environment.NewLine, Id);
                sb.AppendFormat("        $(\"#Uploadershowbox{0}\").find(\"[name='Uploaderdel{0}']\").hide();" + Environment.NewLine, Id);
            }
            // otherJs runs inside the same ready handler, after both uploader bindings, so delete
            // and remote-transfer handlers are attached after the button is set up.
            sb.Append(otherJs);
            sb.Append("});" + Environment.NewLine);
            sb.Append("</script>\n");
            return sb.ToString();
        }

        /// <summary>
        /// Display-only form of the upload layout. It has the same show box and clearing div but no
        /// button, value field or script, so nothing can be uploaded or deleted.
        /// </summary>
        private static string Get_Uploader_ShowHtml(string Id, string content)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<div class=\"layui-upload layui-upload-custom\">" + Environment.NewLine);
            sb.Append("<blockquote class=\"layui-upload-content\">" + Environment.NewLine);
            sb.Append("<ul class=\"layui-row layui-col-space10 layui-upload-list\" id=\"Uploadershowbox" + Id + "\">" + Environment.NewLine);
            sb.Append(content + Environment.NewLine);
            sb.Append("  <div id=\"Uploaderdivclear" + Id + "\" style=\"clear:both;\"></div>" + Environment.NewLine);
            sb.Append("</ul>" + Environment.NewLine);
            sb.Append("</blockquote>" + Environment.NewLine);
            sb.Append("</div>" + Environment.NewLine);
            return sb.ToString();
        }

        /// <summary>
        /// Starts from the LayUI script list, or a new dictionary when that list is null, then adds
        /// the uploader script and Sortable. Each Lanravia_AddOrCover call returns the dictionary,
        /// which is what lets the two calls chain.
        /// </summary>
        private static MyDictionary<string, Enum.ScriptType> Get_Uploader_RequiredScriptList()
        {
            var myObject = Get_LayUI_RequiredScriptList();
            if (myObject == null) myObject = new MyDictionary<string, Enum.ScriptType>();

            return myObject
                .Lanravia_AddOrCover(Common.GetRootDirectory() + Common.ScriptPath + "js/upload/Uploader.js", Enum.ScriptType.javascript)
                .Lanravia_AddOrCover(Common.GetRootDirectory() + Common.ScriptPath + "js/sortable/Sortable.min.js", Enum.ScriptType.javascript);
        }
        #endregion
        #region 附件 UploaderAPK
        /// <summary>
        /// Extension form of the APK uploader ToHtml.
        /// </summary>
        public static KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToLayHtml(this UIContextBase.UploaderAPK c)
        {
            return ToHtml(c);
        }

        public static KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderAPK c)
        {
            return new KeyValuePair<MyDictionary<string, Enum.ScriptType>, string>(Get_UploaderAPK_RequiredScriptList(), Get_UploaderAPK_ToHtml(c));
        }

        /// <summary>
        /// Builds one full-width preview item linking to the current file. It then builds the
        /// update script, which runs on both a local upload and a remote transfer. That script
        /// points the link at data.filename, stores the name in the field, shows the box and
        /// optionally copies the original name via GetUploadFileAfterSetName. Everything goes to
        /// the shared layout as a single-file upload with a visible text box.
        /// </summary>
        private static string Get_UploaderAPK_ToHtml(UIContextBase.UploaderAPK c)
        {
            if (c != null)
            {
                StringBuilder sbItemHtml = new StringBuilder();
                sbItemHtml.Append("        <li class=\"layui-upload-item layui-upload-item-full\">" + Environment.NewLine);
                sbItemHtml.Append("            <div class=\"layui-upload-filebox\">" + Environment.NewLine);
                // The encoded value fills the link's href, title and text. An empty value gives an
                // empty link, and the script below hides the box in that case.
                sbItemHtml.AppendFormat("                <a id=\"Uploaderfile{0}\" href=\"{1}\" title=\"{1}\" class=\"layui-upload-filelink\" target=\"_blank\">{1}</a>" + Environment.NewLine, c.ID, System.Web.HttpUtility.HtmlEncode(c.Value));
                sbItemHtml.Append("            </div>" + Environment.NewLine);
                sbItemHtml.Append("            <div class=\"layui-upload-linkbox\">" + Environment.NewLine);
                // The delete link id "Uploaderdel{ID}" is what the Uploaderdelfile binding and the
                // read-only hiding code look up.
                sbItemHtml.AppendFormat("                <a href=\"javascript:void(0);\" id=\"Uploaderdel{0}\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" + Environment.NewLine, c.ID);
                sbItemHtml.Append("            </div>" + Environment.NewLine);
                sbItemHtml.Append("         </li>" + Environment.NewLine);
                // isRemote is fixed to true here, so the remote-transfer link and its
                // Uploaderremoteimg binding are always emitted for this control.
                bool isRemote = true;

                StringBuilder sbSuccess = new StringBuilder();
                // c.successFun runs first in the upload complete callback, followed by the
                // standard update script. The remote-transfer callback gets only the update
                // script, without successFun.
                sbSuccess.Append(c.successFun + Environment.NewLine);

                StringBuilder sbSetInputValueAfter = new StringBuilder()
                    .AppendFormat("         $(\"#Uploaderfile{0}\").prop(\"href\",data.filename).html(data.filename).show();", c.ID).AppendFormat("         {0}.val(data.filename);", c.GetJqueryElement()).AppendFormat("         $(\"#Uploadershowbox{0}\").show(100);", c.ID)
                    .Append(GetUploadFileAfterSetName(c.UploadFileOption))
                    ;
                StringBuilder sbOtherJs = new StringBuilder();
                sbOtherJs.AppendFormat("    Uploaderdelfile(\"#Uploaderdel{0}\",\"#{0}\",\"#Uploaderfile{0}\");" + Environment.NewLine, c.ID);
                // With no stored file, the preview box starts hidden. The update script shows it
                // again with show(100) after the first upload.
                if (string.IsNullOrWhiteSpace(c.Value))
                {
                    sbOtherJs.AppendFormat("         $(\"#Uploadershowbox{0}\").hide();" + Environment.NewLine, c.ID);
                }
                if (isRemote)
                {
                    // Uploaderremoteimg gets the remote link selector, the field's jQuery
                    // expression, the remote-transfer API URL and the upload type as an integer. A
                    // callback that reuses the update script is appended after it.
                    sbOtherJs.AppendFormat("Uploaderremoteimg(\"#Uploaderremote{0}\"," + c.GetJqueryElement() + ",\"{1}\",\"{2}\"" + Environment.NewLine
                            , c.ID
                            , CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploaderRemote")
                            , (int)c.UploadType);
                    sbOtherJs.Append(",function(data){" + Environment.NewLine);
                    sbOtherJs.Append(sbSetInputValueAfter);
                    sbOtherJs.Append("    }" + Environment.NewLine);
                    sbOtherJs.Append(");" + Environment.NewLine);
                }
                StringBuilder uploadContent = new StringBuilder();
                // Passes isShowText true, isMuti false, and the default isListItem false, so each
                // upload replaces the single value instead of adding list items.
                uploadContent.Append(Get_Uploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, true, c.MaxLength, c.Param
                    , c.Class, c.Readonly, c.Disable, isRemote
                    , sbItemHtml.ToString()
                    , false, c.UploadType, sbSuccess.Append(sbSetInputValueAfter).ToString()
                    , sbOtherJs.ToString()));
                return uploadContent.ToString();
            }
            return "";
        }

        private static MyDictionary<string, Enum.ScriptType> Get_UploaderAPK_RequiredScriptList()
        {
            return Get_Uploader_RequiredScriptList();
        }
        #endregion
        #region 附件 UploaderExcel
        public static KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToLayHtml(this UIContextBase.UploaderExcel c)
        {
            return ToHtml(c);
        }

        public static KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderExcel c)
        {
            return new KeyValuePair<MyDictionary<string, Enum.ScriptType>, string>(Get_UploaderExcel_RequiredScriptList(), Get_UploaderExcel_ToHtml(c));
        }

        /// <summary>
        /// Same structure as the APK uploader, but the link id prefix is "UploaderExcel" and no
        /// caller-supplied success script is used. Both the upload callback and the remote callback
        /// run only the standard update script.
        /// </summary>
        private static string Get_UploaderExcel_ToHtml(UIContextBase.UploaderExcel c)
        {
            if (c != null)
            {
                StringBuilder sbItemHtml = new StringBuilder();
                sbItemHtml.Append("        <li class=\"layui-upload-item layui-upload-item-full\">" + Environment.NewLine);
                sbItemHtml.Append("            <div class=\"layui-upload-filebox\">" + Environment.NewLine);
                sbItemHtml.AppendFormat("                <a id=\"UploaderExcel{0}\" href=\"{1}\" title=\"{1}\" class=\"layui-upload-filelink\" target=\"_blank\">{1}</a>" + Environment.NewLine, c.ID, System.Web.HttpUtility.HtmlEncode(c.Value));
                sbItemHtml.Append("            </div>" + Environment.NewLine);
                sbItemHtml.Append("            <div class=\"layui-upload-linkbox\">" + Environment.NewLine);
                sbItemHtml.AppendFormat("                <a href=\"javascript:void(0);\" id=\"Uploaderdel{0}\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" + Environment.NewLine, c.ID);
                sbItemHtml.Append("            </div>" + Environment.NewLine);
                sbItemHtml.Append("         </li>" + Environment.NewLine);
                bool isRemote = true;

                // Updates the Excel link and field from data.filename, shows the box, then adds
                // any original-name copy script built from c.UploadFileOption.
                StringBuilder sbSetInputValueAfter = new StringBuilder()
                    .AppendFormat("         $(\"#UploaderExcel{0}\").prop(\"href\",data.filename).html(data.filename).show();", c.ID).AppendFormat("         {0}.val(data.filename);", c.GetJqueryElement()).AppendFormat("         $(\"#Uploadershowbox{0}\").show(100);", c.ID)
                    .Append(GetUploadFileAfterSetName(c.UploadFileOption))
                    ;
                StringBuilder sbOtherJs = new StringBuilder();
                // The third selector must match the "UploaderExcel{ID}" link above so the delete
                // handler clears the right element.
                sbOtherJs.AppendFormat("    Uploaderdelfile(\"#Uploaderdel{0}\",\"#{0}\",\"#UploaderExcel{0}\");" + Environment.NewLine, c.ID);
                // An empty or whitespace value hides the preview box until an upload or remote
                // transfer shows it.
                if (string.IsNullOrWhiteSpace(c.Value))
                {
                    sbOtherJs.AppendFormat("         $(\"#Uploadershowbox{0}\").hide();" + Environment.NewLine, c.ID);
                }
                if (isRemote)
                {
                    sbOtherJs.AppendFormat("Uploaderremoteimg(\"#Uploaderremote{0}\"," + c.GetJqueryElement() + ",\"{1}\",\"{2}\"" + Environment.NewLine
                            , c.ID
                            , CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploaderRemote")
                            , (int)c.UploadType);
                    sbOtherJs.Append(",function(data){" + Environment.NewLine);
                    sbOtherJs.Append(sbSetInputValueAfter);
                    sbOtherJs.Append("    }" + Environment.NewLine);
                    sbOtherJs.Append(");" + Environment.NewLine);
                }
                StringBuilder uploadContent = new StringBuilder();
                uploadContent.Append(Get_Uploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, true, c.MaxLength, c.Param
                    , c.Class, c.Readonly, c.Disable, isRemote
                    , sbItemHtml.ToString()
                    , false, c.UploadType, sbSetInputValueAfter.ToString()
                    , sbOtherJs.ToString()));
                return uploadContent.ToString();
            }
            return "";
        }

        private static MyDictionary<string, Enum.ScriptType> Get_UploaderExcel_RequiredScriptList()
        {
            return Get_Uploader_RequiredScriptList();
        }
        #endregion
        #region 图片 UploaderFavicon
        public static KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToLayHtml(this UIContextBase.UploaderFavicon c)
        {
            return ToHtml(c);
        }

        public static KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderFavicon c)
        {
            return new KeyValuePair<MyDictionary<string, Enum.ScriptType>, string>(Get_UploaderFavicon_RequiredScriptList(), Get_UploaderFavicon_ToHtml(c));
        }

        /// <summary>
        /// Renders an image preview instead of a file link and binds deletion with Uploaderdelimg.
        /// It does not hide the box when empty and does not copy the original file name. Otherwise
        /// it follows the same single-file, visible-text-box flow as the file uploaders.
        /// </summary>
        private static string Get_UploaderFavicon_ToHtml(UIContextBase.UploaderFavicon c)
        {
            if (c != null)
            {
                StringBuilder sbItemHtml = new StringBuilder();
                sbItemHtml.Append("        <li class=\"layui-upload-item\">" + Environment.NewLine);
                sbItemHtml.Append("            <div class=\"layui-upload-imagebox\">" + Environment.NewLine);
                // The encoded value is used as the image source. An empty or failing source is
                // handled by the onerror handler below.
                sbItemHtml.AppendFormat("                <img id=\"UploaderImage{0}\" src=\"{1}\" class=\"layui-upload-image\" border=\"0\"", c.ID, System.Web.HttpUtility.HtmlEncode(c.Value));
                // onerror hides the image and then clears itself, so a failing src cannot fire the
                // handler again.
                sbItemHtml.AppendFormat(" onerror=\"javascript:this.style.display='none';this.onerror=null;\"");
                // onload passes the image to DrawImage with 200 and 200 each time a source loads,
                // including after an upload changes src.
                sbItemHtml.AppendFormat(" onload=\"javascript:DrawImage(this,200,200);\" />" + Environment.NewLine);
                sbItemHtml.Append("            </div>" + Environment.NewLine);
                sbItemHtml.Append("            <div class=\"layui-upload-linkbox\">" + Environment.NewLine);
                sbItemHtml.AppendFormat("                <a href=\"javascript:void(0);\" id=\"Uploaderdel{0}\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" + Environment.NewLine, c.ID);
                sbItemHtml.Append("            </div>" + Environment.NewLine);
                sbItemHtml.Append("         </li>" + Environment.NewLine);
                bool isRemote = true;

                // Hiding before changing src and then calling show(100) brings the new image back
                // after the source swap. The same string is used as the success script and inside
                // the remote-transfer callback.
                string sbSetInputValueAfter = string.Format("         $(\"#UploaderImage{0}\").hide().attr(\"src\",data.filename).show(100);" + Environment.NewLine, c.ID)
                    + string.Format("         {0}.val(data.filename);" + Environment.NewLine, c.GetJqueryElement())
                    ;
                StringBuilder sbOtherJs = new StringBuilder();
                sbOtherJs.AppendFormat("    Uploaderdelimg(\"#Uploaderdel{0}\",\"#{0}\",\"#UploaderImage{0}\");" + Environment.NewLine, c.ID);
                if (isRemote)
                {
                    sbOtherJs.AppendFormat("Uploaderremoteimg(\"#Uploaderremote{0}\"," + c.GetJqueryElement() + ",\"{1}\",\"{2}\"" + Environment.NewLine
                            , c.ID
                            , CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploaderRemote")
                            , (int)c.UploadType);
                    sbOtherJs.Append(",function(data){" + Environment.NewLine);
                    sbOtherJs.Append(sbSetInputValueAfter);
                    sbOtherJs.Append("    }" + Environment.NewLine);
                    sbOtherJs.Append(");" + Environment.NewLine);
                }
                StringBuilder uploadContent = new StringBuilder();
                uploadContent.Append(Get_Uploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, true, c.MaxLength, c.Param
                    , c.Class, c.Readonly, c.Disable, isRemote
                    , sbItemHtml.ToString()
                    , false, c.UploadType, sbSetInputValueAfter
                    , sbOtherJs.ToString()));
                return uploadContent.ToString();
            }
            return "";
        }

        private static MyDictionary<string, Enum.ScriptType> Get_UploaderFavicon_RequiredScriptList()
        {
            return Get_Uploader_RequiredScriptList();
        }
        #endregion
        #region 附件 UploaderFile

        public static KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToLayHtml(this UIContextBase.UploaderFile c)
        {
            return ToHtml(c);
        }

        public static KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderFile c)
        {
            return new KeyValuePair<MyDictionary<string, Enum.ScriptType>, string>(Get_UploaderFile_RequiredScriptList(), Get_UploaderFile_ToHtml(c));
        }

        /// <summary>
        /// Returns JavaScript that copies data.oldfilename into the element whose id is TitleKey,
        /// or an empty string when TitleKey is blank. IsOver chooses between always overwriting and
        /// filling only an empty field. IsHasFileExtension chooses between keeping and dropping the
        /// extension.
        /// </summary>
        private static string GetUploadFileAfterSetName(UploadFileOption option)
        {
            if (!string.IsNullOrWhiteSpace(option.TitleKey))
            {
                if (option.IsOver)
                {
                    if (option.IsHasFileExtension)
                    {
                        return new StringBuilder()
                            .AppendFormat("$(\"#{0}\").val(data.oldfilename);", option.TitleKey)
                            .ToString();
                    }
                    else
                    {
                        // Cuts at the last dot when there is one. For example "report.v2.xlsx"
                        // gives "report.v2", while "readme" has no dot and is kept whole.
                        return new StringBuilder()
                            .AppendFormat("$(\"#{0}\").val(data.oldfilename.indexOf('.')>-1?(data.oldfilename.substr(0,data.oldfilename.lastIndexOf('.'))):data.oldfilename);", option.TitleKey)
                            .ToString();
                    }
                }
                else
                {
                    if (option.IsHasFileExtension)
                    {
                        // Only fills the field when it is empty or all whitespace, so a title the
                        // user already typed survives the upload. The code declares var currentVal
                        // in the callback scope.
                        return new StringBuilder()
                            .AppendFormat("var currentVal = $(\"#{0}\").val();", option.TitleKey)
                            .Append("if(!currentVal||currentVal.trim()==\"\"){")
                            .AppendFormat("$(\"#{0}\").val(data.oldfilename);", option.TitleKey)
                            .Append("}")
                            .ToString();
                    }
                    else
                    {
                        return new StringBuilder()
                            .AppendFormat("var currentVal = $(\"#{0}\").val();", option.TitleKey)
                            .Append("if(!currentVal||currentVal.trim()==\"\"){")
                            .AppendFormat("$(\"#{0}\").val(data.oldfilename.indexOf('.')>-1?(data.oldfilename.substr(0,data.oldfilename.lastIndexOf('.'))):data.oldfilename);", option.TitleKey)
                            .Append("}")
                            .ToString();
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Returns a parenthesised JavaScript expression instead of a statement: the original file
        /// name with or without its extension, or ('') when TitleKey is blank. IsOver does not
        /// change the result, since both of its branches return the same expressions.
        /// </summary>
        private static string GetUploadFileAfterSetInputValue(UploadFileOption option)
        {
            if (!string.IsNullOrWhiteSpace(option.TitleKey))
            {
                if (option.IsOver)
                {
                    if (option.IsHasFileExtension)
                    {
                        return "(data.oldfilename)";
                    }
                    else
                    {
                        // Same last-dot rule as the name-setting script. For example "a.b.png"
                        // gives "a.b" and "notes" stays "notes".
                        return "(data.oldfilename.indexOf('.')>-1?(data.oldfilename.substr(0,data.oldfilename.lastIndexOf('.'))):data.oldfilename)";
                    }
                }
                else
                {
                    if (option.IsHasFileExtension)
                    {
                        return "(data.oldfilename)";
                    }
                    else
                    {
                        return "(data.oldfilename.indexOf('.')>-1?(data.oldfilename.substr(0,data.oldfilename.lastIndexOf('.'))):data.oldfilename)";
                    }
                }
            }
            // An empty quoted string keeps the result a valid expression wherever it is embedded.
            return "('')";
        }
        #endregion
    }
}
