/*
 * Renders an image upload control with a preview of the current value and delete, replace and
 * optional crop buttons. It also emits the scripts that refresh the preview and bound field after
 * an upload, a remote transfer or a crop. When IsCrop is set, an edit button opens the layui
 * croppers dialog on the current image and stores the URL of the cropped result. The required
 * scripts add cropper styles and scripts to the shared uploader list whether or not cropping is
 * enabled. The UploaderImageList entry points pair their script list with their markup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using Lanravia.Enum;
using static Lanravia.UIContextBase;

namespace Lanravia
{
    public static partial class LayUIContextExtensions
    {
        #region UploaderImage

        /// <summary>
        /// 输出html
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UploaderImage c) => ToHtml(c);

        /// <summary>
        /// 输出html
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UploaderImage c) => new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_UploaderImage_RequiredScriptList(), Get_UploaderImage_ToHtml(c));

        /// <summary>
        /// 获取Uploader的html
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private static string Get_UploaderImage_ToHtml(UploaderImage c)
        {
            // A null control renders as an empty string.
            if (c != null)
            {
                var html = new StringBuilder();

                html.Append("        <li class=\"layui-upload-item\">" + Environment.NewLine);
                html.Append("            <div class=\"layui-upload-imagebox\">" + Environment.NewLine);
                // The encoded value fills src; on a load failure the image hides itself and clears
                // its onerror so it cannot fire again, and on load DrawImage is called with 200
                // and 200.
                html.AppendFormat("                <img id=\"UploaderImage{0}\" src=\"{1}\" class=\"layui-upload-image\" border=\"0\"", c.ID, HttpUtility.HtmlEncode(c.Value));
                html.AppendFormat(" onerror=\"javascript:this.style.display='none';this.onerror=null;\"");
                html.AppendFormat(" onload=\"javascript:DrawImage(this,200,200);\" />" + Environment.NewLine);
                html.Append("            </div>" + Environment.NewLine);
                html.Append("            <div class=\"layui-upload-linkbox\">" + Environment.NewLine);
                html.AppendFormat("                <a href=\"javascript:void(0);\" id=\"Uploaderdel{0}\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" + Environment.NewLine, c.ID);
                html.Append("            </div>" + Environment.NewLine);
                // The .img_change icon's selector is passed to Get_Uploader_UploadHtml at the end,
                // together with a second copy of the upload callback.
                html.Append("<div class=\"img_change layui-icon\">" + IconHelper.picture.ToString() + "</div>");
                if (c.IsCrop)
                {
                    html.AppendFormat("<div class=\"img_edit layui-icon\" id=\"UploaderImage_Cropbtn{0}\">" + IconHelper.edit.ToString() + "</div>", c.ID);
                }
                html.Append("         </li>" + Environment.NewLine);

                var IsRemote = true;//是否需要网络转存图片
                // Hides the preview, swaps its src to data.filename and fades it back in over 100
                // ms, then stores the path in the bound field.
                var uploadCallback = new StringBuilder()
                    .AppendFormat("$(\"#UploaderImage{0}\").hide().attr(\"src\",data.filename).show(100);", c.ID)
                    .AppendFormat("{0}.val(data.filename);", c.GetJqueryElement())
                    .Append(GetUploadFileAfterSetName(c.UploadFileOption));//上传文件成功之后设置文件名和标题

                var after = new StringBuilder();
                // Uploaderdelimg receives the delete button, the bound field and the preview
                // image.
                after.AppendFormat("    Uploaderdelimg(\"#Uploaderdel{0}\",\"#{0}\",\"#UploaderImage{0}\");" + Environment.NewLine, c.ID);
                if (IsRemote)
                {
                    after.AppendFormat("Uploaderremoteimg(\"#Uploaderremote{0}\"," + c.GetJqueryElement() + ",\"{1}\",\"{2}\"" + Environment.NewLine, c.ID, CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploaderRemote"), (int)c.UploadType);
                    after.Append(",function(data){" + Environment.NewLine);
                    after.Append(uploadCallback);
                    after.Append("    }" + Environment.NewLine);
                    after.Append(");" + Environment.NewLine);
                }
                if (c.IsCrop)
                {
                    after.AppendLine();
                    // The crop handler reads the preview's src at click time, so it crops whatever
                    // image is shown then; it does nothing when src is empty or absent.
                    after.AppendFormat("$(\"#UploaderImage_Cropbtn{0}\").on(\"click\",function()", c.ID).AppendLine("{");
                    after.AppendFormat("var src= $(\"#UploaderImage{0}\").attr('src');", c.ID).AppendLine();
                    after.AppendLine("if(typeof(src)!='undefined'&&src!=null&&src!=''){");
                    after.AppendLine("layui.use([\"croppers\"], function () {");
                    after.AppendLine("var croppers = layui.croppers;");
                    after.AppendLine("croppers.render({");
                    // The dialog is 900 by 600 pixels, and saveW and saveH are emitted only for
                    // positive sizes.
                    after.AppendLine("area: ['900px', '600px']");
                    if (c.Width > 0)
                        after.AppendLine(",saveW: " + c.Width);
                    if (c.Height > 0)
                        after.AppendLine(",saveH: " + c.Height);
                    // The aspect mark needs Scale and both sizes positive; Width 800 and Height
                    // 600 emit mark: 800/600, which the browser evaluates to about 1.33.
                    if (c.Scale && c.Width > 0 && c.Height > 0)
                        after.AppendLine(",mark: " + c.Width + "/" + c.Height);
                    // The request data object gets the upload type as an integer, followed after a
                    // comma by the text from UploadHelper.GetCookieValue spliced in as it is.
                    after.AppendFormat(", data:{{\"uploadtype\":{0}{1}}}", (int)c.UploadType, "," + UploadHelper.GetCookieValue());
                    after.AppendLine(", imgUrl: src");
                    // Cropped images are posted to the JqueryUploader API, not to the
                    // remote-transfer one.
                    after.AppendFormat(", url: \"{0}\"", CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploader"));
                    after.AppendLine();
                    // On success the returned URL replaces both the preview and the field value,
                    // as the upload callback does.
                    after.AppendLine(", done: function (url) { ");
                    after.AppendFormat("$(\"#UploaderImage{0}\").hide().attr(\"src\",url).show(100);", c.ID);
                    after.AppendFormat("{0}.val(url);", c.GetJqueryElement());
                    after.AppendLine("}");
                    after.AppendLine("});");
                    after.AppendLine("});");
                    after.AppendLine("}");
                    after.AppendLine("});");
                }
                var content = new StringBuilder();
                content.Append(Get_Uploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, isShowText: true, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, IsRemote, html.ToString(), isMuti: false, c.UploadType, uploadCallback.ToString(), after.ToString(), isListItem: false, ".img_change", uploadCallback.ToString()));
                return content.ToString();
            }
            return "";
        }

        /// <summary>
        /// 获取Uploader所需要的js库
        /// </summary>
        /// <returns></returns>
        private static MyDictionary<string, ScriptType> Get_UploaderImage_RequiredScriptList()
        {
            // Cropper files are added for every image control, even when IsCrop is false.
            var list = Get_Uploader_RequiredScriptList();
            list.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/css/publish.css", ScriptType.css);
            list.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/cropper/cropper.css", ScriptType.css);
            list.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/cropper/cropper.js", ScriptType.javascript);
            list.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/croppers.js", ScriptType.javascript);
            list.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/publishImg.js", ScriptType.javascript);
            return list;
        }

        #endregion UploaderImage

        #region UploaderImageList

        /// <summary>
        /// 输出html
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UploaderImageList c) => ToHtml(c);

        /// <summary>
        /// 输出html
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UploaderImageList c) => new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_UploaderImageList_RequiredScriptList(), Get_UploaderImageList_ToHtml(c));

        #endregion UploaderImageList
    }
}
