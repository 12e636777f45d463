/*
 * Renders two layui image-list upload controls as HTML with embedded jQuery script. In the first,
 * each image carries two text inputs and a textarea; in the second, each image carries one
 * description textarea. Each renderer parses the control's stored JSON value into list items and
 * builds a snippet that appends an item after an upload. It also builds init script for Sortable
 * reordering, delegated delete and change handling, and optional cropping. Deleting, reordering,
 * editing, appending and cropping all end in a generated _get_ function that rewrites the
 * control's value element with the JSON of every item in on-screen order. The parts go to
 * Get_Uploader_UploadHtml for the final markup, and ToHtml and ToLayHtml pair the description
 * variant's markup with its script and stylesheet list.
 */
using Lanravia.Enum;
using System;
using System.Collections.Generic;
using System.Text;

namespace Lanravia
{
    /// <summary>
    /// UI组件JS扩展
    /// </summary>
    public static partial class LayUIContextExtensions
    {
        #region 图片添加排序，文本1，文本2，文本3
        #region private static string Get_UploaderImageText3_ToHtml(UIContextBase.UploaderImageText3 c)
        /// <summary>
        /// 获取上传组件的内容
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private static string Get_UploaderImageText3_ToHtml(UIContextBase.UploaderImageText3 c)
        {
            // A null control falls through to the empty-string return at the end, so callers get
            // no markup and no script instead of an exception.
            if (c != null)
            {

                // A null Value is treated as empty and trimmed before parsing; when GetListValue
                // returns null or an empty list the loop is skipped, and the control renders an
                // empty list that only later uploads fill.
                var jsonlist = UIContextBase.UploaderImageText3.GetListValue(((c.Value ?? "").Trim()));
                // Holds the server-rendered items for values already saved; this markup must match
                // the item template built in addjavascriptbuilder, because the generated script
                // reads both kinds of item with the same name selectors.
                StringBuilder bindHtmlBuilder = new StringBuilder();
                if (jsonlist != null && jsonlist.Count > 0)
                {
                    foreach (var item in jsonlist)
                    {

                        bindHtmlBuilder.Append("        <li class=\"layui-upload-item\">" + Environment.NewLine);
                        bindHtmlBuilder.Append("            <div class=\"layui-upload-imagebox\">" + Environment.NewLine);
                        // The src is HTML-encoded because it comes from stored data; the name
                        // UploaderImage plus ID is what the _get_ script and the crop handler
                        // search for inside each li, so renaming it means changing every selector
                        // below.
                        bindHtmlBuilder.AppendFormat("                <img name=\"UploaderImage{0}\" src=\"{1}\" class=\"layui-upload-image\" border=\"0\"", c.ID, System.Web.HttpUtility.HtmlEncode(item.Image));
                        // On a load failure the broken image is hidden and the handler is cleared,
                        // so a failing src cannot fire it again.
                        bindHtmlBuilder.AppendFormat(" onerror=\"javascript:this.style.display='none';this.onerror=null;\"");
                        bindHtmlBuilder.AppendFormat(" onload=\"javascript:DrawImage(this,200,200);\" />" + Environment.NewLine);
                        bindHtmlBuilder.Append("            </div>" + Environment.NewLine);
                        bindHtmlBuilder.Append("            <div class=\"layui-upload-textbox\">" + Environment.NewLine);
                        // The stored Text1 is HTML-encoded into the value attribute; the name
                        // UploaderText1_ plus ID is read back by _get_ and is also the name the
                        // crop callback fires change on to resync.
                        bindHtmlBuilder.AppendFormat("<input type=\"text\" name=\"UploaderText1_{0}\" placeholder=\"{2}\" class=\"layui-input layui-upload-text\" value=\"{1}\" autocomplete=\"off\"", c.ID, System.Web.HttpUtility.HtmlEncode(item.Text1), c.Title1);
                        // The same Readonly and Disable checks are repeated for each field of the
                        // item, so all fields share the control's editing state.
                        if (c.Readonly)
                        {
                            bindHtmlBuilder.Append(" readonly=\"readonly\"");
                        }
                        if (c.Disable)
                        {
                            bindHtmlBuilder.Append(" disabled=\"disabled\"");
                        }
                        bindHtmlBuilder.Append(" />" + Environment.NewLine);
                        bindHtmlBuilder.Append("            </div>" + Environment.NewLine);
                        bindHtmlBuilder.Append("            <div class=\"layui-upload-textbox\">" + Environment.NewLine);
                        bindHtmlBuilder.AppendFormat("<input type=\"text\" name=\"UploaderText2_{0}\" placeholder=\"{1}\" class=\"layui-input layui-upload-text\" autocomplete=\"off\"", c.ID, c.Title2);
                        if (c.Readonly)
                        {
                            bindHtmlBuilder.Append(" readonly=\"readonly\"");
                        }
                        if (c.Disable)
                        {
                            bindHtmlBuilder.Append(" disabled=\"disabled\"");
                        }
                        bindHtmlBuilder.AppendFormat(" value=\"{0}\"", System.Web.HttpUtility.HtmlEncode(item.Text2));
                        bindHtmlBuilder.Append(" />" + Environment.NewLine);
                        bindHtmlBuilder.Append("            </div>" + Environment.NewLine);
                        bindHtmlBuilder.Append("            <div class=\"layui-upload-textbox\">" + Environment.NewLine);
                        // Text3 is a textarea, so its encoded text goes between the tags rather
                        // than into a value attribute.
                        bindHtmlBuilder.AppendFormat("<textarea name=\"UploaderText3_{0}\" placeholder=\"{1}\" class=\"layui-textarea\" autocomplete=\"off\"", c.ID, c.Title3);
                        if (c.Readonly)
                        {
                            bindHtmlBuilder.Append(" readonly=\"readonly\"");
                        }
                        if (c.Disable)
                        {
                            bindHtmlBuilder.Append(" disabled=\"disabled\"");
                        }
                        bindHtmlBuilder.Append(">");
                        bindHtmlBuilder.Append(System.Web.HttpUtility.HtmlEncode(item.Text3));
                        bindHtmlBuilder.Append("</textarea>" + Environment.NewLine);
                        bindHtmlBuilder.Append("            </div>" + Environment.NewLine);
                        bindHtmlBuilder.Append("            <div class=\"layui-upload-linkbox\">" + Environment.NewLine);
                        // Every delete link shares the name Uploaderdel plus ID; the click handler
                        // is delegated from the list box, so links in items added after page load
                        // work without rebinding.
                        bindHtmlBuilder.AppendFormat("                <a href=\"javascript:void(0);\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" + Environment.NewLine, c.ID);
                        bindHtmlBuilder.Append("            </div>" + Environment.NewLine);

                        // .img_move is the only drag handle given to Sortable, .img_change is the
                        // selector handed to Get_Uploader_UploadHtml with js_completebuilder, and
                        // the crop button appears only with IsCrop, matching the crop handler
                        // emitted later.
                        bindHtmlBuilder.Append("<div class=\"img_move layui-icon\">" + IconHelper.snowflake.ToString() + "</div>");
                        bindHtmlBuilder.Append("<div class=\"img_change layui-icon\">" + IconHelper.picture.ToString() + "</div>");
                        if (c.IsCrop)
                        {
                            bindHtmlBuilder.AppendFormat("<div class=\"img_edit layui-icon\" name=\"UploaderImage_Cropbtn{0}\">" + IconHelper.edit.ToString() + "</div>", c.ID);
                        }
                        bindHtmlBuilder.Append("         </li>" + Environment.NewLine);
                    }
                }

                // This value is appended to every generated function name; for example, ID "photo"
                // and value 123 give UploaderImageText3_photo_get_123. Two renderings with the
                // same ID but different values therefore declare separate functions instead of one
                // redefining the other.
                var addjsrndvar = NumberHelper.RndDateTimeNum();

                bool isrmote = false;

                StringBuilder addjavascriptbuilder = new StringBuilder();
                // The new item's markup sits inside a single-quoted JavaScript string passed to
                // $(...), so it cannot hold a raw single quote. data.filename is spliced in by
                // closing and reopening that string, so the snippet relies on a data object with a
                // filename field being in scope where it runs.
                addjavascriptbuilder.AppendFormat("         $(\"#Uploadershowbox{0}\").append($('", c.ID);
                addjavascriptbuilder.Append("<li class=\"layui-upload-item\">");
                addjavascriptbuilder.Append("            <div class=\"layui-upload-imagebox\">");
                addjavascriptbuilder.AppendFormat("                <img name=\"UploaderImage{0}\" src=\"'+data.filename+'\" class=\"layui-upload-image\" border=\"0\"", c.ID);
                // The C# literal \\' becomes \' in the script, which keeps the onerror quotes from
                // ending the surrounding single-quoted string.
                addjavascriptbuilder.AppendFormat(" onerror=\"javascript:this.style.display=\\'none\\';this.onerror=null;\"");
                addjavascriptbuilder.AppendFormat(" onload=\"javascript:DrawImage(this,200,200);\" />");
                addjavascriptbuilder.Append("            </div>");
                addjavascriptbuilder.Append("            <div class=\"layui-upload-textbox\">");
                // A freshly uploaded item starts with empty text values, while Readonly and
                // Disable are copied so new items match the saved ones.
                addjavascriptbuilder.AppendFormat("<input type=\"text\" name=\"UploaderText1_{0}\" placeholder=\"{1}\" class=\"layui-input layui-upload-text\" value=\"\" autocomplete=\"off\"", c.ID, c.Title1);
                if (c.Readonly)
                {
                    addjavascriptbuilder.Append(" readonly=\"readonly\"");
                }
                if (c.Disable)
                {
                    addjavascriptbuilder.Append(" disabled=\"disabled\"");
                }
                addjavascriptbuilder.Append(" />");
                addjavascriptbuilder.Append("            </div>");
                addjavascriptbuilder.Append("            <div class=\"layui-upload-textbox\">");
                addjavascriptbuilder.AppendFormat("<input type=\"text\" name=\"UploaderText2_{0}\" placeholder=\"{1}\" class=\"layui-input layui-upload-text\" autocomplete=\"off\"", c.ID, c.Title2);
                if (c.Readonly)
                {
                    addjavascriptbuilder.Append(" readonly=\"readonly\"");
                }
                if (c.Disable)
                {
                    addjavascriptbuilder.Append(" disabled=\"disabled\"");
                }
                addjavascriptbuilder.Append(" />");
                addjavascriptbuilder.Append("            </div>");
                addjavascriptbuilder.Append("            <div class=\"layui-upload-textbox\">");
                addjavascriptbuilder.AppendFormat("<textarea name=\"UploaderText3_{0}\" placeholder=\"{1}\" class=\"layui-textarea\" autocomplete=\"off\"", c.ID, c.Title3);
                if (c.Readonly)
                {
                    addjavascriptbuilder.Append(" readonly=\"readonly\"");
                }
                if (c.Disable)
                {
                    addjavascriptbuilder.Append(" disabled=\"disabled\"");
                }
                addjavascriptbuilder.Append("></textarea>");
                addjavascriptbuilder.Append("            </div>");
                addjavascriptbuilder.Append("            <div class=\"layui-upload-linkbox\">");
                addjavascriptbuilder.AppendFormat("                <a href=\"javascript:void(0);\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>", c.ID);
                addjavascriptbuilder.Append("            </div>");
                addjavascriptbuilder.Append("<div class=\"img_move layui-icon\">" + IconHelper.snowflake.ToString() + "</div>");
                addjavascriptbuilder.Append("<div class=\"img_change layui-icon\">" + IconHelper.picture.ToString() + "</div>");
                if (c.IsCrop)
                {
                    addjavascriptbuilder.AppendFormat("<div class=\"img_edit layui-icon\" name=\"UploaderImage_Cropbtn{0}\">" + IconHelper.edit.ToString() + "</div>", c.ID);
                }
                addjavascriptbuilder.Append("         </li>");
                addjavascriptbuilder.AppendFormat("'));" + Environment.NewLine);

                // The clearing div is removed and appended again so the clear:both element always
                // sits after the newest item.
                addjavascriptbuilder.AppendFormat("         $(\"#Uploadershowbox{0}\").find(\"#Uploaderdivclear{0}\").remove();" + Environment.NewLine, c.ID);
                addjavascriptbuilder.AppendFormat("         $(\"#Uploadershowbox{0}\").append('<div id=\"Uploaderdivclear{0}\" style=\"clear:both;\"></div>');" + Environment.NewLine, c.ID);

                // The box may be hidden when nothing was saved, so it is shown before resyncing.
                addjavascriptbuilder.Append("  $(\"#Uploadershowbox" + c.ID + "\").show(100);" + Environment.NewLine);

                // Resyncing right after the append puts the new image into the stored value even
                // if the user never touches its text fields.
                addjavascriptbuilder.Append("  UploaderImageText3_" + c.ID + "_get_" + addjsrndvar + "();" + Environment.NewLine);

                // Re-running layui.form.render applies layui form handling to the inputs just
                // inserted.
                addjavascriptbuilder.Append("layui.use('form', function(){layui.form.render();});");

                StringBuilder initJsbuilda = new StringBuilder();
                // Items drag only by their .img_move handle. onEnd calls _get_ because the stored
                // JSON follows DOM order, so without it a reorder would show on screen but not be
                // saved.
                initJsbuilda.AppendFormat("var sortable = Sortable.create($('#Uploadershowbox{0}')[0],", c.ID)
                    .AppendLine("{draggable:'li',animation:150,handle:'.img_move',onEnd:function(){")
                    .AppendLine("   UploaderImageText3_" + c.ID + "_get_" + addjsrndvar + "();")
                    .AppendLine("}")
                    .Append("}")
                    .AppendLine(");");
                StringBuilder initJsbuilder = new StringBuilder();
                // The delete binder removes the nearest enclosing li and resyncs when an element
                // matching that inside box is clicked, unless the element matched by text is
                // disabled.
                initJsbuilder.Append("function Uploaderdelimagetext_" + c.ID + "_list_" + addjsrndvar + "(that,text,box){" + Environment.NewLine);
                initJsbuilder.Append("     $(box).on(\"click\",that,function(){" + Environment.NewLine);
                // With the arguments passed below, text is "#" plus the control ID, so disabling
                // that element blocks deletion while readonly alone does not.
                initJsbuilder.Append("         if(!$(text).prop(\"disabled\")){" + Environment.NewLine);
                initJsbuilder.Append("             $(this).parents(\"li\").eq(0).remove();" + Environment.NewLine);
                initJsbuilder.Append("             UploaderImageText3_" + c.ID + "_get_" + addjsrndvar + "();" + Environment.NewLine);
                initJsbuilder.Append("         }" + Environment.NewLine);

                initJsbuilder.Append("     });" + Environment.NewLine);
                initJsbuilder.Append("}" + Environment.NewLine);
                // _get_ rebuilds the whole value from the DOM on each call instead of patching it,
                // so deletes, reorders, edits and new uploads all converge on one serialization.
                initJsbuilder.Append("function UploaderImageText3_" + c.ID + "_get_" + addjsrndvar + "(){" + Environment.NewLine);
                initJsbuilder.Append("     var data=[];" + Environment.NewLine);
                initJsbuilder.Append("     $(\"#Uploadershowbox" + c.ID + "\").find(\"li\").each(function(index, element) {" + Environment.NewLine);
                initJsbuilder.Append("             data.push({" + Environment.NewLine);
                // For example, two items serialize as
                // [{"Image":"a.jpg","Text1":"x","Text2":"","Text3":"y"},{...}]; an li without a
                // matching img yields undefined for Image, which JSON.stringify drops from that
                // object.
                initJsbuilder.Append("                 \"Image\":$(element).find(\"img[name='UploaderImage" + c.ID + "']\").attr(\"src\")" + Environment.NewLine);
                initJsbuilder.AppendFormat("           ,\"Text1\":$(element).find(\"[name='UploaderText1_{0}']\").val()" + Environment.NewLine, c.ID);
                initJsbuilder.AppendFormat("           ,\"Text2\":$(element).find(\"[name='UploaderText2_{0}']\").val()" + Environment.NewLine, c.ID);
                initJsbuilder.AppendFormat("           ,\"Text3\":$(element).find(\"[name='UploaderText3_{0}']\").val()" + Environment.NewLine, c.ID);
                initJsbuilder.Append("             });" + Environment.NewLine);
                initJsbuilder.Append("     });" + Environment.NewLine);
                // The JSON string is written into the element returned by GetJqueryElement, the
                // only place the generated script stores the list.
                initJsbuilder.Append("     " + c.GetJqueryElement() + ".val(JSON.stringify(data));" + Environment.NewLine);
                // An empty list hides the box, so deleting the last item collapses the control.
                initJsbuilder.Append("     if(data.length>0){$(\"#Uploadershowbox" + c.ID + "\").show(100);}else{$(\"#Uploadershowbox" + c.ID + "\").hide();}" + Environment.NewLine);
                initJsbuilder.Append("}" + Environment.NewLine);
                // Change is delegated from the box to its inputs and textareas, so fields in later
                // items are covered. Text fields fire change on blur, so typing is saved when a
                // field loses focus, not on each keystroke.
                initJsbuilder.Append("function UploaderImageText3_" + c.ID + "_bind_" + addjsrndvar + "(that,box){" + Environment.NewLine);
                initJsbuilder.Append("     $(box).on(\"change\",that,function(){" + Environment.NewLine);
                initJsbuilder.Append("        UploaderImageText3_" + c.ID + "_get_" + addjsrndvar + "();" + Environment.NewLine);
                initJsbuilder.Append("     });" + Environment.NewLine);
                // Calling _get_ once at bind time rewrites the value from the rendered items,
                // replacing whatever string was stored with the current DOM serialization.
                initJsbuilder.Append("     UploaderImageText3_" + c.ID + "_get_" + addjsrndvar + "();" + Environment.NewLine);
                initJsbuilder.Append("}" + Environment.NewLine);

                initJsbuilder.AppendFormat("    UploaderImageText3_{0}_bind_" + addjsrndvar + "(\"li input,li textarea\",\"#Uploadershowbox{0}\");" + Environment.NewLine, c.ID);
                initJsbuilder.AppendFormat("    Uploaderdelimagetext_{0}_list_" + addjsrndvar + "(\"a[name='Uploaderdel{0}']\",\"#{0}\",\"#Uploadershowbox{0}\");" + Environment.NewLine, c.ID);

                // With no parsed items the box starts hidden, and the append snippet shows it
                // after the first upload.
                if (jsonlist == null || jsonlist.Count == 0)
                {
                    initJsbuilder.AppendFormat("         $(\"#Uploadershowbox{0}\").hide();" + Environment.NewLine, c.ID);
                }

                //远程图片转存
                if (isrmote)
                {
                    initJsbuilder.AppendFormat("    Uploaderremoteimglist(\"#Uploaderremote{0}\",\"#Uploadershowbox{0} li\",\"{1}\",\"{2}\",\"{3}\",\"{4}\""
                        , c.ID
                        , "img[name='UploaderImage" + c.ID + "']"
                        , "src"
                        , CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploaderRemote")
                        , (int)c.UploadType);
                    initJsbuilder.AppendFormat(",function(data,li,index,count){{" + Environment.NewLine);

                    initJsbuilder.Append("       $(li).find(\"img[name='UploaderImage" + c.ID + "']\").hide().attr(\"src\",data.filename).show(100);" + Environment.NewLine);
                    initJsbuilder.AppendFormat("         $(\"input[name='UploaderText1_{0}']\").change();" + Environment.NewLine, c.ID);
                    initJsbuilder.Append("       loadTips(\"第\"+index+\"张图片转存成功，总共\"+count+\"张图！\",null,false,null,true);" + Environment.NewLine);
                    initJsbuilder.Append("    }," + c.GetJqueryElement() + Environment.NewLine);
                    initJsbuilder.Append(");" + Environment.NewLine);
                }
                // The crop handler is emitted only with IsCrop, matching the crop buttons in each
                // item; it is delegated from the box, so buttons on newly added items work too.
                if (c.IsCrop)
                {
                    initJsbuilder.AppendLine();
                    initJsbuilder.AppendFormat("$(\"#Uploadershowbox{0}\").on(\"click\",\"[name='UploaderImage_Cropbtn{0}']\",function()", c.ID);
                    initJsbuilder.AppendLine("{");
                    // liimg is captured per click and used later in done, so the cropped result
                    // replaces the image of the item whose button was clicked.
                    initJsbuilder.AppendFormat("var liimg= $(this).parents('li.layui-upload-item').eq(0).find(\"img[name='UploaderImage{0}']\");", c.ID);
                    initJsbuilder.AppendFormat("var src= liimg.attr('src');", c.ID);
                    initJsbuilder.AppendLine();
                    // Items whose image has no src are not opened in the cropper.
                    initJsbuilder.AppendLine("if(typeof(src)!='undefined'&&src!=null&&src!=''){");
                    initJsbuilder.AppendLine("layui.use([\"croppers\"], function () {");
                    initJsbuilder.AppendLine("var croppers = layui.croppers;");
                    initJsbuilder.AppendLine("croppers.render({");
                    initJsbuilder.AppendLine("area: ['900px', '600px']");
                    // saveW and saveH are emitted only for positive sizes; a zero or negative
                    // Width or Height leaves that option out.
                    if (c.Width > 0)
                    {
                        initJsbuilder.AppendLine(",saveW: " + c.Width.ToString() + "");
                    }
                    if (c.Height > 0)
                    {
                        initJsbuilder.AppendLine(",saveH: " + c.Height.ToString() + "");
                    }
                    // The aspect mark needs Scale and both sizes, and it is written as a division
                    // the browser evaluates; for example, Width 800 and Height 600 give mark:
                    // 800/600, about 1.333.
                    if (c.Scale && c.Width > 0 && c.Height > 0)
                    {
                        initJsbuilder.AppendLine(",mark: " + c.Width.ToString() + "" + "/" + c.Height.ToString() + "");
                    }
                    // For an UploadType of 2 the object begins {"uploadtype":2, followed by the
                    // text from UploadHelper.GetCookieValue after a comma. That text lands inside
                    // the object literal, so it must be valid there or the script will not parse.
                    initJsbuilder.AppendFormat(", data:{{\"uploadtype\":{0}{1}}}", ((int)c.UploadType).ToString(), ("," + UploadHelper.GetCookieValue()));
                    initJsbuilder.AppendLine(", imgUrl: src");
                    initJsbuilder.AppendFormat(", url: \"{0}\"", CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploader"));
                    initJsbuilder.AppendLine();
                    initJsbuilder.AppendLine(", done: function (url) { ");
                    // done receives the cropped image URL, hides the old image, swaps its src and
                    // shows it again over 100 ms.
                    initJsbuilder.AppendFormat("liimg.hide().attr(\"src\",url).show(100);", c.ID);

                    // Firing change on the Text1 inputs reaches the delegated change handler,
                    // which calls _get_ so the stored JSON picks up the new src; the selector
                    // matches every item's Text1 input, and each triggered change rebuilds the
                    // same value.
                    initJsbuilder.AppendFormat("    $(\"input[name='UploaderText1_{0}']\").change();", c.ID);

                    initJsbuilder.AppendLine("}");
                    initJsbuilder.AppendLine("});");
                    initJsbuilder.AppendLine("});");
                    initJsbuilder.AppendLine("}");
                    initJsbuilder.AppendLine("});");
                }
                // This snippet uses that and data from the context it runs in, is passed next to
                // the ".img_change" selector, sets the image of the item containing that to
                // data.filename, and fires change on that item's inputs to resync.
                StringBuilder js_completebuilder = new StringBuilder().AppendFormat("that.parents(\".layui-upload-item\").eq(0).find(\"img[name='UploaderImage{0}']\").attr(\"src\",data.filename);", c.ID)
                    .AppendLine("   that.parents(\".layui-upload-item\").eq(0).find(\"input\").change();"
                    );

                StringBuilder builder = new StringBuilder();
                // Get_Uploader_UploadHtml receives the saved items, the append snippet, the
                // Sortable setup placed before the init script, the ".img_change" selector and the
                // completion snippet; its result is returned as is.
                builder.Append(Get_Uploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, false, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable
                    , isrmote, bindHtmlBuilder.ToString(), true, c.UploadType, addjavascriptbuilder.ToString()
                    , initJsbuilda.ToString() + initJsbuilder.ToString(), true,".img_change", js_completebuilder.ToString()));
                return builder.ToString();
            }

            return "";
        }
        #endregion
        #region private static MyDictionary<string, ScriptType> Get_UploaderImageText3_RequiredScriptList()
        /// <summary>
        /// 添加必需插件
        /// </summary>
        /// <returns></returns>
        private static MyDictionary<string, ScriptType> Get_UploaderImageText3_RequiredScriptList()
        {
            // Starts from the base uploader list and adds the cropper stylesheets and scripts plus
            // the croppers layui module that the crop handler loads with layui.use.
            var reslist = Get_Uploader_RequiredScriptList();
            reslist.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/css/publish.css", ScriptType.css);
            reslist.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/cropper/cropper.css", ScriptType.css);
            reslist.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/cropper/cropper.js", ScriptType.javascript);
            reslist.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/croppers.js", ScriptType.javascript);
            return reslist;
        }
        #endregion
        #endregion
        #region 图片添加排序，排布统一文本
        #region public static KeyValuePair<MyDictionary<string, ScriptType>, String> ToLayHtml(this UIContextBase.UploaderImageTextArea c)
        /// <summary>
        /// 获取文件上传组件视图
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, String> ToLayHtml(this UIContextBase.UploaderImageTextArea c)
        {
            // Extension-method form of ToHtml, for calling on the control instance.
            return ToHtml(c);
        }
        #endregion
        #region public static KeyValuePair<MyDictionary<string, ScriptType>, String> ToHtml(UIContextBase.UploaderImageTextArea c)
        /// <summary>
        /// 获取文件上传组件视图
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, String> ToHtml(UIContextBase.UploaderImageTextArea c)
        {
            // The key holds the required scripts and stylesheets and the value holds the rendered
            // markup; for a null control the markup is an empty string while the script list is
            // still built.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_UploaderImageTextArea_RequiredScriptList(), Get_UploaderImageTextArea_ToHtml(c));
        }
        #endregion
        #region private static string Get_UploaderImageTextArea_ToHtml(UIContextBase.UploaderImageTextArea c)
        /// <summary>
        /// 获取上传组件的内容
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private static string Get_UploaderImageTextArea_ToHtml(UIContextBase.UploaderImageTextArea c)
        {
            // Follows the same flow as the three-text renderer, but each item holds one
            // description textarea in layui grid columns; a null control returns an empty string.
            if (c != null)
            {

                // Items are parsed from the trimmed value with UploaderImageTextArea.GetListValue;
                // a null or empty result renders no items.
                var jsonlist = UIContextBase.UploaderImageTextArea.GetListValue(((c.Value ?? "").Trim()));
                StringBuilder bindHtmlBuilder = new StringBuilder();
                if (jsonlist != null && jsonlist.Count > 0)
                {
                    foreach (var item in jsonlist)
                    {

                        // Each item is a layui row whose image and description columns are half
                        // width from md up and full width below, with the delete link on its own
                        // full-width row; this markup must stay in step with the template in
                        // addjavascriptbuilder.
                        bindHtmlBuilder.Append("        <li class=\"layui-upload-item layui-row layui-col-space5\" style=\"width:calc(100% - 12px);\">" + Environment.NewLine);
                        bindHtmlBuilder.Append("            <div class=\"layui-col-xs12 layui-col-sm12 layui-col-md6 layui-col-lg6\" style=\"margin-bottom:5px;\">");
                        bindHtmlBuilder.Append("            <div class=\"layui-upload-imagebox\">");
                        bindHtmlBuilder.AppendFormat("                <img name=\"UploaderImage{0}\" src=\"{1}\" class=\"layui-upload-image\" border=\"0\"", c.ID, System.Web.HttpUtility.HtmlEncode(item.Image));
                        bindHtmlBuilder.AppendFormat(" onerror=\"javascript:this.style.display='none';this.onerror=null;\"");
                        bindHtmlBuilder.AppendFormat(" onload=\"javascript:DrawImage(this,200,200);\" />" + Environment.NewLine);

                        // In this layout the move, change and crop icons sit inside the image box,
                        // but they keep the classes and names that the Sortable handle, the change
                        // selector and the crop handler look for.
                        bindHtmlBuilder.Append("<div class=\"img_move layui-icon\">" + IconHelper.snowflake.ToString() + "</div>");
                        bindHtmlBuilder.Append("<div class=\"img_change layui-icon\">" + IconHelper.picture.ToString() + "</div>");
                        if (c.IsCrop)
                        {
                            bindHtmlBuilder.AppendFormat("<div class=\"img_edit layui-icon\" name=\"UploaderImage_Cropbtn{0}\">" + IconHelper.edit.ToString() + "</div>", c.ID);
                        }
                        bindHtmlBuilder.Append("            </div>");

                        bindHtmlBuilder.Append("            </div>");
                        bindHtmlBuilder.Append("            <div class=\"layui-col-xs12 layui-col-sm12 layui-col-md6 layui-col-lg6\">");
                        bindHtmlBuilder.Append("            <div class=\"layui-upload-textbox\">");
                        // The placeholder is fixed text rather than a title property, and the name
                        // Uploaderdescription plus ID is what _get_ reads as Description.
                        bindHtmlBuilder.AppendFormat("<textarea name=\"Uploaderdescription{0}\" style=\"height:202px;\" placeholder=\"描述\" class=\"layui-textarea\" autocomplete=\"off\"", c.ID);
                        if (c.Readonly)
                        {
                            bindHtmlBuilder.Append(" readonly=\"readonly\"");
                        }
                        if (c.Disable)
                        {
                            bindHtmlBuilder.Append(" disabled=\"disabled\"");
                        }
                        bindHtmlBuilder.Append(">");
                        bindHtmlBuilder.Append(System.Web.HttpUtility.HtmlEncode(item.Description));
                        bindHtmlBuilder.Append("</textarea>" + Environment.NewLine);
                        bindHtmlBuilder.Append("            </div>");
                        bindHtmlBuilder.Append("            </div>");
                        bindHtmlBuilder.Append("            <div class=\"layui-upload-linkbox layui-col-xs12 layui-col-sm12 layui-col-md12 layui-col-lg12\">" + Environment.NewLine);
                        bindHtmlBuilder.AppendFormat("                <a href=\"javascript:void(0);\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" + Environment.NewLine, c.ID);
                        bindHtmlBuilder.Append("            </div>" + Environment.NewLine);

                        bindHtmlBuilder.Append("         </li>" + Environment.NewLine);
                    }
                }

                // Uses the same per-call suffix as the three-text renderer, here on the
                // UploaderImageTextArea_ function names.
                var addjsrndvar = NumberHelper.RndDateTimeNum();

                bool isrmote = false;

                StringBuilder addjavascriptbuilder = new StringBuilder();
                addjavascriptbuilder.AppendFormat("         $(\"#Uploadershowbox{0}\").append($('", c.ID);
                // The template is again built as a single-quoted script string, and its div
                // nesting must mirror the saved-item markup by closing the image box and then its
                // column.
                addjavascriptbuilder.Append("<li class=\"layui-upload-item layui-row layui-col-space5\" style=\"width:calc(100% - 12px);\">");
                addjavascriptbuilder.Append("            <div class=\"layui-col-xs12 layui-col-sm12 layui-col-md6 layui-col-lg6\" style=\"margin-bottom:5px;\">");
                addjavascriptbuilder.Append("            <div class=\"layui-upload-imagebox\">");
                addjavascriptbuilder.AppendFormat("                <img name=\"UploaderImage{0}\" src=\"'+data.filename+'\" class=\"layui-upload-image\" border=\"0\"", c.ID);
                addjavascriptbuilder.AppendFormat(" onerror=\"javascript:this.style.display=\\'none\\';this.onerror=null;\"");
                addjavascriptbuilder.AppendFormat(" onload=\"javascript:DrawImage(this,200,200);\" />");

                addjavascriptbuilder.Append("<div class=\"img_move layui-icon\">" + IconHelper.snowflake.ToString() + "</div>");
                addjavascriptbuilder.Append("<div class=\"img_change layui-icon\">" + IconHelper.picture.ToString() + "</div>");
                if (c.IsCrop)
                {
                    addjavascriptbuilder.AppendFormat("<div class=\"img_edit layui-icon\" name=\"UploaderImage_Cropbtn{0}\">" + IconHelper.edit.ToString() + "</div>", c.ID);
                }
                addjavascriptbuilder.Append("            </div>");
                addjavascriptbuilder.Append("            </div>");


                addjavascriptbuilder.Append("            <div class=\"layui-col-xs12 layui-col-sm12 layui-col-md6 layui-col-lg6\">");
                addjavascriptbuilder.Append("            <div class=\"layui-upload-textbox\">");
                addjavascriptbuilder.AppendFormat("<textarea name=\"Uploaderdescription{0}\" style=\"height:202px;\" placeholder=\"描述\" class=\"layui-textarea\" autocomplete=\"off\"", c.ID);
                if (c.Readonly)
                {
                    addjavascriptbuilder.Append(" readonly=\"readonly\"");
                }
                if (c.Disable)
                {
                    addjavascriptbuilder.Append(" disabled=\"disabled\"");
                }
                addjavascriptbuilder.Append("></textarea>");
                addjavascriptbuilder.Append("            </div>");
                addjavascriptbuilder.Append("            </div>");

                addjavascriptbuilder.Append("            <div class=\"layui-upload-linkbox layui-col-xs12 layui-col-sm12 layui-col-md12 layui-col-lg12\">");
                addjavascriptbuilder.AppendFormat("                <a href=\"javascript:void(0);\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>", c.ID);
                addjavascriptbuilder.Append("            </div>");
                addjavascriptbuilder.Append("         </li>");
                addjavascriptbuilder.AppendFormat("'));" + Environment.NewLine);

                addjavascriptbuilder.AppendFormat("         $(\"#Uploadershowbox{0}\").find(\"#Uploaderdivclear{0}\").remove();" + Environment.NewLine, c.ID);
                addjavascriptbuilder.AppendFormat("         $(\"#Uploadershowbox{0}\").append('<div id=\"Uploaderdivclear{0}\" style=\"clear:both;\"></div>');" + Environment.NewLine, c.ID);

                addjavascriptbuilder.Append("  $(\"#Uploadershowbox" + c.ID + "\").show(100);" + Environment.NewLine);

                // Resyncing at once stores a new upload with an empty description.
                addjavascriptbuilder.Append("  UploaderImageTextArea_" + c.ID + "_get_" + addjsrndvar + "();" + Environment.NewLine);

                addjavascriptbuilder.Append("layui.use('form', function(){layui.form.render();});");

                StringBuilder initJsbuilda = new StringBuilder();
                // Reordering by the .img_move handle resyncs through this renderer's own _get_
                // function.
                initJsbuilda.AppendFormat("var sortable = Sortable.create($('#Uploadershowbox{0}')[0],", c.ID)
                    .AppendLine("{draggable:'li',animation:150,handle:'.img_move',onEnd:function(){")
                    .AppendLine("   UploaderImageTextArea_" + c.ID + "_get_" + addjsrndvar + "();")
                    .AppendLine("}")
                    .Append("}")
                    .AppendLine(");");
                StringBuilder initJsbuilder = new StringBuilder();
                initJsbuilder.Append("function Uploaderdelimagetext_" + c.ID + "_list_" + addjsrndvar + "(that,text,box){" + Environment.NewLine);
                initJsbuilder.Append("     $(box).on(\"click\",that,function(){" + Environment.NewLine);
                // Deletion is refused only while the element whose id is the control ID is
                // disabled.
                initJsbuilder.Append("         if(!$(text).prop(\"disabled\")){" + Environment.NewLine);
                initJsbuilder.Append("             $(this).parents(\"li\").eq(0).remove();" + Environment.NewLine);
                initJsbuilder.Append("             UploaderImageTextArea_" + c.ID + "_get_" + addjsrndvar + "();" + Environment.NewLine);
                initJsbuilder.Append("         }" + Environment.NewLine);

                initJsbuilder.Append("     });" + Environment.NewLine);
                initJsbuilder.Append("}" + Environment.NewLine);
                // Each item serializes as {"Image":src,"Description":text}; for example, one item
                // gives [{"Image":"a.jpg","Description":"d"}].
                initJsbuilder.Append("function UploaderImageTextArea_" + c.ID + "_get_" + addjsrndvar + "(){" + Environment.NewLine);
                initJsbuilder.Append("     var data=[];" + Environment.NewLine);
                initJsbuilder.Append("     $(\"#Uploadershowbox" + c.ID + "\").find(\"li\").each(function(index, element) {" + Environment.NewLine);
                initJsbuilder.Append("             data.push({" + Environment.NewLine);
                initJsbuilder.Append("                 \"Image\":$(element).find(\"img[name='UploaderImage" + c.ID + "']\").attr(\"src\")" + Environment.NewLine);
                initJsbuilder.AppendFormat("           ,\"Description\":$(element).find(\"textarea[name='Uploaderdescription{0}']\").val()" + Environment.NewLine, c.ID);

                initJsbuilder.Append("             });" + Environment.NewLine);
                initJsbuilder.Append("     });" + Environment.NewLine);
                initJsbuilder.Append("     " + c.GetJqueryElement() + ".val(JSON.stringify(data));" + Environment.NewLine);
                initJsbuilder.Append("     if(data.length>0){$(\"#Uploadershowbox" + c.ID + "\").show(100);}else{$(\"#Uploadershowbox" + c.ID + "\").hide();}" + Environment.NewLine);
                initJsbuilder.Append("}" + Environment.NewLine);
                initJsbuilder.Append("function UploaderImageTextArea_" + c.ID + "_bind_" + addjsrndvar + "(that,box){" + Environment.NewLine);
                initJsbuilder.Append("     $(box).on(\"change\",that,function(){" + Environment.NewLine);
                initJsbuilder.Append("        UploaderImageTextArea_" + c.ID + "_get_" + addjsrndvar + "();" + Environment.NewLine);
                initJsbuilder.Append("     });" + Environment.NewLine);
                initJsbuilder.Append("     UploaderImageTextArea_" + c.ID + "_get_" + addjsrndvar + "();" + Environment.NewLine);
                initJsbuilder.Append("}" + Environment.NewLine);

                initJsbuilder.AppendFormat("    UploaderImageTextArea_{0}_bind_" + addjsrndvar + "(\"li input,li textarea\",\"#Uploadershowbox{0}\");" + Environment.NewLine, c.ID);
                initJsbuilder.AppendFormat("    Uploaderdelimagetext_{0}_list_" + addjsrndvar + "(\"a[name='Uploaderdel{0}']\",\"#{0}\",\"#Uploadershowbox{0}\");" + Environment.NewLine, c.ID);

                // The box starts hidden when nothing was saved.
                if (jsonlist == null || jsonlist.Count == 0)
                {
                    initJsbuilder.AppendFormat("         $(\"#Uploadershowbox{0}\").hide();" + Environment.NewLine, c.ID);
                }

                //远程图片转存
                if (isrmote)
                {
                    initJsbuilder.AppendFormat("    Uploaderremoteimglist(\"#Uploaderremote{0}\",\"#Uploadershowbox{0} li\",\"{1}\",\"{2}\",\"{3}\",\"{4}\""
                        , c.ID
                        , "img[name='UploaderImage" + c.ID + "']"
                        , "src"
                        , CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploaderRemote")
                        , (int)c.UploadType);
                    initJsbuilder.AppendFormat(",function(data,li,index,count){{" + Environment.NewLine);

                    initJsbuilder.Append("       $(li).find(\"img[name='UploaderImage" + c.ID + "']\").hide().attr(\"src\",data.filename).show(100);" + Environment.NewLine);
                    initJsbuilder.AppendFormat("         $(\"textarea[name='Uploaderdescription{0}']\").change();" + Environment.NewLine, c.ID);
                    initJsbuilder.Append("       loadTips(\"第\"+index+\"张图片转存成功，总共\"+count+\"张图！\",null,false,null,true);" + Environment.NewLine);
                    initJsbuilder.Append("    }," + c.GetJqueryElement() + Environment.NewLine);
                    initJsbuilder.Append(");" + Environment.NewLine);
                }
                // The crop handler matches the three-text variant except for the element it
                // triggers change on afterwards.
                if (c.IsCrop)
                {
                    initJsbuilder.AppendLine();
                    initJsbuilder.AppendFormat("$(\"#Uploadershowbox{0}\").on(\"click\",\"[name='UploaderImage_Cropbtn{0}']\",function()", c.ID);
                    initJsbuilder.AppendLine("{");
                    initJsbuilder.AppendFormat("var liimg= $(this).parents('li.layui-upload-item').eq(0).find(\"img[name='UploaderImage{0}']\");", c.ID);
                    initJsbuilder.AppendFormat("var src= liimg.attr('src');", c.ID);
                    initJsbuilder.AppendLine();
                    initJsbuilder.AppendLine("if(typeof(src)!='undefined'&&src!=null&&src!=''){");
                    initJsbuilder.AppendLine("layui.use([\"croppers\"], function () {");
                    initJsbuilder.AppendLine("var croppers = layui.croppers;");
                    initJsbuilder.AppendLine("croppers.render({");
                    initJsbuilder.AppendLine("area: ['900px', '600px']");
                    if (c.Width > 0)
                    {
                        initJsbuilder.AppendLine(",saveW: " + c.Width.ToString() + "");
                    }
                    if (c.Height > 0)
                    {
                        initJsbuilder.AppendLine(",saveH: " + c.Height.ToString() + "");
                    }
                    if (c.Scale && c.Width > 0 && c.Height > 0)
                    {
                        initJsbuilder.AppendLine(",mark: " + c.Width.ToString() + "" + "/" + c.Height.ToString() + "");
                    }
                    initJsbuilder.AppendFormat(", data:{{\"uploadtype\":{0}{1}}}", ((int)c.UploadType).ToString(), ("," + UploadHelper.GetCookieValue()));
                    initJsbuilder.AppendLine(", imgUrl: src");
                    initJsbuilder.AppendFormat(", url: \"{0}\"", CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploader"));
                    initJsbuilder.AppendLine();
                    initJsbuilder.AppendLine(", done: function (url) { ");
                    initJsbuilder.AppendFormat("liimg.hide().attr(\"src\",url).show(100);", c.ID);

                    // The resync trigger is the description textarea, because items in this
                    // variant have no text inputs.
                    initJsbuilder.AppendFormat("    $(\"textarea[name='Uploaderdescription{0}']\").change();", c.ID);

                    initJsbuilder.AppendLine("}");
                    initJsbuilder.AppendLine("});");
                    initJsbuilder.AppendLine("});");
                    initJsbuilder.AppendLine("}");
                    initJsbuilder.AppendLine("});");
                }
                // The completion snippet fires change on the item's textarea instead of inputs,
                // for the same reason.
                StringBuilder js_completebuilder = new StringBuilder().AppendFormat("that.parents(\".layui-upload-item\").eq(0).find(\"img[name='UploaderImage{0}']\").attr(\"src\",data.filename);", c.ID)
                    .AppendLine("   that.parents(\".layui-upload-item\").eq(0).find(\"textarea\").change();"
                    );

                StringBuilder builder = new StringBuilder();
                // The same hand-off to Get_Uploader_UploadHtml is made with this variant's items,
                // template and scripts.
                builder.Append(Get_Uploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, false, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable
                    , isrmote, bindHtmlBuilder.ToString(), true, c.UploadType, addjavascriptbuilder.ToString()
                    , initJsbuilda.ToString() + initJsbuilder.ToString(), true,".img_change", js_completebuilder.ToString()));
                return builder.ToString();
            }

            return "";
        }
        #endregion
        #endregion
    }
}
