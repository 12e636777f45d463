/*
 * Renders layui form controls as HTML plus the client script that drives them. There are two
 * controls: a sortable list of images, each paired with a fixed set of text fields, and a
 * Vue-based SKU table. The image list writes its saved rows on the server, then emits script that
 * appends a row after each upload and supports dragging, deleting, replacing and cropping; after
 * every change one shared get function rebuilds a JSON array into the control's hidden field. The
 * SKU table builds a Vue component whose spec checkboxes drive a computed cartesian product of
 * rows, and whose checked rows are serialized into a hidden input carrying the control ID. Each
 * public entry returns the control's required script and style list paired with its markup.
 */
using Lanravia.Enum;
using Lanravia.ViewUI;
using Quartz.Xml;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using static Lanravia.UIContextBase;

namespace Lanravia
{
    public static partial class LayUIContextExtensions
    {
        #region 自定义成组（多图多行输入框）

        /// <summary>
        /// Builds the full uploader markup for a SingleImageAndTexts control from four parts: hStr
        /// holds the server-rendered rows, eStr the script run after a successful upload, dStr the
        /// setup script, and imgstr the script for replacing an image. All four go to
        /// Get_Uploader_UploadHtml together with the control's basic attributes. Every generated
        /// function name embeds the control ID and the eval suffix, so several such controls on one
        /// page do not overwrite each other's functions. A null control yields an empty string.
        /// </summary>
        private static String Get_SingleImageAndTexts_ToHtml(SingleImageAndTexts c)
        {
            if (c != null)
            {
                // A null Value becomes an empty string before trimming, so GetListValue never
                // receives null from here.
                string json = (c.Value ?? "").Trim();
                // Each model carries an Image URL and a Texts list. Rows are rendered in list
                // order, which is also the order the get function later reads them back from the
                // DOM.
                IList<SingleImageAndTextsListModel> list = SingleImageAndTexts.GetListValue(json);
                System.Text.StringBuilder hStr = new System.Text.StringBuilder();
                // A null or empty list renders no rows; the setup script then hides the show box.
                if (list != null && list.Count > 0)
                {
                    // Each saved item becomes one li whose structure must match the template built
                    // in eStr. The get, delete, sort and crop scripts locate images, text fields
                    // and buttons by these same names and classes.
                    foreach (SingleImageAndTextsListModel v in list)
                    {
                        // The image src is attribute-encoded because it comes from stored data.
                        // The move icon is the Sortable drag handle, and the change icon matches
                        // the .img_change selector handed to the uploader for replacing this
                        // image. The crop button is rendered only when IsCrop is set.
                        hStr
                            .Append("<li class=\"layui-upload-item layui-row layui-col-space5\" style=\"width:calc(100% - 12px);border: 1px solid #d1d1d1;\">")
                            //图片相关
                            .Append("<div class=\"layui-col-xs12 layui-col-sm4 layui-col-md3 layui-col-lg2\">")
                                .Append("<div class=\"layui-upload-imagebox layui-col-xs12 layui-col-sm12 layui-col-md12 layui-col-lg12\" style=\"margin-bottom:5px;\">")
                                    .AppendFormat("<img name=\"UploaderImage{0}\" src=\"{1}\" class=\"layui-upload-image\" border=\"0\"", c.ID, System.Web.HttpUtility.HtmlAttributeEncode(v.Image))
                                    .Append(" onerror=\"javascript:this.style.display='none';this.onerror=null;\"")
                                    .Append(" onload=\"javascript:DrawImage(this,200,200);\" />")
                                    .Append("<div class=\"img_move layui-icon\">" + IconHelper.snowflake.ToString() + "</div>")
                                    .Append("<div class=\"img_change layui-icon\">" + IconHelper.picture.ToString() + "</div>")
                                    .Append(c.IsCrop ? ("<div class=\"img_edit layui-icon\" name=\"UploaderImage0_Cropbtn" + c.ID + "\">" + IconHelper.edit.ToString() + "</div>") : "")
                                .Append("</div>")
                            .Append("</div>")
                            //文本相关
                            .Append("<div class=\"layui-col-xs12 layui-col-sm8 layui-col-md9 layui-col-lg10\">");
                        // One field is rendered per configured text definition, not per saved
                        // text, so every row has the same set of fields even when a saved item
                        // holds fewer or more texts.
                        if (c.Texts != null)
                        {
                            for (int i = 0; i < c.Texts.Count; i++)
                            {
                                string texti = "";
                                // When the saved item has fewer texts than configured fields, or a
                                // null Texts list (the null-conditional makes the comparison
                                // false), the field starts empty. Saved texts beyond the
                                // configured count get no field, so the next serialization leaves
                                // them out.
                                if (v.Texts?.Count > i)
                                {
                                    // Encoded because the text is inserted both as textarea
                                    // content and as an input value attribute.
                                    texti = System.Web.HttpUtility.HtmlEncode(v.Texts[i]);
                                }
                                // Only a true IsTextArea selects a multi-line textarea; any other
                                // value renders a single-line input.
                                if (c.Texts[i].IsTextArea == true)
                                {
                                    // All fields of a row share the name UploaderText_{ID}. The
                                    // get script collects them in document order, so a text's
                                    // position in the serialized Texts array is its field index.
                                    hStr
                                    .Append("<div class=\"layui-upload-textbox\">")
                                    .AppendFormat("<textarea type=\"text\" name=\"UploaderText_{0}\" placeholder=\"{1}\" class=\"layui-textarea\" autocomplete=\"off\"", c.ID, c.Texts[i].Title)
                                    .Append(string.Format(" maxlength=\"{0}\"", c.Texts[i].MaxLength));
                                    // Readonly and Disable apply to every text field alike. The
                                    // delete handler separately checks whether the element with
                                    // the control's ID is disabled before it removes a row.
                                    if (c.Readonly)
                                    {
                                        hStr.Append(" readonly=\"readonly\"");
                                    }
                                    if (c.Disable)
                                    {
                                        hStr.Append(" disabled=\"disabled\"");
                                    }
                                    // The encoded text goes between the tags, because textarea
                                    // content, not a value attribute, is what the browser shows
                                    // and what .val() returns.
                                    hStr.Append(">" + texti + "</textarea>")
                                    .Append("</div>");
                                }
                                else
                                {
                                    // Format index 2 is the title and index 1 the encoded text, so
                                    // the arguments follow the template's numbering rather than
                                    // their visual order.
                                    hStr
                                    .Append("<div class=\"layui-upload-textbox\">")
                                    .AppendFormat("<input type=\"text\" name=\"UploaderText_{0}\" placeholder=\"{2}\" class=\"layui-input\" value=\"{1}\" autocomplete=\"off\"", c.ID, texti, c.Texts[i].Title)
                                    .Append(string.Format(" maxlength=\"{0}\"", c.Texts[i].MaxLength));
                                    if (c.Readonly)
                                    {
                                        hStr.Append(" readonly=\"readonly\"");
                                    }
                                    if (c.Disable)
                                    {
                                        hStr.Append(" disabled=\"disabled\"");
                                    }
                                    hStr.Append(" />")
                                    .Append("</div>");
                                }
                            }
                        }
                        // Closes the text column and adds the per-row delete link; its name,
                        // Uploaderdel{ID}, is what the delete handler binds to.
                        hStr
                            .Append("</div>")
                            .Append("<div class=\"layui-upload-linkbox layui-col-xs12 layui-col-sm12 layui-col-md12 layui-col-lg12\" style=\"display: flex; padding: 5px 10px; height: auto;\">")
                                .AppendFormat("<a href=\"javascript:void(0);\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>", c.ID)
                            .Append("</div>")
                            .Append("</li>");
                    }
                }
                //生成脚本       
                string eval = NumberHelper.RndDateTimeNum();
                // eStr becomes the body of the upload-success callback and builds a new row around
                // data.filename from the upload response. It is JavaScript holding a single-quoted
                // string of HTML, so every single quote inside that HTML must be escaped as \'.
                StringBuilder eStr = new StringBuilder();
                // The appended row mirrors the server-rendered row, so the delegated handlers and
                // the get function find its image, fields and delete link the same way.
                eStr.AppendFormat("         $(\"#Uploadershowbox{0}\").append($('", c.ID)
                            .Append("<li class=\"layui-upload-item layui-row layui-col-space5\" style=\"width:calc(100% - 12px);border: 1px solid #d1d1d1;\">")
                            //图片相关
                            .Append("<div class=\"layui-col-xs12 layui-col-sm4 layui-col-md3 layui-col-lg2\">")
                                .Append("<div class=\"layui-upload-imagebox layui-col-xs12 layui-col-sm12 layui-col-md12 layui-col-lg12\" style=\"margin-bottom:5px;\">")
                                    .AppendFormat("<img name=\"UploaderImage{0}\" src=\"'+data.filename+'\" class=\"layui-upload-image\" border=\"0\"", c.ID)
                                    .Append(" onerror=\"javascript:this.style.display=\\'none\\';this.onerror=null;\"")
                                    .Append(" onload=\"javascript:DrawImage(this,200,200);\" />")
                                    .Append("<div class=\"img_move layui-icon\">" + IconHelper.snowflake.ToString() + "</div>")
                                    .Append("<div class=\"img_change layui-icon\">" + IconHelper.picture.ToString() + "</div>")
                                    .Append(c.IsCrop ? ("<div class=\"img_edit layui-icon\" name=\"UploaderImage0_Cropbtn" + c.ID + "\">" + IconHelper.edit.ToString() + "</div>") : "")
                                .Append("</div>")
                            .Append("</div>")
                            //文本相关
                            .Append("<div class=\"layui-col-xs12 layui-col-sm8 layui-col-md9 layui-col-lg10\">");
                // A newly uploaded row always starts with empty text fields: texti stays empty
                // here, and only the field definitions are used.
                if (c.Texts != null)
                {
                    for (int i = 0; i < c.Texts.Count; i++)
                    {
                        string texti = "";
                        if (c.Texts[i].IsTextArea == true)
                        {
                            eStr
                            .Append("<div class=\"layui-upload-textbox\">")
                            .AppendFormat("<textarea type=\"text\" name=\"UploaderText_{0}\" placeholder=\"{2}\" class=\"layui-textarea\" value=\"{1}\" autocomplete=\"off\"", c.ID, texti, c.Texts[i].Title)
                            .Append(string.Format(" maxlength=\"{0}\"", c.Texts[i].MaxLength));
                            if (c.Readonly)
                            {
                                eStr.Append(" readonly=\"readonly\"");
                            }
                            if (c.Disable)
                            {
                                eStr.Append(" disabled=\"disabled\"");
                            }
                            eStr.Append("></textarea>")
                            .Append("</div>");
                        }
                        else
                        {
                            eStr.Append("<div class=\"layui-upload-textbox\">")
                            .AppendFormat("<input type=\"text\" name=\"UploaderText_{0}\" placeholder=\"{2}\" class=\"layui-input\" value=\"{1}\" autocomplete=\"off\"", new object[] { c.ID, texti, c.Texts[i].Title, i })
                            .Append(string.Format(" maxlength=\"{0}\"", c.Texts[i].MaxLength));
                            if (c.Readonly)
                            {
                                eStr.Append(" readonly=\"readonly\"");
                            }
                            if (c.Disable)
                            {
                                eStr.Append(" disabled=\"disabled\"");
                            }
                            eStr.Append(" />")
                            .Append("</div>");
                        }
                    }
                }

                // Closes the row template with its delete link; the next statement closes the
                // jQuery append call.
                eStr
                .Append("</div>")
                .Append("<div class=\"layui-upload-linkbox layui-col-xs12 layui-col-sm12 layui-col-md12 layui-col-lg12\" style=\"display: flex; padding: 5px 10px; height: auto;\">")
                    .AppendFormat("<a href=\"javascript:void(0);\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>", c.ID)
                .Append("</div>")
                .Append("</li>");
                eStr.AppendFormat("'));" + Environment.NewLine);
                // These statements run after the append. The clearing div is removed and re-added
                // so it stays the last child of the box, after the new li. The box is shown in
                // case it was hidden while empty, the get function re-serializes to include the
                // new row, and layui re-renders the form so the new inputs get layui styling.
                eStr.AppendFormat("         $(\"#Uploadershowbox{0}\").find(\"#Uploaderdivclear{0}\").remove();" + Environment.NewLine, c.ID);
                eStr.AppendFormat("         $(\"#Uploadershowbox{0}\").append('<div id=\"Uploaderdivclear{0}\" style=\"clear:both;\"></div>');" + Environment.NewLine, c.ID);
                eStr.Append("  $(\"#Uploadershowbox" + c.ID + "\").show(100);" + Environment.NewLine);
                eStr.Append("  SingleImageAndTexts_" + c.ID + "_get_" + eval + "();" + Environment.NewLine);
                eStr.Append("layui.use('form', function(){layui.form.render();});");
                //绘制脚本
                StringBuilder dStr = new StringBuilder();
                // Sortable makes the box's li elements draggable, only by the .img_move handle. On
                // drop, the get function rewrites the JSON so the stored order follows the visual
                // order.
                dStr.AppendFormat("var sortable = Sortable.create($('#Uploadershowbox{0}')[0],", c.ID)
                    .AppendLine("{draggable:'li',animation:150,handle:'.img_move',onEnd:function(){")
                    .AppendLine("   SingleImageAndTexts_" + c.ID + "_get_" + eval + "();")
                    .AppendLine("}")
                    .Append("}")
                    .AppendLine(");");
                // The click handler is delegated from the box, so it also covers rows appended
                // after upload. A row is removed only while the element with the control's ID is
                // not disabled, and the JSON is rebuilt right after.
                dStr.Append("function Uploaderdelimagetext_" + c.ID + "_list_" + eval + "(that,text,box){" + Environment.NewLine)
                    .Append("     $(box).on(\"click\",that,function(){" + Environment.NewLine)
                    .Append("         if(!$(text).prop(\"disabled\")){" + Environment.NewLine)
                    .Append("             $(this).parents(\"li\").eq(0).remove();" + Environment.NewLine)
                    .Append("             SingleImageAndTexts_" + c.ID + "_get_" + eval + "();" + Environment.NewLine)
                    .Append("         }" + Environment.NewLine)
                    .Append("     });" + Environment.NewLine)
                    .Append("}" + Environment.NewLine);
                // This is the only place the stored value is produced. It walks every li in the
                // box and takes the image src plus the values of all UploaderText fields in
                // document order. It then writes JSON.stringify of the array into the control's
                // element, e.g. [{"Image":"a.png","Texts":["x","y"]}]. It also shows the box while
                // rows exist and hides it when none remain.
                dStr.Append("function SingleImageAndTexts_" + c.ID + "_get_" + eval + "(){" + Environment.NewLine)
                    .Append("     var data=[];" + Environment.NewLine)
                    .Append("     $(\"#Uploadershowbox" + c.ID + "\").find(\"li\").each(function(index, element) {" + Environment.NewLine)
                    .Append("             data.push({" + Environment.NewLine)
                    .Append("                 \"Image\":$(element).find(\"img[name='UploaderImage" + c.ID + "']\").attr(\"src\")" + Environment.NewLine)
                    .AppendFormat("           ,\"Texts\":$(element).find(\"[name='UploaderText_{0}']\").map(function(){{return $(this).val();}}).get()" + Environment.NewLine, c.ID)
                    .Append("             });" + Environment.NewLine)
                    .Append("     });" + Environment.NewLine)
                    .Append("     " + c.GetJqueryElement() + ".val(JSON.stringify(data));" + Environment.NewLine)
                    .Append("     if(data.length>0){$(\"#Uploadershowbox" + c.ID + "\").show(100);}else{$(\"#Uploadershowbox" + c.ID + "\").hide();}" + Environment.NewLine)
                    .Append("}" + Environment.NewLine);
                // Adds a delegated change listener for inputs and textareas inside rows. It also
                // calls get once immediately, so the hidden value matches the rendered rows as
                // soon as the script runs.
                dStr.Append("function SingleImageAndTexts_" + c.ID + "_bind_" + eval + "(that,box){" + Environment.NewLine)
                    .Append("     $(box).on(\"change\",that,function(){" + Environment.NewLine)
                    .Append("        SingleImageAndTexts_" + c.ID + "_get_" + eval + "();" + Environment.NewLine)
                    .Append("     });" + Environment.NewLine)
                    .Append("     SingleImageAndTexts_" + c.ID + "_get_" + eval + "();" + Environment.NewLine)
                    .Append("}" + Environment.NewLine);
                // The helpers defined above are invoked here. The selectors passed in scope them
                // to this control's box, its delete links and its own element.
                dStr.AppendFormat("    SingleImageAndTexts_{0}_bind_" + eval + "(\"li input,li textarea\",\"#Uploadershowbox{0}\");" + Environment.NewLine, c.ID);
                dStr.AppendFormat("    Uploaderdelimagetext_{0}_list_" + eval + "(\"a[name='Uploaderdel{0}']\",\"#{0}\",\"#Uploadershowbox{0}\");" + Environment.NewLine, c.ID);
                // With no saved rows the box starts hidden; a later upload shows it again.
                if (list == null || list.Count == 0)
                {
                    dStr.AppendFormat("         $(\"#Uploadershowbox{0}\").hide();" + Environment.NewLine, c.ID);
                }

                // Crop support is added only when IsCrop is set. A delegated click on a row's crop
                // button finds the image in the same image box and opens the croppers dialog on
                // its current src. Nothing opens when that src is missing or empty.
                if (c.IsCrop)
                {
                    dStr.AppendLine();
                    dStr.AppendFormat("$(\"#Uploadershowbox{0}\").on(\"click\",\"[name='UploaderImage0_Cropbtn{0}']\",function()", c.ID);
                    dStr.AppendLine("{");
                    dStr.Append("var liimg= $(this).parents(\".layui-upload-imagebox\").eq(0).find(\".layui-upload-image\");");
                    dStr.Append("var src= liimg.attr('src');");
                    // A Width or Height of zero or less is emitted as JavaScript null instead of a
                    // number.
                    dStr.AppendFormat("var currWidth = {0};", c.Width <= 0 ? "null" : (object)c.Width);
                    dStr.AppendFormat("var currHeight = {0};", c.Height <= 0 ? "null" : (object)c.Height);
                    dStr.AppendLine();
                    dStr.AppendLine("if(typeof(src)!='undefined'&&src!=null&&src!=''){");
                    dStr.AppendLine("layui.use([\"croppers\"], function () {");
                    dStr.AppendLine("var croppers = layui.croppers;");
                    dStr.AppendLine("croppers.render({");
                    dStr.AppendLine("area: ['900px', '600px']");
                    dStr.AppendLine(",saveW: currWidth");
                    dStr.AppendLine(",saveH: currHeight");
                    if (c.Scale)
                    {
                        // With Scale set, the crop mark is the width-to-height ratio, e.g. 800 and
                        // 600 give 1.333. If either side is null, the ratio falls back to 1.
                        dStr.AppendLine(",mark: (currWidth==null||currHeight==null?1:currWidth/currHeight)");
                    }
                    // The crop upload carries the control's UploadType as an integer plus the text
                    // from UploadHelper.GetCookieValue. That text is spliced in after a comma
                    // inside the object literal, so it must already be valid object-literal
                    // content.
                    dStr.AppendFormat(", data:{{\"uploadtype\":{0}{1}}}", (int)c.UploadType, "," + UploadHelper.GetCookieValue());
                    dStr.AppendLine(", imgUrl: src");
                    // The cropped image is posted to the system API URL resolved for ApiManager
                    // and JqueryUploader.
                    dStr.AppendFormat(", url: \"{0}\"", CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploader"));
                    dStr.AppendLine();
                    dStr.AppendLine(", done: function (url) { ");
                    // done receives the saved image URL and swaps it into the clicked row's image.
                    dStr.Append("liimg.hide().attr(\"src\",url).show(100);");
                    // Calling the get function re-serializes the list so the cropped URL lands in
                    // the stored JSON.
                    dStr.Append("    SingleImageAndTexts_" + c.ID + "_get_" + eval + "();");
                    dStr.AppendLine("}");
                    dStr.AppendLine("});");
                    dStr.AppendLine("});");
                    dStr.AppendLine("}");
                    dStr.AppendLine("});");
                }
                // Script the uploader runs when an existing image is replaced through .img_change.
                // It expects that (the clicked element) and data (the upload result) to be in
                // scope. It calls the get function so the new src is serialized.
                StringBuilder imgstr = new StringBuilder()
                    .Append("that.parents(\".layui-upload-imagebox\").eq(0).find(\".layui-upload-image\").attr(\"src\",data.filename).show(100);")
                    .Append("SingleImageAndTexts_" + c.ID + "_get_" + eval + "();");
                StringBuilder pStr = new StringBuilder();
                // The control's identity, value and state attributes go in first. They are
                // followed by the row HTML, the upload-success script, the setup script, the
                // .img_change selector and the image-replacement script.
                pStr.Append(Get_Uploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, false, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, false
                    , hStr.ToString(), true, c.UploadType, eStr.ToString(), dStr.ToString(), true, ".img_change", imgstr.ToString()));
                return pStr.ToString();
            }
            // A null control renders nothing.
            return "";
        }

