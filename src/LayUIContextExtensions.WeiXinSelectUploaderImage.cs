/*
 * Renders server-side HTML plus embedded jQuery/layui script for three form controls: an editable
 * watermark-image list, a rich-text editor, and an image picker that reads from and uploads to a
 * WeChat media library. Each public ToLayHtml/ToHtml pair returns a KeyValuePair of required
 * script and css paths together with the markup. In every control the form value travels in a
 * hidden field whose id is the control ID, and the generated client script keeps that field in
 * step with what the user sees. Get_WeiXinSelectUploader_UploadHtml is the shared shell that the
 * image picker fills with its preview item, upload-complete code and extra script. Several paths
 * read HttpContext.Current.Items["WeiXinAppId"], so rendering needs a live HTTP request.
 */
using Lanravia.Enum;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace Lanravia
{
    /// <summary>
    /// Layui对UIContextBase的扩展方法
    /// </summary>
    public static partial class LayUIContextExtensions
    {
        #region 自定义上传水印HTML

        /// <summary>
        /// 获取Get_WaterMarkList_ToHtml输出的Html内容
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private static string Get_WaterMarkList_ToHtml(UIContextBase.WaterMarkList c)
        {
            // A null control yields an empty string instead of markup.
            if (c != null)
            {
                // A null Value is treated as empty and surrounding whitespace is trimmed before
                // parsing. The resulting list only seeds the first client-side render at the
                // setWaterMarkList call. From then on the hidden field's JSON is the working
                // state.
                IList<Lanravia.WaterMarkListModel> l = UIContextBase.WaterMarkList.GetListValue((c.Value ?? "").Trim());
                StringBuilder txt = new StringBuilder();
                // Every generated helper function name carries c.ID plus this suffix. Each later
                // reference must reuse this same variable, or the calls will not match the
                // declarations.
                string RndDateTime = NumberHelper.RndDateTimeNum();

                bool isRemoteImage = false;

                // This is the body of the upload-complete callback, which is handed to
                // Get_Uploader_UploadHtml. It expects an object named data with a filename member
                // to be in scope where it runs.
                System.Text.StringBuilder sbaftercode = new StringBuilder();
                // The hidden field's current value is read back as a JS array, and one image item
                // is appended with zero size and coordinates and moveable set to 1. For example,
                // "[]" plus an upload of a.png becomes [{itemType:0,...,markUrl:"a.png"}], and the
                // list is then re-rendered from that array.
                sbaftercode.Append("var datajson=eval(\"(\" + " + c.GetJqueryElement() + ".val() + \")\");");
                sbaftercode.Append("datajson.push({\"itemType\":0,\"width\":0,\"height\":0,\"coordX\":0,\"coordY\":0,\"moveable\":1,\"markUrl\":data.filename});");
                sbaftercode.Append("setWaterMarkList(datajson);" + System.Environment.NewLine);
                sbaftercode.Append("$(\"#Uploadershowbox" + c.ID + "\").show(100);" + System.Environment.NewLine);
                // After re-rendering, the get function re-serializes from the DOM. This makes the
                // hidden field reflect the rows exactly as they now appear.
                sbaftercode.Append("Uploaderwatermark_" + c.ID + "_get_" + RndDateTime + "();" + System.Environment.NewLine);

                // Holds all page script for the list. It is passed as trailing script to
                // Get_Uploader_UploadHtml.
                System.Text.StringBuilder sbscript = new System.Text.StringBuilder();

                //排序
                sbscript.AppendFormat("var sortable = Sortable.create($('#Uploadershowbox{0}')[0],", c.ID).AppendLine("{draggable:'li',animation:150,handle:'.img_move',onEnd:function(){")
                    .AppendLine("   Uploaderwatermark_" + c.ID + "_get_" + RndDateTime + "();")
                    .AppendLine("}")
                    .Append("}").AppendLine(");");

                //删除方法
                sbscript.Append("function Uploaderdelwatermark_" + c.ID + "_list_" + RndDateTime + "(that,text,box){" + System.Environment.NewLine);
                // The click handler is delegated from the box rather than bound to each link.
                // setWaterMarkList replaces the box's HTML wholesale, so directly bound handlers
                // would be lost on every re-render.
                sbscript.Append("     $(box).on(\"click\",that,function(){" + System.Environment.NewLine);
                // The text argument is the hidden field. Rows can only be removed while that field
                // is not disabled.
                sbscript.Append("         if(!$(text).prop(\"disabled\")){" + System.Environment.NewLine);
                sbscript.Append("             $(this).parents(\"li\").eq(0).remove();" + System.Environment.NewLine);
                sbscript.Append("             Uploaderwatermark_" + c.ID + "_get_" + RndDateTime + "();" + System.Environment.NewLine);
                sbscript.Append("        }" + System.Environment.NewLine);
                sbscript.Append("     });" + System.Environment.NewLine);
                sbscript.Append("}" + System.Environment.NewLine);

                //获取方法
                sbscript.Append("function Uploaderwatermark_" + c.ID + "_get_" + RndDateTime + "(){" + System.Environment.NewLine);
                sbscript.AppendFormat("             var box=$(\"#Uploadershowbox{0}\");" + System.Environment.NewLine, c.ID);
                sbscript.Append("             var data=[];" + System.Environment.NewLine);
                sbscript.Append("             $(box).find(\"li\").each(function(index, element) {" + System.Environment.NewLine);
                sbscript.Append("                     data.push({" + System.Environment.NewLine);
                sbscript.Append("                         \"itemType\":$(element).find(\"input[name='UploaderitemTypeitems']\").val()," + System.Environment.NewLine);
                sbscript.Append("                         \"width\":$(element).find(\"input[name='Uploaderwidthitems']\").val()," + System.Environment.NewLine);
                sbscript.Append("                         \"height\":$(element).find(\"input[name='Uploaderheightitems']\").val()," + System.Environment.NewLine);
                sbscript.Append("                         \"coordX\":$(element).find(\"input[name='UploadercoordXitems']\").val()," + System.Environment.NewLine);
                sbscript.Append("                         \"coordY\":$(element).find(\"input[name='UploadercoordYitems']\").val()," + System.Environment.NewLine);
                sbscript.Append("                         \"markUrl\":$(element).find(\"img[name='UploaderImage" + c.ID + "']\").attr(\"src\")," + System.Environment.NewLine);


                sbscript.Append("                         \"moveable\":$(element).find(\"input[type='checkbox'][name='Uploadermoveableitems']\").is(':checked')?1:0" + System.Environment.NewLine);
                sbscript.Append("                     });" + System.Environment.NewLine);
                sbscript.Append("             });" + System.Environment.NewLine);
                // This write is what the server receives on submit. Every edit path (drag, delete,
                // input change, upload) ends by calling this function.
                sbscript.Append("             " + c.GetJqueryElement() + ".val(JSON.stringify(data));" + System.Environment.NewLine);
                sbscript.Append("             if(data.length>0){$(\"#Uploadershowbox" + c.ID + "\").show(100);}else{$(\"#Uploadershowbox" + c.ID + "\").hide();}" + System.Environment.NewLine);
                sbscript.Append("}" + System.Environment.NewLine);

                //绑定方法
                sbscript.Append("function Uploaderwatermark_" + c.ID + "_bind_" + RndDateTime + "(that,box){" + System.Environment.NewLine);
                sbscript.Append("     $(box).on(\"change\",that,function(){" + System.Environment.NewLine);
                sbscript.AppendFormat("         Uploaderwatermark_" + c.ID + "_get_" + RndDateTime + "();" + System.Environment.NewLine);
                sbscript.Append("     });" + System.Environment.NewLine);
                sbscript.Append("     Uploaderwatermark_" + c.ID + "_get_" + RndDateTime + "();" + System.Environment.NewLine);
                sbscript.Append("}" + System.Environment.NewLine);

                // Emitted ahead of setWaterMarkList, whose row template passes every data value
                // through encAttr.
                sbscript.Append(GetRowValueEncodeScript() + System.Environment.NewLine);
                // Rebuilds the entire row list from an array of items and writes that array back
                // to the hidden field.
                sbscript.Append("function setWaterMarkList(data)" + System.Environment.NewLine);
                sbscript.Append("{" + System.Environment.NewLine);
                sbscript.Append("var html='';" + System.Environment.NewLine);
                sbscript.Append("for (var i=0; i < data.length; i++) " + System.Environment.NewLine);
                sbscript.Append("{" + System.Environment.NewLine);
                //图片
                sbscript.Append("if (data[i].itemType==0)" + System.Environment.NewLine);
                sbscript.Append("{" + System.Environment.NewLine);
                // The row markup is emitted inside a single-quoted JS string literal. Data values
                // are spliced in with '+...+', and literal single quotes inside the HTML must
                // appear as \' (see the onerror attribute).
                sbscript.Append("html +='");

                sbscript.Append("<li class=\"layui-upload-item Uploadershowwaterimg\">");
                sbscript.Append("            <div class=\"layui-upload-imagebox\" style=\"background:#ccc;\">");
                sbscript.AppendFormat("                <img name=\"UploaderImage{0}\" src=\"'+encAttr(data[i].markUrl)+'\" class=\"layui-upload-image\" border=\"0\"", c.ID);
                sbscript.AppendFormat(" onerror=\"javascript:this.style.display=\\'none\\';this.onerror=null;\"");
                sbscript.AppendFormat(" onload=\"javascript:DrawImage(this,200,200);\" />");
                sbscript.Append("            </div>");
                sbscript.Append("            <div class=\"layui-upload-textbox\">");
                sbscript.AppendFormat("相对宽度: <input type=\"text\" name=\"Uploaderwidthitems\" value=\"'+encAttr(data[i].width)+'\" class=\"layui-input layui-upload-text layui-input-floatbox\" maxlength=\"10\" autocomplete=\"off\"", c.ID);
                // Read-only and disabled states are decided on the server and baked into the
                // template. Rows added later on the client inherit them too.
                if (c.Readonly) { sbscript.Append(" readonly=\"readonly\""); }
                if (c.Disable) { sbscript.Append(" disabled=\"disabled\""); }
                sbscript.Append(" />");
                sbscript.Append("            </div>");

                sbscript.Append("            <div class=\"layui-upload-textbox\">");
                sbscript.AppendFormat("相对高度: <input type=\"text\" name=\"Uploaderheightitems\" value=\"'+encAttr(data[i].height)+'\" class=\"layui-input layui-upload-text layui-input-floatbox\" maxlength=\"10\" autocomplete=\"off\"", c.ID);
                if (c.Readonly) { sbscript.Append(" readonly=\"readonly\""); }
                if (c.Disable) { sbscript.Append(" disabled=\"disabled\""); }
                sbscript.Append(" />");
                sbscript.Append("            </div>");

                sbscript.Append("            <div class=\"layui-upload-textbox\">");
                sbscript.AppendFormat("x&nbsp;&nbsp;坐&nbsp;&nbsp;标: <input type=\"text\" name=\"UploadercoordXitems\" value=\"'+encAttr(data[i].coordX)+'\" class=\"layui-input layui-upload-text layui-input-floatbox\" maxlength=\"10\" autocomplete=\"off\"", c.ID);
                if (c.Readonly) { sbscript.Append(" readonly=\"readonly\""); }
                if (c.Disable) { sbscript.Append(" disabled=\"disabled\""); }
                sbscript.Append(" />");
                sbscript.Append("            </div>");

                sbscript.Append("            <div class=\"layui-upload-textbox\">");
                sbscript.AppendFormat("y&nbsp;&nbsp;坐&nbsp;&nbsp;标: <input type=\"text\" name=\"UploadercoordYitems\" value=\"'+encAttr(data[i].coordY)+'\" class=\"layui-input layui-upload-text layui-input-floatbox\" maxlength=\"10\" autocomplete=\"off\"", c.ID);
                if (c.Readonly) { sbscript.Append(" readonly=\"readonly\""); }
                if (c.Disable) { sbscript.Append(" disabled=\"disabled\""); }
                sbscript.Append(" />");
                sbscript.Append("            </div>");

                sbscript.Append("            <div class=\"layui-upload-textbox\">");
                // lay-ignore keeps layui's form renderer from replacing this checkbox. The get
                // function reads it with is(':checked'), and the box is pre-checked only when
                // moveable equals 1.
                sbscript.AppendFormat("<label><input type=\"checkbox\" lay-ignore name=\"Uploadermoveableitems\" '+(data[i].moveable==1?' checked=\"checked\"':'')+'  value=\"\" title=\"是否可以移动\" />是否可以移动</label>");
                sbscript.Append("            </div>");

                sbscript.Append("            <div class=\"layui-upload-linkbox\">");
                sbscript.AppendFormat("                <a href=\"javascript:void(0);\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>", c.ID);
                sbscript.Append("            </div>");
                sbscript.Append("<div style=\"clear:both;\">");
                // Each row carries its itemType in a hidden input so the get function can write it
                // back.
                sbscript.Append("<input type=\"hidden\" name=\"UploaderitemTypeitems\" value=\"'+encAttr(data[i].itemType)+'\" />");
                sbscript.Append("</div>");
                // This element is the Sortable drag handle named in the Sortable options.
                sbscript.Append("<div class=\"img_move layui-icon\">" + Lanravia.IconHelper.snowflake.ToString() + "</div>");
                sbscript.Append("</li>");
                sbscript.Append("';" + System.Environment.NewLine);
                sbscript.Append("}" + System.Environment.NewLine);
                sbscript.Append("}" + System.Environment.NewLine);

                sbscript.AppendFormat("html +='<div id=\"Uploaderdivclear{0}\" style=\"clear:both;\"></div>';" + System.Environment.NewLine, c.ID);

                // Replaces the box contents. The numeral setup and layui render that follow must
                // run again on every call because the inputs are new elements.
                sbscript.AppendFormat("$(\"#Uploadershowbox{0}\").html(html);" + System.Environment.NewLine, c.ID);
                sbscript.AppendFormat("{0}.val(JSON.stringify(data));" + System.Environment.NewLine, c.GetJqueryElement());
                // Applies the numeral plugin to the size and coordinate inputs of the freshly
                // rendered rows.
                sbscript.AppendFormat("$(\"#Uploadershowbox{0}\").find(\"input.layui-input-floatbox\").numeral(20,0,2147483647);" + System.Environment.NewLine, c.ID);
                // Has layui restyle the newly inserted form elements.
                sbscript.Append("layui.use('form', function(){layui.form.render();});" + System.Environment.NewLine);
                sbscript.Append("}" + System.Environment.NewLine);

                // Seeds the list with the server-side value. Each "</" in the JSON becomes "<\/",
                // so a value containing "</script>" cannot close the surrounding script block.
                sbscript.Append("setWaterMarkList(" + (Lanravia.ObjectExtensions.Lanravia_ToJsonString(l) ?? "").Replace("</", "<\\/") + ");" + System.Environment.NewLine);

                // Wires change tracking for every row input, which also performs the initial sync.
                sbscript.AppendFormat("Uploaderwatermark_{0}_bind_" + RndDateTime + "(\"li input\",\"#Uploadershowbox{0}\");" + System.Environment.NewLine, c.ID);
                // Passes "#ID", the hidden field, as the element whose disabled state gates
                // deletion.
                sbscript.AppendFormat("Uploaderdelwatermark_{0}_list_" + RndDateTime + "(\"a[name='Uploaderdel{0}']\",\"#{0}\",\"#Uploadershowbox{0}\");" + System.Environment.NewLine, c.ID);
                // With no initial items, the list box starts hidden.
                if (l == null || l.Count == 0)
                {
                    sbscript.AppendFormat("         $(\"#Uploadershowbox{0}\").hide();" + System.Environment.NewLine, c.ID);
                }

                //拉取远程图片
                if (isRemoteImage)
                {
                    sbscript.AppendFormat("    Uploaderremoteimglist(\"#Uploaderremote{0}\",\"#Uploadershowbox{0} li\",\"{1}\",\"{2}\",\"{3}\",\"{4}\"", c.ID,
                        "img[name='UploaderImage" + c.ID + "']", "src", CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploaderRemote"), (int)c.UploadType);
                    sbscript.AppendFormat(",function(data,li,index,count){{" + System.Environment.NewLine);
                    sbscript.Append("       $(li).find(\"img[name='UploaderImage" + c.ID + "']\").hide().attr(\"src\",data.filename).show(100);" + System.Environment.NewLine);
                    sbscript.AppendFormat("        Uploaderwatermark_" + c.ID + "_get_" + RndDateTime + "();" + System.Environment.NewLine, c.ID);
                    sbscript.Append("       Alert(\"第\"+index+\"张图片转存成功，总共\"+count+\"张图！\",null,null);" + System.Environment.NewLine);
                    sbscript.Append("    }," + c.GetJqueryElement() + System.Environment.NewLine);
                    sbscript.Append(");" + System.Environment.NewLine);
                }


                System.Text.StringBuilder sbHtml = new StringBuilder();
                // Combines the upload-complete code and page script into the final uploader
                // markup.
                sbHtml.Append(LayUIContextExtensions.Get_Uploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, false, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, isRemoteImage, txt.ToString(), true, c.UploadType, sbaftercode.ToString(), sbscript.ToString()));

                return sbHtml.ToString();
            }

            return "";
        }

        /// <summary>
        /// Get_WaterMarkList_RequiredScriptList
        /// </summary>
        /// <returns></returns>
        private static MyDictionary<string, Lanravia.Enum.ScriptType> Get_WaterMarkList_RequiredScriptList()
        {
            // The watermark list needs exactly the same script set as the plain uploader.
            return LayUIContextExtensions.Get_Uploader_RequiredScriptList();
        }
        #endregion

        #region 编辑器
        /// <summary>
        /// 转化成HTML
        /// </summary>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToLayHtml(this UIContextBase.WeiXinKindEditor c)
        {
            // The extension form simply delegates to ToHtml.
            return ToHtml(c);
        }

        /// <summary>
        /// 转化成HTML
        /// </summary>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.WeiXinKindEditor c)
        {
            // The script list is built even when c is null. In that case only the markup part is
            // empty.
            return new KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string>(Get_WeiXinKindEditor_RequiredScriptList(), Get_WeiXinKindEditor_ToHtml(c));
        }


        /// <summary>
        ///获取Get_WeiXinKindEditor_ToHtml输出的Html内容
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private static string Get_WeiXinKindEditor_ToHtml(UIContextBase.WeiXinKindEditor c)
        {
            // A null control yields an empty string.
            if (c != null)
            {
                System.Text.StringBuilder txt = new StringBuilder();
                // The hidden textarea is the posted form field. The visible editor is attached to
                // the text/plain script element emitted after it.
                txt.Append("<textarea autocomplete=\"off\"");
                txt.AppendFormat(" name=\"{0}\" id=\"{1}\"", c.Name, c.ID);
                if (c.Readonly) { txt.Append(" readonly=\"readonly\""); }
                if (c.Disable) { txt.Append(" disabled=\"disabled\""); }
                if (!string.IsNullOrEmpty(c.Class)) { txt.AppendFormat(" class=\"layui-textarea {0}\"", c.Class); } else { txt.Append(" class=\"layui-textarea\""); }
                if (!string.IsNullOrEmpty(c.Param)) { txt.Append(c.Param); }
                txt.Append(" style=\"display:none;\"");
                // Title is attribute-encoded into the placeholder, and Value is HTML-encoded as
                // the textarea body.
                txt.AppendFormat(" placeholder=\"{0}\"", HttpUtility.HtmlAttributeEncode(c.Title));
                txt.Append(">");
                txt.Append(HttpUtility.HtmlEncode(c.Value));
                txt.Append("</textarea>");
                // The editor content is held raw inside a non-executing script element. MaxLength
                // is exposed on it as a maxlength attribute.
                txt.AppendFormat("<script id=\"{0}_ueditor\" name=\"{0}_ueditor\" maxlength=\"{1}\" type=\"text/plain\">", c.ID, c.MaxLength);
                // Closing script tags in the raw value are neutralised case-insensitively while
                // keeping their original case. For example, "a</Script>b" becomes "a<\/Script>b",
                // which stops the value from ending this element early. A null value writes
                // nothing.
                txt.AppendFormat("{0}</script>", Regex.Replace(c.Value ?? "", "</(script)", "<\\/$1", RegexOptions.IgnoreCase));

                txt.AppendLine("<script language=\"javascript\" type=\"text/javascript\">");
                txt.AppendLine("$(document).ready(function(){");

                // The WeiXinEditer plugin is started once the document is ready and is given the
                // server endpoint plus the textarea's jQuery element as valueTextElem.
                txt.AppendLine("$('#" + c.ID + "_ueditor').WeiXinEditer({");
                // The app id is taken from the current request's Items. If it is absent, the URL
                // ends with "appId=" and no value.
                txt.AppendFormat("'serverUrl':'{0}'", CommonMvc.GetItemSysApiUrl("WeChat_ApiManager", "UEditor?appId="+ HttpContext.Current.Items["WeiXinAppId"]?.ToString()));
                txt.AppendFormat(",'valueTextElem':{0}", c.GetJqueryElement());
                txt.Append("});");

                txt.AppendLine("\t});");
                txt.AppendLine("\t</script>");


                return txt.ToString();
            }
            else { return ""; }
        }

        /// <summary>
        /// Get_WeiXinKindEditor_RequiredScriptList
        /// </summary>
        /// <returns></returns>
        private static MyDictionary<string, Lanravia.Enum.ScriptType> Get_WeiXinKindEditor_RequiredScriptList()
        {
            // All paths share the site root plus the script folder prefix. The last entry is
            // registered as css rather than javascript.
            return new MyDictionary<string, Lanravia.Enum.ScriptType>() {
                { Common.GetRootDirectory() + Common.ScriptPath + "js/colorpicker/colorpicker-min.js",Lanravia.Enum.ScriptType.javascript}
                ,{Common.GetRootDirectory() + Common.ScriptPath + "js/ZeroClipboard/ZeroClipboard.js",Lanravia.Enum.ScriptType.javascript}
                ,{Common.GetRootDirectory() + Common.ScriptPath + "js/WeiXinEditer/ueditor.config.js",Lanravia.Enum.ScriptType.javascript}
                ,{Common.GetRootDirectory() + Common.ScriptPath + "js/WeiXinEditer/ueditor.all.min.js",Lanravia.Enum.ScriptType.javascript}
                ,{Common.GetRootDirectory() + Common.ScriptPath + "js/WeiXinEditer/ueditor.parse.js",Lanravia.Enum.ScriptType.javascript}
                ,{Common.GetRootDirectory() + Common.ScriptPath + "js/WeiXinEditer/wxeditor/WeiXinEditer.js",Lanravia.Enum.ScriptType.javascript}
                ,{Common.GetRootDirectory() + Common.ScriptPath + "js/WeiXinEditer/wxeditor/css.css",Lanravia.Enum.ScriptType.css}                
            };
        }
        #endregion

        #region 微信上传控件

        /// <summary>
        /// 获取Get_WeiXinSelectUploader_UploadHtml输出的Html内容
        /// </summary>
        /// <returns></returns>
        private static string Get_WeiXinSelectUploader_UploadHtml(string Id, string Name, string Title, string Value, long MaxLength, string Param, string Class, bool Readonly, bool Disable
            , string content, bool isMuti, UploadType? UploadType, string success, string otherJs)
        {
            // Builds the shared shell: a button bar with the hidden value field, a list container
            // holding the caller's item markup, and a document-ready script.
            System.Text.StringBuilder txt = new StringBuilder();

            txt.Append("<div class=\"layui-upload layui-upload-custom\">" + System.Environment.NewLine);

            txt.Append("<div class=\"layui-upload-title\">" + System.Environment.NewLine);
            // The library-select button is always emitted. The upload button is emitted only when
            // an UploadType is given.
            txt.Append("<button type=\"button\" class=\"layui-btn\" id=\"UploaderSelect_" + Id + "_btn\" style=\"width:auto;margin-right: 10px;\">" + Lanravia.IconHelper.search.ToString() + "从素材库选择</button>" + System.Environment.NewLine);
            if (UploadType != null)
            {
                txt.Append("<button type=\"button\" class=\"layui-btn\" id=\"Uploader_" + Id + "_btn\">" + Lanravia.IconHelper.upload.ToString() + "点击上传</button>" + System.Environment.NewLine);
            }
            // The hidden input carries the control value and has the control ID. Other scripts
            // locate it through c.GetJqueryElement().
            txt.Append("<input type=\"hidden\"");
            txt.AppendFormat(" name=\"{0}\" id=\"{1}\"", Name, Id);
            if (Readonly) { txt.Append(" readonly=\"readonly\""); }
            if (Disable) { txt.Append(" disabled=\"disabled\""); }
            if (!string.IsNullOrEmpty(Class)) { txt.AppendFormat(" class=\"layui-input {0}\"", Class); } else { txt.Append(" class=\"layui-input\""); }
            // maxlength is written only for positive values, so zero or negative values mean no
            // limit.
            if (MaxLength > 0) { txt.AppendFormat(" maxlength=\"{0}\"", MaxLength); }
            // Param is appended verbatim right after the previous attribute. It must begin with a
            // space, for example " data-x=\"1\"".
            if (!string.IsNullOrEmpty(Param)) { txt.Append(Param); }
            txt.Append(" autocomplete=\"off\"");
            txt.AppendFormat(" title=\"{0}\"", HttpUtility.HtmlAttributeEncode(Title));
            txt.AppendFormat(" value=\"{0}\"", HttpUtility.HtmlAttributeEncode(Value));
            txt.Append(" />" + System.Environment.NewLine);
            txt.Append("        <div style=\"clear:both;\"></div>" + System.Environment.NewLine);
            txt.Append("</div>" + System.Environment.NewLine);

            txt.Append("<blockquote class=\"layui-upload-content\">" + System.Environment.NewLine);
            txt.Append("<ul class=\"layui-upload-list\" id=\"Uploadershowbox" + Id + "\">" + System.Environment.NewLine);
            // The caller's item markup goes inside the list, ahead of the clear div.
            txt.Append(content + System.Environment.NewLine);
            txt.Append("  <div id=\"Uploaderdivclear" + Id + "\" style=\"clear:both;\"></div>" + System.Environment.NewLine);
            txt.Append("</ul>" + System.Environment.NewLine);
            txt.Append("</blockquote>" + System.Environment.NewLine);

            txt.Append("</div>" + System.Environment.NewLine);

            txt.Append("<script language=\"javascript\" type=\"text/javascript\">" + System.Environment.NewLine);
            txt.Append("$(document).ready(function(){" + System.Environment.NewLine);

            // Upload wiring exists only alongside the upload button emitted above.
            if (UploadType.HasValue)
            {
                string JsPath = Lanravia.Common.GetRootDirectory() + Lanravia.Common.ScriptPath + "js/LayUI/";
                // Converts the extension list into the form bindUploadBtn takes. For example,
                // ".jpg;.png" becomes "jpg;.png" after the replace step yields "jpg|png"… more
                // precisely, the replace turns ".jpg;.png" into ".jpg|png", and TrimStart removes
                // the leading dot to give "jpg|png".
                string extall = Lanravia.UploadHelper.GetUploadExts(UploadType.Value).Replace(";.", "|").TrimStart(new[] { '.' });
                txt.Append("bindUploadBtn({")
                .Append("btns:\"#Uploader_" + Id + "_btn\",")
                .Append("queueID:\"#Uploader_Queue" + Id + "\",")
                .Append("jsPath:\"" + JsPath + "\",")
                .Append("apiPath:\"" + CommonMvc.GetItemSysApiUrl("WeChat_ApiManager", "WeiXinForeverJqueryUploader") + "\",")
                .Append("extall:\"" + extall + "\",")  //文件限制扩展名
                .Append(string.Format("maxsize:{0},", UploadHelper.GetMaxSize(UploadType.Value)))
                .Append(string.Format("adddata:{{\"uploadtype\":{0},\"appId\":\"{1}\",{2}}},", (int)UploadType.Value, HttpContext.Current.Items["WeiXinAppId"], UploadHelper.GetCookieValue()))
                .Append("complete:function(data,index,upload){" + success + "},")
                .Append("multiple:" + isMuti.ToString().ToLower() + ",")
                .Append("auto:true")
            .Append("});");
            }

            // If either flag is set, both buttons are disabled and the delete links in the initial
            // items are hidden. Selecting the upload button when it was not emitted has no effect
            // in jQuery.
            if (Readonly | Disable)
            {
                txt.AppendFormat("        $(\"#UploaderSelect_{0}_btn\").prop('disabled',true);" + System.Environment.NewLine, Id);
                txt.AppendFormat("        $(\"#Uploader_{0}_btn\").prop('disabled',true);" + System.Environment.NewLine, Id);

                txt.AppendFormat("        $(\"#Uploadershowbox{0}\").find(\"[name='Uploaderdel{0}']\").hide();" + System.Environment.NewLine, Id);
            }

            // Caller script runs in the same ready handler after the disabling steps above.
            txt.Append(otherJs);
            txt.Append("});" + System.Environment.NewLine);
            txt.Append("</script>\n");

            return txt.ToString();
        }

        /// <summary>
        /// Get_WeiXinSelect_RequiredScriptList
        /// </summary>
        /// <returns></returns>
        private static MyDictionary<string, Lanravia.Enum.ScriptType> Get_WeiXinSelect_RequiredScriptList()
        {
            //需要返回当前需要添加的脚本文档路径
            MyDictionary<string, Lanravia.Enum.ScriptType> list = Get_LayUI_RequiredScriptList();
            // A null base list is replaced with an empty dictionary, so the Uploader.js entry
            // always has somewhere to go.
            if (list == null) { list = new MyDictionary<string, Lanravia.Enum.ScriptType>(); }
            return list.Lanravia_AddOrCover(Lanravia.Common.GetRootDirectory() + Lanravia.Common.ScriptPath + "js/upload/Uploader.js", Lanravia.Enum.ScriptType.javascript);
        }


        #endregion

        #region PC选择微信上传图片
        /// <summary>
        /// 转化成HTML
        /// </summary>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToLayHtml(this UIContextBase.WeiXinSelectUploaderImage c)
        {
            // The extension form delegates to ToHtml.
            return ToHtml(c);
        }

        /// <summary>
        /// 转化成HTML
        /// </summary>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.WeiXinSelectUploaderImage c)
        {
            // Pairs the picker's script list with its markup. The script list is built even for a
            // null control.
            return new KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string>(Get_WeiXinSelectUploaderImage_RequiredScriptList(), Get_WeiXinSelectUploaderImage_ToHtml(c));
        }

        /// <summary>
        /// 获取Get_WeiXinSelectUploaderImage_ToHtml输出的Html内容
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private static string Get_WeiXinSelectUploaderImage_ToHtml(UIContextBase.WeiXinSelectUploaderImage c)
        {
            // A null control yields an empty string.
            if (c != null)
            {
                // Builds a single preview item whose img has an empty src at first. The onerror
                // handler hides the broken image until a preview URL is set.
                System.Text.StringBuilder item = new StringBuilder();
                item.Append("        <li class=\"layui-upload-item\">");
                item.Append("            <div class=\"layui-upload-imagebox\">" + System.Environment.NewLine);
                item.AppendFormat("                <img id=\"WeiXinSelectUploaderImage{0}\" src=\"{1}\" class=\"layui-upload-image\" border=\"0\""
                    , c.ID, "");
                item.AppendFormat(" onerror=\"javascript:this.style.display='none';this.onerror=null;\"");
                item.AppendFormat(" onload=\"javascript:DrawImage(this,200,200);\" />" + System.Environment.NewLine);
                item.Append("            </div>" + System.Environment.NewLine);

                item.Append("            <div class=\"layui-upload-linkbox\">" + System.Environment.NewLine);
                // The delete link gets both an id and a name. Uploaderdelimg targets it by id, and
                // the shell's read-only branch hides it by name.
                item.AppendFormat("                <a href=\"javascript:void(0);\" id=\"Uploaderdel{0}\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" + System.Environment.NewLine, c.ID);
                item.Append("            </div>" + System.Environment.NewLine);
                item.Append("         </li>" + System.Environment.NewLine);

                // On upload completion, the returned filename becomes the preview while mediaId
                // goes into the hidden field. The posted value is therefore a media id, not a URL.
                string success_script = string.Format("         $(\"#WeiXinSelectUploaderImage{0}\").hide().attr(\"src\",data.filename).show(100);" + System.Environment.NewLine, c.ID)
                    + string.Format("         {0}.val(data.mediaId);" + System.Environment.NewLine, c.GetJqueryElement());


                System.Text.StringBuilder sbscript = new StringBuilder();
                sbscript.Append(GetRowValueEncodeScript() + System.Environment.NewLine);
                // Links the delete link, the hidden field and the preview image for clearing the
                // selection.
                sbscript.AppendFormat("    Uploaderdelimg(\"#Uploaderdel{0}\",\"#{0}\",\"#WeiXinSelectUploaderImage{0}\");" + System.Environment.NewLine, c.ID);

                // The query parameters are passed as a function, so the title in the search box is
                // read each time the list is requested. The #IDTitle box, #Search_ID button and
                // #UploaderSelectBox_ID dialog are all emitted at the bottom of this method.
                sbscript.AppendFormat("    bindUploaderSelectUpload(\"#UploaderSelect_{0}_btn\",\"#UploaderSelectBox_{0}\",\"#Search_{0}\",\"{1}\",{2}", c.ID, CommonMvc.GetItemSysApiUrl("WeChat_ApiManager", "GetWeiXinForeverMediaList"),"function(){return {'WeiXinMediaType':'image','Title':$('#" + c.ID + "Title').val(),'appId':'"+HttpContext.Current.Items["WeiXinAppId"]?.ToString()+"'}}");

                // The first callback fills the result list. It clears the list, then appends one
                // item per row with Title, FilePath, WeiXinUrl and MediaId kept as attributes for
                // the confirm step, each passed through encAttr.
                sbscript.AppendLine(",function(msg){");

                sbscript.AppendFormat("$(\"#UploaderSelectBox_{0} .UploaderSelectBoxSearchContent\").html('');", c.ID);
                sbscript.AppendLine("");
                sbscript.AppendLine("for(var indd=0;indd<msg.content.rows.length;indd++){");

                sbscript.AppendFormat(" $(\"#UploaderSelectBox_{0} .UploaderSelectBoxSearchContent\").append('", c.ID);
                sbscript.Append("<li class=\"layui-upload-item\"");
                sbscript.Append(" Title=\"'+encAttr(msg.content.rows[indd].Title)+'\"");
                sbscript.Append(" FilePath=\"'+encAttr(msg.content.rows[indd].FilePath)+'\"");
                sbscript.Append(" WeiXinUrl=\"'+encAttr(msg.content.rows[indd].WeiXinUrl)+'\"");
                sbscript.Append(" MediaId=\"'+encAttr(msg.content.rows[indd].MediaId)+'\"");
                sbscript.Append(">");
                sbscript.Append("            <div class=\"layui-upload-imagebox\">");
                sbscript.AppendFormat("                <img src=\"'+encAttr(msg.content.rows[indd].FilePath)+'\" alt=\"'+encAttr(msg.content.rows[indd].Title)+'\"  class=\"layui-upload-image\" border=\"0\"", c.ID);
                sbscript.AppendFormat(" onerror=\"javascript:this.style.display=\\'none\\';this.onerror=null;\"");
                sbscript.AppendFormat(" onload=\"javascript:DrawImage(this,200,200);\" />");
                sbscript.Append("            </div>");
                sbscript.Append("            <div class=\"layui-upload-textbox\">");
                sbscript.Append("'+encAttr(msg.content.rows[indd].Title)+'");
                sbscript.Append("            </div>");
                sbscript.Append("         </li>");
                sbscript.AppendFormat("');" + System.Environment.NewLine);
                sbscript.AppendLine("}");

                // A clear item is appended after the last result to end the floated rows.
                sbscript.AppendFormat("$(\"#UploaderSelectBox_{0} .UploaderSelectBoxSearchContent\").append('<li class=\"clear\"></li>');", c.ID); sbscript.AppendLine();

                sbscript.Append("}");

                // The second callback confirms the choice. If an element marked .selected exists
                // in the results, its FilePath becomes the preview and its MediaId becomes the
                // value. The tip is closed whether or not anything was selected.
                sbscript.AppendLine(",function(){");
                sbscript.AppendFormat("var selt=$('#UploaderSelectBox_{0} .UploaderSelectBoxSearchContent').find('.selected');",c.ID);
                sbscript.AppendLine("if(selt.length>0){");
                sbscript.AppendFormat("$(\"#WeiXinSelectUploaderImage{0}\").hide().attr(\"src\",selt.attr('FilePath')).show(100);",c.ID);
                sbscript.AppendFormat("{0}.val(selt.attr('MediaId'));",c.GetJqueryElement());
                sbscript.Append("}");


                sbscript.AppendLine("window.TipsClose();");
                sbscript.Append("}");


                sbscript.AppendLine(");");

                // With a stored media id, its preview is fetched on load, since the value holds
                // only the id and not an image path.
                if (!string.IsNullOrWhiteSpace(c.Value))
                {
                    // The media id is JS-string-encoded because it sits inside a single-quoted
                    // literal.
                    sbscript.AppendFormat("postdata('{0}',{{'MediaId':'{1}','appId':'{2}'}}", CommonMvc.GetItemSysApiUrl("WeChat_ApiManager", "GetWeiXinForeverMedia"), HttpUtility.JavaScriptStringEncode(c.Value), HttpContext.Current.Items["WeiXinAppId"]?.ToString()); sbscript.AppendLine(",function(msg){ ");
                    // On success, the preview shows FilePath. When a login is required, the
                    // returned content opens in a 90% dialog. Any other failure shows showMessage
                    // as an error alert.
                    sbscript.AppendLine("if(msg.success) { ");
                    sbscript.AppendFormat("$(\"#WeiXinSelectUploaderImage{0}\").hide().attr(\"src\",msg.content.FilePath).show(100);", c.ID);
                    sbscript.AppendLine("} else if(msg.isNeedLogin){ ");
                    sbscript.AppendLine("\twindow.OpenHtml(msg.content,'90%','90%');");
                    sbscript.AppendLine("} else {");
                    sbscript.AppendLine("    Alert(msg.showMessage, null, null, false, 'error');");
                    sbscript.AppendLine("} ");
                    sbscript.AppendLine("  } ,true,false ,function(){\t");
                    sbscript.AppendLine(" });\t");
                }

                #region 底部

                System.Text.StringBuilder txt = new StringBuilder();
                // isMuti is false, so a single file is uploaded and replaces the current preview
                // and value.
                txt.Append(LayUIContextExtensions.Get_WeiXinSelectUploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, item.ToString(), false, c.UploadType, success_script, sbscript.ToString()));

                // The selection dialog markup follows the control. Its element ids must match the
                // selectors passed to bindUploaderSelectUpload.
                txt.AppendFormat("<div id=\"UploaderSelectBox_{0}\" class=\"UploaderSelectBox\">", c.ID);
                txt.Append("<div class=\"UploaderSelectBoxSearch\">");
                txt.Append("查询:&nbsp;&nbsp;&nbsp;&nbsp;");
                // This textbox's id, c.ID + "Title", is what the query-parameter function reads.
                // Titles are limited to 50 characters.
                UIContextBase.TextBox tb_title = new UIContextBase.TextBox(c.ID + "Title");
                tb_title.SetTitle("标题").SetMaxLength(50);
                txt.Append(Get_TextBox_ToHtml(tb_title));
                txt.AppendFormat("&nbsp;&nbsp;&nbsp;&nbsp;<input type=\"button\" class=\"layui-btn\" value=\"搜索\" id=\"Search_{0}\">", c.ID);
                txt.AppendLine("</div>");
                txt.Append("<ul class=\"layui-upload-list UploaderSelectBoxSearchContent\">");
                txt.AppendLine("</ul>");
                txt.Append("<div class=\"UploaderSelectBoxSearchPager\">");
                txt.AppendLine("</div>");
                txt.AppendLine("</div>");

                return txt.ToString();

                #endregion
            }
            return "";
        }

        /// <summary>
        /// Get_WeiXinSelectUploaderImage_RequiredScriptList
        /// </summary>
        /// <returns></returns>
        private static MyDictionary<string, Lanravia.Enum.ScriptType> Get_WeiXinSelectUploaderImage_RequiredScriptList()
        {
            // The image picker reuses the shared select-uploader script set.
            return Get_WeiXinSelect_RequiredScriptList();
        }
        #endregion

        #region PC选择微信多媒体
        /// <summary>
        /// 转化成HTML
        /// </summary>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToLayHtml(this UIContextBase.WeiXinSelectUploaderMidea c)
        {
            // The extension form delegates to ToHtml.
            return ToHtml(c);
        }

        /// <summary>
        /// 转化成HTML
        /// </summary>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.WeiXinSelectUploaderMidea c)
        {
            // Follows the same pairing of script list and markup as the image picker.
            return new KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string>(Get_WeiXinSelectUploaderMidea_RequiredScriptList(), Get_WeiXinSelectUploaderMidea_ToHtml(c));
        }
        #endregion
    }
}
