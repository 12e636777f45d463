/*
 * Builds the browser markup for two Vue-driven LayUI table controls and the script list they need.
 * The first lets an editor define columns, each with a title, a data type, a value mode and a list
 * of candidate values. The second takes such column definitions and lets a user type or pick one
 * value per column. Each generator serializes server data into JSON that seeds Vue data, then adds
 * template strings, a computed realData and JavaScript methods, and binds a hidden input carrying
 * the control's ID to JSON.stringify(realData). The public ToHtml methods pair the script list
 * (Key) with the HTML (Value), and the ToLayHtml extension methods forward to them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Lanravia
{
    public static partial class LayUIContextExtensions
    {
        #region 控件字符串类型表格列值对

        /// <summary>
        /// 获取生成字符串类型表格列值对控件的Html代码
        /// </summary>
        /// <param name="c">字符串类型表格列值对控件数据上下文对象</param>
        /// <returns>生成字符串类型表格列值对控件的Html代码</returns>
        private static string Get_TableTitleValueList_ToHtml(UIContextBase.TableTitleValueList c)
        {
            // A null context skips all generation and falls through to the empty-string return.
            // Otherwise the chain below declares, in order: a header table of add-column buttons,
            // the currentData seed, the realData computed, addSpec, the editing grid, the rows
            // computed and seven more methods. Every generated method reads or replaces
            // that.currentData, which is the only state the component edits. Each method first
            // swaps a missing currentData for [] before indexing into it.
            if (c != null)
            {
                // c.Value is parsed into column models; once serialized they become browser
                // objects with Title, Type, ValueType and Values, the same four fields addSpec
                // creates. The realData computed turns them into the submitted list. It drops
                // entries whose Title is null, undefined or empty, keeps only the first occurrence
                // of the same object, and defaults a missing ValueType to 0. It also removes empty
                // and repeated strings from Values, so Values ["a","","a","b"] is posted as
                // ["a","b"].
                IList<TableTitleValueListModel> currentDictionary = UIContextBase.TableTitleValueList.GetListValue(c.Value);
                // When parsing gives null, the fallback below seeds the component with an empty
                // list instead of handing null to Lanravia_ToJsonString.
                if (currentDictionary == null)
                {
                    // With no columns, rows finds maxRows 0 and returns an empty array, so the
                    // grid has no value rows. Its header and add-value rows repeat once per
                    // column, so they show no cells either, and only the type buttons remain until
                    // addSpec pushes a column. In general rows yields one index per entry of the
                    // longest Values list: columns with 2 and 3 values give [0,1,2]. The
                    // Values.length>rowsItem guards then leave row 2 blank in the shorter column.
                    currentDictionary = new List<TableTitleValueListModel>();
                }
                // The component mounts on c.ID plus "_Box", while c.ID itself goes on a hidden
                // input whose value is JSON.stringify(realData), so reading that input gives the
                // cleaned list rather than the raw editing state. Each add button passes one
                // TableListModelType as an int to addSpec. addSpec prompts for a title, and
                // c.MaxColTitleLength is written into the script as a literal. A title that is too
                // long alerts and keeps the prompt open, and a duplicate alerts and closes it. An
                // empty title does nothing. Any other title pushes {Title, Type, ValueType:
                // Single, Values: [""]}.
                Lanravia.ViewUI.VueHelper vue = Lanravia.ViewUI.VueHelper.Builder()
                    .SetID(c.ID + "_Box")
                    .AddTemplate("<input id=\"" + c.ID + "\" type=\"hidden\" :value=\"JSON.stringify(realData)\" />")
                    .AddTemplate(new StringBuilder()
                        .Append("<table class=\"layui-table\">")
                        .Append("<thead><tr><th style=\"width:100px;\">列名</th>")
                            .Append("<td>")
                                .Append("<button @click=\"addSpec(" + (int)Lanravia.Enum.TableListModelType.Text + ")\" type=\"button\" class=\"layui-btn layui-btn-sm fairy-spec-value-create\" style=\"margin-top: 4px;\"><i class=\"layui-icon layui-icon-addition\"></i>添加无限制长度列名</button>")
                                .Append("<button @click=\"addSpec(" + (int)Lanravia.Enum.TableListModelType.Text20 + ")\" type=\"button\" class=\"layui-btn layui-btn-sm fairy-spec-value-create\" style=\"margin-top: 4px;\"><i class=\"layui-icon layui-icon-addition\"></i>添加20字符列名</button>")
                                .Append("<button @click=\"addSpec(" + (int)Lanravia.Enum.TableListModelType.Text100 + ")\" type=\"button\" class=\"layui-btn layui-btn-sm fairy-spec-value-create\" style=\"margin-top: 4px;\"><i class=\"layui-icon layui-icon-addition\"></i>添加100字符列名</button>")
                                .Append("<button @click=\"addSpec(" + (int)Lanravia.Enum.TableListModelType.Text200 + ")\" type=\"button\" class=\"layui-btn layui-btn-sm fairy-spec-value-create\" style=\"margin-top: 4px;\"><i class=\"layui-icon layui-icon-addition\"></i>添加200字符列名</button>")
                                .Append("<button @click=\"addSpec(" + (int)Lanravia.Enum.TableListModelType.Int + ")\" type=\"button\" class=\"layui-btn layui-btn-sm fairy-spec-value-create\" style=\"margin-top: 4px;\"><i class=\"layui-icon layui-icon-addition\"></i>添加Int类型列名</button>")
                                .Append("<button @click=\"addSpec(" + (int)Lanravia.Enum.TableListModelType.Long + ")\" type=\"button\" class=\"layui-btn layui-btn-sm fairy-spec-value-create\" style=\"margin-top: 4px;\"><i class=\"layui-icon layui-icon-addition\"></i>添加Long类型列名</button>")
                                .Append("<button @click=\"addSpec(" + (int)Lanravia.Enum.TableListModelType.Double + ")\" type=\"button\" class=\"layui-btn layui-btn-sm fairy-spec-value-create\" style=\"margin-top: 4px;\"><i class=\"layui-icon layui-icon-addition\"></i>添加小数列名</button>")
                                .Append("<button @click=\"addSpec(" + (int)Lanravia.Enum.TableListModelType.Double1 + ")\" type=\"button\" class=\"layui-btn layui-btn-sm fairy-spec-value-create\" style=\"margin-top: 4px;\"><i class=\"layui-icon layui-icon-addition\"></i>添加1位小数列名</button>")
                                .Append("<button @click=\"addSpec(" + (int)Lanravia.Enum.TableListModelType.Double2 + ")\" type=\"button\" class=\"layui-btn layui-btn-sm fairy-spec-value-create\" style=\"margin-top: 4px;\"><i class=\"layui-icon layui-icon-addition\"></i>添加2位小数列名</button>")
                            .Append("</td>")
                        .Append("</tr>")
                    .Append("</thead></table>")
                    .ToString())
                    .AddEvalData("currentData", currentDictionary.Lanravia_ToJsonString().GetJsUseValue())
                    .AddComputed("realData", new StringBuilder()
                        .Append("let list = [];")
                        .Append("that.currentData.forEach((item,currentIndex)=>{")
                            .Append("if(typeof(item.Title)!=undefined&&item.Title!=null&&item.Title!=\"\"&&that.currentData.indexOf(item) === currentIndex){")
                                .Append("list.push({")
                                    .Append("\"Title\":item.Title")
                                    .Append(",\"Type\":item.Type")
                                    .Append(",\"ValueType\":item.ValueType||0")
                                    .Append(",\"Values\":item.Values.filter((x, index)=>x!=\"\"&&item.Values.indexOf(x) === index)")
                                    .Append("});")
                            .Append("}")
                        .Append("});")
                        .Append("return list;")
                    .ToString())
                    .AddMethods("addSpec(currentType)", new StringBuilder()
                        .Append("layer.prompt({title:\"列名\"}, function (value, index, elem) {")
                        .Append("if(!that.currentData){")
                            .Append("that.currentData=[];")
                        .Append("}")
                        .Append("if(that.currentData&&value!=\"\"){")
                            .Append($"if(value.length>{c.MaxColTitleLength}){{")
                                .Append($"Alert(\"列名长度不能超过{c.MaxColTitleLength}字符！\", 3, null, false, \"error\");")
                            .Append("}else{")
                                .Append("if(that.currentData.filter(fv=>fv.Title==value).length>0){")
                                    .Append("Alert(\"该列名已存在！\", 3, null, false, \"error\");")
                                .Append("}else{")
                                    .Append("that.currentData.push({")
                                        .Append("\"Title\":value")
                                        .Append(",\"Type\":currentType")
                                        .Append(",\"ValueType\":" + (int)Lanravia.Enum.TableListValueType.Single + "")
                                        .Append(",\"Values\":[\"\"]")
                                    .Append("});")
                                    .Append("renderForm();")
                                .Append("}")
                                .Append("layer.close(index);")
                            .Append("}")
                        .Append("}")
                    .Append("});")
                    .ToString())
                    .AddTemplate(new StringBuilder()
                        .Append("<div class=\"layui-table-body\" style=\"max-width: 100%;\">")
                            .Append("<table class=\"layui-table\">")
                            .Append("<thead>")
                                .Append("<tr>")
                                    .Append("<th class=\"fairy-spec-name\" style=\"min-width:150px;\" v-for=\"(specItem,specIndex) in currentData\" :key=\"specIndex\">")
                                        .Append("<i v-if=\"specIndex>0\" @click=\"moveTitleLeft(specIndex)\" class=\"layui-icon layui-icon-return\" style=\"cursor: pointer;\" title=\"左移\"></i>")
                                        .Append("{{specItem.Title}}")
                                        .Append("<i @click=\"removeTitle(specItem.Title)\" class=\"layui-icon layui-icon-delete\" style=\"cursor: pointer;\" title=\"删除列\"></i>")
                                    .Append("</th>")
                                .Append("</tr>")
                                .Append("<tr>")
                                    .Append("<th class=\"fairy-spec-name\" v-for=\"(specItem,specIndex) in currentData\" :key=\"specIndex\">")
                                        .Append("<div v-if=\"specItem.Type==" + (int)Lanravia.Enum.TableListModelType.Text + "\" style=\"display: inline-block;\">长文本</div>")
                                        .Append("<div v-if=\"specItem.Type==" + (int)Lanravia.Enum.TableListModelType.Text20 + "\" style=\"display: inline-block;\">20字符</div>")
                                        .Append("<div v-if=\"specItem.Type==" + (int)Lanravia.Enum.TableListModelType.Text100 + "\" style=\"display: inline-block;\">100字符</div>")
                                        .Append("<div v-if=\"specItem.Type==" + (int)Lanravia.Enum.TableListModelType.Text200 + "\" style=\"display: inline-block;\">200字符</div>")
                                        .Append("<div v-if=\"specItem.Type==" + (int)Lanravia.Enum.TableListModelType.Int + "\" style=\"display: inline-block;\">Int类型</div>")
                                        .Append("<div v-if=\"specItem.Type==" + (int)Lanravia.Enum.TableListModelType.Long + "\" style=\"display: inline-block;\">Long类型</div>")
                                        .Append("<div v-if=\"specItem.Type==" + (int)Lanravia.Enum.TableListModelType.Double + "\" style=\"display: inline-block;\">小数类型</div>")
                                        .Append("<div v-if=\"specItem.Type==" + (int)Lanravia.Enum.TableListModelType.Double1 + "\" style=\"display: inline-block;\">1位小数类型</div>")
                                        .Append("<div v-if=\"specItem.Type==" + (int)Lanravia.Enum.TableListModelType.Double2 + "\" style=\"display: inline-block;\">2位小数类型</div>")
                                        .Append("<button @click=\"changeType(specItem,specIndex)\" type=\"button\" class=\"layui-btn layui-btn-sm fairy-spec-value-create\">切换数据模式</button>")
                                    .Append("</th>")
                                .Append("</tr>")
                                .Append("<tr>")
                                    .Append("<th class=\"fairy-spec-name\" v-for=\"(specItem,specIndex) in currentData\" :key=\"specIndex\">")
                                        .Append("<div v-if=\"specItem.ValueType==" + (int)Lanravia.Enum.TableListValueType.Single + "\" style=\"display: inline-block;\">单项值模式</div>")
                                        .Append("<div v-if=\"specItem.ValueType==" + (int)Lanravia.Enum.TableListValueType.Multiple + "\" style=\"display: inline-block;\">多选值模式(,分割)</div>")
                                        .Append("<div v-if=\"specItem.ValueType==" + (int)Lanravia.Enum.TableListValueType.Range + "\" style=\"display: inline-block;\">区间值模式(~分割)</div>")
                                        .Append("<div v-if=\"specItem.ValueType==" + (int)Lanravia.Enum.TableListValueType.MultipleSlash + "\" style=\"display: inline-block;\">多选值模式(/分割)</div>")
                                         .Append("<div v-if=\"specItem.ValueType==" + (int)Lanravia.Enum.TableListValueType.MultipleAnd + "\" style=\"display: inline-block;\">多选值模式(+分割)</div>")
                                        .Append("<button @click=\"changeValueType(specItem,specIndex)\" type=\"button\" class=\"layui-btn layui-btn-sm fairy-spec-value-create\">切换模式</button>")
                                    .Append("</th>")
                                .Append("</tr>")
                            .Append("</thead>")
                            .Append("<tbody>")
                                .Append("<tr v-for=\"(rowsItem,rowsIndex) in rows\" :key=\"rowsIndex\">")
                                .Append("<td class=\"fairy-spec-value\" v-for=\"(currentItem,currentIndex) in currentData\" :key=\"currentIndex\">")
                                    .Append("<i v-if=\"currentItem.Values.length>rowsItem&&rowsItem>0\" @click=\"moveValueUp(currentIndex,rowsItem)\" class=\"layui-icon layui-icon-upload-circle\" style=\"cursor: pointer;position: absolute; top: -2px; left: 2px;\" title=\"向上移动\"></i>")
                                    .Append($"<input v-if=\"currentItem.Values.length>rowsItem&&currentItem.Type=={(int)Lanravia.Enum.TableListModelType.Text}\" type=\"text\" v-model=\"currentItem.Values[rowsItem]\" class=\"layui-input\" />")
                                    .Append($"<input v-if=\"currentItem.Values.length>rowsItem&&currentItem.Type=={(int)Lanravia.Enum.TableListModelType.Text20}\" type=\"text\" v-model=\"currentItem.Values[rowsItem]\" class=\"layui-input\" maxlength=\"20\" />")
                                    .Append($"<input v-if=\"currentItem.Values.length>rowsItem&&currentItem.Type=={(int)Lanravia.Enum.TableListModelType.Text100}\" type=\"text\" v-model=\"currentItem.Values[rowsItem]\" class=\"layui-input\" maxlength=\"100\" />")
                                    .Append($"<input v-if=\"currentItem.Values.length>rowsItem&&currentItem.Type=={(int)Lanravia.Enum.TableListModelType.Text200}\" type=\"text\" v-model=\"currentItem.Values[rowsItem]\" class=\"layui-input\" maxlength=\"200\" />")
                                    .Append($"<input v-if=\"currentItem.Values.length>rowsItem&&currentItem.Type=={(int)Lanravia.Enum.TableListModelType.Int}&&currentItem.ValueType!={(int)Lanravia.Enum.TableListValueType.Range}\" type=\"number\" v-model=\"currentItem.Values[rowsItem]\" class=\"layui-input\" lay-affix=\"number\" lay-precision=\"0\" maxlength=\"9\" />")
                                    .Append($"<input v-if=\"currentItem.Values.length>rowsItem&&currentItem.Type=={(int)Lanravia.Enum.TableListModelType.Int}&&currentItem.ValueType=={(int)Lanravia.Enum.TableListValueType.Range}\" type=\"text\" v-model=\"currentItem.Values[rowsItem]\" class=\"layui-input\" maxlength=\"19\" />")
                                    .Append($"<input v-if=\"currentItem.Values.length>rowsItem&&currentItem.Type=={(int)Lanravia.Enum.TableListModelType.Long}&&currentItem.ValueType!={(int)Lanravia.Enum.TableListValueType.Range}\" type=\"number\" v-model=\"currentItem.Values[rowsItem]\" class=\"layui-input\" lay-affix=\"number\" lay-precision=\"0\" maxlength=\"20\" />")
                                    .Append($"<input v-if=\"currentItem.Values.length>rowsItem&&currentItem.Type=={(int)Lanravia.Enum.TableListModelType.Long}&&currentItem.ValueType=={(int)Lanravia.Enum.TableListValueType.Range}\" type=\"text\" v-model=\"currentItem.Values[rowsItem]\" class=\"layui-input\" maxlength=\"41\" />")
                                    .Append($"<input v-if=\"currentItem.Values.length>rowsItem&&currentItem.Type=={(int)Lanravia.Enum.TableListModelType.Double}&&currentItem.ValueType!={(int)Lanravia.Enum.TableListValueType.Range}\" type=\"number\" v-model=\"currentItem.Values[rowsItem]\" class=\"layui-input\" lay-affix=\"number\" maxlength=\"20\" />")
                                    .Append($"<input v-if=\"currentItem.Values.length>rowsItem&&currentItem.Type=={(int)Lanravia.Enum.TableListModelType.Double}&&currentItem.ValueType=={(int)Lanravia.Enum.TableListValueType.Range}\" type=\"text\" v-model=\"currentItem.Values[rowsItem]\" class=\"layui-input\" maxlength=\"41\" />")
                                    .Append($"<input v-if=\"currentItem.Values.length>rowsItem&&currentItem.Type=={(int)Lanravia.Enum.TableListModelType.Double1}&&currentItem.ValueType!={(int)Lanravia.Enum.TableListValueType.Range}\" type=\"number\" v-model=\"currentItem.Values[rowsItem]\" class=\"layui-input\" lay-affix=\"number\" lay-precision=\"1\" maxlength=\"20\" />")
                                    .Append($"<input v-if=\"currentItem.Values.length>rowsItem&&currentItem.Type=={(int)Lanravia.Enum.TableListModelType.Double1}&&currentItem.ValueType=={(int)Lanravia.Enum.TableListValueType.Range}\" type=\"text\" v-model=\"currentItem.Values[rowsItem]\" class=\"layui-input\" maxlength=\"41\" />")
                                    .Append($"<input v-if=\"currentItem.Values.length>rowsItem&&currentItem.Type=={(int)Lanravia.Enum.TableListModelType.Double2}&&currentItem.ValueType!={(int)Lanravia.Enum.TableListValueType.Range}\" type=\"number\" v-model=\"currentItem.Values[rowsItem]\" class=\"layui-input\" lay-affix=\"number\" lay-precision=\"2\" maxlength=\"20\" />")
                                    .Append($"<input v-if=\"currentItem.Values.length>rowsItem&&currentItem.Type=={(int)Lanravia.Enum.TableListModelType.Double2}&&currentItem.ValueType=={(int)Lanravia.Enum.TableListValueType.Range}\" type=\"text\" v-model=\"currentItem.Values[rowsItem]\" class=\"layui-input\" maxlength=\"41\" />")
                                    .Append("<i v-if=\"currentItem.Values.length>rowsItem\" @click=\"removeValue(currentIndex,rowsItem)\" class=\"layui-icon layui-icon-delete\" style=\"cursor: pointer;position: absolute; top: -2px; right: -2px;\" title=\"删除值\"></i>")
                                .Append("</td>")
                            .Append("</tr>")
                            .Append("<tr>")
                                .Append("<td class=\"fairy-spec-value\" v-for=\"(currentItem,currentIndex) in currentData\" :key=\"currentIndex\">")
                                    .Append("<button @click=\"addTableValue(currentItem,currentIndex)\" type=\"button\" class=\"layui-btn layui-btn-sm fairy-spec-value-create\" style=\"margin-top: 4px;\"><i class=\"layui-icon layui-icon-addition\"></i>添加新值</button>")
                                .Append("</td>")
                            .Append("</tr>")
                            .Append("</tbody>")
                        .Append("</table>")
                    .Append("</div>")
                    .ToString())
                    .AddComputed("rows", new StringBuilder()
                        .Append("let maxRows=0;")
                        .Append("that.currentData.forEach(item=>{")
                            .Append("if(item.Values&&item.Values.length>maxRows){")
                            .Append("maxRows = item.Values.length;")
                            .Append("}")
                        .Append("});")
                        .Append("return Array.from({length: maxRows}, (_, index) => index);")
                    .ToString())
                    .AddMethods("addTableValue(currentItem,currentIndex)", new StringBuilder()
                        .Append("if(!that.currentData){")
                            .Append("that.currentData=[];")
                        .Append("}")
                        .Append("if(currentIndex<that.currentData.length){")
                            .Append("if(!that.currentData[currentIndex].Values){")
                                .Append("that.currentData[currentIndex].Values=[];")
                            .Append("}")
                            .Append("that.currentData[currentIndex].Values.push(\"\");")
                            .Append("renderForm();")
                        .Append("}")
                    .ToString())
                    .AddMethods("changeType(currentItem,currentIndex)", new StringBuilder()
                        .Append("if(!that.currentData){")
                            .Append("that.currentData=[];")
                        .Append("}")
                        .Append("if(currentIndex<that.currentData.length){")
                            .Append("that.currentData[currentIndex].Type=((that.currentData[currentIndex].Type||0)+1)%" + (EnumExtensions.GetValueEnumList<Lanravia.Enum.TableListModelType>(Lanravia.Enum.TableListModelType.Text)).Count + ";")
                            .Append("renderForm();")
                        .Append("}")
                    .ToString())
                    .AddMethods("changeValueType(currentItem,currentIndex)", new StringBuilder()
                        .Append("if(!that.currentData){")
                            .Append("that.currentData=[];")
                        .Append("}")
                        .Append("if(currentIndex<that.currentData.length){")
                            .Append("that.currentData[currentIndex].ValueType=((that.currentData[currentIndex].ValueType||0)+1)%" + (EnumExtensions.GetValueEnumList<Lanravia.Enum.TableListValueType>(Lanravia.Enum.TableListValueType.Single)).Count + ";")
                            .Append("renderForm();")
                        .Append("}")
                    .ToString())
                    .AddMethods("removeTitle(title)", new StringBuilder()
                        .Append("if(!that.currentData){")
                            .Append("that.currentData=[];")
                        .Append("}")
                        .AppendLine("TipsConfirm('确定删除该列吗?', function(){")
                            .Append("that.currentData=that.currentData.filter(x=>x.Title!=title);")
                        .AppendLine("},null);")
                    .ToString())
                    .AddMethods("moveTitleLeft(specIndex)", new StringBuilder()
                        .Append("if(!that.currentData){")
                            .Append("that.currentData=[];")
                        .Append("}")
                       .Append("if(specIndex>0&&specIndex<that.currentData.length){")
                       .Append("const element = that.currentData.splice(specIndex, 1)[0];")
                       .Append("that.currentData.splice(specIndex - 1, 0, element); ")
                       .Append("}")
                    .ToString())
                    .AddMethods("removeValue(currentIndex,valueIndex)", new StringBuilder()
                        .Append("if(!that.currentData){")
                            .Append("that.currentData=[];")
                        .Append("}")
                        .Append("if(currentIndex>=0&&currentIndex<that.currentData.length){")
                            .Append("if(!that.currentData[currentIndex].Values){")
                                .Append("that.currentData[currentIndex].Values=[];")
                            .Append("}")
                            .Append("if(valueIndex>=0&&valueIndex<that.currentData[currentIndex].Values.length){")
                                .AppendLine("TipsConfirm('确定删除该值吗?', function(){")
                                    .Append("that.currentData[currentIndex].Values.splice(valueIndex, 1);")
                                .AppendLine("},null);")
                            .Append("}")
                        .Append("}")
                    .ToString())
                  .AddMethods("moveValueUp(currentIndex,valueIndex)", new StringBuilder()
                        .Append("if(!that.currentData){")
                            .Append("that.currentData=[];")
                        .Append("}")
                       .Append("if(currentIndex>=0&&currentIndex<that.currentData.length){")
                            .Append("if(!that.currentData[currentIndex].Values){")
                                .Append("that.currentData[currentIndex].Values=[];")
                            .Append("}")
                           .Append("if(valueIndex>0&&valueIndex<that.currentData[currentIndex].Values.length){")
                               .Append("const element = that.currentData[currentIndex].Values.splice(valueIndex, 1)[0];")
                               .Append("that.currentData[currentIndex].Values.splice(valueIndex - 1, 0, element); ")
                           .Append("}")
                       .Append("}")
                    .ToString());
                
                // The remaining methods edit currentData in place. changeType and changeValueType
                // add one and wrap modulo the Count of EnumExtensions.GetValueEnumList for their
                // enum, which is fixed into the script at build time; if that Count is 5, a
                // ValueType of 4 becomes 0. moveTitleLeft and moveValueUp splice an item out and
                // back in one place earlier, turning ["a","b","c"] at index 2 into ["a","c","b"]
                // and ignoring index 0. removeTitle drops every column with that Title, and
                // removeValue drops one value, each only after TipsConfirm is accepted.
                return vue.ToString();
            }
            // Reached only for a null context, in which case the control contributes no markup and
            // the caller gets an empty string instead of an exception.
            return "";
        }
        /// <summary>
        /// 获取生成字符串类型表格列值对控件所需的链接库
        /// </summary>
        /// <returns>生成字符串类型表格列值对控件所需的链接库</returns>
        private static MyDictionary<string, Lanravia.Enum.ScriptType> Get_TableTitleValueList_RequiredScriptList()
        {
            // A new dictionary on each call, keyed by script path with its ScriptType. Its only
            // entry is the Vue global production build that runs the generated component's
            // template directives and methods.
            MyDictionary<string, Lanravia.Enum.ScriptType> list = new MyDictionary<string, Lanravia.Enum.ScriptType>();

            // The path is the site root plus Common.ScriptPath plus a fixed relative file. If the
            // Vue file moves, this string and its twin in the select control's list must both
            // change.
            list.Lanravia_AddOrCover(Common.GetRootDirectory() + Common.ScriptPath + "js/vue/vue.global.prod.js", Lanravia.Enum.ScriptType.javascript);

            // Only one entry is returned, yet the generated script also calls layer, Alert,
            // TipsConfirm and renderForm, which this list does not load, so they have to be
            // present on the page already.
            return list;
        }

        #endregion

        #region 控件字符串类型表格下拉单选框

        /// <summary>
        /// 生成字符串类型表格下拉单选框控件
        /// </summary>
        /// <param name="c">字符串类型表格下拉单选框控件数据上下文对象</param>
        /// <returns>生成字符串类型表格下拉单选框控件所需的Html代码及及链接库</returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToLayHtml(this UIContextBase.TableTitleValueSelect c)
        {
            // Extension form so callers can write c.ToLayHtml(); it adds nothing and returns
            // exactly what ToHtml returns, including for a null context.
            return ToHtml(c);
        }

 
        /// <summary>
        /// 生成字符串类型表格下拉单选框控件
        /// </summary>
        /// <param name="c">字符串类型表格下拉单选框控件数据上下文对象</param>
        /// <returns>生成字符串类型表格下拉单选框控件所需的Html代码及及链接库</returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.TableTitleValueSelect c)
        {
            // Key is the script list and Value is the HTML. Both parts are always built, so a null
            // context still yields the Vue script entry, paired with an empty HTML string.
            return new KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string>(Get_TableTitleValueSelect_RequiredScriptList(), Get_TableTitleValueSelect_ToHtml(c));
        }

        /// <summary>
        /// 获取生成字符串类型表格下拉单选框控件的Html代码
        /// </summary>
        /// <param name="c">字符串类型表格下拉单选框控件数据上下文对象</param>
        /// <returns>生成字符串类型表格下拉单选框控件的Html代码</returns>
        private static string Get_TableTitleValueSelect_ToHtml(UIContextBase.TableTitleValueSelect c)
        {
            // A null context yields an empty string. The component works on two pieces of data.
            // headData holds the column definitions from c.CurrentDictionary, read in the browser
            // as entries with the Title, Type, ValueType and Values fields the column editor
            // posts. currentData holds the chosen value per title. In the option template, a hole
            // such as { ','} is C# interpolation of a char, so the bare separator ",", "/" or "+"
            // lands inside the JavaScript quotes.
            if (c != null)
            {
                // c.Value is parsed into a map from column title to chosen value string. realData
                // posts one key per distinct headData entry with a non-empty Title, taking the
                // current value, or "" when there is none. Keys in currentData that match no
                // column are dropped, so titles A and B with currentData {A:"x", C:"y"} put
                // {"A":"x","B":""} in the hidden input.
                Dictionary<string, string> currentDictionary = UIContextBase.TableTitleValueSelect.GetListValue(c.Value);
                // When parsing gives null, the component starts with no chosen values, and
                // realData then posts "" for every titled column.
                if (currentDictionary == null)
                {
                    // With an empty map, lookups such as currentData[item.Title] read undefined,
                    // which realData turns into "" and the radio test treats as matching no
                    // option.
                    currentDictionary = new Dictionary<string, string>();
                }
                // Mounts on c.ID plus "_Box" and binds the hidden input whose id is c.ID to the
                // realData JSON. The first body row types a value straight into
                // currentData[Title], with one input per Type. For Range columns the numeric types
                // switch to text inputs so a "~"-joined pair can be typed, and their maxlength of
                // 19 or 41 is two 9- or 20-character values plus one separator. Clicking an option
                // below overwrites or appends to the same entry, so typed and picked values share
                // one field.
                Lanravia.ViewUI.VueHelper vue = Lanravia.ViewUI.VueHelper.Builder()
                    .SetID(c.ID + "_Box")
                    .AddTemplate("<input id=\"" + c.ID + "\" type=\"hidden\" :value=\"JSON.stringify(realData)\" />")
                    .AddEvalData("headData", c.CurrentDictionary.Lanravia_ToJsonString().GetJsUseValue())
                    .AddEvalData("currentData", currentDictionary.Lanravia_ToJsonString().GetJsUseValue())
                    .AddComputed("realData", new StringBuilder()
                        .Append("let list = {};")
                        .Append("that.headData.forEach((item,currentIndex)=>{")
                            .Append("if(typeof(item.Title)!=undefined&&item.Title!=null&&item.Title!=\"\"&&that.headData.indexOf(item) === currentIndex){")
                                .Append("list[item.Title]=that.currentData[item.Title]?that.currentData[item.Title]:\"\";")
                            .Append("}")
                        .Append("});")
                        .Append("return list;")
                    .ToString())
                    .AddTemplate(new StringBuilder()
                        .Append("<div class=\"layui-table-body\" style=\"max-width: 100%;\">")
                            .Append("<table class=\"layui-table\">")
                            .Append("<thead><tr>")
                                .Append("<th class=\"fairy-spec-name\" style=\"min-width:150px;\" v-for=\"(specItem,specIndex) in headData\" :key=\"specIndex\">")
                                .Append("{{specItem.Title}}")
                                .Append("</th>")
                            .Append("</tr></thead>")
                            .Append("<tbody>")
                                .Append("<tr>")
                                .Append("<td class=\"fairy-spec-value\" v-for=\"(currentItem,currentIndex) in headData\" :key=\"currentIndex\">")
                                    .Append($"<input v-if=\"currentItem.Type=={(int)Lanravia.Enum.TableListModelType.Text}\" type=\"text\" v-model=\"currentData[currentItem.Title]\" class=\"layui-input\" />")
                                    .Append($"<input v-if=\"currentItem.Type=={(int)Lanravia.Enum.TableListModelType.Text20}\" type=\"text\" v-model=\"currentData[currentItem.Title]\" class=\"layui-input\" maxlength=\"20\" />")
                                    .Append($"<input v-if=\"currentItem.Type=={(int)Lanravia.Enum.TableListModelType.Text100}\" type=\"text\" v-model=\"currentData[currentItem.Title]\" class=\"layui-input\" maxlength=\"100\" />")
                                    .Append($"<input v-if=\"currentItem.Type=={(int)Lanravia.Enum.TableListModelType.Text200}\" type=\"text\" v-model=\"currentData[currentItem.Title]\" class=\"layui-input\" maxlength=\"200\" />")
                                    .Append($"<input v-if=\"currentItem.Type=={(int)Lanravia.Enum.TableListModelType.Int}&&currentItem.ValueType!={(int)Lanravia.Enum.TableListValueType.Range}\" type=\"number\" v-model=\"currentData[currentItem.Title]\" class=\"layui-input\" lay-affix=\"number\" lay-precision=\"0\" maxlength=\"9\" />")
                                    .Append($"<input v-if=\"currentItem.Type=={(int)Lanravia.Enum.TableListModelType.Int}&&currentItem.ValueType=={(int)Lanravia.Enum.TableListValueType.Range}\" type=\"text\" v-model=\"currentData[currentItem.Title]\" class=\"layui-input\" maxlength=\"19\" />")
                                    .Append($"<input v-if=\"currentItem.Type=={(int)Lanravia.Enum.TableListModelType.Long}&&currentItem.ValueType!={(int)Lanravia.Enum.TableListValueType.Range}\" type=\"number\" v-model=\"currentData[currentItem.Title]\" class=\"layui-input\" lay-affix=\"number\" lay-precision=\"0\" maxlength=\"20\" />")
                                    .Append($"<input v-if=\"currentItem.Type=={(int)Lanravia.Enum.TableListModelType.Long}&&currentItem.ValueType=={(int)Lanravia.Enum.TableListValueType.Range}\" type=\"text\" v-model=\"currentData[currentItem.Title]\" class=\"layui-input\" maxlength=\"41\" />")
                                    .Append($"<input v-if=\"currentItem.Type=={(int)Lanravia.Enum.TableListModelType.Double}&&currentItem.ValueType!={(int)Lanravia.Enum.TableListValueType.Range}\" type=\"number\" v-model=\"currentData[currentItem.Title]\" class=\"layui-input\" lay-affix=\"number\" maxlength=\"20\" />")
                                    .Append($"<input v-if=\"currentItem.Type=={(int)Lanravia.Enum.TableListModelType.Double}&&currentItem.ValueType=={(int)Lanravia.Enum.TableListValueType.Range}\" type=\"text\" v-model=\"currentData[currentItem.Title]\" class=\"layui-input\" maxlength=\"41\" />")
                                    .Append($"<input v-if=\"currentItem.Type=={(int)Lanravia.Enum.TableListModelType.Double1}&&currentItem.ValueType!={(int)Lanravia.Enum.TableListValueType.Range}\" type=\"number\" v-model=\"currentData[currentItem.Title]\" class=\"layui-input\" lay-affix=\"number\" lay-precision=\"1\" maxlength=\"20\" />")
                                    .Append($"<input v-if=\"currentItem.Type=={(int)Lanravia.Enum.TableListModelType.Double1}&&currentItem.ValueType=={(int)Lanravia.Enum.TableListValueType.Range}\" type=\"text\" v-model=\"currentData[currentItem.Title]\" class=\"layui-input\" maxlength=\"41\" />")
                                    .Append($"<input v-if=\"currentItem.Type=={(int)Lanravia.Enum.TableListModelType.Double2}&&currentItem.ValueType!={(int)Lanravia.Enum.TableListValueType.Range}\" type=\"number\" v-model=\"currentData[currentItem.Title]\" class=\"layui-input\" lay-affix=\"number\" lay-precision=\"2\" maxlength=\"20\" />")
                                    .Append($"<input v-if=\"currentItem.Type=={(int)Lanravia.Enum.TableListModelType.Double2}&&currentItem.ValueType=={(int)Lanravia.Enum.TableListValueType.Range}\" type=\"text\" v-model=\"currentData[currentItem.Title]\" class=\"layui-input\" maxlength=\"41\" />")
                                .Append("</td>")
                            .Append("</tr>")
                            .Append("<tr v-for=\"(rowsItem,rowsIndex) in rows\" :key=\"rowsIndex\">")
                                .Append("<td class=\"fairy-spec-value\" v-for=\"(currentItem,currentIndex) in headData\" :key=\"currentIndex\">")
                                        .Append("<div v-if=\"currentItem.Values.length>rowsItem&&currentItem.ValueType==" + (int)Lanravia.Enum.TableListValueType.Multiple + "\">")
                                            .Append($"<div v-if=\"('{ ','}'+currentData[currentItem.Title]+'{ ','}').indexOf('{ ','}'+currentItem.Values[rowsItem]+'{ ','}')>-1\"  @click=\"removeMultiple(currentItem,currentItem.Values[rowsItem],'{ ','}')\" class=\"layui-unselect layui-form-checkbox layui-form-checked\" lay-skin=\"primary\"><div>")
                                            .Append("{{currentItem.Values[rowsItem]}}</div><i class=\"layui-icon layui-icon-ok\"></i></div>")
                                            .Append("<div v-else  @click=\"addMultiple(currentItem,currentItem.Values[rowsItem],',')\" class=\"layui-unselect layui-form-checkbox\" lay-skin=\"primary\"><div>{{currentItem.Values[rowsItem]}}</div><i class=\"layui-icon layui-icon-ok\"></i></div>")
                                        .Append("</div>")
                                        .Append("<div v-else-if=\"currentItem.Values.length>rowsItem&&currentItem.ValueType==" + (int)Lanravia.Enum.TableListValueType.MultipleSlash + "\">")
                                            .Append($"<div v-if=\"('{ '/'}'+currentData[currentItem.Title]+'{ '/'}').indexOf('{ '/'}'+currentItem.Values[rowsItem]+'{ '/'}')>-1\"  @click=\"removeMultiple(currentItem,currentItem.Values[rowsItem],'{ '/'}')\" class=\"layui-unselect layui-form-checkbox layui-form-checked\" lay-skin=\"primary\"><div>")
                                            .Append("{{currentItem.Values[rowsItem]}}</div><i class=\"layui-icon layui-icon-ok\"></i></div>")
                                            .Append("<div v-else  @click=\"addMultiple(currentItem,currentItem.Values[rowsItem],'/')\" class=\"layui-unselect layui-form-checkbox\" lay-skin=\"primary\"><div>{{currentItem.Values[rowsItem]}}</div><i class=\"layui-icon layui-icon-ok\"></i></div>")
                                        .Append("</div>")
                                        .Append("<div v-else-if=\"currentItem.Values.length>rowsItem&&currentItem.ValueType==" + (int)Lanravia.Enum.TableListValueType.MultipleAnd + "\">")
                                            .Append($"<div v-if=\"('{ '+'}'+currentData[currentItem.Title]+'{ '+'}').indexOf('{ '+'}'+currentItem.Values[rowsItem]+'{ '+'}')>-1\"  @click=\"removeMultiple(currentItem,currentItem.Values[rowsItem],'{ '+'}')\" class=\"layui-unselect layui-form-checkbox layui-form-checked\" lay-skin=\"primary\"><div>")
                                            .Append("{{currentItem.Values[rowsItem]}}</div><i class=\"layui-icon layui-icon-ok\"></i></div>")
                                            .Append("<div v-else  @click=\"addMultiple(currentItem,currentItem.Values[rowsItem],'+')\" class=\"layui-unselect layui-form-checkbox\" lay-skin=\"primary\"><div>{{currentItem.Values[rowsItem]}}</div><i class=\"layui-icon layui-icon-ok\"></i></div>")
                                        .Append("</div>")
                                        .Append("<div v-else-if=\"currentItem.Values.length>rowsItem\">")
                                            .Append("<div v-if=\"currentData[currentItem.Title]==currentItem.Values[rowsItem]\" class=\"layui-unselect layui-form-radio layui-form-radioed\"><i class=\"layui-anim layui-icon layui-icon-radio\"></i><div>{{currentItem.Values[rowsItem]}}</div></div>")
                                            .Append("<div v-else  @click=\"changeRadio(currentItem,currentItem.Values[rowsItem])\" class=\"layui-unselect layui-form-radio\"><i class=\"layui-anim layui-icon layui-icon-circle\"></i><div>{{currentItem.Values[rowsItem]}}</div></div>")
                                        .Append("</div>")
                                .Append("</td>")
                            .Append("</tr>")
                            .Append("</tbody>")
                        .Append("</table>")
                    .Append("</div>")
                    .ToString())
                    .AddComputed("rows", new StringBuilder()
                        .Append("let maxRows=0;")
                        .Append("that.headData.forEach(item=>{")
                            .Append("if(item.Values&&item.Values.length>maxRows){")
                            .Append("maxRows = item.Values.length;")
                            .Append("}")
                        .Append("});")
                        .Append("return Array.from({length: maxRows}, (_, index) => index);")
                    .ToString())
                    .AddMethods("changeRadio(currentItem,value)", new StringBuilder()
                        .Append("that.currentData[currentItem.Title]=value;")
                    .ToString())
                     .AddMethods("addMultiple(currentItem,value,sp)", new StringBuilder()
                        .Append("if(value!=null&&value!=\"\"){")
                            .Append("let currValue = \"\";")
                            .Append("if(typeof(that.currentData[currentItem.Title])!=\"undefined\"){")
                                .Append("currValue = that.currentData[currentItem.Title]+\"\";")
                            .Append("}")
                            .Append("let currValueArr = currValue.split(sp);")
                            .Append("if(currValueArr.indexOf(value)==-1){")
                                .Append("currValueArr.push(value);")
                            .Append("}")
                            .Append("that.currentData[currentItem.Title]= currValueArr.filter(item => item !== '').join(sp);")
                        .Append("}")
                    .ToString())
                    .AddMethods("removeMultiple(currentItem,value,sp)", new StringBuilder()
                        .Append("if(value!=null){")
                            .Append("let currValue = that.currentData[currentItem.Title]+\"\";")
                            .Append("let currValueArr = currValue.split(sp);")
                            .Append("that.currentData[currentItem.Title]= currValueArr.filter(item => item !== ''&&item!=value).join(sp);")
                        .Append("}")
                    .ToString());
                // In the option rows, Multiple, MultipleSlash and MultipleAnd columns act as
                // checkboxes over a separator-joined string, and the rest act as radios. A box
                // counts as checked when the value, wrapped in separators, occurs in the wrapped
                // current string: ",re," is absent from ",red,blue,", so "re" is not taken as
                // inside "red,blue". addMultiple splits, appends the value if it is absent and
                // rejoins without empty parts, so "" becomes "red", then "red,blue".
                // removeMultiple drops every part equal to the value.
                return vue.ToString();
            }
            // Null context only; ToHtml still pairs the Vue script list with this empty string.
            return "";
        }
        /// <summary>
        /// 获取生成字符串类型表格下拉单选框控件所需的链接库
        /// </summary>
        /// <returns>生成字符串类型表格下拉单选框控件所需的链接库</returns>
        private static MyDictionary<string, Lanravia.Enum.ScriptType> Get_TableTitleValueSelect_RequiredScriptList()
        {
            // A new dictionary on each call, holding only the Vue global production build, the
            // same single entry as the column editor's list.
            MyDictionary<string, Lanravia.Enum.ScriptType> list = new MyDictionary<string, Lanravia.Enum.ScriptType>();

            // Built the same way as the column editor's path, from the root, Common.ScriptPath and
            // a fixed file, so the two strings have to stay in step if the Vue file moves.
            list.Lanravia_AddOrCover(Common.GetRootDirectory() + Common.ScriptPath + "js/vue/vue.global.prod.js", Lanravia.Enum.ScriptType.javascript);

            // Vue alone drives this control. Its LayUI checkbox and radio classes sit on plain
            // divs whose clicks the generated methods handle, and no LayUI form script is listed.
            return list;
        }
        #endregion

        #region 控件文本图片编辑器


        /// <summary>
        /// 生成文本图片编辑器控件
        /// </summary>
        /// <param name="c">文本图片编辑器控件数据上下文对象</param>
        /// <returns>生成文本图片编辑器控件所需的Html代码及及链接库</returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToLayHtml(this UIContextBase.TextImageEditorList c)
        {
            // Extension form of the ToHtml below; it returns that method's pair unchanged, so both
            // call styles give the same script list and HTML.
            return ToHtml(c);
        }


        /// <summary>
        /// 生成文本图片编辑器控件
        /// </summary>
        /// <param name="c">文本图片编辑器控件数据上下文对象</param>
        /// <returns>生成文本图片编辑器控件所需的Html代码及及链接库</returns>
        public static KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.TextImageEditorList c)
        {
            // Pairs Get_TextImageEditorList_RequiredScriptList as Key with
            // Get_TextImageEditorList_ToHtml(c) as Value, the same shape the other controls'
            // ToHtml methods return. Both parts are computed afresh on each call.
            return new KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string>(Get_TextImageEditorList_RequiredScriptList(), Get_TextImageEditorList_ToHtml(c));
        }
        #endregion
    }
}
