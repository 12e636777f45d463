/*
 * Renders markup for two LayUI form widgets: an editable SKU table built from header and body
 * column descriptions, and a row list editor whose columns and cell values are edited in the
 * browser. The SKU helpers return header and body cell fragments as strings, wired to a Vue model
 * through v-model paths. The TableRowList and TableTitleValueList entry points pair a script
 * dictionary, keyed by asset path, with the generated markup, so a widget's scripts travel with
 * its HTML. Get_TableRowList_ToHtml assembles a Vue component through VueHelper's builder. In it,
 * currentData holds the columns, the computed rows and realData derive the visible row indices and
 * the posted value, and the methods edit the columns and rows in place.
 */
using Lanravia.Enum;
using Lanravia.ViewUI;
using Microsoft.CodeAnalysis;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;

namespace Lanravia
{
    using static UIContextBase.SkuTableVueConfig;

    /// <summary>
    /// LayUI视图类扩展
    /// 版本：1.0
    /// 创建时间：2021.3.5
    /// </summary>
    public static partial class LayUIContextExtensions
    {
        #region SkuTableVue
        /// <summary>
        /// 拼接表头
        /// </summary>
        private static string GetSkuTableHeaders(List<SkuTableThead> list, List<SkuTableTbody> bodyList)
        {
            // Header cells are appended in the order of list; a null list yields an empty string
            // rather than an exception.
            StringBuilder sbHtml = new StringBuilder();
            if (list != null)
            {
                foreach (var li in list)
                {
                    // Looks up the body column with the same field so the batch icon can pass its
                    // type and maxlength. When none matches, or bodyList is null, a fresh
                    // SkuTableTbody supplies default values, so the interpolation below never
                    // reads from null.
                    var tbody = bodyList?.FirstOrDefault(x => x.field == li.Field) ?? new SkuTableTbody();
                    // The batch icon is added only when IsBatch is set. Field and Title are placed
                    // as they stand inside single-quoted JavaScript arguments, type as its text
                    // and maxlength unquoted as a number. Example: Field price with IsBatch true
                    // renders the title followed by an icon whose click calls
                    // batchSetValue('price', title, type, maxlength).
                    sbHtml.Append($"<th>{li.Title}{(li.IsBatch ? $" <i @click=\"batchSetValue('{li.Field}','{li.Title}','{tbody.type}',{tbody.maxlength})\" class=\"layui-icon layui-icon-cols\" style=\"cursor: pointer;\" title=\"批量赋值\"></i>" : "")}</th>");
                }
            }
            return sbHtml.ToString();
        }

