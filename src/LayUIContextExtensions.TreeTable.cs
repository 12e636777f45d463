/*
 * Turns a TreeTable description into the HTML and browser script for a layui treeTable grid with a
 * filter form, a toolbar and per-row buttons. Get_TreeTable_JavaScript writes a getWhere function
 * that collects filter values and a getOption function that builds the render and reload options.
 * It renders the table, then adds the toolbar handler from Get_TreeTable_ButtonJavaScript, and
 * places the filter form and toolbar template after the script. Columns come from the
 * GridColumn_TreeTable_ToJavascript overloads, and button columns get their templet body from
 * GetTreeTableProcess. All this script shares page variables whose names end in the table id, such
 * as getOption, getWhere, currentWhereValue, tableCurrent_ and tableScrollTop_.
 */
using Lanravia.Enum;
using System;
using System.Linq;
using System.Text;
using System.Web;
using static Lanravia.UIContextBase;

namespace Lanravia
{
    public static partial class LayUIContextExtensions
    {
        /// <summary>
        /// Returns one string: the jQuery-wrapped table script followed by the filter-form and
        /// toolbar-template HTML. The other argument is passed on unchanged to
        /// Get_TreeTable_ButtonJavaScript and ends up inside the toolbar event handler.
        /// </summary>
        private static string Get_TreeTable_JavaScript(TreeTable c, out MyDictionary<string, ScriptType> dysc, int height = 0, string other = "")
        {
            // Created before any branch, so the out parameter is an empty dictionary when there
            // are no search fields.
            dysc = new MyDictionary<string, ScriptType>();
            // js collects the script; its first part is getWhere{id}, which returns an object
            // literal that stays open until the closing written after the filter loop.
            var js = new StringBuilder();
            var tableID = c.GetFunTableId();
            // The doubled brace is a format escape, so table id t1 yields getWhere t1=function(){
            // with a single brace. With no search fields, getWhere returns an empty object.
            js.AppendFormat("getWhere{0}=function(){{", tableID);
            js.AppendLine("return {");

            // Holds the HTML that is placed after the script in the return value; the toolbar
            // template is also added to it further down.
            StringBuilder Filters = new StringBuilder();
            if (c.GridSearchList != null && c.GridSearchList.Count > 0)
            {
                //查询
                Filters.AppendFormat("<blockquote class=\"layui-elem-quote\" style=\"margin-bottom: 5px;padding:5px 5px 5px 5px;\" id=\"{0}_shaixuanBox\">", tableID);
                Filters.AppendFormat("<form name=\"form1\" id=\"form1\" lay-filter=\"{0}_shaixuanForm\" class=\"layui-form\">", tableID);
                Filters.Append("<div class=\"layui-row layui-col-space10\" style=\"height:auto !important;height:36px;min-height:36px;line-height:36px;\">");
                // Counts the filters already written, so commas go only between getWhere entries;
                // three filters give a,b,c with no leading or trailing comma.
                int ii = 0;
                foreach (var child in c.GridSearchList)
                {
                    // The prefix c.tableId + "_" is also passed to JsGetValue below, so the value
                    // reader looks for the same element ids the control was rendered with.
                    var crl = child.ToControl(getLangCommand(c), c.Language, c.ListSearchTranslate, c.tableId + "_");
                    var crljs = ToLayHtml(crl);
                    // Scripts that the filter controls need are merged into dysc through
                    // Lanravia_AddRangeOrCover, and the caller receives them through the out
                    // parameter.
                    dysc.Lanravia_AddRangeOrCover(crljs.Key);
                    // A filter whose doNetControl is Default is hidden with layui-hide, but it is
                    // still in the form and still adds its value to getWhere.
                    Filters.AppendFormat("<div class=\"layui-col-xs6 layui-col-sm4 layui-col-md3 layui-col-lg1 {0}\">", child.doNetControl == Lanravia.Enum.DoNetControl.Default ? "layui-hide" : "");
                    Filters.Append("<div class=\"layui-input-block\" style=\"margin-left:0px;\">");
                    Filters.Append(crljs.Value);
                    Filters.Append("</div>");
                    Filters.Append("</div>");
                    // Extra script for this filter is wrapped as a jQuery block and placed right
                    // after the control markup.
                    if (!string.IsNullOrWhiteSpace(child.AppendJs))
                    {
                        Filters.Append(ScriptHelper.GetJqueryScript(child.AppendJs, ""));
                    }

                    // Adds the separating comma before every filter value after the first.
                    if (ii > 0)
                    {
                        js.Append(",");
                    }
                    js.AppendLine(crl.JsGetValue(c.tableId + "_"));

                    ii++;
                }

                Filters.Append("<div class=\"layui-col-xs12 layui-col-sm6 layui-col-md3 layui-col-lg2\">");
                Filters.Append("<div class=\"layui-input-block\" style=\"margin-left:0px;\">");

                // The id btnupdate{tableID} is the one the click binding below attaches to.
                Filters.Append("<input type=\"button\" class=\"layui-btn\" id=\"btnupdate" + tableID + "\" name=\"btnupdate" + tableID + "\" value=\"筛选\" submitForm=\"1\" />" + Environment.NewLine);
                Filters.Append("<button type=\"reset\" class=\"layui-btn layui-btn-primary\">重置</button>");

                Filters.Append("</div>");
                Filters.Append("</div>");
                Filters.Append("</div>");
                Filters.Append("</form>");

                Filters.Append("</blockquote>");

                // The click handler first saves the filter values in currentWhereValue and sets
                // the page back to 1, then saves the scroll offset and reloads. tableCurrent_ must
                // be reset before getOption runs, because getOption reads it for page.curr. Called
                // with no argument, getOption returns only the reload options.
                Filters.Append(ScriptHelper.GetJqueryScript(ScriptHelper.GetBindScript("#btnupdate" + tableID, "click", new StringBuilder()
                    .AppendLine("layui.use([\"treeTable\", \"form\"], function(){")
                    .AppendLine("var table = layui.treeTable,form = layui.form; ")
                    .AppendFormat("currentWhereValue{0}=getWhere{0}();", tableID)
                    .AppendLine()
                    .AppendFormat("tableCurrent_{0}=1;", tableID)
                    .AppendLine()
                    .AppendLine("tableScrollTop_" + tableID + "=$('.layui-table-view[lay-id=\"" + tableID + "\"] .layui-table-main').scrollTop();")
                    .AppendFormat("table.reload('{0}',getOption{0}());", tableID)
                    .AppendLine()
                    .AppendLine("});").ToString(), false, 0), ""));
            }
            // Closes the object literal and the getWhere function opened at the top, whether or
            // not any filters were written.
            js.AppendLine("};}");

            js.AppendLine("layui.use(['treeTable', 'form'], function(){");
            js.AppendLine("     var table = layui.treeTable,form = layui.form; ");
            // getOption always builds url, tree, page and where. The full first-render settings
            // are added only when isFirst is true, so reload calls (no argument) keep the layout
            // set by the first render.
            js.AppendLine("getOption" + tableID + " =function (isFirst){");
            js.Append(" var data= {");
            // The data URL comes from CommonMvc.GetItemSysApiUrl and is passed through UI.Replace
            // before going inside the single-quoted JS string.
            js.AppendFormat("url: '{0}'", UI.Replace(CommonMvc.GetItemSysApiUrl(c.controller, c.url)));
            // Booleans are lowercased so they become JS literals (True becomes true). The id,
            // parent-id and open field names are inserted inside quotes without any conversion.
            js.Append(",tree: {")
                .AppendFormat("iconIndex: {0},", c.IconIndex)
                .AppendFormat("isPidData: {0},", c.IsPidData.ToString().ToLower())
                .AppendFormat("onlyIconControl: {0},", c.OnlyIconControl.ToString().ToLower())
                .AppendFormat("openName: '{0}',", c.OpenName)
                .AppendFormat("idName: '{0}',", c.IdName)
                .AppendFormat("pidName: '{0}'", c.PidName)
                .AppendLine("}");
            // On reload, the page is tableCurrent_, which the done callback updates. A plain
            // refresh therefore stays on the current page, while the filter button has already set
            // it back to 1.
            if (c.usePager)
            {
                js.Append(",page: {'curr':tableCurrent_" + tableID + "}");
            }
            else
            {
                js.Append(",page: false ");
            }

            js.AppendLine("};");
            // Sets where on the options object on every call, so each render, refresh and reload
            // posts the current filter values.
            js.AppendLine("$(data).attr('where',getWhere" + tableID + "());");
            js.AppendLine(" if(isFirst==true){");
            js.AppendLine(" data=$.extend(data, {");
            // elem, title, toolbar, height and the settings that follow are only merged in on the
            // first render.
            js.AppendFormat("         elem: '{0}'", c.GetJqueryTableId());

            js.AppendFormat("         ,title: '{0}'", UI.Replace(c.Title));
            //自定义头部工具栏，支持工具模板
            if (c.GridButtonList != null && c.GridButtonList.Count > 0)
            {
                // Points to the text/html template with the same id that is added to Filters
                // further down when there are toolbar buttons.
                js.AppendFormat("         ,toolbar: '#test-table-toolbar-{0}'", tableID);
            }
            if (c.GridSearchList != null && c.GridSearchList.Count > 0)
            {
                // With a filter form, the grid height is reduced by 54 pixels so the form fits
                // above the grid.
                js.AppendLine("         ,height: 'full-54'");
            }
            else
            {
                js.AppendLine("         ,height: 'full-0'");
            }

            js.AppendLine("         ,cellMinWidth: 30");
            js.AppendLine("         ,loading: true");

            if (c.usePager)
            {
                // The first render uses 20 rows per page and offers the listed sizes; later
                // reloads only send curr.
                js.AppendLine(",page: {'curr':tableCurrent_" + tableID + ",'limit':20,'limits':[10, 20, 30, 40, 50,100,500,1000,2000]}");
            }
            else
            {
                js.AppendLine(",page: false ");
            }

            js.AppendLine("         ,even: true");
            js.AppendLine("         ,size: 'sm'");
            js.AppendLine("         ,autoSort: false");
            js.AppendLine("         ,method: 'post'");
            js.AppendLine("         ,dataType: 'json'");
            js.AppendLine("         ,contentType: 'application/x-www-form-urlencoded'");
            // The two custom toolbar icons raise LAYTABLE_EXPORT_Excel (only when isExcel is set)
            // and LAYTABLE_REFRESH; Get_TreeTable_ButtonJavaScript handles both events.
            js.AppendLine("         ,defaultToolbar: ['filter', 'print'");
            if (c.isExcel)
            {
                js.AppendLine("         ,{title: '导出Excel',layEvent: 'LAYTABLE_EXPORT_Excel',icon: 'layui-icon-export'}");
            }
            js.AppendLine("         ,{title: '刷新',layEvent: 'LAYTABLE_REFRESH',icon: 'layui-icon-refresh'}");
            js.AppendLine("         ]");
            // The page number is posted as page and the page size as rp; the Excel export in the
            // toolbar handler uses the same names.
            js.AppendLine("         ,request: {");
            js.AppendLine("pageName: 'page'");
            js.AppendLine(", limitName: 'rp'");
            js.AppendLine("}");
            js.AppendLine(",parseData: function(res){"); //将原始数据解析成 table 组件所规定的数据，res即为原始返回的数据
            // The server reply carries success, showMessage and content; rows and total are read
            // from content only on success. Every branch returns code 0, so a failed load shows an
            // empty grid with the message rather than a table error.
            js.AppendLine("   if (res.success) {");
            js.AppendLine("     return {'code': 0,'msg': res.showMessage,'count': res.content.total,'data': res.content.rows};");
            // When a login is needed, content is opened full-screen, and the callback passed to
            // OpenHtml saves the scroll offset and reloads the table.
            js.AppendLine("   }else if (res.isNeedLogin){");
            js.AppendLine("	      OpenHtml(res.content,\"100%\",\"100%\"");
            js.AppendLine("	      ,function(){");
            js.AppendLine("tableScrollTop_" + tableID + "=$('.layui-table-view[lay-id=\"" + tableID + "\"] .layui-table-main').scrollTop();");
            js.AppendFormat("     table.reload('{0}',getOption{0}());", tableID);
            js.AppendLine("	      });");
            js.AppendLine("     return {'code': 0,'msg': res.showMessage,'count': 0,'data':[]};");
            js.AppendLine("   }else{");
            js.AppendLine("     return {'code': 0,'msg': res.showMessage,'count': 0,'data':[]};");
            js.AppendLine("   }");
            js.AppendLine(" }");
            // The initial sort field is sortName after UI.Replace, and the direction is desc or
            // asc depending on sortOrderDesc.
            js.AppendLine("         ,initSort: {field: ");

            js.AppendFormat("'{0}', type:", UI.Replace(c.sortName));
            if (c.sortOrderDesc)
            {
                js.Append("\"desc\"");
            }
            else
            {
                js.Append("\"asc\"");
            }
            js.AppendLine("} ");
            js.AppendLine("         ,cols: [[ ");
            // The checkbox column comes first, so every later column is written with a leading
            // comma.
            js.AppendLine("             {'type':'checkbox','minWidth':30,'width':30,'fixed':false,'align':'center'}");

            //列表
            if (c.GridColumnList != null)
            {
                for (int i = 0; i < c.GridColumnList.Count; i++)
                {
                    GridColumnBase gc = c.GridColumnList[i];

                    js.Append(",");
                    // Switch and Button columns go to the overloads that take GridColumnSwitch or
                    // GridColumnButton and the table id. All other column types are cast to
                    // GridColumn.
                    if (gc.GetColumnType() == GridColumnType.Switch)
                    {
                        //开关
                        js.Append(GridColumn_TreeTable_ToJavascript(c.Language, c.ListGridTranslate,
                            c.AlertTranslate,
                            getLangCommand(c), (GridColumnSwitch)gc, tableID));
                    }
                    else if (gc.GetColumnType() == GridColumnType.Button)
                    {
                        //按钮
                        js.Append(GridColumn_TreeTable_ToJavascript(c.Language, c.ListGridTranslate,
                            c.AlertTranslate,
                            getLangCommand(c), (GridColumnButton)gc, tableID));
                    }
                    else
                    {
                        js.Append(GridColumn_TreeTable_ToJavascript((GridColumn)gc, c.Language, c.ListGridTranslate, getLangCommand(c)));
                    }
                }
            }
            //头部按钮
            if (c.GridButtonList != null && c.GridButtonList.Count > 0)
            {
                // The toolbar template is written to Filters, not to the script. Each button's
                // name is also its lay-event, which is the cmd value the toolbar handler compares
                // against.
                Filters.AppendFormat("<script type=\"text/html\" id=\"test-table-toolbar-{0}\">", tableID);
                Filters.AppendLine("<div class=\"layui-btn-container\">");
                for (int i = 0; i < c.GridButtonList.Count; i++)
                {
                    GridButton gb = c.GridButtonList[i];
                    Filters.AppendFormat("<button name=\"{0}\" class=\"layui-btn layui-btn-sm {1}\" lay-event=\"{0}\">{2}</button>", gb.name, gb.bclass, gb.displayname);
                }
                Filters.AppendLine("  </div>");
                Filters.AppendLine("  </script>");
            }
            js.AppendLine("         ]]");
            // After each load, done stores the current page and clears and disables the checkbox
            // of any row flagged flex_check_disabled. It then re-renders form controls and
            // restores the scroll offset saved before the reload.
            js.AppendLine("         ,done: function(res, curr, count){ ");
            js.AppendFormat("             tableCurrent_{0}=curr;", tableID);
            js.AppendLine();
            js.AppendLine("             for (var i in res.data) {");
            js.AppendLine("                 var item = res.data[i];");
            js.AppendLine("                 if(item.flex_check_disabled ==true) {");
            js.AppendLine("                     $('tr[data-index=' + i + '] input[type=\"checkbox\"]').prop('disabled', true);");
            js.AppendLine("                     $('tr[data-index=' + i + '] input[type=\"checkbox\"]').prop('checked', false);");
            js.AppendLine("                 }");
            js.AppendLine("             }");
            js.AppendLine("             form.render();");
            js.AppendLine("             $('.layui-table-view[lay-id=\"" + tableID + "\"] .layui-table-main').scrollTop(tableScrollTop_" + tableID + ");");
            js.AppendLine("         }");
            js.AppendLine("     });");
            js.AppendLine("}");
            js.AppendLine(" return data;");
            js.AppendLine("};");
            // tableObj_ is declared inside this layui.use callback. The toolbar handler added next
            // uses it for checkStatus, so it has to be written in the same callback, after this
            // line.
            js.AppendLine("var tableObj_" + tableID + "=table.render(getOption" + tableID + "(true));");

            js.AppendLine(Get_TreeTable_ButtonJavaScript(c, other));

            js.AppendLine("});");
            // The wrapper declares the shared variables before the script runs, with tableCurrent_
            // at 1 and tableScrollTop_ at 0, and the filter and toolbar HTML follows the script.
            return ScriptHelper.GetJqueryScript(js.ToString(), "var getOption" + tableID + ",getWhere" + tableID + ",currentWhereValue" + tableID + ",tableCurrent_" + tableID + "=1,tableScrollTop_" + tableID + "=0;") + Filters.ToString();
        }

