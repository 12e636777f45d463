/*
 * Builds HTML and script for three list editors; each keeps its items as a JSON array in the
 * control's value. The text-image editor renders items on the server as li elements. Its jQuery
 * functions rewrite the JSON whenever items are added, dragged, edited or deleted, and everything
 * is passed to the shared uploader markup. The two title lists instead emit a Vue template plus
 * add and remove methods; the rich-text version also creates a KindEditor per textarea after
 * rendering. Each ToHtml pairs the needed script list with the markup.
 */
using Lanravia.Enum;
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace Lanravia
{
    /// <summary>
    /// lay_ui组件扩展转换类(文本图片编辑器、标题多行文本列表、标题富文本列表)
    /// </summary>
    public static partial class LayUIContextExtensions
    {
        #region 文本图片编辑器 TextImageEditorList
        /// <summary>
        /// 文本图片编辑器的一项(value已编码;js为true时生成放入单引号js字符串的html)
        /// </summary>
        private static string Get_TextImageEditorList_ItemHtml(UIContextBase.TextImageEditorList c, TextImageEditorMode type, string value, bool js)
        {
            // With js set, the markup ends up inside a single-quoted JavaScript string, so the
            // quotes around none in onerror must be escaped. The double-quoted attributes need no
            // change.
            string q = js ? "\\'" : "'";
            StringBuilder sb = new StringBuilder();
            sb.Append("<li class=\"layui-upload-item layui-row layui-col-space5\" style=\"width:calc(100% - 12px);\">");
            // The get function reads this numeric mode back as the item's Type.
            sb.AppendFormat("<input type=\"hidden\" name=\"UploaderType_{0}\" value=\"{1}\" />", c.ID, (int)type);
            if (type == TextImageEditorMode.Image)
            {
                sb.Append("<div class=\"layui-upload-imagebox\">");
                // The value is written as is, so callers pass either HTML-encoded text or, for
                // items built in script, a JavaScript fragment.
                sb.AppendFormat("<img name=\"UploaderImage{0}\" src=\"{1}\" class=\"layui-upload-image\" border=\"0\"", c.ID, value);
                // Hides a broken image and clears the handler so it cannot fire again.
                sb.Append(" onerror=\"javascript:this.style.display=" + q + "none" + q + ";this.onerror=null;\"");
                sb.Append(" onload=\"javascript:DrawImage(this,200,200);\" />");
                // This img_move element is the handle that Sortable drags by.
                sb.Append("<div class=\"img_move layui-icon\">" + IconHelper.snowflake.ToString() + "</div>");
                sb.Append("</div>");
            }
            else
            {
                sb.Append("<div class=\"layui-upload-textbox\" style=\"position:relative;padding-left:25px;\">");
                sb.Append("<div class=\"img_move layui-icon\" style=\"position:absolute;top:5px;left:0px;right:auto;\">" + IconHelper.snowflake.ToString() + "</div>");
                // Title items become a single-line input with the value in its value attribute.
                // Text items become a textarea with the value as content.
                if (type == TextImageEditorMode.Title)
                {
                    sb.AppendFormat("<input type=\"text\" name=\"UploaderValue_{0}\" placeholder=\"标题\" class=\"layui-input\" value=\"{1}\" autocomplete=\"off\"", c.ID, value);
                }
                else
                {
                    sb.AppendFormat("<textarea name=\"UploaderValue_{0}\" placeholder=\"文本\" class=\"layui-textarea\" autocomplete=\"off\"", c.ID);
                }
                if (c.Readonly)
                {
                    sb.Append(" readonly=\"readonly\"");
                }
                if (c.Disable)
                {
                    sb.Append(" disabled=\"disabled\"");
                }
                // An input closes itself here. A textarea gets its content and end tag here, after
                // any readonly or disabled attribute.
                sb.Append(type == TextImageEditorMode.Title ? " />" : ">" + value + "</textarea>");
                sb.Append("</div>");
            }
            sb.Append("<div class=\"layui-upload-linkbox\">");
            // The delegated click handler matches this link by name, so items added later can also
            // be deleted.
            sb.AppendFormat("<a href=\"javascript:void(0);\" name=\"Uploaderdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>", c.ID);
            sb.Append("</div>");
            sb.Append("</li>");
            return sb.ToString();
        }

        /// <summary>
        /// 文本图片编辑器_转换成html
        /// </summary>
        private static string Get_TextImageEditorList_ToHtml(UIContextBase.TextImageEditorList c)
        {
            if (c != null)
            {
                // If GetListValue returns null, no items are rendered, but the script is still
                // produced.
                var list = UIContextBase.TextImageEditorList.GetListValue((c.Value ?? "").Trim());
                StringBuilder html = new StringBuilder();
                if (list != null)
                {
                    foreach (var item in list)
                    {
                        // Encoding here is what lets the item builder insert values unescaped.
                        html.Append(Get_TextImageEditorList_ItemHtml(c, item.Type, HttpUtility.HtmlEncode(item.Value ?? ""), false) + Environment.NewLine);
                    }
                }
                // The random suffix keeps function names distinct when the same control ID is
                // rendered more than once on a page.
                string rnd = NumberHelper.RndDateTimeNum();
                string getFun = "TextImageEditorList_" + c.ID + "_get_" + rnd;
                string addFun = "TextImageEditorList_" + c.ID + "_add_" + rnd;

                //上传图片成功后添加图片项
                StringBuilder success = new StringBuilder();
                // The value "'+data.filename+'" closes the JavaScript string, inserts the uploaded
                // file name from the response, and reopens the string, so the new image item
                // points at that file.
                success.AppendFormat("{0}('{1}');" + Environment.NewLine, addFun, Get_TextImageEditorList_ItemHtml(c, TextImageEditorMode.Image, "'+data.filename+'", true));

                StringBuilder script = new StringBuilder();
                //添加项
                script.Append("function " + addFun + "(li){" + Environment.NewLine);
                // The clear div is removed and appended again so it always sits after the last
                // item.
                script.AppendFormat("     $(\"#Uploadershowbox{0}\").append($(li));" + Environment.NewLine, c.ID);
                script.AppendFormat("     $(\"#Uploadershowbox{0}\").find(\"#Uploaderdivclear{0}\").remove();" + Environment.NewLine, c.ID);
                script.AppendFormat("     $(\"#Uploadershowbox{0}\").append('<div id=\"Uploaderdivclear{0}\" style=\"clear:both;\"></div>');" + Environment.NewLine, c.ID);
                // Every add ends by rewriting the JSON value.
                script.Append("     " + getFun + "();" + Environment.NewLine);
                script.Append("}" + Environment.NewLine);
                //数据转移 [{"Type":0,"Value":"..."}]
                script.Append("function " + getFun + "(){" + Environment.NewLine);
                // Walks the li elements in their current order, so the drag order becomes the
                // array order; each li becomes one {Type, Value} entry.
                script.Append("     var data=[];" + Environment.NewLine);
                script.Append("     $(\"#Uploadershowbox" + c.ID + "\").find(\"li\").each(function(index, element) {" + Environment.NewLine);
                script.AppendFormat("             var type=parseInt($(element).find(\"input[name='UploaderType_{0}']\").val());" + Environment.NewLine, c.ID);
                script.Append("             data.push({" + Environment.NewLine);
                script.Append("                 \"Type\":type" + Environment.NewLine);
                // Image items take the img src; title and text items take the value of their input
                // or textarea.
                script.AppendFormat("                ,\"Value\":type=={1}?$(element).find(\"img[name='UploaderImage{0}']\").attr(\"src\"):$(element).find(\"[name='UploaderValue_{0}']\").val()" + Environment.NewLine, c.ID, (int)TextImageEditorMode.Image);
                script.Append("             });" + Environment.NewLine);
                script.Append("     });" + Environment.NewLine);
                // The JSON text is written into the control's own element, and the box is hidden
                // when the list is empty.
                script.Append("     " + c.GetJqueryElement() + ".val(JSON.stringify(data));" + Environment.NewLine);
                script.Append("     if(data.length>0){$(\"#Uploadershowbox" + c.ID + "\").show(100);}else{$(\"#Uploadershowbox" + c.ID + "\").hide();}" + Environment.NewLine);
                script.Append("}" + Environment.NewLine);
                //拖动
                script.AppendFormat("var sortable = Sortable.create($('#Uploadershowbox{0}')[0],", c.ID)
                    .AppendLine("{draggable:'li',animation:150,handle:'.img_move',onEnd:function(){")
                    .AppendLine("   " + getFun + "();")
                    .AppendLine("}")
                    .AppendLine("});");
                //删除
                script.AppendFormat("$(\"#Uploadershowbox{0}\").on(\"click\",\"a[name='Uploaderdel{0}']\",function(){{" + Environment.NewLine, c.ID);
                // Deleting does nothing while the element whose id is the control ID is disabled.
                // The Sortable created just above also rewrites the JSON after each drag, through
                // onEnd.
                script.AppendFormat("     if(!$(\"#{0}\").prop(\"disabled\")){{" + Environment.NewLine, c.ID);
                script.Append("         $(this).parents(\"li\").eq(0).remove();" + Environment.NewLine);
                script.Append("         " + getFun + "();" + Environment.NewLine);
                script.Append("     }" + Environment.NewLine);
                script.Append("});" + Environment.NewLine);
                //修改
                script.AppendFormat("$(\"#Uploadershowbox{0}\").on(\"keyup input change\",\"li input,li textarea\",function(){{" + Environment.NewLine, c.ID);
                // Typing in or changing any item field rewrites the JSON at once.
                script.Append("     " + getFun + "();" + Environment.NewLine);
                script.Append("});" + Environment.NewLine);
                //添加文本、标题
                if (!c.Readonly && !c.Disable)
                {
                    // The add-text and add-title buttons are inserted after the uploader button
                    // only when the control is editable. Each passes an empty item, built for a
                    // JavaScript string, to the add function.
                    script.AppendFormat("$(\"#Uploader_{0}_btn\").after('<button type=\"button\" class=\"layui-btn\" id=\"Uploader_{0}_addtext\">{1}添加文本</button><button type=\"button\" class=\"layui-btn\" id=\"Uploader_{0}_addtitle\">{1}添加标题</button>');" + Environment.NewLine, c.ID, IconHelper.add_circle.ToString());
                    script.AppendFormat("$(\"#Uploader_{0}_addtext\").on(\"click\",function(){{{1}('{2}');}});" + Environment.NewLine, c.ID, addFun, Get_TextImageEditorList_ItemHtml(c, TextImageEditorMode.Text, "", true));
                    script.AppendFormat("$(\"#Uploader_{0}_addtitle\").on(\"click\",function(){{{1}('{2}');}});" + Environment.NewLine, c.ID, addFun, Get_TextImageEditorList_ItemHtml(c, TextImageEditorMode.Title, "", true));
                }
                // The first call fills the value from the server-rendered items and shows or hides
                // the box.
                script.Append(getFun + "();" + Environment.NewLine);

                // Passes the rendered items, the upload success script and the script above into
                // the shared uploader markup.
                return Get_Uploader_UploadHtml(c.ID, c.Name, c.Title, c.Value, false, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, false, html.ToString(), true, c.UploadType, success.ToString(), script.ToString(), false, null, null);
            }
            return "";
        }

        /// <summary>
        /// 文本图片编辑器_样式和脚本
        /// </summary>
        private static MyDictionary<string, ScriptType> Get_TextImageEditorList_RequiredScriptList()
        {
            // Reuses the uploader's scripts and styles, since this editor is built on the uploader
            // markup.
            return Get_Uploader_RequiredScriptList();
        }
        #endregion

        #region 标题+多行文本列表 TextTextAreaList
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.TextTextAreaList c)
        {
            // Extension form that returns the same result as ToHtml.
            return ToHtml(c);
        }

        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.TextTextAreaList c)
        {
            // Pairs the double text list's script list with the markup; a null control gives empty
            // markup.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_DoubleTextList_RequiredScriptList(), Get_TextTextAreaList_ToHtml(c));
        }

        /// <summary>
        /// 标题+多行文本列表_转换成html(值为 [{"Title":"","Content":""}])
        /// </summary>
        private static string Get_TextTextAreaList_ToHtml(UIContextBase.TextTextAreaList c)
        {
            if (c != null)
            {
                string layuiID = c.ID;
                StringBuilder HtmlStringBuilder = new StringBuilder();
                // Renders one li per list entry. v-model binds Title and Content straight to the
                // entry, and the key joins the control ID with the index.
                HtmlStringBuilder.AppendLine(@"
<li v-if=""!isForceUpdate"" v-for=""(item, index) in list"" :item=""item"" :index=""index"" :key=""'" + c.ID + @"__'+index"" class=""layui-addlist-item layui-col-xs12 layui-col-sm12 layui-col-md12"">
     <div style=""position: relative;margin:0px;padding: 30px 10px 5px 10px;border:1px dashed #c1c1c1;"">
            <div>
                <input type=""text"" v-model=""item.Title"" name=""AddListValue_Title_" + layuiID + @"""  placeholder=""标题""
" + (c.Readonly ? " readonly=\"readonly\"" : "") + @" " + (c.Disable ? " disabled=\"disabled\"" : "") + @" class=""layui-input"" autocomplete=""off""></input>
            </div>
            <div style=""margin-top:5px;"">
                <textarea v-model=""item.Content"" style=""width:100%; height:auto; min-height:24px;"" name=""AddListValue_Content_" + layuiID + @"""  placeholder=""内容""
" + (c.Readonly ? " readonly=\"readonly\"" : "") + @" " + (c.Disable ? " disabled=\"disabled\"" : "") + @" class=""layui-textarea"" autocomplete=""off"" autoHeight=""true""></textarea>
            </div>
            <div class=""layui-upload-linkbox"">
                <a href=""javascript:void(0);"" @click=""removeItem(item)"" name=""AddListdel_" + layuiID + @""" class=""layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn"">删除</a>
            </div>
            <div class=""img_move layui-icon"" style=""position: absolute;top: 5px;line-height: 24px;width:20px;height:24px;left: 5px;right:auto;cursor: pointer;"">" + IconHelper.snowflake + @"</div>
    </div>
</li>");
                // Each method text starts with a comma, so it can only follow an existing member
                // of the object it joins. removeItem asks for confirmation, sets isForceUpdate so
                // the v-if drops the rendered items, replaces the list without that entry, and
                // calls updateData.
                StringBuilder HtmlStringMethodBuilder = new StringBuilder();
                HtmlStringMethodBuilder.AppendLine(@",removeItem(item){")
                        .AppendLine("let that = this;")
                        .AppendLine("TipsConfirm('确定进行该操作吗?', function(){")
                        .AppendLine("   that.isForceUpdate = true;")
                        .AppendLine("   let newList = that.list.filter(m => m != item);")
                        .AppendLine("   that.list = newList;")
                        .AppendLine("   that.updateData();")
                        .AppendLine("},null);")
                        .AppendLine(@" return false;")
                        .AppendLine(@"}");
                // Creates the list if it is missing and appends an empty Title/Content entry.
                HtmlStringMethodBuilder.AppendLine(@",addTrueOrFalse(){")
                        .AppendLine("let that = this;")
                        .AppendLine("if(!that.list){ that.list = []; }")
                        .AppendLine(@"that.list.push({'Title':'','Content':''});")
                        .AppendLine(@"}");

                // A blank value starts an empty list. Otherwise the value goes through
                // JsSetDefaultValue and is parsed in the browser by JSON.parse, so it must hold
                // JSON shaped like [{"Title":"","Content":""}].
                string strJsSetDefaultValue = "[]";
                if (!string.IsNullOrWhiteSpace(c.Value))
                {
                    strJsSetDefaultValue = "JSON.parse(" + c.JsSetDefaultValue((c.Value)) + ")";
                }
                // Passes the template and methods, with the control's settings, to the shared Vue
                // list builder.
                return Get_AddVueList_Html("增加", c.ID, c.Name, c.Title, strJsSetDefaultValue, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, HtmlStringBuilder.ToString(), HtmlStringMethodBuilder.ToString());
            }
            return "";
        }
        #endregion

        #region 标题+富文本列表 TitleKindEditorList
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.TitleKindEditorList c)
        {
            return ToHtml(c);
        }

        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.TitleKindEditorList c)
        {
            var list = Get_KindEditorList_RequiredScriptList();
            // Adds the Vue global build to the KindEditor script list, because the list markup is
            // a Vue template.
            list.Lanravia_AddOrCover(Common.GetRootDirectory() + Common.ScriptPath + "js/vue/vue.global.prod.js", ScriptType.javascript);
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(list, Get_TitleKindEditorList_ToHtml(c));
        }

        /// <summary>
        /// 标题+富文本列表_转换成html(值为 [{"Title":"","Content":""}],内容用KindEditor编辑)
        /// </summary>
        private static string Get_TitleKindEditorList_ToHtml(UIContextBase.TitleKindEditorList c)
        {
            if (c != null)
            {
                string layuiID = c.ID;
                StringBuilder HtmlStringBuilder = new StringBuilder();
                // Same template as the plain title list, except for a taller textarea that
                // KindEditor takes over.
                HtmlStringBuilder.AppendLine(@"
<li v-if=""!isForceUpdate"" v-for=""(item, index) in list"" :item=""item"" :index=""index"" :key=""'" + c.ID + @"__'+index"" class=""layui-addlist-item layui-col-xs12 layui-col-sm12 layui-col-md12"">
     <div style=""position: relative;margin:0px;padding: 30px 10px 5px 10px;border:1px dashed #c1c1c1;"">
            <div>
                <input type=""text"" v-model=""item.Title"" name=""AddListValue_Title_" + layuiID + @"""  placeholder=""标题""
" + (c.Readonly ? " readonly=\"readonly\"" : "") + @" " + (c.Disable ? " disabled=\"disabled\"" : "") + @" class=""layui-input"" autocomplete=""off""></input>
            </div>
            <div style=""margin-top:5px;"">
                <textarea v-model=""item.Content"" style=""width:100%; height:auto; min-height:220px;"" name=""AddListValue_Content_" + layuiID + @"""  placeholder=""富文本框""
" + (c.Readonly ? " readonly=\"readonly\"" : "") + @" " + (c.Disable ? " disabled=\"disabled\"" : "") + @" class=""layui-textarea"" autocomplete=""off""></textarea>
            </div>
            <div class=""layui-upload-linkbox"">
                <a href=""javascript:void(0);"" @click=""removeItem(item)"" name=""AddListdel_" + layuiID + @""" class=""layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn"">删除</a>
            </div>
            <div class=""img_move layui-icon"" style=""position: absolute;top: 5px;line-height: 24px;width:20px;height:24px;left: 5px;right:auto;cursor: pointer;"">" + IconHelper.snowflake + @"</div>
    </div>
</li>");
                List<string> cssPath = new List<string>();
                cssPath.Add(Common.GetRootDirectory() + Common.ScriptPath + "js/kindeditor/plugins/code/prettify.css");
                // The template stylesheet depends on the site ID in HttpContext.Current.Items, so
                // this needs an active request. The random query string makes the browser fetch
                // the stylesheet again.
                cssPath.Add(Common.GetRootDirectory() + Common.ScriptPath + "js/kindeditor/template/template_" + System.Web.HttpContext.Current.Items["WebInfoId"] + ".css?t=" + NumberHelper.RndDateTimeNum());
                // Base folder that KindEditor receives as jsPath.
                var fConfig = Common.GetRootDirectory() + Common.ScriptPath + "js/";

                StringBuilder HtmlStringMethodBuilder = new StringBuilder();
                HtmlStringMethodBuilder.AppendLine(@",removeItem(item){")
                        .AppendLine("let that = this;")
                        .AppendLine("TipsConfirm('确定进行该操作吗?', function(){")
                        .AppendLine("   that.isForceUpdate = true;")
                        .AppendLine("   let newList = that.list.filter(m => m != item);")
                        .AppendLine("   that.list = newList;")
                        .AppendLine("   that.updateData();")
                        .AppendLine("},null);")
                        .AppendLine(@" return false;")
                        .AppendLine(@"}");
                // This addTrueOrFalse also calls updateData. afterRender waits for Vue's next DOM
                // update, then creates KindEditor only on textareas with no .ke-container in their
                // parent, so a re-render never adds a second editor. afterChange syncs the editor
                // into its textarea and fires an input event so v-model takes the new content.
                // tokenJson is set only when server upload is off.
                HtmlStringMethodBuilder.AppendLine(@",addTrueOrFalse(){")
                        .AppendLine("let that = this;")
                        .AppendLine("if(!that.list){ that.list = []; }")
                        .AppendLine(@"that.list.push({'Title':'','Content':''});")
                        .AppendLine("that.updateData();")
                        .AppendLine(@"}");
                //每次渲染后给新的文本框创建KindEditor,内容改变时回写到v-model
                HtmlStringMethodBuilder.AppendLine(@",afterRender(){")
                        .AppendLine("let that = this;")
                        .AppendLine("that.$nextTick(()=>{")
                        .AppendFormat("$(\"#showListId_{0}\").find(\"textarea[name='AddListValue_Content_{0}']\").each(function(index, element){{", c.ID).AppendLine()
                        .AppendLine("if($(element).parent().find('.ke-container').length==0){")
                        .AppendLine("KindEditor.create(element,{")
                            .AppendFormat("cssPath:{0},", cssPath.Lanravia_ToJsonString())
                            .Append("jsPath:\"" + fConfig + "\",")
                            .Append("uploadJson:\"" + CommonMvc.GetItemSysApiUrl("ApiManager", "kindeditor_uploadjson") + "\",")
                            .Append(UploadConfigManager.GetConfigByCache().IsUseServerUpload ? "" : "tokenJson:\"" + CommonMvc.GetItemSysApiUrl("ApiManager", "GetUploadToken") + "\",")
                            .Append("fileManagerJson:\"" + CommonMvc.GetItemSysApiUrl("ApiManager", "kindeditor_filemanager") + "\",")
                            .Append("templateManagerJson:\"" + CommonMvc.GetItemSysApiUrl("ApiManager", "kindtemplate") + "\",")
                            .Append("allowFileManager:true,")
                            .Append("urlType:\"\",")
                            .Append("afterChange:function(){")
                            .Append("this.sync();element.dispatchEvent(new Event('input'));")
                            .Append("},")
                            .Append("filterMode:false,")
                            .Append("allowImageUpload:true,")
                            .Append("allowImageRemote:true,")
                            .Append("width:\"100%\"")
                        .AppendLine("});")
                        .AppendLine("}")
                        .AppendLine("});")
                        .AppendLine("});")
                        .AppendLine(@"}");

                // Same default handling as the plain title list.
                string strJsSetDefaultValue = "[]";
                if (!string.IsNullOrWhiteSpace(c.Value))
                {
                    strJsSetDefaultValue = "JSON.parse(" + c.JsSetDefaultValue((c.Value)) + ")";
                }
                return Get_AddVueList_Html("增加", c.ID, c.Name, c.Title, strJsSetDefaultValue, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, HtmlStringBuilder.ToString(), HtmlStringMethodBuilder.ToString());
            }
            return "";
        }
        #endregion
    }
}