        /// <summary>
        /// Extends the plain uploader's resource list with the cropper styles, the cropper script
        /// and the croppers layui module. These are added whether or not a given control uses
        /// cropping, since this method has no control to inspect.
        /// </summary>
        private static MyDictionary<string, ScriptType> Get_SingleImageAndTexts_RequiredScriptList()
        {
            MyDictionary<string, ScriptType> resultList = Get_Uploader_RequiredScriptList();
            //赠加js和css
            resultList.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/css/publish.css", ScriptType.css);
            resultList.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/cropper/cropper.css", ScriptType.css);
            resultList.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/cropper/cropper.js", ScriptType.javascript);
            //向全局添加额外全局js
            resultList.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/croppers.js", ScriptType.javascript);
            return resultList;
        }

        #endregion


        /// <summary>
        /// Extension-method entry for SkuTableVue that returns exactly what ToHtml returns.
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this SkuTableVue c)
        {
            return ToHtml(c);
        }

        private static string GetSingleCheckboxVue(string vueVModelValue, string title, string vChange, string vFor)
        {
            return new StringBuilder()
                .Append("<label " + vFor + " style=\"display:inline-block;margin-right:5px;line-height:24px;padding-right:5px;cursor:pointer;\">")
                .Append("<input type=\"checkbox\" class=\"layui-hide\" lay-ignore v-model=\"" + vueVModelValue + "\" " + (string.IsNullOrWhiteSpace(vChange) ? "" : "@change =\"" + vChange + "\"") + " />")
                .Append("<span v-if=\"" + vueVModelValue + "\" class=\"layui-form-check layui-form-checked\" lay-skin=\"primary\"><i class=\"layui-icon layui-icon-ok\" style=\"margin-right:5px;\"></i>{{" + title + "}}</span>")
                .Append("<span v-else class=\"layui-form-check\" lay-skin=\"primary\"><i class=\"layui-icon layui-icon-ok\" style=\"color:#FFFFFF;border:1px solid #B1B1B1;margin-right:5px;\"></i>{{" + title + "}}</span>")
                .Append("</label>")
                .ToString();
        }

