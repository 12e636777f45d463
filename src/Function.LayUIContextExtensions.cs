/*
 * Renders layui upload widgets in which each uploaded image carries its own text fields, and
 * builds the list of CSS and script files those widgets need. For each control, the stored value
 * is parsed into items. Each item becomes an <li> holding the image, a title input, a second
 * field, a delete button and move/change/crop icons. The same item markup is also emitted as a
 * client-side template, used when a new upload succeeds. Generated JavaScript keeps the control's
 * own field in sync: each add, delete, drag reorder, edit or crop calls a per-control get
 * function, which walks the <li> elements and writes them back as a JSON array. The public
 * ToLayHtml/ToHtml methods return the resource list as the key and the markup as the value, and
 * the pieces are assembled through Get_Uploader_UploadHtml.
 */
using Lanravia.Enum;
using System.Collections.Generic;
using System.Web.Mvc;
using System.Text;
using HtmlAgilityPack;
using System;
using System.Linq;
namespace Lanravia
{
	/// <summary>
	/// layui的扩展
	/// </summary>
	public static partial class LayUIContextExtensions
	
		{
	/// <summary>
	/// Builds the markup and script for an UploaderImageText2 control, whose items hold Image,
	/// Title and Description, and returns "" when c is null. The work has three parts:
	/// server-rendered &lt;li&gt; items from the stored value, a client template for newly uploaded
	/// items, and page script that serializes the list back into the control's field. All three
	/// must use the same name attributes, because the script finds fields only by those names.
	/// </summary>
	private static string Get_UploaderImageText2_ToHtml(UIContextBase.UploaderImageText2 c)
		{
            if (c != null)
            {
                //取选定值
                IList<ImageText2ListModel> vValues = UIContextBase.UploaderImageText2.GetListValue((c.Value ?? "").Trim());
                StringBuilder sb_show = new StringBuilder();
                if (vValues != null && vValues.Count > 0)
                {
                    // Each stored item becomes one <li>. Name attributes carry c.ID; for example,
                    // ID "pics" gives UploaderImagepics and Uploadertitlepics. The generated get
                    // function looks fields up by exactly these names, so renaming one here means
                    // renaming it in the script as well.
                    foreach (ImageText2ListModel u in vValues)
                    {
                        sb_show.Append("        <li class=\"layui-upload-item\">" + System.Environment.NewLine);
                        sb_show.Append("            <div class=\"layui-upload-imagebox\">" + System.Environment.NewLine);
                        // Image URL, title and description are stored text written into attributes
                        // or element content, so each is HTML-encoded before it is inserted.
                        sb_show.AppendFormat("                <img name=\"UploaderImage{0}\" src=\"{1}\" class=\"layui-upload-image\" border=\"0\"", c.ID, System.Web.HttpUtility.HtmlEncode(u.Image));
                        // A broken image is hidden, and its handler is cleared so that the error
                        // handler cannot fire again on the same element.
                        sb_show.AppendFormat(" onerror=\"javascript:this.style.display='none';this.onerror=null;\"");
                        sb_show.AppendFormat(" onload=\"javascript:DrawImage(this,200,200);\" />" + System.Environment.NewLine);
                        sb_show.Append("            </div>" + System.Environment.NewLine);
                        sb_show.Append("            <div class=\"layui-upload-textbox\">" + System.Environment.NewLine);
                        sb_show.AppendFormat("<input type=\"text\" name=\"Uploadertitle{0}\" placeholder=\"标题\" class=\"layui-input layui-upload-text\" value=\"{1}\" autocomplete=\"off\"", c.ID, System.Web.HttpUtility.HtmlEncode(u.Title));
                        // Readonly and Disable are checked independently, so both attributes can
                        // appear together. The same pair of checks is repeated for the description
                        // and in the upload template, so stored items and new items behave alike.
                        if (c.Readonly)
                        {
                            sb_show.Append(" readonly=\"readonly\"");
                        }
                        if (c.Disable)
                        {
                            sb_show.Append(" disabled=\"disabled\"");
                        }
                        sb_show.Append(" />" + System.Environment.NewLine);
                        sb_show.Append("            </div>" + System.Environment.NewLine);
                        sb_show.Append("            <div class=\"layui-upload-textbox\">" + System.Environment.NewLine);
                        sb_show.AppendFormat("<textarea name=\"Uploaderdescription{0}\" placeholder=\"描述\" class=\"layui-textarea\" autocomplete=\"off\"", c.ID);
                        if (c.Readonly)
                        {
                            sb_show.Append(" readonly=\"readonly\"");
                        }
                        if (c.Disable)
                        {
                            sb_show.Append(" disabled=\"disabled\"");
                        }
                        sb_show.Append(">");
                        // The description goes between the textarea tags rather than into a value
                        // attribute. It is encoded so that markup in the stored text is shown
                        // literally.
                        sb_show.Append(System.Web.HttpUtility.HtmlEncode(u.Description));
                        sb_show.Append("</textarea>" + System.Environment.NewLine);
                        sb_show.Append("            </div>" + System.Environment.NewLine);
                        sb_show.Append("            <div class=\"layui-upload-linkbox\">" + System.Environment.NewLine);
                        // The delete anchor is named Uploaderdel{ID}; the delegated click handler
                        // generated below selects it by that name.
                        sb_show.AppendFormat("                <a href=\"javascript:void(0);\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" + System.Environment.NewLine, c.ID);
                        sb_show.Append("            </div>" + System.Environment.NewLine);
                        // The move icon is the drag handle given to Sortable. The picture icon is
                        // matched by the ".img_change" selector passed to the uploader. The edit
                        // icon appears only when IsCrop is set, and the crop click handler matches
                        // it by name.
                        sb_show.Append("<div class=\"img_move layui-icon\">" + IconHelper.snowflake.ToString() + "</div>");
                        sb_show.Append("<div class=\"img_change layui-icon\">" + IconHelper.picture.ToString() + "</div>");
                        if (c.IsCrop)
                        {
                            sb_show.AppendFormat("<div class=\"img_edit layui-icon\" name=\"UploaderImage_Cropbtn{0}\">" + IconHelper.edit.ToString() + "</div>", c.ID);
                        }
                        sb_show.Append("         </li>" + System.Environment.NewLine);
                    }
                }
                // This suffix is appended to every generated function name, so the functions of
                // one render call each other by a shared name. Another render of the same ID gets
                // different names whenever its suffix differs.
                string vRndid = NumberHelper.RndDateTimeNum();
                // Fixed to false and passed through unchanged to Get_Uploader_UploadHtml.
                bool vRemote = false;
                StringBuilder vsb_uploaded_success = new StringBuilder();
                // This script runs after a successful upload and expects a variable data with a
                // filename property to be in scope. The <li> is written as a single-quoted
                // JavaScript string literal, so no line breaks are appended inside it, and
                // '+data.filename+' splices the uploaded file name into src.
                vsb_uploaded_success.AppendFormat("         $(\"#Uploadershowbox{0}\").append($('", c.ID);
                vsb_uploaded_success.Append("<li class=\"layui-upload-item\">");
                vsb_uploaded_success.Append("            <div class=\"layui-upload-imagebox\">");
                vsb_uploaded_success.AppendFormat("                <img name=\"UploaderImage{0}\" src=\"'+data.filename+'\" class=\"layui-upload-image\" border=\"0\"", c.ID);
                // The single quotes in the onerror code are written out as \' so they do not close
                // the surrounding JavaScript string. The server-rendered copy uses plain quotes
                // because it is not inside a string.
                vsb_uploaded_success.AppendFormat(" onerror=\"javascript:this.style.display=\\'none\\';this.onerror=null;\"");
                vsb_uploaded_success.AppendFormat(" onload=\"javascript:DrawImage(this,200,200);\" />");
                vsb_uploaded_success.Append("            </div>");
                vsb_uploaded_success.Append("            <div class=\"layui-upload-textbox\">");
                // A new item starts with an empty title and an empty description, so its first
                // serialization stores empty strings for both.
                vsb_uploaded_success.AppendFormat("<input type=\"text\" name=\"Uploadertitle{0}\" placeholder=\"标题\" class=\"layui-input layui-upload-text\" value=\"\" autocomplete=\"off\"", c.ID);
                //只读
                if (c.Readonly)
                {
                    vsb_uploaded_success.Append(" readonly=\"readonly\"");
                }
                //禁用
                if (c.Disable)
                {
                    vsb_uploaded_success.Append(" disabled=\"disabled\"");
                }
                vsb_uploaded_success.Append(" />");
                vsb_uploaded_success.Append("            </div>");
                vsb_uploaded_success.Append("            <div class=\"layui-upload-textbox\">");
                vsb_uploaded_success.AppendFormat("<textarea name=\"Uploaderdescription{0}\" placeholder=\"描述\" class=\"layui-textarea\" autocomplete=\"off\"", c.ID);
                //只读
                if (c.Readonly)
                {
                    vsb_uploaded_success.Append(" readonly=\"readonly\"");
                }
                //禁用
                if (c.Disable)
                {
                    vsb_uploaded_success.Append(" disabled=\"disabled\"");
                }
                vsb_uploaded_success.Append("></textarea>");
                vsb_uploaded_success.Append("            </div>");
                vsb_uploaded_success.Append("            <div class=\"layui-upload-linkbox\">");
                vsb_uploaded_success.AppendFormat("                <a href=\"javascript:void(0);\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>", c.ID);
                vsb_uploaded_success.Append("            </div>");
                vsb_uploaded_success.Append("<div class=\"img_move layui-icon\">" + IconHelper.snowflake.ToString() + "</div>");
                vsb_uploaded_success.Append("<div class=\"img_change layui-icon\">" + IconHelper.picture.ToString() + "</div>");
                if (c.IsCrop)
                {
                    vsb_uploaded_success.AppendFormat("<div class=\"img_edit layui-icon\" name=\"UploaderImage_Cropbtn{0}\">" + IconHelper.edit.ToString() + "</div>", c.ID);
                }
                vsb_uploaded_success.Append("         </li>");
                vsb_uploaded_success.AppendFormat("'));" + System.Environment.NewLine);
                // The clear:both div is removed and then re-appended so it stays the last child
                // after the new <li>. This keeps the floated items contained in the box.
                vsb_uploaded_success.AppendFormat("         $(\"#Uploadershowbox{0}\").find(\"#Uploaderdivclear{0}\").remove();" + System.Environment.NewLine, c.ID);
                vsb_uploaded_success.AppendFormat("         $(\"#Uploadershowbox{0}\").append('<div id=\"Uploaderdivclear{0}\" style=\"clear:both;\"></div>');" + System.Environment.NewLine, c.ID);
                vsb_uploaded_success.Append("  $(\"#Uploadershowbox" + c.ID + "\").show(100);" + System.Environment.NewLine);
                // The get function is called at once so the field gains the new item. layui's
                // form.render then re-renders form elements, including the inputs just inserted.
                vsb_uploaded_success.Append("  UploaderImageText2_" + c.ID + "_get_" + vRndid + "();" + System.Environment.NewLine);
                vsb_uploaded_success.Append("layui.use('form', function(){layui.form.render();});");
                StringBuilder vsb_script = new StringBuilder();
                // Sortable lets the <li> items be dragged only by the .img_move icon. After each
                // drop, onEnd reruns the get function so the stored JSON follows the new order on
                // screen.
                vsb_script.AppendFormat("var sortable = Sortable.create($('#Uploadershowbox{0}')[0],", c.ID)
                   .AppendLine("{draggable:'li',animation:150,handle:'.img_move',onEnd:function(){")
                   .AppendLine("   UploaderImageText2_" + c.ID + "_get_" + vRndid + "();")
                   .AppendLine("}")
                  .Append("}")
                  .AppendLine(");");
                ///https://github.com/SortableJS/Sortable
                vsb_script.Append("function Uploaderdelimagetext_" + c.ID + "_list_" + vRndid + "(that,text,box){" + System.Environment.NewLine);
                // The delete helper takes the anchor selector, the control's own element "#ID" and
                // the show box. The click is delegated on the box, so items added later respond
                // too. Nothing is removed while "#ID" is disabled; after a removal the list is
                // re-serialized.
                vsb_script.Append("     $(box).on(\"click\",that,function(){" + System.Environment.NewLine);
                vsb_script.Append("         if(!$(text).prop(\"disabled\")){" + System.Environment.NewLine);
                vsb_script.Append("             $(this).parents(\"li\").eq(0).remove();" + System.Environment.NewLine);
                vsb_script.Append("             UploaderImageText2_" + c.ID + "_get_" + vRndid + "();" + System.Environment.NewLine);
                vsb_script.Append("         }" + System.Environment.NewLine);
                vsb_script.Append("     });" + System.Environment.NewLine);
                vsb_script.Append("}" + System.Environment.NewLine);
                // The get function rebuilds the control value from the list. It walks every li in
                // the show box in DOM order and builds one object per item; for example, two items
                // give
                // [{"Image":"a.jpg","Title":"t1","Description":"d1"},{"Image":"b.jpg","Title":"t2","Description":"d2"}].
                // The array is written with JSON.stringify into the element from
                // c.GetJqueryElement(). An empty list writes "[]" and hides the box.
                vsb_script.Append("function UploaderImageText2_" + c.ID + "_get_" + vRndid + "(){" + System.Environment.NewLine);
                vsb_script.Append("     var data=[];" + System.Environment.NewLine);
                vsb_script.Append("     $(\"#Uploadershowbox" + c.ID + "\").find(\"li\").each(function(index, element) {" + System.Environment.NewLine);
                vsb_script.Append("             data.push({" + System.Environment.NewLine);
                vsb_script.Append("                 \"Image\":$(element).find(\"img[name='UploaderImage" + c.ID + "']\").attr(\"src\")" + System.Environment.NewLine);
                vsb_script.AppendFormat("           ,\"Title\":$(element).find(\"input[name='Uploadertitle{0}']\").val()" + System.Environment.NewLine, c.ID);
                vsb_script.AppendFormat("           ,\"Description\":$(element).find(\"textarea[name='Uploaderdescription{0}']\").val()" + System.Environment.NewLine, c.ID);
                vsb_script.Append("             });" + System.Environment.NewLine);
                vsb_script.Append("     });" + System.Environment.NewLine);
                vsb_script.Append("     " + c.GetJqueryElement() + ".val(JSON.stringify(data));" + System.Environment.NewLine);
                vsb_script.Append("     if(data.length>0){$(\"#Uploadershowbox" + c.ID + "\").show(100);}else{$(\"#Uploadershowbox" + c.ID + "\").hide();}" + System.Environment.NewLine);
                vsb_script.Append("}" + System.Environment.NewLine);
                // The bind helper delegates change events on inputs and textareas inside each li,
                // so editing a title or description re-serializes. It also calls get once straight
                // away, which rewrites the field from the rendered items when the page loads.
                vsb_script.Append("function UploaderImageText2_" + c.ID + "_bind_" + vRndid + "(that,box){" + System.Environment.NewLine);
                vsb_script.Append("     $(box).on(\"change\",that,function(){" + System.Environment.NewLine);
                vsb_script.Append("        UploaderImageText2_" + c.ID + "_get_" + vRndid + "();" + System.Environment.NewLine);
                vsb_script.Append("     });" + System.Environment.NewLine);
                vsb_script.Append("     UploaderImageText2_" + c.ID + "_get_" + vRndid + "();" + System.Environment.NewLine);
                vsb_script.Append("}" + System.Environment.NewLine);
                // Both helpers are invoked as the script runs, with selectors built from c.ID; the
                // delete helper watches "#ID" for the disabled check.
                vsb_script.AppendFormat("    UploaderImageText2_{0}_bind_" + vRndid + "(\"li input,li textarea\",\"#Uploadershowbox{0}\");" + System.Environment.NewLine, c.ID);
                vsb_script.AppendFormat("    Uploaderdelimagetext_{0}_list_" + vRndid + "(\"a[name='Uploaderdel{0}']\",\"#{0}\",\"#Uploadershowbox{0}\");" + System.Environment.NewLine, c.ID);
                // With no stored items the box starts hidden. The get function or a successful
                // upload shows it again once an item exists.
                if (vValues == null || vValues.Count == 0)
                {
                    vsb_script.AppendFormat("         $(\"#Uploadershowbox{0}\").hide();" + System.Environment.NewLine, c.ID);
                }
                // The crop script is emitted only when IsCrop is set. The click is delegated on
                // the show box, so crop buttons of items added after load work too.
                if (c.IsCrop)
                {
                    vsb_script.AppendLine();
                    vsb_script.AppendFormat("$(\"#Uploadershowbox{0}\").on(\"click\",\"[name='UploaderImage_Cropbtn{0}']\",function()", c.ID);
                    vsb_script.AppendLine("{");
                    // Finds the image of the clicked item. Cropping starts only when that image
                    // has a non-empty src.
                    vsb_script.AppendFormat("var liimg= $(this).parents('li.layui-upload-item').eq(0).find(\"img[name='UploaderImage{0}']\");", c.ID);
                    vsb_script.AppendFormat("var src= liimg.attr('src');", c.ID);
                    vsb_script.AppendLine();
                    vsb_script.AppendLine("if(typeof(src)!='undefined'&&src!=null&&src!=''){");
                    vsb_script.AppendLine("layui.use([\"croppers\"], function () {");
                    vsb_script.AppendLine("var croppers = layui.croppers;");
                    vsb_script.AppendLine("croppers.render({");
                    // The crop dialog is fixed at 900 by 600 pixels. saveW and saveH are added
                    // only for a positive Width or Height, and mark only when Scale is set and
                    // both are positive. For example, Width 400, Height 300 and Scale true give
                    // saveW: 400, saveH: 300 and mark: 400/300, which JavaScript evaluates to
                    // about 1.333.
                    vsb_script.AppendLine("area: ['900px', '600px']");
                    if (c.Width > 0)
                    {
                        vsb_script.AppendLine(",saveW: " + c.Width.ToString());
                    }
                    if (c.Height > 0)
                    {
                        vsb_script.AppendLine(",saveH: " + c.Height.ToString());
                    }
                    if (c.Scale && c.Width > 0 && c.Height > 0)
                    {
                        vsb_script.AppendLine(",mark: " + c.Width.ToString() + "/" + c.Height.ToString());
                    }
                    // The doubled braces are AppendFormat escapes for a literal { and }.
                    // UploadType is written as its integer value. The text from
                    // UploadHelper.GetCookieValue() follows a comma inside that object literal, so
                    // it has to be valid member text at that spot.
                    vsb_script.AppendFormat(", data:{{\"uploadtype\":{0}{1}}}", (int)c.UploadType, ("," + UploadHelper.GetCookieValue()));
                    vsb_script.AppendLine(", imgUrl: src");
                    // The cropped image is posted to the address that CommonMvc.GetItemSysApiUrl
                    // returns for ApiManager/JqueryUploader.
                    vsb_script.AppendFormat(", url: \"{0}\"", CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploader"));
                    vsb_script.AppendLine();
                    vsb_script.AppendLine(", done: function (url) { ");
                    // When cropping finishes, the item's src is replaced with the returned url and
                    // change is fired on this control's title inputs. That runs the delegated
                    // change handler, which re-serializes the list.
                    vsb_script.AppendFormat("liimg.hide().attr(\"src\",url).show(100);", c.ID);
                    vsb_script.AppendFormat("    $(\"input[name='Uploadertitle{0}']\").change();", c.ID);
                    vsb_script.AppendLine("}");
                    vsb_script.AppendLine("});");
                    vsb_script.AppendLine("});");
                    vsb_script.AppendLine("}");
                    vsb_script.AppendLine("});");
                }
                // This script handles replacing the image of an existing item through its
                // ".img_change" icon. It expects that to be a jQuery object inside the item and
                // data to hold the upload result. It sets src in the enclosing li and fires change
                // on that li's inputs to rerun serialization.
                StringBuilder vsb_uploaded=new StringBuilder()
                    .AppendFormat("that.parents(\".layui-upload-item\").eq(0).find(\"img[name='UploaderImage{0}']\").attr(\"src\",data.filename);", c.ID)
                    .AppendLine("   that.parents(\".layui-upload-item\").eq(0).find(\"input\").change();");
                StringBuilder sb = new StringBuilder();
                // Passes the control's identity, raw value and flags, the prebuilt item markup,
                // the upload type and the three scripts, with ".img_change" as the selector for
                // per-item replacement. The boolean literals are positional options whose meaning
                // is set by Get_Uploader_UploadHtml, so the argument order must be kept.
                sb.Append(Get_Uploader_UploadHtml(c.ID
                    , c.Name, c.Title, c.Value
                    , false
                    , c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, vRemote
                    , sb_show.ToString()
                    , true
                    , c.UploadType, vsb_uploaded_success.ToString(), vsb_script.ToString(), true, ".img_change", vsb_uploaded.ToString()));
                return sb.ToString();
            }
            // A null control yields an empty string rather than an exception.
            return "";
		}
        /// <summary>
        /// Starts from the base uploader resource list and adds the cropper stylesheets and scripts
        /// under LayUIContext.PublicScriptPath. The list is built without looking at a control, so
        /// the cropper files are included even when IsCrop is off.
        /// </summary>
        private static MyDictionary<string, ScriptType> Get_UploaderImageText2_RequiredScriptList()
        {
            MyDictionary<string, ScriptType> d = Get_Uploader_RequiredScriptList();
            d.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/css/publish.css", ScriptType.css);
            d.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/cropper/cropper.css", ScriptType.css);
            d.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/cropper/cropper.js", ScriptType.javascript);
            d.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/croppers.js", ScriptType.javascript);
            return d;
        }
        /// <summary>
        /// 转换UIContextBase.UploaderImageTextLink类型到html代码。
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>,string> ToLayHtml(this UIContextBase.UploaderImageTextLink c)
        {
            // The extension form simply delegates to ToHtml, so both calls give the same pair.
            return ToHtml(c);
        }
        /// <summary>
        /// 转换UIContextBase.UploaderImageTextLink类型到html代码。
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.UploaderImageTextLink  c)
        {
            // The key is the resource list for the page and the value is the markup. The list is
            // built even when c is null; the markup is then "".
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_UploaderImageTextLink_RequiredScriptList(), Get_UploaderImageTextLink_ToHtml(c));
        }

