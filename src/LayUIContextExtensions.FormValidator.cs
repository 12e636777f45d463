/*
 * Renders a FormValidator as a LayUI card that holds a responsive grid form, followed by its
 * validation script. The public ToLay* extension methods forward to ToHtml, ToSetHtml or
 * ToViewHtml. Each of those builds the form markup first, appends the output of
 * GetFormValidatorJavaScript, and returns it paired with a script dictionary. That dictionary is
 * the base form script list merged with the scripts that every child control reports. In
 * Get_FormValidator_ToHtml, each FormValidatorItem becomes a wrapper with a label and an input
 * column. The input column holds the item's control HTML, obtained through ToLayControl and
 * ToLayHtml.
 */
#region 使用命名空间

using Lanravia.Enum;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static Lanravia.UIContextBase;

#endregion 使用命名空间

namespace Lanravia
{
    public static partial class LayUIContextExtensions
    {
        #region 表单类

        /// <summary>
        /// 将一个表单转换为LayUI的HTML代码
        /// </summary>
        /// <param name="c">表单</param>
        /// <param name="mode">提示模式</param>
        /// <param name="submitOnce">保证表单是否仅提交成功一次</param>
        /// <param name="errorFocus">提交出错时是否自动定位到第一个错误项</param>
        /// <param name="forceValid">强制验证</param>
        /// <param name="inIframe">是否返回Iframe页面</param>
        /// <param name="ajaxForm">是否为ajax方式提交.默认为null或不为null时重写默认行为</param>
        /// <param name="ajaxPrompt">ajax提交成功提示.默认为null或不为null时重写默认行为</param>
        /// <param name="onSuccess">自行处理页面脚本.不为null时重写默认行为.统一返回key名为content的json格式弹出提示</param>
        /// <param name="onError">提交error错误处理.不为null时重写默认行为.统一返回ajaxPrompt文件content字断信息</param>
        /// <returns>Layui静态脚本文件名和Layui的html代码</returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this FormValidator c,
            FormTipMode mode = FormTipMode.FollowTip, bool submitOnce = false, bool errorFocus = true, bool forceValid = false,
            bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null)
        {
            // Extension entry point. It passes every argument unchanged to ToHtml, so both calls
            // give identical output.
            return ToHtml(c, mode, submitOnce, errorFocus, forceValid, inIframe, ajaxForm, ajaxPrompt, onSuccess, onError);
        }

