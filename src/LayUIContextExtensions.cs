/*
 * Turns form-control models into LayUI-styled HTML, each paired with the script and stylesheet
 * paths that markup needs. Every control type has a ToLayHtml extension that forwards to a ToHtml
 * overload. That overload returns a KeyValuePair whose Key comes from a Get_X_RequiredScriptList
 * method and whose Value comes from a Get_X_ToHtml method, which returns an empty string for a
 * null control. The ControlBase overload renders a hidden input only when doNetControl is 0;
 * otherwise it converts the control to its child type and dispatches again at runtime. Several
 * renderers append inline jQuery scripts whose element IDs and variable names are built from the
 * control's ID or Name, so those values must be unique on a page.
 */
using Lanravia.Enum;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Lanravia
{
    public static partial class LayUIContextExtensions
    {
        #region ControlBase
        /// <summary> 
        /// 输入框 
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this ControlBase c)
        {
            // Only forwards to ToHtml, so the extension form and the plain static call produce
            // identical output.
            return ToHtml(c);
        }
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(ControlBase c)
        {
            // A doNetControl of 0 means the control is rendered as a plain hidden input. Any other
            // value sends it through the child-type conversion below.
            if (c.doNetControl == 0)
            {
                // The Key is null in this case because Get_ControlBase_RequiredScriptList returns
                // null, so callers must accept a null resource list.
                return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_ControlBase_RequiredScriptList(), Get_ControlBase_ToHtml(c));
            }
            // The dynamic cast moves overload resolution to runtime, so the converted object
            // reaches the ToHtml overload for its actual type; for example, a CheckBox result goes
            // to ToHtml(UIContextBase.CheckBox). Without the cast the call would bind statically
            // to this same ControlBase overload.
            return ToHtml((dynamic)UIContextBase.ToChildControl(c));
        }
        static string Get_ControlBase_ToHtml(ControlBase c)
        {
            if (c != null)
            {
                StringBuilder str = new StringBuilder();
                // The hidden input carries both Name and ID, so it posts under Name and scripts
                // can find it by ID.
                str.Append("<input type=\"hidden\"");
                str.AppendFormat(" name=\"{0}\" id=\"{1}\"", c.Name, c.ID);
                if (c.Readonly == true)
                {
                    str.Append(" readonly=\"readonly\"");
                }
                if (c.Disable == true)
                {
                    str.Append(" disabled=\"disabled\"");
                }
                if (string.IsNullOrEmpty(c.Class) == false)
                {
                    // A custom Class is appended after the LayUI base class; for example, Class
                    // "w200" gives class="layui-input w200".
                    str.AppendFormat(" class=\"layui-input {0}\"", c.Class);
                }
                else
                {
                    str.Append(" class=\"layui-input\"");
                }

                // A MaxLength of zero or less writes no maxlength attribute at all.
                if (c.MaxLength > 0)
                {
                    str.AppendFormat(" maxlength=\"{0}\"", c.MaxLength);
                }
                //自定义属性
                if (string.IsNullOrEmpty(c.Param) == false)
                {
                    // Param is appended verbatim as raw attribute text, so it must start with a
                    // space and be well-formed, for example ` data-x="1"`.
                    str.Append(c.Param);
                }
                str.Append(" autocomplete=\"off\"");
                str.AppendFormat(" placeholder=\"{0}\"", c.Title);

                // Only Value passes through EncodingHelper.ControlEncode here. Name, ID and Title
                // are written exactly as they are.
                str.AppendFormat(" value=\"{0}\"", EncodingHelper.ControlEncode(c.Value));
                str.Append(" />");

                return str.ToString();
            }
            // A null control still goes back through ToHtml and gets paired with the resource
            // list; only the markup is empty.
            return "";
        }
        static MyDictionary<string, ScriptType> Get_ControlBase_RequiredScriptList()
        {
            // Returning null signals that no extra scripts or stylesheets are needed for the plain
            // hidden input.
            return null;
        }
        static MyDictionary<string, ScriptType> Get_LayUI_RequiredScriptList()
        {
            // The shared LayUI resource set is reused by CheckBox and CheckBoxList. Each path is
            // Common.GetRootDirectory() plus Common.ScriptPath plus a relative file, and
            // ScriptType tells the caller whether to emit a script or a stylesheet reference.
            return new MyDictionary<string, ScriptType>() {
                {Common.GetRootDirectory() + Common.ScriptPath + "js/LayUI/layui.js",ScriptType.javascript},
                {Common.GetRootDirectory() + Common.ScriptPath + "js/LayUI/css/layui.css",ScriptType.css },
                {Common.GetRootDirectory() + Common.ScriptPath + "js/layui/append/append.css",ScriptType.css},
            };
        }
        #endregion ControlBase
        #region 百度地图
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.BaiduMap c)
        {
            return ToHtml(c);
        }
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.BaiduMap c)
        {
            // The map needs both the remote map API and the local map script and styles, which
            // come from Get_BaiduMap_RequiredScriptList.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_BaiduMap_RequiredScriptList(), Get_BaiduMap_ToHtml(c));
        }
        static string Get_BaiduMap_ToHtml(UIContextBase.BaiduMap c)
        {
            if (c != null)
            {
                // A null Value is treated as an empty string before parsing. The parsed object
                // feeds two fields: its address goes into the visible text box, and its JSON form
                // goes into the hidden textarea.
                BaiduMapValue vclass = new BaiduMapValue((c.Value ?? "").Trim()??"");

                StringBuilder str = new StringBuilder();
                #region Html
                str.Append("<div class=\"baiduMapWrap\">" + Environment.NewLine);
                str.Append("    <div class=\"baiduMapTextBox\">" + Environment.NewLine);
                // The visible search box gets the name and id "baiduMap" plus the control ID. The
                // control's own Name and ID are kept for the hidden textarea below.
                str.AppendFormat("        <input type=\"text\" name=\"baiduMap{0}\" id=\"baiduMap{0}\" ", c.ID);
                if (c.Readonly == true)
                {
                    str.Append(" readonly=\"readonly\"");
                }
                if (c.Disable == true)
                {
                    str.Append(" disabled=\"disabled\"");
                }
                if (string.IsNullOrEmpty(c.Class) == false)
                {
                    str.AppendFormat(" class=\"layui-input {0}\"", c.Class);
                }
                else
                {
                    str.Append(" class=\"layui-input\"");
                }

                if (c.MaxLength > 0)
                {
                    // The visible box is limited to MaxLength minus 47 when MaxLength exceeds 47,
                    // otherwise to MaxLength itself. For example, 100 gives maxlength 53 and 40
                    // gives maxlength 40.
                    if (c.MaxLength > 47)
                    {
                        str.AppendFormat(" maxlength=\"{0}\"", c.MaxLength - 47);
                    }
                    else
                    {
                        str.AppendFormat(" maxlength=\"{0}\"", c.MaxLength);
                    }
                }
                str.Append(" autocomplete=\"off\"");
                str.AppendFormat(" placeholder=\"{0}\"", c.Title);
                // Only the address part of the parsed value is shown, encoded, so the user edits
                // the text that the map search uses.
                str.AppendFormat(" value=\"{0}\"", EncodingHelper.ControlEncode(vclass.address));
                str.Append(" />" + Environment.NewLine);

                //Button
                str.Append("<a id=\"baiduMapSearch_click_button" + c.ID + "\" class=\"layui-btn\">" + IconHelper.location.ToString() + "点我定位</a>" + Environment.NewLine);

                str.Append("        </div>" + Environment.NewLine);

                str.Append("        <div style=\"display:none;\">" + Environment.NewLine);
                // The hidden textarea is the field carrying c.Name and c.ID. It repeats the
                // readonly and disabled flags so it behaves like the visible box.
                str.Append("            <textarea style=\"display:none;\" ");
                str.AppendFormat(" name=\"{0}\" id=\"{1}\"", c.Name, c.ID);
                if (c.Readonly == true)
                {
                    str.Append(" readonly=\"readonly\"");
                }
                if (c.Disable == true)
                {
                    str.Append(" disabled=\"disabled\"");
                }
                // The whole parsed value is serialized to JSON and encoded as the textarea
                // content, so a post returns the structured value and not just the address text.
                str.AppendFormat(">{0}", EncodingHelper.ControlEncode(vclass.Lanravia_ToJsonString()));
                str.Append("</textarea>" + Environment.NewLine);
                str.Append("        </div>" + Environment.NewLine);

                #region MapDiv
                // The map container and every element inside it are suffixed with c.ID, which lets
                // several maps coexist on one page.
                str.Append("<div id=\"baidu_Map" + c.ID + "\" class=\"baiduMapBox\">");
                {
                    str.Append("   <div class=\"baiduMapImg\" id=\"MapH_div_map" + c.ID + "\"></div>");
                    //提示信息
                    #region Div提示信息
                    str.Append("   <div id=\"MapH_div_suggest" + c.ID + "\" class=\"MapH_div_suggest baiduMapaddrs\"> ");
                    {
                        str.Append("       <div class=\"baiduMapbox\">");
                        {
                            str.Append("           <div class=\"baiduMapheadBox\">");
                            {
                                // The address count and the suggestion list below are empty
                                // placeholders at render time; the MapH_ ids are suffixed with
                                // c.ID so the client script can target this instance.
                                str.Append("               <h3 class=\"baiduMaphead\">共&nbsp;<a id=\"MapH_addrItemCount" + c.ID + "\" class=\"MapH_addrItemCount\"></a>&nbsp;个地址</h3>");
                                str.Append("               <span class=\"baiduMapheadclose\">X</span>");
                                str.Append("               <div style=\"clear:both;\"></div>");
                            }
                            str.Append("           </div>");
                            str.Append("           <div style=\"clear:both;\"></div>");
                            str.Append("           <div id=\"MapH_ul_listSuggest" + c.ID + "\" class=\"MapH_ul_listSuggest baiduMaplists\" style=\"overflow-y:auto;\"></div>");
                        }
                        str.Append("       </div>");
                    }
                    str.Append("   </div>");
                    #endregion
                }
                str.Append("</div>");
                #endregion MapDiv
                //需要执行的js
                str.Append(ScriptHelper.GetJqueryScript("$(\"#baidu_Map" + c.ID + "\").BaiduMap({MapBox:$('#MapH_div_map" + c.ID + "'),searchBtn:$('#baiduMapSearch_click_button" + c.ID + "'),searchText:$('#baiduMap" + c.ID + "'),resultValue:" + c.GetJqueryElement() + "});", ""));

                str.Append("    <div style=\"clear:both;\"></div>" + Environment.NewLine);
                str.Append("</div>" + Environment.NewLine);
                #endregion Html
                return str.ToString();
            }
            return "";
        }
        static MyDictionary<string, ScriptType> Get_BaiduMap_RequiredScriptList()
        {
            return new MyDictionary<string, ScriptType>() {
                {"http://api.map.baidu.com/api?v=1.3&ak=",ScriptType.javascript},
                {Common.GetRootDirectory() + Common.ScriptPath + "js/baiduMap/baiduMap.js",ScriptType.javascript},
                {Common.GetRootDirectory() + Common.ScriptPath + "js/baiduMap/map.css",ScriptType.css},
            };
        }
        #endregion 百度地图

        #region CheckBox
        /// <summary> 
        /// 复选框
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.CheckBox c)
        {
            return ToHtml(c);
        }
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.CheckBox c)
        {
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_CheckBox_RequiredScriptList(), Get_CheckBox_ToHtml(c));
        }
        static string Get_CheckBox_ToHtml(UIContextBase.CheckBox c)
        {
            if (c != null)
            {
                StringBuilder str = new StringBuilder();
                // Unlike the input controls, the checkbox gets no layui-input base class; only a
                // custom Class is written.
                str.Append("<input type=\"checkbox\"");
                str.AppendFormat(" name=\"{0}\" id=\"{1}\"", c.Name, c.ID);
                if (c.Readonly == true)
                {
                    str.Append(" readonly=\"readonly\"");
                }
                if (c.Disable == true)
                {
                    str.Append(" disabled=\"disabled\"");
                }
                if (string.IsNullOrEmpty(c.Class) == false)
                {
                    str.AppendFormat(" class=\"{0}\"", c.Class);
                }

                if (c.MaxLength > 0)
                {
                    str.AppendFormat(" maxlength=\"{0}\"", c.MaxLength);
                }
                // The box is checked only when Value equals true.ToString(), which is "True",
                // using an ordinal comparison. For example, "True" checks the box, while "true" or
                // "1" leave it unchecked.
                if (c.Value == true.ToString())
                {
                    str.Append(" checked=\"checked\"");
                }
                //自定义属性
                str.Append(" lay-skin=\"primary\" ");
                if (string.IsNullOrEmpty(c.Param) == false)
                {
                    str.Append(c.Param);
                }
                // The submitted value is always "True", which matches the string the checked test
                // above looks for, so a posted and re-rendered value stays checked.
                str.Append(" value=\"" + true.ToString() + "\"");
                str.Append(" autocomplete=\"off\"");
                str.AppendFormat(" title=\"{0}\"", c.Title);

                str.Append(" />");

                return str.ToString();
            }
            return "";
        }
        static MyDictionary<string, ScriptType> Get_CheckBox_RequiredScriptList()
        {
            return Get_LayUI_RequiredScriptList();
        }
        #endregion CheckBox

        #region CheckBoxList
        /// <summary> 
        /// 多选列表框
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.CheckBoxList c)
        {
            return ToHtml(c);
        }
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.CheckBoxList c)
        {
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_CheckBoxList_RequiredScriptList(), Get_CheckBoxList_ToHtml(c));
        }
        static string Get_CheckBoxList_ToHtml(UIContextBase.CheckBoxList c)
        {
            if (c != null)
            {
                StringBuilder str = new StringBuilder();
                // The span wrapper owns the control ID and Title. The checkboxes inside have no id
                // and share c.Name, so a form post sends one value per checked box.
                str.AppendFormat("<span id=\"{0}\" title=\"{1}\"", c.ID, c.Title);
                str.Append(" style=\"display:inline-block;\"");
                if (string.IsNullOrEmpty(c.Class) == false)
                {
                    str.AppendFormat(" class=\"CheckBoxList {0}\"", c.Class);
                }
                else
                {
                    str.Append(" class=\"CheckBoxList\"");
                }
                str.Append(">");
                // String and Dictionary modes both render from DictionaryList; ChosenDisableList
                // mode uses per-item disabled flags; any other mode renders an empty span.
                if (c.FunMode == FunMode.String || c.FunMode == FunMode.Dictionary)
                {
                    //字典方式读取选项
                    if (c.FunMode == FunMode.String)
                    {
                        if (string.IsNullOrWhiteSpace(c.Param) == false)
                        {
                            // In String mode, Param is evaluated as a string-to-string dictionary
                            // and passed to SetParam before DictionaryList is read. A blank Param
                            // skips this step.
                            c.SetParam(EvalHelper.Eval<Dictionary<string, string>>("", c.Param));
                        }
                    }
                    if (c.DictionaryList != null && c.DictionaryList.Count > 0)
                    {
                        foreach (var kv in c.DictionaryList)
                        {
                            str.Append("<input type=\"checkbox\"");
                            str.AppendFormat(" name=\"{0}\"", c.Name);
                            str.Append(" lay-skin=\"primary\" ");
                            if (c.Readonly == true)
                            {
                                str.Append(" readonly=\"readonly\"");
                            }
                            if (c.Disable == true)
                            {
                                str.Append(" disabled=\"disabled\"");
                            }
                            if (string.IsNullOrEmpty(c.Class) == false)
                            {
                                str.AppendFormat(" class=\"{0}\"", c.Class);
                            }
                            // Wrapping both sides in commas matches whole keys only. With Value
                            // "1,12", the search text is ",1,12,", so key "12" matches ",12," and
                            // key "2" does not.
                            if (("," + c.Value + ",").IndexOf("," + kv.Key + ",") > -1)
                            {
                                str.Append(" checked=\"checked\"");
                            }
                            str.AppendFormat(" value=\"{0}\"", EncodingHelper.ControlEncode(kv.Key));
                            str.Append(" autocomplete=\"off\"");
                            str.AppendFormat(" title=\"{0}\" />", EncodingHelper.ControlEncode(kv.Value));
                        }
                    }
                }
                else if (c.FunMode == FunMode.ChosenDisableList && c.ChosenDisableList != null && c.ChosenDisableList.Count > 0)
                {
                    //加载不可用选中列表
                    foreach (ChosenDisableModel kv in c.ChosenDisableList)
                    {
                        // Each item renders as a LayUI primary-skin checkbox sharing c.Name, and
                        // every item's value and title both come from kv.Value.
                        str.Append("<input type=\"checkbox\"");
                        str.AppendFormat(" name=\"{0}\"", c.Name);
                        str.Append(" lay-skin=\"primary\" ");
                        if (c.Readonly == true)
                        {
                            str.Append(" readonly=\"readonly\"");
                        }
                        // Precedence runs as follows: when the whole control is disabled, every
                        // box is disabled and selected ones still show checked. Otherwise a
                        // disabled item is disabled and never checked, even if its value is
                        // selected. Only the remaining items are checked by the comma-wrapped
                        // match.
                        if (c.Disable == true)
                        {
                            str.Append(" disabled=\"disabled\"");
                            if (("," + c.Value + ",").IndexOf("," + kv.Value + ",") > -1)
                            {
                                str.Append(" checked=\"checked\"");
                            }
                        }
                        else if (kv.Disabled)
                        {
                            //禁用选项
                            str.Append(" disabled=\"disabled\"");
                        }
                        else if (("," + c.Value + ",").IndexOf("," + kv.Value + ",") > -1)
                        {
                            str.Append(" checked=\"checked\"");
                        }
                        if (string.IsNullOrEmpty(c.Class) == false)
                        {
                            str.AppendFormat(" class=\"{0}\"", c.Class);
                        }
                        // Key-value pairs aren't used in this mode: the encoded kv.Value serves as
                        // both the posted value and the visible title.
                        str.AppendFormat(" value=\"{0}\"", EncodingHelper.ControlEncode(kv.Value));
                        str.Append(" autocomplete=\"off\"");
                        str.AppendFormat(" title=\"{0}\" />", EncodingHelper.ControlEncode(kv.Value));
                    }

                }
                // The span is closed in every mode, so an unknown mode or an empty list still
                // yields a well-formed empty wrapper.
                str.Append("</span>");
                return str.ToString();
            }
            return "";
        }
        static MyDictionary<string, ScriptType> Get_CheckBoxList_RequiredScriptList()
        {
            return Get_LayUI_RequiredScriptList();
        }
        #endregion CheckBoxList

        #region CheckBoxTableList

        /// <summary> 
        /// 多选列表框（表格方式）
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.CheckBoxTableList c)
        {
            return ToHtml(c);
        }
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.CheckBoxTableList c)
        {
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_CheckBoxTableList_RequiredScriptList(), Get_CheckBoxTableList_ToHtml(c));
        }
        static string Get_CheckBoxTableList_ToHtml(UIContextBase.CheckBoxTableList c)
        {
            if (c != null)
            {
                StringBuilder str = new StringBuilder();
                //输入框
                str.Append("<input type=\"hidden\"");
                // The hidden input holds the selected IDs as a comma-joined string; the tree's
                // onCheck callback rewrites it on every check change.
                str.AppendFormat(" name=\"{0}\" id=\"{1}\"", c.Name, c.ID);
                if (c.Readonly == true)
                {
                    str.Append(" readonly=\"readonly\"");
                }
                if (c.Disable == true)
                {
                    str.Append(" disabled=\"disabled\"");
                }
                if (string.IsNullOrEmpty(c.Class) == false)
                {
                    str.AppendFormat(" class=\"{0}\"", c.Class);
                }
                //自定义属性
                if (string.IsNullOrEmpty(c.Param) == false)
                {
                    str.Append(c.Param);
                }
                str.Append(" autocomplete=\"off\"");
                str.AppendFormat(" title=\"{0}\"", c.Title);

                str.AppendFormat(" value=\"{0}\"", EncodingHelper.ControlEncode(c.Value));

                str.Append(" />" + Environment.NewLine);

                // The list's id is c.Name plus "Tree", and that exact id is what the callback's
                // getZTreeObj lookup and the init call use, so the three must stay in step.
                str.AppendFormat("<ul id=\"{0}Tree\" class=\"ztree\" title=\"{1}\"></ul>", c.Name, c.Title);

                // String mode builds nodes from Param, and CheckBoxTable uses CheckTableList. Any
                // other mode leaves the list null, which renders an empty tree.
                IList<CheckTableList> strParameterList = null;
                if (c.FunMode == UIContextBase.CheckBoxTableList.funMode.String)
                {
                    if (string.IsNullOrWhiteSpace(c.Param) == false)
                    {
                        // String mode evaluates Param into the node list; a blank Param leaves the
                        // list null.
                        strParameterList = EvalHelper.Eval<IList<CheckTableList>>("", c.Param);
                    }
                }
                else if (c.FunMode == UIContextBase.CheckBoxTableList.funMode.CheckBoxTable)
                {
                    strParameterList = c.CheckTableList;
                }

                // The settings, the node data and the init call are emitted as one inline jQuery
                // script right after the markup.
                str.Append(ScriptHelper.GetJqueryScript(Get_CheckBoxTableList_JavaScript(c, strParameterList), ""));

                return str.ToString();
            }
            return "";
        }
        static string Get_CheckBoxTableList_JavaScript(UIContextBase.CheckBoxTableList c, IList<CheckTableList> strParameterList)
        {
            StringBuilder str = new StringBuilder();
            // The JavaScript variable names are prefixed with c.Name, so two tree controls on one
            // page don't overwrite each other's setting and treeNodes globals.
            str.AppendFormat("var {0}setting =", c.Name);
            str.Append("{" + Environment.NewLine);
            // In zTree, "ps" for both Y and N means checking or unchecking a node cascades to its
            // parent and its children.
            str.Append("check: {enable: true,chkStyle:\"checkbox\",chkboxType:{\"Y\":\"ps\",\"N\":\"ps\"}}" + Environment.NewLine);
            // Simple data mode builds the hierarchy from flat id/pId pairs, with pId 0 treated as
            // the root.
            str.Append(",data:{simpleData:{enable: true,idKey:\"id\",pIdKey: \"pId\",rootPId: 0}}" + Environment.NewLine);
            str.Append(",view:{showIcon:false}" + Environment.NewLine);
            //回调函数
            str.Append(",callback:{onCheck:" + Environment.NewLine);
            // On each check, the callback joins the ids of all checked nodes with commas, skipping
            // empty or "undefined" ids, and strips the leading comma. For example, nodes 3 and 5
            // give ",3,5", which becomes "3,5" and is written into the hidden input.
            str.Append("function(event, treeId, treeNode){" + Environment.NewLine
                     + "    var s = \"\";" + Environment.NewLine
                     + "    var treeObj = $.fn.zTree.getZTreeObj(\"" + c.Name + "Tree\");" + Environment.NewLine
                     + "    var nodes = treeObj.getCheckedNodes(true);" + Environment.NewLine
                     + "    if (nodes.length>0) {" + Environment.NewLine
                     + "      for(var i=0;i<nodes.length;i++){" + Environment.NewLine
                     + "        if (nodes[i].id != \"undefined\" &&nodes[i].id != \"\"){" + Environment.NewLine
                     + "            s = s + \",\" +nodes[i].id;" + Environment.NewLine
                     + "         }" + Environment.NewLine
                     + "      };" + Environment.NewLine
                     + "    }" + Environment.NewLine
                     + "    if (s != \"\")" + Environment.NewLine
                     + "    {" + Environment.NewLine
                     + "        s = s.substr(1);" + Environment.NewLine
                     + "    }" + Environment.NewLine
                     + "    " + c.GetJqueryElement() + ".val(s);" + Environment.NewLine
                     + " }" + Environment.NewLine
            );
            str.Append("}" + Environment.NewLine);
            str.Append("};" + Environment.NewLine);
            //数据
            str.AppendFormat("var {0}treeNodes =", c.Name);
            str.Append("[");
            //选中
            IList<string> strIdList = (c.Value ?? "").Trim().Split(',');
            //值
            if (strParameterList != null)
            {
                // n counts the nodes already written, so a comma goes only between node literals
                // and never before the first one.
                int n = 0;
                foreach (CheckTableList kv in strParameterList)
                {
                    if (n > 0)
                    {
                        str.Append(",");
                    }
                    string strChecked = "false";
                    // The match is on whole list entries and the entries are not trimmed. For
                    // example, Value "3,5" checks nodes "3" and "5", but "3, 5" produces " 5",
                    // which doesn't match node "5".
                    if (strIdList.Contains(kv.ID))
                    {
                        strChecked = "true";
                    }
                    // Each node's id, parent id and title are encoded before being placed inside
                    // JavaScript string literals. Every node starts collapsed.
                    str.AppendFormat("{{id:\"{0}\",pId:\"{1}\",name:\"{2}\",checked:{3},open:false}}", EncodingHelper.ControlEncode(kv.ID), EncodingHelper.ControlEncode(kv.ParentId), EncodingHelper.ControlEncode(kv.Title), strChecked);
                    n++;
                }
            }
            str.Append("];" + Environment.NewLine);
            // Initializes the tree on the list element using the name-prefixed settings and node
            // array declared above.
            str.AppendFormat("$.fn.zTree.init($(\"#{0}Tree\"), {0}setting, {0}treeNodes);" + Environment.NewLine, c.Name);

            return str.ToString();
        }
        static MyDictionary<string, ScriptType> Get_CheckBoxTableList_RequiredScriptList()
        {
            // These are the zTree core and check-box extension scripts plus the theme stylesheet,
            // loaded in place of the LayUI set.
            return new MyDictionary<string, ScriptType>() {
                {Common.GetRootDirectory() + Common.ScriptPath + "js/zTree/js/jquery.ztree.core.js",ScriptType.javascript},
                {Common.GetRootDirectory() + Common.ScriptPath + "js/zTree/js/jquery.ztree.excheck.js",ScriptType.javascript},
                {Common.GetRootDirectory() + Common.ScriptPath + "js/zTree/css/metroStyle/metroStyle.css",ScriptType.css},
            };
        }
        #endregion CheckBoxTableList

        #region CheckCode
        /// <summary> 
        /// 验证码 
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.CheckCode c)
        {
            return ToHtml(c);
        }
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.CheckCode c)
        {
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_CheckCode_RequiredScriptList(), Get_CheckCode_ToHtml(c));
        }
        static string Get_CheckCode_ToHtml(UIContextBase.CheckCode c)
        {
            if (c != null)
            {
                StringBuilder str = new StringBuilder();
                // Here the custom Class goes on the wrapper div and not on the input, which always
                // gets just layui-input.
                str.Append("<div class=\"CheckCodeBox" + (string.IsNullOrEmpty(c.Class) ? "" : " " + c.Class) + "\">");
                str.Append("<input type=\"text\"");
                str.AppendFormat(" name=\"{0}\" id=\"{1}\"", c.Name, c.ID);
                if (c.Readonly == true)
                {
                    str.Append(" readonly=\"readonly\"");
                }
                if (c.Disable == true)
                {
                    str.Append(" disabled=\"disabled\"");
                }
                str.Append(" class=\"layui-input\"");

                if (c.MaxLength > 0)
                {
                    str.AppendFormat(" maxlength=\"{0}\"", c.MaxLength);
                }
                //自定义属性
                if (string.IsNullOrEmpty(c.Param) == false)
                {
                    str.Append(c.Param);
                }
                str.Append(" autocomplete=\"off\"");
                str.AppendFormat(" placeholder=\"{0}\"", c.Title);

                str.AppendFormat(" value=\"{0}\"", EncodingHelper.ControlEncode(c.Value));
                str.Append(" />");
                // The image has no src at render time; the script below assigns one.
                str.AppendFormat("<img name=\"{0}_CheckCode\" id=\"{1}_CheckCode\" alt=\"看不清，请点击刷新\" />", c.Name, c.ID);
                str.Append("<div style=\"clear:both;\"></div>");
                str.Append("</div>");

                // Clicking the image loads a fresh code from the ValidateCode handler, passing the
                // control name and the image's current size; the r timestamp makes every URL
                // distinct. After 100 ms, the input is resized to half the box width minus 1 minus
                // its left and right borders (a 300px box with 1px borders gives 147px). The image
                // is then styled to match the input and clicked once to load the first code.
                str.Append(ScriptHelper.GetJqueryScript(
                            "$(\"#" + c.ID + "_CheckCode\").on(\"click\", function () {" + Environment.NewLine +
                            "var that = $(this);" + Environment.NewLine +
                            "that.attr(\"src\", \"/Handler/ValidateCode?name=" + c.Name + "&width=\" + $(that).width() + \"&height=\" + $(that).height() + \"&r=\" + new Date().getTime());" + Environment.NewLine +
                            "});" + Environment.NewLine +
                            //获取验证码高度。
                            "setTimeout(function(){" + Environment.NewLine +
                            "var codeImg = $(\"#" + c.ID + "_CheckCode\");" + Environment.NewLine +
                            "var input = " + c.GetJqueryElement() + ";" + Environment.NewLine +
                            "var box = codeImg.parents('div.CheckCodeBox').eq(0);" + Environment.NewLine +
                            "var width = (parseFloat(box.width())/2-1-parseFloat(input.css('border-left-width'))-parseFloat(input.css('border-right-width')))+'px';" + Environment.NewLine +
                            "input.css({\"width\":width,\"margin\":\"0px\",\"text-indent\":\"5px\",\"padding-left\":\"0px\",\"padding-right\":\"0px\"});" + Environment.NewLine +
                            "codeImg.css({\"height\":input.height(),\"border\":input.css(\"border\"),\"width\":width,\"margin\":\"0px\",\"padding-top\":input.css(\"padding-top\"),\"padding-bottom\":input.css(\"padding-bottom\"),\"padding-left\":\"0px\",\"padding-right\":\"0px\"});" + Environment.NewLine +
                            "$(\"#" + c.ID + "_CheckCode\").click();" + Environment.NewLine +
                            "},100);", ""
                            ));
                return str.ToString();
            }
            return "";
        }
        static MyDictionary<string, ScriptType> Get_CheckCode_RequiredScriptList()
        {
            // Returns null because the captcha needs no extra scripts or stylesheets beyond jQuery
            // for its inline script.
            return null;
        }
        #endregion CheckCode

        #region ChosenList
        #region 法务系统
        /// <summary> 
        /// 表格【用于法务系统】
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.ChosenList c)
        {
            return ToHtml(c);
        }
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.ChosenList c)
        {
            // Pairs the ChosenList resource list with its markup, following the same pattern as
            // the other controls.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_ChosenList_RequiredScriptList(), Get_ChosenList_ToHtml(c));
        }
        #endregion
        #endregion ChosenList
    }
}
