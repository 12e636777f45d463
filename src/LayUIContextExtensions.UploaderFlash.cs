/*
 * Renders the Flash uploader with the same markup and scripts as the single-file uploader. The
 * markup is a list item linking to the current value plus a delete button. The scripts are an
 * upload callback that writes data.filename into the link and bound field, and an always-emitted
 * remote-transfer hook. ToLayHtml and ToHtml pair that markup with the shared uploader script
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using Lanravia;
using Lanravia.Enum;

namespace Lanravia
{
    public static partial class LayUIContextExtensions
    {
        #region UploaderFlash

        /// <summary>
        /// 输出html
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.UploaderFlash c) => ToHtml(c);

        /// <summary>
        /// 输出html
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.UploaderFlash c) => new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_UploaderFlash_RequiredScriptList(), Get_UploaderFlash_ToHtml(c));

        /// <summary>
        /// 获取Uploader的html
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private static string Get_UploaderFlash_ToHtml(UIContextBase.UploaderFlash c)
        {
            // A null control renders as an empty string, while ToHtml still returns the script
            // list alongside it.
            if (c != null)
            {
                var html = new StringBuilder();

                html.Append("        <li class=\"layui-upload-item layui-upload-item-full\">" + Environment.NewLine);
                html.Append("            <div class=\"layui-upload-filebox\">" + Environment.NewLine);
                // Uploaderfile{ID} and Uploaderdel{ID} are the ids the callback and delete scripts
                // target; the value is HTML-encoded for all three of its uses.
                html.AppendFormat("                <a id=\"Uploaderfile{0}\" href=\"{1}\" title=\"{1}\" class=\"layui-upload-filelink\" target=\"_blank\">{1}</a>" + Environment.NewLine, c.ID, HttpUtility.HtmlEncode(c.Value));
                html.Append("            </div>" + Environment.NewLine);
                html.Append("            <div class=\"layui-upload-linkbox\">" + Environment.NewLine);
                html.AppendFormat("                <a href=\"javascript:void(0);\" id=\"Uploaderdel{0}\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" + Environment.NewLine, c.ID);
                html.Append("            </div>" + Environment.NewLine);
                html.Append("         </li>" + Environment.NewLine);

                var IsRemote = true;//是否需要网络转存图片
                // The callback body serves both the upload button and, through after, the remote
                // transfer, so both update the link, field and box the same way before the
                // file-name step runs.
                var uploadCallback = new StringBuilder()
                    .AppendFormat("         $(\"#Uploaderfile{0}\").prop(\"href\",data.filename).html(data.filename).show();", c.ID)
                    .AppendFormat("         {0}.val(data.filename);", c.GetJqueryElement())
                    .AppendFormat("         $(\"#Uploadershowbox{0}\").show(100);", c.ID)
                    .Append(GetUploadFileAfterSetName(c.UploadFileOption));//上传文件成功之后设置文件名和标题

                var after = new StringBuilder();
                // Uploaderdelfile receives the delete button, the bound field and the link, in
                // that order.
                after.AppendFormat("    Uploaderdelfile(\"#Uploaderdel{0}\",\"#{0}\",\"#Uploaderfile{0}\");" + Environment.NewLine, c.ID);
                // A blank value keeps the box hidden at load until a file arrives.
                if (string.IsNullOrWhiteSpace(c.Value))
                {
                    after.AppendFormat("         $(\"#Uploadershowbox{0}\").hide();" + Environment.NewLine, c.ID);
                }
                if (IsRemote)
                {
                    // IsRemote is fixed to true, so this remote-transfer call, with the upload
                    // type sent as an integer, is emitted for every Flash control.
                    after.AppendFormat("Uploaderremoteimg(\"#Uploaderremote{0}\"," + c.GetJqueryElement() + ",\"{1}\",\"{2}\"" + Environment.NewLine, c.ID, CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploaderRemote"), (int)c.UploadType);
                    after.Append(",function(data){" + Environment.NewLine);
                    after.Append(uploadCallback);
                    after.Append("    }" + Environment.NewLine);
                    after.Append(");" + Environment.NewLine);
                }
                var content = new StringBuilder();
                // Called with the same arguments as the file uploader, so the two controls render
                // alike.
                content.Append(Get_Uploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, isShowText: true, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, IsRemote, html.ToString(), isMuti: false, c.UploadType, uploadCallback.ToString(), after.ToString(), isListItem: false, null, null));
                return content.ToString();
            }
            return "";
        }

        /// <summary>
        /// 获取Uploader所需要的js库
        /// </summary>
        /// <returns></returns>
        private static MyDictionary<string, ScriptType> Get_UploaderFlash_RequiredScriptList()
        {
            var list = Get_Uploader_RequiredScriptList();
            return list;
        }

        #endregion UploaderFlash
    }
}
