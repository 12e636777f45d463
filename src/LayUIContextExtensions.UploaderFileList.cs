/*
 * Renders a multi-file upload control whose bound field holds a JSON array of Image and Title
 * entries. Existing entries become sortable list items, each with a link, an editable title and a
 * delete button. A generated script keeps the field in step with the list whenever an item is
 * uploaded, dragged, retitled or removed. Each of these paths ends in one generated get function
 * that rereads the items in order and rewrites the field, so the list in the page decides the
 * stored value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using Lanravia.Enum;
using static Lanravia.UIContextBase;

namespace Lanravia
{
    public static partial class LayUIContextExtensions
    {
        #region UploaderFileList

        /// <summary>
        /// 输出html
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UploaderFileList c) => ToHtml(c);

        /// <summary>
        /// 输出html
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UploaderFileList c) => new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_UploaderFileList_RequiredScriptList(), Get_UploaderFileList_ToHtml(c));

        /// <summary>
        /// 获取Uploader的html
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private static string Get_UploaderFileList_ToHtml(UploaderFileList c)
        {
            // A null control renders nothing.
            if (c != null)
            {
                // A null value is treated as empty before parsing, and the parsed list may itself
                // be null, which both the loop and the hide check below allow.
                var list = UploaderFileList.GetListValue((c.Value ?? "").Trim());
                var html = new StringBuilder();
                if (list != null)
                {
                    foreach (var item in list)
                    {
                        // Items carry names rather than ids because every entry repeats the same
                        // UploaderFile{ID}, Uploadertitle{ID} and Uploaderdel{ID} names; the get
                        // function relies on these names to read each item back.
                        html.Append("        <li class=\"layui-col-xs12 layui-col-sm6 layui-col-md4 layui-col-lg3\" style=\"margin-bottom:10px;\">" + Environment.NewLine);
                        html.Append("            <div class=\"layui-upload-filebox\">" + Environment.NewLine);
                        html.AppendFormat("                <a name=\"UploaderFile{0}\" href=\"{1}\" title=\"{1}\" class=\"layui-upload-filelink\" target=\"_blank\">{1}</a>" + Environment.NewLine, c.ID, HttpUtility.HtmlEncode(item.Image));
                        html.AppendLine("        </div>");
                        html.Append("            <div class=\"layui-upload-textbox\">" + Environment.NewLine);
                        // Image and Title are HTML-encoded before going into the attributes, and
                        // the title input is capped at 50 characters.
                        html.AppendFormat("<input type=\"text\" name=\"Uploadertitle{0}\" maxlength=\"50\" class=\"layui-input layui-upload-text\" value=\"{1}\" autocomplete=\"off\"", c.ID, HttpUtility.HtmlEncode(item.Title));
                        if (c.Readonly)
                            html.Append(" readonly=\"readonly\"");
                        if (c.Disable)
                            html.Append(" disabled=\"disabled\"");
                        html.Append(" />" + Environment.NewLine);
                        html.Append("            </div>" + Environment.NewLine);
                        html.Append("            <div class=\"layui-upload-linkbox\">" + Environment.NewLine);
                        html.AppendFormat("                <a href=\"javascript:void(0);\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" + Environment.NewLine, c.ID);
                        html.Append("            </div>" + Environment.NewLine);
                        // This icon div is the drag handle that the Sortable setup below selects
                        // with .img_move.
                        html.Append("<div class=\"img_move layui-icon\">" + IconHelper.snowflake.ToString() + "</div>");
                        html.Append("         </li>" + Environment.NewLine);
                    }
                }
                // Suffixed to every generated function name, so with ID docs and a value of 123
                // the sync function is UploaderFileList_docs_get_123; every call site below uses
                // the same value so the names match.
                var rndvalue = NumberHelper.RndDateTimeNum();
                var IsRemote = false;
                var Callback = new StringBuilder();
                // Upload-success script: it builds a new list item as a JavaScript string,
                // splicing data.filename into the link and the expression from
                // GetUploadFileAfterSetInputValue into the title input. Its markup mirrors the
                // server-rendered item so the same selectors, delete handler and drag handle work
                // on it.
                Callback.AppendFormat("         $(\"#Uploadershowbox{0}\").append($('", c.ID);
                Callback.Append($"<li class=\"layui-col-xs12 layui-col-sm6 layui-col-md4 layui-col-lg3\" style=\"margin-bottom:10px;\">");
                Callback.Append($"            <div class=\"layui-upload-filebox\">");
                Callback.AppendFormat($"           <a name=\"UploaderFile{c.ID}\" href=\"'+data.filename+'\" class=\"layui-upload-filelink\" target=\"_blank\">'+data.filename+'</a>");
                Callback.Append($"            </div>");
                Callback.Append($"            <div class=\"layui-upload-textbox\">");
                Callback.AppendFormat("<input type=\"text\" name=\"Uploadertitle{0}\" maxlength=\"50\" class=\"layui-input layui-upload-text\" value=\"'+" + GetUploadFileAfterSetInputValue(c.UploadFileOption) + "+'\" autocomplete=\"off\"", c.ID);
                if (c.Readonly)
                    Callback.Append(" readonly=\"readonly\"");
                if (c.Disable)
                    Callback.Append(" disabled=\"disabled\"");
                Callback.Append($" />");
                Callback.Append($"            </div>");
                Callback.Append($"            <div class=\"layui-upload-linkbox\">");
                Callback.AppendFormat($"                <a href=\"javascript:void(0);\" name=\"Uploaderdel{c.ID}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>");
                Callback.Append($"            </div>");
                Callback.Append("<div class=\"img_move layui-icon\">" + IconHelper.snowflake.ToString() + "</div>");
                Callback.Append($"         </li>");
                Callback.AppendFormat("'));" + Environment.NewLine);
                // The clearing div is removed and appended again so it always sits after the
                // newest item.
                Callback.AppendFormat("         $(\"#Uploadershowbox{0}\").find(\"#Uploaderdivclear{0}\").remove();" + Environment.NewLine, c.ID);
                Callback.AppendFormat("         $(\"#Uploadershowbox{0}\").append('<div id=\"Uploaderdivclear{0}\" style=\"clear:both;\"></div>');" + Environment.NewLine, c.ID);
                Callback.Append("  $(\"#Uploadershowbox" + c.ID + "\").show(100);" + Environment.NewLine);
                // Resyncing after the append puts the new file into the bound field, and
                // layui.form.render then restyles the added input.
                Callback.Append("  UploaderFileList_" + c.ID + "_get_" + rndvalue + "();" + Environment.NewLine);
                Callback.Append("layui.use('form', function(){layui.form.render();});");

                var ByScript = new StringBuilder();
                // Makes items draggable only by their .img_move handle; when a drag ends the field
                // is rewritten in the new order.
                ByScript.AppendFormat("var sortable = Sortable.create($('#Uploadershowbox{0}')[0],", c.ID).AppendLine("{draggable:'li',animation:150,handle:'.img_move',onEnd:function(){")
                                .AppendLine("   UploaderFileList_" + c.ID + "_get_" + rndvalue + "();")
                                .AppendLine("}")
                                .Append("}")
                                .AppendLine(");");
                // Delete handler, delegated from the box so it also covers items appended later;
                // it does nothing while the element with id {ID} is disabled, and otherwise
                // removes the enclosing li and resyncs.
                ByScript.Append("function UploaderDelFileTextList_" + c.ID + "_list_" + rndvalue + "(that,text,box){" + Environment.NewLine);
                ByScript.Append("     $(box).on(\"click\",that,function(){" + Environment.NewLine);
                ByScript.Append("         if(!$(text).prop(\"disabled\")){" + Environment.NewLine);
                ByScript.Append("             $(this).parents(\"li\").eq(0).remove();" + Environment.NewLine);
                ByScript.Append("             UploaderFileList_" + c.ID + "_get_" + rndvalue + "();" + Environment.NewLine);
                ByScript.Append("         }" + Environment.NewLine);
                ByScript.Append("     });" + Environment.NewLine);
                ByScript.Append("}" + Environment.NewLine);
                // Walks every li in the box in page order and collects its link href and title
                // input, e.g. two items give
                // [{"Image":"a.pdf","Title":"A"},{"Image":"b.pdf","Title":"B"}], which is
                // stringified into the bound field; the box stays visible only while at least one
                // item exists.
                ByScript.Append("function UploaderFileList_" + c.ID + "_get_" + rndvalue + "(){" + Environment.NewLine);
                ByScript.Append("     var data=[];" + Environment.NewLine);
                ByScript.Append("     $(\"#Uploadershowbox" + c.ID + "\").find(\"li\").each(function(index, element) {" + Environment.NewLine);
                ByScript.Append("             data.push({" + Environment.NewLine);
                ByScript.Append("                 \"Image\":$(element).find(\"a[name='UploaderFile" + c.ID + "']\").attr(\"href\")," + Environment.NewLine);
                ByScript.AppendFormat("           \"Title\":$(element).find(\"input[name='Uploadertitle{0}']\").val()" + Environment.NewLine, c.ID);
                ByScript.Append("             });" + Environment.NewLine);
                ByScript.Append("     });" + Environment.NewLine);
                ByScript.Append("     " + c.GetJqueryElement() + ".val(JSON.stringify(data));" + Environment.NewLine);
                ByScript.Append("     if(data.length>0){$(\"#Uploadershowbox" + c.ID + "\").show(100);}else{$(\"#Uploadershowbox" + c.ID + "\").hide();}" + Environment.NewLine);
                ByScript.Append("}" + Environment.NewLine);
                // A delegated change handler on the title inputs resyncs after each edit, and the
                // trailing call syncs once at load so the field matches the rendered items.
                ByScript.Append("function UploaderFileList_" + c.ID + "_bind_" + rndvalue + "(that,box){" + Environment.NewLine);
                ByScript.Append("     $(box).on(\"change\",that,function(){" + Environment.NewLine);
                ByScript.Append("        UploaderFileList_" + c.ID + "_get_" + rndvalue + "();" + Environment.NewLine);
                ByScript.Append("     });" + Environment.NewLine);
                ByScript.Append("     UploaderFileList_" + c.ID + "_get_" + rndvalue + "();" + Environment.NewLine);
                ByScript.Append("}" + Environment.NewLine);
                // Wires title edits and delete links for this control's box, after the helper
                // functions have been defined above.
                ByScript.AppendFormat("    UploaderFileList_{0}_bind_" + rndvalue + "(\"li input\",\"#Uploadershowbox{0}\");" + Environment.NewLine, c.ID);
                ByScript.AppendFormat("    UploaderDelFileTextList_{0}_list_" + rndvalue + "(\"a[name='Uploaderdel{0}']\",\"#{0}\",\"#Uploadershowbox{0}\");" + Environment.NewLine, c.ID);
                // With no parsed items the box starts hidden.
                if (list == null || list.Count == 0)
                    ByScript.AppendFormat("         $(\"#Uploadershowbox{0}\").hide();" + Environment.NewLine, c.ID);

                if (IsRemote)
                {
                    ByScript.AppendFormat("    Uploaderremoteimglist(\"#Uploaderremote{0}\",\"#Uploadershowbox{0} li\",\"{1}\",\"{2}\",\"{3}\",\"{4}\"", c.ID, "a[name='UploaderFile" + c.ID + "']", "href", CommonMvc.GetItemSysApiUrl("ApiManager", "JqueryUploaderRemote"), (int)c.UploadType);
                    ByScript.AppendFormat(",function(data,li,index,count){{" + Environment.NewLine, c.ID);
                    ByScript.Append("       $(li).find(\"a[name='UploaderFile" + c.ID + "']\").hide().attr(\"src\",data.filename).show(100);" + Environment.NewLine);
                    ByScript.Append("       $(li).find(\"a[name='UploaderFile" + c.ID + "']\").hide().html(data.filename).show(100);" + Environment.NewLine);
                    ByScript.AppendFormat("         $(\"input[name='Uploadertitle{0}']\").change();" + Environment.NewLine, c.ID);
                    ByScript.Append("       loadTips(\"第\"+index+\"个文件转存成功，总共\"+count+\"个文件！\",null,false,null,true);" + Environment.NewLine);
                    ByScript.Append("    }," + c.GetJqueryElement() + Environment.NewLine);
                    ByScript.Append(");" + Environment.NewLine);
                }
                var content = new StringBuilder();
                // Passes isMuti as true together with the append callback and the sync script
                // built above, and isShowText as false.
                content.Append(Get_Uploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, isShowText: false, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, IsRemote, html.ToString(), isMuti: true, c.UploadType, Callback.ToString(), ByScript.ToString(), isListItem: false, null, null));
                return content.ToString();
            }
            return "";
        }

        /// <summary>
        /// 获取Uploader所需要的js库
        /// </summary>
        /// <returns></returns>
        private static MyDictionary<string, ScriptType> Get_UploaderFileList_RequiredScriptList()
        {
            // Same script list as the single-file uploader, returned unchanged.
            var list = Get_Uploader_RequiredScriptList();
            return list;
        }

        #endregion UploaderFileList
    }
}
