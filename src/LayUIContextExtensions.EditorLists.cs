/*
 * Renders four form controls as HTML strings with embedded client script: a two-field text list, a
 * hex input with a checksum button, a rich-text editor list and a true/false question list. The
 * public ToLayHtml extensions forward to ToHtml, which pairs a dictionary of required script paths
 * with the markup. The text and question lists build a Vue item template and a methods fragment
 * and hand both, with a JSON default value, to Get_AddVueList_Html. The rich-text list renders its
 * items on the server and wires jQuery functions around a hidden textarea that holds the list as a
 * JSON array. Every generated element id, name and function name is derived from the control's ID.
 */
using Lanravia;
using Lanravia.Enum;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;

namespace Lanravia
{
    /// <summary>
    /// lay_ui组件扩展转换类
    /// </summary>
    public static partial class LayUIContextExtensions
    {

        #region 自定义双文本列表
        /// <summary>
        /// 自定义双文本列表_转换成html
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private static string Get_DoubleTextList_ToHtml(UIContextBase.DoubleTextList c)
        {
            // A null control yields an empty string (see the final return), so the caller still
            // gets a valid, empty fragment.
            if (c != null)
            {
                // A null Value is treated as empty and surrounding whitespace is trimmed before
                // the stored text is parsed into DoubleTextListModel items.
                var list = Lanravia.UIContextBase.DoubleTextList.GetListValue((c.Value ?? "").Trim());
                StringBuilder HtmlStringBuilder = new StringBuilder();
                if (list == null || list.Count == 0)
                {
                    list = new List<DoubleTextListModel>();
                }
                string layuiID = c.ID;
                // This is a Vue v-for template, not per-item server markup: one li is repeated for
                // each entry of the client-side list. v-model binds Title and Value straight into
                // the list objects, so edits change the array in place. The key joins the control
                // ID and the position, e.g. ID "faq" at index 2 gives "faq__2". Readonly and
                // Disable are fixed into the attributes at render time, and the delete link calls
                // removeItem with its own item.
                HtmlStringBuilder.AppendLine(@"
<li v-if=""!isForceUpdate"" v-for=""(item, index) in list"" :item=""item"" :index=""index"" :key=""'" + c.ID + @"__'+index"" class=""layui-addlist-item layui-col-xs12 layui-col-sm12 layui-col-md12"">
     <div style=""position: relative;margin:0px;padding: 30px 10px 5px 10px;border:1px dashed #c1c1c1;"">
            <div>
                <input type=""text"" v-model=""item.Title"" name=""AddListValue_Title_" + layuiID + @"""  placeholder=""标题""
" + (c.Readonly ? " readonly=\"readonly\"" : "") + @" " + (c.Disable ? " disabled=\"disabled\"" : "") + @" class=""layui-input"" autocomplete=""off""></input>
            </div>
            <div style=""margin-top:5px;"">
                <input type=""text"" v-model=""item.Value"" name=""AddListValue_Value_" + layuiID + @"""  placeholder=""描述""
" + (c.Readonly ? " readonly=\"readonly\"" : "") + @" " + (c.Disable ? " disabled=\"disabled\"" : "") + @" class=""layui-input"" autocomplete=""off""></input>
            </div>
            <div class=""layui-upload-linkbox"">
                <a href=""javascript:void(0);"" @click=""removeItem(item)"" name=""AddListdel_" + layuiID + @""" class=""layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn"">删除</a>
            </div>
            <div class=""img_move layui-icon"" style=""position: absolute;top: 5px;line-height: 24px;width:20px;height:24px;left: 5px;right:auto;cursor: pointer;"">" + Lanravia.IconHelper.snowflake + @"</div>
    </div>                
</li>");


                // Each method fragment starts with a comma, so the text is meant to follow
                // existing members inside a methods object literal rather than stand alone.
                System.Text.StringBuilder HtmlStringMethodBuilder = new System.Text.StringBuilder();

                // setItemValue writes the given value into the item's Value, which v-model then
                // reflects in the bound input.
                HtmlStringMethodBuilder.AppendLine(@",setItemValue(item,val){")
                            .AppendLine(@"item.Value = val;")
                            .AppendLine(@"}");

                // removeItem asks for confirmation first; only the confirm callback changes data.
                // It sets isForceUpdate, which the template's v-if uses to hide every rendered
                // item while the flag is true. It then keeps every entry that is not the same
                // object as the clicked one, assigns the new array and calls updateData. The
                // trailing return false is for the click handler.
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

                // addTrueOrFalse creates the list if it is missing, then pushes one entry with an
                // empty Title and an empty Value, which the template renders as a new pair of
                // inputs.
                HtmlStringMethodBuilder.AppendLine(@",addTrueOrFalse(){")
                                     .AppendLine("let that = this;")
                        .AppendLine(@"if(!that.list){
                   that.list = [];
                }")
                            .Append(@" that.list.push({")
                            .Append(@"'Title':'',")
                            .Append(@"'Value':''")
                            .AppendLine(@"});")
                            .AppendLine(@"}");


                StringBuilder sbContent = new StringBuilder();
                // A blank or whitespace-only Value starts the client list as an empty array.
                // Otherwise the generated script calls JSON.parse on whatever c.JsSetDefaultValue
                // returns for the stored text.
                string strJsSetDefaultValue = "[]";
                if (!string.IsNullOrWhiteSpace(c.Value))
                {
                    strJsSetDefaultValue = "JSON.parse(" + c.JsSetDefaultValue((c.Value)) + ")";
                }


                // The add-button caption, the field attributes, the default-value expression, the
                // item template and the methods fragment are all passed on to Get_AddVueList_Html,
                // which produces the final markup.
                sbContent.Append(Get_AddVueList_Html("增加", c.ID, c.Name, c.Title, strJsSetDefaultValue, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, HtmlStringBuilder.ToString(), HtmlStringMethodBuilder.ToString()));
                return sbContent.ToString();
            }
            return "";
        }
        /// <summary>
        /// 自定义双文本列表_样式和脚本
        /// </summary>
        /// <returns></returns>
        private static MyDictionary<string, Lanravia.Enum.ScriptType> Get_DoubleTextList_RequiredScriptList()
        {
            // Both script paths are built from the site root plus Common.ScriptPath: the Vue
            // global build and Sortable.
            MyDictionary<string, Lanravia.Enum.ScriptType> ScriptTypeList = new MyDictionary<string, Lanravia.Enum.ScriptType>();
            ScriptTypeList.Lanravia_AddOrCover(Common.GetRootDirectory() + Common.ScriptPath + "js/vue/vue.global.prod.js", Lanravia.Enum.ScriptType.javascript);
            ScriptTypeList.Lanravia_AddOrCover(Common.GetRootDirectory() + Common.ScriptPath + "js/sortable/Sortable.min.js", Lanravia.Enum.ScriptType.javascript);

            return ScriptTypeList;
        }
        #endregion
        #region 十六进制签名
        /// <summary>
        /// 十六进制签名_转换
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToLayHtml(this Lanravia.UIContextBase.HexSignAppendText c)
        {
            // The extension form only forwards to ToHtml, so both entry points return the same
            // pair.
            return ToHtml(c);
        }
        /// <summary>
        /// 十六进制签名_转换
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.HexSignAppendText c)
        {
            // The script list is built whether or not c is null, so a null control still yields
            // the required scripts, paired with an empty HTML string.
            return new KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string>(Get_HexSignAppendText_RequiredScriptList(), Get_HexSignAppendText_ToHtml(c));
        }
        /// <summary>
        /// 十六进制签名_转换成html
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private static string Get_HexSignAppendText_ToHtml(UIContextBase.HexSignAppendText c)
        {
            if (c != null)
            {
                // The row splits into an input column and a button column: 8/4 of the grid on
                // extra-small screens and 10/2 on medium screens.
                System.Text.StringBuilder sbContent = new System.Text.StringBuilder();
                sbContent.Append("<div class=\"layui-row\">" + Environment.NewLine);
                sbContent.Append("<div class=\"layui-col-xs8 layui-col-md10\">" + Environment.NewLine);
                sbContent.Append("<input type=\"text\"");
                sbContent.AppendFormat(" name=\"{0}\" id=\"{1}\"", c.Name, c.ID);
                if (c.Readonly)
                {
                    sbContent.Append(" readonly=\"readonly\"");
                }
                if (c.Disable)
                {
                    sbContent.Append(" disabled=\"disabled\"");
                }
                // A custom Class is added after layui-input, so the base styling is always kept
                // and extra classes are layered on top.
                if (!string.IsNullOrEmpty(c.Class))
                {
                    sbContent.AppendFormat(" class=\"layui-input {0}\"", c.Class);
                }
                else
                {
                    sbContent.Append(" class=\"layui-input\"");
                }
                // maxlength is written only for positive values; zero or a negative MaxLength
                // leaves the input unbounded.
                if (c.MaxLength > 0)
                {
                    sbContent.AppendFormat(" maxlength=\"{0}\"", c.MaxLength);
                }
                // Param is appended as-is with no separator, so it must start with its own leading
                // space, e.g. " data-x=\"1\"", or it runs into the previous attribute.
                if (!string.IsNullOrEmpty(c.Param))
                {
                    sbContent.Append(c.Param);
                }
                sbContent.Append(" autocomplete=\"off\"");
                // Title fills both the tooltip and the placeholder. Only Value goes through
                // HtmlEncode, which turns a double quote in it into &quot; so it stays inside the
                // value attribute.
                sbContent.AppendFormat(" title=\"{0}\"", c.Title);
                sbContent.AppendFormat(" placeholder=\"{0}\"", c.Title);
                sbContent.AppendFormat(" value=\"{0}\"", System.Web.HttpUtility.HtmlEncode(c.Value));
                sbContent.Append(" />" + Environment.NewLine);
                sbContent.Append("</div>" + Environment.NewLine);
                sbContent.Append("<div class=\"layui-col-xs4 layui-col-md2\">" + Environment.NewLine);
                // The button id HexSign_{ID}_btn is the selector the click handler below binds to,
                // so the two must change together.
                sbContent.Append("<button type=\"button\" class=\"layui-btn\" style=\"width:100%\" id=\"HexSign_" + c.ID + "_btn\">点击补全</button>" + Environment.NewLine);
                sbContent.Append("</div>" + Environment.NewLine);
                sbContent.Append("</div>" + Environment.NewLine);
                // On click the script reads the input and stops if it is empty. It takes two
                // characters at a time as a hex byte, e.g. "ABC" gives 0xAB and 0x0C. Each byte is
                // XORed into the high half of a 16-bit register that starts at 0xFFFF, then
                // shifted eight times, XORing in 0x1021 whenever the top bit is set and masking to
                // 16 bits. The result is padded to four uppercase digits (0x3A becomes "003A") and
                // appended to the current text. A second click therefore appends four more digits
                // to the already-extended value.
                sbContent.Append(Lanravia.ScriptHelper.GetJqueryScript("$(\"#HexSign_" + c.ID + @"_btn"").on(""click"", function () {" + Environment.NewLine + @"var that = $(this);let hexStr = " + c.GetJqueryElement() + ".val();" + Environment.NewLine + @"if (!hexStr) {
                            return;
                        }
                        let crc = 0xFFFF;
                        const polynomial = 0x1021;
                        const bytes = [];
                        for (let i = 0; i < hexStr.length; i += 2) {
                            bytes.push(parseInt(hexStr.substr(i, 2), 16));
                        }
                        for (const byte of bytes) {
                            crc ^= byte << 8;
                            for (let i = 0; i < 8; i++) {
                                if (crc & 0x8000) {
                                    crc = (crc << 1) ^ polynomial;
                                } else {
                                    crc <<= 1;
                                }
                                crc &= 0xFFFF;
                            }
                        }
                        " + c.GetJqueryElement() + ".val(hexStr+crc.toString(16).padStart(4, '0').toUpperCase());" + Environment.NewLine + "});" + Environment.NewLine, ""));
                return sbContent.ToString();
            }
            // A null control renders nothing.
            return "";
        }
        /// <summary>
        /// 十六进制签名_样式和脚本
        /// </summary>
        /// <returns></returns>
        private static MyDictionary<string, Lanravia.Enum.ScriptType> Get_HexSignAppendText_RequiredScriptList()
        {
            MyDictionary<string, Lanravia.Enum.ScriptType> ScriptTypeList = new MyDictionary<string, Lanravia.Enum.ScriptType>();
            // This control's script list contains only the Vue global build.
            ScriptTypeList.Lanravia_AddOrCover(Common.GetRootDirectory() + Common.ScriptPath + "js/vue/vue.global.prod.js", Lanravia.Enum.ScriptType.javascript);
            return ScriptTypeList;
        }
        #endregion



        #region 富文本编辑器列表
        /// <summary>
        /// 富文本编辑器列表_转换
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToLayHtml(this Lanravia.UIContextBase.KindEditorList c)
        {
            // Extension entry point; forwards to ToHtml.
            return ToHtml(c);
        }
        /// <summary>
        /// 富文本编辑器列表_转换
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.KindEditorList c)
        {
            // The pair is made of the uploader-based script list, extended with KindEditor and
            // Sortable, and the rendered list markup.
            return new KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string>(Get_KindEditorList_RequiredScriptList(), Get_KindEditorList_ToHtml(c));
        }
        /// <summary>
        /// 富文本编辑器列表_转换成html
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private static string Get_KindEditorList_ToHtml(UIContextBase.KindEditorList c)
        {
            if (c != null)
            {
                // A null Value is treated as empty and trimmed before being parsed into one string
                // per editor.
                var list = Lanravia.UIContextBase.KindEditorList.GetListValue((c.Value ?? "").Trim());
                StringBuilder HtmlStringBuilder = new StringBuilder();
                // A missing or empty list is replaced by a single empty string, so the control
                // always starts with one blank editor the user can type into.
                if (list == null || list.Count == 0)
                {
                    list = new List<string>();
                    list.Add("");
                }
                // These stylesheets go to every KindEditor instance as a JSON array through the
                // cssPath option.
                List<string> cssPath = new List<string>();
                cssPath.Add(Common.GetRootDirectory() + Common.ScriptPath + "js/kindeditor/plugins/code/prettify.css");
                // This reads HttpContext.Current.Items, so it needs a live HTTP request; without
                // one HttpContext.Current is null and this line throws. The per-site template
                // stylesheet is chosen by WebInfoId, and the t query takes a value from
                // NumberHelper.RndDateTimeNum.
                cssPath.Add(Common.GetRootDirectory() + Common.ScriptPath + "js/kindeditor/template/template_" + System.Web.HttpContext.Current.Items["WebInfoId"] + ".css?t=" + NumberHelper.RndDateTimeNum());
                foreach (string ss in list)
                {
                    // Each item gets its own element id from the control ID plus a RndDateTimeNum
                    // value. The name stays the same for every item so client scripts can find all
                    // item textareas by name.
                    string currentID = "AddKindEditorListValue" + c.ID + "_" + NumberHelper.RndDateTimeNum();
                    HtmlStringBuilder.Append("    <li class=\"layui-addlist-item layui-col-xs12 layui-col-sm12 layui-col-md12\">");
                    HtmlStringBuilder.Append("        <div style=\"position: relative;margin:0px;padding: 30px 10px 5px 10px;border:1px dashed #c1c1c1;\">");
                    HtmlStringBuilder.AppendFormat("        <div class=\"layui-upload-textbox\">");
                    // The textarea is written empty on purpose; the inline ready script below
                    // fills in its content.
                    HtmlStringBuilder.Append("<textarea style=\"width:100%; height:auto; min-height:220px;\" ");
                    HtmlStringBuilder.AppendFormat(" name=\"AddKindEditorListValue{0}\" id=\"{1}\"", c.ID, currentID);
                    if (c.Readonly)
                    {
                        HtmlStringBuilder.Append(" readonly=\"readonly\"");
                    }
                    if (c.Disable)
                    {
                        HtmlStringBuilder.Append(" disabled=\"disabled\"");
                    }
                    HtmlStringBuilder.Append(" class=\"layui-textarea\"");
                    HtmlStringBuilder.Append(" autocomplete=\"off\"");
                    HtmlStringBuilder.Append(" placeholder=\"富文本框\"");
                    HtmlStringBuilder.Append(">");
                    HtmlStringBuilder.Append("</textarea>");
                    HtmlStringBuilder.Append("            </div>" + Environment.NewLine);
                    HtmlStringBuilder.Append("            <div class=\"layui-upload-linkbox\">" + Environment.NewLine);
                    // The delete link's name is the selector the delegated delete handler in
                    // onLoadHtml listens on.
                    HtmlStringBuilder.AppendFormat("                <a href=\"javascript:void(0);\" name=\"AddKindEditorListdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>" + Environment.NewLine, c.ID);
                    HtmlStringBuilder.Append("            </div>" + Environment.NewLine);
                    HtmlStringBuilder.Append("            <div class=\"img_move layui-icon\" style=\"position: absolute;top: 5px;line-height: 20px;width:20px;height:20px;left: 5px;right:auto;\">" + Lanravia.IconHelper.snowflake + "</div>");
                    HtmlStringBuilder.Append("        </div>" + Environment.NewLine);
                    HtmlStringBuilder.Append("   </li>" + Environment.NewLine);

                    // The item's content is not placed in the markup. The server Base64-encodes it
                    // and a ready handler decodes it into the textarea, so quotes and tags in the
                    // content never appear literally in HTML or in a JavaScript string.
                    HtmlStringBuilder.Append("<script language=\"javascript\" type=\"text/javascript\">" + Environment.NewLine);
                    HtmlStringBuilder.Append("$(document).ready(function(){" + Environment.NewLine);
                    HtmlStringBuilder.AppendFormat("$(\"#{0}\").val(Base64.decode(\"{1}\"));", currentID, (ss ?? "").EncodeBase64()).AppendLine();//Base64编码
                    HtmlStringBuilder.Append("\t});" + Environment.NewLine);
                    HtmlStringBuilder.Append("\t</script>" + Environment.NewLine);
                }
                // This one suffix is appended to every generated function name. The same value is
                // used in successMethodHtml and onLoadHtml, so the add handler, delete handler and
                // binders all call the same get function.
                string strgetenum = Lanravia.NumberHelper.RndDateTimeNum();
                #region successMethodHtml  
                // successMethodHtml becomes the body of the add button's click handler in
                // Get_AddKindEditorList_Html.
                System.Text.StringBuilder successMethodHtml = new System.Text.StringBuilder();

                // A new client-side item id is made from Date.now() plus a random integer below
                // 100000, since no server value exists for items added in the browser.
                successMethodHtml.AppendFormat(@"var currentID=""AddKindEditorListValue{0}_""+Date.now()+""""+parseInt(Math.random()*100000);", c.ID).AppendLine();
                // The new li is written as one single-quoted JavaScript string, which is why this
                // fragment uses Append without newlines. A newline or a single quote in any piece,
                // including the icon markup, would end the literal early.
                successMethodHtml.AppendFormat("$(\"#AddKindEditorListshowbox{0}\").append('", c.ID);
                successMethodHtml.Append("<li class=\"layui-addlist-item layui-col-xs12 layui-col-sm12 layui-col-md12\">");
                successMethodHtml.Append("        <div style=\"position: relative;margin:0px;padding: 30px 10px 5px 10px;border:1px dashed #c1c1c1;\">");
                successMethodHtml.Append("            <div class=\"layui-upload-textbox\">");
                successMethodHtml.Append("<textarea style=\"width:100%; height:auto; min-height:220px;\" ");
                // The id is spliced in by closing and reopening the JavaScript string around
                // currentID.
                successMethodHtml.AppendFormat(" name=\"AddKindEditorListValue{0}\" id=\"'+currentID+'\"", c.ID);
                if (c.Readonly)
                {
                    successMethodHtml.Append(" readonly=\"readonly\"");
                }
                if (c.Disable)
                {
                    successMethodHtml.Append(" disabled=\"disabled\"");
                }
                successMethodHtml.Append(" class=\"layui-textarea\"");
                successMethodHtml.Append(" autocomplete=\"off\"");
                successMethodHtml.Append(" placeholder=\"富文本框\"");
                successMethodHtml.Append(">");
                successMethodHtml.Append("</textarea>");
                successMethodHtml.Append("            </div>");
                successMethodHtml.Append("            <div class=\"layui-upload-linkbox\">");
                successMethodHtml.AppendFormat("                <a href=\"javascript:void(0);\" name=\"AddKindEditorListdel{0}\" class=\"layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn\">删除</a>", c.ID);
                successMethodHtml.Append("            </div>");
                successMethodHtml.Append(@"<div class=""img_move layui-icon"" style=""position: absolute;top: 5px;line-height: 20px;width:20px;height:20px;left: 5px;right:auto;"">" + Lanravia.IconHelper.snowflake + "</div>");
                successMethodHtml.Append("            </div>");
                successMethodHtml.Append("         </li>");
                successMethodHtml.AppendFormat("');" + Environment.NewLine);
                // After appending, the box is shown and the get function runs. Because the new li
                // has no .ke-container, get creates its editor. The layui form is then rendered
                // again to pick up the new elements.
                successMethodHtml.Append("  $(\"#AddKindEditorListshowbox" + c.ID + "\").show();" + Environment.NewLine);
                //数据转移HTML
                successMethodHtml.Append("  KindEditorList_" + c.ID + "_get_" + strgetenum + "();" + Environment.NewLine);

                successMethodHtml.Append("layui.use('form', function(){layui.form.render();});").AppendLine();
                #endregion
                #region onLoadHtml
                // Sortable makes the li elements draggable by their .img_move handle. KindEditor
                // does not follow a moved DOM node, so onEnd destroys every editor, removes its
                // .ke-container and shows the bare textarea again. 100 ms later get runs; it
                // recreates editors only where no .ke-container exists, which is now every li, and
                // rebuilds the JSON in the new order.
                System.Text.StringBuilder onLoadHtml = new System.Text.StringBuilder();
                //拖动
                onLoadHtml.AppendFormat("var sortable = Sortable.create($('#AddKindEditorListshowbox{0}')[0],", c.ID)
                    .AppendLine("{draggable:'li',animation:150,handle:'.img_move',onEnd:function(){")
                            .Append("     $(\"#AddKindEditorListshowbox" + c.ID + "\").find(\"li\").each(function(index, element) {").AppendLine()
                            .AppendFormat("var txtCurrent=$(element).find(\"textarea[name='AddKindEditorListValue{0}']\");", c.ID).AppendLine()
                            .AppendLine("KindEditor.remove(txtCurrent);")
                            .AppendLine("$(element).find('.ke-container').remove();")
                            .AppendLine("txtCurrent.show();")
                        .AppendLine("});")
                        .AppendLine("   setTimeout(function(){KindEditorList_" + c.ID + "_get_" + strgetenum + "();},100);")
                        .AppendLine("}")
                    .Append("}")
                    .AppendLine(");");
                //删除事件
                onLoadHtml.Append("function AddKindEditorListdelItem_" + c.ID + "_list_" + strgetenum + "(that,text,box){" + Environment.NewLine)
                .Append("     $(box).on(\"click\",that,function(){" + Environment.NewLine)
                .Append("         if(!$(text).prop(\"disabled\")){" + Environment.NewLine)
                .AppendLine(@"var thisLi=$(this).parents(""li"").eq(0);")
                .AppendLine("TipsConfirm('确定进行该操作吗?', function(){")
                        .Append("             thisLi.remove();" + Environment.NewLine)
                        .Append("             KindEditorList_" + c.ID + "_get_" + strgetenum + "();" + Environment.NewLine)
                        .AppendLine("},null);")
                        .Append("         }" + Environment.NewLine)
                        .Append("     });" + Environment.NewLine)
                    .Append("}" + Environment.NewLine);

                //数据转移
                onLoadHtml.Append("function KindEditorList_" + c.ID + "_get_" + strgetenum + "(){" + Environment.NewLine)
                        .Append("     var data=[];" + Environment.NewLine)
                        .Append("     $(\"#AddKindEditorListshowbox" + c.ID + "\").find(\"li\").each(function(index, element) {" + Environment.NewLine);
                // The get function walks the li elements in DOM order, so the saved array always
                // follows the on-screen order after drags, adds and deletes.
                onLoadHtml.AppendFormat("var txtCurrent=$(element).find(\"textarea[name='AddKindEditorListValue{0}']\");", c.ID).AppendLine();
                // The textarea value is kept current by the editor's afterChange callback below,
                // so this read returns the editor's HTML.
                onLoadHtml.AppendLine("             data.push(txtCurrent.val());");
                #region create KindEditorList
                // jsPath points KindEditor at the site's script root so it can load its own
                // plugins from there.
                var fConfig = Lanravia.Common.GetRootDirectory() + Lanravia.Common.ScriptPath + "js/";
                // Editors are created lazily here: only a li without a .ke-container gets one, so
                // calling get repeatedly never stacks editors. The upload and file-manager URLs
                // come from CommonMvc. tokenJson is added only when IsUseServerUpload is false.
                // afterChange copies the editor HTML into the textarea and fires change, and the
                // bind function turns that change into another get call.
                onLoadHtml.AppendLine("             if($(element).find('.ke-container').length==0){")
                        .AppendLine("var currentID=txtCurrent.attr(\"id\");")
                        .AppendLine("KindEditor.create(txtCurrent,{")
                            .AppendFormat("cssPath:{0},",
                            cssPath.Lanravia_ToJsonString()
                            )
                            .Append("jsPath:\"" + fConfig + "\",")
                            .Append("uploadJson:\"" + CommonMvc.GetItemSysApiUrl("ApiManager", "kindeditor_uploadjson") + "\",")
                            .Append(UploadConfigManager.GetConfigByCache().IsUseServerUpload ? "" : "tokenJson:\"" + CommonMvc.GetItemSysApiUrl("ApiManager", "GetUploadToken") + "\",")
                            .Append("fileManagerJson:\"" + CommonMvc.GetItemSysApiUrl("ApiManager", "kindeditor_filemanager") + "\",")
                            .AppendFormat("templateManagerJson:\"" + CommonMvc.GetItemSysApiUrl("ApiManager", "kindtemplate") + "\",")
                            .Append("allowFileManager:true,")
                            .Append("urlType:\"\",")
                            .Append("afterChange:function(){")
                            .Append("KindEditor(txtCurrent).val(this.html());txtCurrent.change();")
                            .Append("},")
                            .Append("filterMode:false,")
                            .Append("allowImageUpload:true,")
                            .Append("allowImageRemote:true,")
                            .Append("allowFileManager:true,")
                            .Append("width:\"100%\"")
                            .AppendLine("});")
                        .AppendLine("}");
                #endregion
                // After the loop the whole list is stored as JSON in the hidden field, e.g.
                // editors holding "<p>a</p>" and an empty one give ["<p>a</p>",""]. The item box
                // is shown when the array has entries and hidden when it is empty.
                onLoadHtml.Append("     });" + Environment.NewLine)
                        .Append("     " + c.GetJqueryElement() + ".val(JSON.stringify(data));" + Environment.NewLine)
                        .Append("     if(data.length>0){$(\"#AddKindEditorListshowbox" + c.ID + "\").show(100);}else{$(\"#AddKindEditorListshowbox" + c.ID + "\").hide();}" + Environment.NewLine)
                    .Append("}" + Environment.NewLine);
                //事件绑定
                onLoadHtml.Append("function KindEditorList_" + c.ID + "_bind_" + strgetenum + "(that,box){" + Environment.NewLine)
                    .Append("     $(box).on(\"keyup input change\",that,function(){" + Environment.NewLine)
                        .Append("        KindEditorList_" + c.ID + "_get_" + strgetenum + "();" + Environment.NewLine)
                        .Append("     });" + Environment.NewLine)
                        .Append("     setTimeout(function(){$(box).find(that).eq(0).change();},800);" + Environment.NewLine)
                    .Append("}" + Environment.NewLine);

                // The bind function delegates keyup, input and change from any li input or
                // textarea to get. 800 ms after load it fires change on the first match; that
                // first get call is what creates editors for the server-rendered items.
                onLoadHtml.AppendFormat("    KindEditorList_{0}_bind_" + strgetenum + "(\"li input,li textarea\",\"#AddKindEditorListshowbox{0}\");" + Environment.NewLine, c.ID);
                // The delete handler is delegated on the item box, so links added later by the add
                // button work too. It acts only while the hidden field #ID is not disabled, asks
                // for confirmation, removes the li and calls get so the JSON drops the entry.
                onLoadHtml.AppendFormat("    AddKindEditorListdelItem_{0}_list_" + strgetenum + "(\"a[name='AddKindEditorListdel{0}']\",\"#{0}\",\"#AddKindEditorListshowbox{0}\");" + Environment.NewLine, c.ID);


                if (list == null || list.Count == 0)
                {
                    onLoadHtml.AppendFormat("         $(\"#AddKindEditorListshowbox{0}\").hide();" + Environment.NewLine, c.ID);
                }
                #endregion
                System.Text.StringBuilder sbContent = new System.Text.StringBuilder();
                // The item markup, the add-button body and the load script are assembled around
                // the hidden JSON field by Get_AddKindEditorList_Html.
                sbContent.Append(Get_AddKindEditorList_Html(c.ID, c.Name, c.Title, c.Value, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, HtmlStringBuilder.ToString(), true, successMethodHtml.ToString(), onLoadHtml.ToString()));

                return sbContent.ToString();
            }
            return "";
        }
        #region uploader
        /// <summary>
        /// 富文本编辑器_转化成HTML
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="Name"></param>
        /// <param name="Title"></param>
        /// <param name="Value"></param>
        /// <param name="MaxLength"></param>
        /// <param name="Param"></param>
        /// <param name="Class"></param>
        /// <param name="Readonly"></param>
        /// <param name="Disable"></param>
        /// <param name="content"></param>
        /// <param name="isMuti"></param>
        /// <param name="addSuccess"></param>
        /// <param name="otherJs"></param>
        /// <returns></returns>
        private static string Get_AddKindEditorList_Html(string Id, string Name, string Title, string Value, long MaxLength, string Param, string Class, bool Readonly, bool Disable, string content, bool isMuti, string addSuccess, string otherJs)
        {
            // The output has three parts: a title bar with the add button and the hidden field, a
            // ul holding the items, and one ready script that wires them together.
            System.Text.StringBuilder sbContent = new System.Text.StringBuilder();
            sbContent.Append("<div class=\"layui-upload layui-upload-custom\">" + Environment.NewLine);
            sbContent.AppendFormat("<div class=\"layui-upload-title\" id=\"AddUploadCustomTitle_{0}\">" + Environment.NewLine, Id);
            // The button id AddKindEditorList_{Id}_btn matches the click binding further down.
            sbContent.Append("<button type=\"button\" class=\"layui-btn\" style=\"width:144px;\" id=\"AddKindEditorList_" + Id + "_btn\">" + Lanravia.IconHelper.add_circle + "增加富文本框</button>" + Environment.NewLine);
            // The hidden textarea carries the form Name and the control Id. It holds the JSON
            // array that the get function rewrites, so it is what gets posted.
            sbContent.Append("<textarea style=\"display:none;\"");
            sbContent.AppendFormat(" name=\"{0}\" id=\"{1}\"", Name, Id);
            if (Readonly)
            {
                sbContent.Append(" readonly=\"readonly\"");
            }
            if (Disable)
            {
                sbContent.Append(" disabled=\"disabled\"");
            }
            if (!string.IsNullOrEmpty(Class))
            {
                sbContent.AppendFormat(" class=\"layui-input {0}\"", Class);
            }
            else
            {
                sbContent.Append(" class=\"layui-input\"");
            }
            // maxlength appears only for positive MaxLength.
            if (MaxLength > 0)
            {
                sbContent.AppendFormat(" maxlength=\"{0}\"", MaxLength);
            }
            // Param is appended raw and must supply its own leading space.
            if (!string.IsNullOrEmpty(Param))
            {
                sbContent.Append(Param);
            }
            sbContent.Append(" autocomplete=\"off\"");
            sbContent.AppendFormat(" title=\"{0}\"", Title);
            sbContent.AppendFormat(" placeholder=\"{0}\"", Title);
            // Value is HtmlEncoded before being placed inside the textarea, so markup in the
            // stored JSON stays as text content.
            sbContent.AppendFormat(">{0}", System.Web.HttpUtility.HtmlEncode(Value));
            sbContent.Append("</textarea>" + Environment.NewLine);
            sbContent.Append("        <div style=\"clear:both;\"></div>" + Environment.NewLine);
            sbContent.Append("</div>" + Environment.NewLine);
            sbContent.Append("<blockquote class=\"layui-upload-content\" style=\"margin-top:10px;\">" + Environment.NewLine);
            // Client scripts target the ul by the id AddKindEditorListshowbox{Id} to append,
            // reorder, read and hide items.
            sbContent.Append("<ul class=\"layui-row layui-col-space1\" id=\"AddKindEditorListshowbox" + Id + "\">" + Environment.NewLine);
            sbContent.Append(content + Environment.NewLine);
            sbContent.Append("</ul>" + Environment.NewLine);
            sbContent.Append("</blockquote>" + Environment.NewLine);
            sbContent.Append("</div>" + Environment.NewLine);

            sbContent.Append("<script language=\"javascript\" type=\"text/javascript\">" + Environment.NewLine);
            sbContent.Append("$(document).ready(function(){" + Environment.NewLine);
            // The add button runs the supplied addSuccess script on every click.
            sbContent.AppendFormat("$(\"#AddKindEditorList_{0}_btn\").click(function()", Id).AppendLine("{").AppendLine(addSuccess).AppendLine("});");
            // When read-only or disabled, the add button is disabled and delete links already in
            // the box at load are hidden.
            if (Readonly || Disable)
            {
                sbContent.AppendFormat("        $(\"#AddKindEditorList_{0}_btn\").prop('disabled',true);" + Environment.NewLine, Id);
                sbContent.AppendFormat("        $(\"#AddKindEditorListshowbox{0}\").find(\"[name='AddKindEditorListdel{0}']\").hide();" + Environment.NewLine, Id);
            }
            // otherJs runs inside the same ready handler after the add binding, so the functions
            // it defines exist by the time the user can click.
            sbContent.Append(otherJs);
            //获取标签顶部
            sbContent.AppendLine("$(\"#body_wrap\").scroll(function(){");
            // On each scroll of #body_wrap the title bar and the remote-link element are pinned to
            // the top while the {Id}_liparent area straddles the top edge.
            sbContent.AppendLine("var e = $(\"#body_wrap\").scrollTop();")
                    .AppendFormat("var area=$(\"#{0}_liparent\");", Id).AppendLine()
                    .AppendFormat("var fixed=$(\"#AddUploadCustomTitle_{0}\");", Id).AppendLine()
                    .AppendFormat("var fixedlink=$(\"#Uploaderremote{0}\");", Id).AppendLine();
            // Example: an area at offset top -50 with height 300 gives -50<=0 and 250>=0, so both
            // elements become fixed. Once the area's bottom scrolls above 0, they return to
            // relative and absolute positioning.
            sbContent.Append("if (area.offset().top<=0&&area.offset().top+area.height()>=0)")
                        .AppendLine("{")
                            .AppendLine("fixed.css({position:\"fixed\",top:\"0px\",'z-index':99999});")
                            .AppendLine("fixedlink.css({position:\"fixed\",top:\"0px\",'z-index':99999});")
                        .AppendLine("} else{")
                            .AppendLine("fixed.css({position:\"relative\",top:\"0px\",'z-index':99999});")
                            .AppendLine("fixedlink.css({position:\"absolute\",top:\"0px\",'z-index':99999});")
                        .AppendLine("}");
            sbContent.AppendLine("});");
            sbContent.AppendLine("});");
            sbContent.AppendLine("</script>");

            return sbContent.ToString();
        }
        /// <summary>
        /// 富文本编辑器_获取HTML样式
        /// </summary>
        /// <returns></returns>
        private static MyDictionary<string, Lanravia.Enum.ScriptType> Get_KindEditorList_RequiredScriptList()
        {
            // The list starts from the uploader's required scripts and adds KindEditor, its zh_cn
            // language file and Sortable. KindEditor comes from LayUIContext.PublicScriptPath,
            // while Sortable comes from the site root path.
            MyDictionary<string, Lanravia.Enum.ScriptType> ScriptTypeList = Get_Uploader_RequiredScriptList();
            ScriptTypeList.Lanravia_AddOrCover(LayUIContext.PublicScriptPath + "js/kindeditor/kindeditor.js", Lanravia.Enum.ScriptType.javascript);
            ScriptTypeList.Lanravia_AddOrCover(LayUIContext.PublicScriptPath + "js/kindeditor/lang/zh_cn.js", Lanravia.Enum.ScriptType.javascript);
            ScriptTypeList.Lanravia_AddOrCover(Common.GetRootDirectory() + Common.ScriptPath + "js/sortable/Sortable.min.js", Lanravia.Enum.ScriptType.javascript);
            return ScriptTypeList;
        }
        #endregion
        #endregion



        #region 自定义问题与答案列表
        /// <summary>
        /// 自定义问题与答案列表_转换
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToLayHtml(this Lanravia.UIContextBase.QuestionsAndAnswersEditorList c)
        {
            // Extension entry point; forwards to ToHtml.
            return ToHtml(c);
        }
        /// <summary>
        /// 自定义问题与答案列表_转换
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.QuestionsAndAnswersEditorList c)
        {
            // The scripts are returned even for a null control, whose HTML is empty.
            return new KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string>(Get_QuestionsAndAnswersEditorList_RequiredScriptList(), Get_QuestionsAndAnswersEditorList_ToHtml(c));
        }
        /// <summary>
        /// 自定义问题与答案列表_转换成html
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private static string Get_QuestionsAndAnswersEditorList_ToHtml(UIContextBase.QuestionsAndAnswersEditorList c)
        {
            if (c != null)
            {
                // A null Value is treated as empty and trimmed before parsing into question
                // models.
                var list = Lanravia.UIContextBase.QuestionsAndAnswersEditorList.GetListValue((c.Value ?? "").Trim());
                StringBuilder HtmlStringBuilder = new StringBuilder();
                if (list == null || list.Count == 0)
                {
                    list = new List<QuestionsAndAnswersEditorListModel>();
                }
                else
                {
                    // Index is renumbered to match each item's position, so the stored order
                    // decides both the Vue key and the number shown, e.g. three parsed items get
                    // Index 0, 1 and 2.
                    for (int i = 0; i < list.Count; i++)
                    {
                        list[i].Index = i;
                    }
                }
                string layuiID = c.ID;
                // The Vue template keys items by Index and position together and keeps Index in a
                // hidden input bound by v-model. For items whose Type is 0 it shows the number as
                // Index+1 and two buttons that call setItemValue with true or false. The button
                // matching the current Value is drawn red with white text and the other one grey.
                HtmlStringBuilder.AppendLine(@"
<li v-if=""!isForceUpdate"" v-for=""(item, index) in list"" :item=""item"" :index=""index"" :key=""item.Index+'__'+index"" class=""layui-addlist-item layui-col-xs12 layui-col-sm12 layui-col-md12"">
     <div style=""position: relative;margin:0px;padding: 30px 10px 5px 10px;border:1px dashed #c1c1c1;"">
            <div class=""layui-upload-textbox"">
                <input class=""Index_" + layuiID + @""" v-model=""item.Index"" style=""display:none;"" />
                <textarea v-model=""item.Title"" style=""width:100%; height:auto; min-height:24px;"" name=""AddListValue_" + layuiID + @"""  placeholder=""题目""
" + (c.Readonly ? " readonly=\"readonly\"" : "") + @" " + (c.Disable ? " disabled=\"disabled\"" : "") + @" class=""layui-textarea"" autocomplete=""off"" autoHeight=""true""></textarea>
            </div>
            <div class=""layui-upload-linkbox"">
                <a href=""javascript:void(0);"" @click=""removeItem(item)"" name=""AddListdel_" + layuiID + @""" class=""layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn"">删除</a>
            </div>
            <div class=""img_move layui-icon"" style=""position: absolute;top: 5px;line-height: 24px;width:20px;height:24px;left: 5px;right:auto;"">" + Lanravia.IconHelper.snowflake + @"</div>
            <div v-if=""item.Type==" + (0) + @""" style=""position: absolute;top: 5px;text-align:left;line-height: 20px;width:160px;height:20px;left: 25px;right:auto;display:flex;flex-direction:row;"">
                <span style=""padding-left:10px;padding-right:10px;line-height: 24px;"">{{item.Index+1}}.</span>
                <a href=""javascript:void(0);"" @click=""setItemValue(item,true)"" class=""layui-btn-primary layui-btn-xs"" style=""padding-left:10px;padding-right:10px;"" :style=""item.Value?'background-color:red;color:#FFFFFF;':'background-color:#C9C9C9'"">正确</a>
                <a href=""javascript:void(0);"" @click=""setItemValue(item,false)"" class=""layui-btn-primary layui-btn-xs"" style=""padding-left:10px;padding-right:10px;"" :style=""!item.Value?'background-color:red;color:#FFFFFF;':'background-color:#C9C9C9'"">错误</a>
            </div>
    </div>                
</li>");


                // Like the text list, these methods start with commas so they slot into an
                // existing methods object.
                System.Text.StringBuilder HtmlStringMethodBuilder = new System.Text.StringBuilder();

                // setItemValue stores true or false in Value, which switches which button the
                // template highlights.
                HtmlStringMethodBuilder.AppendLine(@",setItemValue(item,val){")
                            .AppendLine(@"item.Value = val;")
                            .AppendLine(@"}");

                // After the confirmed removal the remaining items are renumbered from zero, e.g.
                // removing the middle of Index 0, 1, 2 leaves 0 and 1, displayed as "1." and "2.",
                // which keeps keys and numbers contiguous.
                HtmlStringMethodBuilder.AppendLine(@",removeItem(item){")
                        .AppendLine("let that = this;")
                        .AppendLine("TipsConfirm('确定进行该操作吗?', function(){")
                        .AppendLine("   that.isForceUpdate = true;")
                        .AppendLine("   let newList = that.list.filter(m => m != item);")
                        .AppendLine("   for(let i=0;i<newList.length;i++){")
                        .AppendLine("       newList[i].Index=i;")
                        .AppendLine("   }")
                        .AppendLine("   that.list = newList;")
                        .AppendLine("   that.updateData();")
                        .AppendLine("},null);")
                            .AppendLine(@" return false;")
                            .AppendLine(@"}");

                // The new question gets Index equal to the list length before the push, which is
                // its position once added. Its Type is the integer of the TrueOrFalse enum member,
                // written in at render time. It starts with an empty Title, null Values and Value
                // true.
                HtmlStringMethodBuilder.AppendLine(@",addTrueOrFalse(){")
                            .AppendLine("let that = this;")
                            .AppendLine(@"if(!that.list){
                   that.list = [];
                }")
                            .Append(@" that.list.push({")
                            .Append($@"'Index':that.list.length,")
                            .Append($@"'Type':{((int)Lanravia.Enum.QuestionsAndAnswersEditorMode.TrueOrFalse)},")
                            .Append(@"'Title':'',")
                            .Append(@"'Values':null,")
                            .Append(@"'Value':true")
                            .AppendLine(@"});")
                            .AppendLine(@"}");


                StringBuilder sbContent = new StringBuilder();

                // Blank Value starts the client list empty; otherwise the generated script parses
                // the output of c.JsSetDefaultValue as JSON.
                string strJsSetDefaultValue = "[]";
                if (!string.IsNullOrWhiteSpace(c.Value))
                {
                    strJsSetDefaultValue = "JSON.parse(" + c.JsSetDefaultValue((c.Value)) + ")";
                }


                // Same hand-off as the text list, with the question list's own button caption,
                // item template and methods.
                sbContent.Append(Get_AddVueList_Html("增加判断题", c.ID, c.Name, c.Title, strJsSetDefaultValue, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, HtmlStringBuilder.ToString(), HtmlStringMethodBuilder.ToString()));
                return sbContent.ToString();
            }
            return "";
        }

        #endregion
    }
}
