/*
 * Turns LayUI control models into HTML-plus-script strings, each paired with the script files the
 * markup needs. For the rating list, Get_RateMessageList_ToHtml builds a Vue item template and
 * extra Vue methods and passes them to Get_AddVueList_Html. That method wraps them in a container
 * with an add button, a hidden input bound to the list's JSON, and a Vue app whose list can be
 * reordered by dragging with Sortable. The creatable select writes a hidden multiple select and
 * drives an xmSelect widget whose change handler rewrites that select's options. A null control
 * yields an empty markup string.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Web;
using Lanravia;
using Lanravia.Enum;
using Newtonsoft.Json;
namespace Lanravia
{
    public static partial class LayUIContextExtensions
    {
        /// <summary>
        /// 统一编辑控件的Vue容器
        /// </summary>
        /// <param name="btnText">按钮文本</param>
        /// <param name="controlId">控件ID</param>
        /// <param name="Name">控件NickName</param>
        /// <param name="Title">控件提示</param>
        /// <param name="jsEncodeValue">默认Json值</param>
        /// <param name="MaxLength">最大长度</param>
        /// <param name="Param">自定义参数</param>
        /// <param name="Class">Css类</param>
        /// <param name="Readonly">是否只读</param>
        /// <param name="Disable">是否禁用</param>
        /// <param name="content">实际控件内容</param>
        /// <param name="otherJs">Vue方法语法</param>
        static string Get_AddVueList_Html(
            string btnText
            , string controlId 
            , string Name 
            , string Title
            , string jsEncodeValue
            , long MaxLength 
            , string Param
            , string Class
            , bool Readonly
            , bool Disable
            , string content
            , string otherJs)
        {
            // Every element id is derived from controlId. For example, "rate1" gives
            // "rate1_template" (the Vue mount target), "addBtnListId_rate1_btn",
            // "addTrueOrFalseBtnId_rate1_btn" and "showListId_rate1" (the Sortable list).
            string controlLayoutId = controlId + "_template";
            string addListId = "addBtnListId_" + controlId + "_btn";
            string addTrueOrFalseBtnId = "addTrueOrFalseBtnId_" + controlId + "_btn";
            // The hidden input uses controlId itself as its name and id, so the posted form field
            // carries the list's JSON under the control's own name. A null id becomes an empty
            // string here, but it is still concatenated raw into the other ids and the script.
            string hiddenControlId = (controlId??"");
            string showListId = "showListId_" + controlId;
            System.Text.StringBuilder html = new System.Text.StringBuilder();
            html.AppendLine("<div class=\"layui-upload layui-upload-custom\" id=\"" + controlLayoutId + "\">");
            html.AppendLine("<div class=\"layui-upload-title\" id=\"" + addListId + "\">");
            // The button calls addTrueOrFalse, which is not defined here; it must arrive through
            // otherJs, as Get_RateMessageList_ToHtml supplies it.
            html.AppendLine("<button type=\"button\" class=\"layui-btn\" id=\"" + addTrueOrFalseBtnId + "\" @click=\"addTrueOrFalse()\">" + IconHelper.add_circle.ToString() + " " + btnText + "</button>");
            html.Append(" <input style=\"display:none;\"");
            html.Append(" name=\"" + hiddenControlId + "\" id=\"" + hiddenControlId + "\"");
            if (Readonly) { html.Append(" readonly=\"readonly\""); }
            if (Disable) { html.Append(" disabled=\"disabled\""); }
            if (!string.IsNullOrEmpty(Class)) { html.AppendFormat(" class=\"layui-input {0}\"", Class); }
            else { html.Append(" class=\"layui-input\""); }
            // A maxlength attribute is written only for a positive MaxLength; zero or a negative
            // value omits it.
            if (MaxLength > 0) { html.AppendFormat(" maxlength=\"{0}\"", MaxLength); }
            html.Append(" autocomplete=\"off\"");
            // Title is HTML-encoded and reused as both the tooltip and the placeholder.
            html.AppendFormat(" title=\"{0}\"", HttpUtility.HtmlEncode(Title));
            html.AppendFormat(" placeholder=\"{0}\"", HttpUtility.HtmlEncode(Title));
            // The input binds to the computed realValue rather than to list, so its value is
            // always JSON.stringify(list) at submit time.
            html.Append(" v-model=\"realValue\" />");
            html.AppendLine("        <div style=\"clear:both;\"></div>");
            html.AppendLine("</div>");
            // The whole item area stays hidden while list is null or empty.
            html.AppendLine("<blockquote v-show=\"list && list.length\" class=\"layui-upload-content\" style=\"margin-top:10px;\">");
            html.AppendLine("<ul class=\"layui-row layui-col-space1\" id=\"" + showListId + "\">");
            // content is inserted unencoded and becomes the per-item template that Vue repeats
            // over list.
            html.AppendLine(content);
            html.AppendLine("</ul>");
            html.AppendLine("</blockquote>");
            html.AppendLine("</div>");
            html.AppendLine("<script language=\"javascript\" type=\"text/javascript\">");
            // controlId is written bare into a JavaScript const name, so it must be a valid
            // identifier; "rate1" gives rate1_vue.
            html.AppendLine("const " + controlId + "_vue = Vue.createApp({");
            html.AppendLine("data:function(){");
            html.AppendLine("   return {");
            html.AppendLine("      updateTime: -1,");
            html.AppendLine("      isForceUpdate: false,");
            // jsEncodeValue is inserted as a JavaScript expression, not a quoted string, so
            // callers pass "[]" or a JSON.parse(...) call.
            html.AppendLine("      list: " + jsEncodeValue + "");
            html.AppendLine("   };");
            html.AppendLine("},");
            html.AppendLine("\r\n    computed: {\r\n        realValue() {\r\n            return JSON.stringify(this.list);\r\n        }\r\n    },");
            html.AppendLine("mounted(){");
            html.AppendLine("   let that = this;that.updateData();");
            // Dragging only works from elements with the img_move class, which the item template
            // places in each item's corner.
            html.AppendLine("  var sortable = Sortable.create($('#" + showListId + "')[0],");
            html.AppendLine("    {"); html.AppendLine("        draggable:'li',");
            html.AppendLine("        animation:150,");
            html.AppendLine("        handle:'.img_move',");
            html.AppendLine("        onEnd:function(evt){");
            // Setting isForceUpdate removes every item through the template's v-if, so Vue
            // re-creates the items from the new list instead of reconciling with DOM nodes that
            // Sortable has already moved. updateData clears the flag on the next tick.
            html.AppendLine("            that.isForceUpdate = true;");
            html.AppendLine("            let newList = [];");
            // Rebuilds the list with the dragged item at its new slot and renumbers Index in
            // order. Moving up, oldIndex 3 to newIndex 1 in [A,B,C,D], inserts D before B and
            // gives [A,D,B,C]. Moving down, oldIndex 0 to newIndex 2, inserts A after C and gives
            // [B,C,A,D].
            html.AppendLine("            for(let i=0;i<that.list.length;i++){");
            html.AppendLine("                if(i==evt.newIndex && evt.oldIndex>=evt.newIndex){");
            html.AppendLine("                    newList.push($.extend({},that.list[evt.oldIndex],{'Index':newList.length}));");
            html.AppendLine("                }");
            html.AppendLine("                if(i!=evt.oldIndex){");
            html.AppendLine("                    newList.push($.extend({},that.list[i],{'Index':newList.length}));");
            html.AppendLine("                }");
            html.AppendLine("                if(i==evt.newIndex && evt.oldIndex<evt.newIndex){");
            html.AppendLine("                    newList.push($.extend({},that.list[evt.oldIndex],{'Index':newList.length}));");
            html.AppendLine("                }");
            html.AppendLine("            }");
            // Deep-merges newList into the existing array position by position, then assigns the
            // result back to list.
            html.AppendLine("            that.list = $.extend(true,that.list,newList);");
            html.AppendLine("            that.updateData();");
            html.AppendLine("        }");
            html.AppendLine("    }");
            html.AppendLine(");");
            // Ticks every 100 ms. While updateTime is positive it counts down; otherwise currentId
            // is set to 0. Because updateTime starts at -1, currentId is reset on every tick until
            // something raises updateTime.
            html.AppendLine("   window.setInterval(function(){");
            html.AppendLine("       if (that.updateTime > 0) {");
            html.AppendLine("           that.updateTime = that.updateTime - 1;");
            html.AppendLine("       }else{");
            html.AppendLine("           that.currentId = 0;");
            html.AppendLine("       }");
            html.AppendLine("   }, 100);");
            html.AppendLine("},");
            html.AppendLine("methods:{");
            html.AppendLine("updateData(){");
            html.AppendLine("let that = this;");
            // afterRender is called only when such a method exists on the instance.
            html.AppendLine("that.$nextTick(()=>{that.isForceUpdate = false;that.afterRender&&that.afterRender();});");
            html.AppendLine("}");
            // otherJs is appended right after updateData inside the methods object, so each method
            // it contains must start with a comma.
            html.AppendLine(otherJs);
            html.AppendLine("}");
            // Mounting on the outer container puts the button, the hidden input and the items
            // under the same Vue instance.
            html.AppendLine("}).mount('#" + controlLayoutId + "');");
            html.Append("</script>\n");
            return html.ToString();
        }

        /// <summary>
        /// 获取控件所需要的基础样式列表
        /// </summary>
        static MyDictionary<string, ScriptType> Get_QuestionsAndAnswersEditorList_RequiredScriptList()
        {
            // Starts from the uploader's script list and adds Vue and Sortable to it.
            MyDictionary<string, ScriptType> c = Get_Uploader_RequiredScriptList();
            c.Lanravia_AddOrCover(Common.GetRootDirectory() + Common.ScriptPath + "js/vue/vue.global.prod.js", ScriptType.javascript);
            c.Lanravia_AddOrCover(Common.GetRootDirectory() + Common.ScriptPath + "js/sortable/Sortable.min.js", ScriptType.javascript);
            return c;
        }

        /// <summary>
        /// Extension-method form that forwards to ToHtml.
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.RateMessageList c)
        {
            return ToHtml(c);
        }

        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.RateMessageList c)
        {
            // Key holds the required scripts and Value holds the rendered markup.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_RateMessageList_RequiredScriptList(), Get_RateMessageList_ToHtml(c));
        }

        static string Get_RateMessageList_ToHtml(UIContextBase.RateMessageList c)
        {
            // A null control renders as an empty string.
            if(c!=null)
            {
                // A null Value is parsed as an empty string, and surrounding whitespace is trimmed
                // first.
                System.Collections.Generic.IList<RateMessageListModel> list = UIContextBase.RateMessageList.GetListValue((c.Value??"").Trim());
                StringBuilder builder = new StringBuilder();
                // A null or empty parse result becomes a new empty list; otherwise each item's
                // Index is renumbered 0..n-1.
                if(list==null||list.Count==0) { list = new System.Collections.Generic.List<RateMessageListModel>(); }
                else { for(int i=0;i<list.Count;i++){ list[i].Index = i; } }
                string HiddenControlId = c.ID;
                // The item template is hidden while isForceUpdate is set. Its key joins Index and
                // position. Each item shows five stars; a star is solid when its number is at most
                // item.Value, and clicking a star sets Value to that number. Every input name
                // repeats per item, such as "AddListValue_NickName_" plus the id, so a post
                // carries one value per item under each name. Readonly and Disable are copied onto
                // each field.
                builder.AppendLine(@"
<li v-if=""!isForceUpdate"" v-for=""(item, index) in list"" :item=""item"" :index=""index"" :key=""item.Index+'__'+index"" class=""layui-addlist-item layui-col-xs12 layui-col-sm12 layui-col-md12"">
     <div style=""position: relative;margin:0px;padding: 30px 10px 5px 10px;border:1px dashed #c1c1c1;"">
            <div>
                <input class=""Index_" + HiddenControlId + @""" v-model=""item.Index"" style=""display:none;"" />
                <input type=""text"" v-model=""item.NickName"" name=""AddListValue_NickName_" + HiddenControlId + @""" "+@" placeholder=""昵称""
" + (c.Readonly ? " readonly=\"readonly\"" : "") + " " + (c.Disable ? " disabled=\"disabled\"" : "") + @" maxlength=""30"" class=""layui-input"" autocomplete=""off""></input>
            </div>
            <div style=""margin-top:5px;"">
                <ul class=""layui-rate"">
                    <li class=""layui-inline"" v-for=""rate in 5"" :key=""rate""><i class=""layui-icon"" :class=""rate<=item.Value?'layui-icon-" + IconHelper.rate_solid.Name + "':'layui-icon-" + IconHelper.rate.Name + @"'"" @click=""setItemValue(item,rate)""></i></li>
                </ul>
                <input type=""hidden"" v-model=""item.Value"" :id=""'AddListValue_Value_" + HiddenControlId + @"_'+index"" name=""AddListValue_Value_" + HiddenControlId + @""" " + @" placeholder=""评分""
" + (c.Readonly ? " readonly=\"readonly\"" : "") + " " + (c.Disable ? " disabled=\"disabled\"" : "") + @" class=""layui-input"" autocomplete=""off""></input>
            </div>
            <div style=""margin-top:5px;"">
                <textarea v-model=""item.Content"" style=""width:100%; height:auto; min-height:24px;"" name=""AddListValue_Content_" + HiddenControlId + @""" " + @" placeholder=""评价内容""
" + (c.Readonly ? " readonly=\"readonly\"" : "") + " " + (c.Disable ? " disabled=\"disabled\"" : "") + @" class=""layui-textarea"" autocomplete=""off"" autoHeight=""true""></textarea>
            </div>
            <div class=""layui-upload-linkbox"">
                <a href=""javascript:void(0);"" @click=""removeItem(item)"" name=""AddListdel_" + HiddenControlId + @""" class=""layui-btn layui-btn-xs layui-btn-danger layui-upload-deletebtn"">删除</a>
            </div>
            <div class=""img_move layui-icon"" style=""position: absolute;top: 5px;line-height: 24px;width:20px;height:24px;left: 5px;right:auto;cursor: pointer;"">" + IconHelper.snowflake.ToString() + @"</div>
    </div>                
</li>");
                // Each JavaScript fragment begins with a comma because it is appended after
                // updateData inside the Vue methods object.
                StringBuilder otherJsTxt = new StringBuilder();
                otherJsTxt.AppendLine(@",setItemValue(item,val){
item.Value = val;
}");
                // removeItem asks for confirmation through TipsConfirm. After confirmation it
                // filters the item out by identity, renumbers Index from 0, and forces a full
                // re-render the same way a drag does.
                otherJsTxt.AppendLine(@",removeItem(item){
let that = this;
TipsConfirm('确定进行该操作吗?', function(){
   that.isForceUpdate = true;
   let newList = that.list.filter(m => m != item);
   for(let i=0;i<newList.length;i++){
       newList[i].Index=i;
   }
   that.list = newList;
   that.updateData();
},null);
 return false;
}");
                // Creates the list if it is missing, then appends a blank entry whose Index equals
                // the current length. A Value of 0 leaves all five stars empty.
                otherJsTxt.AppendLine(@",addTrueOrFalse(){
let that = this;
if(!that.list){
   that.list = [];
}
let currentIndex=that.list.length;
" +
@" that.list.push({"+
@"'Index':currentIndex,"+
@"'NickName':'',"+
@"'Content':'',"+
@"'Value':0"+
@"});
}");
                System.Text.StringBuilder t = new System.Text.StringBuilder();
                // A blank Value starts the Vue list as an empty array. Otherwise Value must hold a
                // JSON array, which the script parses from the string produced by
                // JsSetDefaultValue.
                string defaultValueStr = "[]";
                if(!string.IsNullOrWhiteSpace(c.Value))
                {
                    defaultValueStr = "JSON.parse(" + c.JsSetDefaultValue(c.Value) + ")";
                }
                // The button text passed here is "增加". builder supplies the item template and
                // otherJsTxt supplies the extra methods.
                t.Append(
                    Get_AddVueList_Html("增加", c.ID, c.Name, c.Title, defaultValueStr, c.MaxLength, c.Param, c.Class, c.Readonly, c.Disable, builder.ToString(), otherJsTxt.ToString())
                    );
                return t.ToString();
            }
            return "";
        }

        /// <summary>
        /// 获取控件所需要的基础样式列表
        /// </summary>
        static MyDictionary<string, ScriptType> Get_RateMessageList_RequiredScriptList()
        {
            // Unlike the questions-and-answers list, this starts from an empty dictionary and
            // contains only Vue and Sortable.
            MyDictionary<string, ScriptType> c = new MyDictionary<string, ScriptType>();
            c.Lanravia_AddOrCover(Common.GetRootDirectory() + Common.ScriptPath + "js/vue/vue.global.prod.js", ScriptType.javascript);
            c.Lanravia_AddOrCover(Common.GetRootDirectory() + Common.ScriptPath + "js/sortable/Sortable.min.js", ScriptType.javascript);
            return c;
        }

        /// <summary>
        /// Extension-method form that forwards to ToHtml.
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.SelectListCreatDisable c)
        {
            return ToHtml(c);
        }
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.SelectListCreatDisable c)
        {
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_SelectListCreatDisable_RequiredScriptList(), Get_SelectListCreatDisable_ToHtml(c));
        }

        /// <summary>
        /// Returns an empty string for a null control. Otherwise it writes a hidden multiple select
        /// for form posting and an xmSelect widget that the user actually interacts with.
        /// </summary>
        static string Get_SelectListCreatDisable_ToHtml(UIContextBase.SelectListCreatDisable c)
        {
            if(c!=null)
            {
                System.Text.StringBuilder t = new System.Text.StringBuilder();
                t.Append("<div");
                // The wrapper takes the control's name and id with a "Box" suffix.
                t.AppendFormat(" name=\"{0}Box\" id=\"{1}Box\"",c.Name,c.ID);
                if(!string.IsNullOrWhiteSpace(c.Class)) { t.AppendFormat(" class=\"layui-form-select {0}\"", " " + c.Class); }
                else{t.Append(" class=\"layui-form-select\"");}
                t.Append(">");
                // The real select is hidden and marked lay-ignore so LayUI leaves it unstyled; it
                // is multiple so several values can post.
                t.Append("<div style=\"display:none;\">");
                t.AppendFormat("<select name=\"{0}\" id=\"{1}\"",c.Name,c.ID);
                t.Append(" autocomplete=\"off\"");
                if(c.Readonly){t.Append(" readonly=\"readonly\"");}
                if(c.Disable){t.Append(" disabled=\"disabled\"");}
                t.Append(" multiple=\"true\" lay-ignore");
                string Tishi = "";
                // A blank Title falls back to a fixed English prompt, which is used as the
                // placeholder, the first option and the widget's tips.
                if(string.IsNullOrWhiteSpace(c.Title)) { Tishi = "Please Select Or Input Some Options"; }
                else { Tishi = c.Title; }
                t.AppendFormat(" placeholder=\"{0}\"",HttpUtility.HtmlEncode(Tishi));
                t.Append(">");
                // The first option has an empty value and is pre-selected.
                t.Append("<option value=\"\" selected=\"selected\">"+HttpUtility.HtmlEncode(Tishi)+"</option>");
                System.Collections.Generic.List<SelectOption> options = new System.Collections.Generic.List<SelectOption>();
                // In String and Dictionary modes, Param is evaluated into a dictionary, falling
                // back to empty. Each non-empty comma-separated part of Value is then added as a
                // key mapped to itself if missing, so values outside Param still appear as
                // options. The result is stored back through SetParam before the options are read
                // from DictionaryList.
                if(c.FunMode == Lanravia.Enum.FunMode.String || c.FunMode == Lanravia.Enum.FunMode.Dictionary)
                {
                    if(c.FunMode == Lanravia.Enum.FunMode.String || c.FunMode == Lanravia.Enum.FunMode.Dictionary)
                    {
                        System.Collections.Generic.Dictionary<string,string> paramWork = new System.Collections.Generic.Dictionary<string, string>();
                        if(!string.IsNullOrWhiteSpace(c.Param))
                        {paramWork= EvalHelper.Eval<System.Collections.Generic.Dictionary<string,string>>("", c.Param)??new System.Collections.Generic.Dictionary<string, string>();}
                        foreach(string value in (c.Value??"").Split(','))
                        {
                            if(!string.IsNullOrEmpty(value))
                            {if(!paramWork.ContainsKey(value)) { paramWork.Add(value,value); }}
                        }
                        c.SetParam(paramWork);
                    }
                    if(c.DictionaryList!=null&&c.DictionaryList.Count>0)
                    {
                        foreach(KeyValuePair<string,string> pair in c.DictionaryList)
                        {
                            // Both sides are wrapped in commas so only whole entries match. With
                            // Value "a,bc", key "b" is not selected because ",a,bc," does not
                            // contain ",b,".
                            if((","+c.Value+",").IndexOf(","+pair.Key.ToString()+",")>-1)
                            {
                                // The option value goes through ControlEncode and the text through
                                // HTML encoding, while the options list keeps the raw pair for the
                                // widget's data.
                                t.AppendFormat("<option selected=\"selected\" value=\"{0}\">{1}</option>",EncodingHelper.ControlEncode(pair.Key),HttpUtility.HtmlEncode(pair.Value));
                                options.Add(new SelectOption() { name = pair.Value, value = pair.Key, selected = true, disabled = false });
                            }
                            else
                            {
                                t.AppendFormat("<option value=\"{0}\">{1}</option>",EncodingHelper.ControlEncode(pair.Key),HttpUtility.HtmlEncode(pair.Value));
                                options.Add(new SelectOption() { name = pair.Value, value = pair.Key, selected = false, disabled = false });
                            }
                        }
                    }
                }
                else if (c.FunMode == Lanravia.Enum.FunMode.ChosenDisableList)
                {
                    // When ChosenDisableList is not null, paramsWork is that same list, so the
                    // values added below mutate it directly. Entries count as duplicates when
                    // their Value matches.
                    System.Collections.Generic.IList<ChosenDisableModel> paramsWork = c.ChosenDisableList ?? new System.Collections.Generic.List<ChosenDisableModel>();
                    foreach(string value in (c.Value??"").Split(','))
                    {
                        if(!string.IsNullOrEmpty(value) && !paramsWork.Any(m => m.Value == value))
                        {
                            paramsWork.Add(new ChosenDisableModel() { Title = value,Value=value,Disabled=false });
                        }
                    }
                    c.SetParam(paramsWork);
                    foreach(ChosenDisableModel m in c.ChosenDisableList)
                    {
                        // A disabled entry is written as a disabled option and is never marked
                        // selected, even if its value appears in Value.
                        if(!m.Disabled)
                        {
                            if((","+c.Value+",").IndexOf(","+m.Value.ToString()+",")>-1)
                            {
                                t.AppendFormat("<option selected=\"selected\" value=\"{0}\">{1}</option>",EncodingHelper.ControlEncode(m.Value),HttpUtility.HtmlEncode(m.Title));
                                options.Add(new SelectOption() { name = m.Title, value = m.Value, selected = true, disabled = false });
                            }
                            else
                            {
                                t.AppendFormat("<option value=\"{0}\">{1}</option>",EncodingHelper.ControlEncode(m.Value),HttpUtility.HtmlEncode(m.Title));
                                options.Add(new SelectOption() { name = m.Title, value = m.Value, selected = false, disabled = false });
                            }
                        }
                        else
                        {
                            t.AppendFormat("<option value=\"{0}\" disabled=\"disabled\">{1}</option>",EncodingHelper.ControlEncode(m.Value),HttpUtility.HtmlEncode(m.Title));
                            options.Add(new SelectOption() { name = m.Title, value = m.Value, selected = false, disabled = true });
                        }
                    }
                }
                t.AppendLine("</select>");
                t.Append("</div>");
                // This empty div is the element xmSelect renders into.
                t.AppendFormat("<div id=\"{0}_Select\"></div>", c.ID);
                t.AppendLine("</div>");
                t.AppendLine("<script language=\"javascript\" type=\"text/javascript\">");
                // The widget is built once the document is ready.
                t.AppendLine(@"$(document).ready(function(){");
                t.AppendLine("var xmlElem=xmSelect.render({");
                t.Append("el: '#" + c.ID + "_Select'");
                // The prompt text is escaped with UI.GetJavaEscapeValue before it is written into
                // the script.
                t.AppendLine(@",tips: " + UI.GetJavaEscapeValue(Tishi) + @"");
                t.AppendLine(@",filterable: true,clickClose: true");
                // create lets the user type a new entry, whose name and value both become the
                // typed text.
                t.AppendLine(@",create: function(val, arr){return {name: val,value: val}}");
                t.AppendLine(@",model:{label: {type: 'text',text:{left: '',right: '',separator: ', ',},}}");
                t.AppendLine(@",data: " + JsonHelper.ToJsonString(options) + @"");
                // Readonly and Disable both disable the widget. ToLower turns the C#
                // "True"/"False" into JavaScript literals.
                t.AppendLine(@",disabled: " + (c.Disable||c.Readonly).ToString().ToLower() + @"");
                // On every change, the handler removes all of the hidden select's options,
                // including the placeholder, appends one selected option for each chosen entry,
                // and fires change so listeners and the form see the new selection.
                t.AppendLine(@",on: function(data){");
                t.AppendFormat("   {0}.find('option').remove();", c.GetJqueryElement());
                t.AppendLine(@"     if(data.arr){");
                t.AppendLine(@"         for(var i=0;i<data.arr.length;i++){");
                t.AppendFormat(@"           {0}.append($('<option selected=""selected""></option>').val(data.arr[i].value).text(data.arr[i].name));", c.GetJqueryElement());
                t.AppendLine("         }");
                t.AppendLine("     }");
                t.AppendFormat("     {0}.change();", c.GetJqueryElement());
                t.AppendLine(@"}");
                // Value has leading and trailing commas trimmed and is then split, so ",a,b,"
                // gives ["a","b"]. An empty Value gives [""], one empty string.
                t.AppendLine(@"," + $@"initValue:" + (c.Value??"").Trim(',').Split(',').Lanravia_ToJsonString() + $@"");
                t.AppendLine("});");
                // Records the widget with its control id in the page-level xmlSelectList array,
                // where other page scripts can look it up.
                t.AppendLine(@"xmlSelectList.push({""ID"":""" + c.ID + @""",""xmSelect"":xmlElem});");
                t.AppendLine("});");
                t.AppendLine("</script>");
                return t.ToString();
            }
            return "";
        }

        /// <summary>
        /// 获取控件所需要的基础样式列表
        /// </summary>
        static MyDictionary<string, ScriptType> Get_SelectListCreatDisable_RequiredScriptList()
        {
            // Adds xm-select from PublicScriptPath on top of the base LayUI scripts, using Add
            // rather than Lanravia_AddOrCover.
            MyDictionary<string, ScriptType> c = Get_LayUI_RequiredScriptList();
            c.Add(LayUIContext.PublicScriptPath+"js/LayUI/append/xm-select.js", ScriptType.javascript);
            return c;
        }

        /// <summary>
        /// Extension-method form that forwards to ToHtml.
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.SingleImageAndTexts c)
        {
            return ToHtml(c);
        }
        /// <summary>
        /// Pairs the SingleImageAndTexts script list with its markup, as the other ToHtml overloads
        /// do.
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.SingleImageAndTexts c)
        {
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_SingleImageAndTexts_RequiredScriptList(), Get_SingleImageAndTexts_ToHtml(c));
        }
    }
}
