/*
 * Renders LayUI upload widgets as HTML plus inline JavaScript. Each public ToHtml pairs a list of
 * required script and style files with the generated markup. For the image-text-link list and the
 * media-text list, the control's stored Value is trimmed and parsed into items. Each item becomes
 * an li with HTML-encoded fields. A JavaScript template then appends new li elements after an
 * upload. A page script makes the list sortable, wires delete and change handlers, and serializes
 * every li back to JSON in the bound element. One random suffix is computed per render and shared
 * by the callback and the script, so their generated function names match. The resulting pieces
 * are passed to Get_Uploader_UploadHtml.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Policy;
using System.Text;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using static Lanravia.LayUIContext;

namespace Lanravia
{
    /// <summary>
    /// LayUI 上下文扩展UIContextBase（上下文包括输入、输出、显示等）
    /// </summary>
    public static partial class LayUIContextExtensions
    {
        /// <summary>
        /// 需要引用的脚本列表
        /// </summary>
        /// <returns></returns>
        private static MyDictionary<string, Enum.ScriptType> Get_UploaderImageTextArea_RequiredScriptList()
        {
            // Starts from the shared uploader assets and adds the cropper stylesheets and scripts,
            // in the same four entries that the image-text-link list adds.
            var result = Get_Uploader_RequiredScriptList();

            result.Add(PublicScriptPath + @"js/LayUI/append/cropper/css/publish.css", Enum.ScriptType.css);
            result.Add(PublicScriptPath + @"js/LayUI/append/cropper/cropper/cropper.css", Enum.ScriptType.css);
            result.Add(PublicScriptPath + @"js/LayUI/append/cropper/cropper/cropper.js", Enum.ScriptType.javascript);
            result.Add(PublicScriptPath + @"js/LayUI/append/cropper/croppers.js", Enum.ScriptType.javascript);

            return result;
        }
    }
    public static partial class LayUIContextExtensions
    {
        /// <summary>
        /// [层-富文本Html格式化]组件上下文输入解析到Html
        /// </summary>
        /// <param name="c">格式化</param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToLayHtml(this UIContextBase.UploaderImageTextDesLink c)
        {
            // Extension-method form that forwards to ToHtml, so both call styles return the same
            // script-list and markup pair.
            return ToHtml(c);
        }
        /// <summary>
        /// [层-富文本Html格式化]组件上下文输入解析到Html
        /// </summary>
        /// <param name="c">格式化</param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderImageTextDesLink c)
        {
            // The key is the required asset list and the value is the markup. The asset list is
            // built even when c is null; in that case the markup is an empty string.
            return new KeyValuePair<MyDictionary<string, Enum.ScriptType>, string>(Get_UploaderImageTextDesLink_RequiredScriptList(), Get_UploaderImageTextDesLink_ToHtml(c));
        }
        /// <summary>
        /// 输出到Html
        /// </summary>
        /// <param name="c">格式化</param>
        /// <returns></returns>
        private static string Get_UploaderImageTextDesLink_ToHtml(UIContextBase.UploaderImageTextDesLink c)
        {
            // A null context renders nothing, and the caller still receives the asset list from
            // ToHtml.
            if (c != null)
            {
                // A null Value is treated as an empty string and trimmed before parsing. The code
                // below accepts either a null result or an empty list.
                IList<UploaderImageTextDesLinkListModel> v = UIContextBase.UploaderImageTextDesLink.GetListValue((c.Value ?? "").Trim());
                StringBuilder builder = new StringBuilder();

                // Stored items are rendered on the server. With no items the builder stays empty,
                // and the script hides the show box instead.
                if (v != null && v.Count > 0)
                {
                    foreach (var v1 in v)
                    {
                        // The element names UploaderImage{ID}, Uploadertitle{ID},
                        // Uploaderdescription{ID} and UploaderUrl{ID} must stay as they are,
                        // because the generated get function finds each field by these names when
                        // it rebuilds the JSON.
                        builder.Append(@"        <li class=""layui-upload-item"">" + Environment.NewLine);
                        builder.Append(@"            <div class=""layui-upload-imagebox"">" + Environment.NewLine);
                        // The stored image path is HTML-encoded so that a quote in the value
                        // cannot end the src attribute early.
                        builder.AppendFormat(@"                <img name=""UploaderImage{0}"" src=""{1}"" class=""layui-upload-image"" border=""0""", c.ID, HttpUtility.HtmlEncode(v1.Image));
                        // A broken image is hidden, and the handler clears itself so it runs at
                        // most once per image.
                        builder.AppendFormat(@" onerror=""javascript:this.style.display='none';this.onerror=null;""");
                        // The fixed arguments 200 and 200 are also emitted by the upload callback
                        // template, so both must be changed together.
                        builder.AppendFormat(@" onload=""javascript:DrawImage(this,{0},{1});"" />" + Environment.NewLine, 200, 200);
                        builder.Append(@"            </div>" + Environment.NewLine);
                        builder.Append(@"            <div class=""layui-upload-textbox"">" + Environment.NewLine);
                        builder.AppendFormat(@"<input type=""text"" name=""Uploadertitle{0}"" placeholder=""标题"" class=""layui-input layui-upload-text"" value=""{1}"" autocomplete=""off""", c.ID, HttpUtility.HtmlEncode(v1.Title));
                        // Readonly and Disable are checked separately, so an input can carry both
                        // attributes.
                        if (c.Readonly) { builder.Append(@" readonly=""readonly"""); }
                        if (c.Disable) { builder.Append(@" disabled=""disabled"""); }
                        builder.Append(@" />" + Environment.NewLine);
                        builder.Append(@"            </div>" + Environment.NewLine);
                        builder.Append(@"            <div class=""layui-upload-textbox"">" + Environment.NewLine);
                        // A textarea has no value attribute, so the encoded description is written
                        // as the element body at the Append below.
                        builder.AppendFormat(@"<textarea name=""Uploaderdescription{0}"" placeholder=""描述"" class=""layui-textarea"" autocomplete=""off""", c.ID);
                        if (c.Readonly) { builder.Append(@" readonly=""readonly"""); }
                        if (c.Disable) { builder.Append(@" disabled=""disabled"""); }
                        builder.Append(">");
                        builder.Append(HttpUtility.HtmlEncode(v1.Description));
                        builder.Append("</textarea>" + Environment.NewLine);
                        builder.Append(@"            </div>" + Environment.NewLine);
                        builder.Append(@"            <div class=""layui-upload-textbox"">" + Environment.NewLine);
                        builder.AppendFormat(@"<input type=""text"" name=""UploaderUrl{0}"" placeholder=""链接"" class=""layui-input layui-upload-text"" autocomplete=""off""", c.ID);
                        if (c.Readonly) { builder.Append(@" readonly=""readonly"""); }
                        if (c.Disable) { builder.Append(@" disabled=""disabled"""); }
                        // Here the value attribute comes after the readonly and disabled flags;
                        // attribute order has no effect in HTML.
                        builder.AppendFormat(@" value=""{0}""", HttpUtility.HtmlEncode(v1.Url));
                        builder.Append(@" />" + Environment.NewLine);
                        builder.Append(@"            </div>" + Environment.NewLine);
                        builder.Append(@"            <div class=""layui-upload-linkbox"">" + Environment.NewLine);
                        // The click on this link is handled by a delegated handler registered in
                        // the page script. That handler does nothing while the element with id
                        // {ID} is disabled.
                        builder.AppendFormat(@"                <a href=""javascript:void(0);"" name=""Uploaderdel{0}"" class=""layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn"">删除</a>" + Environment.NewLine, c.ID);
                        builder.Append(@"            </div>" + Environment.NewLine);
                        // img_move is the drag handle named in the Sortable options. img_change is
                        // the selector handed to Get_Uploader_UploadHtml together with cbuploader.
                        builder.Append(@"<div class=""img_move layui-icon"">" + IconHelper.snowflake.ToString() + "</div>");
                        builder.Append(@"<div class=""img_change layui-icon"">" + IconHelper.picture.ToString() + "</div>");
                        // The crop button is emitted only when IsCrop is set. Its click is handled
                        // by the delegated handler that the script adds under the same flag.
                        if (c.IsCrop)
                        {
                            builder.AppendFormat(@"<div class=""img_edit layui-icon"" name=""UploaderImage_Cropbtn{0}"">" + IconHelper.edit.ToString() + "</div>", c.ID);
                        }
                        builder.Append(@"         </li>" + Environment.NewLine);
                    }
                }

                // The same suffix is used in the callback and in the script, so it must be
                // computed once. Otherwise the callback would call a get function name the script
                // never defined.
                string guid = NumberHelper.RndDateTimeNum();      //上传回调名称
                var remoteimg = false;

                // The callback is JavaScript that appends one li built as a single-quoted string
                // literal. The markup inside it therefore has no line breaks and escapes its
                // single quotes as \'. A raw newline or an unescaped quote there would break the
                // emitted script.
                StringBuilder callback = new StringBuilder();
                callback.AppendFormat(@"         $(""#Uploadershowbox{0}"").append($('", c.ID);
                callback.Append(@"<li class=""layui-upload-item"">");
                callback.Append(@"            <div class=""layui-upload-imagebox"">");
                // '+data.filename+' splices the filename from the upload response into src when
                // the callback runs in the browser.
                callback.AppendFormat(@"                <img name=""UploaderImage{0}"" src=""'+data.filename+'"" class=""layui-upload-image"" border=""0""", c.ID);
                callback.AppendFormat(@" onerror=""javascript:this.style.display=\'none\';this.onerror=null;""");
                callback.AppendFormat(@" onload=""javascript:DrawImage(this,{0},{1});"" />", 200, 200);
                callback.Append(@"            </div>");
                callback.Append(@"            <div class=""layui-upload-textbox"">");
                // A freshly uploaded item starts with empty title, description and link fields.
                callback.AppendFormat(@"<input type=""text"" name=""Uploadertitle{0}"" placeholder=""标题"" class=""layui-input layui-upload-text"" value="""" autocomplete=""off""", c.ID);
                if (c.Readonly) { callback.Append(@" readonly=""readonly"""); }
                if (c.Disable) { callback.Append(@" disabled=""disabled"""); }
                callback.Append(@" />");
                callback.Append(@"            </div>");
                callback.Append(@"            <div class=""layui-upload-textbox"">");
                callback.AppendFormat(@"<textarea name=""Uploaderdescription{0}"" placeholder=""描述"" class=""layui-textarea"" autocomplete=""off""", c.ID);
                if (c.Readonly) { callback.Append(@" readonly=""readonly"""); }
                if (c.Disable) { callback.Append(@" disabled=""disabled"""); }
                callback.Append(@"></textarea>");
                callback.Append(@"            </div>");
                callback.Append(@"            <div class=""layui-upload-textbox"">");
                callback.AppendFormat(@"<input type=""text"" name=""UploaderUrl{0}"" placeholder=""链接"" class=""layui-input layui-upload-text"" autocomplete=""off""", c.ID);
                if (c.Readonly) { callback.Append(@" readonly=""readonly"""); }
                if (c.Disable) { callback.Append(@" disabled=""disabled"""); }
                callback.Append(@" />");
                callback.Append(@"            </div>");
                callback.Append(@"            <div class=""layui-upload-linkbox"">");
                callback.AppendFormat(@"                <a href=""javascript:void(0);"" name=""Uploaderdel{0}"" class=""layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn"">删除</a>", c.ID);
                callback.Append(@"            </div>");
                callback.Append(@"<div class=""img_move layui-icon"">" + IconHelper.snowflake.ToString() + "</div>");
                callback.Append(@"<div class=""img_change layui-icon"">" + IconHelper.picture.ToString() + "</div>");
                if (c.IsCrop)
                {
                    callback.AppendFormat(@"<div class=""img_edit layui-icon"" name=""UploaderImage_Cropbtn{0}"">" + IconHelper.edit.ToString() + "</div>", c.ID);
                }
                callback.Append(@"         </li>");
                callback.AppendFormat(@"'));" + Environment.NewLine, c.ID);
                // The clearing div is removed and appended again so that it stays after the new li
                // and keeps ending the floated items.
                callback.AppendFormat(@"         $(""#Uploadershowbox{0}"").find(""#Uploaderdivclear{0}"").remove();" + Environment.NewLine, c.ID);
                callback.AppendFormat(@"         $(""#Uploadershowbox{0}"").append('<div id=""Uploaderdivclear{0}"" style=""clear:both;""></div>');" + Environment.NewLine, c.ID);
                callback.Append(@"  $(""#Uploadershowbox" + c.ID + @""").show(100);" + Environment.NewLine);
                // Re-serializes immediately so the bound value includes the item just appended.
                callback.Append(@"  UploaderImageTextDesLink_" + c.ID + @"_get_" + guid + "();" + Environment.NewLine);
                // Re-renders the LayUI form so the inputs that were just inserted get LayUI
                // styling.
                callback.Append(@"layui.use('form', function(){layui.form.render();});");

                StringBuilder script = new StringBuilder();
                // Makes the li elements draggable by their .img_move handle. When a drop ends, the
                // list is re-serialized so the JSON order follows the visual order.
                script.AppendFormat(@"var sortable = Sortable.create($('#Uploadershowbox{0}')[0],", c.ID).AppendLine(@"{draggable:'li',animation:150,handle:'.img_move',onEnd:function(){").AppendLine(@"   UploaderImageTextDesLink_" + c.ID + @"_get_" + guid + "();").AppendLine(@"}").Append(@"}").AppendLine(");");
                // Delete uses click delegation on the box, so items appended later by the callback
                // are covered too. The row is removed only when the element matched by text is not
                // disabled, and the list is then re-serialized.
                script.Append(@"function Uploaderdelimagetext_" + c.ID + @"_list_" + guid + @"(that,text,box){" + Environment.NewLine);
                script.Append(@"     $(box).on(""click"",that,function(){" + Environment.NewLine);
                script.Append(@"         if(!$(text).prop(""disabled"")){" + Environment.NewLine);
                script.Append(@"             $(this).parents(""li"").eq(0).remove();" + Environment.NewLine);
                script.Append(@"             UploaderImageTextDesLink_" + c.ID + @"_get_" + guid + "();" + Environment.NewLine);
                script.Append(@"         }" + Environment.NewLine);
                script.Append(@"     });" + Environment.NewLine);
                script.Append(@"}" + Environment.NewLine);
                // Walks every li in document order and builds one object per li with Image, Title,
                // Description and Url. These keys match the model properties read when the items
                // are rendered. The JSON string is written to the bound element. For example, two
                // items produce [{"Image":..,"Title":..,"Description":..,"Url":..},{..}], and no
                // items produce [] and hide the box.
                script.Append(@"function UploaderImageTextDesLink_" + c.ID + @"_get_" + guid + "(){" + Environment.NewLine);
                script.Append(@"     var data=[];" + Environment.NewLine);
                script.Append(@"     $(""#Uploadershowbox" + c.ID + @""").find(""li"").each(function(index, element) {" + Environment.NewLine);
                script.Append(@"             data.push({" + Environment.NewLine);
                script.Append(@"                 ""Image"":$(element).find(""img[name='UploaderImage" + c.ID + @"']"").attr(""src"")" + Environment.NewLine);
                script.AppendFormat(@"           ,""Title"":$(element).find(""input[name='Uploadertitle{0}']"").val()" + Environment.NewLine, c.ID);
                script.AppendFormat(@"           ,""Description"":$(element).find(""textarea[name='Uploaderdescription{0}']"").val()" + Environment.NewLine, c.ID);
                script.AppendFormat(@"           ,""Url"":$(element).find(""input[name='UploaderUrl{0}']"").val()" + Environment.NewLine, c.ID);
                script.Append(@"             });" + Environment.NewLine);
                script.Append(@"     });" + Environment.NewLine);
                // GetJqueryElement's text is inserted as raw JavaScript in front of .val, so it
                // must evaluate to the jQuery object of the bound field.
                script.Append(@"     " + c.GetJqueryElement() + @".val(JSON.stringify(data));" + Environment.NewLine);
                script.Append(@"     if(data.length>0){$(""#Uploadershowbox" + c.ID + @""").show(100);}else{$(""#Uploadershowbox" + c.ID + @""").hide();}" + Environment.NewLine);
                script.Append(@"}" + Environment.NewLine);
                // bind registers a delegated change handler and then calls get once. As a result
                // the bound value is rewritten as JSON of the rendered rows on page load; for
                // example, a Value that parsed to no items becomes [].
                script.Append(@"function UploaderImageTextDesLink_" + c.ID + @"_bind_" + guid + @"(that,box){" + Environment.NewLine);
                script.Append(@"     $(box).on(""change"",that,function(){" + Environment.NewLine);
                script.Append(@"        UploaderImageTextDesLink_" + c.ID + @"_get_" + guid + "();" + Environment.NewLine);
                script.Append(@"     });" + Environment.NewLine);         //统一更改
                script.Append(@"     UploaderImageTextDesLink_" + c.ID + @"_get_" + guid + "();" + Environment.NewLine);
                script.Append(@"}" + Environment.NewLine);
                // Inputs and textareas are both watched, so edits to the title, description or
                // link re-serialize when the change event fires.
                script.AppendFormat(@"    UploaderImageTextDesLink_{0}_bind_" + guid + "(\"li input,li textarea\",\"#Uploadershowbox{0}\");" + Environment.NewLine, c.ID);
                // Passes #{ID} as the element whose disabled state blocks deletion.
                script.AppendFormat(@"    Uploaderdelimagetext_{0}_list_" + guid + "(\"a[name='Uploaderdel{0}']\",\"#{0}\",\"#Uploadershowbox{0}\");" + Environment.NewLine, c.ID);
                // The box starts hidden when no stored items were rendered.
                if (v == null || v.Count == 0)
                {
                    script.AppendFormat(@"         $(""#Uploadershowbox{0}"").hide();" + Environment.NewLine, c.ID);
                }
                if (remoteimg)
                {
                    script.AppendFormat(@"    Uploaderremoteimglist(""#Uploaderremote{0}"",""#Uploadershowbox{0} li"",""{1}"",""{2}"",""{3}"",""{4}""", c.ID, "img[name='UploaderImage" + c.ID + "']", "src", CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploaderRemote"), (int)c.UploadType);
                    script.AppendFormat(",function(data,li,index,count){{" + Environment.NewLine);
                    script.Append(@"       $(li).find(""img[name='UploaderImage" + c.ID + @"']"").hide().attr(""src"",data.filename).show(100);" + Environment.NewLine);
                    script.AppendFormat(@"         $(""input[name='Uploadertitle{0}']"").change();" + Environment.NewLine, c.ID);
                    script.Append(@"       loadTips(""第""+index+""张图片转存成功，总共""+count+""张图！"",null,false,null,true);" + Environment.NewLine);
                    script.Append(@"    }," + c.GetJqueryElement() + Environment.NewLine);
                    script.Append(");" + Environment.NewLine);     //UploadCallback
                }
                if (c.IsCrop)
                {
                    script.AppendLine();
                    // Delegated click on the crop button. It finds the image in the same li and
                    // opens the cropper only when that image has a non-empty src.
                    script.AppendFormat(@"$(""#Uploadershowbox{0}"").on(""click"",""[name='UploaderImage_Cropbtn{0}']"",function()", c.ID);
                    {
                        script.AppendLine("{");
                        script.AppendFormat(@"var liimg= $(this).parents('li.layui-upload-item').eq(0).find(""img[name='UploaderImage{0}']"");", c.ID);
                        script.AppendFormat(@"var src= liimg.attr('src');", c.ID);
                        script.AppendLine();
                        script.AppendLine(@"if(typeof(src)!='undefined'&&src!=null&&src!=''){");
                        script.AppendLine(@"layui.use([""croppers""], function () {");
                        script.AppendLine("var croppers = layui.croppers;");
                        script.AppendLine("croppers.render({");
                        // The cropper dialog is always 900 by 600 pixels. saveW and saveH are
                        // emitted only for positive Width and Height.
                        script.AppendLine("area: ['900px', '600px']");
                        if (c.Width > 0)
                        {
                            script.AppendLine(@",saveW: " + c.Width.ToString() + "");
                        }
                        if (c.Height > 0)
                        {
                            script.AppendLine(@",saveH: " + c.Height.ToString() + "");
                        }
                        // The aspect mark is emitted as a literal division, so Width 800 and
                        // Height 600 produce "mark: 800/600", which JavaScript evaluates to about
                        // 1.333. It is skipped unless Scale is set and both sizes are positive.
                        if (c.Scale && c.Width > 0 && c.Height > 0)
                        {
                            script.AppendLine(@",mark: " + c.Width.ToString() + "/" + c.Height.ToString() + "");
                        }
                        // Emits {"uploadtype":N, followed by the cookie fragment}. UploadType is
                        // written as its integer value, and the GetCookieValue text is inserted
                        // raw, so it must already be valid object-literal content.
                        script.AppendFormat(@", data:{{""uploadtype"":{0}{1}}}", (int)c.UploadType, "," + UploadHelper.GetCookieValue());
                        script.AppendLine(@", imgUrl: src");
                        script.AppendFormat(@", url: ""{0}""", CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploader"));
                        script.AppendLine();
                        // After a crop is saved, the image src is replaced with the returned url.
                        // Change is then triggered on the title inputs; it fires once per matching
                        // input, and each firing re-serializes the whole list.
                        script.AppendLine(@", done: function (url) { ");
                        script.AppendFormat(@"liimg.hide().attr(""src"",url).show(100);", c.ID);
                        script.AppendFormat(@"    $(""input[name='Uploadertitle{0}']"").change();", c.ID);
                        script.AppendLine(@"}");
                        script.AppendLine("});");
                        script.AppendLine("});");
                        script.AppendLine(@"}");
                        script.AppendLine("});");
                    }
                }

                // Runs after an image is replaced through .img_change. `that` is the clicked
                // element: the new filename goes into its own row's image, and that row's inputs
                // get a change event so the list re-serializes.
                var cbuploader = new StringBuilder().AppendFormat(@"that.parents("".layui-upload-item"").eq(0).find(""img[name='UploaderImage{0}']"").attr(""src"",data.filename);", c.ID).AppendLine("   that.parents(\".layui-upload-item\").eq(0).find(\"input\").change();");    //上传回调


                StringBuilder sb = new StringBuilder();
                // Passes the rendered rows, the append callback and the page script. With true, it
                // also passes the .img_change selector and cbuploader; the media list passes false
                // and nulls in these positions.
                sb.Append(Get_Uploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, false, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, remoteimg, builder.ToString(), true, c.UploadType, callback.ToString(), script.ToString(), true, ".img_change", cbuploader.ToString()));

                return sb.ToString();
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// 需要引用的其他脚本列表
        /// </summary>
        /// <returns></returns>
        private static MyDictionary<string, Enum.ScriptType> Get_UploaderImageTextDesLink_RequiredScriptList()
        {
            // Adds the cropper assets because the crop script loads the LayUI croppers module and
            // its stylesheets.
            var result = Get_Uploader_RequiredScriptList();

            result.Add(PublicScriptPath + @"js/LayUI/append/cropper/css/publish.css", Enum.ScriptType.css);
            result.Add(PublicScriptPath + @"js/LayUI/append/cropper/cropper/cropper.css", Enum.ScriptType.css);
            result.Add(PublicScriptPath + @"js/LayUI/append/cropper/cropper/cropper.js", Enum.ScriptType.javascript);
            result.Add(PublicScriptPath + @"js/LayUI/append/cropper/croppers.js", Enum.ScriptType.javascript);

            return result;
        }
    }
    public static partial class LayUIContextExtensions
    {
        /// <summary>
        /// [层-富文本Html格式化]组件上下文输入解析到Html
        /// </summary>
        /// <param name="c">格式化</param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToLayHtml(this UIContextBase.UploaderMediaTextList c)
        {
            // Forwards to ToHtml, so the extension and static forms return the same pair.
            return ToHtml(c);
        }
        /// <summary>
        /// [层-富文本Html格式化]组件上下文输入解析到Html
        /// </summary>
        /// <param name="c">格式化</param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderMediaTextList c)
        {
            // Pairs the shared uploader assets with the media-list markup. The asset list is built
            // even when c is null.
            return new KeyValuePair<MyDictionary<string, Enum.ScriptType>, string>(Get_UploaderMediaTextList_RequiredScriptList(), Get_UploaderMediaTextList_ToHtml(c));
        }
        /// <summary>
        /// 输出到Html
        /// </summary>
        /// <param name="c">格式化</param>
        /// <returns></returns>
        private static string Get_UploaderMediaTextList_ToHtml(UIContextBase.UploaderMediaTextList c)
        {
            // A null context renders an empty string.
            if (c != null)
            {
                // Only Url and Title of each parsed item are used. A null Value is treated as
                // empty and trimmed before parsing.
                IList<UIContextBase.UploaderFileTextListModel> v = UIContextBase.UploaderMediaTextList.GetListValue((c.Value ?? "").Trim());
                StringBuilder builder = new StringBuilder();

                if (v != null && v.Count > 0)
                {
                    foreach (var v1 in v)
                    {
                        // The rows use the LayUI grid column classes. The names Uploader_Url_{ID}
                        // and Uploader_Title_{ID} are the ones the get function reads back.
                        builder.Append(@"        <li class=""layui-col-xs12 layui-col-sm6layui-col-md4 layui-col-lg3"" style=""margin-bottom:10px;"">" + Environment.NewLine);
                        builder.Append(@"            <div class=""layui-upload-filebox"">" + Environment.NewLine);
                        // The encoded url is used three times: as the href, as the tooltip and as
                        // the visible link text.
                        builder.AppendFormat(@"                <a name=""Uploader_Url_{0}"" href=""{1}"" title=""{1}"" class=""layui-upload-filelink"" target=""_blank"">{1}</a>" + Environment.NewLine, c.ID, HttpUtility.HtmlEncode(v1.Url));
                        builder.AppendLine(@"        </div>");
                        builder.Append(@"            <div class=""layui-upload-textbox"">" + Environment.NewLine);
                        builder.AppendFormat(@"<input type=""text"" name=""Uploader_Title_{0}"" class=""layui-input layui-upload-text"" value=""{1}"" autocomplete=""off""", c.ID, HttpUtility.HtmlEncode(v1.Title));
                        if (c.Readonly) { builder.Append(@" readonly=""readonly"""); }
                        if (c.Disable) { builder.Append(@" disabled=""disabled"""); }
                        // UploadFileOption must be non-null here. maxlength is added only for a
                        // positive TitleMaxLength, and the callback template applies the same
                        // rule.
                        if (c.UploadFileOption.TitleMaxLength > 0) { builder.AppendFormat(@" maxlength=""{0}""", c.UploadFileOption.TitleMaxLength); }
                        builder.Append(@" />" + Environment.NewLine);
                        builder.Append(@"            </div>" + Environment.NewLine);
                        builder.Append(@"            <div class=""layui-upload-linkbox"">" + Environment.NewLine);
                        builder.AppendFormat(@"                <a href=""javascript:void(0);"" name=""Uploaderdel{0}"" class=""layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn"">删除</a>" + Environment.NewLine, c.ID);
                        builder.Append(@"            </div>" + Environment.NewLine);
                        // File rows carry only the drag handle, with no replace or crop icons,
                        // matching the false and null arguments passed at the end.
                        builder.Append(@"<div class=""img_move layui-icon"">" + IconHelper.snowflake.ToString() + "</div>");
                        builder.Append(@"         </li>" + Environment.NewLine);
                    }
                }

                string guid = NumberHelper.RndDateTimeNum();      //上传回调名称
                var remoteimg = false;

                StringBuilder callback = new StringBuilder();
                callback.AppendFormat(@"         $(""#Uploadershowbox{0}"").append($('", c.ID);
                callback.Append(@"<li class=""layui-col-xs12 layui-col-sm6layui-col-md4 layui-col-lg3"" style=""margin-bottom:10px;"">");
                callback.Append(@"            <div class=""layui-upload-filebox"">");
                // The uploaded filename becomes both the href and the link text of the new row.
                callback.AppendFormat(@"           <a name=""Uploader_Url_{0}"" href=""'+data.filename+'"" class=""layui-upload-filelink"" target=""_blank"">'+data.filename+'</a>", c.ID);
                callback.Append(@"            </div>");
                callback.Append(@"            <div class=""layui-upload-textbox"">");
                // GetUploadFileAfterSetInputValue's result is spliced between '+ and +' inside the
                // string literal. It must therefore be a JavaScript expression; it is evaluated
                // when the callback runs.
                callback.AppendFormat(@"<input type=""text"" name=""Uploader_Title_{0}"" class=""layui-input layui-upload-text"" value=""'+" + GetUploadFileAfterSetInputValue(c.UploadFileOption) + @"+'"" autocomplete=""off""", c.ID);
                if (c.Readonly) { callback.Append(@" readonly=""readonly"""); }
                if (c.Disable) { callback.Append(@" disabled=""disabled"""); }
                if (c.UploadFileOption.TitleMaxLength > 0) { callback.AppendFormat(@" maxlength=""{0}""", c.UploadFileOption.TitleMaxLength); }
                callback.Append(@" />");
                callback.Append(@"            </div>");
                callback.Append(@"            <div class=""layui-upload-linkbox"">");
                callback.AppendFormat(@"                <a href=""javascript:void(0);"" name=""Uploaderdel{0}"" class=""layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn"">删除</a>", c.ID);
                callback.Append(@"            </div>");
                callback.Append(@"<div class=""img_move layui-icon"">" + IconHelper.snowflake.ToString() + "</div>");
                callback.Append(@"         </li>");
                callback.AppendFormat(@"'));" + Environment.NewLine, c.ID);
                callback.AppendFormat(@"         $(""#Uploadershowbox{0}"").find(""#Uploaderdivclear{0}"").remove();" + Environment.NewLine, c.ID);
                callback.AppendFormat(@"         $(""#Uploadershowbox{0}"").append('<div id=""Uploaderdivclear{0}"" style=""clear:both;""></div>');" + Environment.NewLine, c.ID);
                callback.Append(@"  $(""#Uploadershowbox" + c.ID + @""").show(100);" + Environment.NewLine);
                // Re-serializes after the append so the new file is included in the bound value.
                callback.Append(@"  UploaderMediaTextList_" + c.ID + @"_get_" + guid + "();" + Environment.NewLine);
                callback.Append(@"layui.use('form', function(){layui.form.render();});");

                StringBuilder script = new StringBuilder();
                // Same drag ordering as the image list: dropping a row re-serializes the list in
                // its new order.
                script.AppendFormat(@"var sortable = Sortable.create($('#Uploadershowbox{0}')[0],", c.ID).AppendLine(@"{draggable:'li',animation:150,handle:'.img_move',onEnd:function(){").AppendLine(@"   UploaderMediaTextList_" + c.ID + @"_get_" + guid + "();").AppendLine(@"}").Append(@"}").AppendLine(");");
                // Same delegated delete as the image list: the row is removed only while the
                // element matched by text is not disabled, and the list is then re-serialized.
                script.Append(@"function UploaderDelPDFTextList_" + c.ID + @"_list_" + guid + @"(that,text,box){" + Environment.NewLine);
                script.Append(@"     $(box).on(""click"",that,function(){" + Environment.NewLine);
                script.Append(@"         if(!$(text).prop(""disabled"")){" + Environment.NewLine);
                script.Append(@"             $(this).parents(""li"").eq(0).remove();" + Environment.NewLine);
                script.Append(@"             UploaderMediaTextList_" + c.ID + @"_get_" + guid + "();" + Environment.NewLine);
                script.Append(@"         }" + Environment.NewLine);
                script.Append(@"     });" + Environment.NewLine);
                script.Append(@"}" + Environment.NewLine);
                // Builds one {Url, Title} object per li, taking Url from the anchor's href. The
                // JSON is written to the bound element, and the box is shown or hidden by the item
                // count.
                script.Append(@"function UploaderMediaTextList_" + c.ID + @"_get_" + guid + "(){" + Environment.NewLine);
                script.Append(@"     var data=[];" + Environment.NewLine);
                script.Append(@"     $(""#Uploadershowbox" + c.ID + @""").find(""li"").each(function(index, element) {" + Environment.NewLine);
                script.Append(@"             data.push({" + Environment.NewLine);
                script.Append(@"                 ""Url"":$(element).find(""a[name='Uploader_Url_" + c.ID + @"']"").attr(""href"")," + Environment.NewLine);
                script.AppendFormat(@"           ""Title"":$(element).find(""input[name='Uploader_Title_{0}']"").val()" + Environment.NewLine, c.ID);
                script.Append(@"             });" + Environment.NewLine);
                script.Append(@"     });" + Environment.NewLine);
                script.Append(@"     " + c.GetJqueryElement() + @".val(JSON.stringify(data));" + Environment.NewLine);
                script.Append(@"     if(data.length>0){$(""#Uploadershowbox" + c.ID + @""").show(100);}else{$(""#Uploadershowbox" + c.ID + @""").hide();}" + Environment.NewLine);
                script.Append(@"}" + Environment.NewLine);
                script.Append(@"function UploaderMediaTextList_" + c.ID + @"_bind_" + guid + @"(that,box){" + Environment.NewLine);
                script.Append(@"     $(box).on(""change"",that,function(){" + Environment.NewLine);
                script.Append(@"        UploaderMediaTextList_" + c.ID + @"_get_" + guid + "();" + Environment.NewLine);
                script.Append(@"     });" + Environment.NewLine);         //统一更改
                // The immediate call rewrites the bound value from the rendered rows on page load,
                // the same way as in the image list.
                script.Append(@"     UploaderMediaTextList_" + c.ID + @"_get_" + guid + "();" + Environment.NewLine);
                script.Append(@"}" + Environment.NewLine);
                // Only inputs are watched, because file rows have no textarea.
                script.AppendFormat(@"    UploaderMediaTextList_{0}_bind_" + guid + "(\"li input\",\"#Uploadershowbox{0}\");" + Environment.NewLine, c.ID);
                // Deletion is blocked while the element with id {ID} is disabled.
                script.AppendFormat(@"    UploaderDelPDFTextList_{0}_list_" + guid + "(\"a[name='Uploaderdel{0}']\",\"#{0}\",\"#Uploadershowbox{0}\");" + Environment.NewLine, c.ID);
                // The box starts hidden when no stored files were rendered.
                if (v == null || v.Count == 0)
                {
                    script.AppendFormat(@"         $(""#Uploadershowbox{0}"").hide();" + Environment.NewLine, c.ID);
                }
                if (remoteimg)
                {
                    script.AppendFormat(@"    Uploaderremoteimglist(""#Uploaderremote{0}"",""#Uploadershowbox{0} li"",""{1}"",""{2}"",""{3}"",""{4}""", c.ID, "a[name='Uploader_Url_" + c.ID + "']", "href", CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploaderRemote"), (int)c.UploadType);
                    script.AppendFormat(",function(data,li,index,count){{" + Environment.NewLine);
                    script.Append(@"       $(li).find(""a[name='Uploader_Url_" + c.ID + @"']"").hide().attr(""src"",data.filename).show(100);" + Environment.NewLine);
                    script.Append(@"       $(li).find(""a[name='Uploader_Url_" + c.ID + @"']"").hide().html(data.filename).show(100);" + Environment.NewLine);
                    script.AppendFormat(@"         $(""input[name='Uploader_Title_{0}']"").change();" + Environment.NewLine, c.ID);
                    script.Append(@"       loadTips(""第""+index+""个文件转存成功，总共""+count+""个文件！"",null,false,null,true);" + Environment.NewLine);
                    script.Append(@"    }," + c.GetJqueryElement() + Environment.NewLine);
                    script.Append(");" + Environment.NewLine);     //UploadCallback
                }

                StringBuilder sb = new StringBuilder();
                // false and two nulls leave out per-item replacement, matching rows that have no
                // change icon.
                sb.Append(Get_Uploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, false, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, remoteimg, builder.ToString(), true, c.UploadType, callback.ToString(), script.ToString(), false, null, null));

                return sb.ToString();
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// 需要引用的其他脚本列表
        /// </summary>
        /// <returns></returns>
        private static MyDictionary<string, Enum.ScriptType> Get_UploaderMediaTextList_RequiredScriptList()
        {
            // No cropper assets are needed, because media rows offer no crop button.
            return Get_Uploader_RequiredScriptList();
        }
    }
    public static partial class LayUIContextExtensions
    {
        /// <summary>
        /// [层-富文本Html格式化]组件上下文输入解析到Html
        /// </summary>
        /// <param name="c">格式化</param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToLayHtml(this UIContextBase.UploaderEotFile c)
        {
            // Forwards to ToHtml for the EotFile context.
            return ToHtml(c);
        }
        /// <summary>
        /// [层-富文本Html格式化]组件上下文输入解析到Html
        /// </summary>
        /// <param name="c">格式化</param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderEotFile c)
        {
            // Same pairing as the other widgets: the asset list as the key and the generated
            // markup as the value.
            return new KeyValuePair<MyDictionary<string, Enum.ScriptType>, string>(Get_UploaderEotFile_RequiredScriptList(), Get_UploaderEotFile_ToHtml(c));
        }
    }
}
