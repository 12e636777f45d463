/*
 * Builds the layui HTML and inline jQuery for WeChat media fields. These are pickers that let a
 * user either upload a thumb, video or voice file or choose one from a server-side list, plus a
 * wangEditor rich-text area and a plain image uploader. Each public ToLayHtml extension forwards
 * to ToHtml, which pairs the script files the control needs with the markup from a private
 * Get_..._ToHtml builder. The picker builders share one shape: a preview list item, an
 * upload-success script and an option script that wires the delete link and the selection dialog,
 * all handed to Get_WeiXinSelectUploader_UploadHtml and followed by a selection box with a title
 * search field and a result list. Element ids derived from the control ID tie the server markup to
 * the generated script, so their prefixes must stay in step, and rendering reads
 * HttpContext.Current.Items["WeiXinAppId"], so these builders expect to run inside a web request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using static Lanravia.UIContextBase;

namespace Lanravia
{
    /// <summary>
    /// layui扩展
    /// </summary>
    public static partial class LayUIContextExtensions
    {
        #region 微信选择_大缩略图
        /// <summary>
        /// Renders the thumb picker, whose bound input holds only the WeChat MediaId. The preview
        /// image therefore starts without a URL and is filled by an upload, a pick from the list,
        /// or the lookup emitted below when Value is set. A null control yields an empty string.
        /// </summary>
        private static string Get_WeiXinSelectUploaderThumb_ToHtml(UIContextBase.WeiXinSelectUploaderThumb c)
        {
            if (c != null)
            {
                System.Text.StringBuilder sbhtml = new System.Text.StringBuilder();
                sbhtml.Append("        <li class=\"layui-upload-item\">");
                sbhtml.Append("            <div class=\"layui-upload-imagebox\">" + Environment.NewLine);
                // Value is not used as the src here because it is a media id; the lookup script
                // further down supplies the URL. The onerror handler hides a broken image and
                // clears itself so it fires once, and onload calls DrawImage with a 200 by 200
                // box.
                sbhtml.AppendFormat("                <img id=\"WeiXinSelectUploaderThumb{0}\" src=\"{1}\" class=\"layui-upload-image\" border=\"0\"", c.ID, "");//设置默认文件
                sbhtml.AppendFormat(" onerror=\"javascript:this.style.display='none';this.onerror=null;\"");
                sbhtml.AppendFormat(" onload=\"javascript:DrawImage(this,200,200);\" />" + Environment.NewLine);
                sbhtml.Append("            </div>" + Environment.NewLine);
                sbhtml.Append("            <div class=\"layui-upload-linkbox\">" + Environment.NewLine);
                sbhtml.AppendFormat("                <a href=\"javascript:void(0);\" id=\"Uploaderdel{0}\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" + Environment.NewLine, c.ID);
                sbhtml.Append("            </div>" + Environment.NewLine);
                sbhtml.Append("         </li>" + Environment.NewLine);
                // Script run after a direct upload: the preview switches to data.filename while
                // the input receives data.mediaId, so the saved value is the media id and the
                // preview shows the file URL.
                string strScript_uploadSuccess = string.Format("         $(\"#WeiXinSelectUploaderThumb{0}\").hide().attr(\"src\",data.filename).show(100);" + Environment.NewLine, c.ID) +
                      string.Format("         {0}.val(data.mediaId);" + Environment.NewLine, c.GetJqueryElement());

                System.Text.StringBuilder sboption = new System.Text.StringBuilder();
                // Uploaderdelimg gets the delete link, the input (#ID) and the preview image,
                // using the same ids emitted in sbhtml above.
                sboption.AppendFormat("    Uploaderdelimg(\"#Uploaderdel{0}\",\"#{0}\",\"#WeiXinSelectUploaderThumb{0}\");" + Environment.NewLine,
                           c.ID);

                // Binds the picker dialog: the open button, the box rendered at the end of this
                // method, its search button, the list API URL, and a function evaluated at query
                // time that returns WeiXinMediaType 'thumb', the current text of the ID+"Title"
                // search box and the app id. A missing WeiXinAppId becomes an empty string through
                // ?.ToString(). The two functions appended next are further arguments of the same
                // call.
                sboption.AppendFormat("    bindUploaderSelectUpload(\"#UploaderSelect_{0}_btn\",\"#UploaderSelectBox_{0}\",\"#Search_{0}\",\"{1}\",{2}",
                   c.ID, CommonMvc.GetItemSysApiUrl("WeChat_ApiManager", "GetWeiXinForeverMediaList"), "function(){return {'WeiXinMediaType':'thumb','Title':$('#" + c.ID + "Title').val(),'appId':'" + HttpContext.Current.Items["WeiXinAppId"]?.ToString() + "'}}");

                // First callback: clears earlier results, then renders one list item per entry of
                // msg.content.rows, each carrying Title, FilePath, WeiXinUrl and MediaId as
                // attributes for the confirm callback to read.
                sboption.AppendLine(",function(msg){");
                sboption.AppendFormat("$(\"#UploaderSelectBox_{0} .UploaderSelectBoxSearchContent\").html('');", c.ID);
                sboption.AppendLine("");
                // encodeHtml escapes &, < and > through jQuery text/html and then both quote
                // characters, so a row value placed in the double-quoted attributes or element
                // text below cannot end an attribute early.
                sboption.AppendLine("var encodeHtml=function(s){return $('<div/>').text(String(s)).html().replace(/\"/g,'&quot;').replace(/'/g,'&#39;');};");
                sboption.AppendLine("for(var indd=0;indd<msg.content.rows.length;indd++){");
                // The item markup is a single-quoted JavaScript string literal, with each row
                // value spliced in by '+encodeHtml(...)+'.
                sboption.AppendFormat(" $(\"#UploaderSelectBox_{0} .UploaderSelectBoxSearchContent\").append('", c.ID);
                sboption.Append("<li class=\"layui-upload-item\"");
                sboption.Append(" Title=\"'+encodeHtml(msg.content.rows[indd].Title)+'\"");
                sboption.Append(" FilePath=\"'+encodeHtml(msg.content.rows[indd].FilePath)+'\"");
                sboption.Append(" WeiXinUrl=\"'+encodeHtml(msg.content.rows[indd].WeiXinUrl)+'\"");
                sboption.Append(" MediaId=\"'+encodeHtml(msg.content.rows[indd].MediaId)+'\"");
                sboption.Append(">");
                sboption.Append("            <div class=\"layui-upload-imagebox\">");
                sboption.AppendFormat("                <img src=\"'+encodeHtml(msg.content.rows[indd].FilePath)+'\" alt=\"'+encodeHtml(msg.content.rows[indd].Title)+'\"  class=\"layui-upload-image\" border=\"0\"", c.ID);//设置默认文件
                // Inside that single-quoted literal the quotes of the onerror code have to reach
                // the browser as \' , which is why the C# text uses \\' here while the
                // server-rendered image above uses plain quotes.
                sboption.AppendFormat(" onerror=\"javascript:this.style.display=\\'none\\';this.onerror=null;\"");
                sboption.AppendFormat(" onload=\"javascript:DrawImage(this,200,200);\" />");
                sboption.Append("            </div>");
                sboption.Append("            <div class=\"layui-upload-textbox\">");
                sboption.Append("'+encodeHtml(msg.content.rows[indd].Title)+'");
                sboption.Append("            </div>");
                sboption.Append("         </li>");
                sboption.AppendFormat("');" + Environment.NewLine);
                sboption.AppendLine("}");
                // A trailing li with class clear is appended after the loop, including when no
                // rows came back.
                sboption.AppendFormat("$(\"#UploaderSelectBox_{0} .UploaderSelectBoxSearchContent\").append('<li class=\"clear\"></li>');", c.ID);
                sboption.AppendLine();
                sboption.Append("}");
                // Confirm callback: takes the item marked selected in this box, copies its
                // FilePath into the preview and its MediaId into the input, then closes the tip
                // window whether or not anything was selected.
                sboption.AppendLine(",function(){");
                sboption.AppendFormat("var selt=$('#UploaderSelectBox_{0} .UploaderSelectBoxSearchContent').find('.selected');", c.ID);
                sboption.AppendLine("if(selt.length>0){");
                sboption.AppendFormat("$(\"#WeiXinSelectUploaderThumb{0}\").hide().attr(\"src\",selt.attr('FilePath')).show(100);", c.ID);
                sboption.AppendFormat("{0}.val(selt.attr('MediaId'));", c.GetJqueryElement());
                sboption.Append("}");
                sboption.AppendLine("window.TipsClose();");
                sboption.Append("}");
                sboption.AppendLine(");");

                // With a stored MediaId, a request to GetWeiXinForeverMedia is emitted to run at
                // page load so the preview gets the file URL; a null or whitespace value skips it
                // and the preview stays empty.
                if (!string.IsNullOrWhiteSpace(c.Value))
                {
                    // The doubled braces are AppendFormat escapes for the object literal, and the
                    // MediaId goes through JavaScriptStringEncode because it sits inside a
                    // single-quoted JS string. On the reply, success sets the preview src from
                    // msg.content.FilePath, isNeedLogin opens msg.content in a 90% by 90% window,
                    // and anything else shows msg.showMessage as an error.
                    sboption.AppendFormat("postdata('{0}',{{'MediaId':'{1}','appId':'" + HttpContext.Current.Items["WeiXinAppId"] + "'}},function(msg)", CommonMvc.GetItemSysApiUrl("WeChat_ApiManager", "GetWeiXinForeverMedia"), HttpUtility.JavaScriptStringEncode(c.Value));
                    sboption.AppendLine("{ ");
                    sboption.AppendLine("if(msg.success) { ");
                    sboption.AppendFormat("$(\"#WeiXinSelectUploaderThumb{0}\").hide().attr(\"src\",msg.content.FilePath).show(100);", c.ID);
                    sboption.AppendLine("} else if(msg.isNeedLogin){ ");
                    sboption.AppendLine("	window.OpenHtml(msg.content,'90%','90%');");
                    sboption.AppendLine("} else {");
                    sboption.AppendLine("    Alert(msg.showMessage, null, null, false, 'error');");
                    sboption.AppendLine("} ");
                    sboption.AppendLine("  } ,true,false ,function(){	");
                    sboption.AppendLine(" });	");
                }
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // The shared helper receives the preview item, the upload-success script and the
                // option script; the selection box appended after it carries the
                // UploaderSelectBox_ID and Search_ID ids that the option script targets.
                sb.Append(Get_WeiXinSelectUploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, sbhtml.ToString(), false, c.UploadType, strScript_uploadSuccess, sboption.ToString()));
                sb.AppendFormat("<div id=\"UploaderSelectBox_{0}\" class=\"UploaderSelectBox\">", c.ID);
                sb.Append("<div class=\"UploaderSelectBoxSearch\">");
                sb.Append("查询:&nbsp;&nbsp;&nbsp;&nbsp;");
                // The search field's id is ID+"Title", which the query function built above reads
                // with .val(); its input is limited to 50 characters.
                TextBox txtUploaderSelectTitle = new TextBox(c.ID + "Title");
                txtUploaderSelectTitle.SetTitle("标题").SetMaxLength(50);
                sb.Append(Get_TextBox_ToHtml(txtUploaderSelectTitle));
                sb.AppendFormat("&nbsp;&nbsp;&nbsp;&nbsp;<input type=\"button\" class=\"layui-btn\" value=\"搜索\" id=\"Search_{0}\">", c.ID);
                sb.AppendLine("</div>");
                sb.Append("<ul class=\"layui-upload-list UploaderSelectBoxSearchContent\">");
                sb.AppendLine("</ul>");
                sb.Append("<div class=\"UploaderSelectBoxSearchPager\">");
                sb.AppendLine("</div>");
                sb.AppendLine("</div>");
                return sb.ToString();
            }
            return "";
        }
        /// <summary>
        /// The thumb picker loads the same script set as the other WeChat pickers.
        /// </summary>
        private static MyDictionary<string, Lanravia.Enum.ScriptType> Get_WeiXinSelectUploaderThumb_RequiredScriptList()
        {
            return Get_WeiXinSelect_RequiredScriptList();
        }
        #endregion
        #region 微信选择_视频
        /// <summary>
        /// Extension entry for the video picker; the result pairs the required script list with the
        /// markup, and a null control still yields the script list with empty HTML.
        /// </summary>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToLayHtml(this UIContextBase.WeiXinSelectUploaderVideo c)
        {
            return ToHtml(c);
        }
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.WeiXinSelectUploaderVideo c)
        {
            return new KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string>(Get_WeiXinSelectUploaderVideo_RequiredScriptList(),
                  Get_WeiXinSelectUploaderVideo_ToHtml(c));
        }
        /// <summary>
        /// Renders the video picker. Unlike the thumb and voice pickers its stored value is a JSON
        /// object, so the preview link is filled on the server from it and no lookup request is
        /// emitted.
        /// </summary>
        private static string Get_WeiXinSelectUploaderVideo_ToHtml(UIContextBase.WeiXinSelectUploaderVideo c)
        {
            if (c != null)
            {
                UIContextBase.WeiXinSelectUploaderVideoModel videoModel = new UIContextBase.WeiXinSelectUploaderVideoModel();
                // Value is parsed only when CheckValue accepts it and it is non-empty; otherwise
                // the freshly constructed model supplies the preview link.
                if (c.CheckValue(c.Value) && !string.IsNullOrEmpty(c.Value))
                {
                    videoModel = JsonHelper.StringToJson<UIContextBase.WeiXinSelectUploaderVideoModel>(c.Value);
                }
                System.Text.StringBuilder sbhtml = new System.Text.StringBuilder();
                sbhtml.Append("        <li class=\"layui-upload-item layui-upload-item-full\">" + System.Environment.NewLine);
                sbhtml.Append("            <div class=\"layui-upload-filebox\">" + System.Environment.NewLine);
                // FilePath fills both the href and the link text and Title the tooltip, each
                // HTML-encoded because they come from the stored JSON.
                sbhtml.AppendFormat("                <a id=\"WeiXinSelectUploaderVideo{0}\" href=\"{1}\" title=\"{2}\" class=\"layui-upload-filelink\" target=\"_blank\">{1}</a>" + System.Environment.NewLine, c.ID, HttpUtility.HtmlEncode(videoModel.FilePath), HttpUtility.HtmlEncode(videoModel.Title));
                sbhtml.Append("            </div>" + System.Environment.NewLine);
                sbhtml.Append("            <div class=\"layui-upload-linkbox\">" + Environment.NewLine);
                sbhtml.AppendFormat("                <a href=\"javascript:void(0);\" id=\"Uploaderdel{0}\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" + System.Environment.NewLine, c.ID);
                sbhtml.Append("            </div>" + System.Environment.NewLine);
                sbhtml.Append("         </li>" + System.Environment.NewLine);
                // After an upload the link shows data.filename, and the input gets a JSON string
                // with MsgType 'video', Title, Description (taken from data.introduction),
                // FilePath and MediaId, which the next render parses at the JsonHelper call above.
                string strScript_uploadSuccess = string.Format("         $(\"#WeiXinSelectUploaderVideo{0}\").hide().attr(\"href\",data.filename).attr(\"title\",data.title).text(data.filename).show(100);" + System.Environment.NewLine, c.ID) +
                     string.Format("         {0}.val(JSON.stringify({{'MsgType':'video','Title':data.title,'Description':data.introduction,'FilePath':data.filename,'MediaId':data.mediaId}}));" + System.Environment.NewLine, c.GetJqueryElement());

                System.Text.StringBuilder sboption = new StringBuilder();
                // Video and voice pass a link rather than an image to Uploaderdelfile.
                sboption.AppendFormat("    Uploaderdelfile(\"#Uploaderdel{0}\",\"#{0}\",\"#WeiXinSelectUploaderVideo{0}\");" + System.Environment.NewLine,
                           c.ID);
                // Same dialog binding as the thumb picker, with WeiXinMediaType 'video'.
                sboption.AppendFormat("    bindUploaderSelectUpload(\"#UploaderSelect_{0}_btn\",\"#UploaderSelectBox_{0}\",\"#Search_{0}\",\"{1}\",{2}",
                   c.ID, CommonMvc.GetItemSysApiUrl("WeChat_ApiManager", "GetWeiXinForeverMediaList"), "function(){return {'WeiXinMediaType':'video','Title':$('#" + c.ID + "Title').val(),'appId':'" + HttpContext.Current.Items["WeiXinAppId"]?.ToString() + "'}}");
                sboption.AppendLine(",function(msg){");
                sboption.AppendFormat("$(\"#UploaderSelectBox_{0} .UploaderSelectBoxSearchContent\").html('');", c.ID);
                sboption.AppendLine("");
                sboption.AppendLine("var encodeHtml=function(s){return $('<div/>').text(String(s)).html().replace(/\"/g,'&quot;').replace(/'/g,'&#39;');};");
                sboption.AppendLine("for(var indd=0;indd<msg.content.rows.length;indd++){");
                // Each row becomes a jQuery object so that attributes can be set with .attr after
                // the markup is parsed, instead of being spliced into the string.
                sboption.Append(" var newli=$('");
                sboption.Append("<li class=\"layui-upload-item  layui-upload-item-full\"");
                sboption.Append(">");
                sboption.Append("            <div class=\"layui-upload-filebox\">");
                sboption.Append("          <a href=\"'+encodeHtml(msg.content.rows[indd].FilePath)+'\" title=\"'+encodeHtml(msg.content.rows[indd].Title)+'\" class=\"layui-upload-filelink\" target=\"_blank\">'+encodeHtml(msg.content.rows[indd].FilePath)+'</a>");
                sboption.Append("            </div>");
                sboption.Append("            <div class=\"layui-upload-textbox\">");
                sboption.Append("'+encodeHtml(msg.content.rows[indd].Title)+'");
                sboption.Append("            </div>");
                sboption.Append("         </li>");
                sboption.Append("');" + Environment.NewLine);
                // data-has receives the whole row serialized with JSON.stringify; these three
                // attributes are set through the DOM, so they are not passed through encodeHtml.
                sboption.Append("newli.attr('data-has',JSON.stringify(msg.content.rows[indd]));" + Environment.NewLine);
                sboption.Append("newli.attr('Title',msg.content.rows[indd].Title);" + Environment.NewLine);
                sboption.Append("newli.attr('FilePath',msg.content.rows[indd].FilePath);" + Environment.NewLine);
                sboption.AppendFormat("$(\"#UploaderSelectBox_{0} .UploaderSelectBoxSearchContent\").append(newli);", c.ID);
                sboption.AppendLine("}");
                sboption.AppendFormat("$(\"#UploaderSelectBox_{0} .UploaderSelectBoxSearchContent\").append('<li class=\"clear\"></li>');", c.ID);
                sboption.AppendLine();
                sboption.Append("}");
                sboption.AppendLine(",function(){");
                sboption.AppendFormat("var selt=$('#UploaderSelectBox_{0} .UploaderSelectBoxSearchContent').find('.selected');", c.ID);
                sboption.AppendLine("if(selt.length>0){");
                // On confirm the link takes the selected row's FilePath and Title, and the input
                // receives the data-has JSON, so a picked video stores the full row object while
                // an upload stores the MsgType object built above.
                sboption.AppendFormat("$(\"#WeiXinSelectUploaderVideo{0}\").hide().attr('href',selt.attr('FilePath')).attr('title',selt.attr('Title')).text(selt.attr('FilePath')).show(100);", c.ID);
                sboption.AppendFormat("{0}.val(selt.attr('data-has'));", c.GetJqueryElement());
                sboption.Append("}");
                sboption.AppendLine("window.TipsClose();");
                sboption.Append("}");
                sboption.AppendLine(");");
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // Same assembly as the thumb picker: the shared helper, then the selection box
                // whose ids match the option script.
                sb.Append(Get_WeiXinSelectUploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, sbhtml.ToString(), false, c.UploadType, strScript_uploadSuccess, sboption.ToString()));
                sb.AppendFormat("<div id=\"UploaderSelectBox_{0}\" class=\"UploaderSelectBox\">", c.ID);
                sb.Append("<div class=\"UploaderSelectBoxSearch\">");
                sb.Append("查询:&nbsp;&nbsp;&nbsp;&nbsp;");
                TextBox txtUploaderSelectTitle = new TextBox(c.ID + "Title");
                txtUploaderSelectTitle.SetTitle("标题").SetMaxLength(50);
                sb.Append(Get_TextBox_ToHtml(txtUploaderSelectTitle));
                sb.AppendFormat("&nbsp;&nbsp;&nbsp;&nbsp;<input type=\"button\" class=\"layui-btn\" value=\"搜索\" id=\"Search_{0}\">", c.ID);
                sb.AppendLine("</div>");
                sb.Append("<ul class=\"layui-upload-list UploaderSelectBoxSearchContent\">");
                sb.AppendLine("</ul>");
                sb.Append("<div class=\"UploaderSelectBoxSearchPager\">");
                sb.AppendLine("</div>");
                sb.AppendLine("</div>");
                return sb.ToString();
            }
            return "";
        }
        /// <summary>
        /// The video picker loads the shared WeChat picker scripts.
        /// </summary>
        private static MyDictionary<string, Lanravia.Enum.ScriptType> Get_WeiXinSelectUploaderVideo_RequiredScriptList()
        {
            return Get_WeiXinSelect_RequiredScriptList();
        }
        #endregion
        #region 微信选择_其它
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToLayHtml(this UIContextBase.WeiXinSelectUploaderVoice c)
        {
            return ToHtml(c);
        }
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.WeiXinSelectUploaderVoice c)
        {
            return new KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string>(Get_WeiXinSelectUploaderVoice_RequiredScriptList(),
                 Get_WeiXinSelectUploaderVoice_ToHtml(c));
        }
        /// <summary>
        /// Renders the voice picker; like the thumb picker it stores only the MediaId and resolves
        /// the file URL with a request at page load.
        /// </summary>
        private static string Get_WeiXinSelectUploaderVoice_ToHtml(UIContextBase.WeiXinSelectUploaderVoice c)
        {
            if (c != null)
            {
                System.Text.StringBuilder sbhtml = new System.Text.StringBuilder();
                sbhtml.Append("        <li class=\"layui-upload-item layui-upload-item-full\">" + System.Environment.NewLine);
                sbhtml.Append("            <div class=\"layui-upload-filebox\">" + System.Environment.NewLine);
                // Until that request answers, the link's href, tooltip and text all show the
                // HTML-encoded stored value itself.
                sbhtml.AppendFormat("                <a id=\"WeiXinSelectUploaderVoice{0}\" href=\"{1}\" title=\"{1}\" class=\"layui-upload-filelink\" target=\"_blank\">{1}</a>" + System.Environment.NewLine, c.ID, HttpUtility.HtmlEncode(c.Value));
                sbhtml.Append("            </div>" + System.Environment.NewLine);
                sbhtml.Append("            <div class=\"layui-upload-linkbox\">" + Environment.NewLine);
                sbhtml.AppendFormat("                <a href=\"javascript:void(0);\" id=\"Uploaderdel{0}\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" + System.Environment.NewLine, c.ID);
                sbhtml.Append("            </div>" + System.Environment.NewLine);
                sbhtml.Append("         </li>" + System.Environment.NewLine);
                // An upload sets the link's href through prop and its text to data.filename, and
                // stores data.mediaId in the input.
                string strScript_uploadSuccess = string.Format("         $(\"#WeiXinSelectUploaderVoice{0}\").hide().prop(\"href\",data.filename).text(data.filename).show(100);" + System.Environment.NewLine, c.ID) +
                      string.Format("         {0}.val(data.mediaId);" + System.Environment.NewLine, c.GetJqueryElement());

                System.Text.StringBuilder sboption = new StringBuilder();
                sboption.AppendFormat("    Uploaderdelfile(\"#Uploaderdel{0}\",\"#{0}\",\"#WeiXinSelectUploaderVoice{0}\");" + System.Environment.NewLine,
                           c.ID);
                // Same dialog binding with WeiXinMediaType 'voice'; rows are rendered as file
                // links carrying the same four attributes as the thumb list.
                sboption.AppendFormat("    bindUploaderSelectUpload(\"#UploaderSelect_{0}_btn\",\"#UploaderSelectBox_{0}\",\"#Search_{0}\",\"{1}\",{2}",
                   c.ID, CommonMvc.GetItemSysApiUrl("WeChat_ApiManager", "GetWeiXinForeverMediaList"), "function(){return {'WeiXinMediaType':'voice','Title':$('#" + c.ID + "Title').val(),'appId':'" + HttpContext.Current.Items["WeiXinAppId"]?.ToString() + "'}}");

                sboption.AppendLine(",function(msg){");
                sboption.AppendFormat("$(\"#UploaderSelectBox_{0} .UploaderSelectBoxSearchContent\").html('');", c.ID);
                sboption.AppendLine("");
                sboption.AppendLine("var encodeHtml=function(s){return $('<div/>').text(String(s)).html().replace(/\"/g,'&quot;').replace(/'/g,'&#39;');};");
                sboption.AppendLine("for(var indd=0;indd<msg.content.rows.length;indd++){");
                sboption.AppendFormat(" $(\"#UploaderSelectBox_{0} .UploaderSelectBoxSearchContent\").append('", c.ID);
                sboption.Append("<li class=\"layui-upload-item  layui-upload-item-full\"");
                sboption.Append(" Title=\"'+encodeHtml(msg.content.rows[indd].Title)+'\"");
                sboption.Append(" FilePath=\"'+encodeHtml(msg.content.rows[indd].FilePath)+'\"");
                sboption.Append(" WeiXinUrl=\"'+encodeHtml(msg.content.rows[indd].WeiXinUrl)+'\"");
                sboption.Append(" MediaId=\"'+encodeHtml(msg.content.rows[indd].MediaId)+'\"");
                sboption.Append(">");
                sboption.Append("            <div class=\"layui-upload-filebox\">");
                sboption.Append("          <a href=\"'+encodeHtml(msg.content.rows[indd].FilePath)+'\" title=\"'+encodeHtml(msg.content.rows[indd].Title)+'\" class=\"layui-upload-filelink\" target=\"_blank\">'+encodeHtml(msg.content.rows[indd].FilePath)+'</a>");
                sboption.Append("            </div>");
                sboption.Append("            <div class=\"layui-upload-textbox\">");
                sboption.Append("'+encodeHtml(msg.content.rows[indd].Title)+'");
                sboption.Append("            </div>");
                sboption.Append("         </li>");
                sboption.AppendFormat("');" + Environment.NewLine);
                sboption.AppendLine("}");
                sboption.AppendFormat("$(\"#UploaderSelectBox_{0} .UploaderSelectBoxSearchContent\").append('<li class=\"clear\"></li>');", c.ID);
                sboption.AppendLine();
                sboption.Append("}");
                sboption.AppendLine(",function(){");
                sboption.AppendFormat("var selt=$('#UploaderSelectBox_{0} .UploaderSelectBoxSearchContent').find('.selected');", c.ID);
                sboption.AppendLine("if(selt.length>0){");
                // Confirm copies FilePath to the link and MediaId to the input, keeping the stored
                // value a media id.
                sboption.AppendFormat("$(\"#WeiXinSelectUploaderVoice{0}\").hide().prop('href',selt.attr('FilePath')).text(selt.attr('FilePath')).show(100);",
                         c.ID);
                sboption.AppendFormat("{0}.val(selt.attr('MediaId'));",
                         c.GetJqueryElement());
                sboption.Append("}");
                sboption.AppendLine("window.TipsClose();");
                sboption.Append("}");
                sboption.AppendLine(");");
                // Lookup with the same reply handling as the thumb picker, except that the result
                // updates the link's href and text instead of an image.
                if (!string.IsNullOrWhiteSpace(c.Value))
                {
                    sboption.AppendFormat("postdata('{0}',{{'MediaId':'{1}','appId':'" + HttpContext.Current.Items["WeiXinAppId"]?.ToString() + "'}},function(msg)", CommonMvc.GetItemSysApiUrl("WeChat_ApiManager", "GetWeiXinForeverMedia"), HttpUtility.JavaScriptStringEncode(c.Value));
                    sboption.AppendLine("{ ");
                    sboption.AppendLine("if(msg.success) { ");
                    sboption.AppendFormat("$(\"#WeiXinSelectUploaderVoice{0}\").hide().prop(\"href\",msg.content.FilePath).text(msg.content.FilePath).show(100);", c.ID);
                    sboption.AppendLine("} else if(msg.isNeedLogin){ ");
                    sboption.AppendLine("	window.OpenHtml(msg.content,'90%','90%');");
                    sboption.AppendLine("} else {");
                    sboption.AppendLine("    Alert(msg.showMessage, null, null, false, 'error');");
                    sboption.AppendLine("} ");
                    sboption.AppendLine("  } ,true,false ,function(){	");
                    sboption.AppendLine(" });	");
                }
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append(Get_WeiXinSelectUploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, sbhtml.ToString(), false, c.UploadType, strScript_uploadSuccess, sboption.ToString()));
                sb.AppendFormat("<div id=\"UploaderSelectBox_{0}\" class=\"UploaderSelectBox\">", c.ID);
                sb.Append("<div class=\"UploaderSelectBoxSearch\">");
                sb.Append("查询:&nbsp;&nbsp;&nbsp;&nbsp;");
                TextBox txtUploaderSelectTitle = new TextBox(c.ID + "Title");
                txtUploaderSelectTitle.SetTitle("标题").SetMaxLength(50);
                sb.Append(Get_TextBox_ToHtml(txtUploaderSelectTitle));
                sb.AppendFormat("&nbsp;&nbsp;&nbsp;&nbsp;<input type=\"button\" class=\"layui-btn\" value=\"搜索\" id=\"Search_{0}\">", c.ID);
                sb.AppendLine("</div>");
                sb.Append("<ul class=\"layui-upload-list UploaderSelectBoxSearchContent\">");
                sb.AppendLine("</ul>");
                sb.Append("<div class=\"UploaderSelectBoxSearchPager\">");
                sb.AppendLine("</div>");
                sb.AppendLine("</div>");
                return sb.ToString();
            }
            return "";
        }
        private static MyDictionary<string, Lanravia.Enum.ScriptType> Get_WeiXinSelectUploaderVoice_RequiredScriptList()
        {
            return Get_WeiXinSelect_RequiredScriptList();
        }
        #endregion
        #region 微信选择_富文本编辑器
        /// <summary>
        /// Extension entry for the rich-text area; its scripts are the two wangEditor files instead
        /// of the picker set.
        /// </summary>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToLayHtml(this UIContextBase.WeiXinTextArea c)
        {
            return ToHtml(c);
        }
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.WeiXinTextArea c)
        {
            return new KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string>(Get_WeiXinTextArea_RequiredScriptList(),
                       Get_WeiXinTextArea_ToHtml(c));
        }
        /// <summary>
        /// 获取微信选择_文本域
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private static string Get_WeiXinTextArea_ToHtml(UIContextBase.WeiXinTextArea c)
        {
            // Emits a hidden textarea that carries the form value and a div that wangEditor turns
            // into the visible editor; the editor's change handler copies its content back into
            // the textarea.
            if (c != null)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append("<textarea autocomplete=\"off\"");
                // The textarea keeps Name for posting and ID for the script below, which addresses
                // it as #ID.
                sb.AppendFormat(" name=\"{0}\" id=\"{1}\"", c.Name, c.ID);
                if (c.Readonly)
                {
                    sb.Append(" readonly=\"readonly\"");
                }
                if (c.Disable)
                {
                    sb.Append(" disabled=\"disabled\"");
                }
                if (!string.IsNullOrEmpty(c.Class))
                {
                    sb.AppendFormat(" class=\"{0}\"", c.Class);
                }
                // A negative MaxLength omits the attribute, while 0 emits maxlength="0"; the same
                // test adds maxlength to the editor div below.
                if (c.MaxLength >= 0)
                {
                    sb.AppendFormat(" maxlength=\"{0}\"", c.MaxLength);
                }
                if (!string.IsNullOrEmpty(c.Param))
                {
                    // Param is appended as raw attribute text right after the previous attribute,
                    // so it needs its own leading space.
                    sb.Append(c.Param);
                }
                // The textarea is hidden with display:none; it keeps the posted value while the
                // editor div is what the user sees.
                sb.Append(" style=\"width:100%;height:220px;display:none;\"");
                sb.AppendFormat(" placeholder=\"{0}\"", c.Title);
                sb.Append(">");
                sb.Append(HttpUtility.HtmlEncode(c.Value));
                sb.Append("</textarea>");
                sb.AppendFormat("<div id=\"{0}_editor\" {1}></div>", c.ID, c.MaxLength >= 0 ? " maxlength=\"" + c.MaxLength.ToString() + "\"" : "");
                sb.AppendLine("<script language=\"javascript\" type=\"text/javascript\">");
                // Declares a page-level variable named ID_editor, so ID must be a valid JavaScript
                // identifier; a hyphen in ID would break the script.
                sb.AppendFormat("var {0}_editor = new wangEditor('#{0}_editor');", c.ID);
                sb.AppendFormat("    {0}_editor.customConfig.onchange = function (html){{", c.ID);
                sb.AppendLine();
                // onchange writes the editor's plain text from txt.text(), not the html argument,
                // into the textarea, so the posted value holds text without markup;
                // onchangeTimeout then sets the handler delay to 200 milliseconds.
                sb.AppendFormat("$(\"#{0}\").html({0}_editor.txt.text());", c.ID);
                sb.AppendLine();
                sb.AppendLine(" }");
                sb.AppendFormat("{0}_editor.customConfig.onchangeTimeout = 200;", c.ID);
                // The config is assigned before create(), and content is loaded through txt.html
                // only once the editor exists.
                sb.AppendFormat("{0}_editor.create();", c.ID);
                // Loads the stored value: it is HTML-encoded, passed through UI.GetJavaEscapeValue
                // to form the expression .replace runs on, and its line breaks become <br/>. For
                // example, the text a<b, CRLF, c is loaded as a&lt;b<br/>c, so the editor shows
                // the < literally followed by a line break.
                sb.AppendFormat("{0}_editor.txt.html({1}.replace(/\\r\\n/g,\"<br/>\").replace(/\\n/g,\"<br/>\"));", c.ID, UI.GetJavaEscapeValue(HttpUtility.HtmlEncode(c.Value)));
                sb.AppendLine();
                sb.AppendLine("	</script>");
                return sb.ToString();
            }
            return "";
        }
        private static MyDictionary<string, Lanravia.Enum.ScriptType> Get_WeiXinTextArea_RequiredScriptList()
        {
            // Script paths are the root directory plus Common.ScriptPath plus the wangEditor
            // folder, both registered as JavaScript.
            return new MyDictionary<string, Lanravia.Enum.ScriptType>() {
                { Common.GetRootDirectory() + Common.ScriptPath +  "js/wangEditor/emojione.js", Lanravia.Enum.ScriptType.javascript},
                        { Common.GetRootDirectory() + Common.ScriptPath +  "js/wangEditor/wangEditor.js", Lanravia.Enum.ScriptType.javascript},
            };
        }
        #endregion
        #region 微信-图片文件上传
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToLayHtml(this UIContextBase.WeiXinUploaderImage c)
        {
            return ToHtml(c);
        }
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.WeiXinUploaderImage c)
        {
            return new KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string>(Get_WeiXinUploaderImage_RequiredScriptList(), Get_WeiXinUploaderImage_ToHtml(c));
        }

        /// <summary>
        /// Renders a plain image upload field; unlike the pickers, the stored value is the image
        /// URL itself, so it serves directly as the preview src.
        /// </summary>
        private static string Get_WeiXinUploaderImage_ToHtml(UIContextBase.WeiXinUploaderImage c)
        {
            if (c != null)
            {
                System.Text.StringBuilder sbhtml = new System.Text.StringBuilder();
                sbhtml.Append("        <li class=\"layui-upload-item\">" + System.Environment.NewLine);
                sbhtml.Append("            <div class=\"layui-upload-imagebox\">" + System.Environment.NewLine);
                // HtmlEncode keeps a quote in the stored URL from ending the src attribute.
                sbhtml.AppendFormat("                <img id=\"WeiXinUploaderImage{0}\" src=\"{1}\" class=\"layui-upload-image\" border=\"0\"", c.ID, HttpUtility.HtmlEncode(c.Value));//设置默认文件
                sbhtml.AppendFormat(" onerror=\"javascript:this.style.display='none';this.onerror=null;\"");
                sbhtml.AppendFormat(" onload=\"javascript:DrawImage(this,200,200);\" />" + System.Environment.NewLine);
                sbhtml.Append("            </div>" + System.Environment.NewLine);
                sbhtml.Append("            <div class=\"layui-upload-linkbox\">" + System.Environment.NewLine);
                sbhtml.AppendFormat("                <a href=\"javascript:void(0);\" id=\"Uploaderdel{0}\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" + System.Environment.NewLine, c.ID);
                sbhtml.Append("            </div>" + System.Environment.NewLine);
                sbhtml.Append("         </li>" + System.Environment.NewLine);
                // IsRemote is set to true, so the remote-fetch script below is emitted and true is
                // passed as the remote flag to Get_Uploader_UploadHtml.
                bool IsRemote = true;
                // Success stores data.filename in the input, a URL rather than a media id.
                string strScript_uploadSuccess = string.Format("         $(\"#WeiXinUploaderImage{0}\").hide().attr(\"src\",data.filename).show(100);" + System.Environment.NewLine, c.ID) +
                      string.Format("         {0}.val(data.filename);" + System.Environment.NewLine, c.GetJqueryElement());

                System.Text.StringBuilder sboption = new System.Text.StringBuilder();
                sboption.AppendFormat("    Uploaderdelimg(\"#Uploaderdel{0}\",\"#{0}\",\"#WeiXinUploaderImage{0}\");" + System.Environment.NewLine,
                   c.ID);
                if (IsRemote)
                {
                    // Uploaderremoteimg is bound to the #Uploaderremote+ID element and the input,
                    // posts to JqueryUploaderRemote with appId in the query string, receives
                    // UploadType as its integer value, and reuses the upload-success script as its
                    // callback.
                    sboption.AppendFormat("Uploaderremoteimg(\"#Uploaderremote{0}\"," + c.GetJqueryElement() + ",\"{1}\",\"{2}\"" + System.Environment.NewLine, c.ID, CommonMvc.GetItemSysApiUrl("WeChat_ApiManager", "JqueryUploaderRemote?appId=" + HttpContext.Current.Items["WeiXinAppId"]?.ToString()), (int)c.UploadType);
                    sboption.Append(",function(data){" + Environment.NewLine);
                    sboption.Append(strScript_uploadSuccess);
                    sboption.Append("    }" + Environment.NewLine);
                    sboption.Append(");" + Environment.NewLine);
                }
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // Uses the general uploader helper rather than the WeChat select helper, so no
                // selection box is appended.
                sb.Append(Get_Uploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, true, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, IsRemote, sbhtml.ToString(), false, c.UploadType, strScript_uploadSuccess, sboption.ToString(), false, null, null));
                return sb.ToString();
            }
            return "";
        }
        /// <summary>
        /// The image uploader loads the general uploader scripts.
        /// </summary>
        private static MyDictionary<string, Lanravia.Enum.ScriptType> Get_WeiXinUploaderImage_RequiredScriptList()
        {
            return Get_Uploader_RequiredScriptList();
        }
        #endregion
        #region 微信-上传大缩略图
        /// <summary>
        /// Extension entry for the thumb image uploader; ToHtml pairs
        /// Get_WeiXinUploaderThumbImage_RequiredScriptList with the markup from
        /// Get_WeiXinUploaderThumbImage_ToHtml.
        /// </summary>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToLayHtml(this UIContextBase.WeiXinUploaderThumbImage c)
        {
            return ToHtml(c);
        }
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.WeiXinUploaderThumbImage c)
        {
            return new KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string>(Get_WeiXinUploaderThumbImage_RequiredScriptList(), Get_WeiXinUploaderThumbImage_ToHtml(c));
        }
        #endregion
    }
}
