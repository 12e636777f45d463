/*
 * Renders editable lists of uploaded files, where each file row holds a link and a title box, for
 * two kinds of upload control, and gives a third kind the same entry points. For each control,
 * ToLayHtml forwards to ToHtml, which pairs the common uploader asset list with the generated
 * markup. The markup builder turns the control's stored value into list rows. It also builds a
 * jQuery snippet that adds a row after an upload succeeds, and page script for drag sorting,
 * deleting and syncing the rows. All three pieces go to Get_Uploader_UploadHtml. The page script
 * writes the rows back as a JSON array of Url/Title objects into the element returned by
 * GetJqueryElement, so that value follows every add, edit, delete and reorder.
 */
using Lanravia.Data;
using Lanravia.Enum;
using HtmlAgilityPack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Quartz.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection.Emit;
using System.Text;
using System.Timers;
using System.Web;
using System.Web.Mvc;
using static Lanravia.UIContextBase;

namespace Lanravia
{
    /// <summary>
    /// Extension methods that aid with strongly-typed LayUI
    /// </summary>
    public static partial class LayUIContextExtensions
    {

        #region UploaderExcelTextList
        /// <summary>
        /// Extension entry point. It forwards to ToHtml, so the instance call and the static call
        /// give the same pair.
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.UploaderExcelTextList c)
        {
            return ToHtml(c);
        }
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.UploaderExcelTextList c)
        {
            // The key is the shared uploader asset list and the value is the markup. With a null
            // control the value is an empty string, but the key is still filled.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_UploaderExcelTextList_RequiredScriptList(), Get_UploaderExcelTextList_ToHtml(c));
        }
        /// <summary>
        /// 上传 Api控制器 类名=UploadFile 方法=UploaderExcelTextList
        /// </summary>
        private static string Get_UploaderExcelTextList_ToHtml(UIContextBase.UploaderExcelTextList c)
        {
            // Builds three strings and passes them to Get_Uploader_UploadHtml: the rows for
            // already saved entries, the JavaScript that adds a row after an upload, and the page
            // script that keeps the control's value in step with the rows.
            if (c != null)
            {
                // A null Value is treated as an empty string and trimmed before parsing. A null or
                // empty list renders no rows, and the container is then hidden at load (see
                // below).
                IList<UploaderFileTextListModel> datalist = UIContextBase.UploaderExcelTextList.GetListValue((c.Value ?? "").Trim());
                StringBuilder showbuildDefault = new StringBuilder();

                if (datalist != null && datalist.Count > 0)
                {
                    foreach (UploaderFileTextListModel d in datalist)
                    {
                        // Each saved entry becomes one li with a link box, a title box, a delete
                        // button and a drag handle. Every name carries c.ID so the page script
                        // selects only this control's rows. For example, ID "Files" gives
                        // "Uploader_Url_Files", "Uploader_Title_Files" and "UploaderdelFiles".
                        showbuildDefault.Append("        <li class=\"layui-col-xs12 layui-col-sm6layui-col-md4 layui-col-lg3\" style=\"margin-bottom:10px;\">" + Environment.NewLine);
                        showbuildDefault.Append("            <div class=\"layui-upload-filebox\">" + Environment.NewLine);
                        // The URL is HTML-encoded because it fills the href, the title attribute
                        // and the link text.
                        showbuildDefault.AppendFormat("                <a name=\"Uploader_Url_{0}\" href=\"{1}\" title=\"{1}\" class=\"layui-upload-filelink\" target=\"_blank\">{1}</a>" + Environment.NewLine, c.ID, HttpUtility.HtmlEncode(d.Url));
                        showbuildDefault.AppendLine("        </div>");
                        showbuildDefault.Append("            <div class=\"layui-upload-textbox\">" + Environment.NewLine);
                        // The title is HTML-encoded into the value attribute, which the sync
                        // function later reads back with val().
                        showbuildDefault.AppendFormat("<input type=\"text\" name=\"Uploader_Title_{0}\" class=\"layui-input layui-upload-text\" value=\"{1}\" autocomplete=\"off\"", c.ID, HttpUtility.HtmlEncode(d.Title));
                        // Readonly and Disable are copied onto every title input. The delete
                        // handler checks the disabled state of the "#ID" element, not of these
                        // inputs.
                        if (c.Readonly) { showbuildDefault.Append(" readonly=\"readonly\""); }
                        if (c.Disable) { showbuildDefault.Append(" disabled=\"disabled\""); }
                        // A maxlength attribute is added only when TitleMaxLength is positive. For
                        // zero or a negative value the input gets no length limit.
                        if (c.UploadFileOption.TitleMaxLength > 0) { showbuildDefault.AppendFormat(" maxlength=\"{0}\"", c.UploadFileOption.TitleMaxLength); }
                        showbuildDefault.Append(" />" + Environment.NewLine);
                        showbuildDefault.Append("            </div>" + Environment.NewLine);
                        showbuildDefault.Append("            <div class=\"layui-upload-linkbox\">" + Environment.NewLine);
                        showbuildDefault.AppendFormat("                <a href=\"javascript:void(0);\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" + Environment.NewLine, c.ID);
                        showbuildDefault.Append("            </div>" + Environment.NewLine);
                        // This icon div is the drag handle. Sortable below uses '.img_move' as its
                        // handle, so a drag starts only from the icon and not from the link or the
                        // input.
                        showbuildDefault.Append("<div class=\"img_move layui-icon\">" + IconHelper.snowflake.ToString() + "</div>");
                        showbuildDefault.Append("         </li>" + Environment.NewLine);
                    }
                }
                // This suffix is appended to every generated function name. The definitions and
                // their call sites are all built from this one variable, so they must stay in the
                // same method call to match.
                string rnd = NumberHelper.RndDateTimeNum();
                bool uploadremote = false;
                StringBuilder successbuild = new StringBuilder();
                // successbuild is JavaScript, not HTML: it appends a new li built from the upload
                // response `data`. The whole li sits inside one single-quoted JS string joined
                // with '+data.filename+'. For that reason these appends use no single quotes and
                // no Environment.NewLine, because a raw line break would end the string literal.
                successbuild.AppendFormat("         $(\"#Uploadershowbox{0}\").append($('", c.ID);
                successbuild.Append("<li class=\"layui-col-xs12 layui-col-sm6layui-col-md4 layui-col-lg3\" style=\"margin-bottom:10px;\">");
                successbuild.Append("            <div class=\"layui-upload-filebox\">");
                successbuild.AppendFormat("           <a name=\"Uploader_Url_{0}\" href=\"'+data.filename+'\" class=\"layui-upload-filelink\" target=\"_blank\">'+data.filename+'</a>", c.ID);
                successbuild.Append("            </div>");
                successbuild.Append("            <div class=\"layui-upload-textbox\">");
                // GetUploadFileAfterSetInputValue supplies a JavaScript expression that is spliced
                // between '+ and +', so its runtime value becomes the initial title of the new
                // row.
                successbuild.AppendFormat("<input type=\"text\" name=\"Uploader_Title_{0}\" class=\"layui-input layui-upload-text\" value=\"'+" + GetUploadFileAfterSetInputValue(c.UploadFileOption) + "+'\" autocomplete=\"off\"", c.ID);
                if (c.Readonly) { successbuild.Append(" readonly=\"readonly\""); }
                if (c.Disable) { successbuild.Append(" disabled=\"disabled\""); }
                if (c.UploadFileOption.TitleMaxLength > 0)
                {
                    successbuild.AppendFormat(" maxlength=\"{0}\"", c.UploadFileOption.TitleMaxLength);
                }
                successbuild.Append(" />");
                successbuild.Append("            </div>");
                successbuild.Append("            <div class=\"layui-upload-linkbox\">");
                successbuild.AppendFormat("                <a href=\"javascript:void(0);\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>", c.ID);
                successbuild.Append("            </div>");
                successbuild.Append("<div class=\"img_move layui-icon\">" + IconHelper.snowflake.ToString() + "</div>");
                successbuild.Append("         </li>");
                successbuild.AppendFormat("'));" + Environment.NewLine);
                // The clearing div is removed and appended again so that it always stays after the
                // li that was just added.
                successbuild.AppendFormat("         $(\"#Uploadershowbox{0}\").find(\"#Uploaderdivclear{0}\").remove();" + Environment.NewLine, c.ID);
                successbuild.AppendFormat("         $(\"#Uploadershowbox{0}\").append('<div id=\"Uploaderdivclear{0}\" style=\"clear:both;\"></div>');" + Environment.NewLine, c.ID);
                successbuild.Append("  $(\"#Uploadershowbox" + c.ID + "\").show(100);" + Environment.NewLine);
                // The control's value is synced right after the upload, so it already includes the
                // new row before the user edits anything.
                successbuild.Append("  UploaderExcelTextList_" + c.ID + "_get_" + rnd + "();" + Environment.NewLine);
                // The layui form is rendered again so that the newly inserted input gets layui
                // styling.
                successbuild.Append("layui.use('form', function(){" +
                       "layui.form.render();" +
                       "});");
                //拖拽
                StringBuilder script = new StringBuilder();
                // Makes the li rows of the container sortable by dragging the icon. onEnd runs the
                // sync function, so the order of the JSON array follows the order on screen after
                // each drop.
                script.AppendFormat("var sortable = Sortable.create($('#Uploadershowbox{0}')[0],", c.ID).AppendLine("{draggable:'li',animation:150,handle:'.img_move',onEnd:function(){")
                .AppendLine("   UploaderExcelTextList_" + c.ID + "_get_" + rnd + "();")
                .AppendLine("}")
                .Append("}");
                script.AppendLine(");");
                // The delete helper binds a delegated click on the container, so rows added after
                // an upload also respond. A click does nothing while "#ID" is disabled. Otherwise
                // it removes the nearest li and syncs again.
                script.Append("function UploaderDelPDFTextList_" + c.ID + "_list_" + rnd + "(that,text,box){" + Environment.NewLine);
                script.Append("     $(box).on(\"click\",that,function(){" + Environment.NewLine);
                script.Append("         if(!$(text).prop(\"disabled\")){" + Environment.NewLine);
                script.Append("             $(this).parents(\"li\").eq(0).remove();" + Environment.NewLine);
                script.Append("             UploaderExcelTextList_" + c.ID + "_get_" + rnd + "();" + Environment.NewLine);
                script.Append("         }" + Environment.NewLine);
                script.Append("     });" + Environment.NewLine);
                script.Append("}" + Environment.NewLine);
                // The sync function walks the li rows in document order and collects each link's
                // href and each input's value. With rows "/f1.txt" titled "Report" and "/f2.txt"
                // with an empty title, the element gets
                // [{"Url":"/f1.txt","Title":"Report"},{"Url":"/f2.txt","Title":""}]. It then shows
                // the container, or hides it when the array is empty.
                script.Append("function UploaderExcelTextList_" + c.ID + "_get_" + rnd + "(){" + Environment.NewLine);
                script.Append("     var data=[];" + Environment.NewLine);
                script.Append("     $(\"#Uploadershowbox" + c.ID + "\").find(\"li\").each(function(index, element) {" + Environment.NewLine);
                script.Append("             data.push({" + Environment.NewLine);
                script.Append("                 \"Url\":$(element).find(\"a[name='Uploader_Url_" + c.ID + "']\").attr(\"href\")," + Environment.NewLine);
                script.AppendFormat("           \"Title\":$(element).find(\"input[name='Uploader_Title_{0}']\").val()" + Environment.NewLine, c.ID);
                script.Append("             });" + Environment.NewLine);
                script.Append("     });" + Environment.NewLine);
                script.Append("     " + c.GetJqueryElement() + ".val(JSON.stringify(data));" + Environment.NewLine);
                script.Append("     if(data.length>0){$(\"#Uploadershowbox" + c.ID + "\").show(100);}else{$(\"#Uploadershowbox" + c.ID + "\").hide();}" + Environment.NewLine);
                script.Append("}" + Environment.NewLine);
                // The bind function adds a delegated change handler on "li input", so title edits
                // in any row, including rows added later, update the value. It also syncs once
                // straight away, so the value reflects the rendered rows at page load.
                script.Append("function UploaderExcelTextList_" + c.ID + "_bind_" + rnd + "(that,box){" + Environment.NewLine);
                script.Append("     $(box).on(\"change\",that,function(){" + Environment.NewLine);
                script.Append("        UploaderExcelTextList_" + c.ID + "_get_" + rnd + "();" + Environment.NewLine);
                script.Append("     });" + Environment.NewLine);
                script.Append("     UploaderExcelTextList_" + c.ID + "_get_" + rnd + "();" + Environment.NewLine);
                script.Append("}" + Environment.NewLine);
                // These calls wire both handlers for this control's container. The selectors are
                // built from the same ID used in the row names above.
                script.AppendFormat("    UploaderExcelTextList_{0}_bind_" + rnd + "(\"li input\",\"#Uploadershowbox{0}\");" + Environment.NewLine, c.ID);
                script.AppendFormat("    UploaderDelPDFTextList_{0}_list_" + rnd + "(\"a[name='Uploaderdel{0}']\",\"#{0}\",\"#Uploadershowbox{0}\");" + Environment.NewLine, c.ID);
                // When there are no saved entries, the container starts hidden. An upload shows it
                // again through successbuild.
                if (datalist == null || datalist.Count == 0)
                {
                    script.AppendFormat("         $(\"#Uploadershowbox{0}\").hide();" + Environment.NewLine, c.ID);
                }
                if (uploadremote)
                {
                    script.AppendFormat("    Uploaderremoteimglist(\"#Uploaderremote{0}\",\"#Uploadershowbox{0} li\",\"{1}\",\"{2}\",\"{3}\",\"{4}\"", c.ID, "a[name='Uploader_Url_" + c.ID + "']", "href", CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploaderRemote"), (int)c.UploadType);
                    script.AppendFormat(",function(data,li,index,count){{" + Environment.NewLine);
                    script.Append("       $(li).find(\"a[name='Uploader_Url_" + c.ID + "']\").hide().attr(\"src\",data.filename).show(100);" + Environment.NewLine);
                    script.Append("       $(li).find(\"a[name='Uploader_Url_" + c.ID + "']\").hide().html(data.filename).show(100);" + Environment.NewLine);
                    script.AppendFormat("         $(\"input[name='Uploader_Title_{0}']\").change();" + Environment.NewLine, c.ID);
                    script.Append("       loadTips(\"第\"+index+\"个文件转存成功，总共\"+count+\"个文件！\",null,false,null,true);" + Environment.NewLine);
                    script.Append("    }," + c.GetJqueryElement() + Environment.NewLine);
                    script.Append(    ");" + Environment.NewLine);
                }

                StringBuilder html = new StringBuilder();
                // showbuildDefault becomes the initial rows, successbuild becomes the
                // upload-success code and script becomes the page script. The other arguments come
                // from the control's own properties.
                html.Append(Get_Uploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, false, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, uploadremote, showbuildDefault.ToString(), true, c.UploadType, successbuild.ToString(), script.ToString(), false, null, null));
                return html.ToString();
            }
            // A null control produces empty markup.
            return "";
        }
        /// <summary>
        /// 上传Excel文本对象需要的资源引用
        /// </summary>
        private static MyDictionary<string, ScriptType> Get_UploaderExcelTextList_RequiredScriptList()
        {
            // Reuses the common uploader list, so this control asks for exactly the assets every
            // uploader uses.
            return Get_Uploader_RequiredScriptList();
        }
        #endregion

        #region UploaderFileTextList
        /// <summary>
        /// 上传文本文件 Api控制器 类名=UploadFile 方法=UploaderFileTextList
        /// </summary>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.UploaderFileTextList c)
        {
            // Extension entry point. It forwards to ToHtml, so the instance call and the static
            // call give the same result.
            return ToHtml(c);
        }
        /// <summary>
        /// 上传文本文件 Api控制器 类名=UploadFile 方法=UploaderFileTextList
        /// </summary>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.UploaderFileTextList c)
        {
            // As with the Excel list, the key is the shared asset list and the value is the
            // markup, which is empty for a null control.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_UploaderFileTextList_RequiredScriptList(), Get_UploaderFileTextList_ToHtml(c));
        }
        private static string Get_UploaderFileTextList_ToHtml(UIContextBase.UploaderFileTextList c)
        {
            // Mirrors the Excel list builder step for step. The only difference is the
            // UploaderFileTextList_ prefix of the generated sync and bind functions, so a change
            // to one builder usually belongs in the other too.
            if (c != null)
            {
                // A null Value becomes an empty string and is trimmed. A null or empty result
                // renders no rows.
                IList<UploaderFileTextListModel> datalist = UIContextBase.UploaderFileTextList.GetListValue((c.Value ?? "").Trim());
                StringBuilder showbuildDefault = new StringBuilder();

                if (datalist != null && datalist.Count > 0)
                {
                    foreach (UploaderFileTextListModel d in datalist)
                    {
                        showbuildDefault.Append("        <li class=\"layui-col-xs12 layui-col-sm6layui-col-md4 layui-col-lg3\" style=\"margin-bottom:10px;\">" + Environment.NewLine);
                        showbuildDefault.Append("            <div class=\"layui-upload-filebox\">" + Environment.NewLine);
                        // The URL and the title are HTML-encoded because both end up in
                        // attributes; the URL also appears as the link text.
                        showbuildDefault.AppendFormat("                <a name=\"Uploader_Url_{0}\" href=\"{1}\" title=\"{1}\" class=\"layui-upload-filelink\" target=\"_blank\">{1}</a>" + Environment.NewLine, c.ID, HttpUtility.HtmlEncode(d.Url));
                        showbuildDefault.AppendLine("        </div>");
                        showbuildDefault.Append("            <div class=\"layui-upload-textbox\">" + Environment.NewLine);
                        showbuildDefault.AppendFormat("<input type=\"text\" name=\"Uploader_Title_{0}\" class=\"layui-input layui-upload-text\" value=\"{1}\" autocomplete=\"off\"", c.ID, HttpUtility.HtmlEncode(d.Title));
                        if (c.Readonly) { showbuildDefault.Append(" readonly=\"readonly\""); }
                        if (c.Disable) { showbuildDefault.Append(" disabled=\"disabled\""); }
                        // maxlength appears only for a positive TitleMaxLength.
                        if (c.UploadFileOption.TitleMaxLength > 0) { showbuildDefault.AppendFormat(" maxlength=\"{0}\"", c.UploadFileOption.TitleMaxLength); }
                        showbuildDefault.Append(" />" + Environment.NewLine);
                        showbuildDefault.Append("            </div>" + Environment.NewLine);
                        showbuildDefault.Append("            <div class=\"layui-upload-linkbox\">" + Environment.NewLine);
                        showbuildDefault.AppendFormat("                <a href=\"javascript:void(0);\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" + Environment.NewLine, c.ID);
                        showbuildDefault.Append("            </div>" + Environment.NewLine);
                        showbuildDefault.Append("<div class=\"img_move layui-icon\">" + IconHelper.snowflake.ToString() + "</div>");
                        showbuildDefault.Append("         </li>" + Environment.NewLine);
                    }
                }
                // This suffix keeps the function names unique to this render. Every definition and
                // call below uses the same variable, so the names match.
                string rnd = NumberHelper.RndDateTimeNum();
                bool uploadremote = false;
                StringBuilder successbuild = new StringBuilder();
                successbuild.AppendFormat("         $(\"#Uploadershowbox{0}\").append($('", c.ID);
                successbuild.Append("<li class=\"layui-col-xs12 layui-col-sm6layui-col-md4 layui-col-lg3\" style=\"margin-bottom:10px;\">");
                successbuild.Append("            <div class=\"layui-upload-filebox\">");
                // This li lives inside one single-quoted JS string with data.filename spliced in,
                // so no single quotes or line breaks may be added to this markup.
                successbuild.AppendFormat("           <a name=\"Uploader_Url_{0}\" href=\"'+data.filename+'\" class=\"layui-upload-filelink\" target=\"_blank\">'+data.filename+'</a>", c.ID);
                successbuild.Append("            </div>");
                successbuild.Append("            <div class=\"layui-upload-textbox\">");
                // The expression from GetUploadFileAfterSetInputValue is evaluated in the browser
                // and becomes the new row's title.
                successbuild.AppendFormat("<input type=\"text\" name=\"Uploader_Title_{0}\" class=\"layui-input layui-upload-text\" value=\"'+" + GetUploadFileAfterSetInputValue(c.UploadFileOption) + "+'\" autocomplete=\"off\"", c.ID);
                if (c.Readonly) { successbuild.Append(" readonly=\"readonly\""); }
                if (c.Disable) { successbuild.Append(" disabled=\"disabled\""); }
                if (c.UploadFileOption.TitleMaxLength > 0) { successbuild.AppendFormat(" maxlength=\"{0}\"", c.UploadFileOption.TitleMaxLength); }
                successbuild.Append(" />");
                successbuild.Append("            </div>");
                successbuild.Append("            <div class=\"layui-upload-linkbox\">");
                successbuild.AppendFormat("                <a href=\"javascript:void(0);\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>", c.ID);
                successbuild.Append("            </div>");
                successbuild.Append("<div class=\"img_move layui-icon\">" + IconHelper.snowflake.ToString() + "</div>");
                successbuild.Append("         </li>");
                successbuild.AppendFormat("'));" + Environment.NewLine);
                // Removing and appending the clearing div again keeps it after the newly added
                // row.
                successbuild.AppendFormat("         $(\"#Uploadershowbox{0}\").find(\"#Uploaderdivclear{0}\").remove();" + Environment.NewLine, c.ID);
                successbuild.AppendFormat("         $(\"#Uploadershowbox{0}\").append('<div id=\"Uploaderdivclear{0}\" style=\"clear:both;\"></div>');" + Environment.NewLine, c.ID);
                successbuild.Append("  $(\"#Uploadershowbox" + c.ID + "\").show(100);" + Environment.NewLine);
                successbuild.Append("  UploaderFileTextList_" + c.ID + "_get_" + rnd + "();" + Environment.NewLine);
                successbuild.Append("layui.use('form', function(){" +
                       "layui.form.render();" +
                       "});");
                //拖拽
                StringBuilder script = new StringBuilder();
                // Dragging by the '.img_move' icon reorders the rows. onEnd syncs again so the
                // stored array order matches the list.
                script.AppendFormat("var sortable = Sortable.create($('#Uploadershowbox{0}')[0],", c.ID).AppendLine("{draggable:'li',animation:150,handle:'.img_move',onEnd:function(){")
                .AppendLine("   UploaderFileTextList_" + c.ID + "_get_" + rnd + "();")
                .AppendLine("}")
                .Append("}");
                script.AppendLine(");");
                script.Append("function UploaderDelPDFTextList_" + c.ID + "_list_" + rnd + "(that,text,box){" + Environment.NewLine);
                script.Append("     $(box).on(\"click\",that,function(){" + Environment.NewLine);
                // Deletion is blocked while "#ID" is disabled. Otherwise the nearest li is removed
                // and the value is synced.
                script.Append("         if(!$(text).prop(\"disabled\")){" + Environment.NewLine);
                script.Append("             $(this).parents(\"li\").eq(0).remove();" + Environment.NewLine);
                script.Append("             UploaderFileTextList_" + c.ID + "_get_" + rnd + "();" + Environment.NewLine);
                script.Append("         }" + Environment.NewLine);
                script.Append("     });" + Environment.NewLine);
                script.Append("}" + Environment.NewLine);
                // Builds an array of {Url, Title} from each li in order, writes it as JSON into
                // the control's element, and shows or hides the container depending on whether the
                // array is empty.
                script.Append("function UploaderFileTextList_" + c.ID + "_get_" + rnd + "(){" + Environment.NewLine);
                script.Append("     var data=[];" + Environment.NewLine);
                script.Append("     $(\"#Uploadershowbox" + c.ID + "\").find(\"li\").each(function(index, element) {" + Environment.NewLine);
                script.Append("             data.push({" + Environment.NewLine);
                script.Append("                 \"Url\":$(element).find(\"a[name='Uploader_Url_" + c.ID + "']\").attr(\"href\")," + Environment.NewLine);
                script.AppendFormat("           \"Title\":$(element).find(\"input[name='Uploader_Title_{0}']\").val()" + Environment.NewLine, c.ID);
                script.Append("             });" + Environment.NewLine);
                script.Append("     });" + Environment.NewLine);
                script.Append("     " + c.GetJqueryElement() + ".val(JSON.stringify(data));" + Environment.NewLine);
                script.Append("     if(data.length>0){$(\"#Uploadershowbox" + c.ID + "\").show(100);}else{$(\"#Uploadershowbox" + c.ID + "\").hide();}" + Environment.NewLine);
                script.Append("}" + Environment.NewLine);
                script.Append("function UploaderFileTextList_" + c.ID + "_bind_" + rnd + "(that,box){" + Environment.NewLine);
                // A delegated change handler, so title edits in rows added after upload are synced
                // too. The sync that follows fills the value at load.
                script.Append("     $(box).on(\"change\",that,function(){" + Environment.NewLine);
                script.Append("        UploaderFileTextList_" + c.ID + "_get_" + rnd + "();" + Environment.NewLine);
                script.Append("     });" + Environment.NewLine);
                script.Append("     UploaderFileTextList_" + c.ID + "_get_" + rnd + "();" + Environment.NewLine);
                script.Append("}" + Environment.NewLine);
                script.AppendFormat("    UploaderFileTextList_{0}_bind_" + rnd + "(\"li input\",\"#Uploadershowbox{0}\");" + Environment.NewLine, c.ID);
                script.AppendFormat("    UploaderDelPDFTextList_{0}_list_" + rnd + "(\"a[name='Uploaderdel{0}']\",\"#{0}\",\"#Uploadershowbox{0}\");" + Environment.NewLine, c.ID);
                // With no saved entries the container starts hidden until an upload adds a row.
                if (datalist == null || datalist.Count == 0)
                {
                    script.AppendFormat("         $(\"#Uploadershowbox{0}\").hide();" + Environment.NewLine, c.ID);
                }
                if (uploadremote)
                {
                    script.AppendFormat("    Uploaderremoteimglist(\"#Uploaderremote{0}\",\"#Uploadershowbox{0} li\",\"{1}\",\"{2}\",\"{3}\",\"{4}\"", c.ID, "a[name='Uploader_Url_" + c.ID + "']", "href", CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploaderRemote"), (int)c.UploadType);
                    script.AppendFormat(",function(data,li,index,count){{" + Environment.NewLine);
                    script.Append("       $(li).find(\"a[name='Uploader_Url_" + c.ID + "']\").hide().attr(\"src\",data.filename).show(100);" + Environment.NewLine);
                    script.Append("       $(li).find(\"a[name='Uploader_Url_" + c.ID + "']\").hide().html(data.filename).show(100);" + Environment.NewLine);
                    script.AppendFormat("         $(\"input[name='Uploader_Title_{0}']\").change();" + Environment.NewLine, c.ID);
                    script.Append("       loadTips(\"第\"+index+\"个文件转存成功，总共\"+count+\"个文件！\",null,false,null,true);" + Environment.NewLine);
                    script.Append("    }," + c.GetJqueryElement() + Environment.NewLine);
                    script.Append(    ");" + Environment.NewLine);
                }

                StringBuilder html = new StringBuilder();
                // Hands the initial rows, the upload-success code and the page script to the
                // shared uploader markup builder, together with the control's own properties.
                html.Append(Get_Uploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, false, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, uploadremote, showbuildDefault.ToString(), true, c.UploadType, successbuild.ToString(), script.ToString(), false, null, null));
                return html.ToString();
            }
            // A null control yields empty markup.
            return "";
        }
        /// <summary>
        /// 上传文本文件对象需要的资源引用
        /// </summary>
        private static MyDictionary<string, ScriptType> Get_UploaderFileTextList_RequiredScriptList()
        {
            // Returns the common uploader asset list unchanged.
            return Get_Uploader_RequiredScriptList();
        }
        #endregion
        #region UploaderImageText3
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.UploaderImageText3 c)
        {
            // Extension entry point. It forwards to ToHtml so both call styles give the same pair.
            return ToHtml(c);
        }
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.UploaderImageText3 c)
        {
            // Builds the pair the same way as the other controls: the required script list as the
            // key and the generated markup as the value.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_UploaderImageText3_RequiredScriptList(), Get_UploaderImageText3_ToHtml(c));
        }
        #endregion
    }
}