        /// <summary>
        /// 仅用于 TreeTable 获取按钮区Javascript
        /// </summary>
        /// <param name="c"></param>
        /// <param name="other"></param>
        /// <returns></returns>
        private static string Get_TreeTable_ButtonJavaScript(TreeTable c, string other = "")
        {
            // Returns the body of a toolbar listener for the table id. It expects table,
            // getOption, getWhere, tableObj_ and the scroll variable to be in scope where it is
            // inserted.
            var js = new StringBuilder();
            var tableID = c.GetFunTableId();
            js.AppendFormat("table.on('toolbar({0})', function(obj){{", tableID);
            js.AppendLine();

            // data is the list of checked rows; the branches below use its length and map over it
            // to get row ids.
            js.AppendLine(" var data = tableObj_" + tableID + ".checkStatus(false);");

            //按钮操作
            js.AppendLine(" var cmd = obj.event;");
            // The scroll offset is saved before any command, so a reload from any branch can
            // restore it in the done callback.
            js.AppendLine("tableScrollTop_" + tableID + "=$('.layui-table-view[lay-id=\"" + tableID + "\"] .layui-table-main').scrollTop();");
            // The branches are joined by else if: each block ends with } and the next one starts
            // with else if, so they must stay in this order with nothing in between.
            js.AppendLine("if(cmd==\"LAYTABLE_REFRESH\"){");
            js.AppendFormat("table.reload('{0}',getOption{0}());", tableID);
            js.AppendLine();
            js.Append("}");

            //导出Excel
            js.AppendLine("else if(cmd==\"LAYTABLE_EXPORT_Excel\"){");
            // The export parameters are excel=true, the current page and page size, and the
            // checked row ids joined by commas in flexIDs. Each id is ID, id or Id, the first that
            // is truthy. The filter values are merged last, so a filter field with the same name
            // overrides these keys. For checked rows with ID 3 and 7, flexIDs is "3,7".
            js.Append("var param=$.extend({},");
            js.Append("{'excel':true,'page':obj.config.page.curr,'rp':obj.config.page.limit,'flexIDs':data.map(function(obj,index){return obj.ID?obj.ID:(obj.id?obj.id:obj.Id);}).join(',')},");
            js.AppendFormat("getWhere{0}());", tableID);

            js.AppendLine("var inputs = '';");
            // Adds the script returned by GetRowValueEncodeScript, which must define the encAttr
            // used below to encode hidden-input names and values.
            js.AppendLine(GetRowValueEncodeScript());
            js.AppendLine("$.each(param,function(name,value) {");
            js.AppendLine("	inputs += '<input type=\"hidden\" name=\"' + encAttr(name) + '\" value=\"' + encAttr(value) + '\" />';");
            js.AppendLine("});");
            // A temporary form posts the parameters to the same API URL as the grid, in a new
            // window, and is removed right after submit.
            js.AppendLine("$('<form action=\"" + UI.Replace(CommonMvc.GetItemSysApiUrl(c.controller, c.url)) + "\" method=\"post\" target=\"_blank\">' + inputs + '</form>').appendTo('body').submit().remove();");

            js.AppendLine();
            js.Append("}");


            //查询
            js.AppendLine("else if(cmd==\"LAYTABLE_SEARCH\"){");
            // LAYTABLE_SEARCH shows or hides the filter box. When the box is shown, the current
            // filter values are saved to currentWhereValue.
            js.AppendFormat("if($('#{0}_shaixuanBox').hasClass('layui-hide'))", tableID);
            js.AppendLine("{");
            js.AppendFormat("$('#{0}_shaixuanBox').removeClass('layui-hide');", tableID);
            js.AppendLine();
            js.AppendFormat("currentWhereValue{0}=getWhere{0}();", tableID);
            js.AppendLine();
            js.AppendLine("}else{");
            js.AppendFormat("$('#{0}_shaixuanBox').addClass('layui-hide');", tableID);
            js.AppendLine();
            js.AppendLine("}");

            js.AppendLine("}");

            // Each configured button adds one else if on its name, which must equal the lay-event
            // written in the toolbar template. A button type that matches no branch gets an empty
            // block.
            if (c.GridButtonList != null)
            {
                //重新载入
                for (int i = 0; i < c.GridButtonList.Count; i++)
                {
                    GridButton gb = c.GridButtonList[i];
                    js.Append("else if(cmd==\"" + gb.name + "\"){");
                    if (gb.GridButtonType == GridButtonType.Link)
                    {
                        // Link buttons go to the web URL, whatever rows are checked.
                        js.AppendLine("        window.location.href = \"" + CommonMvc.GetItemSysWebUrl(gb.Controller, gb.Url) + "\";");
                    }
                    else if (gb.GridButtonType == GridButtonType.Multiple)
                    {
                        // Multiple needs at least one checked row. After confirmation it posts the
                        // ids joined by commas as id, then shows an alert and reloads on success,
                        // or opens the login content when the server asks for it.
                        js.AppendLine("        if (data.length == 0)");
                        js.AppendLine("        {");
                        js.AppendLine("            Alert(\"请选择要操作的数据！\", 3,null,false,\"error\");");
                        js.AppendLine("        }");
                        js.AppendLine("        else");
                        js.AppendLine("        {");
                        js.AppendLine("            TipsConfirm('确定对这 ' + data.length + ' 条记录进行操作吗?', function(){");
                        js.AppendLine("                var ids =data.map(function(obj,index){return obj.ID?obj.ID:(obj.id?obj.id:obj.Id);}).join(','); ");
                        js.AppendLine("                var dat = {\"id\":ids};");
                        js.AppendLine("                postdata(\"" + CommonMvc.GetItemSysApiUrl(gb.Controller, gb.Url) + "\",dat, function(msg){");
                        js.AppendLine("                    if (msg.success)");
                        js.AppendLine("                    {");
                        js.AppendLine("                        Alert(msg.showMessage, 3, msg.content, false, \"succeed\");");
                        js.AppendFormat("                        table.reload('{0}',getOption{0}());", tableID);
                        js.AppendLine("                    }else if(msg.isNeedLogin){ ");
                        js.AppendLine("	                       window.OpenHtml(msg.content,\"100%\",\"100%\");");
                        js.AppendLine("                    }else{ ");
                        js.AppendLine("                       Alert(msg.showMessage, 3, msg.content, false, \"error\");");
                        js.AppendLine("                    }");
                        js.AppendLine("                },true,true)");
                        js.AppendLine("            },null);");
                        js.AppendLine("         }");
                    }
                    else if (gb.GridButtonType == GridButtonType.Single)
                    {
                        // Single rejects zero rows and more than one row; otherwise it posts the
                        // one id the same way as Multiple.
                        js.AppendLine("        if (data.length == 0)");
                        js.AppendLine("        {");
                        js.AppendLine("            Alert(\"请选择要操作的数据！\", 3,null,false,\"error\");");
                        js.AppendLine("        }");
                        js.AppendLine("        else if (data.length >1)");
                        js.AppendLine("        {");
                        js.AppendLine("            Alert(\"同时仅可操作一条数据！\", 3,null,false,\"error\");");
                        js.AppendLine("        }");
                        js.AppendLine("        else");
                        js.AppendLine("        {");
                        js.AppendLine("            TipsConfirm('确定对该条记录进行操作吗?', function(){");
                        js.AppendLine("                var ids =data.map(function(obj,index){return obj.ID?obj.ID:(obj.id?obj.id:obj.Id);}).join(','); ");
                        js.AppendLine("                var dat = {\"id\":ids};");
                        js.AppendLine("                postdata(\"" + CommonMvc.GetItemSysApiUrl(gb.Controller, gb.Url) + "\",dat, function(msg){");
                        js.AppendLine("                    if (msg.success)");
                        js.AppendLine("                    {");
                        js.AppendLine("                        Alert(msg.showMessage, 3, msg.content, false, \"succeed\");");
                        js.AppendFormat("                        table.reload('{0}',getOption{0}());", tableID);
                        js.AppendLine("                    }else if(msg.isNeedLogin){ ");
                        js.AppendLine("	                       window.OpenHtml(msg.content,\"100%\",\"100%\");");
                        js.AppendLine("                    }else{ ");
                        js.AppendLine("                        Alert(msg.showMessage, 3, msg.content, false, \"error\");");
                        js.AppendLine("                    }");
                        js.AppendLine("                },true,true)");
                        js.AppendLine("            },null);");
                        js.AppendLine("         }");
                    }
                    else if (gb.GridButtonType == GridButtonType.Operate)
                    {
                        // Operate ignores the checked rows and, after confirmation, posts the
                        // current filter values saved in currentWhereValue.
                        js.AppendLine("        TipsConfirm('确定进行该操作吗?', function(){");
                        js.AppendFormat("            currentWhereValue{0}=getWhere{0}();", tableID);
                        js.AppendLine();
                        // Extending into a new empty object posts a copy, so the post never adds
                        // fields to the shared currentWhereValue.
                        js.AppendLine("            var dat = $.extend({},{},currentWhereValue" + tableID + ");");
                        js.AppendLine("            postdata(\"" + CommonMvc.GetItemSysApiUrl(gb.Controller, gb.Url) + "\",dat, function(msg){");
                        js.AppendLine("                if (msg.success)");
                        js.AppendLine("                {");
                        js.AppendLine("                    Alert(msg.showMessage, 3, msg.content, false, \"succeed\");");
                        js.AppendFormat("                  table.reload('{0}',getOption{0}());", tableID);
                        js.AppendLine("                }else if(msg.isNeedLogin){ ");
                        js.AppendLine("	                   window.OpenHtml(msg.content,\"100%\",\"100%\");");
                        js.AppendLine("                }else{ ");
                        js.AppendLine("                    Alert(msg.showMessage, 3, msg.content, false, \"error\");");
                        js.AppendLine("                }");
                        js.AppendLine("            },true,true)");
                        js.AppendLine("        },null);");
                    }
                    else if (gb.GridButtonType == GridButtonType.OpenUrl)
                    {
                        // OpenUrl opens the web URL in a full-size dialog titled with the button's
                        // display name and reloads the table in the dialog's callback.
                        js.AppendLine("	      OpenTitleHtml(\"" + gb.displayname + "\",\"" + CommonMvc.GetItemSysWebUrl(gb.Controller, gb.Url) + "\",\"100%\",\"100%\"");
                        js.AppendLine("	      ,function(){");
                        js.AppendFormat("     table.reload('{0}',getOption{0}());", tableID);
                        js.AppendLine("	      });");
                    }
                    else if (gb.GridButtonType == GridButtonType.OpenUrlWithSingle)
                    {
                        // OpenUrlWithSingle needs exactly one checked row. It adds &fgid= and that
                        // row's id to the URL returned by IPUrlHelper.SetRequest and opens it in
                        // an 80% dialog.
                        js.AppendLine("        if (data.length == 0)");
                        js.AppendLine("        {");
                        js.AppendLine("            Alert(\"请选择要操作的数据！\", 3,null,false,\"error\");");
                        js.AppendLine("        }");
                        js.AppendLine("        else if (data.length >1)");
                        js.AppendLine("        {");
                        js.AppendLine("            Alert(\"同时仅可操作一条数据！\", 3,null,false,\"error\");");
                        js.AppendLine("        }");
                        js.AppendLine("        else");
                        js.AppendLine("        {");

                        js.AppendLine("            var ids =data.map(function(obj,index){return obj.ID?obj.ID:(obj.id?obj.id:obj.Id);}).join(','); ");

                        js.AppendLine("	           OpenTitleHtml(\"" + gb.displayname + "\",\"" + IPUrlHelper.SetRequest(CommonMvc.GetItemSysWebUrl(gb.Controller, gb.Url), "1", "1") + "&fgid=\"+ids,\"80%\",\"80%\"");
                        js.AppendLine("	      ,function(){");
                        js.AppendFormat("     table.reload('{0}',getOption{0}());", tableID);
                        js.AppendLine("	      });");
                        js.AppendLine("        }");
                    }
                    js.Append("}");
                }
            }

            // The other text is added after the whole if/else chain, so it runs for every toolbar
            // event once the matching branch has run.
            if (!string.IsNullOrWhiteSpace(other))
            {
                js.AppendLine(other);
            }

            js.AppendLine("});");
            return js.ToString();
        }

