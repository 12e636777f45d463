/*
 * Turns upload-control models into Layui-styled HTML plus inline jQuery script: a multi-video
 * list, a single Word-file field and a multi-file list with titles, with a watermark-list entry
 * point alongside them. Each public ToHtml pairs the required-script dictionary with the markup
 * string, and each ToLayHtml extension forwards to it. The list renderers build three pieces and
 * pass them to Get_Uploader_UploadHtml: rows rendered from the parsed current value, a snippet
 * that appends a row after an upload, and dom-ready script. That script rewrites the bound
 * element's value as a JSON array after every add, drag, edit or delete. Script and markup find
 * each other only through ids and names built from c.ID, such as Uploadershowbox{ID}, so both
 * sides must use the same ID.
 */
using Lanravia;
using Lanravia.Enum;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;

namespace Lanravia
{
    using static UIContextBase;

    public static partial class LayUIContextExtensions
    {
        #region Uploader 多视频上传

        #region 转为 html 代码 - Get_UploaderVideoList_ToHtml
        /// <summary>
        /// 转为 html 代码
        /// </summary>
        /// <param name="c">UIContext 对象</param>
        /// <returns>html 代码</returns>
        private static string Get_UploaderVideoList_ToHtml(UploaderVideoList c)
        {
            // A null model produces an empty string instead of markup, so callers get no control
            // and no script.
            if (c != null)
            {
                // The stored value is trimmed, and null becomes an empty string, before parsing,
                // so surrounding whitespace never reaches GetListValue; the parsed rows seed the
                // list shown at first render.
                IList<UploaderVideoListModel> list = UploaderVideoList.GetListValue((c.Value ?? "").Trim());
                //<!--1.ul.layui-upload-box 就表示选择文件的box了。
                StringBuilder appendUL = new StringBuilder();
                // A null or empty list renders no rows; the box is then hidden by the dom-ready
                // script further down.
                if (list != null && list.Count > 0)
                {
                    // Each stored video becomes one li row with an image, a title input, an
                    // address input, a delete link and a drag handle, in stored order.
                    foreach (UploaderVideoListModel item in list)
                    {
                        // Every row shares the same element names suffixed with c.ID rather than
                        // unique ids, because the sync function finds each field per li by name.
                        appendUL.Append("        <li class=\"layui-upload-item\">" + Environment.NewLine);
                        appendUL.Append("            <div class=\"layui-upload-imagebox\">" + Environment.NewLine);
                        // HtmlEncode escapes quotes and angle brackets, so a stored image path
                        // cannot break out of the src attribute.
                        appendUL.AppendFormat("                <img name=\"UploaderImage{0}\" src=\"{1}\" class=\"layui-upload-image\" border=\"0\"", c.ID, HttpUtility.HtmlEncode(item.Image));
                        // Clearing onerror inside the handler stops it from firing again, and the
                        // broken image is hidden instead of shown as an icon.
                        appendUL.AppendFormat(" onerror=\"javascript:this.style.display='none';this.onerror=null;\"");
                        // DrawImage is called with 200 and 200 once the image loads; its behaviour
                        // is defined outside this file.
                        appendUL.AppendFormat(" onload=\"javascript:DrawImage(this,200,200);\" />" + Environment.NewLine);
                        appendUL.Append("            </div>" + Environment.NewLine);
                        appendUL.Append("            <div class=\"layui-upload-textbox\">" + Environment.NewLine);
                        // The title input keeps the stored Title, encoded, and gets readonly or
                        // disabled when the model says so; both flags can apply together.
                        appendUL.AppendFormat("<input type=\"text\" placeholder=\"视频标题\" name=\"Uploadertitle{0}\" maxlength=\"200\" class=\"layui-input layui-upload-text\" value=\"{1}\" autocomplete=\"off\"", c.ID, HttpUtility.HtmlEncode(item.Title));
                        if (c.Readonly) { appendUL.Append(" readonly=\"readonly\""); }
                        if (c.Disable) { appendUL.Append(" disabled=\"disabled\""); }
                        appendUL.Append(" />" + Environment.NewLine);
                        appendUL.Append("            </div>" + Environment.NewLine);
                        appendUL.Append("            <div class=\"layui-upload-textbox\">" + Environment.NewLine);
                        // The stored Url is shown in the input named Uploaderdescription, and the
                        // sync function reads that input back under the key Description.
                        appendUL.AppendFormat("<input type=\"text\" placeholder=\"视频地址\" name=\"Uploaderdescription{0}\" maxlength=\"200\" class=\"layui-input layui-upload-text\" value=\"{1}\" autocomplete=\"off\"", c.ID, HttpUtility.HtmlEncode(item.Url));
                        if (c.Readonly) { appendUL.Append(" readonly=\"readonly\""); }
                        if (c.Disable) { appendUL.Append(" disabled=\"disabled\""); }
                        appendUL.Append(" />" + Environment.NewLine);
                        appendUL.Append("            </div>" + Environment.NewLine);
                        appendUL.Append("            <div class=\"layui-upload-linkbox\">" + Environment.NewLine);
                        // The delete link has a name but no id because many rows carry it; the
                        // delegated click handler in the dom-ready script matches it by name.
                        appendUL.AppendFormat("                <a href=\"javascript:void(0);\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" + Environment.NewLine, c.ID);
                        appendUL.Append("            </div>" + Environment.NewLine);
                        // This div is the drag handle: Sortable is configured with handle
                        // '.img_move', so rows can only be dragged by this element.
                        appendUL.Append("<div class=\"img_move layui-icon\">" + IconHelper.snowflake.ToString() + "</div>");
                        appendUL.Append("         </li>" + Environment.NewLine);
                    }
                }

                // Every generated function name combines c.ID with this value, so the functions
                // below are called only through these names built in the same render.
                var rndnum = NumberHelper.RndDateTimeNum();
                bool isremote = false;
                // This script runs after a successful upload and expects a variable named data
                // with a filename property in scope at that point.
                StringBuilder appendTextBox = new StringBuilder();
                // The row markup becomes a single-quoted JavaScript string passed to $(), so it is
                // built without line breaks and with any single quote escaped.
                appendTextBox.AppendFormat("         $(\"#Uploadershowbox{0}\").append($('", c.ID);
                appendTextBox.Append("<li class=\"layui-upload-item\">");
                //2.设置内容
                appendTextBox.Append("            <div class=\"layui-upload-imagebox\">");
                // '+data.filename+' ends the JS string, inserts the uploaded file's address at run
                // time, and reopens the string, so the new image shows the file just uploaded.
                appendTextBox.AppendFormat("                <img name=\"UploaderImage{0}\" src=\"'+data.filename+'\" class=\"layui-upload-image\" border=\"0\"", c.ID);
                // The C# text \\' becomes \' in the emitted script, which keeps the single quotes
                // inside the single-quoted JS string; a bare quote would end the string early.
                appendTextBox.AppendFormat(" onerror=\"javascript:this.style.display=\\'none\\';this.onerror=null;\"");
                appendTextBox.AppendFormat(" onload=\"javascript:DrawImage(this,200,200);\" />");
                appendTextBox.Append("            </div>");
                appendTextBox.Append("            <div class=\"layui-upload-textbox\">");
                // A freshly uploaded row starts with empty title and address fields, while the
                // readonly and disabled flags still follow the model.
                appendTextBox.AppendFormat("<input type=\"text\" placeholder=\"视频标题\" name=\"Uploadertitle{0}\" maxlength=\"200\" class=\"layui-input layui-upload-text\" value=\"\" autocomplete=\"off\"", c.ID);
                if (c.Readonly) { appendTextBox.Append(" readonly=\"readonly\""); }
                if (c.Disable) { appendTextBox.Append(" disabled=\"disabled\""); }
                appendTextBox.Append(" />");
                appendTextBox.Append("            </div>");
                appendTextBox.Append("            <div class=\"layui-upload-textbox\">");
                appendTextBox.AppendFormat("<input type=\"text\" placeholder=\"视频地址\" name=\"Uploaderdescription{0}\" maxlength=\"200\" class=\"layui-input layui-upload-text\" value=\"\" autocomplete=\"off\"", c.ID);
                if (c.Readonly) { appendTextBox.Append(" readonly=\"readonly\""); }
                if (c.Disable) { appendTextBox.Append(" disabled=\"disabled\""); }
                appendTextBox.Append(" />");
                appendTextBox.Append("            </div>");
                appendTextBox.Append("            <div class=\"layui-upload-linkbox\">");
                appendTextBox.AppendFormat("                <a href=\"javascript:void(0);\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>", c.ID);
                appendTextBox.Append("            </div>");
                appendTextBox.Append("<div class=\"img_move layui-icon\">" + IconHelper.snowflake.ToString() + "</div>");
                appendTextBox.Append("         </li>");
                // These characters close the JS string literal, the $() call and the append call
                // opened at the start of the snippet.
                appendTextBox.AppendFormat("'));" + Environment.NewLine);
                // The clearing div is removed and then appended again so it always sits after the
                // last floated row, including the one just added.
                appendTextBox.AppendFormat("         $(\"#Uploadershowbox{0}\").find(\"#Uploaderdivclear{0}\").remove();" + Environment.NewLine, c.ID);
                appendTextBox.AppendFormat("         $(\"#Uploadershowbox{0}\").append('<div id=\"Uploaderdivclear{0}\" style=\"clear:both;\"></div>');" + Environment.NewLine, c.ID);
                // The box may have been hidden while the list was empty, so it is shown again
                // after the new row arrives.
                appendTextBox.Append("  $(\"#Uploadershowbox" + c.ID + "\").show(100);" + Environment.NewLine);
                // Calling the sync function here writes the new row into the bound element's JSON
                // value at once, without waiting for the user to edit it.
                appendTextBox.Append("  UploaderVideoList_" + c.ID + "_get_" + rndnum + "();" + Environment.NewLine);
                // Layui form styling is applied again so the inputs in the new row get the same
                // look as the rows rendered on the server.
                appendTextBox.Append("layui.use('form', function(){layui.form.render();});");
                //3.内容
                StringBuilder appenddomready = new StringBuilder();
                // Rows become drag-sortable by their handle, and onEnd runs the sync function so
                // the saved JSON follows the order shown on screen.
                appenddomready.AppendFormat("var sortable = Sortable.create($('#Uploadershowbox{0}')[0],", c.ID).AppendLine("{draggable:'li',animation:150,handle:'.img_move',onEnd:function(){")
                .AppendLine("   UploaderVideoList_" + c.ID + "_get_" + rndnum + "();")
                .AppendLine("}")
                .Append("}").AppendLine(");");
                // The handler is delegated from the box to the link selector, so delete links on
                // rows appended later also respond without being bound again.
                appenddomready.Append("function Uploaderdelimagetext_" + c.ID + "_list_" + rndnum + "(that,text,box){" + Environment.NewLine);
                appenddomready.Append("     $(box).on(\"click\",that,function(){" + Environment.NewLine);
                // When the element matched by the text selector is disabled, clicks do nothing, so
                // a disabled control keeps all its rows.
                appenddomready.Append("         if(!$(text).prop(\"disabled\")){" + Environment.NewLine);
                // Only the nearest enclosing li is removed, and the sync that follows drops it
                // from the saved JSON.
                appenddomready.Append("             $(this).parents(\"li\").eq(0).remove();" + Environment.NewLine);
                appenddomready.Append("             UploaderVideoList_" + c.ID + "_get_" + rndnum + "();" + Environment.NewLine);
                appenddomready.Append("         }" + Environment.NewLine);
                appenddomready.Append("     });" + Environment.NewLine);
                appenddomready.Append("}" + Environment.NewLine);
                // The sync function is the only place that writes the bound element's value; every
                // add, delete, drag and edit calls it.
                appenddomready.Append("function UploaderVideoList_" + c.ID + "_get_" + rndnum + "(){" + Environment.NewLine);
                appenddomready.Append("     var data=[];" + Environment.NewLine);
                // Only li elements are read, so the clearing div is skipped; for two rows the
                // value becomes a two-element array such as
                // [{"Image":"a.jpg","Title":"x","Description":"y"},{...}].
                appenddomready.Append("     $(\"#Uploadershowbox" + c.ID + "\").find(\"li\").each(function(index, element) {" + Environment.NewLine);
                appenddomready.Append("             data.push({" + Environment.NewLine);
                appenddomready.Append("                 \"Image\":$(element).find(\"img[name='UploaderImage" + c.ID + "']\").attr(\"src\")" + Environment.NewLine);
                appenddomready.AppendFormat("           ,\"Title\":$(element).find(\"input[name='Uploadertitle{0}']\").val()" + Environment.NewLine, c.ID);
                appenddomready.AppendFormat("           ,\"Description\":$(element).find(\"input[name='Uploaderdescription{0}']\").val()" + Environment.NewLine, c.ID);
                appenddomready.Append("             });" + Environment.NewLine);
                appenddomready.Append("     });" + Environment.NewLine);
                // GetJqueryElement supplies the jQuery expression for the bound element, and the
                // rows are stored in it as a JSON string.
                appenddomready.Append("     " + c.GetJqueryElement() + ".val(JSON.stringify(data));" + Environment.NewLine);
                // With no rows left the whole box is hidden, so deleting the last row also hides
                // the empty list area.
                appenddomready.Append("     if(data.length>0){$(\"#Uploadershowbox" + c.ID + "\").show(100);}else{$(\"#Uploadershowbox" + c.ID + "\").hide();}" + Environment.NewLine);
                appenddomready.Append("}" + Environment.NewLine);
                // Inputs are bound through a delegated change handler, and the sync function runs
                // once straight away so the value is rebuilt from the rows as rendered.
                appenddomready.Append("function UploaderVideoList_" + c.ID + "_bind_" + rndnum + "(that,box){" + Environment.NewLine);
                appenddomready.Append("     $(box).on(\"change\",that,function(){" + Environment.NewLine);
                appenddomready.Append("        UploaderVideoList_" + c.ID + "_get_" + rndnum + "();" + Environment.NewLine);
                appenddomready.Append("     });" + Environment.NewLine);
                appenddomready.Append("     UploaderVideoList_" + c.ID + "_get_" + rndnum + "();" + Environment.NewLine);
                appenddomready.Append("}" + Environment.NewLine);
                // The selector "li input" covers both text inputs in every row, including rows
                // appended after upload, because the handler sits on the box.
                appenddomready.AppendFormat("    UploaderVideoList_{0}_bind_" + rndnum + "(\"li input\",\"#Uploadershowbox{0}\");" + Environment.NewLine, c.ID);
                // The text argument "#ID" is the element tested for the disabled property before
                // any row is removed.
                appenddomready.AppendFormat("    Uploaderdelimagetext_{0}_list_" + rndnum + "(\"a[name='Uploaderdel{0}']\",\"#{0}\",\"#Uploadershowbox{0}\");" + Environment.NewLine, c.ID);
                // The box starts hidden when there were no stored rows; the upload snippet shows
                // it again on the first upload.
                if (list == null || list.Count == 0)
                {
                    appenddomready.AppendFormat("         $(\"#Uploadershowbox{0}\").hide();" + Environment.NewLine, c.ID);
                }
                if (isremote)
                {
                    appenddomready.AppendFormat("    Uploaderremoteimglist(\"#Uploaderremote{0}\",\"#Uploadershowbox{0} li\",\"{1}\",\"{2}\",\"{3}\",\"{4}\""
                        , c.ID, "img[name='UploaderImage" + c.ID + "']", "src"
                        , CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploaderRemote")
                        , (int)c.UploadType);
                    appenddomready.AppendFormat(",function(data,li,index,count){{" + Environment.NewLine);
                    //显示缩略图
                    appenddomready.Append("       $(li).find(\"img[name='UploaderImage" + c.ID + "']\").hide().attr(\"src\",data.filename).show(100);" + Environment.NewLine);
                    //处理相关事务
                    appenddomready.AppendFormat("         $(\"input[name='Uploadertitle{0}']\").change();" + Environment.NewLine, c.ID);
                    //提示.
                    appenddomready.Append("       loadTips(\"第\"+index+\"张图片转存成功，总共\"+count+\"张图！\",null,false,null,true);" + Environment.NewLine);
                    appenddomready.Append("    }," + c.GetJqueryElement() + Environment.NewLine);
                    appenddomready.Append(");" + Environment.NewLine);
                }
                // Unlike the single-file renderer, this call passes false as the fifth argument
                // and true as the thirteenth, and it passes the row-append snippet as the script
                // for after an upload.
                return Get_Uploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, false, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, isremote, appendUL.ToString(), true, c.UploadType, appendTextBox.ToString(), appenddomready.ToString());
            }
            // Reached only when the model is null.
            return "";
        }
        #endregion