        /// <summary>
        /// 拼接表体
        /// </summary>
        private static string GetSkuTableBodys(List<SkuTableTbody> list, string vmodelPre, string index)
        {
            // Produces one td per body column, each bound through v-model to vmodelPre.field, so
            // vmodelPre must be a path to a row object in the surrounding Vue scope. index is
            // emitted only as the bound updateIndex of image cells.
            StringBuilder sbHtml = new StringBuilder();
            if (list != null)
            {
                // Body cells follow the list order, so that order must match the header list for
                // cells to sit under their headers.
                foreach (var li in list)
                {
                    // Type selects the editor; any type without its own case falls back to a plain
                    // text input.
                    switch (li.type)
                    {
                        case SkuTableTbodyType.Switch:
                            // Switch cells hand GetSwicthVue the full model path, e.g. vmodelPre
                            // row and field enabled give row.enabled.
                            sbHtml.Append($"<td>{GetSwicthVue($"{vmodelPre}.{li.field}")}</td>");
                            break;
                        case SkuTableTbodyType.Number:
                            // verify entries are joined with | into lay-verify, so entries A and B
                            // give A|B; a null verify list renders an empty attribute instead of
                            // failing.
                            sbHtml.Append($"<td><input type=\"number\" v-model=\"{vmodelPre}.{li.field}\" class=\"layui-input\" lay-verify=\"{string.Join("|", li.verify?.Select(x => x.ToString()) ?? Enumerable.Empty<string>())}\" maxlength=\"{li.maxlength}\" lay-reqtext=\"{li.reqtext}\"></td>");
                            break;
                        case SkuTableTbodyType.Decimal:
                            // Decimal renders exactly the same number input as Number.
                            sbHtml.Append($"<td><input type=\"number\" v-model=\"{vmodelPre}.{li.field}\" class=\"layui-input\" lay-verify=\"{string.Join("|", li.verify?.Select(x => x.ToString()) ?? Enumerable.Empty<string>())}\" maxlength=\"{li.maxlength}\" lay-reqtext=\"{li.reqtext}\"></td>");
                            break;
                        case SkuTableTbodyType.image:
                            // An image cell has three parts. A hidden input carries the value and
                            // the lay-verify rules. A clickable image shows the model value, with
                            // updateKey and the bound updateIndex naming the field and row, and
                            // falls back to an embedded data-URI image when loading fails. An edit
                            // icon, shown only for a non-empty value, calls cropImg with the model
                            // object, field, width, height and ratio. Width and height default to
                            // 400 when unset or not positive. The ratio is Width/Height only when
                            // Scale is set and both are positive, otherwise NaN. Example: Width
                            // 800, Height 0, Scale true gives 800, 400, NaN.
                            sbHtml.Append("<td>").Append($"<input type=\"hidden\" v-model=\"{vmodelPre}.{li.field}\" lay-verify=\"{string.Join("|", li.verify?.Select(x => x.ToString()) ?? Enumerable.Empty<string>())}\" maxlength=\"{li.maxlength}\" lay-reqtext=\"{li.reqtext}\" />").
                                Append($"<img class=\"fairy-sku-img\" updateKey=\"{li.field}\" :updateIndex=\"{index}\" style=\"cursor: pointer;width:100px;max-width:100px;\" :src=\"{vmodelPre}.{li.field}\" onerror=\"this.src='data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAAA4AAAAOCAYAAAAfSC3RAAAAGXRFWHRTb2Z0d2FyZQBBZG9iZSBJbWFnZVJlYWR5ccllPAAAAyZpVFh0WE1MOmNvbS5hZG9iZS54bXAAAAAAADw/eHBhY2tldCBiZWdpbj0i77u/IiBpZD0iVzVNME1wQ2VoaUh6cmVTek5UY3prYzlkIj8+IDx4OnhtcG1ldGEgeG1sbnM6eD0iYWRvYmU6bnM6bWV0YS8iIHg6eG1wdGs9IkFkb2JlIFhNUCBDb3JlIDUuNi1jMDY3IDc5LjE1Nzc0NywgMjAxNS8wMy8zMC0yMzo0MDo0MiAgICAgICAgIj4gPHJkZjpSREYgeG1sbnM6cmRmPSJodHRwOi8vd3d3LnczLm9yZy8xOTk5LzAyLzIyLXJkZi1zeW50YXgtbnMjIj4gPHJkZjpEZXNjcmlwdGlvbiByZGY6YWJvdXQ9IiIgeG1sbnM6eG1wPSJodHRwOi8vbnMuYWRvYmUuY29tL3hhcC8xLjAvIiB4bWxuczp4bXBNTT0iaHR0cDovL25zLmFkb2JlLmNvbS94YXAvMS4wL21tLyIgeG1sbnM6c3RSZWY9Imh0dHA6Ly9ucy5hZG9iZS5jb20veGFwLzEuMC9zVHlwZS9SZXNvdXJjZVJlZiMiIHhtcDpDcmVhdG9yVG9vbD0iQWRvYmUgUGhvdG9zaG9wIENDIDIwMTUgKFdpbmRvd3MpIiB4bXBNTTpJbnN0YW5jZUlEPSJ4bXAuaWlkOjczN0RFNzU1MTk1RTExRTlBMEQ5OEEwMEM5NDNFOEE4IiB4bXBNTTpEb2N1bWVudElEPSJ4bXAuZGlkOjczN0RFNzU2MTk1RTExRTlBMEQ5OEEwMEM5NDNFOEE4Ij4gPHhtcE1NOkRlcml2ZWRGcm9tIHN0UmVmOmluc3RhbmNlSUQ9InhtcC5paWQ6NzM3REU3NTMxOTVFMTFFOUEwRDk4QTAwQzk0M0U4QTgiIHN0UmVmOmRvY3VtZW50SUQ9InhtcC5kaWQ6NzM3REU3NTQxOTVFMTFFOUEwRDk4QTAwQzk0M0U4QTgiLz4gPC9yZGY6RGVzY3JpcHRpb24+IDwvcmRmOlJERj4gPC94OnhtcG1ldGE+IDw/eHBhY2tldCBlbmQ9InIiPz5NHmJUAAAA+0lEQVR42pySPwsBYRzH7zk3KIP34CVIKSOrELLJdpuymyzew90kIwMZvACDsCldWZTFn5WQpPN5rlPXlXJ39en7/J57fn+fR9i2rYT5NNM0B2gC3n/6qHBQDMOwZNYg4LOQ3vcQld40/w6lC13Xbd/eHElC3G1JqL4DFWSNprz7BMpAFJ6YkW+jThaosuxAD/rY6R9lCmeq8IAmtKBA1A1OW9YjtIS9QvPYRZkcXo43EzqjF/mDQ5an7ALShTFk4eQOsgFTWeoNKl4nt68J0oYc1LHLbmtDp1IyLgPe4QCuMkIsyAWSuYbs5HD29DML8OTkHR9F2Ef+EWAAdwmkvBAtw94AAAAASUVORK5CYII=';\" alt=\"上传图片\" />").
                                Append($"<div v-show=\"!!{vmodelPre}.{li.field}\" class=\"img_edit layui-icon\" @click=\"cropImg({vmodelPre},'{li.field}',{(li.Crop?.Width > 0 ? li.Crop.Width : 400)},{(li.Crop?.Height > 0 ? li.Crop.Height : 400)},{((li.Crop?.Scale ?? false) && li.Crop.Width > 0 && li.Crop.Height > 0 ? $"{li.Crop.Width}/{li.Crop.Height}" : "NaN")})\" style=\"left:auto;right:0px;\">{IconHelper.edit.ToString()}</div>").
                                Append("</td>");
                            break;
                        default:
                            // The default text input carries the same verify, maxlength and
                            // reqtext attributes as the number inputs.
                            sbHtml.Append($"<td><input type=\"text\" v-model=\"{vmodelPre}.{li.field}\" class=\"layui-input\" lay-verify=\"{string.Join("|", li.verify?.Select(x => x.ToString()) ?? Enumerable.Empty<string>())}\" maxlength=\"{li.maxlength}\" lay-reqtext=\"{li.reqtext}\"></td>");
                            break;
                    }
                }
            }
            return sbHtml.ToString();
        }