        /// <summary>
        /// 将一个表单转换为LayUI的HTML代码
        /// </summary>
        /// <param name="c">表单</param>
        /// <param name="mode">提示模式</param>
        /// <param name="submitOnce">保证表单是否仅提交成功一次</param>
        /// <param name="errorFocus">提交出错时是否自动定位到第一个错误项</param>
        /// <param name="forceValid">强制验证</param>
        /// <param name="inIframe">是否返回Iframe页面</param>
        /// <param name="ajaxForm">是否为ajax方式提交.默认为null或不为null时重写默认行为</param>
        /// <param name="ajaxPrompt">ajax提交成功提示.默认为null或不为null时重写默认行为</param>
        /// <param name="onSuccess">自行处理页面脚本.不为null时重写默认行为.统一返回key名为content的json格式弹出提示</param>
        /// <param name="onError">提交error错误处理.不为null时重写默认行为.统一返回ajaxPrompt文件content字断信息</param>
        /// <returns>Layui静态脚本文件名和Layui的html代码</returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLaySetHtml(this FormValidator c, IModels model,
            FormTipMode mode = FormTipMode.FollowTip, bool submitOnce = false, bool errorFocus = true, bool forceValid = false,
            bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null)
        {
            // Extension form of ToSetHtml. The model is passed through so the markup builder can
            // use it alongside the form definition.
            return ToSetHtml(c, model, mode, submitOnce, errorFocus, forceValid, inIframe, ajaxForm, ajaxPrompt, onSuccess, onError);
        }

        /// <summary>
        /// 将一个表单转换为LayUI的HTML代码
        /// </summary>
        /// <param name="c">表单</param>
        /// <param name="mode">提示模式</param>
        /// <param name="submitOnce">保证表单是否仅提交成功一次</param>
        /// <param name="errorFocus">提交出错时是否自动定位到第一个错误项</param>
        /// <param name="forceValid">强制验证</param>
        /// <param name="inIframe">是否返回Iframe页面</param>
        /// <param name="ajaxForm">是否为ajax方式提交.默认为null或不为null时重写默认行为</param>
        /// <param name="ajaxPrompt">ajax提交成功提示.默认为null或不为null时重写默认行为</param>
        /// <param name="onSuccess">自行处理页面脚本.不为null时重写默认行为.统一返回key名为content的json格式弹出提示</param>
        /// <param name="onError">提交error错误处理.不为null时重写默认行为.统一返回ajaxPrompt文件content字断信息</param>
        /// <returns>Layui静态脚本文件名和Layui的html代码</returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayViewHtml(this FormValidator c, IModels model,
            FormTipMode mode = FormTipMode.FollowTip, bool submitOnce = false, bool errorFocus = true, bool forceValid = false,
            bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null)
        {
            // Extension form of ToViewHtml. It differs from ToLaySetHtml only in which builder
            // ends up receiving the model.
            return ToViewHtml(c, model, mode, submitOnce, errorFocus, forceValid, inIframe, ajaxForm, ajaxPrompt, onSuccess, onError);
        }

        /// <summary>
        /// 将一个表单转换为LayUI的HTML代码
        /// </summary>
        /// <param name="c">表单</param>
        /// <param name="mode">提示模式</param>
        /// <param name="submitOnce">保证表单是否仅提交成功一次</param>
        /// <param name="errorFocus">提交出错时是否自动定位到第一个错误项</param>
        /// <param name="forceValid">强制验证</param>
        /// <param name="inIframe">是否返回Iframe页面</param>
        /// <param name="ajaxForm">是否为ajax方式提交.默认为null或不为null时重写默认行为</param>
        /// <param name="ajaxPrompt">ajax提交成功提示.默认为null或不为null时重写默认行为</param>
        /// <param name="onSuccess">自行处理页面脚本.不为null时重写默认行为.统一返回key名为content的json格式弹出提示</param>
        /// <param name="onError">提交error错误处理.不为null时重写默认行为.统一返回ajaxPrompt文件content字断信息</param>
        /// <returns>Layui静态脚本文件名和Layui的html代码</returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(FormValidator c,
            FormTipMode mode = FormTipMode.FollowTip, bool submitOnce = false, bool errorFocus = true, bool forceValid = false,
            bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null)
        {
            MyDictionary<string, ScriptType> dysc = new MyDictionary<string, ScriptType>();
            // The form markup comes first and the validation script is appended after it, so the
            // returned string is the HTML followed by the script. dysc receives the scripts
            // collected from the child controls.
            string html = Get_FormValidator_ToHtml(c, mode, out dysc);
            html += GetFormValidatorJavaScript(c, mode, submitOnce, errorFocus, forceValid, inIframe, ajaxForm, ajaxPrompt, onSuccess, onError);
            // The pair's key is the base list from Get_FormValidator_RequiredScriptList merged
            // with the child-control scripts in dysc through Lanravia_AddRangeOrCover. Keys are
            // script file names.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_FormValidator_RequiredScriptList().Lanravia_AddRangeOrCover(dysc), html);
        }

        /// <summary>
        /// 将一个表单转换为LayUI的HTML代码
        /// </summary>
        /// <param name="c">表单</param>
        /// <param name="mode">提示模式</param>
        /// <param name="submitOnce">保证表单是否仅提交成功一次</param>
        /// <param name="errorFocus">提交出错时是否自动定位第一个错误</param>
        /// <param name="forceValid">强制验证</param>
        /// <param name="inIframe">是否返回Iframe页面</param>
        /// <param name="ajaxForm">是否为ajax方式提交.默认为null或不为null时重写默认行为</param>
        /// <param name="ajaxPrompt">ajax提交成功提示.默认为null或不为null时重写默认行为</param>
        /// <param name="onSuccess">自行处理页面脚本.不为null时重写默认行为.统一返回key名为content的json格式弹出提示</param>
        /// <param name="onError">提交error错误处理.不为null时重写默认行为.统一返回ajaxPrompt文件content字断信息</param>
        /// <returns>Layui静态脚本文件名和Layui的html代码</returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToSetHtml(FormValidator c, IModels model, 
            FormTipMode mode = FormTipMode.FollowTip, bool submitOnce = false, bool errorFocus = true, bool forceValid = false,
            bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null)
        {
            MyDictionary<string, ScriptType> dysc = new MyDictionary<string, ScriptType>();
            // Differs from ToHtml only in calling Get_FormValidator_ToSetHtml with the model.
            // Script generation and list merging are the same.
            string html = Get_FormValidator_ToSetHtml(c, mode, model, out dysc);
            html += GetFormValidatorJavaScript(c, mode, submitOnce, errorFocus, forceValid, inIframe, ajaxForm, ajaxPrompt, onSuccess, onError);
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_FormValidator_RequiredScriptList().Lanravia_AddRangeOrCover(dysc), html);
        }

        /// <summary>
        /// 将一个表单转换为LayUI的HTML代码
        /// </summary>
        /// <param name="c">表单</param>
        /// <param name="mode">提示模式</param>
        /// <param name="submitOnce">保证表单是否仅提交成功一次</param>
        /// <param name="errorFocus">提交出错时是否自动定位第一个错误</param>
        /// <param name="forceValid">强制验证</param>
        /// <param name="inIframe">是否返回Iframe页面</param>
        /// <param name="ajaxForm">是否为ajax方式提交.默认为null或不为null时重写默认行为</param>
        /// <param name="ajaxPrompt">ajax提交成功提示.默认为null或不为null时重写默认行为</param>
        /// <param name="onSuccess">自行处理页面脚本.不为null时重写默认行为.统一返回key名为content的json格式弹出提示</param>
        /// <param name="onError">提交error错误处理.不为null时重写默认行为.统一返回ajaxPrompt文件content字断信息</param>
        /// <returns>Layui静态脚本文件名和Layui的html代码</returns>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToViewHtml(FormValidator c, IModels model,
            FormTipMode mode = FormTipMode.FollowTip, bool submitOnce = false, bool errorFocus = true, bool forceValid = false,
            bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null)
        {
            MyDictionary<string, ScriptType> dysc = new MyDictionary<string, ScriptType>();
            // Same assembly as ToSetHtml, but the markup comes from Get_FormValidator_ToViewHtml.
            string html = Get_FormValidator_ToViewHtml(c, mode, model, out dysc);
            html += GetFormValidatorJavaScript(c, mode, submitOnce, errorFocus, forceValid, inIframe, ajaxForm, ajaxPrompt, onSuccess, onError);
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_FormValidator_RequiredScriptList().Lanravia_AddRangeOrCover(dysc), html);
        }

        /// <summary>
        /// 获得一个表单的LayUI的HTML代码
        /// </summary>
        /// <param name="c">表单类</param>
        /// <param name="mode">提示模式</param>
        /// <param name="dysc">子控件使用的静态脚本文件列表</param>
        /// <returns>表单的LayUI的HTML代码</returns>
        private static string Get_FormValidator_ToHtml(FormValidator c, FormTipMode mode, out MyDictionary<string, ScriptType> dysc)
        {
            // The out parameter is assigned before the null check, so callers get an empty,
            // non-null dictionary even when c is null.
            dysc = new MyDictionary<string, ScriptType>();
            if (c != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<div class=\"layui-card-body\" style=\"padding: 15px 15px 45px 15px;\">");
                // The form id is "form" + GroupName, for example "formUser" when GroupName is
                // "User". The same prefix is used for child control ids when OverId is set.
                sb.Append("<form id=\"form" + c.GroupName + "\" class=\"layui-form layui-row\" lay-filter=\"component-form-group\">" + Environment.NewLine);
                // When formValidatorArray is null, no field rows are written, but the form and its
                // footer buttons still are.
                if (c.formValidatorArray != null)
                {
                    foreach (FormValidatorItem fvi in c.formValidatorArray)
                    {
                        string titlestr = "";
                        // A blank title leaves titlestr empty, though the label and tip icon are
                        // still emitted. A non-blank title is passed to LangHelper.GetLang under
                        // the key fvi.name + "_title", together with fvi.title.
                        if (!string.IsNullOrWhiteSpace(fvi.title))
                        {
                            titlestr = LangHelper.GetLang(c.Language, c.Command, fvi.name + "_title", fvi.title, c.FormTranslate);
                        }
                        // Key goes on the outer field wrapper, and Value goes on the input column
                        // at the next AppendFormat.
                        KeyValuePair<string, string> kv_xxl = GetItemClassName(fvi.doNetControl);
                        // Grid classes come from the item's four sizes. For example, XS=12,
                        // SM768=6, MD992=4 and LG1200=3 give "layui-col-xs12 layui-col-sm6
                        // layui-col-md4 layui-col-lg3". fvi.name is concatenated into the format
                        // string, so it must not contain { or }, which AppendFormat would treat as
                        // placeholders. A hidden item still renders, with "display:none;" added.
                        sb.AppendFormat("<div id=\"" + fvi.name + "_liparent\" class=\"{0} layui-col-xs" + fvi.XS.ToString() + " layui-col-sm" + fvi.SM768.ToString() + " layui-col-md" + fvi.MD992.ToString() + " layui-col-lg" + fvi.LG1200.ToString() + "\" style=\"margin-bottom:15px;display: inline-flex;flex-wrap: wrap;{1}\">" + Environment.NewLine,
                            kv_xxl.Key, fvi.Display ? "" : "display:none;");
                        // The label's tip icon carries the encoded onfocus text in its tips
                        // attribute, produced by GetTipsEncodResult.
                        sb.Append("<label class=\"layui-col-xs12 layui-col-sm3 layui-col-md2 layui-col-lg1\" style=\"display: flex; align-items: flex-start; justify-content: flex-end;line-height: 38px;\">" + titlestr + "<i class=\"layui-icon followtips\" style=\"margin-left:2px;margin-right:6px;\" tips=\"" + GetTipsEncodResult(fvi.onfocus) + "\">" + IconHelper.tips.UnicodeValue + "</i></label>" + Environment.NewLine);
                        sb.AppendFormat("<div class=\"layui-col-xs12 layui-col-sm9 layui-col-md10 layui-col-lg11 {0}\">" + Environment.NewLine, kv_xxl.Value);
                        // The item becomes a control through ToLayControl and is then rendered by
                        // ToLayHtml. The id prefix is "form" + GroupName + "_" when c.OverId is
                        // true, and empty otherwise.
                        KeyValuePair<MyDictionary<string, ScriptType>, string> kvsh = ToLayHtml(ToLayControl(fvi, c.Language, c.FormTranslate, c.Command, c.OverId ? "form" + c.GroupName + "_" : ""));
                        // Each child's script list is merged into dysc, so the caller receives a
                        // single list covering all controls.
                        dysc.Lanravia_AddRangeOrCover(kvsh.Key);
                        sb.Append(kvsh.Value);
                        // A per-field tip container, with its id from Get_FormValidator_TipId, is
                        // written only in FollowTip mode. Other modes get no container.
                        if (mode == FormTipMode.FollowTip)
                        {
                            sb.Append("<div style=\"width:350px;display:inline-block;\" id=\"" + Get_FormValidator_TipId(fvi) + "\"></div>" + Environment.NewLine);
                        }
                        // Closes the input column opened at the class from kv_xxl.Value.
                        sb.Append("</div>" + Environment.NewLine);
                        // Closes the outer field wrapper that carries the _liparent id.
                        sb.Append("</div>" + Environment.NewLine);
                    }
                }
                // Footer with the submit and reset buttons, written once after all fields.
                sb.Append("<div class=\"layui-form-item layui-layout-admin\">");
                sb.Append("<div class=\"layui-input-block\">");
                sb.Append("<div class=\"layui-footer\" style=\"left: 0;text-align: center;\">");
                // The button has type "button", so clicking it does not submit the form natively.
                // Its id and name are "btnupdate" + GroupName, and its submitForm attribute
                // carries GroupName. The button text comes from LangHelper under
                // Form_ButtonList/Post.
                sb.Append("<input type=\"button\" class=\"layui-btn\" id=\"btnupdate" + c.GroupName + "\" name=\"btnupdate" + c.GroupName + "\" value=\"" + LangHelper.GetLang(c.Language, "Form_ButtonList", "Post", "提交", c.FormTranslate) + "\" submitForm=\"" + c.GroupName + "\" />" + Environment.NewLine);
                // A native reset button that restores the form's initial values. Its text comes
                // from Form_ButtonList/Reset.
                sb.Append("<button type=\"reset\" class=\"layui-btn layui-btn-primary\">" + LangHelper.GetLang(c.Language, "Form_ButtonList", "Reset", "重置", c.FormTranslate) + "</button>");
                sb.Append("</div>");
                sb.Append("</div>");
                sb.Append("</div>");
                // Zero-height div placed after the floated grid columns inside the form.
                sb.Append("<div class=\"clear\" style=\"height:0px;line-height:0px;\"></div>");
                sb.Append("</form>" + Environment.NewLine);
                sb.Append("</div>" + Environment.NewLine);
                return sb.ToString();
            }
            else
            {
                // A null form yields an empty string, and dysc stays empty.
                return "";
            }
        }

        #endregion 表单类
    }
}