        #region 获取模型所需的脚本 - Get_UploaderVideoList_RequiredScriptList
        /// <summary>
        /// 获取模型所需的脚本
        /// </summary>
        /// <returns></returns>
        private static MyDictionary<string, ScriptType> Get_UploaderVideoList_RequiredScriptList()
        {
            // Video lists need exactly the same scripts as the shared uploader, so the dictionary
            // comes from the common helper unchanged.
            return Get_Uploader_RequiredScriptList();
        }
        #endregion

        #endregion

        #region Uploader 单文件上传转为 Lay UI 样式

        #region 转为 Lay_Html 代码 - ToLayHtml
        /// <summary>
        /// 转为 Lay_Html 代码
        /// </summary>
        /// <returns>Lay_Html 代码</returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UploaderWord c)
        {
            // Extension-method form of ToHtml, so a view can call it directly on the model.
            return ToHtml(c);
        }
        #endregion
        #region 转为 html 代码 - ToHtml
        /// <summary>
        /// 转为 html 代码
        /// </summary>
        /// <param name="c">UIContext 对象</param>
        /// <returns>html 代码</returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UploaderWord c)
        {
            // Key holds the scripts the page must include and Value holds the markup; C# evaluates
            // the arguments left to right, so the script list is built before the HTML.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(
                Get_UploaderWord_RequiredScriptList(), Get_UploaderWord_ToHtml(c));
        }
        #endregion

        #region 转为 html 代码 - Get_UploaderWord_ToHtml
        /// <summary>
        /// 转为 html 代码
        /// </summary>
        /// <param name="c">UIContext 对象</param>
        /// <returns>html 代码</returns>
        private static string Get_UploaderWord_ToHtml(UploaderWord c)
        {
            // A null model returns an empty string.
            if (c != null)
            {
                //<!--1.ul.layui-upload-box 就表示选择文件的box了。
                StringBuilder appendUL = new StringBuilder();
                // The single-file control always renders exactly one row, even when no file is
                // stored yet; the dom-ready script hides its box instead.
                appendUL.Append("        <li class=\"layui-upload-item layui-upload-item-full\">" + Environment.NewLine);
                appendUL.Append("            <div class=\"layui-upload-filebox\">" + Environment.NewLine);
                // The stored value, encoded, fills the link's href, title and text, so the link
                // shows the current file address; an empty value gives an empty link.
                appendUL.AppendFormat("                <a id=\"UploaderWord{0}\" href=\"{1}\" title=\"{1}\" class=\"layui-upload-filelink\" target=\"_blank\">{1}</a>" + Environment.NewLine, c.ID, HttpUtility.HtmlEncode(c.Value));
                appendUL.Append("            </div>" + Environment.NewLine);
                appendUL.Append("            <div class=\"layui-upload-linkbox\">" + Environment.NewLine);
                // The delete link has an id here, unlike the list rows, because there is only one
                // per control and Uploaderdelfile is given that id selector.
                appendUL.AppendFormat("                <a href=\"javascript:void(0);\" id=\"Uploaderdel{0}\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" + Environment.NewLine, c.ID);
                appendUL.Append("            </div>" + Environment.NewLine);
                appendUL.Append("         </li>" + Environment.NewLine);
                //2.设置模拟的输入框或隐藏域里的值
                bool isremote = true;
                // This snippet updates the link, writes data.filename into the bound element and
                // shows the box; it runs both after a normal upload and in the remote-transfer
                // callback.
                StringBuilder appdeset = new StringBuilder()
                    .AppendFormat("         $(\"#UploaderWord{0}\").prop(\"href\",data.filename).html(data.filename).show();", c.ID)
                    .AppendFormat("         {0}.val(data.filename);", c.GetJqueryElement())
                    .AppendFormat("         $(\"#Uploadershowbox{0}\").show(100);", c.ID)
                    .Append(GetUploadFileAfterSetName(c.UploadFileOption));//上传成功后执行自定义操作.
                                                                           //    <!--3.删除-->
                StringBuilder appenddomready = new StringBuilder();
                //3.相关事件.
                appenddomready.AppendFormat("    Uploaderdelfile(\"#Uploaderdel{0}\",\"#{0}\",\"#UploaderWord{0}\");" + Environment.NewLine, c.ID);
                // A null, empty or whitespace-only value hides the box at load, so a blank field
                // shows no empty file link.
                if (string.IsNullOrWhiteSpace(c.Value))
                {
                    appenddomready.AppendFormat("         $(\"#Uploadershowbox{0}\").hide();" + Environment.NewLine, c.ID);
                }
                //添加远程下载按钮事件.
                if (isremote)
                {
                    // The remote-transfer helper receives the remote button selector, the bound
                    // element, the API address from GetItemSysApiUrl and the upload type as its
                    // integer value.
                    appenddomready.AppendFormat("Uploaderremoteimg(\"#Uploaderremote{0}\",{1},\"{2}\",\"{3}\"" + Environment.NewLine
                        , c.ID
                        , c.GetJqueryElement()
                        , CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploaderRemote")
                        , (int)c.UploadType);
                    // The callback body is the same appdeset text, so a file brought in remotely
                    // updates the link and value exactly like an upload.
                    appenddomready.Append(",function(data){" + Environment.NewLine);
                    appenddomready.Append(appdeset);
                    appenddomready.Append("    }" + Environment.NewLine);
                    appenddomready.Append(");" + Environment.NewLine);
                }
                // Differs from the list renderers in the fifth and thirteenth arguments (true and
                // false) and passes appdeset as the script to run after upload.
                return Get_Uploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, true, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, isremote, appendUL.ToString(), false, c.UploadType, appdeset.ToString(), appenddomready.ToString());
            }
            // Reached only when the model is null.
            return "";
        }
        #endregion

        #region 获取模型所需的脚本 - Get_UploaderWord_RequiredScriptList
        /// <summary>
        /// 获取模型所需的脚本
        /// </summary>
        /// <returns></returns>
        private static MyDictionary<string, ScriptType> Get_UploaderWord_RequiredScriptList()
        {
            // Uses the common uploader script list unchanged.
            return Get_Uploader_RequiredScriptList();
        }
        #endregion

        #endregion

        #region Uploader 多文件（含标题）上传转为 Lay UI 样式

        #region 转为 Lay_Html 代码 - ToLayHtml
        /// <summary>
        /// 转为 Lay_Html 代码
        /// </summary>
        /// <returns>Lay_Html 代码</returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UploaderWordTextList c)
        {
            // Extension form of ToHtml for this model type.
            return ToHtml(c);
        }
        #endregion

        #region 转为 html 代码 - ToHtml
        /// <summary>
        /// 转为 html 代码
        /// </summary>
        /// <param name="c">UIContext 对象</param>
        /// <returns>html 代码</returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UploaderWordTextList c)
        {
            // Returns the common script list together with the markup for the file list.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(
                Get_UploaderWordTextList_RequiredScriptList(), Get_UploaderWordTextList_ToHtml(c));
        }
        #endregion

        #region 转为 html 代码 - Get_UploaderWordTextList_ToHtml
        /// <summary>
        /// 转为 html 代码
        /// </summary>
        /// <param name="c">UIContext 对象</param>
        /// <returns>html 代码</returns>
        private static string Get_UploaderWordTextList_ToHtml(UploaderWordTextList c)
        {
            // A null model returns an empty string.
            if (c != null)
            {
                // Each parsed item stores the file address in its Image property and its caption
                // in Title.
                IList<ImageTextListModel> list = UploaderWordTextList.GetListValue((c.Value ?? "").Trim());
                //<!--1.ul.layui-upload-box 就表示选择文件的box了。
                StringBuilder appendUL = new StringBuilder();
                // Rows are rendered only for a non-empty list; otherwise the box is hidden later.
                if (list != null && list.Count > 0)
                {
                    foreach (ImageTextListModel item in list)
                    {
                        // Each file row is a responsive grid cell with a bottom margin, so several
                        // files sit side by side instead of stacking in one column.
                        appendUL.Append("        <li class=\"layui-col-xs12 layui-col-sm6layui-col-md4 layui-col-lg3\" style=\"margin-bottom:10px;\">" + Environment.NewLine);
                        appendUL.Append("            <div class=\"layui-upload-filebox\">" + Environment.NewLine);
                        // The file link carries the address in href, title and text; the sync
                        // function reads this anchor's href back as Image.
                        appendUL.AppendFormat("                <a name=\"UploaderPDF{0}\" href=\"{1}\" title=\"{1}\" class=\"layui-upload-filelink\" target=\"_blank\">{1}</a>" + Environment.NewLine, c.ID, HttpUtility.HtmlEncode(item.Image));
                        appendUL.AppendLine("        </div>");
                        appendUL.Append("            <div class=\"layui-upload-textbox\">" + Environment.NewLine);
                        // The title input shows the stored caption, encoded; readonly and disabled
                        // follow the model as in the video list.
                        appendUL.AppendFormat("<input type=\"text\" name=\"Uploadertitle{0}\" class=\"layui-input layui-upload-text\" value=\"{1}\" autocomplete=\"off\"", c.ID, HttpUtility.HtmlEncode(item.Title));
                        if (c.Readonly) { appendUL.Append(" readonly=\"readonly\""); }
                        if (c.Disable) { appendUL.Append(" disabled=\"disabled\""); }
                        // The maxlength attribute is added only when TitleMaxLength is positive,
                        // and this line needs UploadFileOption to be set; zero or less leaves the
                        // length unlimited.
                        if (c.UploadFileOption.TitleMaxLength > 0)
                        {
                            appendUL.AppendFormat(" maxlength=\"{0}\"", c.UploadFileOption.TitleMaxLength);
                        }
                        appendUL.Append(" />" + Environment.NewLine);
                        appendUL.Append("            </div>" + Environment.NewLine);
                        appendUL.Append("            <div class=\"layui-upload-linkbox\">" + Environment.NewLine);
                        appendUL.AppendFormat("                <a href=\"javascript:void(0);\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" + Environment.NewLine, c.ID);
                        appendUL.Append("            </div>" + Environment.NewLine);
                        // Drag handle matched by the Sortable handle option '.img_move'.
                        appendUL.Append("<div class=\"img_move layui-icon\">" + IconHelper.snowflake.ToString() + "</div>");
                        appendUL.Append("         </li>" + Environment.NewLine);
                    }
                }
                // Suffix combined with c.ID in every generated function name for this render.
                var rndnum = NumberHelper.RndDateTimeNum();
                bool isremote = false;
                StringBuilder appendTextBox = new StringBuilder();
                appendTextBox.AppendFormat("         $(\"#Uploadershowbox{0}\").append($('", c.ID);
                appendTextBox.Append("<li class=\"layui-col-xs12 layui-col-sm6layui-col-md4 layui-col-lg3\" style=\"margin-bottom:10px;\">");
                //2.设置内容
                appendTextBox.Append("            <div class=\"layui-upload-filebox\">");
                // The new row's link points to the uploaded address and also shows it as text,
                // both spliced in at run time from data.filename.
                appendTextBox.AppendFormat("           <a name=\"UploaderPDF{0}\" href=\"'+data.filename+'\" class=\"layui-upload-filelink\" target=\"_blank\">'+data.filename+'</a>", c.ID);
                appendTextBox.Append("            </div>");
                appendTextBox.Append("            <div class=\"layui-upload-textbox\">");
                // The text from GetUploadFileAfterSetInputValue sits between '+ and +', so it must
                // be a JavaScript expression; its value becomes the new row's starting title.
                appendTextBox.AppendFormat("<input type=\"text\" name=\"Uploadertitle{0}\" class=\"layui-input layui-upload-text\" value=\"'+" + GetUploadFileAfterSetInputValue(c.UploadFileOption) + "+'\" autocomplete=\"off\"", c.ID);
                if (c.Readonly) { appendTextBox.Append(" readonly=\"readonly\""); }
                if (c.Disable) { appendTextBox.Append(" disabled=\"disabled\""); }
                // The length limit follows the same rule as the server-rendered rows, so new and
                // existing titles share one limit.
                if (c.UploadFileOption.TitleMaxLength > 0)
                {
                    appendTextBox.AppendFormat(" maxlength=\"{0}\"", c.UploadFileOption.TitleMaxLength);
                }
                appendTextBox.Append(" />");
                appendTextBox.Append("            </div>");
                appendTextBox.Append("            <div class=\"layui-upload-linkbox\">");
                appendTextBox.AppendFormat("                <a href=\"javascript:void(0);\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>", c.ID);
                appendTextBox.Append("            </div>");
                appendTextBox.Append("<div class=\"img_move layui-icon\">" + IconHelper.snowflake.ToString() + "</div>");
                appendTextBox.Append("         </li>");
                appendTextBox.AppendFormat("'));" + Environment.NewLine);
                // Removing and appending the clearing div again keeps it after the newly added
                // row.
                appendTextBox.AppendFormat("         $(\"#Uploadershowbox{0}\").find(\"#Uploaderdivclear{0}\").remove();" + Environment.NewLine, c.ID);
                appendTextBox.AppendFormat("         $(\"#Uploadershowbox{0}\").append('<div id=\"Uploaderdivclear{0}\" style=\"clear:both;\"></div>');" + Environment.NewLine, c.ID);
                appendTextBox.Append("  $(\"#Uploadershowbox" + c.ID + "\").show(100);" + Environment.NewLine);
                // The new row is written into the bound element's JSON straight away.
                appendTextBox.Append("  UploaderWordTextList_" + c.ID + "_get_" + rndnum + "();" + Environment.NewLine);
                // Layui form styling is applied again for the inputs just inserted.
                appendTextBox.Append("layui.use('form', function(){layui.form.render();});");
                //3.内容
                StringBuilder appenddomready = new StringBuilder();
                // Dragging a row by its handle reorders the list, and onEnd saves the new order.
                appenddomready.AppendFormat("var sortable = Sortable.create($('#Uploadershowbox{0}')[0],", c.ID).AppendLine("{draggable:'li',animation:150,handle:'.img_move',onEnd:function(){")
                .AppendLine("   UploaderWordTextList_" + c.ID + "_get_" + rndnum + "();")
                .AppendLine("}")
                .Append("}").AppendLine(");");
                // Delegated delete: rows added later are covered, and nothing is removed while the
                // element matched by the text selector is disabled.
                appenddomready.Append("function UploaderDelPDFTextList_" + c.ID + "_list_" + rndnum + "(that,text,box){" + Environment.NewLine);
                appenddomready.Append("     $(box).on(\"click\",that,function(){" + Environment.NewLine);
                appenddomready.Append("         if(!$(text).prop(\"disabled\")){" + Environment.NewLine);
                appenddomready.Append("             $(this).parents(\"li\").eq(0).remove();" + Environment.NewLine);
                appenddomready.Append("             UploaderWordTextList_" + c.ID + "_get_" + rndnum + "();" + Environment.NewLine);
                appenddomready.Append("         }" + Environment.NewLine);
                appenddomready.Append("     });" + Environment.NewLine);
                appenddomready.Append("}" + Environment.NewLine);
                // Rebuilds the value from the rows in DOM order; each entry has only Image (the
                // link href) and Title, for example [{"Image":"a.doc","Title":"Plan"}].
                appenddomready.Append("function UploaderWordTextList_" + c.ID + "_get_" + rndnum + "(){" + Environment.NewLine);
                appenddomready.Append("     var data=[];" + Environment.NewLine);
                appenddomready.Append("     $(\"#Uploadershowbox" + c.ID + "\").find(\"li\").each(function(index, element) {" + Environment.NewLine);
                appenddomready.Append("             data.push({" + Environment.NewLine);
                appenddomready.Append("                 \"Image\":$(element).find(\"a[name='UploaderPDF" + c.ID + "']\").attr(\"href\")," + Environment.NewLine);
                appenddomready.AppendFormat("           \"Title\":$(element).find(\"input[name='Uploadertitle{0}']\").val()" + Environment.NewLine, c.ID);
                appenddomready.Append("             });" + Environment.NewLine);
                appenddomready.Append("     });" + Environment.NewLine);
                // The JSON array replaces the bound element's value on every call, so the saved
                // value always matches the rows on screen.
                appenddomready.Append("     " + c.GetJqueryElement() + ".val(JSON.stringify(data));" + Environment.NewLine);
                // An empty list hides the box.
                appenddomready.Append("     if(data.length>0){$(\"#Uploadershowbox" + c.ID + "\").show(100);}else{$(\"#Uploadershowbox" + c.ID + "\").hide();}" + Environment.NewLine);
                appenddomready.Append("}" + Environment.NewLine);
                // Binds change events on row inputs, then syncs once so the value is rebuilt from
                // the rendered rows at load.
                appenddomready.Append("function UploaderWordTextList_" + c.ID + "_bind_" + rndnum + "(that,box){" + Environment.NewLine);
                appenddomready.Append("     $(box).on(\"change\",that,function(){" + Environment.NewLine);
                appenddomready.Append("        UploaderWordTextList_" + c.ID + "_get_" + rndnum + "();" + Environment.NewLine);
                appenddomready.Append("     });" + Environment.NewLine);
                appenddomready.Append("     UploaderWordTextList_" + c.ID + "_get_" + rndnum + "();" + Environment.NewLine);
                appenddomready.Append("}" + Environment.NewLine);
                // The selector "li input" covers the title input of every row, including rows
                // added later.
                appenddomready.AppendFormat("    UploaderWordTextList_{0}_bind_" + rndnum + "(\"li input\",\"#Uploadershowbox{0}\");" + Environment.NewLine, c.ID);
                // Connects the delete links by name, using "#ID" as the element checked for the
                // disabled state.
                appenddomready.AppendFormat("    UploaderDelPDFTextList_{0}_list_" + rndnum + "(\"a[name='Uploaderdel{0}']\",\"#{0}\",\"#Uploadershowbox{0}\");" + Environment.NewLine, c.ID);
                // No stored files means the box starts hidden.
                if (list == null || list.Count == 0)
                {
                    appenddomready.AppendFormat("         $(\"#Uploadershowbox{0}\").hide();" + Environment.NewLine, c.ID);
                }
                if (isremote)
                {
                    appenddomready.AppendFormat("    Uploaderremoteimglist(\"#Uploaderremote{0}\",\"#Uploadershowbox{0} li\",\"{1}\",\"{2}\",\"{3}\",\"{4}\""
                        , c.ID, "a[name='UploaderPDF" + c.ID + "']", "href"
                        , CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploaderRemote")
                        , (int)c.UploadType);
                    appenddomready.AppendFormat(",function(data,li,index,count){{" + Environment.NewLine);
                    //显示缩略图
                    appenddomready.Append("       $(li).find(\"a[name='UploaderPDF" + c.ID + "']\").hide().attr(\"src\",data.filename).show(100);" + Environment.NewLine);
                    appenddomready.Append("       $(li).find(\"a[name='UploaderPDF" + c.ID + "']\").hide().html(data.filename).show(100);" + Environment.NewLine);
                    //处理相关事务
                    appenddomready.AppendFormat("         $(\"input[name='Uploadertitle{0}']\").change();" + Environment.NewLine, c.ID);
                    //提示.
                    appenddomready.Append("       loadTips(\"第\"+index+\"个文件转存成功，总共\"+count+\"个文件！\",null,false,null,true);" + Environment.NewLine);
                    appenddomready.Append("    }," + c.GetJqueryElement() + Environment.NewLine);
                    appenddomready.Append(");" + Environment.NewLine);
                }
                // Same argument pattern as the video list: false fifth, true thirteenth, and the
                // row-append snippet as the script run after upload.
                return Get_Uploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, false, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, isremote, appendUL.ToString(), true, c.UploadType, appendTextBox.ToString(), appenddomready.ToString());
            }
            // Reached only when the model is null.
            return "";
        }
        #endregion

        #region 获取模型所需的脚本 - Get_UploaderWordTextList_RequiredScriptList
        /// <summary>
        /// 获取模型所需的脚本
        /// </summary>
        /// <returns></returns>
        private static MyDictionary<string, ScriptType> Get_UploaderWordTextList_RequiredScriptList()
        {
            // Uses the common uploader script list unchanged.
            return Get_Uploader_RequiredScriptList();
        }
        #endregion

        #endregion

        #region 图片加水印 水印列表 转为 Lay UI 样式

        #region 转为 Lay_Html 代码 - ToLayHtml
        /// <summary>
        /// 转为 Lay_Html 代码
        /// </summary>
        /// <returns>Lay_Html 代码</returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this WaterMarkList c)
        {
            // Extension form of ToHtml for watermark lists.
            return ToHtml(c);
        }
        #endregion

        #region 转为 html 代码 - ToHtml
        /// <summary>
        /// 转为 html 代码
        /// </summary>
        /// <param name="c">UIContext 对象</param>
        /// <returns>html 代码</returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(WaterMarkList c)
        {
            // Pairs the watermark list's script dictionary with its markup, in the same way as the
            // uploader types above.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(
                Get_WaterMarkList_RequiredScriptList(), Get_WaterMarkList_ToHtml(c));
        }
        #endregion

        #endregion
    }
}
