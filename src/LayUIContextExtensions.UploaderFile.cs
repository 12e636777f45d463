/*
 * Builds the markup and inline script for a single-file upload control. The markup is one list
 * item holding a link to the current file and a delete button. The scripts fill that link and the
 * bound field after a direct upload or a remote transfer. All pieces are handed to
 * Get_Uploader_UploadHtml, and the required script list is the shared uploader list unchanged.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using Lanravia;
using Lanravia.Enum;
using static Lanravia.UIContextBase;

namespace Lanravia
{
    public static partial class LayUIContextExtensions
    {
        #region UploaderFile

        private static string Get_UploaderFile_ToHtml(UploaderFile c)
        {
            // A null control yields an empty string instead of markup.
            if (c != null)
            {
                var html = new StringBuilder();

                html.Append("        <li class=\"layui-upload-item layui-upload-item-full\">" + Environment.NewLine);
                html.Append("            <div class=\"layui-upload-filebox\">" + Environment.NewLine);
                // The value is HTML-encoded once and reused for href, title and link text; the ids
                // Uploaderfile{ID} and Uploaderdel{ID} are what the scripts below select on.
                html.AppendFormat("                <a id=\"Uploaderfile{0}\" href=\"{1}\" title=\"{1}\" class=\"layui-upload-filelink\" target=\"_blank\">{1}</a>" + Environment.NewLine, c.ID, HttpUtility.HtmlEncode(c.Value));
                html.Append("            </div>" + Environment.NewLine);
                html.Append("            <div class=\"layui-upload-linkbox\">" + Environment.NewLine);
                html.AppendFormat("                <a href=\"javascript:void(0);\" id=\"Uploaderdel{0}\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" + Environment.NewLine, c.ID);
                html.Append("            </div>" + Environment.NewLine);
                html.Append("         </li>" + Environment.NewLine);

                var IsRemote = true;//是否需要网络转存图片
                // Runs in the browser with data.filename from the server response: it points the
                // link at the new file, writes the path into the bound field, reveals the box and
                // then runs the file-name step from GetUploadFileAfterSetName; the same text is
                // reused as the remote-transfer callback below.
                var uploadCallback = new StringBuilder()
                    .AppendFormat("$(\"#Uploaderfile{0}\").prop(\"href\",data.filename).html(data.filename).show();", c.ID)
                    .AppendFormat("{0}.val(data.filename);", c.GetJqueryElement())
                    .AppendFormat("$(\"#Uploadershowbox{0}\").show(100);", c.ID)
                    .Append(GetUploadFileAfterSetName(c.UploadFileOption));//上传文件成功之后设置文件名和标题

                var after = new StringBuilder();
                after.AppendFormat("    Uploaderdelfile(\"#Uploaderdel{0}\",\"#{0}\",\"#Uploaderfile{0}\");" + Environment.NewLine, c.ID);
                // With no stored value the preview box starts hidden, so a blank control shows no
                // empty link.
                if (string.IsNullOrWhiteSpace(c.Value))
                {
                    after.AppendFormat("         $(\"#Uploadershowbox{0}\").hide();" + Environment.NewLine, c.ID);
                }
                if (IsRemote)
                {
                    // Because IsRemote is fixed to true, the remote-transfer hook is always
                    // emitted, targeting the JqueryUploaderRemote API and sending the upload type
                    // as its integer value.
                    after.AppendFormat("Uploaderremoteimg(\"#Uploaderremote{0}\"," + c.GetJqueryElement() + ",\"{1}\",\"{2}\"" + Environment.NewLine, c.ID, CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploaderRemote"), (int)c.UploadType);
                    after.Append(",function(data){" + Environment.NewLine);
                    // Appending the same callback body here means a remote transfer updates the
                    // link, field and box exactly as a direct upload does.
                    after.Append(uploadCallback);
                    after.Append("    }" + Environment.NewLine);
                    after.Append(");" + Environment.NewLine);
                }
                var content = new StringBuilder();
                content.Append(Get_Uploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, isShowText: true, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, IsRemote, html.ToString(), isMuti: false, c.UploadType, uploadCallback.ToString(), after.ToString(), isListItem: false, null, null));
                return content.ToString();
            }
            return "";
        }

        private static MyDictionary<string, ScriptType> Get_UploaderFile_RequiredScriptList()
        {
            var list = Get_Uploader_RequiredScriptList();
            return list;
        }

        #endregion UploaderFile
    }
}
