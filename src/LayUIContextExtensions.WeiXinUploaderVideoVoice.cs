/*
 * Renders WeChat upload controls for a thumbnail image, a video and a voice recording as LayUI
 * markup plus script. Each builder writes a preview list item and a delete link. It also writes a
 * jQuery success snippet that copies data.filename into the preview and the hidden value. It then
 * binds a delete helper and an Uploaderremoteimg call aimed at the WeChat remote-upload API, whose
 * appId is read from the current request's items. The pieces are handed to
 * Get_Uploader_UploadHtml, which assembles the final control. The video and voice builders are
 * identical and show a file link; the thumbnail shows an image.
 */
#region 使用命名空间

using Lanravia.Enum;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using static Lanravia.UIContextBase;

#endregion 使用命名空间

namespace Lanravia
{
    public static partial class LayUIContextExtensions
    {
        #region 微信上传图片控件

        /// <summary>
        /// 将一个微信上传图片控件转换为LayUI的HTML代码
        /// </summary>
        /// <param name="c">微信上传图片控件</param>
        /// <returns>Layui的html代码</returns>
        private static string Get_WeiXinUploaderThumbImage_ToHtml(WeiXinUploaderThumbImage c)
        {
            // A null control yields an empty string.
            if (c != null)
            {
                StringBuilder sb_view = new StringBuilder();
                // Preview item holding the current image and its delete link. It is passed to
                // Get_Uploader_UploadHtml as the view markup.
                sb_view.Append("        <li class=\"layui-upload-item\">" + Environment.NewLine);
                sb_view.Append("            <div class=\"layui-upload-imagebox\">" + Environment.NewLine);
                // The image id is "WeiXinUploaderThumbImage" + ID. The success snippet and delete
                // helper target it by this id. The src is the HTML-encoded current value.
                sb_view.AppendFormat("                <img id=\"WeiXinUploaderThumbImage{0}\" src=\"{1}\" class=\"layui-upload-image\" border=\"0\"",
                    c.ID, HttpUtility.HtmlEncode(c.Value));
                // A failed image load hides the element, and clearing onerror stops the handler
                // from firing again.
                sb_view.AppendFormat(" onerror=\"javascript:this.style.display='none';this.onerror=null;\"");
                // A successful load calls DrawImage with this image and 200, 200.
                sb_view.AppendFormat(" onload=\"javascript:DrawImage(this,200,200);\" />" + Environment.NewLine);
                sb_view.Append("            </div>" + Environment.NewLine);
                sb_view.Append("            <div class=\"layui-upload-linkbox\">" + Environment.NewLine);
                // The delete link's id "Uploaderdel" + ID is the first selector passed to
                // Uploaderdelimg below.
                sb_view.AppendFormat("                <a href=\"javascript:void(0);\" id=\"Uploaderdel{0}\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" + Environment.NewLine, c.ID);
                sb_view.Append("            </div>" + Environment.NewLine);
                sb_view.Append("         </li>" + Environment.NewLine);

                // The flag is set to true here, so the remote-upload block always runs. The same
                // flag is also passed to Get_Uploader_UploadHtml.
                bool isdataimage = true;
                // The script runs after a successful upload. It briefly hides the preview image,
                // sets its src to data.filename, shows it again, and writes the filename into the
                // control's value element.
                string o_ajax_s_succ = string.Format("         $(\"#WeiXinUploaderThumbImage{0}\").hide().attr(\"src\",data.filename).show(100);" + Environment.NewLine, c.ID) +
                            string.Format("         {0}.val(data.filename);" + Environment.NewLine, c.GetJqueryElement());

                StringBuilder sb_script = new StringBuilder();
                // Binds deletion. The arguments are the delete link, the value input "#" + ID, and
                // the preview image.
                sb_script.AppendFormat("    Uploaderdelimg(\"#Uploaderdel{0}\",\"#{0}\",\"#WeiXinUploaderThumbImage{0}\");" + Environment.NewLine, c.ID);

                if (isdataimage)
                {
                    // The call is emitted as Uploaderremoteimg("#Uploaderremote" + ID, jQuery
                    // element, "api url", "upload type"). The type is the numeric UploadType,
                    // quoted as a string. The appId comes from
                    // HttpContext.Current.Items["WeiXinAppId"], so this must run inside a request,
                    // and a missing item leaves appId empty.
                    sb_script.AppendFormat("Uploaderremoteimg(\"#Uploaderremote{0}\",{1},\"{2}\",\"{3}\"" + Environment.NewLine,
                            c.ID,
                            c.GetJqueryElement(),
                            CommonMvc.GetItemSysApiUrl("WeChat_ApiManager", "JqueryUploaderRemote?appId=" + HttpContext.Current.Items["WeiXinAppId"]?.ToString()),
                            (int)c.UploadType);//********远程图片后续绑定
                    // Completes the call with a callback whose body is the same success snippet.
                    sb_script.Append(",function(data){" + Environment.NewLine);
                    sb_script.Append(o_ajax_s_succ);
                    sb_script.Append("    }" + Environment.NewLine);
                    sb_script.Append(");" + Environment.NewLine);
                }

                StringBuilder sb_uploader = new StringBuilder();
                // The view markup, the success snippet and the binding script all go to
                // Get_Uploader_UploadHtml, which produces the whole control. The snippet is passed
                // separately as well as being embedded in the script.
                sb_uploader.Append(Get_Uploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, true, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable,
                isdataimage, sb_view.ToString(), false, c.UploadType,
                o_ajax_s_succ, sb_script.ToString()));

                return sb_uploader.ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 获得一个微信上传图片控件的LayUI静态脚本文件名
        /// </summary>
        /// <returns>Layui必备静态脚本文件列表</returns>
        private static MyDictionary<string, ScriptType> Get_WeiXinUploaderThumbImage_RequiredScriptList()
        {
            // Uses the generic uploader script list.
            return Get_Uploader_RequiredScriptList();
        }

        #endregion 微信上传图片控件

        #region 微信应用上传视频控件

        /// <summary>
        /// 将一个微信上传视频控件转换为LayUI的HTML代码
        /// </summary>
        /// <param name="c">微信上传视频控件</param>
        /// <returns>Layui静态脚本文件名和Layui的html代码</returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this WeiXinUploaderVideo c)
        {
            // Extension entry point that forwards to ToHtml.
            return ToHtml(c);
        }

        /// <summary>
        /// 将一个微信上传视频控件转换为LayUI的HTML代码
        /// </summary>
        /// <param name="c">微信上传视频控件</param>
        /// <returns>Layui静态脚本文件名和Layui的html代码</returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(WeiXinUploaderVideo c)
        {
            // Pairs the uploader script list with the markup. A null c gives an empty HTML string.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_WeiXinUploaderVideo_RequiredScriptList(), Get_WeiXinUploaderVideo_ToHtml(c));
        }

        /// <summary>
        /// 将一个微信上传视频控件转换为LayUI的HTML代码
        /// </summary>
        /// <param name="c">微信上传视频控件</param>
        /// <returns>Layui的html代码</returns>
        private static string Get_WeiXinUploaderVideo_ToHtml(WeiXinUploaderVideo c)
        {
            if (c != null)
            {
                StringBuilder sb_view = new StringBuilder();
                // A full-width item, since a file link is shown instead of an image thumbnail.
                sb_view.Append("        <li class=\"layui-upload-item layui-upload-item-full\">" + Environment.NewLine);
                sb_view.Append("            <div class=\"layui-upload-filebox\">" + Environment.NewLine);
                // The link id is "Uploaderfile" + ID. The encoded value is used for the href, the
                // tooltip and the visible text.
                sb_view.AppendFormat("                <a id=\"Uploaderfile{0}\" href=\"{1}\" title=\"{1}\" class=\"layui-upload-filelink\" target=\"_blank\">{1}</a>" + Environment.NewLine,
                    c.ID, HttpUtility.HtmlEncode(c.Value));
                sb_view.Append("            </div>" + Environment.NewLine);
                sb_view.Append("            <div class=\"layui-upload-linkbox\">" + Environment.NewLine);
                sb_view.AppendFormat("                <a href=\"javascript:void(0);\" id=\"Uploaderdel{0}\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" + Environment.NewLine, c.ID);
                sb_view.Append("            </div>" + Environment.NewLine);
                sb_view.Append("         </li>" + Environment.NewLine);

                bool isdataimage = true;
                // On upload success, the link's href and text are set to data.filename, the value
                // element receives the filename, and the container "Uploadershowbox" + ID is
                // revealed.
                string o_ajax_s_succ = string.Format("         $(\"#Uploaderfile{0}\").prop(\"href\",data.filename).text(data.filename).show();" + Environment.NewLine, c.ID) +
                string.Format("         {0}.val(data.filename);" + Environment.NewLine, c.GetJqueryElement()) +
                string.Format("         $(\"#Uploadershowbox{0}\").show(100);" + Environment.NewLine, c.ID);

                StringBuilder sb_script = new StringBuilder();
                // File variant of the delete binding. The arguments are the delete link, the value
                // input and the file link.
                sb_script.AppendFormat("    Uploaderdelfile(\"#Uploaderdel{0}\",\"#{0}\",\"#Uploaderfile{0}\");" + Environment.NewLine, c.ID);
                // With no current value, the show box starts hidden until an upload reveals it.
                if (string.IsNullOrWhiteSpace(c.Value))
                {
                    sb_script.AppendFormat("         $(\"#Uploadershowbox{0}\").hide();" + Environment.NewLine, c.ID);
                }
                if (isdataimage)
                {
                    // Same remote-upload call as the image control, with the same request-items
                    // appId and quoted UploadType.
                    sb_script.AppendFormat("Uploaderremoteimg(\"#Uploaderremote{0}\",{1},\"{2}\",\"{3}\"" + Environment.NewLine,
                        c.ID,
                        c.GetJqueryElement(),
                        CommonMvc.GetItemSysApiUrl("WeChat_ApiManager", "JqueryUploaderRemote?appId=" + HttpContext.Current.Items["WeiXinAppId"]?.ToString()),
                        (int)c.UploadType);//********远程图片后续绑定
                    sb_script.Append(",function(data){" + Environment.NewLine);
                    sb_script.Append(o_ajax_s_succ);
                    sb_script.Append("    }" + Environment.NewLine);
                    sb_script.Append(");" + Environment.NewLine);
                }

                StringBuilder sb_uploader = new StringBuilder();
                // The final control is assembled by Get_Uploader_UploadHtml from the file view,
                // the snippet and the script.
                sb_uploader.Append(Get_Uploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, true, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable,
                isdataimage, sb_view.ToString(), false, c.UploadType,
                o_ajax_s_succ, sb_script.ToString()));

                return sb_uploader.ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 获得微信应用上传视频控件的LayUI必备静态脚本文件列表
        /// </summary>
        /// <returns>Layui必备静态脚本文件列表</returns>
        private static MyDictionary<string, ScriptType> Get_WeiXinUploaderVideo_RequiredScriptList()
        {
            // Uses the generic uploader script list.
            return Get_Uploader_RequiredScriptList();
        }

        #endregion 微信应用上传视频控件

        #region 微信应用上传录音控件

        /// <summary>
        /// 将一个微信上传录音控件转换为LayUI的HTML代码
        /// </summary>
        /// <param name="c">微信上传录音控件</param>
        /// <returns>Layui静态脚本文件名和Layui的html代码</returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this WeiXinUploaderVoice c)
        {
            // Extension entry point that forwards to ToHtml.
            return ToHtml(c);
        }

        /// <summary>
        /// 将一个微信上传录音控件转换为LayUI的HTML代码
        /// </summary>
        /// <param name="c">微信上传录音控件</param>
        /// <returns>Layui静态脚本文件名和Layui的html代码</returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(WeiXinUploaderVoice c)
        {
            // Pairs the uploader script list with the markup. A null c gives an empty HTML string.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_WeiXinUploaderVoice_RequiredScriptList(), Get_WeiXinUploaderVoice_ToHtml(c));
        }

        /// <summary>
        /// 将一个微信上传录音控件转换为LayUI的HTML代码
        /// </summary>
        /// <param name="c">微信上传录音控件</param>
        /// <returns>Layui的html代码</returns>
        private static string Get_WeiXinUploaderVoice_ToHtml(WeiXinUploaderVoice c)
        {
            if (c != null)
            {
                StringBuilder sb_view = new StringBuilder();
                sb_view.Append("        <li class=\"layui-upload-item layui-upload-item-full\">" + Environment.NewLine);
                sb_view.Append("            <div class=\"layui-upload-filebox\">" + Environment.NewLine);
                sb_view.AppendFormat("                <a id=\"Uploaderfile{0}\" href=\"{1}\" title=\"{1}\" class=\"layui-upload-filelink\" target=\"_blank\">{1}</a>" + Environment.NewLine,
                    c.ID, HttpUtility.HtmlEncode(c.Value));
                sb_view.Append("            </div>" + Environment.NewLine);
                sb_view.Append("            <div class=\"layui-upload-linkbox\">" + Environment.NewLine);
                sb_view.AppendFormat("                <a href=\"javascript:void(0);\" id=\"Uploaderdel{0}\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" + Environment.NewLine, c.ID);
                sb_view.Append("            </div>" + Environment.NewLine);
                sb_view.Append("         </li>" + Environment.NewLine);

                bool isdataimage = true;
                // Same success snippet as the video control: it updates the link and the value,
                // then shows "Uploadershowbox" + ID.
                string o_ajax_s_succ = string.Format("         $(\"#Uploaderfile{0}\").prop(\"href\",data.filename).text(data.filename).show();" + Environment.NewLine, c.ID) +
                string.Format("         {0}.val(data.filename);" + Environment.NewLine, c.GetJqueryElement()) +
                string.Format("         $(\"#Uploadershowbox{0}\").show(100);" + Environment.NewLine, c.ID);

                StringBuilder sb_script = new StringBuilder();
                sb_script.AppendFormat("    Uploaderdelfile(\"#Uploaderdel{0}\",\"#{0}\",\"#Uploaderfile{0}\");" + Environment.NewLine, c.ID);
                // An empty value hides the show box at load, so an empty link is not displayed.
                if (string.IsNullOrWhiteSpace(c.Value))
                {
                    sb_script.AppendFormat("         $(\"#Uploadershowbox{0}\").hide();" + Environment.NewLine, c.ID);
                }
                if (isdataimage)
                {
                    // The remote-upload call depends on HttpContext.Current.Items["WeiXinAppId"]
                    // for its appId, just as in the other two controls.
                    sb_script.AppendFormat("Uploaderremoteimg(\"#Uploaderremote{0}\",{1},\"{2}\",\"{3}\"" + Environment.NewLine,
                        c.ID,
                        c.GetJqueryElement(),
                        CommonMvc.GetItemSysApiUrl("WeChat_ApiManager", "JqueryUploaderRemote?appId=" + HttpContext.Current.Items["WeiXinAppId"]?.ToString()),
                        (int)c.UploadType);//********远程图片后续绑定
                    sb_script.Append(",function(data){" + Environment.NewLine);
                    sb_script.Append(o_ajax_s_succ);
                    sb_script.Append("    }" + Environment.NewLine);
                    sb_script.Append(");" + Environment.NewLine);
                }

                StringBuilder sb_uploader = new StringBuilder();
                // Assembles the control from the file view, the success snippet and the binding
                // script, in the same argument order as the video control.
                sb_uploader.Append(Get_Uploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, true, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable,
                isdataimage, sb_view.ToString(), false, c.UploadType,
                o_ajax_s_succ, sb_script.ToString()));

                return sb_uploader.ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 获得微信应用上传录音控件的LayUI必备静态脚本文件列表
        /// </summary>
        /// <returns>Layui必备静态脚本文件列表</returns>
        private static MyDictionary<string, ScriptType> Get_WeiXinUploaderVoice_RequiredScriptList()
        {
            // Uses the generic uploader script list.
            return Get_Uploader_RequiredScriptList();
        }

        #endregion 微信应用上传录音控件
    }
}