		/// <summary>
		/// Uses the same three-part layout as the UploaderImageText2 renderer, but each item holds
		/// Image, Title and Url. The second field is a single-line link input named
		/// UploaderUrl{ID}, and the generated functions use the UploaderImageTextLink_ prefix with
		/// their own random suffix.
		/// </summary>
		private static string Get_UploaderImageTextLink_ToHtml(UIContextBase.UploaderImageTextLink c)
		{
            if (c != null)
            {
                //取选定值
                IList<UploaderImageLinkListModel> vValues = UIContextBase.UploaderImageTextLink.GetListValue((c.Value ?? "").Trim());
                StringBuilder sb_show = new StringBuilder();
                if (vValues != null && vValues.Count > 0)
                {
                    foreach (UploaderImageLinkListModel u in vValues)
                    {
                        sb_show.Append("        <li class=\"layui-upload-item\">" + System.Environment.NewLine);
                        sb_show.Append("            <div class=\"layui-upload-imagebox\">" + System.Environment.NewLine);
                        // The image URL is HTML-encoded because it lands inside the src attribute;
                        // the onerror handler hides a broken image exactly once.
                        sb_show.AppendFormat("                <img name=\"UploaderImage{0}\" src=\"{1}\" class=\"layui-upload-image\" border=\"0\"", c.ID, System.Web.HttpUtility.HtmlEncode(u.Image));
                        sb_show.AppendFormat(" onerror=\"javascript:this.style.display='none';this.onerror=null;\"");
                        sb_show.AppendFormat(" onload=\"javascript:DrawImage(this,200,200);\" />" + System.Environment.NewLine);
                        sb_show.Append("            </div>" + System.Environment.NewLine);
                        sb_show.Append("            <div class=\"layui-upload-textbox\">" + System.Environment.NewLine);
                        // The name attributes built with c.ID here must match the selectors in the
                        // get function below.
                        sb_show.AppendFormat("<input type=\"text\" name=\"Uploadertitle{0}\" placeholder=\"标题\" class=\"layui-input layui-upload-text\" value=\"{1}\" autocomplete=\"off\"", c.ID, System.Web.HttpUtility.HtmlEncode(u.Title));
                        if (c.Readonly)
                        {
                            sb_show.Append(" readonly=\"readonly\"");
                        }
                        if (c.Disable)
                        {
                            sb_show.Append(" disabled=\"disabled\"");
                        }
                        sb_show.Append(" />" + System.Environment.NewLine);
                        sb_show.Append("            </div>" + System.Environment.NewLine);
                        sb_show.Append("            <div class=\"layui-upload-textbox\">" + System.Environment.NewLine);
                        // The link field uses an input rather than a textarea, so the bind
                        // selector below covers only inputs.
                        sb_show.AppendFormat("<input type=\"text\" name=\"UploaderUrl{0}\" placeholder=\"链接\" class=\"layui-input layui-upload-text\" autocomplete=\"off\"", c.ID);
                        if (c.Readonly)
                        {
                            sb_show.Append(" readonly=\"readonly\"");
                        }
                        if (c.Disable)
                        {
                            sb_show.Append(" disabled=\"disabled\"");
                        }
                        // The encoded Url is written as the value attribute after the
                        // readonly/disabled attributes; attribute order does not change the
                        // result.
                        sb_show.AppendFormat(" value=\"{0}\"", System.Web.HttpUtility.HtmlEncode(u.Url));
                        sb_show.Append(" />" + System.Environment.NewLine);
                        sb_show.Append("            </div>" + System.Environment.NewLine);
                        sb_show.Append("            <div class=\"layui-upload-linkbox\">" + System.Environment.NewLine);
                        sb_show.AppendFormat("                <a href=\"javascript:void(0);\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" + System.Environment.NewLine, c.ID);
                        sb_show.Append("            </div>" + System.Environment.NewLine);
                        sb_show.Append("<div class=\"img_move layui-icon\">" + IconHelper.snowflake.ToString() + "</div>");
                        sb_show.Append("<div class=\"img_change layui-icon\">" + IconHelper.picture.ToString() + "</div>");
                        if (c.IsCrop)
                        {
                            // The crop button is named UploaderImage_Cropbtn{ID} and appears only
                            // with IsCrop; the delegated crop handler selects it by that name.
                            sb_show.AppendFormat("<div class=\"img_edit layui-icon\" name=\"UploaderImage_Cropbtn{0}\">" + IconHelper.edit.ToString() + "</div>", c.ID);
                        }
                        sb_show.Append("         </li>" + System.Environment.NewLine);
                    }
                }
                string vRndid = NumberHelper.RndDateTimeNum();
                bool vRemote = false;
                StringBuilder vsb_uploaded_success = new StringBuilder();
                // The client template for a new item, again a single-quoted JavaScript string with
                // no inner line breaks. The uploaded file name is spliced in from data.filename,
                // and the title and link start empty.
                vsb_uploaded_success.AppendFormat("         $(\"#Uploadershowbox{0}\").append($('", c.ID);
                vsb_uploaded_success.Append("<li class=\"layui-upload-item\">");
                vsb_uploaded_success.Append("            <div class=\"layui-upload-imagebox\">");
                vsb_uploaded_success.AppendFormat("                <img name=\"UploaderImage{0}\" src=\"'+data.filename+'\" class=\"layui-upload-image\" border=\"0\"", c.ID);
                // The quotes are escaped as \' in the output so the onerror code does not end the
                // enclosing string literal.
                vsb_uploaded_success.AppendFormat(" onerror=\"javascript:this.style.display=\\'none\\';this.onerror=null;\"");
                vsb_uploaded_success.AppendFormat(" onload=\"javascript:DrawImage(this,200,200);\" />");
                vsb_uploaded_success.Append("            </div>");
                vsb_uploaded_success.Append("            <div class=\"layui-upload-textbox\">");
                vsb_uploaded_success.AppendFormat("<input type=\"text\" name=\"Uploadertitle{0}\" placeholder=\"标题\" class=\"layui-input layui-upload-text\" value=\"\" autocomplete=\"off\"", c.ID);
                //只读
                if (c.Readonly)
                {
                    vsb_uploaded_success.Append(" readonly=\"readonly\"");
                }
                //禁用
                if (c.Disable)
                {
                    vsb_uploaded_success.Append(" disabled=\"disabled\"");
                }
                vsb_uploaded_success.Append(" />");
                vsb_uploaded_success.Append("            </div>");
                vsb_uploaded_success.Append("            <div class=\"layui-upload-textbox\">");
                // Readonly and Disable are applied to the link input of new items in the same way
                // as to stored items.
                vsb_uploaded_success.AppendFormat("<input type=\"text\" name=\"UploaderUrl{0}\" placeholder=\"链接\" class=\"layui-input layui-upload-text\" autocomplete=\"off\"", c.ID);
                //只读
                if (c.Readonly)
                {
                    vsb_uploaded_success.Append(" readonly=\"readonly\"");
                }
                //禁用
                if (c.Disable)
                {
                    vsb_uploaded_success.Append(" disabled=\"disabled\"");
                }
                vsb_uploaded_success.Append(" />");
                vsb_uploaded_success.Append("            </div>");
                vsb_uploaded_success.Append("            <div class=\"layui-upload-linkbox\">");
                vsb_uploaded_success.AppendFormat("                <a href=\"javascript:void(0);\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>", c.ID);
                vsb_uploaded_success.Append("            </div>");
                vsb_uploaded_success.Append("<div class=\"img_move layui-icon\">" + IconHelper.snowflake.ToString() + "</div>");
                vsb_uploaded_success.Append("<div class=\"img_change layui-icon\">" + IconHelper.picture.ToString() + "</div>");
                if (c.IsCrop)
                {
                    vsb_uploaded_success.AppendFormat("<div class=\"img_edit layui-icon\" name=\"UploaderImage_Cropbtn{0}\">" + IconHelper.edit.ToString() + "</div>", c.ID);
                }
                vsb_uploaded_success.Append("         </li>");
                vsb_uploaded_success.AppendFormat("'));" + System.Environment.NewLine);
                // Re-appending the clear div keeps it after the newly added item so the floated
                // list stays enclosed.
                vsb_uploaded_success.AppendFormat("         $(\"#Uploadershowbox{0}\").find(\"#Uploaderdivclear{0}\").remove();" + System.Environment.NewLine, c.ID);
                vsb_uploaded_success.AppendFormat("         $(\"#Uploadershowbox{0}\").append('<div id=\"Uploaderdivclear{0}\" style=\"clear:both;\"></div>');" + System.Environment.NewLine, c.ID);
                vsb_uploaded_success.Append("  $(\"#Uploadershowbox" + c.ID + "\").show(100);" + System.Environment.NewLine);
                // Serializes right after the append so the field includes the new item, then
                // re-renders layui form elements.
                vsb_uploaded_success.Append("  UploaderImageTextLink_" + c.ID + "_get_" + vRndid + "();" + System.Environment.NewLine);
                vsb_uploaded_success.Append("layui.use('form', function(){layui.form.render();});");
                StringBuilder vsb_script = new StringBuilder();
                // Dragging by the .img_move handle reorders items, and onEnd re-serializes so the
                // JSON order matches the screen.
                vsb_script.AppendFormat("var sortable = Sortable.create($('#Uploadershowbox{0}')[0],", c.ID)
                   .AppendLine("{draggable:'li',animation:150,handle:'.img_move',onEnd:function(){")
                   .AppendLine("   UploaderImageTextLink_" + c.ID + "_get_" + vRndid + "();")
                   .AppendLine("}")
                  .Append("}")
                  .AppendLine(");");
                ///https://github.com/SortableJS/Sortable
                vsb_script.Append("function Uploaderdelimagetext_" + c.ID + "_list_" + vRndid + "(that,text,box){" + System.Environment.NewLine);
                // Delegated click on the delete anchors; removal happens only while the element
                // "#ID" is not disabled, followed by re-serialization.
                vsb_script.Append("     $(box).on(\"click\",that,function(){" + System.Environment.NewLine);
                vsb_script.Append("         if(!$(text).prop(\"disabled\")){" + System.Environment.NewLine);
                vsb_script.Append("             $(this).parents(\"li\").eq(0).remove();" + System.Environment.NewLine);
                vsb_script.Append("             UploaderImageTextLink_" + c.ID + "_get_" + vRndid + "();" + System.Environment.NewLine);
                vsb_script.Append("         }" + System.Environment.NewLine);
                vsb_script.Append("     });" + System.Environment.NewLine);
                vsb_script.Append("}" + System.Environment.NewLine);
                // Each object has Image, Title and Url, read by name from its li; for example, one
                // item gives [{"Image":"a.jpg","Title":"t","Url":"/page"}]. The result is written
                // into the control element, and the box is hidden when the array is empty.
                vsb_script.Append("function UploaderImageTextLink_" + c.ID + "_get_" + vRndid + "(){" + System.Environment.NewLine);
                vsb_script.Append("     var data=[];" + System.Environment.NewLine);
                vsb_script.Append("     $(\"#Uploadershowbox" + c.ID + "\").find(\"li\").each(function(index, element) {" + System.Environment.NewLine);
                vsb_script.Append("             data.push({" + System.Environment.NewLine);
                vsb_script.Append("                 \"Image\":$(element).find(\"img[name='UploaderImage" + c.ID + "']\").attr(\"src\")" + System.Environment.NewLine);
                vsb_script.AppendFormat("           ,\"Title\":$(element).find(\"input[name='Uploadertitle{0}']\").val()" + System.Environment.NewLine, c.ID);
                vsb_script.AppendFormat("           ,\"Url\":$(element).find(\"input[name='UploaderUrl{0}']\").val()" + System.Environment.NewLine, c.ID);
                vsb_script.Append("             });" + System.Environment.NewLine);
                vsb_script.Append("     });" + System.Environment.NewLine);
                vsb_script.Append("     " + c.GetJqueryElement() + ".val(JSON.stringify(data));" + System.Environment.NewLine);
                vsb_script.Append("     if(data.length>0){$(\"#Uploadershowbox" + c.ID + "\").show(100);}else{$(\"#Uploadershowbox" + c.ID + "\").hide();}" + System.Environment.NewLine);
                vsb_script.Append("}" + System.Environment.NewLine);
                // Delegates change events so edits re-serialize, and calls get once immediately to
                // normalize the field at page load.
                vsb_script.Append("function UploaderImageTextLink_" + c.ID + "_bind_" + vRndid + "(that,box){" + System.Environment.NewLine);
                vsb_script.Append("     $(box).on(\"change\",that,function(){" + System.Environment.NewLine);
                vsb_script.Append("        UploaderImageTextLink_" + c.ID + "_get_" + vRndid + "();" + System.Environment.NewLine);
                vsb_script.Append("     });" + System.Environment.NewLine);
                vsb_script.Append("     UploaderImageTextLink_" + c.ID + "_get_" + vRndid + "();" + System.Environment.NewLine);
                vsb_script.Append("}" + System.Environment.NewLine);
                // Only "li input" is bound for change, since both fields of this variant are
                // inputs.
                vsb_script.AppendFormat("    UploaderImageTextLink_{0}_bind_" + vRndid + "(\"li input\",\"#Uploadershowbox{0}\");" + System.Environment.NewLine, c.ID);
                vsb_script.AppendFormat("    Uploaderdelimagetext_{0}_list_" + vRndid + "(\"a[name='Uploaderdel{0}']\",\"#{0}\",\"#Uploadershowbox{0}\");" + System.Environment.NewLine, c.ID);
                // With no parsed items the show box starts hidden until something is uploaded.
                if (vValues == null || vValues.Count == 0)
                {
                    vsb_script.AppendFormat("         $(\"#Uploadershowbox{0}\").hide();" + System.Environment.NewLine, c.ID);
                }
                // The crop handler is emitted only with IsCrop. It reads the clicked item's image
                // src and opens the cropper only for a non-empty src.
                if (c.IsCrop)
                {
                    vsb_script.AppendLine();
                    vsb_script.AppendFormat("$(\"#Uploadershowbox{0}\").on(\"click\",\"[name='UploaderImage_Cropbtn{0}']\",function()", c.ID);
                    vsb_script.AppendLine("{");
                    vsb_script.AppendFormat("var liimg= $(this).parents('li.layui-upload-item').eq(0).find(\"img[name='UploaderImage{0}']\");", c.ID);
                    vsb_script.AppendFormat("var src= liimg.attr('src');", c.ID);
                    vsb_script.AppendLine();
                    vsb_script.AppendLine("if(typeof(src)!='undefined'&&src!=null&&src!=''){");
                    vsb_script.AppendLine("layui.use([\"croppers\"], function () {");
                    vsb_script.AppendLine("var croppers = layui.croppers;");
                    vsb_script.AppendLine("croppers.render({");
                    vsb_script.AppendLine("area: ['900px', '600px']");
                    // Save dimensions are added only when positive, and mark only when Scale is
                    // set and both are positive; for example, 800 and 600 give mark: 800/600.
                    if (c.Width > 0)
                    {
                        vsb_script.AppendLine(",saveW: " + c.Width.ToString());
                    }
                    if (c.Height > 0)
                    {
                        vsb_script.AppendLine(",saveH: " + c.Height.ToString());
                    }
                    if (c.Scale && c.Width > 0 && c.Height > 0)
                    {
                        vsb_script.AppendLine(",mark: " + c.Width.ToString() + "/" + c.Height.ToString());
                    }
                    // The doubled braces produce literal braces. The integer UploadType and the
                    // cookie text are sent as extra upload data, with the cookie text inserted
                    // after a comma.
                    vsb_script.AppendFormat(", data:{{\"uploadtype\":{0}{1}}}", (int)c.UploadType, ("," + UploadHelper.GetCookieValue()));
                    vsb_script.AppendLine(", imgUrl: src");
                    vsb_script.AppendFormat(", url: \"{0}\"", CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploader"));
                    vsb_script.AppendLine();
                    vsb_script.AppendLine(", done: function (url) { ");
                    // On completion the new url replaces the image src, and firing change on the
                    // title inputs re-runs serialization.
                    vsb_script.AppendFormat("liimg.hide().attr(\"src\",url).show(100);", c.ID);
                    vsb_script.AppendFormat("    $(\"input[name='Uploadertitle{0}']\").change();", c.ID);
                    vsb_script.AppendLine("}");
                    vsb_script.AppendLine("});");
                    vsb_script.AppendLine("});");
                    vsb_script.AppendLine("}");
                    vsb_script.AppendLine("});");
                }
                // Used when an item's image is replaced through ".img_change": it sets the new src
                // in that item and fires change on its inputs so the JSON is refreshed.
                StringBuilder vsb_uploaded=new StringBuilder()
                    .AppendFormat("that.parents(\".layui-upload-item\").eq(0).find(\"img[name='UploaderImage{0}']\").attr(\"src\",data.filename);", c.ID)
                    .AppendLine("   that.parents(\".layui-upload-item\").eq(0).find(\"input\").change();");
                StringBuilder sb = new StringBuilder();
                // Same argument order and flags as the UploaderImageText2 renderer, with this
                // variant's markup and scripts.
                sb.Append(Get_Uploader_UploadHtml(c.ID
                    , c.Name, c.Title, c.Value
                    , false
                    , c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, vRemote
                    , sb_show.ToString()
                    , true
                    , c.UploadType, vsb_uploaded_success.ToString(), vsb_script.ToString(), true, ".img_change", vsb_uploaded.ToString()));
                return sb.ToString();
            }
            // A null control gives an empty string.
            return "";
		}
        /// <summary>
        /// Adds the same cropper files to the base uploader list, whether or not cropping is
        /// enabled.
        /// </summary>
        private static MyDictionary<string, ScriptType> Get_UploaderImageTextLink_RequiredScriptList()
        {
            MyDictionary<string, ScriptType> d = Get_Uploader_RequiredScriptList();
            d.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/css/publish.css", ScriptType.css);
            d.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/cropper/cropper.css", ScriptType.css);
            d.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/cropper/cropper.js", ScriptType.javascript);
            d.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/croppers.js", ScriptType.javascript);
            return d;
        }
        /// <summary>
        /// 转换UIContextBase.UploaderJar类型到html代码。
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.UploaderJar c)
        {
            // The extension form delegates to ToHtml and returns the same resource/markup pair.
            return ToHtml(c);
        }
        /// <summary>
        /// 转换UIContextBase.UploaderJar类型到html代码。
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.UploaderJar  c)
        {
            // Pairs the resource list from Get_UploaderJar_RequiredScriptList with the markup from
            // Get_UploaderJar_ToHtml, in the same key/value layout as the other ToHtml overloads.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_UploaderJar_RequiredScriptList(), Get_UploaderJar_ToHtml(c));
        }
		}
}