        /// <summary>
        /// 仅用于树形表的操作列生成方式
        /// </summary>
        /// <param name="columnButtonType"></param>
        /// <param name="tableId"></param>
        /// <param name="displayName"></param>
        /// <param name="Name"></param>
        /// <param name="className"></param>
        /// <param name="controller"></param>
        /// <param name="url"></param>
        /// <param name="_ifStr"></param>
        /// <returns></returns>
        private static string GetTreeTableProcess(long lang, bool isAlertTranslate, GridColumnButtonType columnButtonType, string tableId, string displayName, string Name, string className, string controller, string url, string _ifStr)
        {
            // Emits a templet body that assumes html, id and value are already declared. It sets
            // html to the button markup, or to &nbsp; when value is undefined or null, or when
            // _ifStr is false.
            var sb = new StringBuilder();
            // An empty or whitespace class name falls back to edit.
            if (string.IsNullOrWhiteSpace(className))
            {
                className = "edit";
            }
            sb.AppendLine("var encHtml=function(s){return String(s).replace(/&/g,'&amp;').replace(/</g,'&lt;').replace(/>/g,'&gt;').replace(/\"/g,'&quot;').replace(/'/g,'&#39;');};");
            sb.AppendLine("var encJs=function(s){return JSON.stringify(String(s)).slice(1,-1).replace(/'/g,'\\\\u0027').replace(/</g,'\\\\u003c').replace(/>/g,'\\\\u003e');};");
            if (!string.IsNullOrWhiteSpace(_ifStr))
            {
                // _ifStr is inserted as a raw JS condition and evaluated for each row, with d, id,
                // value and html in scope.
                sb.AppendLine("if(" + _ifStr + "){");
            }
            if (columnButtonType == GridColumnButtonType.Link)
            {
                // The Link URL goes through GetItemSysWebUrl. The {id} and {value} placeholders
                // are replaced in the browser, and String.replace with a string replaces only the
                // first of each. For /x?id={id} and id 5, the href is /x?id=5.
                url = CommonMvc.GetItemSysWebUrl(controller, url);
                sb.AppendLine("if(typeof(value) != 'undefined'&&value!=null){");
                sb.AppendLine("html= '<a id=\"FlexGCBTLink_" + Name + "_'+encHtml(id)+'\" href=\"'+encHtml((\"" + url + "\")" + ".replace(\"{id}\",id)" + ".replace(\"{value}\",value))+'\" class=\"layui-btn layui-btn-xs " + className + "\">" + displayName + "</a>';");
                sb.AppendLine("}else{");
                sb.AppendLine("html= '&nbsp;';");
                sb.AppendLine("}");
            }
            else if (columnButtonType == GridColumnButtonType.NewOpenUrl)
            {
                // NewOpenUrl uses the url exactly as configured, with no GetItemSysWebUrl, and
                // opens it in a new tab.
                sb.AppendLine("if(typeof(value) != 'undefined'&&value!=null){");
                sb.AppendLine("html= '<a id=\"FlexGCBTLink_" + Name + "_'+encHtml(id)+'\" target=\"_blank\" href=\"'+encHtml((\"" + url + "\")" + ".replace(\"{id}\",id)" + ".replace(\"{value}\",value))+'\" class=\"layui-btn layui-btn-xs " + className + "\">" + displayName + "</a>';");
                sb.AppendLine("}else{");
                sb.AppendLine("html= '&nbsp;';");
                sb.AppendLine("}");
            }
            else if (columnButtonType == GridColumnButtonType.Operate)
            {
                // Operate writes a button plus an inline script that binds its click handler once
                // layui loads. After a translated confirmation it posts id and the cell value
                // under the column's name. On success it alerts, saves the scroll offset and
                // reloads.
                url = CommonMvc.GetItemSysApiUrl(controller, url);
                sb.AppendLine("if(typeof(value) != 'undefined'&&value!=null){");
                sb.AppendLine("html='<button id=\"FlexGCBTOperate_" + Name + "_'+encHtml(id)+'\" class=\"layui-btn layui-btn-xs " + className + "\">" + displayName + "</button>'");
                sb.AppendLine("+'<script language=\"javascript\" type=\"text/javascript\">'");
                sb.AppendLine("+'$(document).ready(function(){'");
                sb.AppendLine("+'layui.use([\"treeTable\", \"form\"], function(){'");
                sb.AppendLine("+'     var table = layui.treeTable,form = layui.form; '");
                sb.AppendLine("+'$(\"#FlexGCBTOperate_" + Name + "_'+encJs(id)+'\").on(\"click\",function(){TipsConfirm(\"" + LangHelper.GetLang(lang, "GridSearch", "alertSureToOperateThisText", "确定对该条记录进行操作吗?", isAlertTranslate) + "\", function(){postdata(\"" + url + "\",{\"id\":\"'+encJs(id)+'\",\"" + Name + "\":\"'+encJs(value)+'\"}, function(msg){if (msg.success){Alert(msg.showMessage, 3, msg.content, false, \"succeed\");tableScrollTop_" + tableId + "=$(\\'.layui-table-view[lay-id=\"" + tableId + "\"] .layui-table-main\\').scrollTop();table.reload(\"" + tableId + "\",getOption" + tableId + "());}else if(msg.isNeedLogin){ OpenHtml(msg.content,\"100%\",\"100%\");}else{ Alert(msg.showMessage, 3, msg.content, false, \"error\");}},true,true);},null);return false;});'");
                sb.AppendLine("+'});'");
                sb.AppendLine("+'});'");
                // The closing tag is split so the generated text never contains a literal
                // end-script tag, which would end the script block that holds this code.
                sb.AppendLine("+'</'+'script>';");
                sb.AppendLine("}else{");
                sb.AppendLine("html= '&nbsp;';");
                sb.AppendLine("}");
            }
            else if (columnButtonType == GridColumnButtonType.Move)
            {
                // Move posts at once without confirmation. It sends currentWhereValue merged with
                // id and move set to the cell value, then on success reloads with no alert.
                url = CommonMvc.GetItemSysApiUrl(controller, url);
                sb.AppendLine();
                sb.AppendLine("if(typeof(value) != 'undefined'&&value!=null){");
                sb.AppendLine("html='<button id=\"FlexGCBTOperate_" + Name + "_'+encHtml(id)+'\" class=\"layui-btn layui-btn-xs " + className + "\">" + displayName + "</button>'");
                sb.AppendLine("+'<script language=\"javascript\" type=\"text/javascript\">'");
                sb.AppendLine("+'$(document).ready(function(){'");
                sb.AppendLine("+'layui.use([\"treeTable\", \"form\"], function(){'");
                sb.AppendLine("+'     var table = layui.treeTable,form = layui.form; '");
                sb.AppendLine("+'$(\"#FlexGCBTOperate_" + Name + "_'+encJs(id)+'\").on(\"click\",function(){postdata(\"" + url + "\",$.extend({},currentWhereValue" + tableId + ",{\"id\":\"'+encJs(id)+'\",\"move\":\"'+encJs(value)+'\"}), function(msg){if (msg.success){tableScrollTop_" + tableId + "=$(\\'.layui-table-view[lay-id=\"" + tableId + "\"] .layui-table-main\\').scrollTop();table.reload(\"" + tableId + "\",getOption" + tableId + "());}else if(msg.isNeedLogin){ OpenHtml(msg.content,\"100%\",\"100%\");}else{ Alert(msg.showMessage, 3, msg.content, false, \"error\");}},true,true);return false;});'");
                sb.AppendLine("+'});'");
                sb.AppendLine("+'});'");
                sb.AppendLine("+'</'+'script>';");
                sb.AppendLine("}else{");
                sb.AppendLine("html= '&nbsp;';");
                sb.AppendLine("}");
            }
            else if (columnButtonType == GridColumnButtonType.OpenUrl)
            {
                // OpenUrl builds the URL in the browser from the placeholders and embeds it with
                // encJs in an inline click handler. The handler opens a full-size dialog titled
                // with the display name and reloads when the dialog's callback runs.
                url = CommonMvc.GetItemSysWebUrl(controller, url);
                sb.AppendLine("if(typeof(value) != 'undefined'&&value!=null){");
                sb.AppendLine("var url=(\"" + url + "\").replace(\"{id}\",id)" + ".replace(\"{value}\",value);");
                sb.AppendLine("html='<button id=\"FlexGCBTOpenUrl_"
                    + Name
                    + "_'+encHtml(id)+'\" class=\"layui-btn layui-btn-xs " + className + "\">"
                    + displayName
                    + "</button><script language=\"javascript\" type=\"text/javascript\">$(document).ready(function(){layui.use([\"treeTable\", \"form\"], function(){var table = layui.treeTable,form = layui.form; $(\"#FlexGCBTOpenUrl_" + Name + "_'+encJs(id)+'\").on(\"click\",function(){OpenTitleHtml(\"" + displayName + "\",\"'+encJs(url)+'\",\"100%\",\"100%\",function(){tableScrollTop_" + tableId + "=$(\\'.layui-table-view[lay-id=\"" + tableId + "\"] .layui-table-main\\').scrollTop();table.reload(\"" + tableId + "\",getOption" + tableId + "());});return false;});});});</'+'script>';");
                sb.AppendLine("}else{");
                sb.AppendLine("html= '&nbsp;';");
                sb.AppendLine("}");
            }

            if (!string.IsNullOrWhiteSpace(_ifStr))
            {
                // This closes the _ifStr condition, and rows that fail it get &nbsp;.
                sb.AppendLine("}else{");
                sb.AppendLine("html= '&nbsp;';");
                sb.AppendLine("}");
            }
            return sb.ToString();
        }