        /// <summary>
        /// Same pattern as the checkbox, but styled as a layui switch. It shows onTitle while the
        /// bound value is true and unTitle otherwise. Both titles are Vue expressions, so literal
        /// text must be passed quoted.
        /// </summary>
        private static string GetSwicthVue(string vueVModelValue, string unTitle, string onTitle, string vChange, string vFor)
        {
            return new StringBuilder()
                .Append("<label " + vFor + " style=\"display:inline-block;margin-right:5px;line-height:24px;cursor:pointer;font-size: 12px;min-width: 55px;\">")
                .Append("<input type=\"checkbox\" class=\"layui-hide\" lay-ignore v-model=\"" + vueVModelValue + "\" " + (string.IsNullOrWhiteSpace(vChange) ? "" : "@change =\"" + vChange + "\"") + " />")
                .Append("<span v-if=\"" + vueVModelValue + "\" class=\"layui-form-switch layui-form-onswitch\" lay-skin=\"switch\" style=\"color:#FFFFFF;padding-right: 20px;\">{{" + onTitle + "}}<i></i></span>")
                .Append("<span v-else class=\"layui-form-switch\" lay-skin=\"switch\" style=\"color:#000000;padding-left: 20px;\"><i></i>{{" + unTitle + "}}</span>")
                .Append("</label>")
                .ToString();
        }
        /// <summary>
        /// 开关显示"是/否"，无change事件、无v-for
        /// </summary>
        private static string GetSwicthVue(string vueVModelValue)
        {
            // The titles are wrapped in single quotes so that they evaluate as JavaScript string
            // literals inside the mustaches.
            return GetSwicthVue(vueVModelValue, "'否'", "'是'", "", "");
        }

