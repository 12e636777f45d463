/*
 * Builds the editing markup and client script for two image uploader controls: a plain image list
 * and an image list where each image has a title. Each builder prerenders the stored items as list
 * entries, then writes three script fragments (markup to append after an upload, setup code for
 * sorting, deleting and cropping, and code to run after an image is replaced), and passes them
 * with the control's settings to Get_Uploader_UploadHtml. The hidden field named by
 * c.GetJqueryElement() holds the state in the browser. For the image list it is a comma-prefixed
 * URL string; for the image-text list it is a JSON array rebuilt from the visible items after
 * every change. The public ToHtml methods pair that markup with the list of scripts and styles the
 * page must load.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System;
using System.Text;
using Lanravia.Enum;
namespace Lanravia
{
    /// <summary>
    /// LayUI 客户端编辑控件扩展接口
    /// </summary>
    public static partial class LayUIContextExtensions
    {
        #region ImageList控件

        /// <summary>
        /// 获取UploaderImageList的Html
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private static string Get_UploaderImageList_ToHtml(UIContextBase.UploaderImageList c)
        {
            // A null control yields an empty string (see the final return), so callers get no
            // markup rather than an exception.
            if (c != null)
            {
                // Normalises the stored value to the comma-prefixed form the client script writes,
                // e.g. "a.jpg,b.jpg" becomes ",a.jpg,b.jpg". A whitespace-only value trims to ""
                // and renders no items.
                string value = (c.Value ?? "").Trim();
                if (!string.IsNullOrWhiteSpace(value) && !value.StartsWith(","))
                {
                    value = "," + value;
                }

                StringBuilder FileHtml = new StringBuilder();
                if (value != "")
                {
                    // Splitting the comma-prefixed value always gives an empty first element, e.g.
                    // ",a.jpg,b.jpg" gives "", "a.jpg", "b.jpg".
                    string[] allvalue = value.Split(',');
                    foreach (string item in allvalue)
                    {
                        // Skips the empty element from the leading comma and any from doubled
                        // commas such as ",a.jpg,,b.jpg", so no blank image entry is rendered.
                        if (item != "")
                        {
                            FileHtml.Append("        <li class=\"layui-upload-item\">" + Environment.NewLine);
                            FileHtml.Append("            <div class=\"layui-upload-imagebox\">" + Environment.NewLine);
                            // The URL is HTML-encoded so quotes or ampersands in it cannot break
                            // out of the src attribute. Every image shares the name
                            // UploaderImage{ID}, which the client script uses to collect the
                            // values in display order.
                            FileHtml.AppendFormat("                <img name=\"UploaderImage{0}\" src=\"{1}\" class=\"layui-upload-image\" border=\"0\"", c.ID, HttpUtility.HtmlEncode(item));
                            // The error handler hides a broken image and clears itself, so the
                            // handler runs at most once per image.
                            FileHtml.AppendFormat(" onerror=\"javascript:this.style.display='none';this.onerror=null;\"");
                            FileHtml.AppendFormat(" onload=\"javascript:DrawImage(this,200,200);\" />" + Environment.NewLine);
                            FileHtml.Append("            </div>" + Environment.NewLine);
                            FileHtml.Append("            <div class=\"layui-upload-linkbox\">" + Environment.NewLine);
                            // All delete links share the name Uploaderdel{ID}. The delegated click
                            // handler set up further down matches that name, so one handler serves
                            // every item.
                            FileHtml.AppendFormat("                <a href=\"javascript:void(0);\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" + Environment.NewLine, c.ID);
                            FileHtml.Append("            </div>" + Environment.NewLine);
                            // The img_move element is the drag handle named in the Sortable
                            // options. The img_change element is the selector passed to
                            // Get_Uploader_UploadHtml together with the replace-image script.
                            FileHtml.Append("<div class=\"img_move layui-icon\">" + IconHelper.snowflake.ToString() + "</div>");
                            FileHtml.Append("<div class=\"img_change layui-icon\">" + IconHelper.picture.ToString() + "</div>");
                            // The crop button is emitted only when IsCrop is set. Its name matches
                            // the delegated crop click handler registered under the same
                            // condition.
                            if (c.IsCrop)
                            {
                                FileHtml.AppendFormat("<div class=\"img_edit layui-icon\" name=\"UploaderImage_Cropbtn{0}\">" + IconHelper.edit.ToString() + "</div>", c.ID);
                            }
                            FileHtml.Append("         </li>" + Environment.NewLine);
                        }
                    }
                }
                // This number goes into the generated function names together with c.ID, so the
                // functions from one render have their own names.
                string rnd = NumberHelper.RndDateTimeNum();
                // Passed to Get_Uploader_UploadHtml, and decides whether the remote-image block
                // below is emitted.
                bool IsRemoteImage = false;


                //自定义html方法
                StringBuilder defineHtml = new StringBuilder();
                // This fragment runs in the browser after an upload, with data.filename in scope.
                // The whole list item is one single-quoted JavaScript string literal that closes
                // only after the closing li tag. That is why these parts have no line breaks and
                // why the quotes inside onerror are written as \' here, unlike in the
                // server-rendered items.
                defineHtml.AppendFormat("         $(\"#Uploadershowbox{0}\").append($('", c.ID);
                defineHtml.Append("<li class=\"layui-upload-item\">");
                defineHtml.Append("            <div class=\"layui-upload-imagebox\">");
                defineHtml.AppendFormat("                <img name=\"UploaderImage{0}\" src=\"'+data.filename+'\" class=\"layui-upload-image\" border=\"0\"", c.ID);
                defineHtml.AppendFormat(" onerror=\"javascript:this.style.display=\\'none\\';this.onerror=null;\"");
                defineHtml.AppendFormat(" onload=\"javascript:DrawImage(this,200,200);\" />");
                defineHtml.Append("            </div>");
                defineHtml.Append("            <div class=\"layui-upload-linkbox\">");
                defineHtml.AppendFormat("                <a href=\"javascript:void(0);\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>", c.ID);
                defineHtml.Append("            </div>");
                defineHtml.Append("<div class=\"img_move layui-icon\">" + IconHelper.snowflake.ToString() + "</div>");
                defineHtml.Append("<div class=\"img_change layui-icon\">" + IconHelper.picture.ToString() + "</div>");
                if (c.IsCrop)
                {
                    defineHtml.AppendFormat("<div class=\"img_edit layui-icon\" name=\"UploaderImage_Cropbtn{0}\">" + IconHelper.edit.ToString() + "</div>", c.ID);
                }
                defineHtml.Append("         </li>");
                defineHtml.AppendFormat("'));" + Environment.NewLine);
                // The clearing div is removed and appended again so it always comes after the
                // newly added item and keeps the floated items cleared.
                defineHtml.AppendFormat("         $(\"#Uploadershowbox{0}\").find(\"#Uploaderdivclear{0}\").remove();" + Environment.NewLine, c.ID);
                defineHtml.AppendFormat("         $(\"#Uploadershowbox{0}\").append('<div id=\"Uploaderdivclear{0}\" style=\"clear:both;\"></div>');" + Environment.NewLine, c.ID);
                // Appends the new file to the hidden value in the same comma-prefixed form, e.g.
                // ",a.jpg" becomes ",a.jpg,b.jpg".
                defineHtml.AppendFormat("         {0}.val({0}.val()+\",\"+data.filename);" + Environment.NewLine, c.GetJqueryElement());
                // The box may have been hidden because it had no value, so it is shown again once
                // an item exists.
                defineHtml.Append("             $(\"#Uploadershowbox" + c.ID + "\").show(100);" + Environment.NewLine);
                //拖拽排序
                StringBuilder defineAfter = new StringBuilder();

                // Only li elements can be dragged, and only by their .img_move handle. When a drag
                // ends, the hidden value is rebuilt from the image src attributes in their new
                // order, so the stored order follows the visible order.
                defineAfter.AppendFormat("var sortable = Sortable.create($('#Uploadershowbox{0}')[0],", c.ID)
                    .AppendLine("{draggable:'li',animation:150,handle:'.img_move',onEnd:function(){")
                    .AppendLine("   var data='';")
                    .AppendLine("   $(\"#Uploadershowbox" + c.ID + "\").find(\"img[name='UploaderImage" + c.ID + "']\").each(function(index, element) {")
                    .AppendLine("       data=data+','+$(element).attr(\"src\");")
                    .AppendLine("   });")
                    .AppendLine("   " + c.GetJqueryElement() + ".val(data);")
                    .AppendLine( )
                    .AppendLine("}")
                    .Append("}")
                    .AppendLine(");");

                //删除本地图片
                defineAfter.Append("function Uploaderdel_" + c.ID + "_list_" + rnd + "(that,text,box){" + Environment.NewLine);
                // The handler is delegated from the box, so items appended later by the upload
                // fragment get the same delete behaviour without being bound again.
                defineAfter.Append("     $(box).on(\"click\",that,function(){" + Environment.NewLine);
                // The text argument is "#"+ID. Deletion is skipped while that element is disabled.
                defineAfter.Append("         if(!$(text).prop(\"disabled\")){" + Environment.NewLine);
                // After the item is removed, the value is rebuilt from the remaining images.
                // Removing the last one leaves "", which hides the box.
                defineAfter.Append("             $(this).parents(\"li\").eq(0).remove();" + Environment.NewLine);
                defineAfter.Append("             var data='';" + Environment.NewLine);
                defineAfter.Append("             $(box).find(\"img[name='UploaderImage" + c.ID + "']\").each(function(index, element) {" + Environment.NewLine);
                defineAfter.Append("                     data=data+','+$(element).attr(\"src\");" + Environment.NewLine);
                defineAfter.Append("             });" + Environment.NewLine);
                defineAfter.Append("             " + c.GetJqueryElement() + ".val(data);" + Environment.NewLine);
                defineAfter.Append("             if(data!=''){$(box).show(100);}else{$(box).hide();}" + Environment.NewLine);
                defineAfter.Append("         }" + Environment.NewLine);
                defineAfter.Append("     });" + Environment.NewLine);
                defineAfter.Append("}" + Environment.NewLine);
                // Calls the generated delete setup with the delete-link selector, the control's
                // own element and the box.
                defineAfter.AppendFormat("    Uploaderdel_{0}_list_" + rnd + "(\"a[name='Uploaderdel{0}']\",\"#{0}\",\"#Uploadershowbox{0}\");" + Environment.NewLine, c.ID);
                // Checks the untrimmed c.Value. A null, empty or whitespace-only value starts the
                // box hidden, which matches the case where no items were prerendered.
                if (string.IsNullOrWhiteSpace(c.Value))
                {//没值隐藏
                    defineAfter.AppendFormat("         $(\"#Uploadershowbox{0}\").hide();" + Environment.NewLine, c.ID);
                }
                // Remote-image block. After each remote image is transferred, the callback swaps
                // the image src for the returned file name and reports progress as index of count.
                if (IsRemoteImage)
                {
                    //远程图片转存
                    defineAfter.AppendFormat("    Uploaderremoteimglist(\"#Uploaderremote{0}\",\"#Uploadershowbox{0} li\",\"{1}\",\"{2}\",\"{3}\",\"{4}\"", c.ID, "img[name='UploaderImage" + c.ID + "']", "src", CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploaderRemote"), (int)c.UploadType);
                    defineAfter.AppendFormat(",function(data,li,index,count){{" + Environment.NewLine);
                    defineAfter.Append("       var remote=$(li).find(\"img[name='UploaderImage" + c.ID + "']\").attr(\"src\");" + Environment.NewLine);
                    defineAfter.Append("       $(li).find(\"img[name='UploaderImage" + c.ID + "']\").hide().attr(\"src\",data.filename).show(100);" + Environment.NewLine);
                    // JavaScript's replace with a string pattern changes only the first
                    // occurrence, so only the first ",remote" entry in the value becomes
                    // ",newfile".
                    defineAfter.AppendFormat("         {0}.val({0}.val().replace(\",\"+remote,\",\"+data.filename));" + Environment.NewLine, c.GetJqueryElement());
                    defineAfter.Append("       loadTips(\"第\"+index+\"张图片转存成功，总共\"+count+\"张图！\",null,false,null,true);" + Environment.NewLine);
                    defineAfter.Append("    }," + c.GetJqueryElement() + Environment.NewLine);
                    defineAfter.Append(");" + Environment.NewLine);
                }
                // The crop click handler is delegated from the box, so crop buttons on items added
                // after an upload also work.
                if (c.IsCrop)
                {
                    defineAfter.AppendLine();
                    defineAfter.AppendFormat("$(\"#Uploadershowbox{0}\").on(\"click\",\"[name='UploaderImage_Cropbtn{0}']\",function()", c.ID);
                    defineAfter.AppendLine("{");
                    // Finds the image inside the same list item as the clicked crop button. The
                    // done callback closes over liimg to update that exact image.
                    defineAfter.AppendFormat("var liimg= $(this).parents('li.layui-upload-item').eq(0).find(\"img[name='UploaderImage{0}']\");", c.ID);
                    defineAfter.AppendFormat("var src= liimg.attr('src');", c.ID);
                    defineAfter.AppendLine();
                    // Cropping opens only when the image has a non-empty src.
                    defineAfter.AppendLine("if(typeof(src)!='undefined'&&src!=null&&src!=''){");
                    defineAfter.AppendLine("layui.use([\"croppers\"], function () {");
                    defineAfter.AppendLine("var croppers = layui.croppers;");
                    defineAfter.AppendLine("croppers.render({");
                    defineAfter.AppendLine("area: ['900px', '600px']");
                    // saveW and saveH are emitted only for positive Width and Height, so zero or
                    // negative sizes leave the cropper defaults in place.
                    if (c.Width > 0)
                    {
                        defineAfter.AppendLine(",saveW: " + c.Width);
                    }
                    if (c.Height > 0)
                    {
                        defineAfter.AppendLine(",saveH: " + c.Height);
                    }
                    // The mark ratio needs Scale plus both sizes positive. For example, Width 800
                    // and Height 600 emit "mark: 800/600", which JavaScript evaluates as the
                    // number 1.333…
                    if (c.Scale && c.Width > 0 && c.Height > 0)
                    {
                        defineAfter.AppendLine(",mark: " + c.Width + "/" + c.Height);
                    }                    
                    // The doubled braces produce literal braces in the output. The text from
                    // UploadHelper.GetCookieValue() is inserted verbatim after a comma inside this
                    // object literal, so it must be valid key:value JavaScript text.
                    defineAfter.AppendFormat(", data:{{\"uploadtype\":{0}{1}}}", (int)c.UploadType,","+ UploadHelper.GetCookieValue());
                    defineAfter.AppendLine(", imgUrl: src");
                    defineAfter.AppendFormat(", url: \"{0}\"", CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploader"));
                    defineAfter.AppendLine();
                    defineAfter.AppendLine(", done: function (url) { ");                    
                    // After a successful crop upload, the returned URL replaces that image's src,
                    // and the hidden value is then rebuilt from all images so the order is kept.
                    defineAfter.AppendFormat("liimg.hide().attr(\"src\",url).show(100);", c.ID);

                    defineAfter.Append("             var data='';" + Environment.NewLine);
                    defineAfter.Append("             $(\"#Uploadershowbox" + c.ID + "\").find(\"img[name='UploaderImage" + c.ID + "']\").each(function(index, element) {" + Environment.NewLine);
                    defineAfter.Append("                     data=data+','+$(element).attr(\"src\");" + Environment.NewLine);
                    defineAfter.Append("             });" + Environment.NewLine);
                    defineAfter.Append("             " + c.GetJqueryElement() + ".val(data);" + Environment.NewLine);

                    // These closing lines must mirror the openings above: the done function, the
                    // render options, layui.use, the src check and the click handler.
                    defineAfter.AppendLine("}");//done
                    defineAfter.AppendLine("});");//.render
                    defineAfter.AppendLine("});");//layui.use 
                    defineAfter.AppendLine("}");//if                
                    defineAfter.AppendLine("});");//图片编辑
                }


                // This script expects that (the element the image-change action belongs to) and
                // data (the upload result) to be in scope where it is inserted. It sets the item's
                // new src and rebuilds the comma-prefixed value from all images.
                StringBuilder Toeditevent = new StringBuilder()
                    .AppendFormat("that.parents(\".layui-upload-item\").eq(0).find(\"img[name='UploaderImage{0}']\").attr(\"src\",data.filename);", c.ID)
                    .Append("let updateData='';")
                    .Append("$(\"#Uploadershowbox" + c.ID + "\").find(\"img[name='UploaderImage" + c.ID + "']\").each(function(index, element) {")
                    .Append("updateData=updateData+','+$(element).attr(\"src\");")
                    .Append("});")
                    .Append(c.GetJqueryElement() + ".val(updateData);");

                StringBuilder html_Content = new StringBuilder();
                // The raw c.Value is passed here, not the trimmed value. The prerendered items and
                // the three script fragments are handed over in a fixed positional order.
                html_Content.Append(Get_Uploader_UploadHtml(
                    c.ID,
                    c.Name,
                    c.Title,
                    c.Value,
                    false,
                    c.MaxLength,
                    c.Param,
                    c.Class,
                    c.Readonly,
                    c.Disable,
                    IsRemoteImage,
                    FileHtml.ToString(), true, c.UploadType, defineHtml.ToString(), defineAfter.ToString(), true, ".img_change", Toeditevent.ToString()
                    ));
                return html_Content.ToString();
            }
            return "";
        }

        /// <summary>
        /// 获取UploaderImageList的html的依赖
        /// </summary>
        /// <returns></returns>
        private static MyDictionary<string, Lanravia.Enum.ScriptType> Get_UploaderImageList_RequiredScriptList()
        {
            // Starts from the base uploader dependencies and adds the cropper styles and scripts.
            // These are added whether or not IsCrop is set.
            MyDictionary<string, Lanravia.Enum.ScriptType> RequiredScript = Get_Uploader_RequiredScriptList();
            RequiredScript.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/css/publish.css", Lanravia.Enum.ScriptType.css);
            RequiredScript.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/cropper/cropper.css", Lanravia.Enum.ScriptType.css);
            RequiredScript.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/cropper/cropper.js", Lanravia.Enum.ScriptType.javascript);
            RequiredScript.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/croppers.js", Lanravia.Enum.ScriptType.javascript);
            return RequiredScript;
        }

        #endregion

        #region ImageText控件

        /// <summary>
        /// 将UploaderImageText转换为编辑框的Html Sytanx
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static System.Collections.Generic.KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToLayHtml(this UIContextBase.UploaderImageText c)
        {
            // Extension-method form of ToHtml, so a control can be rendered with c.ToLayHtml().
            return ToHtml(c);
        }
        /// <summary>
        /// 将UploaderImageText转换为编辑框的Html Sytanx
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static System.Collections.Generic.KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderImageText c)
        {
            // Key is the dependency list and value is the markup. The dependencies are built even
            // when c is null, in which case the markup is "".
            return new System.Collections.Generic.KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string>(Get_UploaderImageText_RequiredScriptList(), Get_UploaderImageText_ToHtml(c));
        }


        /// <summary>
        /// 获取UploaderImageText的Html
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private static string Get_UploaderImageText_ToHtml(UIContextBase.UploaderImageText c)
        {
            if (c != null)
            {
                // The trimmed value is parsed into items with Image and Title. A null or empty
                // result means no items are prerendered and the box starts hidden.
                IList<ImageTextListModel> old = UIContextBase.UploaderImageText.GetListValue((c.Value ?? "").Trim());
                StringBuilder FileHtml = new StringBuilder();
                if (old != null && old.Count > 0)
                {
                    foreach (var item in old)
                    {
                        FileHtml.Append("        <li class=\"layui-upload-item\">" + Environment.NewLine);
                        FileHtml.Append("            <div class=\"layui-upload-imagebox\">" + Environment.NewLine);
                        // Image URL and title are both HTML-encoded, because each ends up inside a
                        // double-quoted attribute.
                        FileHtml.AppendFormat("                <img name=\"UploaderImage{0}\" src=\"{1}\" class=\"layui-upload-image\" border=\"0\"", c.ID, HttpUtility.HtmlEncode(item.Image));
                        FileHtml.AppendFormat(" onerror=\"javascript:this.style.display='none';this.onerror=null;\"");
                        FileHtml.AppendFormat(" onload=\"javascript:DrawImage(this,200,200);\" />" + Environment.NewLine);
                        FileHtml.Append("            </div>" + Environment.NewLine);
                        FileHtml.Append("            <div class=\"layui-upload-textbox\">" + Environment.NewLine);
                        FileHtml.AppendFormat("<input type=\"text\" name=\"Uploadertitle{0}\" class=\"layui-input layui-upload-text\" value=\"{1}\" autocomplete=\"off\"", c.ID, HttpUtility.HtmlEncode(item.Title));
                        // The readonly, disabled and maxlength flags are applied to every title
                        // input. The same flags are repeated in the upload fragment so new items
                        // behave like existing ones.
                        if (c.Readonly)
                        {
                            FileHtml.Append(" readonly=\"readonly\"");
                        }
                        if (c.Disable)
                        {
                            FileHtml.Append(" disabled=\"disabled\"");
                        }
                        // UploadFileOption is read without a null check, so this builder needs it
                        // to be set. A TitleMaxLength of zero or less emits no limit.
                        if (c.UploadFileOption.TitleMaxLength > 0)
                        {
                            FileHtml.AppendFormat(" maxlength=\"{0}\"", c.UploadFileOption.TitleMaxLength);
                        }
                        FileHtml.Append(" />" + Environment.NewLine);
                        FileHtml.Append("            </div>" + Environment.NewLine);
                        FileHtml.Append("            <div class=\"layui-upload-linkbox\">" + Environment.NewLine);
                        FileHtml.AppendFormat("                <a href=\"javascript:void(0);\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" + Environment.NewLine, c.ID);
                        FileHtml.Append("            </div>" + Environment.NewLine);
                        FileHtml.Append("<div class=\"img_move layui-icon\">" + IconHelper.snowflake.ToString() + "</div>");
                        FileHtml.Append("<div class=\"img_change layui-icon\">" + IconHelper.picture.ToString() + "</div>");
                        if (c.IsCrop)
                        {
                            FileHtml.AppendFormat("<div class=\"img_edit layui-icon\" name=\"UploaderImage_Cropbtn{0}\">" + IconHelper.edit.ToString() + "</div>", c.ID);
                        }
                        FileHtml.Append("         </li>" + Environment.NewLine);
                    }
                }
                string rnd = NumberHelper.RndDateTimeNum();
                bool IsRemoteImage = false;

                //自定义html方法
                StringBuilder defineHtml = new StringBuilder();
                defineHtml.AppendFormat("         $(\"#Uploadershowbox{0}\").append($('", c.ID);
                defineHtml.Append("<li class=\"layui-upload-item\">");
                defineHtml.Append("            <div class=\"layui-upload-imagebox\">");
                defineHtml.AppendFormat("                <img name=\"UploaderImage{0}\" src=\"'+data.filename+'\" class=\"layui-upload-image\" border=\"0\"", c.ID);
                defineHtml.AppendFormat(" onerror=\"javascript:this.style.display=\\'none\\';this.onerror=null;\"");
                defineHtml.AppendFormat(" onload=\"javascript:DrawImage(this,200,200);\" />");
                defineHtml.Append("            </div>");
                defineHtml.Append("            <div class=\"layui-upload-textbox\">");
                // The initial title of a newly uploaded item is the JavaScript expression returned
                // by GetUploadFileAfterSetInputValue, joined into the single-quoted string literal
                // with '+ … +'.
                defineHtml.AppendFormat("<input type=\"text\" name=\"Uploadertitle{0}\" class=\"layui-input layui-upload-text\" value=\"'+" + GetUploadFileAfterSetInputValue(c.UploadFileOption) + "+'\" autocomplete=\"off\"", c.ID);
                if (c.Readonly)
                {
                    defineHtml.Append(" readonly=\"readonly\"");
                }
                if (c.Disable)
                {
                    defineHtml.Append(" disabled=\"disabled\"");
                }
                if (c.UploadFileOption.TitleMaxLength > 0)
                {
                    defineHtml.AppendFormat(" maxlength=\"{0}\"", c.UploadFileOption.TitleMaxLength);
                }
                defineHtml.Append(" />");
                defineHtml.Append("            </div>");
                defineHtml.Append("            <div class=\"layui-upload-linkbox\">");
                defineHtml.AppendFormat("                <a href=\"javascript:void(0);\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>", c.ID);
                defineHtml.Append("            </div>");
                defineHtml.Append("<div class=\"img_move layui-icon\">" + IconHelper.snowflake.ToString() + "</div>");
                defineHtml.Append("<div class=\"img_change layui-icon\">" + IconHelper.picture.ToString() + "</div>");
                if (c.IsCrop)
                {
                    defineHtml.AppendFormat("<div class=\"img_edit layui-icon\" name=\"UploaderImage_Cropbtn{0}\">" + IconHelper.edit.ToString() + "</div>", c.ID);
                }
                defineHtml.Append("         </li>");
                defineHtml.AppendFormat("'));" + Environment.NewLine);
                defineHtml.AppendFormat("         $(\"#Uploadershowbox{0}\").find(\"#Uploaderdivclear{0}\").remove();" + Environment.NewLine, c.ID);
                defineHtml.AppendFormat("         $(\"#Uploadershowbox{0}\").append('<div id=\"Uploaderdivclear{0}\" style=\"clear:both;\"></div>');" + Environment.NewLine, c.ID);
                defineHtml.Append("  $(\"#Uploadershowbox" + c.ID + "\").show(100);" + Environment.NewLine);
                // Unlike the plain list, the value is not appended to here. The whole JSON array
                // is rebuilt from the items, which now include the new one.
                defineHtml.Append("  UploaderImagetext_" + c.ID + "_get_" + rnd + "();" + Environment.NewLine);
                // Re-runs layui form rendering so the newly added title input picks up layui's
                // form handling.
                defineHtml.Append("layui.use('form', function(){layui.form.render();});");

                //拖拽排序
                StringBuilder defineAfter = new StringBuilder();

                // When a drag ends, the JSON value is rebuilt so the stored array follows the new
                // visual order.
                defineAfter.AppendFormat("var sortable = Sortable.create($('#Uploadershowbox{0}')[0],", c.ID)
                    .AppendLine("{draggable:'li',animation:150,handle:'.img_move',onEnd:function(){")
                    .AppendLine("   UploaderImagetext_" + c.ID + "_get_" + rnd + "();")
                    .AppendLine("}")
                    .Append("}")
                    .AppendLine(");");

                //删除本地图片
                defineAfter.Append("function Uploaderdelimagetext_" + c.ID + "_list_" + rnd + "(that,text,box){" + Environment.NewLine);
                defineAfter.Append("     $(box).on(\"click\",that,function(){" + Environment.NewLine);
                defineAfter.Append("         if(!$(text).prop(\"disabled\")){" + Environment.NewLine);
                defineAfter.Append("             $(this).parents(\"li\").eq(0).remove();" + Environment.NewLine);
                defineAfter.Append("             UploaderImagetext_" + c.ID + "_get_" + rnd + "();" + Environment.NewLine);
                defineAfter.Append("         }" + Environment.NewLine);
                defineAfter.Append("     });" + Environment.NewLine);
                defineAfter.Append("}" + Environment.NewLine);

                // Serialises every li in the box into an array such as
                // [{"Image":"a.jpg","Title":"x"}] and stores it as JSON in the hidden field. The
                // clearing element is a div, so it is not counted.
                defineAfter.Append("function UploaderImagetext_" + c.ID + "_get_" + rnd + "(){" + Environment.NewLine);
                defineAfter.Append("     var data=[];" + Environment.NewLine);
                defineAfter.Append("     $(\"#Uploadershowbox" + c.ID + "\").find(\"li\").each(function(index, element) {" + Environment.NewLine);
                defineAfter.Append("             data.push({" + Environment.NewLine);
                defineAfter.Append("                 \"Image\":$(element).find(\"img[name='UploaderImage" + c.ID + "']\").attr(\"src\")," + Environment.NewLine);
                defineAfter.AppendFormat("           \"Title\":$(element).find(\"input[name='Uploadertitle{0}']\").val()" + Environment.NewLine, c.ID);
                defineAfter.Append("             });" + Environment.NewLine);
                defineAfter.Append("     });" + Environment.NewLine);
                defineAfter.Append("     " + c.GetJqueryElement() + ".val(JSON.stringify(data));" + Environment.NewLine);
                // An empty array hides the box, and any item shows it.
                defineAfter.Append("     if(data.length>0){$(\"#Uploadershowbox" + c.ID + "\").show(100);}else{$(\"#Uploadershowbox" + c.ID + "\").hide();}" + Environment.NewLine);
                defineAfter.Append("}" + Environment.NewLine);
                // Title edits reach the hidden value through a delegated change handler. The
                // direct call at the end rewrites the value as JSON as soon as the setup script
                // runs.
                defineAfter.Append("function UploaderImagetext_" + c.ID + "_bind_" + rnd + "(that,box){" + Environment.NewLine);
                defineAfter.Append("     $(box).on(\"change\",that,function(){" + Environment.NewLine);
                defineAfter.Append("        UploaderImagetext_" + c.ID + "_get_" + rnd + "();" + Environment.NewLine);
                defineAfter.Append("     });" + Environment.NewLine);
                defineAfter.Append("     UploaderImagetext_" + c.ID + "_get_" + rnd + "();" + Environment.NewLine);
                defineAfter.Append("}" + Environment.NewLine);
                // The bind call must run so that typed titles are saved. It also performs the
                // first JSON rewrite.
                defineAfter.AppendFormat("    UploaderImagetext_{0}_bind_" + rnd + "(\"li input\",\"#Uploadershowbox{0}\");" + Environment.NewLine, c.ID);
                defineAfter.AppendFormat("    Uploaderdelimagetext_{0}_list_" + rnd + "(\"a[name='Uploaderdel{0}']\",\"#{0}\",\"#Uploadershowbox{0}\");" + Environment.NewLine, c.ID);
                // Visibility here depends on the parsed list, not on the raw string, so a value
                // that parses to no items also starts hidden.
                if (old == null || old.Count == 0)
                {//没值隐藏
                    defineAfter.AppendFormat("         $(\"#Uploadershowbox{0}\").hide();" + Environment.NewLine, c.ID);
                }
                if (IsRemoteImage)
                {
                    //远程图片转存
                    defineAfter.AppendFormat("    Uploaderremoteimglist(\"#Uploaderremote{0}\",\"#Uploadershowbox{0} li\",\"{1}\",\"{2}\",\"{3}\",\"{4}\"", c.ID, "img[name='UploaderImage" + c.ID + "']", "src", CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploaderRemote"), (int)c.UploadType);
                    defineAfter.AppendFormat(",function(data,li,index,count){{" + Environment.NewLine);
                    defineAfter.Append("       $(li).find(\"img[name='UploaderImage" + c.ID + "']\").hide().attr(\"src\",data.filename).show(100);" + Environment.NewLine);
                    // Triggering change on the title inputs fires the delegated handler, which
                    // rebuilds the JSON with the new image URL.
                    defineAfter.AppendFormat("         $(\"input[name='Uploadertitle{0}']\").change();" + Environment.NewLine, c.ID);
                    defineAfter.Append("       loadTips(\"第\"+index+\"张图片转存成功，总共\"+count+\"张图！\",null,false,null,true);" + Environment.NewLine);
                    defineAfter.Append("    }," + c.GetJqueryElement() + Environment.NewLine);
                    defineAfter.Append(");" + Environment.NewLine);
                }
                if (c.IsCrop)
                {
                    defineAfter.AppendLine();
                    defineAfter.AppendFormat("$(\"#Uploadershowbox{0}\").on(\"click\",\"[name='UploaderImage_Cropbtn{0}']\",function()", c.ID);
                    defineAfter.AppendLine("{");
                    // Finds the image in the clicked button's own list item. The done callback
                    // updates that image only.
                    defineAfter.AppendFormat("var liimg= $(this).parents('li.layui-upload-item').eq(0).find(\"img[name='UploaderImage{0}']\");", c.ID);
                    defineAfter.AppendFormat("var src= liimg.attr('src');", c.ID);
                    defineAfter.AppendLine();
                    defineAfter.AppendLine("if(typeof(src)!='undefined'&&src!=null&&src!=''){");
                    defineAfter.AppendLine("layui.use([\"croppers\"], function () {");
                    defineAfter.AppendLine("var croppers = layui.croppers;");
                    defineAfter.AppendLine("croppers.render({");
                    defineAfter.AppendLine("area: ['900px', '600px']");
                    if (c.Width > 0)
                    {
                        defineAfter.AppendLine(",saveW: " + c.Width);
                    }
                    if (c.Height > 0)
                    {
                        defineAfter.AppendLine(",saveH: " + c.Height);
                    }
                    if (c.Scale && c.Width > 0 && c.Height > 0)
                    {
                        defineAfter.AppendLine(",mark: " + c.Width + "/" + c.Height);
                    }
                    // Builds the same upload data object as the plain list: the upload type
                    // followed by the verbatim cookie text.
                    defineAfter.AppendFormat(", data:{{\"uploadtype\":{0}{1}}}", (int)c.UploadType, "," + UploadHelper.GetCookieValue());
                    defineAfter.AppendLine(", imgUrl: src");
                    defineAfter.AppendFormat(", url: \"{0}\"", CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploader"));
                    defineAfter.AppendLine();
                    defineAfter.AppendLine(", done: function (url) { ");
                    defineAfter.AppendFormat("liimg.hide().attr(\"src\",url).show(100);", c.ID);
                    // Setting src does not fire change, so change is triggered on the title inputs
                    // to make the bound handler rebuild the JSON value.
                    defineAfter.AppendFormat("    $(\"input[name='Uploadertitle{0}']\").change();", c.ID);
                    defineAfter.AppendLine("}");//done
                    defineAfter.AppendLine("});");//.render
                    defineAfter.AppendLine("});");//layui.use 
                    defineAfter.AppendLine("}");//if                
                    defineAfter.AppendLine("});");//图片编辑
                }
                // After an image is replaced, triggering change on the item's inputs rebuilds the
                // JSON value through the bound handler.
                StringBuilder Toeditevent = new StringBuilder()
                    .AppendFormat("that.parents(\".layui-upload-item\").eq(0).find(\"img[name='UploaderImage{0}']\").attr(\"src\",data.filename);", c.ID)
                    .AppendLine("   that.parents(\".layui-upload-item\").eq(0).find(\"input\").change();");

                StringBuilder html_Content = new StringBuilder();
                html_Content.Append(Get_Uploader_UploadHtml(
                    c.ID,
                    c.Name,
                    c.Title,
                    c.Value,
                    false,
                    c.MaxLength,
                    c.Param,
                    c.Class,
                    c.Readonly,
                    c.Disable,
                    IsRemoteImage,
                    FileHtml.ToString(), true, c.UploadType, defineHtml.ToString(), defineAfter.ToString(), true, ".img_change", Toeditevent.ToString()
                    ));
                return html_Content.ToString();
            }
            return "";
        }

        /// <summary>
        /// 获取UploaderImageText的Html的依赖
        /// </summary>
        /// <returns></returns>
        private static MyDictionary<string, Lanravia.Enum.ScriptType> Get_UploaderImageText_RequiredScriptList()
        {
            // Same dependency set as the plain image list: the base uploader entries plus the
            // cropper styles and scripts.
            MyDictionary<string, Lanravia.Enum.ScriptType> RequiredScript = Get_Uploader_RequiredScriptList();
            RequiredScript.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/css/publish.css", Lanravia.Enum.ScriptType.css);
            RequiredScript.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/cropper/cropper.css", Lanravia.Enum.ScriptType.css);
            RequiredScript.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/cropper/cropper.js", Lanravia.Enum.ScriptType.javascript);
            RequiredScript.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/croppers.js", Lanravia.Enum.ScriptType.javascript);
            return RequiredScript;
        }
        #endregion
        #region ImageText2控件

        /// <summary>
        /// 将UploaderImageText2转换为编辑框的Html Sytanx
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static System.Collections.Generic.KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToLayHtml(this UIContextBase.UploaderImageText2 c)
        {
            // Extension-method form of the ImageText2 ToHtml.
            return ToHtml(c);
        }
        /// <summary>
        /// 将UploaderImageText2转换为编辑框的Html Sytanx
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static System.Collections.Generic.KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderImageText2 c)
        {
            // Pairs the ImageText2 dependency list with its markup, in the same shape as the other
            // controls.
            return new System.Collections.Generic.KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string>(Get_UploaderImageText2_RequiredScriptList(), Get_UploaderImageText2_ToHtml(c));
        }
        #endregion
    }
}