        /// <summary>
        /// 获取脚本搜索内容
        /// </summary>
        private static MyDictionary<string, ScriptType> Get_SkuTableVue_RequiredScriptList()
        {
            // Keys are asset paths and values mark each as stylesheet or script. The Vue runtime
            // path is built from the application root and Common.ScriptPath, while the cropper
            // assets resolve under LayUIContext.PublicScriptPath.
            MyDictionary<string, ScriptType> scriptList = new MyDictionary<string, ScriptType>();
            // The Vue entry goes through Lanravia_AddOrCover, while the cropper entries use Add.
            scriptList.Lanravia_AddOrCover(Common.GetRootDirectory() + Common.ScriptPath + "js/vue/vue.global.prod.js", ScriptType.javascript);
            scriptList.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/css/publish.css", ScriptType.css);
            scriptList.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/cropper/cropper.css", ScriptType.css);
            // The cropper library script is listed before croppers.js, after both cropper
            // stylesheets.
            scriptList.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/cropper/cropper.js", ScriptType.javascript);
            scriptList.Add(LayUIContext.PublicScriptPath + "js/LayUI/append/cropper/croppers.js", ScriptType.javascript);
            return scriptList;
        }
        #endregion

        #region TableRowList
        /// <summary>
        /// Extension form of ToHtml, so a TableRowList renders as c.ToLayHtml(); the pair's key is
        /// the required script list and its value the component markup.
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.TableRowList c)
        {
            return ToHtml(c);
        }
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.TableRowList c)
        {
            // The script list is built even when c is null; in that case the markup part is an
            // empty string.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_TableRowList_RequiredScriptList(), Get_TableRowList_ToHtml(c));
        }
        /// <summary>
        /// Builds the component as one string: an outer element with id ID_Box, a hidden input with
        /// id ID holding the JSON of realData, a header with four add-column buttons, and a grid
        /// with one column per currentData entry and one row per index in rows. The computed and
        /// method bodies are JavaScript source that refers to the component as that.
        /// MaxColTitleLength and the numeric TableRowListModelType values are baked into that
        /// script text at render time, so changing them requires a new render.
        /// </summary>
        private static string Get_TableRowList_ToHtml(UIContextBase.TableRowList c)
        {
            // A null context renders nothing. Otherwise removeTitle and removeValue first ask
            // TipsConfirm. removeTitle drops every column carrying that title. removeValue checks
            // the index lies within rows, then splices it out of all columns. moveTitleLeft swaps
            // a column with its left neighbour, and moveValueUp swaps a row with the one above it
            // in every column; both ignore index 0 and out-of-range indices.
            if (c != null)
            {
                // The parsed server value seeds currentData; when GetListValue returns null the
                // editor starts with no columns. Browser edits reach the form only through
                // realData. It keeps Title, Type and Values of entries with a non-null, non-empty
                // Title whose indexOf equals their own position, so a repeated reference to the
                // same entry is posted once.
                IList<TableRowListModel> value = UIContextBase.TableRowList.GetListValue(c.Value) ?? new List<TableRowListModel>();
                // rows is 0..n-1 for the longest Values length n; columns holding 2 and 3 values
                // give [0,1,2], and a cell input appears only where its column has a value at that
                // index. addSpec rejects titles longer than MaxColTitleLength or already present,
                // and pads the new column with one empty string per row. addTableValue pads every
                // column to rows.length+1 entries, e.g. 3 rows become 4. changeType adds one to
                // Type modulo the enum's value count; with four values, 3 wraps to 0 and a missing
                // Type becomes 1.
                return VueHelper.Builder().
                    SetID(c.ID + "_Box").
                    AddTemplate("<input id=\"" + c.ID + "\" type=\"hidden\" :value=\"JSON.stringify(realData)\" />").
                    AddTemplate(new StringBuilder().
                        Append("<table class=\"layui-table\">").
                        Append("<thead><tr><th style=\"width:100px;\">列名</th>").
                        Append("<td>").
                        Append("<button @click=\"addSpec(" + ((int)TableRowListModelType.Text).ToString() + ")\" type=\"button\" class=\"layui-btn layui-btn-sm fairy-spec-value-create\" style=\"margin-top: 4px;\"><i class=\"layui-icon layui-icon-addition\"></i>添加无限制长度列名</button>").
                        Append("<button @click=\"addSpec(" + ((int)TableRowListModelType.Text20).ToString() + ")\" type=\"button\" class=\"layui-btn layui-btn-sm fairy-spec-value-create\" style=\"margin-top: 4px;\"><i class=\"layui-icon layui-icon-addition\"></i>添加20字符列名</button>").
                        Append("<button @click=\"addSpec(" + ((int)TableRowListModelType.Text100).ToString() + ")\" type=\"button\" class=\"layui-btn layui-btn-sm fairy-spec-value-create\" style=\"margin-top: 4px;\"><i class=\"layui-icon layui-icon-addition\"></i>添加100字符列名</button>").
                        Append("<button @click=\"addSpec(" + ((int)TableRowListModelType.Text200).ToString() + ")\" type=\"button\" class=\"layui-btn layui-btn-sm fairy-spec-value-create\" style=\"margin-top: 4px;\"><i class=\"layui-icon layui-icon-addition\"></i>添加200字符列名</button>").
                        Append("</td>").
                        Append("</tr>").
                        Append("</thead></table>").
                        ToString()).
                    AddEvalData("currentData", EncodingHelper.GetJsUseValue(value.Lanravia_ToJsonString())).
                    AddComputed("realData", new StringBuilder().
                        Append("let list = [];").
                        Append("that.currentData.forEach((item,currentIndex)=>{").
                        Append("if(typeof(item.Title)!=undefined&&item.Title!=null&&item.Title!=\"\"&&that.currentData.indexOf(item) === currentIndex){").
                        Append("list.push({").Append("\"Title\":item.Title").
                        Append(",\"Type\":item.Type").
                        Append(",\"Values\":item.Values").
                        Append("});").
                        Append("}").
                        Append("});").
                        Append("return list;").
                        ToString()).
                    AddMethods("addSpec(currentType)", new StringBuilder().
                        Append("layer.prompt({title:\"列名\"}, function (value, index, elem) {").
                        Append("if(!that.currentData){").Append("that.currentData=[];").Append("}").
                        Append("if(that.currentData&&value!=\"\"){").
                        Append($"if(value.length>{c.MaxColTitleLength}){{").
                        Append($"Alert(\"列名长度不能超过{c.MaxColTitleLength}字符！\", 3, null, false, \"error\");").
                        Append("}else{").
                        Append("if(that.currentData.filter(fv=>fv.Title==value).length>0){").
                        Append("Alert(\"该列名已存在！\", 3, null, false, \"error\");").
                        Append("}else{").
                        Append("let curr ={").
                        Append("\"Title\":value").
                        Append(",\"Type\":currentType").
                        Append(",\"Values\":[]").
                        Append("};").
                        Append("let maxRows=that.rows.length;").
                        Append("for(var i=0;i<maxRows;i++){").
                        Append("curr.Values.push(\"\");").
                        Append("}").
                        Append("that.currentData.push(curr);").
                        Append("renderForm();").
                        Append("}").
                        Append("layer.close(index);").
                        Append("}").
                        Append("}").
                        Append("});").ToString()).
                    AddTemplate(new StringBuilder().
                        Append("<div class=\"layui-table-body\" style=\"max-width: 100%;\">").
                        Append("<table class=\"layui-table\">").
                        Append("<thead>").
                        Append("<tr>").
                        Append("<th class=\"fairy-spec-name\" style=\"min-width:150px;\" v-for=\"(specItem,specIndex) in currentData\" :key=\"specIndex\">").
                        Append("<i v-if=\"specIndex>0\" @click=\"moveTitleLeft(specIndex)\" class=\"layui-icon layui-icon-return\" style=\"cursor: pointer;\" title=\"左移\"></i>").
                        Append("{{specItem.Title}}").
                        Append("<i @click=\"removeTitle(specIndex,specItem.Title)\" class=\"layui-icon layui-icon-delete\" style=\"cursor: pointer;\" title=\"删除列\"></i>").
                        Append("</th>").
                        Append("<th class=\"fairy-spec-name\" style=\"min-width:150px;\">").
                        Append("</th>").
                        Append("</tr>").
                        Append("<tr>").
                        Append("<th class=\"fairy-spec-name\" v-for=\"(specItem,specIndex) in currentData\" :key=\"specIndex\">").
                        Append("<div v-if=\"specItem.Type==" + ((int)TableRowListModelType.Text).ToString() + "\" style=\"display: inline-block;\">长文本</div>").
                        Append("<div v-if=\"specItem.Type==" + ((int)TableRowListModelType.Text20).ToString() + "\" style=\"display: inline-block;\">20字符</div>").
                        Append("<div v-if=\"specItem.Type==" + ((int)TableRowListModelType.Text100).ToString() + "\" style=\"display: inline-block;\">100字符</div>").
                        Append("<div v-if=\"specItem.Type==" + ((int)TableRowListModelType.Text200).ToString() + "\" style=\"display: inline-block;\">200字符</div>").
                        Append("<button @click=\"changeType(specItem,specIndex)\" type=\"button\" class=\"layui-btn layui-btn-sm fairy-spec-value-create\">切换数据模式</button>").
                        Append("</th>").
                        Append("<th class=\"fairy-spec-name\" style=\"min-width:150px;\">").
                        Append("</th>").
                        Append("</tr>").
                        Append("</thead>").
                        Append("<tbody>").
                        Append("<tr v-for=\"(rowsItem,rowsIndex) in rows\" :key=\"rowsIndex\">").
                        Append("<td class=\"fairy-spec-value\" v-for=\"(currentItem,currentIndex) in currentData\" :key=\"currentIndex\">").
                        Append("<i v-if=\"currentItem.Values.length>rowsItem&&rowsItem>0&&currentIndex==0\" @click=\"moveValueUp(rowsItem)\" class=\"layui-icon layui-icon-upload-circle\" style=\"cursor: pointer;position: absolute; top: -2px; left: 2px;\" title=\"向上移动\"></i>").
                        Append($"<input v-if=\"currentItem.Values.length>rowsItem&&currentItem.Type=={((int)TableRowListModelType.Text).ToString()}\" type=\"text\" v-model=\"currentItem.Values[rowsItem]\" class=\"layui-input\" maxlength=\"" + int.MaxValue.ToString() + "\" />").
                        Append($"<input v-if=\"currentItem.Values.length>rowsItem&&currentItem.Type=={((int)TableRowListModelType.Text20).ToString()}\" type=\"text\" v-model=\"currentItem.Values[rowsItem]\" class=\"layui-input\" maxlength=\"" + 20.ToString() + "\" />").
                        Append($"<input v-if=\"currentItem.Values.length>rowsItem&&currentItem.Type=={((int)TableRowListModelType.Text100).ToString()}\" type=\"text\" v-model=\"currentItem.Values[rowsItem]\" class=\"layui-input\" maxlength=\"" + 100.ToString() + "\" />").
                        Append($"<input v-if=\"currentItem.Values.length>rowsItem&&currentItem.Type=={((int)TableRowListModelType.Text200).ToString()}\" type=\"text\" v-model=\"currentItem.Values[rowsItem]\" class=\"layui-input\" maxlength=\"" + 200.ToString() + "\" />").
                        Append("</td>").
                        Append("<td>").
                        Append("<button @click=\"removeValue(rowsItem,rowsIndex)\" type=\"button\" class=\"layui-btn layui-btn-sm fairy-spec-value-create\">删除行</button>").
                        Append("</td>").
                        Append("</tr>").
                        Append("<tr>").
                        Append("<td class=\"fairy-spec-value\" v-for=\"(currentItem,currentIndex) in currentData\" :key=\"currentIndex\">").
                        Append("</td>").
                        Append("<td class=\"fairy-spec-value\">").
                        Append("<button @click=\"addTableValue\" type=\"button\" class=\"layui-btn layui-btn-sm fairy-spec-value-create\" style=\"margin-top: 4px;\"><i class=\"layui-icon layui-icon-addition\"></i>添加新值</button>").
                        Append("</td>").
                        Append("</tr>").
                        Append("</tbody>").
                        Append("</table>").
                        Append("</div>").
                        ToString()).
                    AddComputed("rows", new StringBuilder().
                        Append("let maxRows=0;").
                        Append("that.currentData.forEach(item=>{").
                        Append("if(item.Values&&item.Values.length>maxRows){").
                        Append("maxRows = item.Values.length;").
                        Append("}").
                        Append("});").
                        Append("return Array.from({length: maxRows}, (_, index) => index);").
                        ToString()).
                    AddMethods("addTableValue()", new StringBuilder().
                        Append("if(!that.currentData){").Append("that.currentData=[];").Append("}").
                        Append("let maxRows=that.rows.length;").
                        Append("that.currentData.map(m=>{" +
                            "if(!m.Values){" +
                            "m.Values=[];" +
                            "}" +
                            "for(var i=m.Values.length;i<=maxRows;i++){" +
                            "m.Values.push(\"\");" +
                            "}" +
                            "renderForm();" +
                            "});").
                        ToString()).
                    AddMethods("changeType(currentItem,currentIndex)", new StringBuilder().
                        Append("if(!that.currentData){").Append("that.currentData=[];").Append("}").
                        Append("if(currentIndex<that.currentData.length){").
                        Append("that.currentData[currentIndex].Type=((that.currentData[currentIndex].Type||0)+1)%" + EnumExtensions.GetValueEnumList(TableRowListModelType.Text).Count.ToString() + ";").
                        Append("renderForm();").
                        Append("}").
                        ToString()).
                    AddMethods("removeTitle(specIndex,title)", new StringBuilder().
                        Append("if(!that.currentData){").Append("that.currentData=[];").Append("}").
                        AppendLine("TipsConfirm('确定删除该列吗?', function(){").
                        Append("that.currentData=that.currentData.filter(x=>x.Title!=title);").
                        AppendLine("},null);").
                        ToString()).
                    AddMethods("moveTitleLeft(specIndex)", new StringBuilder().
                        Append("if(!that.currentData){").Append("that.currentData=[];").Append("}").
                        Append("if(specIndex>0&&specIndex<that.currentData.length){" +
                            "const element = that.currentData.splice(specIndex, 1)[0];" +
                            "that.currentData.splice(specIndex - 1, 0, element); " +
                            "}").
                        ToString()).
                    AddMethods("removeValue(currentIndex,valueIndex)", new StringBuilder().
                        Append("if(!that.currentData){").Append("that.currentData=[];").Append("}").
                        Append("let maxRows=that.rows.length;").
                        Append("if(valueIndex>=0&&valueIndex<maxRows){").
                        AppendLine("TipsConfirm('确定删除该值吗?', function(){").
                        Append("that.currentData.map(m=>{m.Values.splice(valueIndex, 1);});").
                        AppendLine("},null);").
                        Append("}").
                        ToString()).
                    AddMethods("moveValueUp(valueIndex)", new StringBuilder().
                        Append("if(!that.currentData){").Append("that.currentData=[];").Append("}").
                        Append("let maxRows=that.rows.length;").
                        Append("if(valueIndex>0&&valueIndex<maxRows){" +
                            "that.currentData.map(m=>{" +
                            "const element = m.Values.splice(valueIndex, 1)[0];" +
                            "m.Values.splice(valueIndex - 1, 0, element); " +
                            "});" +
                            "}").
                        ToString()).
                    ToString();
            }
            // Reached only for a null context; ToHtml still pairs this empty markup with the Vue
            // script entry.
            return "";
        }

        /// <summary>
        /// Lists only the Vue runtime, using the same path and Lanravia_AddOrCover call as the SKU
        /// table list, so both widgets produce the same key for it.
        /// </summary>
        private static MyDictionary<string, ScriptType> Get_TableRowList_RequiredScriptList()
        {
            MyDictionary<string, ScriptType> scriptList = new MyDictionary<string, ScriptType>();
            scriptList.Lanravia_AddOrCover(Common.GetRootDirectory() + Common.ScriptPath + "js/vue/vue.global.prod.js", ScriptType.javascript);
            return scriptList;
        }
        #endregion

        #region TableTitleValueList
        /// <summary>
        /// Extension form for TableTitleValueList, returning the same script-and-markup pair shape
        /// as the TableRowList overload.
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.TableTitleValueList c)
        {
            return ToHtml(c);
        }
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.TableTitleValueList c)
        {
            // As with TableRowList, the key is the script list and the value the HTML.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_TableTitleValueList_RequiredScriptList(), Get_TableTitleValueList_ToHtml(c));
        }
        #endregion

    }
}