        /// <summary>
        /// Pairs the SKU table's required resource list with its generated markup.
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(SkuTableVue c)
        {
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_SkuTableVue_RequiredScriptList(),
                Get_SkuTableVue_ToHtml(c));
        }


        /// <summary>
        /// Builds one Vue component for the SKU control from two arrays: specData holds the specs
        /// with their values and Checked flags, and currentData holds one row per value combination
        /// with its editable fields. Ticking a value, or adding one through addSpec, calls
        /// updateCurrentValues, which rebuilds currentData from currentGroup. addSpec rejects empty
        /// text, text longer than SpecLength (keeping the prompt open) and a value already present
        /// in that spec. Through realData, the hidden input with the control ID holds JSON of the
        /// checked rows only. A null control yields an empty string.
        /// </summary>
        private static string Get_SkuTableVue_ToHtml(SkuTableVue c)
        {
            if (c != null)
            {
                // This line requires c.Helper to be set. specData is later derived from these same
                // rows through GetSpecData, so the spec checkboxes and the rows start out
                // consistent.
                List<SkuTableVueModel> skuTableVueModels = c.Helper.GetValue(c.Value);
                StringBuilder hStr = new StringBuilder();
                // An empty list makes updateCurrentValues find no existing row for any
                // combination, so each combination starts from the default SkuTableVueModel fields
                // merged with its Keys and Checked. Rows are matched by comparing JSON.stringify
                // of Keys, so a row is kept only when its keys appear in the same order that
                // specData produces. Rows whose combination no longer exists are dropped.
                if (skuTableVueModels == null || skuTableVueModels.Count == 0)
                {
                    skuTableVueModels = new List<SkuTableVueModel>();
                }

                string json = skuTableVueModels.Lanravia_ToJsonString().Trim();

                // Collects the field names of body columns whose verify list contains identity;
                // batchSetValue's script embeds them. For these fields, the bulk-assign prompt
                // lists every spec key as a {Key} placeholder, and each checked row gets the text
                // with the placeholders replaced, e.g. SKU-{Color}-{Size} on a Red/S row becomes
                // SKU-Red-S. Other types are validated first. A Number must satisfy
                // parseInt(value)==value, so 12 passes and 12.5 fails. A Decimal must parse as a
                // float. A Switch accepts only the listed spellings and is stored as a boolean.
                var skuTableBody =
                    (c.Helper?.SkuTableConfig?.Tbody
                        ?.FindAll(x => x.verify?.Contains(SkuTableVueConfig.SkuTableTbodyVerify.identity) == true)
                        .Select(x => x.field))?.ToList();

                // currentGroup builds the cartesian product of spec values in specData order; a
                // combination is Checked only when all of its values are checked. For Color [Red
                // checked, Blue unchecked] and Size [S, M both checked], it yields Red/S and Red/M
                // checked, and Blue/S and Blue/M unchecked. A spec with no values sets its key to
                // an empty string and unchecks every combination. If the first spec has no values,
                // the product stays empty. Unchecked rows stay in currentData but are hidden by
                // v-show.
                return VueHelper.Builder()
                    .SetID(c.ID + "_Box")
                    .AddTemplate("<input id=\"" + c.ID + "\" type=\"hidden\" :value=\"JSON.stringify(realData)\" />")
                    .AddTemplate(new StringBuilder()
                        .Append("<table class=\"layui-table\">")
                        .Append("<thead><tr><th style=\"width:100px;\">规格名</th><th>规格值</th></tr></thead>")
                            .Append("<tbody>")
                                .Append("<tr v-for=\"(specItem,specIndex) in specData\" :key=\"specIndex\">")
                                    .Append("<td>{{specItem.Title}}</td>")
                                    .Append("<td>")
                                       .Append(GetSingleCheckboxVue("specItemValue.Checked", "specItemValue.Value"
                                           , "specChange(specItem.Key,specItemValue.Value,specItemValue.Checked)"
                                           , "v-for=\"(specItemValue,specItemValueIndex) in specItem.Values\" :key=\"specItemValueIndex\""))
                                        .Append("<button @click=\"addSpec(specItem.Key)\" type=\"button\" class=\"layui-btn layui-btn-sm fairy-spec-value-create\" style=\"margin-top: 4px;\"><i class=\"layui-icon layui-icon-addition\"></i>规格值</button>")
                                    .Append("</td>")
                                .Append("</tr>")
                            .Append("</tbody>")
                        .Append("</table>")
                        .ToString())
                .AddEvalData("specData", EncodingHelper.GetJsUseValue(c.Helper.GetSpecData(skuTableVueModels).Lanravia_ToJsonString()))
                    .AddComputed("realData", new StringBuilder()
                        .Append("return that.currentData.filter(x=>x.Checked);")
                        .ToString())
                    .AddComputed("currentGroup", new StringBuilder()
                            .Append("let loopData=function(list,arr,deep){")
                                .Append("if(deep<arr.length){")
                                    .Append("if(arr[deep].Values&&arr[deep].Values.length>0){")
                                        .Append("let newList=[];")
                                        .Append("arr[deep].Values.forEach(deepItem=>{")
                                            .Append("if(deep<1){")
                                                .Append("let newItem = {};")
                                                .Append("newItem[\"Keys\"]={};")
                                                .Append("newItem[\"Keys\"][arr[deep].Key]=deepItem.Value;")
                                                .Append("newItem[\"Checked\"]=deepItem.Checked;")
                                                .Append("newList.push(newItem);")
                                            .Append("}else{")
                                                .Append("list.forEach(item=>{")
                                                    .Append("let newItem = {...item, Keys:{...item.Keys}};")
                                                    .Append("newItem[\"Keys\"][arr[deep].Key] = deepItem.Value;")
                                                    .Append("newItem[\"Checked\"]=item.Checked&&deepItem.Checked;")
                                                    .Append("newList.push(newItem);")
                                                .Append("});")
                                            .Append("}")
                                        .Append("});")
                                        .Append("list=newList;")
                                    .Append("}else{")
                                        .Append("list.forEach(item=>{")
                                            .Append("item[\"Keys\"][arr[deep].Key]=\"\";")
                                            .Append("item[\"Checked\"]=item.Checked&&false;")
                                        .Append("});")
                                    .Append("}")
                                    .Append("return loopData(list,that.specData,deep+1);")
                                .Append("}")
                                .Append("return list;")
                            .Append("};")
                            .Append("return loopData([],that.specData,0);")
                            .ToString()
                        )
                    .AddMethods("updateCurrentValues", new StringBuilder()
                            .Append("let list = [];")
                            .Append("that.currentGroup.forEach(item=>{")
                                .Append("let newItem = that.currentData.filter(x=>JSON.stringify(x.Keys)==JSON.stringify(item.Keys));")
                                .Append("if(newItem&&newItem.length>0){")
                                    .Append("list.push({...newItem[0],...{Checked:item.Checked}});")
                                .Append("}else{")
                                    .Append("list.push({...")
                                        .Append(new SkuTableVueModel().Lanravia_ToJsonString())
                                    .Append(",...item});")
                                .Append("}")
                            .Append("});")
                            .Append("that.currentData=list;")
                            .Append("that.updateData();")
                            .ToString()
                        )
                    ////添加规格值
                    .AddMethods("addSpec(currentSpecKey)", new StringBuilder()
                            .Append("layer.prompt({title:\"规格值\"}, function (value, index, elem) {")
                                .Append("if(that.specData&&value!=\"\"){")
                                    .Append($"if(value.length>{c.Helper.SpecLength})" + "{")
                                        .Append($"Alert(\"规格值长度不能超过{c.Helper.SpecLength}字符！\", 3, null, false, \"error\");")
                                    .Append("}else{")
                                        .Append("that.specData.forEach((item)=>{")
                                            .Append("if(item.Key==currentSpecKey){")
                                                .Append("if(item.Values.filter(fv=>fv.Value==value).length>0){")
                                                    .Append("Alert(\"该规格值已存在！\", 3, null, false, \"error\");")
                                                .Append("}else{")
                                                    .Append("item.Values.push({\"Value\":value,\"Checked\":true});")
                                                    .Append("that.updateCurrentValues();")
                                                    .Append("renderForm();")
                                                .Append("}")
                                            .Append("}")
                                        .Append("});")
                                        .Append("layer.close(index);")
                                    .Append("}")
                                .Append("}")
                            .Append("});")
                            .ToString()
                        )
                    .AddMethods("specChange(key,value,checked)", new StringBuilder()
                            .Append("that.updateCurrentValues();")
                            .ToString()
                        )
                    .AddTemplate(new StringBuilder()
                        .Append("<table class=\"layui-table\">")
                            .Append("<thead><tr>")
                                .Append("<th class=\"fairy-spec-name\" v-for=\"(specItem,specIndex) in specData\" :key=\"specIndex\">{{specItem.Title}}</th>")
                                .Append(GetSkuTableHeaders(c.Helper?.SkuTableConfig?.Thead, c.Helper?.SkuTableConfig?.Tbody))
                            .Append("</tr></thead>")
                            .Append("<tbody>")
                                .Append("<tr v-show=\"currentItem.Checked\" v-for=\"(currentItem,currentIndex) in currentData\" :key=\"currentIndex\">")
                                    .Append("<td class=\"fairy-spec-value\" v-for=\"(specItem,specIndex) in specData\" :key=\"specIndex\">{{currentItem.Keys[specItem.Key]}}</td>")
                                    .Append(GetSkuTableBodys(c.Helper?.SkuTableConfig?.Tbody, "currentItem", "currentIndex"))
                                .Append("</tr>")
                            .Append("</tbody>")
                        .Append("</table>")
                        .ToString())
                    .AddEvalData("currentData", EncodingHelper.GetJsUseValue(skuTableVueModels.Lanravia_ToJsonString()))
                    .AddMethods("batchSetValue(key,title,type,maxlength)", new StringBuilder()
                            .Append("let titleEnd=\"\";")
                            .Append($"if(type=='{SkuTableVueConfig.SkuTableTbodyType.Switch}'){{")
                            .Append("titleEnd=\" true|false\";")
                            .Append(@"}else if(" + skuTableBody.Lanravia_ToJsonString() + ".indexOf(key)>-1){")
                            .Append("titleEnd=\" 可用参数 \";")
                            .Append("that.specData.forEach(item=>{")
                            .Append(@"titleEnd+=""<span copytext=\""{""+item.Key+""}\"" style=\""color:red;cursor:pointer;\"">{""+item.Key+""}</span> "";")
                            .Append("});")
                            .Append("}")
                            .Append("layer.prompt({title:title+\"批量赋值\"+titleEnd,maxlength:maxlength>0?maxlength:500}, function (value, index, elem) {")
                                .Append("if(that.currentData&&value!=\"\"){")
                                    .Append("if(value.length>maxlength){")
                                        .Append("Alert(title+\"长度不能超过\"+maxlength+\"字符！\", 3, null, false, \"error\");")
                                    .Append($"}}else if(type=='{SkuTableVueConfig.SkuTableTbodyType.Number}'&&parseInt(value)!=value){{")
                                        .Append("Alert(title+\"只能输入整数！\", 3, null, false, \"error\");")
                                    .Append($"}}else if(type=='{SkuTableVueConfig.SkuTableTbodyType.Decimal}'&&isNaN(parseFloat(value))){{")
                                        .Append("Alert(title+\"只能输入数字！\", 3, null, false, \"error\");")
                                    .Append($"}}else if(type=='{SkuTableVueConfig.SkuTableTbodyType.Switch}'&&['true','false','True','False','TRUE','FALSE','是','否'].indexOf(value)==-1){{")
                                        .Append("Alert(title+\"只能输入true和false！\", 3, null, false, \"error\");")
                                    .Append("}else{")
                                        .Append($"if(type=='{SkuTableVueConfig.SkuTableTbodyType.Switch}'){{")
                                            .Append("value = ['true','True','TRUE','是'].indexOf(value)>-1;")
                                        .Append("}")
                                        .Append("that.currentData.forEach((item)=>{")
                                            .Append("if(item.Checked){")
                                                .Append($"if({skuTableBody.Lanravia_ToJsonString()}.indexOf(key)>-1)" + "{")
                                                    .Append("let currValue=value+\"\";")
                                                    .Append("that.specData.forEach(specItem=>{")
                                                        .Append("currValue=currValue.replaceAll(\"{\"+specItem.Key+\"}\",item.Keys[specItem.Key]);")
                                                    .Append("});")
                                                    .Append("item[key]=currValue;")
                                                .Append("}else{")
                                                    .Append("item[key]=value;")
                                                .Append("}")
                                            .Append("}")
                                        .Append("});")
                                        .Append("layer.close(index);")
                                    .Append("}")
                                .Append("}")
                            .Append("});")
                            .ToString())
                    .AddRawData("afterRender", new StringBuilder()
                        .Append("()=>{let that=this;")
                        .Append("layui.use('layer', function(){let upload = layui.upload;")
                        .Append("upload.render({")
                        .Append("elem: '.fairy-sku-img',")
                        .Append("url: \"" + GetSkuTableVueUploadUrl(c.Helper?.UploadUrl().Item1 ?? "") + "\",")
                        .Append("exts: 'png|jpg|ico|jpeg|gif',")
                        .Append("accept: 'images',")
                        .Append("acceptMime: 'image/*',")
                        .Append("field:'Filedata',")
                        .Append("multiple: false,")
                        .Append("done: function (res) {")
                        .Append("if (res.success){")
                        .AppendLine("var url = res.content.filename;")
                        .Append("that.currentData[parseInt($(this.item).attr('updateIndex'))][$(this.item).attr('updateKey')]=url;")
                        .Append("window.top.Notice(res.showMessage, 3000, 'success', 'top-center', true);")
                        .Append("} else {")
                        .Append("var msg = res.showMessage == undefined ? '返回数据格式有误' : res.showMessage;")
                        .Append("Alert(msg,3,null,false,\"error\")")
                        .Append("}")
                        .Append("return false;")
                        .Append("}")
                        .Append("});")
                        .Append("});")
                        .Append("}")
                        .ToString())
                    .AddMethods("cropImg(item,key,width,height,scale)", new StringBuilder()
                        .Append("let src=item[key];")
                        .Append("if(typeof(src)!='undefined'&&src&&src!=''){")
                        .Append("layui.use([\"croppers\"], function () {")
                        .Append("let croppers = layui.croppers;")
                        .Append("croppers.render({")
                        .AppendLine("area: ['900px', '600px']")
                        .AppendLine(",saveW: width")
                        .AppendLine(",saveH: height")
                        .AppendLine(",mark: scale")
                        .AppendFormat(", data:{{\"uploadtype\":{0}{1}}}", 1, "," + UploadHelper.GetCookieValue())
                        .AppendLine(", imgUrl: src")
                        .AppendFormat(", url: \"{0}\""
                            ,GetSkuTableVueUploadUrl(c.Helper?.UploadUrl().Item1))
                        .AppendLine(", done: function (url) { ")
                        .AppendFormat("item[key]=url;", c.GetJqueryElement())
                        .AppendLine("}")
                        .AppendLine("});")
                        .AppendLine("});")
                        .AppendLine("}")
                        .ToString()
                    ).ToString();
            }

            return "";
        }

        /// <summary>
        /// Builds the absolute upload address used by the table's image controls. afterRender binds
        /// a layui single-image upload to each .fairy-sku-img element. On success, it writes
        /// res.content.filename into currentData at the row and field named by that element's
        /// updateIndex and updateKey attributes. cropImg posts to the same address with uploadtype
        /// 1 and writes the returned URL into the given item field.
        /// </summary>
        private static string GetSkuTableVueUploadUrl(string url)
        {
            // A null or whitespace address yields an empty string, so the generated upload and
            // crop scripts get an empty url.
            if (string.IsNullOrWhiteSpace(url))
            {
                return "";
            }

            // Prefixes the root directory and replaces each {SysPath} token with the
            // WebInfoSysPath item of the current request, or with nothing when that item is
            // absent. The braces match literally here because they do not form a regex quantifier.
            // For example, /{SysPath}/Upload with an item of admin becomes the root followed by
            // /admin/Upload. A current HttpContext is required.
            return Common.GetRootDirectory() + Regex.Replace(url, "{SysPath}",
                HttpContext.Current.Items["WebInfoSysPath"]?.ToString() ?? "");
        }
    }
}
