/*
 * Builds the LayUI form markup and the matching formValidator jQuery script for one validator
 * group, and returns both together with the script files the page must load. The public ToHtml,
 * ToSetHtml and ToViewHtml methods, and their ToLay* wrappers, render the fields first and then
 * append GetFormValidatorJavaScript, whose output ends with the submit click handler. They then
 * merge the two plugin scripts with the scripts that the rendered controls report. The item
 * objects are shared state: the model-based renderers and the script pass write model values into
 * each item's defaultvalue, and the script pass reads it back as the validator's defaultValue.
 * Element ids tie the HTML and the script together, namely name+"Tip" for tips, the optional
 * "form{GroupName}_" field-name prefix and the groupName{GroupName}() value collector.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Lanravia;
using System.Linq.Expressions;
using System.Linq;
using Lanravia.Enum;

namespace Lanravia
{
    /// <summary>
    /// LayUI扩展方法
    /// </summary>
    public static partial class LayUIContextExtensions
    {
        #region 验证规则

        /// <summary>
        /// Renders an editable form for the group and fills each field from the model. dysc
        /// receives the scripts needed by every rendered control. When c is null the result is an
        /// empty string and an empty script map. model must not be null, because model.Get is
        /// called on it for every item.
        /// </summary>
        private static string Get_FormValidator_ToSetHtml(UIContextBase.FormValidator c, FormTipMode mode, IModels model, out MyDictionary<string, ScriptType> dysc)
        {
            // Assigned before the null check so the out parameter is always set, even when no HTML
            // is produced.
            dysc = new MyDictionary<string, ScriptType>();
            if (c != null)
            {
                StringBuilder strHtml = new StringBuilder();

                strHtml.Append("<div class=\"layui-card-body\" style=\"padding: 15px;\">");
                // The form id "form"+GroupName is the same prefix that OverId adds to field names,
                // so field names and the form id stay in step.
                strHtml.Append("<form id=\"form" + c.GroupName + "\" class=\"layui-form layui-row\" lay-filter=\"component-form-group\">" + Environment.NewLine);

                //定义表单
                if (c.formValidatorArray != null)
                {
                    foreach (UIContextBase.FormValidatorItem li in c.formValidatorArray)
                    {
                        //设置标签名
                        string title = "";
                        // A blank title leaves the label text empty. A non-blank title is looked
                        // up in the language table under the key name+"_title", and li.title is
                        // passed as the fallback text.
                        if (!string.IsNullOrWhiteSpace(li.title))
                        {
                            title = LangHelper.GetLang(c.Language, c.Command, li.name + "_title", li.title, c.FormTranslate);
                        }

                        //如果数值控件的数值 为空则是赋值为"" 
                        #region 模型操作

                        if ( li.doNetControl == DoNetControl.DateTimeBox)
                        {
                            //使用时间格式化输出

                            li.defaultvalue = TimeHelper.FormatTime(model.Get(li.name));

                        }
                        else if ( li.doNetControl == DoNetControl.DateBox)
                        {
                            //使用时间格式化输出
                            li.defaultvalue = TimeHelper.FormatDate(model.Get(li.name));
                        }
                        else
                        {
                            // Each item is changed in place, and the script pass later reads this
                            // value as the validator's defaultValue. A value from the model wins,
                            // then any existing default, then "". For example, if the model has no
                            // value for "age" and defaultvalue is "18", the field keeps "18".
                            li.defaultvalue = model.Get(li.name)?.ToString() ?? li.defaultvalue ?? "";

                        }
                        // The date branches take whatever TimeHelper returns, so this guard keeps
                        // defaultvalue non-null for the control and script code that reads it.
                        if (li.defaultvalue == null)
                        {
                            li.defaultvalue = "";
                        }

                        #endregion

                        // Key is the class for the outer wrapper and Value is the class for the
                        // inner control div. See GetItemClassName for how each control type maps
                        // to them.
                        var mappingClassName = GetItemClassName(li.doNetControl);

                        // Builds the responsive column classes from the item's four sizes. For
                        // example, XS=12, SM768=6, MD992=4 and LG1200=3 give "layui-col-xs12
                        // layui-col-sm6 layui-col-md4 layui-col-lg3". A hidden item (Display
                        // false) still renders, with display:none, so its field stays in the form.
                        strHtml.AppendFormat("<div id=\"" + li.name + "_liparent\" class=\"{0} layui-col-xs" + li.XS.ToString() + " layui-col-sm" + li.SM768.ToString() + " layui-col-md" + li.MD992.ToString() + " layui-col-lg" + li.LG1200.ToString() + "\" style=\"margin-bottom:15px;display: inline-flex;flex-wrap: wrap;{1}\">" + Environment.NewLine, mappingClassName.Key, li.Display ? "" : "display:none;");
                        // The help icon carries the onfocus text in a tips attribute.
                        // GetTipsEncodResult turns its line breaks into <br > and escapes quotes
                        // so the text cannot end the attribute early.
                        strHtml.Append("<label class=\"layui-col-xs12 layui-col-sm3 layui-col-md2 layui-col-lg1\" style=\"display: flex; align-items: flex-start; justify-content: flex-end;line-height: 38px;\">" + title + "<i class=\"layui-icon followtips\" style=\"margin-left:2px;margin-right:6px;\" tips=\"" + GetTipsEncodResult(li.onfocus) + "\">" + IconHelper.tips.UnicodeValue + "</i></label></label>" + Environment.NewLine);
                        strHtml.AppendFormat("<div class=\"layui-col-xs12 layui-col-sm9 layui-col-md10 layui-col-lg11 {0}\">" + Environment.NewLine, mappingClassName.Value);

                        // With OverId on and GroupName "User", controls are built with the prefix
                        // "formUser_". Without OverId the prefix is empty. The same prefix is
                        // passed to the script pass so the validator selectors find these fields.
                        var html = ToLayControl(li, c.Language, c.FormTranslate, c.Command, c.OverId ? "form" + c.GroupName + "_" : "").ToLayHtml();
                        // The control's Key holds the scripts that control needs. They are merged
                        // into dysc so the caller can load them along with the validator plugin.
                        dysc.Lanravia_AddRangeOrCover(html.Key);

                        strHtml.Append(html.Value);

                        //在每个表单控件后面展示验证标题
                        if (mode == FormTipMode.FollowTip)
                        {
                            // The FollowTip mode gets an inline tip box whose id matches the
                            // tipID, pwdTipID and fixTipID set in the item's validator script.
                            strHtml.Append("<div style=\"width:350px;display:inline-block;\" id=\"" + Get_FormValidator_TipId(li) + "\"></div>" + Environment.NewLine);
                        }

                        // Closes the inner control div opened at the AppendFormat with
                        // mappingClassName.Value.
                        strHtml.Append("</div>" + Environment.NewLine);
                        // Closes the outer "_liparent" wrapper for this item.
                        strHtml.Append("</div>" + Environment.NewLine);
                    }
                }

                // The footer holding the buttons is written only in this editable variant. The
                // view variant leaves it out.
                strHtml.Append("<div class=\"layui-form-item layui-layout-admin\">");
                strHtml.Append("<div class=\"layui-input-block\">");
                strHtml.Append("<div class=\"layui-footer\" style=\"left: 0;text-align: center;\">");
                // This is type "button", not "submit", so clicking it never submits the form by
                // itself. Submission depends on the click handler from
                // Get_FormValidator_PostFormValidator. The button label is looked up under
                // Form_ButtonList/Post, with a fallback text.
                strHtml.Append("<input type=\"button\" class=\"layui-btn\" id=\"btnupdate" + c.GroupName + "\" name=\"btnupdate" + c.GroupName + "\" value=\"" + LangHelper.GetLang(c.Language, "Form_ButtonList", "Post", "提交", c.FormTranslate) + "\" submitForm=\"" + c.GroupName + "\" />" + Environment.NewLine);
                // The reset button restores the form's initial values in the browser. Those values
                // are the model values written into the HTML above.
                strHtml.Append("<button type=\"reset\" class=\"layui-btn layui-btn-primary\">" + LangHelper.GetLang(c.Language, "Form_ButtonList", "Reset", "重置", c.FormTranslate) + "</button>");
                strHtml.Append("</div>");
                strHtml.Append("</div>");
                strHtml.Append("</div>");
                strHtml.Append("<div class=\"clear\" style=\"height:0px;line-height:0px;\"></div>");
                strHtml.Append("</form>" + Environment.NewLine);
                strHtml.Append("</div>" + Environment.NewLine);
                // On this path the form and card body are both closed, so the caller gets balanced
                // outer markup.
                return strHtml.ToString();
            }
            return "";
        }

        /// <summary>
        /// Renders the read-only variant. Each field is built and filled from the model in the same
        /// way as the editable form, but no submit or reset footer is written. model must not be
        /// null, because model.Get is called for every item.
        /// </summary>
        private static string Get_FormValidator_ToViewHtml(UIContextBase.FormValidator c, FormTipMode mode, IModels model, out MyDictionary<string, ScriptType> dysc)
        {
            // Set before the null check so callers always receive a map, even for a null
            // validator.
            dysc = new MyDictionary<string, ScriptType>();
            if (c != null)
            {
                StringBuilder strHtml = new StringBuilder();
                strHtml.Append("<div class=\"layui-card-body\" style=\"padding: 15px;\">");
                strHtml.Append("<form id=\"form" + c.GroupName + "\" class=\"layui-form layui-row\" lay-filter=\"component-form-group\">" + Environment.NewLine);

                //定义表单
                if (c.formValidatorArray != null)
                {
                    foreach (UIContextBase.FormValidatorItem li in c.formValidatorArray)
                    {
                        //设置标签名
                        string title = "";
                        // The title is translated under the key name+"_title" with li.title as the
                        // fallback. A blank title leaves the label empty.
                        if (!string.IsNullOrWhiteSpace(li.title))
                        {
                            title = LangHelper.GetLang(c.Language, c.Command, li.name + "_title", li.title, c.FormTranslate);
                        }

                        //如果数值控件的数值 为空则是赋值为"" 
                        #region 模型操作

                        if (li.doNetControl == DoNetControl.DateTimeBox)
                        {
                            //使用时间格式化输出

                            li.defaultvalue = TimeHelper.FormatTime(model.Get(li.name));

                        }
                        else if (li.doNetControl == DoNetControl.DateBox)
                        {
                            //使用时间格式化输出
                            li.defaultvalue = TimeHelper.FormatDate(model.Get(li.name));
                        }
                        else
                        {
                            // The same fill order as the editable form: the model value, else the
                            // existing default, else "". The changed item is what later script
                            // generation reads.
                            li.defaultvalue = model.Get(li.name)?.ToString()?? li.defaultvalue ?? "";
                            
                        }
                        // Covers a null returned by the date formatters, so later code never sees
                        // a null defaultvalue.
                        if (li.defaultvalue == null)
                        {
                            li.defaultvalue = "";
                        }

                        #endregion

                        // Gives the outer and inner wrapper classes for this control type.
                        var mappingClassName = GetItemClassName(li.doNetControl);

                        // Builds the column classes from the item sizes. Items whose Display is
                        // false are hidden with display:none instead of being left out.
                        strHtml.AppendFormat("<div id=\"" + li.name + "_liparent\" class=\"{0} layui-col-xs" + li.XS.ToString() + " layui-col-sm" + li.SM768.ToString() + " layui-col-md" + li.MD992.ToString() + " layui-col-lg" + li.LG1200.ToString() + "\" style=\"margin-bottom:15px;display: inline-flex;flex-wrap: wrap;{1}\">" + Environment.NewLine, mappingClassName.Key, li.Display ? "" : "display:none;");
                        // The help icon tooltip is the raw onfocus text after line-break and quote
                        // encoding. It is not translated here.
                        strHtml.Append("<label class=\"layui-col-xs12 layui-col-sm3 layui-col-md2 layui-col-lg1\" style=\"display: flex; align-items: flex-start; justify-content: flex-end;line-height: 38px;\">" + title + "<i class=\"layui-icon followtips\" style=\"margin-left:2px;margin-right:6px;\" tips=\"" + GetTipsEncodResult(li.onfocus) + "\">" + IconHelper.tips.UnicodeValue + "</i></label></label>" + Environment.NewLine);
                        strHtml.AppendFormat("<div class=\"layui-col-xs12 layui-col-sm9 layui-col-md10 layui-col-lg11 {0}\">" + Environment.NewLine, mappingClassName.Value);

                        // The field-name prefix must match the prefix used by
                        // GetFormValidatorJavaScript, or the validator selectors will not find
                        // these fields.
                        var html = ToLayControl(li, c.Language, c.FormTranslate, c.Command, c.OverId ? "form" + c.GroupName + "_" : "").ToLayHtml();
                        // Adds this control's script requirements to the map returned to the
                        // caller.
                        dysc.Lanravia_AddRangeOrCover(html.Key);

                        strHtml.Append(html.Value);

                        //在每个表单控件后面展示验证标题
                        if (mode == FormTipMode.FollowTip)
                        {
                            // The tip placeholder id is name+"Tip", the same id the validator
                            // script targets.
                            strHtml.Append("<div style=\"width:350px;display:inline-block;\" id=\"" + Get_FormValidator_TipId(li) + "\"></div>" + Environment.NewLine);
                        }

                        strHtml.Append("</div>" + Environment.NewLine);
                        strHtml.Append("</div>" + Environment.NewLine);
                    }
                }


                // The view variant ends right after the fields, with no button footer.
                strHtml.Append("</form>" + Environment.NewLine);
                strHtml.Append("</div>" + Environment.NewLine);
                return strHtml.ToString();
            }
            return "";
        }


        /// <summary>
        /// Prepares text for an HTML attribute. CRLF is replaced before a lone LF, so "a\r\nb"
        /// becomes "a&lt;br &gt;b" with one break rather than two. Double quotes become &amp;quot;.
        /// A null input gives "".
        /// </summary>
        private static string GetTipsEncodResult(string tips)
        {
            return (tips ?? "").Replace("\r\n", "<br >").Replace("\n", "<br >").Replace("\"", "&quot;");
        }
        /// <summary>
        /// Maps a control type to a pair of CSS classes. Key goes on the outer item wrapper and
        /// Value goes on the inner control div. Types with no case of their own get two empty
        /// strings.
        /// </summary>
        public static KeyValuePair<string, string> GetItemClassName(DoNetControl doNetControl)
        {

            string itemClass = "", itemClass1 = "";

            switch (doNetControl)
            {
                // Choice-style controls and Literal get the pane style on the wrapper and nothing
                // on the inner div.
                case DoNetControl.CheckBox:
                case DoNetControl.CheckBoxList:
                case DoNetControl.DropDownList:
                case DoNetControl.Literal:
                case DoNetControl.CheckBoxTableList:
                case DoNetControl.RadioList:

                    itemClass = "layui-form-item-pane";
                    itemClass1 = "";
                    break;
                // PassWord has no statements of its own, so it falls through and shares the inner
                // class of the numeric, date and check-code controls. Its outer class stays empty.
                case DoNetControl.PassWord:

                case DoNetControl.IntBox:
                case DoNetControl.FloatBox:
                case DoNetControl.DateTimeBox:
                case DoNetControl.DateBox:
                case DoNetControl.CheckCode:

                    itemClass1 = "layui-laydate-main";

                    break;
                // Plain text and chosen-select controls get no extra class on either div.
                case DoNetControl.TextBox:
                case DoNetControl.ChosenSelect:
                case DoNetControl.ChosenList:
                case DoNetControl.ChosenSelectDisable:
                case DoNetControl.ChosenListAjax:

                    itemClass1 = "";
                    break;
                // Multi-line editors get the layui-form-text wrapper class, which sets them apart
                // from single-line fields.
                case DoNetControl.TextArea:
                case DoNetControl.KindEditor:

                case DoNetControl.TextAreaEval:
                    itemClass = "layui-form-text";
                    itemClass1 = "";

                    break;
                // All upload controls, the map and the watermark list share the pane wrapper
                // style.
                case DoNetControl.UploaderImage:
                case DoNetControl.UploaderFile:
                case DoNetControl.UploaderFlash:
                case DoNetControl.UploaderImageList:
                case DoNetControl.UploaderImageText:
                case DoNetControl.UploaderJar:

                case DoNetControl.UploaderAPK:
                case DoNetControl.UploaderFavicon:
                case DoNetControl.UploaderMedia:
                    case DoNetControl.BaiduMap:
                    case DoNetControl.WaterMarkList:
                    itemClass = "layui-form-item-pane";
                    itemClass1 = "";

                    break;

                // The Default control type is rendered hidden through layui-hide, but it is still
                // present in the form.
                case DoNetControl.Default:

                    itemClass = "layui-form-item-pane layui-hide";
                    itemClass1 = "";
                    break;

                // Any control type not listed above, for example a newly added one, gets no extra
                // class.
                default:
                    itemClass1 = "";
                    break;
            }

            // The pair is (outer wrapper class, inner div class), and callers read it as Key and
            // Value.
            return new KeyValuePair<string, string>(itemClass, itemClass1);
        }
        /// <summary>
        /// 获取JavaScript
        /// </summary>
        /// <param name="submitOnce">是否允许表单多次提交</param>
        /// <param name="errorFocus">表单错误时是否聚焦到第一个错误的对象</param>
        /// <param name="forceValid">是否强制验证</param>
        /// <param name="inIframe">当在iframe内时，确认时是否关闭iframe层</param>
        /// <param name="ajaxForm">ajax提交时表单传递的参数（参考jquery.form插件的ajaxSubmit）</param>
        /// <param name="ajaxPrompt">当Ajax验证时，若output为""时的提示信息</param>
        /// <param name="onSuccess">ajaxForm表单提交成功时回调函数</param> 
        /// <param name="onError">ajaxForm表单提交失败时回调函数</param>
        /// <param name="oneByOneVerify">是否要一个一个的验证自动验证</param>
        public static string GetFormValidatorJavaScript(this UIContextBase.FormValidator c, FormTipMode mode = FormTipMode.FixTip, bool submitOnce = false, bool errorFocus = true, bool forceValid = false, bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null, bool oneByOneVerify = false, IModels model = null)
        {
            // A blank ajaxPrompt is replaced by the group's own prompt for its language, so the
            // config value is always filled.
            if (string.IsNullOrWhiteSpace(ajaxPrompt)) { ajaxPrompt = c.getAjaxPrompt(c.Language); }
            StringBuilder script = new StringBuilder();


            //加入formvalidator插件行行为设置


            script.Append("$.formValidator.initConfig({");
            // Opens the initConfig object. Each later property starts with a comma, so this must
            // stay the first property.
            script.AppendFormat("\"formID\":\"{0}\"" + Environment.NewLine, c.Form);
            script.AppendFormat(",\"theme\":\"{0}\"" + Environment.NewLine, c.Theme);
            script.AppendFormat(",\"validatorGroup\":\"{0}\"" + Environment.NewLine, c.GroupName);
            // Booleans are lowercased because bool.ToString gives "True" or "False", which are not
            // JavaScript literals. For example, submitOnce=false is written as false.
            script.AppendFormat(",\"submitOnce\":{0}" + Environment.NewLine, submitOnce.ToString().ToLower());
            // The enum value is written by name, for example "FixTip" or "FollowTip".
            script.AppendFormat(",\"mode\":\"{0}\"" + Environment.NewLine, mode);
            script.AppendFormat(",\"errorFocus\":{0}" + Environment.NewLine, errorFocus.ToString().ToLower());
            script.AppendFormat(",\"forceValid\":{0}" + Environment.NewLine, forceValid.ToString().ToLower());
            script.AppendFormat(",\"inIframe\":{0}" + Environment.NewLine, inIframe.ToString().ToLower());
            script.AppendFormat(",\"oneByOneVerify\":{0}" + Environment.NewLine, oneByOneVerify.ToString().ToLower());
            // ajaxForm is written without quotes, so it must already be a JavaScript expression.
            // The default string "null" becomes the JavaScript null value.
            script.AppendFormat(",\"ajaxForm\":{0}" + Environment.NewLine, ajaxForm);
            script.AppendFormat(",\"ajaxPrompt\":\"{0}\"" + Environment.NewLine, ajaxPrompt);
            // onSuccess and onError are inserted as raw JavaScript, usually a function expression
            // or name. They are written only when non-empty, so an empty value leaves the plugin's
            // own handling in place.
            if (!string.IsNullOrEmpty(onSuccess))
            {
                script.AppendFormat(",\"onSuccess\":{0}" + Environment.NewLine, onSuccess);
            }
            if (!string.IsNullOrEmpty(onError))
            {
                script.AppendFormat(",\"onError\":{0}" + Environment.NewLine, onError);
            }

            //加入formvalidator插件行行为设置
            script.Append("});" + Environment.NewLine);


            // Builds a global function groupName{GroupName}() that returns an object literal with
            // each field's current value. The submit handler calls it to build the posted data.
            StringBuilder tipScript = new StringBuilder();
            tipScript.AppendFormat("function groupName{0}(){{" + Environment.NewLine, c.GroupName);
            tipScript.Append("return {" + Environment.NewLine);
            //验证form表单中所有的控件
            if (c.formValidatorArray != null)
            {
                // Tracks whether a comma is needed, so the object literal has no leading or
                // trailing comma. With three items, commas go before the second and third entries
                // only.
                int indexIn = 0;
                foreach (UIContextBase.FormValidatorItem li in c.formValidatorArray)
                {
                    // With a model, item defaults are refreshed in the same way as the render
                    // passes. Without one, each item keeps its current defaultvalue, including any
                    // value an earlier render pass wrote into the same item objects.
                    if (model != null)
                    {

                        if (li.doNetControl == DoNetControl.DateTimeBox)
                        {
                            //使用时间格式化输出

                            li.defaultvalue = TimeHelper.FormatTime(model.Get(li.name));

                        }
                        else if (li.doNetControl == DoNetControl.DateBox)
                        {
                            //使用时间格式化输出
                            li.defaultvalue = TimeHelper.FormatDate(model.Get(li.name));
                        }
                        else
                        {
                            // The model value wins, then the existing default, then "". This is
                            // the value the validator receives as defaultValue.
                            li.defaultvalue = (model.Get(li.name)?.ToString())?? li.defaultvalue ?? "";

                        }
                        if (li.defaultvalue == null)
                        {
                            li.defaultvalue = "";
                        }
                    }
                    // Appends this field's formValidator registration. It uses the same field-name
                    // prefix as the rendered control.
                    script.Append(Get_FormValidator_JavaScript(li, c.Command, c.GroupName, c.Language, c.FormTranslate, c.OverId ? "form" + c.GroupName + "_" : ""));

                    if (indexIn > 0)
                    {
                        tipScript.Append(",");
                    }
                    // The control is built with the same prefix used for rendering, so the value
                    // getter reads the right field.
                    tipScript.Append(li.ToControl(c.OverId ? "form" + c.GroupName + "_" : "").JsGetValue(c.OverId ? "form" + c.GroupName + "_" : "") + Environment.NewLine);
                    indexIn++;
                }
            }

            tipScript.Append("};" + Environment.NewLine);
            tipScript.Append("}");

            // Reloads the automatic tips for the group. It runs after every field is registered,
            // so all of them are covered.
            script.AppendFormat("$.formValidator.reloadAutoTip(\"{0}\");" + Environment.NewLine, c.GroupName);

            // The value collector is emitted as plain script so groupName{GroupName} is global.
            // The config, the field registrations, the tip reload and the submit handler go into
            // one jQuery block, in that order, so validators exist before the click handler can
            // call pageIsValid.
            return ScriptHelper.GetJavaScript(tipScript.ToString()) + ScriptHelper.GetJqueryScript(script.ToString() + Get_FormValidator_PostFormValidator(c), "");
        }

        #region 验证JS

        /// <summary>
        /// Gives the tip element id as the field name plus "Tip". For example, "userName" gives
        /// "userNameTip". Both the HTML renderers and the validator script rely on this.
        /// </summary>
        private static string Get_FormValidator_TipId(UIContextBase.FormValidatorItem li)
        {
            return li.name + "Tip";
        }

        /// <summary>
        /// Emits one formValidator registration for an item, ending with a semicolon. Message texts
        /// are translated under keys made from the field name and the message kind. A null item
        /// gives an empty string.
        /// </summary>
        private static string Get_FormValidator_JavaScript(UIContextBase.FormValidatorItem li, string Command, string validatorGroup, long lang, bool isFormTranslate, string formId)
        {
            StringBuilder script = new StringBuilder();
            if (li != null)
            {
                // Selects by name attribute, including the prefix. With formId "formUser_" and
                // name "age", the selector is [name='formUser_age'].
                script.AppendFormat("$(\"[name='{0}']\").formValidator({{", formId + li.name);
                script.AppendFormat("\"validatorGroup\":\"{0}\"", validatorGroup);
                // Each message is written only when set. It is translated under the key
                // name+"_onshow" and similar, with the item's own text as the fallback.
                if (!string.IsNullOrEmpty(li.onshow))
                {
                    string onshowResult = LangHelper.GetLang(lang, Command, li.name + "_onshow", li.onshow, isFormTranslate);
                    script.AppendFormat(",\"onShow\":\"{0}\"", UI.Replace(onshowResult));
                }
                if (!string.IsNullOrEmpty(li.onfocus))
                {
                    string onfocusResult = LangHelper.GetLang(lang, Command, li.name + "_onfocus", li.onfocus, isFormTranslate);
                    script.AppendFormat(",\"onFocus\":\"{0}\"", UI.Replace(onfocusResult));
                }
                if (!string.IsNullOrEmpty(li.onempty))
                {
                    string onemptyResult = LangHelper.GetLang(lang, Command, li.name + "_onempty", li.onempty, isFormTranslate);
                    script.AppendFormat(",\"onEmpty\":\"{0}\"", UI.Replace(onemptyResult));
                }
                // onCorrect is translated only when it is non-empty and differs from the
                // one-character literal shown. Otherwise the value is written as it is, without a
                // language lookup.
                if (!string.IsNullOrEmpty(li.oncorrect) && li.oncorrect != "　")
                {
                    string oncorrectResult = LangHelper.GetLang(lang, Command, li.name + "_oncorrect", li.oncorrect, isFormTranslate);
                    script.AppendFormat(",\"onCorrect\":\"{0}\"", UI.Replace(oncorrectResult));
                }
                else
                {
                    script.AppendFormat(",\"onCorrect\":\"{0}\"", UI.Replace(li.oncorrect));
                }


                // The empty and ajax flags are written only when true, so a false value falls back
                // to the plugin default.
                if (li.empty)
                {
                    script.Append(",\"empty\":true");
                }
                if (li.ajax)
                {
                    script.Append(",\"ajax\":true");
                }

                // The default value is produced by the control itself from li.defaultvalue. This
                // is why the render and script passes fill defaultvalue first.
                script.Append(",\"defaultValue\": " + li.ToControl(formId).JsSetDefaultValue(li.defaultvalue));


                //设置提示样式
                if (!string.IsNullOrEmpty(li.tipcss))
                {
                    // tipCss is wrapped in braces as an object literal, so the item should hold
                    // only the property list inside them.
                    script.AppendFormat(",\"tipCss\":{{{0}}}", UI.Replace(li.tipcss));
                }


                // tipID is passed as a plain id string, while pwdTipID and fixTipID are passed as
                // jQuery objects for that same id, which the FollowTip markup renders.
                string tipFixId = Get_FormValidator_TipId(li);
                script.AppendFormat(",\"tipID\": \"{0}\"", tipFixId);
                script.AppendFormat(",\"pwdTipID\": $(\"#{0}\")", tipFixId);
                script.AppendFormat(",\"fixTipID\": $(\"#{0}\")", tipFixId);
                // relativeID uses the bare field name without the formId prefix.
                script.AppendFormat(",\"relativeID\": $(\"#{0}\")", li.name);

                // Closes the formValidator options and the call. Anything appended next follows
                // directly after it, before the final semicolon.
                script.Append("})");
                //判断子验证器

                #region 继续往下拓展 验证器

                if (li.inputValidator != null)
                {
                    // Each attached sub-validator is appended right after the main call. The field
                    // name is passed where the top-level call passes the group name.
                    script.Append(Get_FormValidator_JavaScript(li.inputValidator, Command, li.name, lang, isFormTranslate));
                }

                //比较 
                if (li.compareValidator != null)
                {
                    script.Append(Get_FormValidator_JavaScript(li.compareValidator, Command, li.name, lang, isFormTranslate));
                }
                //函数校验 
                if (li.functionValidator != null)
                {
                    script.Append(Get_FormValidator_JavaScript(li.functionValidator, Command, li.name, lang, isFormTranslate));
                }
                //正则表达式
                if (li.regexValidator != null)
                {
                    script.Append(Get_FormValidator_JavaScript(li.regexValidator, Command, li.name, lang, isFormTranslate));
                }
                //密码
                if (li.passwordValidator != null)
                {
                    script.Append(Get_FormValidator_JavaScript(li.passwordValidator, Command, li.name, lang, isFormTranslate));
                }
                //远程校验

                if (li.ajaxValidator != null)
                {
                    script.Append(Get_FormValidator_JavaScript(li.ajaxValidator, Command, li.name, lang, isFormTranslate));
                }


                #endregion

                // The semicolon ends the whole statement, including any sub-validator text
                // appended above.
                script.Append(";" + Environment.NewLine);
            }
            return script.ToString();
        }




        /// <summary>
        /// 设置提交表单提交ajax
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private static string Get_FormValidator_PostFormValidator(UIContextBase.FormValidator c)
        {
            //提交表单方式

            StringBuilder sb = new StringBuilder();
            // Without a PostBtn selector, no click handler is produced and the method returns an
            // empty string.
            if (!string.IsNullOrWhiteSpace(c.PostBtn))
            {

                // The handler ignores clicks while the button is disabled. The button is disabled
                // just before the request is sent and enabled again in both the success and error
                // callbacks, which blocks double submission while a request is in flight.
                sb.Append("$(\"" + c.PostBtn + "\").on(\"click\", function(){" + Environment.NewLine);
                sb.Append("var that=$(this);" + Environment.NewLine);
                sb.Append("if(!$(that).prop(\"disabled\")){" + Environment.NewLine);
                // Nothing is posted unless every validator in the group passes.
                sb.Append("var s = $.formValidator.pageIsValid(\"" + c.GroupName + "\");" + Environment.NewLine);
                sb.Append("if (s) {" + Environment.NewLine);
                //获取提交参数信息
                sb.Append("var dat = $.extend(true,groupName" + c.GroupName + "()|| {},{\"id\":getQueryString(\"id\")" + c.Parm + "});" + Environment.NewLine);



                // Background posts go to the system API URL built from Controller and Action.
                // Otherwise Action is used as the URL as given.
                sb.Append("postdata(\"" + (c.IsBackgroundPost ? CommonMvc.GetItemSysApiUrl(c.Controller, c.Action) : c.Action) + "\",dat,function(msg){" + Environment.NewLine);

                //回调方法
                sb.Append(c.CallBackBeforeFunction + Environment.NewLine);


                sb.Append("if(msg.success) { " + Environment.NewLine);
                // The configured alert display time is read once, while the script is built, and
                // written into the generated alerts.
                int timeout = WebConfigManager.GetConfigByCache().ShowTipsTime;

                // A negative setting becomes the JavaScript literal null. For example, -1 gives
                // null and 3000 gives "3000".
                string timeoutInt = timeout < 0 ? "null" : string.Format("{0}", timeout);

                // A non-blank SuccessCode replaces the default success alert entirely.
                if (!string.IsNullOrWhiteSpace(c.SuccessCode))
                {

                    sb.Append(c.SuccessCode + Environment.NewLine);
                }
                else
                {
                    sb.Append("Alert(msg.showMessage," + timeoutInt + ",msg.content,false,\"succeed\");" + Environment.NewLine);
                }



                // A reply that says login is needed opens its content in a window at 90% of the
                // width and height. Any other failure shows an error alert.
                sb.Append("} else if(msg.isNeedLogin){ " + Environment.NewLine);
                sb.Append("\twindow.OpenHtml(msg.content,\"90%\",\"90%\");" + Environment.NewLine);
                sb.Append("} else { " + Environment.NewLine);
                sb.Append("\tAlert(msg.showMessage," + timeoutInt + ",msg.content,false,\"error\");" + Environment.NewLine);
                sb.Append("} \t\t\t" + Environment.NewLine);

                // Enables the button again after any server reply, whether success, login or
                // error.
                sb.Append(" $(that).prop(\"disabled\",false);" + Environment.NewLine);
                sb.Append(" }");

                // Async and show-loading flags are written as lowercase JavaScript booleans, as
                // positional arguments after the success callback.
                sb.AppendFormat(" ,{0},{1}", c.IsAsync.ToString().ToLower(), c.IsShowLoading.ToString().ToLower());

                //开始发表之前要执行一些JS。 
                sb.Append(" ,function(){" + Environment.NewLine);
                // Disables the button when the request starts, then runs the configured
                // BeforeFunction code.
                sb.Append("\t  $(that).prop(\"disabled\",true);\t" + Environment.NewLine);
                sb.Append(c.BeforeFunction + Environment.NewLine);
                sb.Append(" },function(textStatus, errorThrown){  " + Environment.NewLine);
                sb.Append(" $(that).prop(\"disabled\",false);" + Environment.NewLine);

                // On a network failure a blank CallBackBeforeFunction shows an alert with the
                // thrown error. Otherwise that same callback code runs, and it also runs at the
                // start of the success callback.
                if (string.IsNullOrWhiteSpace(c.CallBackBeforeFunction))
                {
                    sb.Append("Alert('网络请求出错：'+errorThrown," + timeoutInt + ",null,false,'error');" + Environment.NewLine);
                }
                else
                {
                    //回调方法
                    sb.Append(c.CallBackBeforeFunction + Environment.NewLine);
                }
                sb.Append(" })  " + Environment.NewLine);


                sb.Append(" }" + Environment.NewLine);
                sb.Append("}" + Environment.NewLine);
                // Returning false stops the browser's default click handling and stops the event
                // from bubbling.
                sb.Append("return false;" + Environment.NewLine);
                sb.Append("});" + Environment.NewLine);

                // When enabled, the Enter key is bound to the same post button.
                if (c.SetEnterClick)
                {
                    //设置回车快捷键
                    sb.Append("setEnterClick($(\"" + c.PostBtn + "\"));" + Environment.NewLine);
                }
            }


            return sb.ToString();
        }


        #endregion

        #region 动态获取全属性

        /// <summary>
        /// 转换为新的对象继续添加属性
        /// </summary>
        /// <returns></returns>
        public static ControlBase ToLayControl(this UIContextBase.FormValidatorItem fvi, long language, bool isFormTranslate, string command, string formId)
        {
            // Gives null for a null item. Otherwise the control is built with the field-name
            // prefix, and a non-empty onshow text is translated and set as its title.
            ControlBase cb = null;
            if (fvi != null)
            {
                cb = fvi.ToControl(formId);

                if (!string.IsNullOrWhiteSpace(fvi.onshow))
                {
                    cb.SetTitle(LangHelper.GetLang(language, command, fvi.name + "_onshow", fvi.onshow, isFormTranslate));
                }
            }
            return cb;
        }
        #endregion

        #endregion

        #region  html显示

        /// <summary>
        /// 获取表单验证的javascript文档
        /// </summary>
        /// <returns></returns>
        private static MyDictionary<string, ScriptType> Get_FormValidator_RequiredScriptList()
        {
            // The two validator plugin scripts are listed first. The renderers then merge in each
            // control's own scripts.
            return new MyDictionary<string, ScriptType>(){
                    { Common.GetRootDirectory() + Common.ScriptPath + "js/FormValidator/formValidator-4.1.3.js?t=20200513", ScriptType.javascript },

                    { Common.GetRootDirectory() + Common.ScriptPath + "js/FormValidator/formValidatorRegex.js", ScriptType.javascript }
                };
        }

        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.FormValidator c, Expression<Func<FormValidatorItemToHtmlModel, string>> loopli, string startCode, string endCode, FormTipMode mode = FormTipMode.FollowTip, bool submitOnce = false, bool errorFocus = true, bool forceValid = false, bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null)
        {
            // A LayUI-named entry point for ToHtml. The arguments are forwarded unchanged.
            return ToHtml(c, loopli, startCode, endCode, mode, submitOnce, errorFocus, forceValid, inIframe, ajaxForm, ajaxPrompt, onSuccess, onError);
        }
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLaySetHtml(this UIContextBase.FormValidator c, IModels model, Expression<Func<FormValidatorItemToHtmlModel, string>> loopli, string startCode, string endCode, FormTipMode mode = FormTipMode.FollowTip, bool submitOnce = false, bool errorFocus = true, bool forceValid = false, bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null)
        {
            // A LayUI-named entry point for ToSetHtml, which renders an editable form filled from
            // the model.
            return ToSetHtml(c, model, loopli, startCode, endCode, mode, submitOnce, errorFocus, forceValid, inIframe, ajaxForm, ajaxPrompt, onSuccess, onError);
        }

        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayViewHtml(this UIContextBase.FormValidator c, IModels model, Expression<Func<FormValidatorItemToHtmlModel,string>> loopli, string startCode, string endCode, FormTipMode mode = FormTipMode.FollowTip, bool submitOnce = false, bool errorFocus = true, bool forceValid = false, bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null)
        {
            // A LayUI-named entry point for ToViewHtml, which renders the read-only variant.
            return ToViewHtml(c, model, loopli, startCode, endCode, mode, submitOnce, errorFocus, forceValid, inIframe, ajaxForm, ajaxPrompt, onSuccess, onError);
        }

        /// <summary>
        /// 输出为Form表单 
        /// </summary>
        /// <param name="submitOnce">是否允许表单多次提交</param>
        /// <param name="errorFocus">表单错误时是否聚焦到第一个错误的对象</param>
        /// <param name="forceValid">是否强制验证</param>
        /// <param name="inIframe">当在iframe内时，确认时是否关闭iframe层</param>
        /// <param name="ajaxForm">ajax提交时表单传递的参数（参考jquery.form插件的ajaxSubmit）</param>
        /// <param name="ajaxPrompt">当Ajax验证时，若output为""时的提示信息</param>
        /// <param name="onSuccess">ajaxForm表单提交成功时回调函数</param> 
        /// <param name="onError">ajaxForm表单提交失败时回调函数</param>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.FormValidator c, Expression<Func<FormValidatorItemToHtmlModel, string>>  loopli, string startCode, string endCode, FormTipMode mode = FormTipMode.FollowTip, bool submitOnce = false, bool errorFocus = true, bool forceValid = false, bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null)
        {
            // Replaced by the out argument on the next line. It starts the control script map that
            // is merged into the result.
            MyDictionary<string, ScriptType> _dysc = new MyDictionary<string, ScriptType>();

            string html = Get_FormValidator_ToHtml(c, loopli, startCode, endCode, mode, out _dysc);

            // The script is generated after the markup, so it uses the same item objects and the
            // same field-name prefix. No model is passed, so items keep their current defaults.
            html += c.GetFormValidatorJavaScript(mode, submitOnce, errorFocus, forceValid, inIframe, ajaxForm, ajaxPrompt, onSuccess, onError);



            // The result Key is the plugin scripts merged with the control scripts. The Value is
            // the form markup followed by the validator script.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_FormValidator_RequiredScriptList().Lanravia_AddRangeOrCover(_dysc), html);
        }

        /// <summary>
        /// 输出为Form表单 
        /// </summary>
        /// <param name="submitOnce">是否允许表单多次提交</param>
        /// <param name="errorFocus">表单错误时是否聚焦到第一个错误的对象</param>
        /// <param name="forceValid">是否强制验证</param>
        /// <param name="inIframe">当在iframe内时，确认时是否关闭iframe层</param>
        /// <param name="ajaxForm">ajax提交时表单传递的参数（参考jquery.form插件的ajaxSubmit）</param>
        /// <param name="ajaxPrompt">当Ajax验证时，若output为""时的提示信息</param>
        /// <param name="onSuccess">ajaxForm表单提交成功时回调函数</param> 
        /// <param name="onError">ajaxForm表单提交失败时回调函数</param> 
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToSetHtml(UIContextBase.FormValidator c, IModels model, Expression<Func<FormValidatorItemToHtmlModel, string>>  loopli,  string startCode, string endCode, FormTipMode mode = FormTipMode.FollowTip, bool submitOnce = false, bool errorFocus = true, bool forceValid = false, bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null)
        {
            MyDictionary<string, ScriptType> _dysc = new MyDictionary<string, ScriptType>();

            // Renders the model-filled form through the template and fills item defaults. The
            // script generated next picks those defaults up from the same items.
            string html = Get_FormValidator_ToSetHtml(c, loopli, startCode, endCode, mode, model, out _dysc);

            // Called without a model, so the validator defaults come from the values already
            // stored on the items.
            html += c.GetFormValidatorJavaScript(mode, submitOnce, errorFocus, forceValid, inIframe, ajaxForm, ajaxPrompt, onSuccess, onError);



            return new KeyValuePair<MyDictionary<string,ScriptType>, string>(Get_FormValidator_RequiredScriptList().Lanravia_AddRangeOrCover(_dysc), html);
        }

        /// <summary>
        /// 输出为查看表单 
        /// </summary>
        /// <param name="submitOnce">是否允许表单多次提交</param>
        /// <param name="errorFocus">表单错误时是否聚焦到第一个错误的对象</param>
        /// <param name="forceValid">是否强制验证</param>
        /// <param name="inIframe">当在iframe内时，确认时是否关闭iframe层</param>
        /// <param name="ajaxForm">ajax提交时表单传递的参数（参考jquery.form插件的ajaxSubmit）</param>
        /// <param name="ajaxPrompt">当Ajax验证时，若output为""时的提示信息</param>
        /// <param name="onSuccess">ajaxForm表单提交成功时回调函数</param> 
        /// <param name="onError">ajaxForm表单提交失败时回调函数</param> 
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToViewHtml(UIContextBase.FormValidator c, IModels model, Expression<Func<FormValidatorItemToHtmlModel, string>>  loopli, string startCode, string endCode, FormTipMode mode = FormTipMode.FollowTip, bool submitOnce = false, bool errorFocus = true, bool forceValid = false, bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null)
        {
            MyDictionary<string, ScriptType> _dysc = new MyDictionary<string, ScriptType>();

            // Produces the view markup from the template and the model before the script is
            // appended.
            string html = Get_FormValidator_ToViewHtml(c, loopli, startCode, endCode, mode, model, out _dysc);

            html += c.GetFormValidatorJavaScript(mode, submitOnce, errorFocus, forceValid, inIframe, ajaxForm, ajaxPrompt, onSuccess, onError);



            // Returns the plugin and control scripts together with the view markup and its
            // validator script.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_FormValidator_RequiredScriptList().Lanravia_AddRangeOrCover(_dysc), html);
        }

        /// <summary>
        /// Renders a template-driven form: startCode, then each item formatted by the loopli
        /// expression, then endCode. The item's default is not filled from any model here. A null c
        /// gives "" and an empty map.
        /// </summary>
        private static string Get_FormValidator_ToHtml(UIContextBase.FormValidator c , Expression<Func<FormValidatorItemToHtmlModel,string>>  loopli, string startCode, string endCode, FormTipMode mode, out MyDictionary<string, ScriptType> dysc)
        {
            dysc = new MyDictionary<string, ScriptType>();
            if (c != null)
            {
                StringBuilder strHtml = new StringBuilder();
                //定义表单
                strHtml.Append("<form id=\"form" + c.GroupName + "\" class=\"layui-form\">" + Environment.NewLine);
                // startCode and endCode are inserted raw, so they must be valid markup placed
                // around the item list.
                strHtml.Append(startCode + Environment.NewLine);
                if (c.formValidatorArray != null)
                {
                    foreach (UIContextBase.FormValidatorItem li in c.formValidatorArray)
                    {
                        //设置标签名
                        string title = "";
                        if (!string.IsNullOrWhiteSpace(li.title))
                        {
                            title = LangHelper.GetLang(c.Language, c.Command, li.name + "_title", li.title, c.FormTranslate);
                        }

                        // The control is built with the same field-name prefix the script pass
                        // uses, so the validator selectors find it.
                        var html = ToLayControl(li, c.Language, c.FormTranslate, c.Command, c.OverId ? "form" + c.GroupName + "_" : "").ToLayHtml();

                       
                      // The template receives the control HTML, name, translated title, tip mode
                      // and tip id. It should render an element with that tip id for the
                      // validator's tip targets to find. The expression is compiled inside the
                      // loop for each item.
                      strHtml.Append(loopli.Compile().Invoke(new FormValidatorItemToHtmlModel(html.Value, li.name, title, mode, Get_FormValidator_TipId(li))) + Environment.NewLine);
                        // Adds the control's required scripts to the map returned to the caller.
                        dysc.Lanravia_AddRangeOrCover(html.Key);

                    }
                }
                strHtml.Append(endCode + Environment.NewLine);
                strHtml.Append("</form>" + Environment.NewLine);
                return strHtml.ToString();
            }
            return "";
        }
        #endregion

    }
}