        #region ========== TreeTable GridColumn_ToJavascript 列表 ==========
        /// <summary>
        /// Writes one layui column object for a plain column. The title is looked up by LangHelper
        /// under gridList_{name}, with display as the fallback. width and align are inserted
        /// exactly as given, so an empty width gives invalid JS.
        /// </summary>
        private static string GridColumn_TreeTable_ToJavascript(GridColumn gc, long lang, bool isGridTranslate, string langCommand)
        {
            var sb = new StringBuilder();
            sb.Append("{");
            sb.Append("field: '" + gc.name + "'");
            sb.AppendFormat(", title: '{0}'", LangHelper.GetLang(lang, langCommand, "gridList_" + gc.name, gc.display, isGridTranslate));
            sb.Append(", width:" + gc.width);
            sb.AppendFormat(", escape: {0}", gc.escape ? "true" : "false");
            sb.AppendFormat(", sort: {0}", gc.sortable ? "true" : "false");
            sb.AppendFormat(", hide: {0}", gc.hide ? "true" : "false");
            sb.Append(", align: '" + gc.align + "'");
            // A process script turns the column into a templet. The script runs with html set to
            // &nbsp; and with id and value set, and whatever it leaves in html is shown in the
            // cell.
            if (!string.IsNullOrWhiteSpace(gc.process))
            {
                sb.AppendLine(", templet:function(d){");
                sb.Append(" var html='&nbsp;';");
                // The first truthy of ID, id or Id is used, so an ID of 0 falls through to id:
                // {ID:0,id:4} gives 4.
                sb.Append(" var id=d.ID?d.ID:(d.id?d.id:d.Id);");
                // The column name is used as a JS property name, so it must be a valid identifier.
                sb.AppendFormat(" var value=d.{0};", gc.name);
                sb.AppendLine(gc.process);
                sb.AppendLine("return html;");
                sb.AppendLine("}");
            }
            sb.AppendLine("}");
            return sb.ToString();
        }
        /// <summary>
        /// 获取按钮事件
        /// </summary>
        /// <param name="gc">列</param>
        /// <returns></returns>
        private static string GridColumn_TreeTable_ToJavascript(long lang, bool isGridTranslate, bool isAlertTranslate, string langCommand, GridColumnButton gc, string tableId)
        {
            var sb = new StringBuilder();
            sb.Append("{");
            sb.Append("field: '" + gc.name + "'");
            sb.AppendFormat(", title: '{0}'", LangHelper.GetLang(lang, langCommand, "gridList_" + gc.name, gc.display, isGridTranslate));
            sb.Append(", width:" + gc.width);
            sb.AppendFormat(", escape: {0}", gc.escape ? "true" : "false");
            sb.AppendFormat(", sort: {0}", gc.sortable ? "true" : "false");
            sb.AppendFormat(", hide: {0}", gc.hide ? "true" : "false");
            sb.Append(", align: '" + gc.align + "'");
            sb.AppendLine(", templet:function(d){");
            sb.Append(" var html='&nbsp;';");
            sb.Append(" var id=d.ID?d.ID:(d.id?d.id:d.Id);");
            sb.AppendFormat(" var value=d.{0};", gc.name);
            // The translated title is passed as the button label, so the header and the button
            // text match.
            sb.AppendLine(GetTreeTableProcess(lang, isAlertTranslate, gc.ColumnButtonType, tableId, LangHelper.GetLang(lang, langCommand, "gridList_" + gc.name, gc.display, isGridTranslate), gc.name, gc.className, gc.Controller, gc.Url, gc.ifStr));
            sb.AppendLine("return html;");
            sb.AppendLine("}");
            sb.AppendLine("}");
            return sb.ToString();
        }
        #endregion ========== TreeTable GridColumn_ToJavascript 列表 ==========
    }
}
