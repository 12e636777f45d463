/*
 * Builds the server-side HTML and the inline jQuery script for LayUI pickers that set a form field
 * to WeChat permanent material: generic media, music, multi-article news, and a thumbnail entry
 * point. Each of the three renderers returns an empty string for a null control. Otherwise it
 * builds, in order, preview markup for the current value, a script that wires the delete button
 * and calls bindUploaderSelectUpload, and the search popup. The script gets a list API URL, a
 * query builder, a row-render callback and a confirm callback. The preview and script pass through
 * Get_WeiXinSelectUploader_UploadHtml, with the popup appended after its output. All element IDs
 * are derived from the control ID, so the server markup and the emitted script must keep the same
 * prefixes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Lanravia;
using System.Web.SessionState;
using System.Text;

namespace Lanravia
{
    #region 微信管理
    public static partial class LayUIContextExtensions
    {
        /// <summary>
        /// 微信素材选择
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        static string Get_WeiXinSelectUploaderMidea_ToHtml(UIContextBase.WeiXinSelectUploaderMidea c)
        {
            // A null control renders as an empty string, returned by the else branch below.
            if (c != null)
            {
                // Preview item for the current value. The image box starts hidden with an empty
                // src, and only the script below fills the src and reveals the box, and then only
                // for image or thumb media.
                StringBuilder TsbHtml = new StringBuilder();
                {
                    TsbHtml.Append("        <li class=\"layui-upload-item layui-upload-item-full\">" + Environment.NewLine);
                    TsbHtml.Append("            <div class=\"layui-upload-imagebox\" style=\"display:none;\">" + Environment.NewLine);
                    TsbHtml.AppendFormat("                <img id=\"WeiXinSelectUploaderMideaImage{0}\" src=\"{1}\" class=\"layui-upload-image\" border=\"0\"", c.ID, "");
                    TsbHtml.AppendFormat(" onerror=\"javascript:this.style.display='none';this.onerror=null;\"");
                    TsbHtml.AppendFormat(" onload=\"javascript:DrawImage(this,200,200);\" />" + Environment.NewLine);
                    TsbHtml.Append("            </div>" + Environment.NewLine);
                    TsbHtml.Append("            <div class=\"layui-upload-filebox\">" + Environment.NewLine);
                    // Before any script runs, the link shows the raw stored value HTML-encoded as
                    // href, title and text. The postdata call further down replaces these with the
                    // real file path and title.
                    TsbHtml.AppendFormat("                <a id=\"WeiXinSelectUploaderMidea{0}\" href=\"{1}\" title=\"{1}\" class=\"layui-upload-filelink\" target=\"_blank\">{1}</a>" + Environment.NewLine, c.ID, HttpUtility.HtmlEncode(c.Value));
                    TsbHtml.Append("            </div>" + Environment.NewLine);
                    TsbHtml.Append("            <div class=\"layui-upload-linkbox\">" + Environment.NewLine);
                    // The id Uploaderdel{ID} is the selector handed to Uploaderdelfile below;
                    // renaming one means renaming the other.
                    TsbHtml.AppendFormat("                <a href=\"javascript:void(0);\" id=\"Uploaderdel{0}\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" + Environment.NewLine, c.ID);
                    TsbHtml.Append("            </div>" + Environment.NewLine);
                    TsbHtml.Append("         </li>" + Environment.NewLine);
                }

                // func stays empty and is passed unchanged to the shared wrapper.
                string func = "";
                StringBuilder Tlsb = new StringBuilder();
                // Uploaderdelfile receives four selectors: the delete button, the form field
                // #{ID}, the preview link and the preview image.
                Tlsb.AppendFormat("    Uploaderdelfile(\"#Uploaderdel{0}\",\"#{0}\",\"#WeiXinSelectUploaderMidea{0}\",\"#WeiXinSelectUploaderMideaImage{0}\");" + Environment.NewLine, c.ID);
                // Arguments are the open button, popup box, search button, list API URL and a
                // function returning the query. That function is emitted as JS text and reads the
                // {ID}Title textbox each time it is called, so every search uses the current
                // input. If HttpContext.Current.Items has no WeiXinAppId, ?. yields null and the
                // concatenation writes appId as an empty string.
                Tlsb.AppendFormat("    bindUploaderSelectUpload(\"#UploaderSelect_{0}_btn\",\"#UploaderSelectBox_{0}\",\"#Search_{0}\",\"{1}\",{2}", c.ID, CommonMvc.GetItemSysApiUrl("WeChat_ApiManager", "GetWeiXinForeverMediaList"), "function(){return {'WeiXinMediaType':null,'Title':$('#" + c.ID + "Title').val(),'appId':'" + HttpContext.Current.Items["WeiXinAppId"]?.ToString() + "'}}");
                Tlsb.AppendLine(",function(msg){");
                // The row callback clears earlier results first, so a new search replaces the list
                // instead of adding to it.
                Tlsb.AppendFormat("$(\"#UploaderSelectBox_{0} .UploaderSelectBoxSearchContent\").html('');", c.ID);
                Tlsb.AppendLine("");
                Tlsb.AppendLine("for(var indd=0;indd<msg.content.rows.length;indd++){");
                // Inserted at the start of every loop iteration, ahead of the row markup that
                // calls encAttr on each field.
                Tlsb.AppendLine(GetRowValueEncodeScript());
                // Each row is one single-quoted JS string literal spliced with encAttr(...) calls.
                // Type, title, path and media id are stored as li attributes so the confirm
                // callback can read them back with selt.attr.
                Tlsb.AppendFormat(" $(\"#UploaderSelectBox_{0} .UploaderSelectBoxSearchContent\").append('", c.ID);
                Tlsb.Append("<li class=\"layui-upload-item  layui-upload-item-full\"");
                Tlsb.Append(" WeiXinMediaType=\"'+encAttr(msg.content.rows[indd].WeiXinMediaType)+'\"");
                Tlsb.Append(" Title=\"'+encAttr(msg.content.rows[indd].Title)+'\"");
                Tlsb.Append(" FilePath=\"'+encAttr(msg.content.rows[indd].FilePath)+'\"");
                Tlsb.Append(" MediaId=\"'+encAttr(msg.content.rows[indd].MediaId)+'\"");
                Tlsb.Append(">");
                // Ternary in the emitted JS: type 'image' or 'thumb' adds nothing, and any other
                // type adds style display:none. For example, a 'video' row shows only its link.
                Tlsb.Append("<div class=\"layui-upload-imagebox\"'+((");
                Tlsb.Append("msg.content.rows[indd].WeiXinMediaType=='image'");
                Tlsb.Append("||msg.content.rows[indd].WeiXinMediaType=='thumb'");
                Tlsb.Append(")?'':' style=\"display:none;\"')+'>");
                Tlsb.AppendFormat("  <img src=\"'+encAttr(msg.content.rows[indd].FilePath)+'\" alt=\"'+encAttr(msg.content.rows[indd].Title)+'\"  class=\"layui-upload-image\" border=\"0\"", c.ID);
                // The C# text \\' becomes \' in the script, so the quotes around none do not end
                // the surrounding single-quoted JS string.
                Tlsb.AppendFormat(" onerror=\"javascript:this.style.display=\\'none\\';this.onerror=null;\"");
                Tlsb.AppendFormat(" onload=\"javascript:DrawImage(this,200,200);\" />");
                Tlsb.Append(" </div>");
                Tlsb.Append("            <div class=\"layui-upload-filebox\">");
                Tlsb.Append("          <a href=\"'+encAttr(msg.content.rows[indd].FilePath)+'\" title=\"'+encAttr(msg.content.rows[indd].Title)+'\" class=\"layui-upload-filelink\" target=\"_blank\">'+encAttr(msg.content.rows[indd].Title)+'</a>");
                Tlsb.Append("            </div>");
                Tlsb.Append("         </li>");
                Tlsb.AppendFormat("');" + Environment.NewLine);
                Tlsb.AppendLine("}");
                // Appended after the loop, so it is present even when rows is empty.
                Tlsb.AppendFormat("$(\"#UploaderSelectBox_{0} .UploaderSelectBoxSearchContent\").append('<li class=\"clear\"></li>');", c.ID);
                Tlsb.AppendLine();
                Tlsb.Append("}");
                // Second callback: with no .selected item it only calls window.TipsClose;
                // otherwise it updates the preview and the field.
                Tlsb.AppendLine(",function(){");
                Tlsb.AppendFormat("var selt=$('#UploaderSelectBox_{0} .UploaderSelectBoxSearchContent').find('.selected');", c.ID);
                Tlsb.AppendLine("if(selt.length>0){");
                // jQuery attr reads from the first matched element, so if several items are
                // selected only the first one is used.
                Tlsb.AppendFormat("$(\"#WeiXinSelectUploaderMidea{0}\").hide().attr('href',selt.attr('FilePath')).text(selt.attr('Title')).show(100);", c.ID);
                Tlsb.AppendFormat("$(\"#WeiXinSelectUploaderMideaImage{0}\").hide().attr('src',selt.attr('FilePath')).show(100);", c.ID);
                // Same image/thumb rule as in the row markup; for other media types the image box
                // stays hidden.
                Tlsb.Append("if(selt.attr('WeiXinMediaType')=='image'||selt.attr('WeiXinMediaType')=='thumb'){");
                Tlsb.AppendFormat("$(\"#WeiXinSelectUploaderMideaImage{0}\").parents(\".layui-upload-imagebox\").show(100);", c.ID);
                Tlsb.Append("}else{");
                Tlsb.AppendFormat("$(\"#WeiXinSelectUploaderMideaImage{0}\").parents(\".layui-upload-imagebox\").hide(100);", c.ID);
                Tlsb.AppendLine("}");
                // The field receives the MediaId, the same value the postdata call below sends as
                // MediaId when the control is rendered with a value.
                Tlsb.AppendFormat("{0}.val(selt.attr('MediaId'));", c.GetJqueryElement());
                Tlsb.Append("}");
                // Runs whether or not anything was selected, so confirming with no choice still
                // closes the tip.
                Tlsb.AppendLine("window.TipsClose();");
                Tlsb.Append("}");
                Tlsb.AppendLine(");");
                // Only a stored, non-blank value triggers a request for the media details. A blank
                // or whitespace value leaves the link showing nothing and the image box hidden.
                if (!string.IsNullOrWhiteSpace(c.Value))
                {
                    //显示图片和链接
                    Tlsb.AppendFormat("postdata('{0}',{{'MediaId':'{1}','appId':'" + HttpContext.Current.Items["WeiXinAppId"]?.ToString() + "'}}", CommonMvc.GetItemSysApiUrl("WeChat_ApiManager", "GetWeiXinForeverMedia"), HttpUtility.JavaScriptStringEncode(c.Value));
                    Tlsb.AppendLine(",function(msg){ ");
                    Tlsb.AppendLine("if(msg.success) { ");
                    // Replaces the raw id shown by the server markup with the real file path and
                    // title. The image gets the same path, but its box is shown only for image or
                    // thumb types.
                    Tlsb.AppendFormat("$(\"#WeiXinSelectUploaderMidea{0}\").hide().attr(\"href\",msg.content.FilePath).text(msg.content.Title).show(100);", c.ID);
                    Tlsb.AppendFormat("$(\"#WeiXinSelectUploaderMideaImage{0}\").hide().attr('src',msg.content.FilePath).show(100);", c.ID);
                    Tlsb.Append("if(msg.content.WeiXinMediaType=='image'||msg.content.WeiXinMediaType=='thumb'){");
                    Tlsb.AppendFormat("$(\"#WeiXinSelectUploaderMideaImage{0}\").parents(\".layui-upload-imagebox\").show(100);", c.ID);
                    Tlsb.Append("}else{");
                    Tlsb.AppendFormat("$(\"#WeiXinSelectUploaderMideaImage{0}\").parents(\".layui-upload-imagebox\").hide(100);", c.ID);
                    Tlsb.AppendLine("}");
                    // A response flagged isNeedLogin opens msg.content in a 90% by 90% window. Any
                    // other failure shows msg.showMessage as an error alert.
                    Tlsb.AppendLine("} else if(msg.isNeedLogin){ ");
                    Tlsb.AppendLine("	window.OpenHtml(msg.content,'90%','90%');");
                    Tlsb.AppendLine("} else {");
                    Tlsb.AppendLine("    Alert(msg.showMessage, null, null, false, 'error');");
                    Tlsb.AppendLine("} ");
                    Tlsb.AppendLine("  } ,true,false ,function(){	");
                    Tlsb.AppendLine(" });	");
                }
                StringBuilder Tshtml = new StringBuilder();
                // The shared wrapper receives the preview markup and the script text. The popup is
                // appended after its output, so UploaderSelectBox_{ID} and Search_{ID}, which the
                // script refers to, are part of the same markup.
                Tshtml.Append(Get_WeiXinSelectUploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, TsbHtml.ToString(), false, c.UploadType, func, Tlsb.ToString()));
                Tshtml.AppendFormat("<div id=\"UploaderSelectBox_{0}\" class=\"UploaderSelectBox\">", c.ID);
                Tshtml.Append("<div class=\"UploaderSelectBoxSearch\">");
                Tshtml.Append("查询:&nbsp;&nbsp;&nbsp;&nbsp;");
                // Its id {ID}Title is the element the emitted query function reads; changing one
                // means changing the other.
                UIContextBase.TextBox Tt = new UIContextBase.TextBox(c.ID + "Title");
                Tt.SetTitle("标题").SetMaxLength(50);
                Tshtml.Append(Get_TextBox_ToHtml(Tt));
                Tshtml.AppendFormat("&nbsp;&nbsp;&nbsp;&nbsp;<input type=\"button\" class=\"layui-btn\" value=\"搜索\" id=\"Search_{0}\">", c.ID);
                Tshtml.AppendLine("</div>");
                // Starts empty; the row callback fills it with results and a trailing clear item.
                Tshtml.Append("<ul class=\"layui-upload-list UploaderSelectBoxSearchContent\">");
                Tshtml.AppendLine("</ul>");
                Tshtml.Append("<div class=\"UploaderSelectBoxSearchPager\">");
                Tshtml.AppendLine("</div>");
                Tshtml.AppendLine("</div>");

                return Tshtml.ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Each picker in this file returns the same shared list from
        /// Get_WeiXinSelect_RequiredScriptList.
        /// </summary>
        static MyDictionary<string, Lanravia.Enum.ScriptType> Get_WeiXinSelectUploaderMidea_RequiredScriptList()
        {
            return Get_WeiXinSelect_RequiredScriptList();
        }
    }
    #endregion 微信管理-微信素材


    #region 微信管理-微信音乐
    public static partial class LayUIContextExtensions
    {
        /// <summary>
        /// 微信素材选择(音乐)
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToLayHtml(this UIContextBase.WeiXinSelectUploaderMusic c)
        {
            // Extension-method form that only delegates to ToHtml.
            return ToHtml(c);
        }

        /// <summary>
        /// 微信素材选择(音乐)
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.WeiXinSelectUploaderMusic c)
        {
            // The key is the required-script list and the value is the markup. For a null control
            // the key is still filled while the value is an empty string.
            return new KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string>(Get_WeiXinSelectUploaderMusic_RequiredScriptList(), Get_WeiXinSelectUploaderMusic_ToHtml(c));
        }

        static string Get_WeiXinSelectUploaderMusic_ToHtml(UIContextBase.WeiXinSelectUploaderMusic c)
        {
            // A null control renders as an empty string.
            if (c != null)
            {
                UIContextBase.WeiXinSelectUploaderMusicModel musicModel = new UIContextBase.WeiXinSelectUploaderMusicModel();
                // The value is parsed as a music model only when CheckValue accepts it and it is
                // non-empty. Otherwise the empty model is kept, and the image renders with an
                // empty src and alt. No catch surrounds this parse, so a parse exception reaches
                // the caller.
                if (c.CheckValue(c.Value) && !string.IsNullOrEmpty(c.Value))
                {
                    musicModel = JsonHelper.StringToJson<UIContextBase.WeiXinSelectUploaderMusicModel>(c.Value);
                }
                StringBuilder TsbHtml = new StringBuilder();
                {
                    // The music preview is a single thumbnail image, visible from the start, with
                    // no link element.
                    TsbHtml.Append("        <li class=\"layui-upload-item\">");
                    TsbHtml.Append("            <div class=\"layui-upload-imagebox\">" + Environment.NewLine);
                    TsbHtml.AppendFormat("                <img id=\"WeiXinSelectUploaderMusic{0}\" src=\"{1}\" class=\"layui-upload-image\" border=\"0\" alt=\"{2}\"", c.ID, HttpUtility.HtmlEncode(musicModel.ThumbFilePath), HttpUtility.HtmlEncode(musicModel.Title));
                    TsbHtml.Append(" onerror=\"javascript:this.style.display='none';this.onerror=null;\"");
                    TsbHtml.Append(" onload=\"javascript:DrawImage(this,200,200);\" />" + Environment.NewLine);
                    TsbHtml.Append("            </div>" + Environment.NewLine);
                    TsbHtml.Append("            <div class=\"layui-upload-linkbox\">" + Environment.NewLine);
                    TsbHtml.AppendFormat("                <a href=\"javascript:void(0);\" id=\"Uploaderdel{0}\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" + Environment.NewLine, c.ID);
                    TsbHtml.Append("            </div>" + Environment.NewLine);
                    TsbHtml.Append("         </li>" + Environment.NewLine);

                }

                string func = "";
                StringBuilder Tlsb = new StringBuilder();
                // Uploaderdelimg gets only the button, field and image selectors, since this
                // preview has no link.
                Tlsb.AppendFormat("    Uploaderdelimg(\"#Uploaderdel{0}\",\"#{0}\",\"#WeiXinSelectUploaderMusic{0}\");" + Environment.NewLine, c.ID);
                // Same query builder as the media picker, but WeiXinMediaType is fixed to 'music'.
                Tlsb.AppendFormat("    bindUploaderSelectUpload(\"#UploaderSelect_{0}_btn\",\"#UploaderSelectBox_{0}\",\"#Search_{0}\",\"{1}\",{2}", c.ID, CommonMvc.GetItemSysApiUrl("WeChat_ApiManager", "GetWeiXinForeverMediaList"), "function(){return {'WeiXinMediaType':'music','Title':$('#" + c.ID + "Title').val(),'appId':'" + HttpContext.Current.Items["WeiXinAppId"]?.ToString() + "'}}");
                Tlsb.AppendLine(",function(msg){");
                Tlsb.AppendFormat("$(\"#UploaderSelectBox_{0} .UploaderSelectBoxSearchContent\").html('');", c.ID);
                Tlsb.AppendLine("");
                Tlsb.AppendLine("for(var indd=0;indd<msg.content.rows.length;indd++){");
                Tlsb.AppendLine(GetRowValueEncodeScript());
                // Rows are built as jQuery objects so extra attributes can be set with .attr
                // below, which takes raw values without encAttr.
                Tlsb.Append(" var newli=$('");
                Tlsb.Append("<li class=\"layui-upload-item\"");
                Tlsb.Append(">");
                Tlsb.Append("            <div class=\"layui-upload-imagebox\">");
                Tlsb.AppendFormat("                <img src=\"'+encAttr(msg.content.rows[indd].ThumbFilePath)+'\" alt=\"'+encAttr(msg.content.rows[indd].Title)+'\"  class=\"layui-upload-image\" border=\"0\"", c.ID);
                Tlsb.AppendFormat(" onerror=\"javascript:this.style.display=\\'none\\';this.onerror=null;\"");
                Tlsb.AppendFormat(" onload=\"javascript:DrawImage(this,200,200);\" />");
                Tlsb.Append("            </div>");
                Tlsb.Append("            <div class=\"layui-upload-textbox\">");
                Tlsb.Append("'+encAttr(msg.content.rows[indd].Title)+'");
                Tlsb.Append("            </div>");
                Tlsb.Append("         </li>");
                Tlsb.AppendFormat("');");
                // The whole row is kept as JSON in data-has; the confirm callback copies this
                // string into the field.
                Tlsb.AppendFormat("newli.attr('data-has',JSON.stringify(msg.content.rows[indd]));" + Environment.NewLine);
                Tlsb.AppendFormat("newli.attr('Title',msg.content.rows[indd].Title);" + Environment.NewLine);
                // FilePath holds the thumbnail path, which the confirm callback uses as the
                // preview image src.
                Tlsb.AppendFormat("newli.attr('FilePath',msg.content.rows[indd].ThumbFilePath);" + Environment.NewLine);
                Tlsb.AppendFormat("$(\"#UploaderSelectBox_{0} .UploaderSelectBoxSearchContent\").append(newli);", c.ID);
                Tlsb.AppendLine("}");
                Tlsb.AppendFormat("$(\"#UploaderSelectBox_{0} .UploaderSelectBoxSearchContent\").append('<li class=\"clear\"></li>');", c.ID);
                Tlsb.AppendLine();
                Tlsb.Append("}");
                Tlsb.AppendLine(",function(){");
                Tlsb.AppendFormat("var selt=$('#UploaderSelectBox_{0} .UploaderSelectBoxSearchContent').find('.selected');", c.ID);
                Tlsb.AppendLine("if(selt.length>0){");
                // Sets src and alt with .prop. When several items are selected, attr reads from
                // the first.
                Tlsb.AppendFormat("$(\"#WeiXinSelectUploaderMusic{0}\").hide().prop(\"src\",selt.attr('FilePath')).prop(\"alt\",selt.attr('Title')).show(100);", c.ID);
                // The field value becomes the stored row JSON, a JSON object string of the same
                // form this method deserializes from c.Value.
                Tlsb.AppendFormat("{0}.val(selt.attr('data-has'));", c.GetJqueryElement());
                Tlsb.Append("}");
                Tlsb.AppendLine("window.TipsClose();");
                Tlsb.Append("}");
                Tlsb.AppendLine(");");

                StringBuilder Tshtml = new StringBuilder();
                // Same wrapper and popup layout as the media picker, with the music preview and
                // script.
                Tshtml.Append(Get_WeiXinSelectUploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, TsbHtml.ToString(), false, c.UploadType, func, Tlsb.ToString()));
                Tshtml.AppendFormat("<div id=\"UploaderSelectBox_{0}\" class=\"UploaderSelectBox\">", c.ID);
                Tshtml.Append("<div class=\"UploaderSelectBoxSearch\">");
                Tshtml.Append("查询:&nbsp;&nbsp;&nbsp;&nbsp;");
                UIContextBase.TextBox Tt = new UIContextBase.TextBox(c.ID + "Title");
                Tt.SetTitle("标题").SetMaxLength(50);
                Tshtml.Append(Get_TextBox_ToHtml(Tt));
                Tshtml.AppendFormat("&nbsp;&nbsp;&nbsp;&nbsp;<input type=\"button\" class=\"layui-btn\" value=\"搜索\" id=\"Search_{0}\">", c.ID);
                Tshtml.AppendLine("</div>");
                Tshtml.Append("<ul class=\"layui-upload-list UploaderSelectBoxSearchContent\">");
                Tshtml.AppendLine("</ul>");
                Tshtml.Append("<div class=\"UploaderSelectBoxSearchPager\">");
                Tshtml.AppendLine("</div>");
                Tshtml.AppendLine("</div>");

                return Tshtml.ToString();
            }
            else
            {
                return "";
            }
        }

        static MyDictionary<string, Lanravia.Enum.ScriptType> Get_WeiXinSelectUploaderMusic_RequiredScriptList()
        {
            return Get_WeiXinSelect_RequiredScriptList();
        }

    }
    #endregion 微信管理-微信音乐


    #region 微信管理-微信图文
    public static partial class LayUIContextExtensions
    {
        /// <summary>
        /// 微信素材选择(图文)
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToLayHtml(this UIContextBase.WeiXinSelectUploaderNews c)
        {
            return ToHtml(c);
        }

        /// <summary>
        /// 微信素材选择(图文)
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.WeiXinSelectUploaderNews c)
        {
            return new KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string>(Get_WeiXinSelectUploaderNews_RequiredScriptList(), Get_WeiXinSelectUploaderNews_ToHtml(c));
        }

        static string Get_WeiXinSelectUploaderNews_ToHtml(UIContextBase.WeiXinSelectUploaderNews c)
        {
            // A null control renders as an empty string.
            if (c != null)
            {
                StringBuilder TsbHtml = new StringBuilder();
                // The value is a JSON array of articles. A parse exception falls back to an empty
                // list, and a null result is skipped by the check below, so in either case no
                // preview items are rendered.
                List<WeiXinSelectUploaderNewsModel> tlist = new List<WeiXinSelectUploaderNewsModel>();
                if (c.CheckValue(c.Value))
                {
                    try
                    {
                        tlist = JsonHelper.StringToJson<List<WeiXinSelectUploaderNewsModel>>(c.Value);
                    }
                    catch
                    {
                        tlist = new List<WeiXinSelectUploaderNewsModel>();
                    }
                }
                if (tlist != null)
                {
                    // Renders one preview item per stored article, in array order.
                    foreach (var tmodel in tlist)
                    {
                        TsbHtml.Append("        <li class=\"layui-upload-item layui-upload-item-news layui-upload-item-full\">" + Environment.NewLine);
                        {
                            TsbHtml.Append("            <div class=\"layui-upload-imagebox\">" + Environment.NewLine);
                            // Articles use name attributes rather than ids, because every item
                            // carries the same control ID.
                            TsbHtml.AppendFormat("                <img name=\"WeiXinSelectUploaderNewsImage{0}\" src=\"{1}\" class=\"layui-upload-image\" border=\"0\"", c.ID, HttpUtility.HtmlEncode(tmodel.PicFilePath));
                            TsbHtml.AppendFormat(" onerror=\"javascript:this.style.display='none';this.onerror=null;\"");
                            TsbHtml.AppendFormat(" onload=\"javascript:DrawImage(this,200,200);\" />" + Environment.NewLine);
                            TsbHtml.Append("            </div>" + Environment.NewLine);

                            TsbHtml.Append("            <div class=\"layui-upload-newsbox\">" + Environment.NewLine);
                            TsbHtml.Append("                <div class=\"layui-upload-filebox\">" + Environment.NewLine);
                            // Url and Title are HTML-encoded, and the title serves as both the
                            // tooltip and the link text.
                            TsbHtml.AppendFormat("                <a name=\"WeiXinSelectUploaderNews{0}\" href=\"{1}\" title=\"{2}\" class=\"layui-upload-filelink\" target=\"_blank\">{2}</a>" + Environment.NewLine, c.ID, HttpUtility.HtmlEncode(tmodel.Url), HttpUtility.HtmlEncode(tmodel.Title));
                            TsbHtml.Append("                </div>" + Environment.NewLine);
                            TsbHtml.AppendFormat("            <div class=\"layui-upload-textbox\">{0}</div>", HttpUtility.HtmlEncode(tmodel.Description));
                            TsbHtml.Append("                <div class=\"layui-upload-linkbox\">" + Environment.NewLine);
                            TsbHtml.AppendFormat("                <a href=\"javascript:void(0);\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" + Environment.NewLine, c.ID);
                            TsbHtml.Append("                </div>" + Environment.NewLine);
                            TsbHtml.Append("            </div>" + Environment.NewLine);
                        }
                        TsbHtml.Append("         <div style=\"clear:both;\"></div></li>" + Environment.NewLine);
                    }
                }
                string func = "";
                StringBuilder Tlsb = new StringBuilder();
                // The selector a[name='Uploaderdel{ID}'] matches every article's delete button,
                // since each one carries the same name.
                Tlsb.AppendFormat("    UploaderDelNews(\"a[name='Uploaderdel{0}']\",\"#{0}\");" + Environment.NewLine, c.ID);
                // News queries a separate detail-list endpoint and sends only the title and appId,
                // with no media type.
                Tlsb.AppendFormat("    bindUploaderSelectUpload(\"#UploaderSelect_{0}_btn\",\"#UploaderSelectBox_{0}\",\"#Search_{0}\",\"{1}\",{2}", c.ID, CommonMvc.GetItemSysApiUrl("WeChat_ApiManager", "GetWeiXinForeverNewsDetailList"), "function(){return {'Title':$('#" + c.ID + "Title').val(),'appId':'" + HttpContext.Current.Items["WeiXinAppId"]?.ToString() + "'}}");
                Tlsb.AppendLine(",function(msg){");
                Tlsb.AppendFormat("$(\"#UploaderSelectBox_{0} .UploaderSelectBoxSearchContent\").html('');", c.ID);
                Tlsb.AppendLine("");
                Tlsb.AppendLine("for(var indd=0;indd<msg.content.rows.length;indd++){");
                Tlsb.AppendLine(GetRowValueEncodeScript());
                Tlsb.Append(" var newli=$('");
                Tlsb.Append("<li class=\"layui-upload-item layui-upload-item-news layui-upload-item-full\">");
                Tlsb.Append("<div class=\"layui-upload-imagebox\">");
                Tlsb.AppendFormat("  <img src=\"'+encAttr(msg.content.rows[indd].PicFilePath)+'\" alt=\"'+encAttr(msg.content.rows[indd].Title)+'\"  class=\"layui-upload-image\" border=\"0\"", c.ID);
                Tlsb.AppendFormat(" onerror=\"javascript:this.style.display=\\'none\\';this.onerror=null;\"");
                Tlsb.AppendFormat(" onload=\"javascript:DrawImage(this,200,200);\" />");
                Tlsb.Append(" </div>");
                Tlsb.Append("       <div class=\"layui-upload-newsbox\">");
                Tlsb.Append("            <div class=\"layui-upload-filebox\">");
                Tlsb.Append("                <a href=\"'+encAttr(msg.content.rows[indd].Url)+'\" title=\"'+encAttr(msg.content.rows[indd].Title)+'\" class=\"layui-upload-filelink\" target=\"_blank\">'+encAttr(msg.content.rows[indd].Title)+'</a>");
                Tlsb.Append("            </div>");
                Tlsb.Append("            <div class=\"layui-upload-textbox\">");
                Tlsb.Append("'+encAttr(msg.content.rows[indd].Description)+'");
                Tlsb.Append("            </div>");
                Tlsb.Append("       </div>");
                Tlsb.Append("       <div style=\"clear:both;\"></div></li>");
                Tlsb.AppendFormat("');" + Environment.NewLine);
                // The complete row object is stored as JSON in datanews so the confirm callback
                // can parse it back.
                Tlsb.AppendLine("newli.attr('datanews',JSON.stringify(msg.content.rows[indd]))");
                Tlsb.AppendFormat(" $(\"#UploaderSelectBox_{0} .UploaderSelectBoxSearchContent\").append(newli);", c.ID);
                Tlsb.AppendLine("}");
                Tlsb.AppendFormat("$(\"#UploaderSelectBox_{0} .UploaderSelectBoxSearchContent\").append('<li class=\"clear\"></li>');", c.ID);
                Tlsb.AppendLine();
                Tlsb.Append("}");
                Tlsb.AppendLine(",function(){");
                // Several rows may be selected; each one is appended to the preview and to the
                // stored array.
                Tlsb.AppendFormat("var selt=$('#UploaderSelectBox_{0} .UploaderSelectBoxSearchContent').find('.selected');", c.ID);
                Tlsb.AppendLine();
                Tlsb.AppendLine("if(selt.length>0){");
                // Starts from the field's current array when it is non-empty, so confirming adds
                // to earlier choices. For example, a field holding [A] plus selections B and C
                // ends as [A,B,C]. A row that is already stored is added again rather than merged.
                Tlsb.AppendLine("var arr=[];");
                Tlsb.AppendFormat("if({0}.val()!=''){{", c.GetJqueryElement());
                Tlsb.AppendFormat("arr=eval({0}.val());", c.GetJqueryElement());
                Tlsb.AppendLine("}");
                // The clearing div is removed before appending and re-added afterwards, so it
                // stays the last child of the preview box.
                Tlsb.AppendFormat("$('#Uploaderdivclear{0}').remove();", c.ID);
                Tlsb.AppendLine();
                Tlsb.AppendLine("selt.each(function(){");
                Tlsb.AppendLine("var data=$(this).attr('datanews');");
                Tlsb.AppendLine("data=eval('('+data+')');");
                Tlsb.Append(" var newli=$('");
                Tlsb.Append("<li class=\"layui-upload-item layui-upload-item-news layui-upload-item-full\">");
                Tlsb.Append("<div class=\"layui-upload-imagebox\">");
                Tlsb.AppendFormat("  <img src=\"'+data.PicFilePath+'\" alt=\"'+data.Title+'\"  class=\"layui-upload-image\" border=\"0\"", c.ID);
                Tlsb.AppendFormat(" onerror=\"javascript:this.style.display=\\'none\\';this.onerror=null;\"");
                Tlsb.AppendFormat(" onload=\"javascript:DrawImage(this,200,200);\" />");
                Tlsb.Append(" </div>");
                Tlsb.Append("       <div class=\"layui-upload-newsbox\">");
                Tlsb.Append("            <div class=\"layui-upload-filebox\">");
                Tlsb.Append("          <a href=\"'+data.Url+'\" title=\"'+data.Title+'\" class=\"layui-upload-filelink\" target=\"_blank\">'+data.Title+'</a>");
                Tlsb.Append("            </div>");
                Tlsb.Append("            <div class=\"layui-upload-textbox\">");
                Tlsb.Append("'+data.Description+'");
                Tlsb.Append("            </div>");
                Tlsb.Append("            <div class=\"layui-upload-linkbox\">");
                // New items get the same delete-button name as the server-rendered ones, so they
                // match the same name selector.
                Tlsb.AppendFormat("                <a href=\"javascript:void(0);\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>", c.ID);
                Tlsb.Append("            </div>");
                Tlsb.Append("       </div>");
                Tlsb.Append("         <div style=\"clear:both;\"></div></li>");
                Tlsb.AppendFormat("');");
                Tlsb.AppendFormat("$('#Uploadershowbox{0}').append(newli);", c.ID);
                Tlsb.AppendLine("arr.push(data);");
                Tlsb.AppendLine("});");
                Tlsb.AppendFormat("$('#Uploadershowbox{0}').append('<div id=\"Uploaderdivclear{0}\" style=\"clear:both;\"></div>');", c.ID);
                // The field is rewritten with the whole array as JSON, the same array form parsed
                // from c.Value on the server.
                Tlsb.AppendFormat("{0}.val(JSON.stringify(arr));", c.GetJqueryElement());
                Tlsb.AppendLine("}");
                Tlsb.AppendLine("window.TipsClose();");
                Tlsb.Append("}");
                // Only this picker passes a trailing true to bindUploaderSelectUpload.
                Tlsb.AppendLine(",true);");
                StringBuilder Tshtml = new StringBuilder();
                // Passes null instead of c.UploadType to the shared wrapper.
                Tshtml.Append(Get_WeiXinSelectUploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, TsbHtml.ToString(), false, null, func, Tlsb.ToString()));
                Tshtml.AppendFormat("<div id=\"UploaderSelectBox_{0}\" class=\"UploaderSelectBox\">", c.ID);
                Tshtml.Append("<div class=\"UploaderSelectBoxSearch\">");
                Tshtml.Append("查询:&nbsp;&nbsp;&nbsp;&nbsp;");
                UIContextBase.TextBox Tt = new UIContextBase.TextBox(c.ID + "Title");
                Tt.SetTitle("标题").SetMaxLength(50);
                Tshtml.Append(Get_TextBox_ToHtml(Tt));
                Tshtml.AppendFormat("&nbsp;&nbsp;&nbsp;&nbsp;<input type=\"button\" class=\"layui-btn\" value=\"搜索\" id=\"Search_{0}\">", c.ID);
                Tshtml.AppendLine("</div>");
                Tshtml.Append("<ul class=\"layui-upload-list UploaderSelectBoxSearchContent\">");
                Tshtml.AppendLine("</ul>");
                Tshtml.Append("<div class=\"UploaderSelectBoxSearchPager\">");
                Tshtml.AppendLine("</div>");
                Tshtml.AppendLine("</div>");

                return Tshtml.ToString();
            }
            else
            {
                return "";
            }
        }

        static MyDictionary<string, Lanravia.Enum.ScriptType> Get_WeiXinSelectUploaderNews_RequiredScriptList()
        {
            return Get_WeiXinSelect_RequiredScriptList();
        }

    }
    #endregion 微信管理-微信图文
    #region 微信管理-微信缩略图
    public static partial class LayUIContextExtensions
    {
        /// <summary>
        /// 微信素材选择(缩略图)
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToLayHtml(this UIContextBase.WeiXinSelectUploaderThumb c)
        {
            // Extension-method form that only delegates to ToHtml.
            return ToHtml(c);
        }

        /// <summary>
        /// 微信素材选择(缩略图)
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.WeiXinSelectUploaderThumb c)
        {
            // Pairs the thumbnail required-script list with the thumbnail markup, using the same
            // key/value layout as the other pickers.
            return new KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string>(Get_WeiXinSelectUploaderThumb_RequiredScriptList(), Get_WeiXinSelectUploaderThumb_ToHtml(c));
        }
    }
    #endregion 微信管理-微信缩略图
}
