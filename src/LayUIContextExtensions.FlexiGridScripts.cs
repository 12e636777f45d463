/*
 * Generates client-side JavaScript for layui tables from server-side grid descriptions: a toolbar
 * event handler for built-in and configured buttons, column objects whose templet functions draw
 * link, action and switch cells, and the HTML for tree tables. Every piece is assembled with
 * StringBuilder and shares page-level names built from the table id: getOption<id>(),
 * getWhere<id>() and the variable currentWhereValue<id>. A row's id is read from ID, then id, then
 * Id. Server replies are handled through success, isNeedLogin, showMessage and content. Row data
 * placed in markup passes through encAttr or encJs, which GetRowValueEncodeScript declares ahead
 * of the code that uses them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.SessionState;
using System.Web.Routing;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Data.Common;
using Lanravia.Enum;

namespace Lanravia
{
    public static partial class LayUIContextExtensions
    {
        #region FlexiGrid
        /// <summary>
        /// Builds one table.on('toolbar(&lt;id&gt;)') handler as an if / else-if chain on
        /// obj.event. The three built-in events (refresh, Excel export, search toggle) come first,
        /// then one branch per configured button, then the optional raw script in other, just
        /// before the handler closes.
        /// </summary>
        private static string Get_FlexiGrid_ButtonJavaScript(UIContextBase.FlexiGrid c, string other = "")
        {
            StringBuilder s = new StringBuilder();
            // The same id names the layui filter, the getOption/getWhere functions and the filter
            // box, so these all have to agree with the markup that uses this id.
            string tableid = c.GetFunTableId();
            s.AppendFormat("table.on('toolbar({0})', function(obj){{", tableid);
            s.AppendLine();
            s.AppendLine(" var checkStatus = table.checkStatus(obj.config.id);");
            s.AppendLine(" var cmd = obj.event;");
            s.AppendLine("if(cmd==\"LAYTABLE_REFRESH\"){");
            s.AppendFormat("table.reload('{0}',getOption{0}());", tableid);
            s.AppendLine();
            // Each branch closes with a bare "}" so the next AppendLine of "else if" joins it as
            // "}else if(...){". Branches are chained this way for the whole handler.
            s.Append("}");
            s.AppendLine("else if(cmd==\"LAYTABLE_EXPORT_Excel\"){");
            s.Append("var param=$.extend({},");
            // Checked rows become a comma-joined id list. For example, checked rows {ID:5} and
            // {id:9} give flexIDs "5,9". The current page and page size travel as page and rp, and
            // the filter values from getWhere<id>() are merged over them.
            s.Append("{'excel':true,'page':obj.config.page.curr,'rp':obj.config.page.limit,'flexIDs':checkStatus.data.map(function(obj,index){return obj.ID?obj.ID:(obj.id?obj.id:obj.Id);}).join(',')},");
            s.AppendFormat("getWhere{0}());", tableid);
            s.AppendLine("var inputs = '';");
            s.AppendLine(GetRowValueEncodeScript());
            // Each parameter becomes a hidden input, with name and value escaped by encAttr. The
            // form posts to a new tab and is removed right after submit, so the export does not
            // leave the current page.
            s.AppendLine("$.each(param,function(name,value) {");
            s.AppendLine("	inputs += '<input type=\"hidden\" name=\"' + encAttr(name) + '\" value=\"' + encAttr(value) + '\" />';");
            s.AppendLine("});");//end each
            s.AppendLine("$('<form action=\"" + (UI.Replace(CommonMvc.GetItemSysApiUrl(c.controller, c.url))) + "\" method=\"post\" target=\"_blank\">' + inputs + '</form>').appendTo('body').submit().remove();");
            s.AppendLine();
            s.Append("}");
            s.AppendLine("else if(cmd==\"LAYTABLE_SEARCH\"){");
            // The search button toggles the filter box. Only when the box opens does it snapshot
            // getWhere<id>() into currentWhereValue<id>.
            s.AppendFormat("if($('#{0}_shaixuanBox').hasClass('layui-hide'))", tableid);
            s.AppendLine("{");
            s.AppendFormat("$('#{0}_shaixuanBox').removeClass('layui-hide');", tableid);
            s.AppendLine();
            s.AppendFormat("currentWhereValue{0}=getWhere{0}();", tableid);
            s.AppendLine();
            s.AppendLine("}else{");
            s.AppendFormat("$('#{0}_shaixuanBox').addClass('layui-hide');", tableid);
            s.AppendLine();
            s.AppendLine("}");
            s.AppendLine("}");
            // A negative ShowTipsTime is written as the JavaScript literal null. Otherwise the
            // number goes in as-is: 3000 becomes "3000". This value is used only for the success
            // and error alerts after a post. The selection warnings use a fixed 3.
            int showtipstime = WebConfigManager.GetConfigByCache().ShowTipsTime;
            string showtipstimestr = showtipstime < 0 ? "null" : string.Format("{0}", showtipstime);
            if (c.GridButtonList != null)
            {
                for (int i = 0; i < c.GridButtonList.Count; i++)
                {
                    GridButton gb = c.GridButtonList[i];
                    // The localized text is looked up with the key "gridBtn_" + name and the
                    // display name as the default. Only the two OpenUrl branches use it, as the
                    // dialog title.
                    string gridbuttonText = LangHelper.GetLang(c.Language, c.getLangCommand(), "gridBtn_" + gb.name, gb.displayname, c.ListButtonTranslate);
                    // The button name is both the toolbar event compared with cmd and text placed
                    // inside a JavaScript string. A type that matches none of the branches below
                    // still gets a branch, but with an empty body, so clicking it does nothing.
                    s.Append("else if(cmd==\"" + (gb.name) + "\"){");
                    if (gb.GridButtonType == GridButtonType.Link)
                    {
                        // Link navigates the whole page to the web URL. It ignores any selection.
                        s.AppendLine("        window.location.href = \"" + CommonMvc.GetItemSysWebUrl(gb.Controller, gb.Url) + "\";");
                    }
                    else if (gb.GridButtonType == GridButtonType.Multiple)
                    {
                        // Multiple needs at least one checked row. With none, the user gets an
                        // error alert and nothing is posted.
                        s.AppendLine("        var data = checkStatus.data;");
                        s.AppendLine("        if (data.length == 0)");
                        s.AppendLine("        {");
                        s.AppendLine("            Alert(\"" + (LangHelper.GetLang(c.Language, "GridSearch", "alertSelectSomeOneText", "请选择要操作的数据！", c.AlertTranslate)) + "\", 3,null,false,\"error\");");
                        s.AppendLine("        }");
                        s.AppendLine("        else");
                        s.AppendLine("        {");
                        // The {0} in the confirmation text is replaced in the browser with the
                        // count of selected rows, so 3 selected rows put "3" in the message.
                        s.AppendLine("            TipsConfirm('" + (LangHelper.GetLang(c.Language, "GridSearch", "alertSureToOperateThoseText", "确定对这{0}条记录进行操作吗?", c.AlertTranslate)) + "'.replace('{0}', data.length), function(){");
                        s.AppendFormat("            currentWhereValue{0}=getWhere{0}();", tableid);
                        s.AppendLine("                var ids =data.map(function(obj,index){return obj.ID?obj.ID:(obj.id?obj.id:obj.Id);}).join(','); ");
                        s.AppendLine();
                        // The filters are re-read at confirm time, then merged with an "id" key
                        // holding the joined ids. Because "id" is merged last, it overrides any
                        // filter field that is also named id.
                        s.AppendLine("                 var dat = $.extend({},currentWhereValue" + tableid + ",{\"id\":ids});");
                        s.AppendLine("                postdata(\"" + CommonMvc.GetItemSysApiUrl(gb.Controller, gb.Url) + "\",dat, function(msg){");
                        s.AppendLine("                    if (msg.success)");
                        s.AppendLine("                    {");
                        // On success the table reloads with getOption<id>(). If isNeedLogin is
                        // set, msg.content opens full-screen. Any other reply shows
                        // msg.showMessage as an error.
                        s.AppendLine("                        Alert(msg.showMessage, " + (showtipstimestr) + ", msg.content, false, \"succeed\");");
                        s.AppendFormat("                        table.reload('{0}',getOption{0}());", tableid);
                        s.AppendLine("                    }else if(msg.isNeedLogin){ ");
                        s.AppendLine("	                       window.OpenHtml(msg.content,\"100%\",\"100%\");");
                        s.AppendLine("                    }else{ ");
                        s.AppendLine("                       Alert(msg.showMessage, " + (showtipstimestr) + ", msg.content, false, \"error\");");
                        s.AppendLine("                    }");
                        s.AppendLine("                },true,true)");
                        s.AppendLine("            },null);");
                        s.AppendLine("         }");
                    }
                    else if (gb.GridButtonType == GridButtonType.Single)
                    {
                        // Single uses the same post as Multiple, but only when exactly one row is
                        // checked. Zero rows or more than one row each get their own warning.
                        s.AppendLine("        var data = checkStatus.data;");
                        s.AppendLine("        if (data.length == 0)");
                        s.AppendLine("        {");
                        s.AppendLine("            Alert(\"" + (LangHelper.GetLang(c.Language, "GridSearch", "alertSelectSomeOneText", "请选择要操作的数据！", c.AlertTranslate)) + "\", 3,null,false,\"error\");");
                        s.AppendLine("        }");
                        s.AppendLine("        else if (data.length >1)");
                        s.AppendLine("        {");
                        s.AppendLine("            Alert(\"" + (LangHelper.GetLang(c.Language, "GridSearch", "alertSelectOneInSameTimeText", "同时仅可操作一条数据！", c.AlertTranslate)) + "\", 3,null,false,\"error\");");
                        s.AppendLine("        }");
                        s.AppendLine("        else");
                        s.AppendLine("        {");
                        s.AppendLine("            TipsConfirm('" + (LangHelper.GetLang(c.Language, "GridSearch", "alertSureToOperateThisText", "确定对该条记录进行操作吗?", c.AlertTranslate)) + "', function(){");
                        s.AppendFormat("            currentWhereValue{0}=getWhere{0}();", tableid);
                        s.AppendLine("                var ids =data.map(function(obj,index){return obj.ID?obj.ID:(obj.id?obj.id:obj.Id);}).join(','); ");
                        s.AppendLine();
                        s.AppendLine("                 var dat = $.extend({},currentWhereValue" + tableid + ",{\"id\":ids});");
                        s.AppendLine("                postdata(\"" + CommonMvc.GetItemSysApiUrl(gb.Controller, gb.Url) + "\",dat, function(msg){");
                        s.AppendLine("                    if (msg.success)");
                        s.AppendLine("                    {");
                        s.AppendLine("                        Alert(msg.showMessage, " + (showtipstimestr) + ", msg.content, false, \"succeed\");");
                        s.AppendFormat("                        table.reload('{0}',getOption{0}());", tableid);
                        s.AppendLine("                    }else if(msg.isNeedLogin){ ");
                        s.AppendLine("	                       window.OpenHtml(msg.content,\"100%\",\"100%\");");
                        s.AppendLine("                    }else{ ");
                        s.AppendLine("                        Alert(msg.showMessage, " + (showtipstimestr) + ", msg.content, false, \"error\");");
                        s.AppendLine("                    }");
                        s.AppendLine("                },true,true)");
                        s.AppendLine("            },null);");
                        s.AppendLine("         }");
                    }
                    else if (gb.GridButtonType == GridButtonType.Operate)
                    {
                        // Operate needs no selection. After confirmation it posts only a copy of
                        // the current filter values.
                        s.AppendLine("        TipsConfirm('" + (LangHelper.GetLang(c.Language, "GridSearch", "alertSureThisOperateText", "确定进行该操作吗?", c.AlertTranslate)) + "', function(){");
                        s.AppendFormat("            currentWhereValue{0}=getWhere{0}();", tableid);
                        s.AppendLine();
                        s.AppendLine("            var dat = $.extend({},{},currentWhereValue" + tableid + ");");
                        s.AppendLine("            postdata(\"" + CommonMvc.GetItemSysApiUrl(gb.Controller, gb.Url) + "\",dat, function(msg){");
                        s.AppendLine("                if (msg.success)");
                        s.AppendLine("                {");
                        s.AppendLine("                    Alert(msg.showMessage, " + (showtipstimestr) + ", msg.content, false, \"succeed\");");
                        s.AppendFormat("                  table.reload('{0}',getOption{0}());", tableid);
                        s.AppendLine("                }else if(msg.isNeedLogin){ ");
                        s.AppendLine("	                   window.OpenHtml(msg.content,\"100%\",\"100%\");");
                        s.AppendLine("                }else{ ");
                        s.AppendLine("                    Alert(msg.showMessage, " + (showtipstimestr) + ", msg.content, false, \"error\");");
                        s.AppendLine("                }");
                        s.AppendLine("            },true,true)");
                        s.AppendLine("        },null);");
                    }
                    else if (gb.GridButtonType == GridButtonType.OpenUrl)
                    {
                        // OpenUrl opens the web URL in a full-size dialog. The table reloads
                        // inside the callback given to OpenTitleHtml.
                        s.AppendLine("	      OpenTitleHtml(\"" + (gridbuttonText) + "\",\"" + (CommonMvc.GetItemSysWebUrl(gb.Controller, gb.Url)) + "\",\"100%\",\"100%\"");
                        s.AppendLine("	      ,function(){");
                        s.AppendFormat("     table.reload('{0}',getOption{0}());", tableid);
                        s.AppendLine("	      });");
                    }
                    else if (gb.GridButtonType == GridButtonType.OpenUrlWithSingle)
                    {
                        // OpenUrlWithSingle needs exactly one checked row. It opens an 80% dialog
                        // whose URL is the output of IPUrlHelper.SetRequest with "&fgid=" and the
                        // row id appended, for example "&fgid=42".
                        s.AppendLine("        var data = checkStatus.data;");
                        s.AppendLine("        if (data.length == 0)");
                        s.AppendLine("        {");
                        s.AppendLine("            Alert(\"" + (LangHelper.GetLang(c.Language, "GridSearch", "alertSelectSomeOneText", "请选择要操作的数据！", c.AlertTranslate)) + "\", 3,null,false,\"error\");");
                        s.AppendLine("        }");
                        s.AppendLine("        else if (data.length >1)");
                        s.AppendLine("        {");
                        s.AppendLine("            Alert(\"" + (LangHelper.GetLang(c.Language, "GridSearch", "alertSelectOneInSameTimeText", "同时仅可操作一条数据！", c.AlertTranslate)) + "\", 3,null,false,\"error\");");
                        s.AppendLine("        }");
                        s.AppendLine("        else");
                        s.AppendLine("        {");
                        s.AppendLine("            var ids =data.map(function(obj,index){return obj.ID?obj.ID:(obj.id?obj.id:obj.Id);}).join(','); ");
                        s.AppendLine("	           OpenTitleHtml(\"" + (gridbuttonText) + "\",\"" + (IPUrlHelper.SetRequest(CommonMvc.GetItemSysWebUrl(gb.Controller, gb.Url), "1", "1")) + "&fgid=\"+ids,\"80%\",\"80%\"");
                        s.AppendLine("	      ,function(){");
                        s.AppendFormat("     table.reload('{0}',getOption{0}());", tableid);
                        s.AppendLine("	      });");
                        s.AppendLine("        }");
                    }
                    // Closes the branch opened for this button, whatever its type.
                    s.Append("}");
                }
            }
            // Whatever is in other is added inside the handler after the last branch, so it runs
            // on every toolbar event.
            if (!string.IsNullOrWhiteSpace(other))
            {
                s.AppendLine(other);
            }
            s.AppendLine("});");
            return s.ToString();
        }
        /// <summary>
        /// Returns the body of a column templet function. It expects the caller to have declared
        /// html, id and value, and it leaves its result in html. Only the listed button types write
        /// markup. Any other type, or a null or undefined value, leaves the cell as &amp;nbsp;.
        /// </summary>
        private static string GetProcess(long lang, bool isAlertTranslate, Lanravia.Enum.GridColumnButtonType columnButtonType, string tableId, string displayName, string Name, string className, string controller, string url, string _ifStr)
        {
            StringBuilder s = new StringBuilder();
            if (string.IsNullOrWhiteSpace(className))
            {
                // With no class given, the button gets the class "edit" next to the layui button
                // classes.
                className = "edit";
            }
            // The encoders are declared here because the cell code below uses them. Redeclaring
            // them with var in the same templet is allowed.
            s.AppendLine(GetRowValueEncodeScript());
            // _ifStr is raw JavaScript evaluated per row, with d, id and value in scope. When it
            // is false the cell shows &nbsp;. It pairs with the else block added at the end.
            if (!string.IsNullOrWhiteSpace(_ifStr))
            {
                s.AppendLine("if(" + _ifStr + "){");
            }
            int showtipstime = WebConfigManager.GetConfigByCache().ShowTipsTime;
            string showtipstimestr = showtipstime < 0 ? "null" : string.Format("{0}", showtipstime);
            if (columnButtonType == Lanravia.Enum.GridColumnButtonType.Link)
            {
                // Link resolves the URL through GetItemSysWebUrl. In the browser, "{id}" and
                // "{value}" are then replaced with the row's values; a string pattern replaces
                // only the first match. For example, "Edit?id={id}" with id 7 becomes "Edit?id=7".
                url = CommonMvc.GetItemSysWebUrl(controller, url);
                s.AppendLine("if(typeof(value) != 'undefined'&&value!=null){");
                s.AppendLine("html= '<a id=\"FlexGCBTLink_" + Name + "_'+encAttr(id)+'\" href=\"'+encAttr((\"" + (url) + "\").replace(\"{id}\",id).replace(\"{value}\",value))+'\" class=\"layui-btn layui-btn-xs " + (className) + "\">" + (displayName) + "</a>';");
                s.AppendLine("}else{");
                s.AppendLine("html= '&nbsp;';");
                s.AppendLine("}");
            }
            else if (columnButtonType == Lanravia.Enum.GridColumnButtonType.NewOpenUrl)
            {
                s.AppendLine("if(typeof(value) != 'undefined'&&value!=null){");
                // NewOpenUrl uses the URL exactly as passed and opens it in a new tab.
                s.AppendLine("html= '<a id=\"FlexGCBTLink_" + Name + "_'+encAttr(id)+'\" target=\"_blank\" href=\"'+encAttr((\"" + (url) + "\").replace(\"{id}\",id).replace(\"{value}\",value))+'\" class=\"layui-btn layui-btn-xs " + (className) + "\">" + (displayName) + "</a>';");
                s.AppendLine("}else{");
                s.AppendLine("html= '&nbsp;';");
                s.AppendLine("}");
            }
            else if (columnButtonType == Lanravia.Enum.GridColumnButtonType.Operate)
            {
                // Operate posts to the API URL. Each cell carries its own inline script, which
                // binds a click handler to the button through the id "FlexGCBTOperate_<Name>_<row
                // id>".
                url = CommonMvc.GetItemSysApiUrl(controller, url);
                s.AppendLine("if(typeof(value) != 'undefined'&&value!=null){");
                s.AppendLine("html='<button type=\"button\" id=\"FlexGCBTOperate_" + Name + "_'+encAttr(id)+'\" class=\"layui-btn layui-btn-xs " + (className) + "\">" + (displayName) + "</button>'");
                s.AppendLine("+'<script language=\"javascript\" type=\"text/javascript\">'");
                s.AppendLine("+'$(document).ready(function(){'");
                s.AppendLine("+'layui.use([\"table\", \"form\"], function(){'");
                s.AppendLine("+'     var table = layui.table,form = layui.form; '");
                // While a confirmation or post is pending, the button stays disabled so a second
                // click does nothing. It is re-enabled on success, login, error and cancel; the
                // last is the second function given to TipsConfirm. The body is {"id": row id,
                // <Name>: value}, with both values escaped by encJs because they sit inside a
                // JavaScript string.
                s.AppendLine("+'$(\"#FlexGCBTOperate_" + Name + "_'+encJs(id)+'\").on(\"click\",function(){let that = $(this);if(!that.prop(\"disabled\")){that.prop(\"disabled\",true);TipsConfirm(\"" + (LangHelper.GetLang(lang, "GridSearch", "alertSureToOperateThisText", "确定对该条记录进行操作吗?", isAlertTranslate)) + "\", function(){postdata(\"" + url + "\",{\"id\":\"'+encJs(id)+'\",\"" + (Name) + "\":\"'+encJs(value)+'\"}, function(msg){if (msg.success){Alert(msg.showMessage, " + (showtipstimestr) + ", msg.content, false, \"succeed\");table.reload(\"" + tableId + "\",getOption" + tableId + "());that.prop(\"disabled\",false);}else if(msg.isNeedLogin){ OpenHtml(msg.content,\"100%\",\"100%\");that.prop(\"disabled\",false);}else{ Alert(msg.showMessage, " + (showtipstimestr) + ", msg.content, false, \"error\");that.prop(\"disabled\",false);}},true,true);},function(){that.prop(\"disabled\",false);});}return false;});'");
                s.AppendLine("+'});'");
                s.AppendLine("+'});'");
                // The closing tag is split as '</'+'script>' so that a literal closing tag never
                // appears inside the script that carries this code. Such a tag would end that
                // script block early.
                s.AppendLine("+'</'+'script>';");
                s.AppendLine("}else{");
                s.AppendLine("html= '&nbsp;';");
                s.AppendLine("}");
            }
            else if (columnButtonType == Lanravia.Enum.GridColumnButtonType.Move)
            {
                // Move posts without confirmation. It sends the stored filter values plus id and
                // "move" set to the cell value, and on success it only reloads, with no alert.
                url = CommonMvc.GetItemSysApiUrl(controller, url);
                s.AppendLine();
                s.AppendLine("if(typeof(value) != 'undefined'&&value!=null){");
                s.AppendLine("html='<button type=\"button\" id=\"FlexGCBTOperate_" + Name + "_'+encAttr(id)+'\" class=\"layui-btn layui-btn-xs " + (className) + "\">" + (displayName) + "</button>'");
                s.AppendLine("+'<script language=\"javascript\" type=\"text/javascript\">'");
                s.AppendLine("+'$(document).ready(function(){'");
                s.AppendLine("+'layui.use([\"table\", \"form\"], function(){'");
                s.AppendLine("+'     var table = layui.table,form = layui.form; '");
                s.AppendLine("+'$(\"#FlexGCBTOperate_" + Name + "_'+encJs(id)+'\").on(\"click\",function(){let that = $(this);if(!that.prop(\"disabled\")){that.prop(\"disabled\",true);postdata(\"" + url + "\",$.extend({},currentWhereValue" + tableId + ",{\"id\":\"'+encJs(id)+'\",\"move\":\"'+encJs(value)+'\"}), function(msg){if (msg.success){table.reload(\"" + tableId + "\",getOption" + tableId + "());that.prop(\"disabled\",false);}else if(msg.isNeedLogin){ OpenHtml(msg.content,\"100%\",\"100%\");that.prop(\"disabled\",false);}else{ Alert(msg.showMessage, " + (showtipstimestr) + ", msg.content, false, \"error\");that.prop(\"disabled\",false);}},true,true);}return false;});'");
                s.AppendLine("+'});'");
                s.AppendLine("+'});'");
                s.AppendLine("+'</'+'script>';");
                s.AppendLine("}else{");
                s.AppendLine("html= '&nbsp;';");
                s.AppendLine("}");
            }
            else if (columnButtonType == Lanravia.Enum.GridColumnButtonType.OpenUrl)
            {
                url = CommonMvc.GetItemSysWebUrl(controller, url);
                s.AppendLine("if(typeof(value) != 'undefined'&&value!=null){");
                // OpenUrl fills the placeholders in the browser, then embeds the result with encJs
                // as the dialog URL. The dialog callback reloads the table and re-enables the
                // button.
                s.AppendLine("var url=(\"" + url + "\").replace(\"{id}\",id).replace(\"{value}\",value);");
                s.AppendLine("html='<button type=\"button\" id=\"FlexGCBTOpenUrl_" + Name + "_'+encAttr(id)+'\" class=\"layui-btn layui-btn-xs " + (className) + "\">" + (displayName) + "</button><script language=\"javascript\" type=\"text/javascript\">$(document).ready(function(){layui.use([\"table\", \"form\"], function(){var table = layui.table,form = layui.form; $(\"#FlexGCBTOpenUrl_" + Name + "_'+encJs(id)+'\").on(\"click\",function(){let that = $(this);if(!that.prop(\"disabled\")){that.prop(\"disabled\",true);OpenTitleHtml(\"" + (displayName) + "\",\"'+encJs(url)+'\",\"100%\",\"100%\",function(){table.reload(\"" + tableId + "\",getOption" + tableId + "());that.prop(\"disabled\",false);});}return false;});});});</'+'script>';");
                s.AppendLine("}else{");
                s.AppendLine("html= '&nbsp;';");
                s.AppendLine("}");
            }
            // Closes the if(_ifStr) block opened before the type branches.
            if (!string.IsNullOrWhiteSpace(_ifStr))
            {
                s.AppendLine("}else{");
                s.AppendLine("html= '&nbsp;';");
                s.AppendLine("}");
            }
            return s.ToString();
        }
        /// <summary>
        /// Builds one layui column object literal. For example, name "Age", width 80, sortable,
        /// left-aligned gives "{field: 'Age', title: ..., width:80, escape: false, sort: true,
        /// hide: false, align: 'left'". The title is localized with the key "gridList_" + name.
        /// </summary>
        private static string GridColumn_FlexiGrid_ToJavascript(GridColumn gc, long lang, bool isGridTranslate, string langCommand)
        {
            StringBuilder s = new StringBuilder();
            s.Append("{");
            s.AppendFormat("field: '{0}'", gc.name);
            s.AppendFormat(", title: '{0}'", LangHelper.GetLang(lang, langCommand, "gridList_" + gc.name, gc.display, isGridTranslate));
            s.AppendFormat(", width:{0}", gc.width);
            s.AppendFormat(", escape: {0}", gc.escape ? "true" : "false");
            s.AppendFormat(", sort: {0}", gc.sortable ? "true" : "false");
            s.AppendFormat(", hide: {0}", gc.hide ? "true" : "false");
            s.AppendFormat(", align: '{0}'", gc.align);
            // A templet is added only when process is set. process is raw JavaScript that may
            // assign html, and the cell shows &nbsp; if it does not.
            if (!string.IsNullOrWhiteSpace(gc.process))
            {
                s.AppendLine(", templet:function(d){");
                s.Append(" var html='&nbsp;';");
                s.Append(" var id=d.ID?d.ID:(d.id?d.id:d.Id);");
                // The name goes in as a dotted property access, so it has to be a valid JavaScript
                // identifier.
                s.AppendFormat(" var value=d.{0};", gc.name);
                s.AppendLine(gc.process);
                s.AppendLine("return html;");
                s.AppendLine("}");
            }
            s.AppendLine("}");
            return s.ToString();
        }
        /// <summary>
        /// Always adds a templet, whose body GetProcess supplies. The localized column title is
        /// passed as the button text, so the header and the button show the same words.
        /// </summary>
        private static string GridColumn_FlexiGrid_ToJavascript(long lang, bool isGridTranslate, bool isAlertTranslate, string langCommand, GridColumnButton gc, string tableId)
        {
            StringBuilder s = new StringBuilder();
            s.Append("{");
            s.AppendFormat("field: '{0}'", gc.name);
            s.AppendFormat(", title: '{0}'", LangHelper.GetLang(lang, langCommand, "gridList_" + gc.name, gc.display, isGridTranslate));
            s.AppendFormat(", width:{0}", gc.width);
            s.AppendFormat(", escape: {0}", gc.escape ? "true" : "false");
            s.AppendFormat(", sort: {0}", gc.sortable ? "true" : "false");
            s.AppendFormat(", hide: {0}", gc.hide ? "true" : "false");
            s.AppendFormat(", align: '{0}'", gc.align);
            s.AppendLine(", templet:function(d){");
            s.Append(" var html='&nbsp;';");
            s.Append(" var id=d.ID?d.ID:(d.id?d.id:d.Id);");
            s.AppendFormat(" var value=d.{0};", gc.name);
            s.AppendLine(GetProcess(lang, isAlertTranslate, gc.ColumnButtonType, tableId, LangHelper.GetLang(lang, langCommand, "gridList_" + gc.name, gc.display, isGridTranslate), gc.name, gc.className, gc.Controller, gc.Url, gc.ifStr));
            s.AppendLine("return html;");
            s.AppendLine("}");
            s.AppendLine("}");
            return s.ToString();
        }
        /// <summary>
        /// Draws the cell as a layui switch checkbox. Clicking it posts the opposite of the
        /// rendered value to the API URL, and on success the table reloads.
        /// </summary>
        private static string GridColumn_FlexiGrid_ToJavascript(long lang, bool isGridTranslate, bool isAlertTranslate, string langCommand, GridColumnSwitch gc, string tableId)
        {
            StringBuilder s = new StringBuilder();
            s.Append("{");
            s.AppendFormat("field: '{0}'", gc.name);
            s.AppendFormat(", title: '{0}'", LangHelper.GetLang(lang, langCommand, "gridList_" + gc.name, gc.display, isGridTranslate));
            s.AppendFormat(", width:{0}", gc.width);
            s.AppendFormat(", escape: {0}", gc.escape ? "true" : "false");
            s.AppendFormat(", sort: {0}", gc.sortable ? "true" : "false");
            s.AppendFormat(", hide: {0}", gc.hide ? "true" : "false");
            s.AppendFormat(", align: '{0}'", gc.align);
            s.AppendLine(", templet:function(d){");
            s.Append(" var id=d.ID?d.ID:(d.id?d.id:d.Id);");
            s.AppendFormat(" var value=d.{0};", gc.name);
            s.AppendLine(GetRowValueEncodeScript());
            if (!string.IsNullOrWhiteSpace(gc.ifStr))
            {
                s.AppendLine("if(" + gc.ifStr + "){");
            }
            s.Append(" return '");
            // The prefix joins the table id, the column name and a random part from
            // NumberHelper.RndNum(4). The row id then completes the element id, so the script
            // below finds exactly this cell's checkbox.
            string switchId = "FlexGCBTO_" + tableId + "_" + gc.name + "_" + NumberHelper.RndNum(4) + "_";
            // A truthy value renders the switch checked. Because the row id goes into an
            // attribute, it is escaped with encAttr.
            s.Append("<input type=\"checkbox\"  id=\"" + (switchId) + "'+encAttr(id)+'\" value=\"true\" lay-skin=\"switch\" '+(value?'checked=\"checked\"':'')+' />'");
            s.Append("+'<script language=\"javascript\" type=\"text/javascript\">'");
            s.Append("+'$(document).ready(function(){'");
            s.Append("+'layui.use([\"table\", \"form\"], function(){'");
            s.Append("+'     var table = layui.table,form = layui.form; '");
            int showtipstime = WebConfigManager.GetConfigByCache().ShowTipsTime;
            string showtipstimestr = showtipstime < 0 ? "null" : string.Format("{0}", showtipstime);
            string url = CommonMvc.GetItemSysApiUrl(gc.Controller, gc.Url);
            // The click is delegated from the checkbox's parent to .layui-form-switch because
            // layui form draws the visible switch as a separate element next to the hidden
            // checkbox. status is the negation of the value at render time, so the server gets the
            // requested new state; the row redraws from server data on reload.
            // off() first: layui's tip for a cut-off cell copies the cell with this script, whose
            // second run finds the same parent by id and would bind a second post.
            s.Append("+'$(\"#" + (switchId) + "'+encJs(id)+'\").parent().off(\"click\",\".layui-form-switch\").on(\"click\",\".layui-form-switch\",function(){postdata(\"" + url + "\",$.extend({},{},{\"id\":\"'+encJs(id)+'\",\"status\":'+(!value)+'}), function(msg){if (msg.success){table.reload(\"" + tableId + "\",getOption" + tableId + "());}else if(msg.isNeedLogin){ OpenHtml(msg.content,\"100%\",\"100%\");}else{ Alert(msg.showMessage, " + (showtipstimestr) + ", msg.content, false, \"error\");}},true,true);return false;});'");
            s.Append("+'});'");
            s.Append("+'});'");
            s.Append("+'</'+'script>';");
            // When ifStr is false, the cell shows &nbsp; in place of the switch.
            if (!string.IsNullOrWhiteSpace(gc.ifStr))
            {
                s.AppendLine("}else{");
                s.AppendLine("return '&nbsp;';");
                s.AppendLine("}");
            }
            // The first brace closes the templet function and the second closes the column object.
            s.AppendLine("}");
            s.AppendLine("}");
            return s.ToString();
        }
        private static string GetRowValueEncodeScript()
        {
            return " var encAttr=function(v){return String(v).replace(/&/g,'&amp;').replace(/\"/g,'&quot;').replace(/'/g,'&#39;').replace(/</g,'&lt;').replace(/>/g,'&gt;');};"
                + " var encJs=function(v){return JSON.stringify(String(v)).slice(1,-1).replace(/</g,'\\\\u003c');};";
        }
        /// <summary>
        /// FlexiGrid pages need the same script set as the general LayUI list.
        /// </summary>
        private static MyDictionary<string, ScriptType> Get_FlexiGrid_RequiredScriptList()
        {
            return Get_LayUI_RequiredScriptList();
        }
        #endregion
        #region TableTree
        /// <summary>
        /// An extension entry point that only forwards to ToHtml.
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.TreeTable c)
        {
            return ToHtml(c);
        }
        /// <summary>
        /// Pairs the scripts the page must load with the generated HTML. The fixed tree-table list
        /// is combined with the dynamic scripts collected while generating, through
        /// Lanravia_AddRangeOrCover.
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.TreeTable c)
        {
            MyDictionary<string, ScriptType> dysc = new MyDictionary<string, ScriptType>();
            string output = Get_TreeTable_ToHtml(c, out dysc);
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_TreeTable_RequiredScriptList().Lanravia_AddRangeOrCover(dysc), output);
        }
        /// <summary>
        /// A null context returns an empty string and an empty script list, so callers always get a
        /// non-null dysc.
        /// </summary>
        private static string Get_TreeTable_ToHtml(UIContextBase.TreeTable c, out MyDictionary<string, ScriptType> dysc, int height = 0, string other = "")
        {
            dysc = new MyDictionary<string, ScriptType>();
            if (c != null)
            {
                StringBuilder s = new StringBuilder();
                //生成Html
                string tableId = c.GetFunTableId();
                string javascript = Get_TreeTable_JavaScript(c, out dysc, height, other);
                s.Append(javascript);
                // The script is written before the hidden table element. The id and lay-filter are
                // both set to the same table id.
                s.AppendFormat("<table class=\"layui-hide\" id=\"{0}\" lay-filter=\"{0}\"></table>", tableId);
                return s.ToString();
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Builds the language key prefix as controller_url_Grid. For example, controller "User"
        /// with url "List" gives "User_List_Grid".
        /// </summary>
        private static string getLangCommand(this UIContextBase.TreeTable c)
        {
            return c.controller + "_" + c.url + "_Grid";
        }
        #endregion
    }
}
