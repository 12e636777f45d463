/*
 * Renders file-uploader controls on the server as HTML plus inline jQuery/layui script, and pairs
 * that markup with the dictionary of scripts the page must load. Each public ToLayHtml forwards to
 * ToHtml, which combines a Get_…_RequiredScriptList result with a Get_…_ToHtml string. The
 * single-file renderers (jar, media, PDF, SQL) build three fragments: a list item showing the
 * current value with a delete link, a success snippet that writes the server's data.filename into
 * that item and the bound field, and a startup script that wires delete and, when enabled, remote
 * upload. Get_Uploader_UploadHtml then assembles these fragments. The PDF text-list renderer draws
 * one item per parsed entry and emits page-level functions, keyed by control ID plus a random
 * suffix, that serialize the items back to JSON in the bound field whenever items are added,
 * reordered, edited or deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Lanravia.Enum;
using System.Text;

namespace Lanravia
{
    public static partial class LayUIContextExtensions
    {
        /// <summary>
        /// Builds the markup for a single-file jar uploader, or returns an empty string when c is
        /// null. The rendered element ids follow the pattern Uploaderfile{ID}, Uploaderdel{ID},
        /// Uploadershowbox{ID} and Uploaderremote{ID}, and the generated script selects elements by
        /// those ids, so the prefixes must stay in step.
        /// </summary>
        private static string Get_UploaderJar_ToHtml(UIContextBase.UploaderJar c)
        {
            if (c != null)
            {
                #region 变量初始化
                // Because this is fixed to true, the remote-upload script below is always emitted,
                // and the same flag fills two separate parameters of Get_Uploader_UploadHtml.
                var viewList = true;
                #endregion



                #region  无文件显示的待上传框
                // The item that shows the stored file is rendered even when Value is empty. In
                // that case the startup script hides the surrounding Uploadershowbox, and the
                // success snippet reveals it again after an upload.
                StringBuilder viewStar = new StringBuilder();
                viewStar.Append("        <li class=\"layui-upload-item layui-upload-item-full\">" + Environment.NewLine);
                viewStar.Append("            <div class=\"layui-upload-filebox\">" + Environment.NewLine);
                // Value is HTML-encoded once and used as the href, title and link text, while ID
                // is inserted as is, so ID must be usable inside an id attribute and a CSS
                // selector. For example, ID "Pkg" with Value "/up/a&b.jar" gives
                // id="UploaderfilePkg" and href="/up/a&amp;b.jar".
                viewStar.AppendFormat(
                    "                <a id=\"Uploaderfile{0}\" href=\"{1}\" title=\"{1}\" class=\"layui-upload-filelink\" target=\"_blank\">{1}</a>" +
                    Environment.NewLine, c.ID, HttpUtility.HtmlEncode(c.Value));
                viewStar.Append("            </div>" + Environment.NewLine);
                viewStar.Append("            <div class=\"layui-upload-linkbox\">" + Environment.NewLine);
                viewStar.AppendFormat(
                    "                <a href=\"javascript:void(0);\" id=\"Uploaderdel{0}\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" +
                    Environment.NewLine, c.ID);
                viewStar.Append("            </div>" + Environment.NewLine);
                viewStar.Append("         </li>" + Environment.NewLine);
                #endregion
                #region 初始化Remote上传成功后要执行的代码
                // JavaScript run after a remote upload succeeds. It reads data.filename, points
                // the file link at it, writes it into the bound field located by GetJqueryElement,
                // shows the box, and then runs whatever GetUploadFileAfterSetName returns. The
                // pieces are joined with no newline, so each one must end with its own semicolon.
                StringBuilder remoteSuccess = new StringBuilder()
                    .AppendFormat(
                        "         $(\"#Uploaderfile{0}\").prop(\"href\",data.filename).text(data.filename).show();", c.ID)
                    .AppendFormat("         {0}.val(data.filename);", c.GetJqueryElement())
                    .AppendFormat("         $(\"#Uploadershowbox{0}\").show(100);", c.ID)
                    .Append(GetUploadFileAfterSetName(c.UploadFileOption));
                #endregion
                #region 删除图片程序
                // Startup script for the page. Uploaderdelfile receives the delete link, "#"
                // followed by ID as the bound field, and the file link, so the bound field is
                // expected to carry exactly ID as its id.
                StringBuilder delStar = new StringBuilder();
                delStar.AppendFormat(
                    "    Uploaderdelfile(\"#Uploaderdel{0}\",\"#{0}\",\"#Uploaderfile{0}\");" + Environment.NewLine,
                    c.ID);
                // An empty or whitespace-only value hides the display box when the page loads, so
                // an empty file link is not shown.
                if (string.IsNullOrWhiteSpace(c.Value))
                {
                    delStar.AppendFormat("         $(\"#Uploadershowbox{0}\").hide();" + Environment.NewLine, c.ID);
                }
                #endregion
                #region Remote上传程序
                // Emits a call to Uploaderremoteimg with the remote button, the bound element, the
                // JqueryUploaderRemote API URL built by CommonMvc.GetItemSysApiUrl, and the
                // numeric UploadType. The call is then closed with a callback whose body is the
                // success snippet.
                if (viewList)
                {
                    delStar.AppendFormat(
                        "Uploaderremoteimg(\"#Uploaderremote{0}\"," + c.GetJqueryElement() + ",\"{1}\",\"{2}\"" +
                        Environment.NewLine, c.ID, CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploaderRemote"),
                        (int)c.UploadType);
                    delStar.Append(",function(data){" + Environment.NewLine);
                    // The success snippet is placed inside this callback and is also handed
                    // separately as a string to Get_Uploader_UploadHtml below, so any change to it
                    // affects both places.
                    delStar.Append(remoteSuccess);
                    delStar.Append("    }" + Environment.NewLine);
                    delStar.Append(");" + Environment.NewLine);
                }
                #endregion
                #region 返回值设置
                StringBuilder sbH = new StringBuilder();
                // The arguments are positional. viewList fills two parameters, viewStar supplies
                // the item markup, and the literal false is the parameter that the PDF text-list
                // renderer sets to true.
                sbH.Append(Get_Uploader_UploadHtml(c.ID,
                    c.Name, c.Title, c.Value, viewList, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable,
                    viewList, viewStar.ToString(), false, c.UploadType, remoteSuccess.ToString(), delStar.ToString()));
                #endregion




                return sbH.ToString();
            }
            // A null control yields empty markup, but ToHtml still pairs it with the
            // required-script list.
            return "";
        }


        /// <summary>
        /// Every uploader in this file shares the same script requirements through
        /// Get_Uploader_RequiredScriptList.
        /// </summary>
        private static MyDictionary<string, ScriptType> Get_UploaderJar_RequiredScriptList()
        {
            return Get_Uploader_RequiredScriptList();
        }

        /// <summary>
        /// layui插件模式按钮上传器-媒体专用上传器-此方法可以应对所有的数据格式初始化值方式和约定的json字符串初始化值方式。数组格式，用逗号隔开，值仅包含作者、时长和文件地址
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.UploaderMedia c)
        {
            // The extension form adds nothing of its own, so ToLayHtml and ToHtml return the same
            // pair for the same control.
            return ToHtml(c);
        }

        /// <summary>
        /// bootstrap插件模式按钮上传器-媒体专用上传器-此方法可以应对所有的数据格式初始化值方式和约定的json字符串初始化值方式。数组格式，用逗号隔开，值仅包含作者、时长和文件地址
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.UploaderMedia c)
        {
            // Key is the required-script dictionary and value is the rendered markup; the script
            // list is built even when c is null.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_UploaderMedia_RequiredScriptList(), Get_UploaderMedia_ToHtml(c));
        }

        /// <summary>
        /// Renders the media uploader with the same structure and element ids as the jar uploader,
        /// returning an empty string for a null control.
        /// </summary>
        private static string Get_UploaderMedia_ToHtml(UIContextBase.UploaderMedia c)
        {
            if (c != null)
            {
                #region 变量初始化
                // Fixed to true, so the remote-upload call is always part of the startup script.
                var viewList = true;
                #endregion



                #region  预览图片的外部代码
                // Single display item holding the current value, whose link is Uploaderfile{ID},
                // together with the delete button Uploaderdel{ID}.
                StringBuilder viewStar = new StringBuilder();
                viewStar.Append("        <li class=\"layui-upload-item layui-upload-item-full\">" + Environment.NewLine);
                viewStar.Append("            <div class=\"layui-upload-filebox\">" + Environment.NewLine);
                viewStar.AppendFormat(
                    "                <a id=\"Uploaderfile{0}\" href=\"{1}\" title=\"{1}\" class=\"layui-upload-filelink\" target=\"_blank\">{1}</a>" +
                    Environment.NewLine, c.ID, HttpUtility.HtmlEncode(c.Value));
                viewStar.Append("            </div>" + Environment.NewLine);
                viewStar.Append("            <div class=\"layui-upload-linkbox\">" + Environment.NewLine);
                viewStar.AppendFormat(
                    "                <a href=\"javascript:void(0);\" id=\"Uploaderdel{0}\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" +
                    Environment.NewLine, c.ID);
                viewStar.Append("            </div>" + Environment.NewLine);
                viewStar.Append("         </li>" + Environment.NewLine);
                #endregion
                #region 初始化Remote上传成功后要执行的代码
                // On success, the filename returned by the server replaces the link target and
                // text and is written into the bound field. The box is then shown, and the
                // GetUploadFileAfterSetName snippet runs last.
                StringBuilder remoteSuccess = new StringBuilder()
                    .AppendFormat(
                        "         $(\"#Uploaderfile{0}\").prop(\"href\",data.filename).text(data.filename).show();", c.ID)
                    .AppendFormat("         {0}.val(data.filename);", c.GetJqueryElement())
                    .AppendFormat("         $(\"#Uploadershowbox{0}\").show(100);", c.ID)
                    .Append(GetUploadFileAfterSetName(c.UploadFileOption));
                #endregion
                #region 删除图片程序
                // Wires the delete button to clear the bound field "#ID" and the file link.
                StringBuilder delStar = new StringBuilder();
                delStar.AppendFormat(
                    "    Uploaderdelfile(\"#Uploaderdel{0}\",\"#{0}\",\"#Uploaderfile{0}\");" + Environment.NewLine,
                    c.ID);
                // Hides the box at load when there is no stored value; whitespace counts as no
                // value.
                if (string.IsNullOrWhiteSpace(c.Value))
                {
                    delStar.AppendFormat("         $(\"#Uploadershowbox{0}\").hide();" + Environment.NewLine, c.ID);
                }
                #endregion
                #region Remote上传程序
                // Adds the remote-upload call, whose callback body is the success snippet built
                // above.
                if (viewList)
                {
                    delStar.AppendFormat(
                        "Uploaderremoteimg(\"#Uploaderremote{0}\"," + c.GetJqueryElement() + ",\"{1}\",\"{2}\"" +
                        Environment.NewLine, c.ID, CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploaderRemote"),
                        (int)c.UploadType);
                    delStar.Append(",function(data){" + Environment.NewLine);
                    delStar.Append(remoteSuccess);
                    delStar.Append("    }" + Environment.NewLine);
                    delStar.Append(");" + Environment.NewLine);
                }
                #endregion
                #region 返回值设置
                StringBuilder sbH = new StringBuilder();
                // Passes false in the same position where the text-list variant passes true, and
                // viewList in both flag positions.
                sbH.Append(Get_Uploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, viewList, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable,
                    viewList, viewStar.ToString(), false, c.UploadType, remoteSuccess.ToString(), delStar.ToString()));
                #endregion


                return sbH.ToString();
            }
            // Null control: empty markup.
            return "";
        }


        /// <summary>
        /// Same shared script list as the other uploaders.
        /// </summary>
        private static MyDictionary<string, ScriptType> Get_UploaderMedia_RequiredScriptList()
        {
            return Get_Uploader_RequiredScriptList();
        }

        /// <summary>
        /// layui插件模式按钮上传器-PDF专用上传器-此方法可以应对所有的数据格式初始化值方式和约定的json字符串初始化值方式。
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.UploaderPDF c)
        {
            // Forwards to ToHtml unchanged.
            return ToHtml(c);
        }

        /// <summary>
        /// bootstrap插件模式按钮上传器-PDF专用上传器-此方法可以应对所有的数据格式初始化值方式和约定的json字符串初始化值方式。
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.UploaderPDF c)
        {
            // Pairs the shared script list with the PDF markup.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_UploaderPDF_RequiredScriptList(), Get_UploaderPDF_ToHtml(c));
        }

        /// <summary>
        /// PDF single-file renderer. It differs from the media one only in using UploaderPDF{ID}
        /// for the file link, and both the success snippet and the delete call target that id.
        /// </summary>
        private static string Get_UploaderPDF_ToHtml(UIContextBase.UploaderPDF c)
        {
            if (c != null)
            {
                #region 变量初始化
                // A compile-time true, so the remote-upload block is always emitted.
                const bool viewList = true;
                #endregion
                #region  无文件显示的待上传框
                StringBuilder viewStar = new StringBuilder();
                viewStar.Append("        <li class=\"layui-upload-item layui-upload-item-full\">" + Environment.NewLine);
                viewStar.Append("            <div class=\"layui-upload-filebox\">" + Environment.NewLine);
                // The link id here must match the selector used in the success snippet and in
                // Uploaderdelfile further down.
                viewStar.AppendFormat(
                    "                <a id=\"UploaderPDF{0}\" href=\"{1}\" title=\"{1}\" class=\"layui-upload-filelink\" target=\"_blank\">{1}</a>" +
                    Environment.NewLine, c.ID, HttpUtility.HtmlEncode(c.Value));
                viewStar.Append("            </div>" + Environment.NewLine);
                viewStar.Append("            <div class=\"layui-upload-linkbox\">" + Environment.NewLine);
                viewStar.AppendFormat(
                    "                <a href=\"javascript:void(0);\" id=\"Uploaderdel{0}\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" +
                    Environment.NewLine, c.ID);
                viewStar.Append("            </div>" + Environment.NewLine);
                viewStar.Append("         </li>" + Environment.NewLine);
                #endregion
                #region 初始化Remote上传成功后要执行的代码
                // After upload, updates the UploaderPDF link and the bound field from
                // data.filename, shows the box, and then appends the GetUploadFileAfterSetName
                // snippet.
                StringBuilder remoteSuccess = new StringBuilder()
                    .AppendFormat(
                        "         $(\"#UploaderPDF{0}\").prop(\"href\",data.filename).text(data.filename).show();", c.ID)
                    .AppendFormat("         {0}.val(data.filename);", c.GetJqueryElement())
                    .AppendFormat("         $(\"#Uploadershowbox{0}\").show(100);", c.ID)
                    .Append(GetUploadFileAfterSetName(c.UploadFileOption));
                #endregion
                #region 删除PDF程序
                StringBuilder delStar = new StringBuilder();
                // Delete targets the UploaderPDF link rather than the Uploaderfile one.
                delStar.AppendFormat(
                    "    Uploaderdelfile(\"#Uploaderdel{0}\",\"#{0}\",\"#UploaderPDF{0}\");" + Environment.NewLine, c.ID);
                // Empty or whitespace value: the box starts hidden.
                if (string.IsNullOrWhiteSpace(c.Value))
                {
                    delStar.AppendFormat("         $(\"#Uploadershowbox{0}\").hide();" + Environment.NewLine, c.ID);
                }
                #endregion
                #region Remote上传程序
                // Always true here, so the remote-upload call is always added.
                if (viewList)
                {
                    delStar.AppendFormat(
                        "Uploaderremoteimg(\"#Uploaderremote{0}\"," + c.GetJqueryElement() + ",\"{1}\",\"{2}\"" +
                        Environment.NewLine, c.ID, CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploaderRemote"),
                        (int)c.UploadType);
                    delStar.Append(",function(data){" + Environment.NewLine);
                    delStar.Append(remoteSuccess);
                    delStar.Append("    }" + Environment.NewLine);
                    delStar.Append(");" + Environment.NewLine);
                }
                #endregion
                #region 返回值设置

                StringBuilder sbH = new StringBuilder();
                // Final assembly; the item markup and both script fragments are passed as strings.
                sbH.Append(Get_Uploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, viewList, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable,
                    viewList, viewStar.ToString(), false, c.UploadType, remoteSuccess.ToString(), delStar.ToString()));
                #endregion




                return sbH.ToString();
            }
            // Null control: empty markup.
            return "";
        }


        /// <summary>
        /// Same shared script list.
        /// </summary>
        private static MyDictionary<string, ScriptType> Get_UploaderPDF_RequiredScriptList()
        {
            return Get_Uploader_RequiredScriptList();
        }

        /// <summary>
        /// layui插件模式按钮上传器-PDF专用上传器-此方法可以应对所有的数据格式初始化值方式和约定的json字符串初始化值方式。
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.UploaderPDFTextList c)
        {
            // Forwards to ToHtml unchanged.
            return ToHtml(c);
        }

        /// <summary>
        /// bootstrap插件模式按钮上传器-PDF专用上传器-此方法可以应对所有的数据格式初始化值方式和约定的json字符串初始化值方式。
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.UploaderPDFTextList c)
        {
            // Pairs the shared script list with the PDF text-list markup.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_UploaderPDFTextList_RequiredScriptList(), Get_UploaderPDFTextList_ToHtml(c));
        }

        /// <summary>
        /// Renders a multi-file PDF list in which each entry has a link and an editable title. The
        /// bound field holds the whole list as JSON, and the generated script keeps that JSON in
        /// step with the DOM.
        /// </summary>
        private static string Get_UploaderPDFTextList_ToHtml(UIContextBase.UploaderPDFTextList c)
        {
            if (c != null)
            {
                #region 变量初始化
                // A null Value is treated as an empty string and trimmed before GetListValue
                // parses it into items with Image and Title. The result may be null, which both
                // the Count check and the later hide check allow for.
                var list = UIContextBase.UploaderPDFTextList.GetListValue((c.Value ?? "").Trim());
                #endregion


                #region  已经上传文件的显示代码
                StringBuilder viewList = new StringBuilder();
                // For a null list the lifted comparison null > 0 is false, so neither a null nor
                // an empty list renders any items.
                if (list?.Count > 0)
                {
                    foreach (var item in list)
                    {
                        // Items repeat, so their elements carry name attributes instead of ids.
                        // The get function further down finds the link and title input by those
                        // names inside each li.
                        viewList.Append("        <li class=\"layui-col-xs12 layui-col-sm6 layui-col-md4 layui-col-lg3\" style=\"margin-bottom:10px;\">" +
                            Environment.NewLine);
                        viewList.Append("            <div class=\"layui-upload-filebox\">" + Environment.NewLine);
                        // Image is HTML-encoded and serves as the href, title and link text of the
                        // item.
                        viewList.AppendFormat(
                            "                <a name=\"UploaderPDF{0}\" href=\"{1}\" title=\"{1}\" class=\"layui-upload-filelink\" target=\"_blank\">{1}</a>" +
                            Environment.NewLine, c.ID, HttpUtility.HtmlEncode(item.Image));
                        // Closes the filebox div.
                        viewList.AppendLine("        </div>");
                        viewList.Append("            <div class=\"layui-upload-textbox\">" + Environment.NewLine);
                        // Title input for this item, named Uploadertitle{ID} with its value
                        // HTML-encoded. The readonly, disabled and maxlength attributes are added
                        // before the tag is closed.
                        viewList.AppendFormat(
                            "<input type=\"text\" name=\"Uploadertitle{0}\" class=\"layui-input layui-upload-text\" value=\"{1}\" autocomplete=\"off\"",
                            c.ID, HttpUtility.HtmlEncode(item.Title));
                        if (c.Readonly)
                        {
                            viewList.Append(" readonly=\"readonly\"");
                        }
                        if (c.Disable)
                        {
                            viewList.Append(" disabled=\"disabled\"");
                        }
                        // A limit is written only when TitleMaxLength is positive; for example 40
                        // gives maxlength="40", while 0 leaves the title unlimited.
                        if (c.UploadFileOption.TitleMaxLength > 0)
                        {
                            viewList.AppendFormat(" maxlength=\"{0}\"", c.UploadFileOption.TitleMaxLength);
                        }
                        viewList.Append(" />" + Environment.NewLine);
                        viewList.Append("            </div>" + Environment.NewLine);
                        viewList.Append("            <div class=\"layui-upload-linkbox\">" + Environment.NewLine);
                        viewList.AppendFormat(
                            "                <a href=\"javascript:void(0);\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" +
                            Environment.NewLine, c.ID);
                        viewList.Append("            </div>" + Environment.NewLine);
                        //图片拖动器
                        viewList.Append("<div class=\"img_move layui-icon\">" + IconHelper.snowflake.ToString() + "</div>");
                        viewList.Append("         </li>" + Environment.NewLine);
                    }
                }
                #endregion
                #region 变量初始化
                // False for this control: it disables the remote-upload block and fills both flag
                // parameters of Get_Uploader_UploadHtml.
                const bool viewList2 = false;
                #endregion
                // Suffix added to every generated function name for this render. Each reference
                // below must use the same value, or the calls will not find their functions.
                var thisRndKey = NumberHelper.RndDateTimeNum();
                #region 初始化Remote上传成功后要执行的代码
                // Builds a JavaScript statement that appends a new li to the box. The HTML sits
                // inside a single-quoted JS string, and data.filename and the
                // GetUploadFileAfterSetInputValue expression are spliced in with '+…+', so no
                // single quote may appear in the fixed HTML.
                StringBuilder remoteSuccess = new StringBuilder()
                    .AppendFormat("         $(\"#Uploadershowbox{0}\").append($('", c.ID)
                    .Append("<li class=\"layui-col-xs12 layui-col-sm6 layui-col-md4 layui-col-lg3\" style=\"margin-bottom:10px;\">")
                    .Append("            <div class=\"layui-upload-filebox\">")
                    .AppendFormat("           <a name=\"UploaderPDF{0}\" href=\"'+data.filename+'\" class=\"layui-upload-filelink\" target=\"_blank\">'+data.filename+'</a>", c.ID)
                    .Append("            </div>")
                    .Append("            <div class=\"layui-upload-textbox\">")
                    .AppendFormat("<input type=\"text\" name=\"Uploadertitle{0}\" class=\"layui-input layui-upload-text\" value=\"'+" + GetUploadFileAfterSetInputValue(c.UploadFileOption) + "+'\" autocomplete=\"off\"", c.ID);
                // Writes the same readonly, disabled and maxlength attributes as the
                // server-rendered items, so items added after upload behave like the ones rendered
                // with the page.
                if (c.Readonly)
                {
                    remoteSuccess.Append(" readonly=\"readonly\"");
                }
                if (c.Disable)
                {
                    remoteSuccess.Append(" disabled=\"disabled\"");
                }
                if (c.UploadFileOption.TitleMaxLength > 0)
                {
                    remoteSuccess.AppendFormat(" maxlength=\"{0}\"", c.UploadFileOption.TitleMaxLength);
                }
                // After closing the new li, this removes the Uploaderdivclear element and appends
                // it again so the clearing div stays last. It then shows the box, calls the get
                // function to re-serialize the list, and asks layui to re-render its form
                // controls.
                remoteSuccess.Append(" />")
                    .Append("            </div>")
                    .Append("            <div class=\"layui-upload-linkbox\">")
                    .AppendFormat("                <a href=\"javascript:void(0);\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>", c.ID)
                    .Append("            </div>")
                    //图片拖动器
                    .Append("<div class=\"img_move layui-icon\">" + IconHelper.snowflake.ToString() + "</div>")
                    .Append("         </li>")
                .AppendFormat("'));" + Environment.NewLine)
                .AppendFormat("         $(\"#Uploadershowbox{0}\").find(\"#Uploaderdivclear{0}\").remove();" + Environment.NewLine, c.ID)
                .AppendFormat("         $(\"#Uploadershowbox{0}\").append('<div id=\"Uploaderdivclear{0}\" style=\"clear:both;\"></div>');" + Environment.NewLine, c.ID)
                    .Append("  $(\"#Uploadershowbox" + c.ID + "\").show(100);" + Environment.NewLine)
                    .Append("  UploaderPDFTextList_" + c.ID + "_get_" + thisRndKey + "();" + Environment.NewLine)
                    .Append("layui.use('form', function(){layui.form.render();});");

                #endregion
                #region 删除PDF程序
                StringBuilder delStar = new StringBuilder();
                // Makes the items draggable by their img_move handle. onEnd calls the get
                // function, so the JSON order follows the new DOM order after each drag.
                delStar.AppendFormat("var sortable = Sortable.create($('#Uploadershowbox{0}')[0],", c.ID)
                    .AppendLine("{draggable:'li',animation:150,handle:'.img_move',onEnd:function(){")
                    .AppendLine("   UploaderPDFTextList_" + c.ID + "_get_" + thisRndKey + "();")
                    .AppendLine("}")
                    .Append("}")
                    .AppendLine(");");
                // Deletion uses a click handler delegated from the box, so items appended after
                // upload are covered too. A click does nothing while the element passed as text
                // (the bound field) is disabled; otherwise the nearest li is removed and the list
                // is re-serialized.
                delStar.Append("function UploaderDelPDFTextList_" + c.ID + "_list_" + thisRndKey + "(that,text,box){" + Environment.NewLine);
                delStar.Append("     $(box).on(\"click\",that,function(){" + Environment.NewLine);
                delStar.Append("         if(!$(text).prop(\"disabled\")){" + Environment.NewLine);
                delStar.Append("             $(this).parents(\"li\").eq(0).remove();" + Environment.NewLine);
                delStar.Append("             UploaderPDFTextList_" + c.ID + "_get_" + thisRndKey + "();" + Environment.NewLine);
                delStar.Append("         }" + Environment.NewLine);
                delStar.Append("     });" + Environment.NewLine);
                delStar.Append("}" + Environment.NewLine);
                // Walks every li in the box and collects the link href as Image and the title
                // input value as Title, then stores the array as JSON in the bound field. For
                // example, two items give
                // [{"Image":"/a.pdf","Title":"A"},{"Image":"/b.pdf","Title":"B"}]. The clearing
                // div is not an li, so it is skipped.
                delStar.Append("function UploaderPDFTextList_" + c.ID + "_get_" + thisRndKey + "(){" + Environment.NewLine);
                delStar.Append("     var data=[];" + Environment.NewLine);
                delStar.Append("     $(\"#Uploadershowbox" + c.ID + "\").find(\"li\").each(function(index, element) {" + Environment.NewLine);
                delStar.Append("             data.push({" + Environment.NewLine);
                delStar.Append("                 \"Image\":$(element).find(\"a[name='UploaderPDF" + c.ID + "']\").attr(\"href\")," + Environment.NewLine);
                delStar.AppendFormat("           \"Title\":$(element).find(\"input[name='Uploadertitle{0}']\").val()" + Environment.NewLine, c.ID);
                delStar.Append("             });" + Environment.NewLine);
                delStar.Append("     });" + Environment.NewLine);
                // Replaces the bound field's whole value on every call, so the field always
                // mirrors the current items.
                delStar.Append("     " + c.GetJqueryElement() + ".val(JSON.stringify(data));" + Environment.NewLine);
                // Shows the box when at least one item remains and hides it when the list is
                // empty.
                delStar.Append("     if(data.length>0){$(\"#Uploadershowbox" + c.ID + "\").show(100);}else{$(\"#Uploadershowbox" + c.ID + "\").hide();}" + Environment.NewLine);
                delStar.Append("}" + Environment.NewLine);
                // Any change in a title input re-serializes the list through a delegated handler.
                // The function also serializes once immediately, which normalizes the field as
                // soon as the page loads.
                delStar.Append("function UploaderPDFTextList_" + c.ID + "_bind_" + thisRndKey + "(that,box){" + Environment.NewLine);
                delStar.Append("     $(box).on(\"change\",that,function(){" + Environment.NewLine);
                delStar.Append("        UploaderPDFTextList_" + c.ID + "_get_" + thisRndKey + "();" + Environment.NewLine);
                delStar.Append("     });" + Environment.NewLine);
                delStar.Append("     UploaderPDFTextList_" + c.ID + "_get_" + thisRndKey + "();" + Environment.NewLine);
                delStar.Append("}" + Environment.NewLine);
                // Binding has to happen here because both the change and click handlers are
                // delegated from Uploadershowbox{ID}.
                delStar.AppendFormat("    UploaderPDFTextList_{0}_bind_" + thisRndKey + "(\"li input\",\"#Uploadershowbox{0}\");" + Environment.NewLine, c.ID);
                // Delete links are matched by name, since every item repeats Uploaderdel{ID}.
                delStar.AppendFormat("    UploaderDelPDFTextList_{0}_list_" + thisRndKey + "(\"a[name='Uploaderdel{0}']\",\"#{0}\",\"#Uploadershowbox{0}\");" + Environment.NewLine, c.ID);
                // A null or empty parsed list hides the box at load.
                if (list == null || list.Count == 0)
                {
                    delStar.AppendFormat("         $(\"#Uploadershowbox{0}\").hide();" + Environment.NewLine, c.ID);
                }
                #endregion
                #region Remote上传程序
                // When viewList2 is true, emits Uploaderremoteimglist over the box's li items. Its
                // callback updates each item's link from data.filename, triggers change on the
                // title inputs to re-serialize, and shows a tip with the item index and total
                // count.
                if (viewList2)
                {
                    delStar.AppendFormat("    Uploaderremoteimglist(\"#Uploaderremote{0}\",\"#Uploadershowbox{0} li\",\"{1}\",\"{2}\",\"{3}\",\"{4}\""
                    , c.ID, "a[name='UploaderPDF" + c.ID + "']", "href", CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploaderRemote"), (int)c.UploadType);
                    delStar.AppendFormat(",function(data,li,index,count){{" + Environment.NewLine, c.ID);
                    delStar.Append("       $(li).find(\"a[name='UploaderPDF" + c.ID + "']\").hide().attr(\"src\",data.filename).show(100);" + Environment.NewLine);
                    delStar.Append("       $(li).find(\"a[name='UploaderPDF" + c.ID + "']\").hide().html(data.filename).show(100);" + Environment.NewLine);
                    delStar.AppendFormat("         $(\"input[name='Uploadertitle{0}']\").change();" + Environment.NewLine, c.ID);
                    delStar.Append("       loadTips(\"第\"+index+\"个文件转存成功，总共\"+count+\"个文件！\",null,false,null,true);" + Environment.NewLine);
                    delStar.Append("    }," + c.GetJqueryElement() + Environment.NewLine);
                    delStar.Append(");" + Environment.NewLine);
                }
                #endregion
                #region 返回值设置
                StringBuilder shb = new StringBuilder();
                // Passes the server-rendered item list as the view markup and true in the position
                // where the single-file renderers pass false.
                shb.Append(Get_Uploader_UploadHtml(c.ID,
                    c.Name, c.Title, c.Value, viewList2, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable,
                    viewList2, viewList.ToString(), true, c.UploadType, remoteSuccess.ToString(), delStar.ToString()));

                #endregion




                return shb.ToString();
            }
            // Null control: empty markup.
            return "";
        }

        /// <summary>
        /// Same shared script list.
        /// </summary>
        private static MyDictionary<string, ScriptType> Get_UploaderPDFTextList_RequiredScriptList()
        {
            return Get_Uploader_RequiredScriptList();
        }

        /// <summary>
        /// layui插件模式按钮上传器-Sql文件专用上传器-此方法可以应对所有的数据格式初始化值方式和约定的json字符串初始化值方式。
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.UploaderSql c)
        {
            // Forwards to ToHtml unchanged.
            return ToHtml(c);
        }

        /// <summary>
        /// bootstrap插件模式按钮上传器-Sql文件专用上传器-此方法可以应对所有的数据格式初始化值方式和约定的json字符串初始化值方式。
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.UploaderSql c)
        {
            // Pairs the shared script list with the SQL markup.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_UploaderSql_RequiredScriptList(), Get_UploaderSql_ToHtml(c));
        }

        /// <summary>
        /// SQL single-file renderer. It uses UploaderSql{ID} as the link id, and with viewList
        /// false it emits no remote-upload call.
        /// </summary>
        private static string Get_UploaderSql_ToHtml(UIContextBase.UploaderSql c)
        {
            if (c != null)
            {
                #region 变量初始化
                // A compile-time false: the remote-upload block is skipped and false fills both
                // flag parameters.
                const bool viewList = false;
                #endregion



                #region  预览图片的外部代码
                StringBuilder viewStar = new StringBuilder();
                viewStar.Append("        <li class=\"layui-upload-item layui-upload-item-full\">" + Environment.NewLine);
                viewStar.Append("            <div class=\"layui-upload-filebox\">" + Environment.NewLine);
                // Encoded Value fills the href, title and text of the UploaderSql link.
                viewStar.AppendFormat(
                    "                <a id=\"UploaderSql{0}\" href=\"{1}\" title=\"{1}\" class=\"layui-upload-filelink\" target=\"_blank\">{1}</a>" +
                    Environment.NewLine, c.ID, HttpUtility.HtmlEncode(c.Value));
                viewStar.Append("            </div>" + Environment.NewLine);
                viewStar.Append("            <div class=\"layui-upload-linkbox\">" + Environment.NewLine);
                viewStar.AppendFormat(
                    "                <a href=\"javascript:void(0);\" id=\"Uploaderdel{0}\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" +
                    Environment.NewLine, c.ID);
                viewStar.Append("            </div>" + Environment.NewLine);
                viewStar.Append("         </li>" + Environment.NewLine);
                #endregion
                #region 初始化Remote上传成功后要执行的代码
                // Success snippet targeting UploaderSql{ID}. It still goes to
                // Get_Uploader_UploadHtml even though no remote callback is emitted here.
                StringBuilder remoteSuccess = new StringBuilder()
                    .AppendFormat(
                        "         $(\"#UploaderSql{0}\").prop(\"href\",data.filename).text(data.filename).show();", c.ID)
                    .AppendFormat("         {0}.val(data.filename);", c.GetJqueryElement())
                    .AppendFormat("         $(\"#Uploadershowbox{0}\").show(100);", c.ID)
                    .Append(GetUploadFileAfterSetName(c.UploadFileOption));
                #endregion
                #region 删除ZIP和SQL程序
                StringBuilder delStar = new StringBuilder();
                // Delete wiring pointed at the UploaderSql link.
                delStar.AppendFormat(
                    "    Uploaderdelfile(\"#Uploaderdel{0}\",\"#{0}\",\"#UploaderSql{0}\");" + Environment.NewLine, c.ID);
                // Empty or whitespace value: the box starts hidden.
                if (string.IsNullOrWhiteSpace(c.Value))
                {
                    delStar.AppendFormat("         $(\"#Uploadershowbox{0}\").hide();" + Environment.NewLine, c.ID);
                }
                #endregion
                #region Remote上传程序
                // Skipped for this control because viewList is false.
                if (viewList)
                {
                    delStar.AppendFormat(
                        "Uploaderremoteimg(\"#Uploaderremote{0}\"," + c.GetJqueryElement() + ",\"{1}\",\"{2}\"" +
                        Environment.NewLine, c.ID, CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploaderRemote"),
                        (int)c.UploadType);
                    delStar.Append(",function(data){" + Environment.NewLine);
                    delStar.Append(remoteSuccess);
                    delStar.Append("    }" + Environment.NewLine);
                    delStar.Append(");" + Environment.NewLine);
                }
                #endregion
                #region 返回值设置
                StringBuilder sbH = new StringBuilder();
                // Final assembly with viewList false in both flag positions.
                sbH.Append(Get_Uploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, viewList, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable,
                    viewList, viewStar.ToString(), false, c.UploadType, remoteSuccess.ToString(), delStar.ToString()));
                #endregion


                return sbH.ToString();
            }
            // Null control: empty markup.
            return "";
        }


        /// <summary>
        /// Same shared script list.
        /// </summary>
        private static MyDictionary<string, ScriptType> Get_UploaderSql_RequiredScriptList()
        {
            return Get_Uploader_RequiredScriptList();
        }

        /// <summary>
        /// layui插件模式按钮上传器-多视频专用上传器-此方法可以应对所有的数据格式初始化值方式和约定的json字符串初始化值方式。
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.UploaderVideoList c)
        {
            // Forwards to ToHtml unchanged.
            return ToHtml(c);
        }

        /// <summary>
        /// bootstrap插件模式按钮上传器-多视频专用上传器-此方法可以应对所有的数据格式初始化值方式和约定的json字符串初始化值方式。
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.UploaderVideoList c)
        {
            // Pairs the shared script list with the markup from Get_UploaderVideoList_ToHtml.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_UploaderVideoList_RequiredScriptList(), Get_UploaderVideoList_ToHtml(c));
        }
    }
}
