/*
 * Builds Layui form markup, client-side validator option strings, and the script and markup for a
 * Layui data table with an optional search bar and toolbar. The two form builders fill each
 * validator item's defaultvalue from the model, render the item through ToLayHtml and a
 * caller-supplied template, and merge each control's script requirements into the out dictionary.
 * Each validator overload returns one chained call such as ".ajaxValidator({...})", with its
 * messages localized through LangHelper.GetLang and passed through UI.Replace. The grid path runs
 * ToLayHtml, ToHtml, Get_FlexiGrid_ToHtml and then Get_FlexiGrid_JavaScript. That last step emits
 * page-level JavaScript variables suffixed with the table id, which the search button, the sort
 * handler and table reloads all share.
 */
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System;
using Lanravia;
using System.Linq.Expressions;
using Lanravia.Enum;
using TableLan = System.Web.UI.WebControls.Table;
namespace Lanravia
{
    public static partial class LayUIContextExtensions
    {
        #region 表单验证

        /// <summary>
        /// 表单验证 自定义输出格式
        /// </summary>
        static string Get_FormValidator_ToSetHtml(UIContextBase.FormValidator c, Expression<Func<FormValidatorItemToHtmlModel, string>> loopli, string startCode, string endCode, FormTipMode mode, IModels model, out MyDictionary<string, ScriptType> dysc)
        {
            // dysc is assigned before the null check, so callers get an empty dictionary rather
            // than an unassigned one when c is null.
            dysc = new MyDictionary<string, ScriptType>();
            if (c != null)
            {
                StringBuilder sb = new StringBuilder();

                // The form id is "form" plus GroupName. The same string, followed by "_", becomes
                // the control id prefix when OverId is set.
                sb.Append("<form id=\"form" + c.GroupName + "\" class=\"layui-form\">" + Environment.NewLine);
                sb.Append((startCode) + Environment.NewLine);
                // When formValidatorArray is null, the loop is skipped, and the result is an empty
                // form holding only startCode and endCode.
                if (c.formValidatorArray != null)
                    foreach (UIContextBase.FormValidatorItem item in c.formValidatorArray)
                    {
                        string title = "";
                        // A null or whitespace title stays empty. Otherwise it is looked up under
                        // the key name + "_title" in c.Command, with item.title passed along to
                        // GetLang.
                        if (!string.IsNullOrWhiteSpace(item.title))
                        {
                            title = LangHelper.GetLang(c.Language, c.Command, item.name + "_title", item.title, c.FormTranslate);
                        }
                        // Date controls always replace item.defaultvalue with the formatted model
                        // value. The item object itself is mutated, so the new value stays on it
                        // after this call.
                        if (item.doNetControl == DoNetControl.DateTimeBox)
                        {
                            item.defaultvalue = TimeHelper.FormatTime(model.Get(item.name));
                        }
                        else if (item.doNetControl == DoNetControl.DateBox)
                        {
                            item.defaultvalue = TimeHelper.FormatDate(model.Get(item.name));
                        }
                        else
                        {
                            // Precedence is the model value's text first, then the existing
                            // defaultvalue, then "". For example, if the model returns null and
                            // defaultvalue is "abc", the result stays "abc".
                            item.defaultvalue = model.Get(item.name)?.ToString() ?? item.defaultvalue ?? "";
                        }
                        // This check covers the two date branches, whose TimeHelper result is not
                        // coalesced the way the last branch is.
                        if (item.defaultvalue == null)
                            item.defaultvalue = "";
                        // With OverId true and GroupName "User", every control id is prefixed
                        // "formUser_". htmlData.Key holds the control's required scripts, and
                        // htmlData.Value holds its HTML.
                        var htmlData = ToLayHtml(item.ToLayControl(c.Language, c.FormTranslate, c.Command, c.OverId ? "form" + c.GroupName + "_" : ""));

                        // The loopli expression tree is compiled again for every item. The
                        // template receives the item name, control HTML, localized title, tip mode
                        // and tip id, and returns that item's markup.
                        sb.Append(((loopli).Compile()((new FormValidatorItemToHtmlModel(name: item.name, controlHtml: htmlData.Value, title: title, mode: mode, tipsId: Get_FormValidator_TipId(item))))) + Environment.NewLine);
                        // Script requirements from every control are merged into one dictionary,
                        // which the caller receives through dysc.
                        dysc.Lanravia_AddRangeOrCover(htmlData.Key);
                    }

                // endCode is written just before the closing form tag, so the caller's wrapper
                // code surrounds all item markup.
                sb.Append((endCode) + Environment.NewLine);
                sb.Append("</form>" + Environment.NewLine);
                return sb.ToString();
            }
            else
            {
                // A null validator yields an empty string and an empty dysc.
                return "";
            }
        }

        /// <summary>
        /// 表单验证 自定义输出格式
        /// </summary>
        static string Get_FormValidator_ToViewHtml(UIContextBase.FormValidator c, Expression<Func<FormValidatorItemToHtmlModel, string>> loopli, string startCode, string endCode, FormTipMode mode, IModels model, out MyDictionary<string, ScriptType> dysc)
        {
            // This method follows the same steps as Get_FormValidator_ToSetHtml, line for line,
            // including the mutation of each item's defaultvalue.
            dysc = new MyDictionary<string, ScriptType>();
            if (c != null)
            {
                StringBuilder sb = new StringBuilder();
                // The form id is "form" plus GroupName, matching the prefix given to control ids
                // when OverId is set.
                sb.Append("<form id=\"form" + c.GroupName + "\" class=\"layui-form\">" + Environment.NewLine);
                sb.Append((startCode) + Environment.NewLine);
                if (c.formValidatorArray != null)
                    foreach (UIContextBase.FormValidatorItem item in c.formValidatorArray)
                    {
                        string title = "";
                        if (!string.IsNullOrWhiteSpace(item.title))
                        {
                            title = LangHelper.GetLang(c.Language, c.Command, item.name + "_title", item.title, c.FormTranslate);
                        }
                        // Date and date-time controls take their model value through TimeHelper,
                        // overwriting any defaultvalue already on the item.
                        if (item.doNetControl == DoNetControl.DateTimeBox)
                        {
                            item.defaultvalue = TimeHelper.FormatTime(model.Get(item.name));
                        }
                        else if (item.doNetControl == DoNetControl.DateBox)
                        {
                            item.defaultvalue = TimeHelper.FormatDate(model.Get(item.name));
                        }
                        else
                        {
                            // The model value wins, then the item's own defaultvalue, then an
                            // empty string.
                            item.defaultvalue = model.Get(item.name)?.ToString() ?? item.defaultvalue ?? "";
                        }
                        if (item.defaultvalue == null)
                            item.defaultvalue = "";
                        // The id prefix is "form" + GroupName + "_" only when OverId is true.
                        // Otherwise control ids are used as they are.
                        var htmlData = ToLayHtml(item.ToLayControl(c.Language, c.FormTranslate, c.Command, c.OverId ? "form" + c.GroupName + "_" : ""));

                        // The compiled template turns each item into its markup. Each result is
                        // followed by a newline.
                        sb.Append(((loopli).Compile()((new FormValidatorItemToHtmlModel(name: item.name, controlHtml: htmlData.Value, title: title, mode: mode, tipsId: Get_FormValidator_TipId(item))))) + Environment.NewLine);
                        dysc.Lanravia_AddRangeOrCover(htmlData.Key);
                    }

                sb.Append((endCode) + Environment.NewLine);
                sb.Append("</form>" + Environment.NewLine);
                return sb.ToString();
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Returns "" when url is empty, so no ajaxValidator call is chained. type, url, dataType
        /// and buttons are written inside quotes, while data, async, beforeSend, success and error
        /// are inserted raw and must already be valid JavaScript.
        /// </summary>
        static string Get_FormValidator_JavaScript(ajaxValidator ajaxvalidator, string Command, string name, long lang, bool isFormTranslate)
        {
            StringBuilder sbJS = new StringBuilder();
            if (!string.IsNullOrEmpty(ajaxvalidator.url))
            {
                sbJS.Append((".ajaxValidator({"));
                sbJS.AppendFormat(("\"type\":\"{0}\""), ajaxvalidator.type);
                sbJS.AppendFormat((",\"url\":\"{0}\""), ajaxvalidator.url);

                if (!string.IsNullOrEmpty(ajaxvalidator.data))
                {
                    sbJS.AppendFormat((",\"data\":{0}"), ajaxvalidator.data);
                }

                sbJS.AppendFormat((",\"dataType\":\"{0}\""), ajaxvalidator.datatype);

                // timeout is written only when it differs from 100000. For example, 30000 emits
                // ,"timeout":30000, and 100000 emits nothing.
                if (ajaxvalidator.timeout != 100000)
                {
                    sbJS.AppendFormat((",\"timeout\":{0}"), ajaxvalidator.timeout);
                }

                sbJS.AppendFormat((",\"async\":{0}"), ajaxvalidator.async);

                if (!string.IsNullOrEmpty(ajaxvalidator.buttons))
                {
                    sbJS.AppendFormat((",\"buttons\":\"{0}\""), ajaxvalidator.buttons);
                }
                if (!string.IsNullOrEmpty(ajaxvalidator.beforesend))
                {
                    sbJS.AppendFormat((",\"beforeSend\":{0}"), ajaxvalidator.beforesend);
                }
                if (!string.IsNullOrEmpty(ajaxvalidator.success))
                {
                    sbJS.AppendFormat((",\"success\":{0}"), ajaxvalidator.success);
                }
                if (!string.IsNullOrEmpty(ajaxvalidator.error))
                {
                    sbJS.AppendFormat((",\"error\":{0}"), ajaxvalidator.error);
                }

                if (!string.IsNullOrEmpty(ajaxvalidator.onwait))
                {
                    // Message keys are built from the item name plus a suffix, e.g.
                    // "email_ajax_onwait". The localized text goes through UI.Replace before it is
                    // put inside quotes.
                    string OnWait = LangHelper.GetLang(lang, Command, name + "_ajax_onwait", ajaxvalidator.onwait, isFormTranslate);
                    sbJS.AppendFormat((",\"onWait\":\"{0}\""), UI.Replace(OnWait));
                }
                if (!string.IsNullOrEmpty(ajaxvalidator.onerror))
                {
                    string OnError = LangHelper.GetLang(lang, Command, name + "_ajax_onerror", ajaxvalidator.onerror, isFormTranslate);
                    sbJS.AppendFormat((",\"onError\":\"{0}\""), UI.Replace(OnError));
                }
                sbJS.Append(("})"));
            }
            return sbJS.ToString();

        }
        /// <summary>
        /// Returns "" when desid is empty. Otherwise it emits the compared element id, the operator
        /// symbol and the lower-cased data type name.
        /// </summary>
        static string Get_FormValidator_JavaScript(CompareValidator compareValidator, string Command, string name, long lang, bool isFormTranslate)
        {
            StringBuilder sbJS = new StringBuilder();
            if (!string.IsNullOrEmpty(compareValidator.desid))
            {
                sbJS.Append((".compareValidator({"));

                sbJS.AppendFormat((("\"desID\":\"{0}\"")), compareValidator.desid);
                // getOperateor turns the enum into a JavaScript comparison symbol, e.g.
                // GreaterThanEqual becomes ">=".
                sbJS.AppendFormat((",\"operateor\":\"{0}\""), getOperateor(compareValidator.operateor));
                sbJS.AppendFormat((",\"dataType\":\"{0}\""), compareValidator.datatype.ToString().ToLower());

                if (!string.IsNullOrEmpty(compareValidator.onerror))
                {
                    // The error text key is name + "_compare_onerror".
                    string OnError = LangHelper.GetLang(lang, Command, name + "_compare_onerror", compareValidator.onerror, isFormTranslate);
                    sbJS.AppendFormat((",\"onError\":\"{0}\""), UI.Replace(OnError));
                }
                sbJS.Append(("})"));
            }

            return sbJS.ToString();

        }
        /// <summary>
        /// Maps each Operateor value to its comparison symbol. Any value without a case falls back
        /// to "=".
        /// </summary>
        static string getOperateor(Operateor op)
        {
            string s = "=";
            switch (op)
            {
                case Operateor.Equal:
                    s = "=";
                    break;
                case Operateor.NotEqual:
                    s = "!=";
                    break;
                case Operateor.GreaterThan:
                    s = ">";
                    break;
                case Operateor.GreaterThanEqual:
                    s = ">=";
                    break;
                case Operateor.LessThan:
                    s = "<";
                    break;
                case Operateor.LessThanEqual:
                    s = "<=";
                    break;
                default:
                    s = "=";
                    break;
            }
            return s;
        }
        /// <summary>
        /// Returns "" when fun is empty. fun is inserted unquoted, so it must be a function name or
        /// expression in the page's script.
        /// </summary>
        static string Get_FormValidator_JavaScript(FunctionValidator functionValidator, string Command, string name, long lang, bool isFormTranslate)
        {
            StringBuilder sbJS = new StringBuilder();
            if (!string.IsNullOrEmpty(functionValidator.fun))
            {
                sbJS.Append((".functionValidator({"));
                sbJS.AppendFormat((("\"fun\":{0}")), functionValidator.fun);

                if (!string.IsNullOrEmpty(functionValidator.onerror))
                {
                    string OnError = LangHelper.GetLang(lang, Command, name + "_function_onerror", functionValidator.onerror, isFormTranslate);
                    sbJS.AppendFormat((",\"onError\":\"{0}\""), UI.Replace(OnError));
                }
                sbJS.Append(("})"));
            }

            return sbJS.ToString();

        }
        /// <summary>
        /// Unlike the other validator overloads, this one always emits its call, even when all of
        /// its fields are empty.
        /// </summary>
        static string Get_FormValidator_JavaScript(InputValidator inputValidator, string Command, string name, long lang, bool isFormTranslate)
        {
            StringBuilder sbJS = new StringBuilder();
            sbJS.Append((".inputValidator({"));
            sbJS.AppendFormat((("\"type\":\"{0}\"")), inputValidator.type.ToString().ToLower());
            // The bool is written as lowercase true or false, so it reads as a JavaScript literal.
            sbJS.AppendFormat(((",\"isDouble\":{0}")), inputValidator.isDouble.ToString().ToLower());
            // For Size, an empty max becomes -1, and this is written back to inputValidator.max.
            if (inputValidator.type == FormValidType.Size)
            {
                // For Size, min and max are written unquoted as numbers. For example, min "2" with
                // max "" emits ,"min":2,"max":-1.
                sbJS.AppendFormat(((",\"min\":{0}")), inputValidator.min);
                if (string.IsNullOrEmpty(inputValidator.max))
                {
                    inputValidator.max = "-1";
                }
                sbJS.AppendFormat(((",\"max\":{0}")), inputValidator.max);
            }
            else if (inputValidator.type == FormValidType.Number)
            {
                // For Number, an empty max is emitted as the empty string "" rather than -1, while
                // a non-empty max stays an unquoted number.
                sbJS.AppendFormat(((",\"min\":{0}")), inputValidator.min);
                if (string.IsNullOrEmpty(inputValidator.max))
                {
                    sbJS.Append((",\"max\":\"\""));
                }
                else
                {
                    sbJS.AppendFormat(((",\"max\":{0}")), inputValidator.max);
                }
            }
            else
            {
                // All other types write min and max as quoted strings, with no check for
                // emptiness.
                sbJS.AppendFormat(((",\"min\":\"{0}\"")), inputValidator.min);
                sbJS.AppendFormat(((",\"max\":\"{0}\"")), inputValidator.max);
            }
            if (!string.IsNullOrEmpty(inputValidator.onerror))
            {
                // The error text key is name + "_input_onerror".
                string OnError = LangHelper.GetLang(lang, Command, name + "_input_onerror", inputValidator.onerror, isFormTranslate);
                sbJS.AppendFormat((",\"onError\":\"{0}\""), UI.Replace(OnError));
            }

            // The empty object is omitted only when both sides allow empty. For example, leftempty
            // true and rightempty false emits ,"empty":{"leftEmpty":true,"rightEmpty":false}.
            if (!(inputValidator.leftempty && inputValidator.rightempty))
            {
                sbJS.Append((",\"empty\":{"));
                sbJS.AppendFormat((("\"leftEmpty\":{0}")), inputValidator.leftempty.ToString().ToLower());
                sbJS.AppendFormat((",\"rightEmpty\":{0}"), inputValidator.rightempty.ToString().ToLower());

                if (!string.IsNullOrEmpty(inputValidator.emptyerror))
                {
                    // The empty-error text key is name + "_input_emptyerror". It is emitted only
                    // inside the empty block.
                    string EmptyError = LangHelper.GetLang(lang, Command, name + "_input_emptyerror", inputValidator.emptyerror, isFormTranslate);
                    sbJS.AppendFormat((",\"emptyError\":\"{0}\""), UI.Replace(EmptyError));
                }

                sbJS.Append(("}"));
            }
            sbJS.Append(("})"));

            return sbJS.ToString();

        }
        /// <summary>
        /// This overload always emits a passwordValidator call. compareID and its same-value
        /// message appear only when compareid is set.
        /// </summary>
        static string Get_FormValidator_JavaScript(PasswordValidator passwordValidator, string Command, string name, long lang, bool isFormTranslate)
        {
            StringBuilder sbJS = new StringBuilder();
            sbJS.Append((".passwordValidator({"));
            if (!string.IsNullOrEmpty(passwordValidator.compareid))
            {
                sbJS.AppendFormat((("\"compareID\":\"{0}\"")), passwordValidator.compareid);
                if (!string.IsNullOrEmpty(passwordValidator.onerrorcomparesame))
                {
                    string OnErrorCompareSame = LangHelper.GetLang(lang, Command, name + "_psw_onerrorcomparesame", passwordValidator.onerrorcomparesame, isFormTranslate);
                    sbJS.AppendFormat((",\"onErrorCompareSame\":\"{0}\""), UI.Replace(OnErrorCompareSame));
                }

            }
            // The continue-char and same-char messages are each added only when set, under keys
            // name + "_psw_onerrorcontinuechar" and name + "_psw_onerrorsamechar".
            if (!string.IsNullOrEmpty(passwordValidator.onerrorcontinuechar))
            {
                string OnErrorContinueChar = LangHelper.GetLang(lang, Command, name + "_psw_onerrorcontinuechar", passwordValidator.onerrorcontinuechar, isFormTranslate);
                sbJS.AppendFormat((",\"onErrorContinueChar\":\"{0}\""), UI.Replace(OnErrorContinueChar));
            }
            if (!string.IsNullOrEmpty(passwordValidator.onerrorsamechar))
            {
                string OnErrorSameChar = LangHelper.GetLang(lang, Command, name + "_psw_onerrorsamechar", passwordValidator.onerrorsamechar, isFormTranslate);
                sbJS.AppendFormat((",\"onErrorSameChar\":\"{0}\""), UI.Replace(OnErrorSameChar));
            }
            sbJS.Append(("})"));
            return sbJS.ToString();

        }
        /// <summary>
        /// Only two cases produce output: String data with at least one pattern, or Enum data with
        /// at least one value. Any other combination returns "".
        /// </summary>
        static string Get_FormValidator_JavaScript(RegexValidator regexValidator, string Command, string name, long lang, bool isFormTranslate)
        {
            StringBuilder sbJS = new StringBuilder();
            if (regexValidator.datatype == RegexValidatorDataType.String && regexValidator.regexpString != null && regexValidator.regexpString.Length > 0)
            {
                sbJS.Append((".regexValidator({"));
                // One pattern is emitted as a string and several as an array. Backslashes are
                // escaped before quotes, so the added quote escapes are not doubled. For example,
                // a\d"b becomes a\\d\"b.
                if (regexValidator.regexpString.Length == 1)
                {
                    sbJS.AppendFormat((("\"regExp\":\"{0}\"")), regexValidator.regexpString[0].Replace("\\", "\\\\").Replace("\"", "\\\""));
                }
                else if (regexValidator.regexpString.Length > 1)
                {
                    string strRegExp = "";
                    for (int i = 0; i < regexValidator.regexpString.Length; i++)
                    {
                        if (i > 0)
                        {
                            strRegExp += (string.Format((",\"{0}\""), regexValidator.regexpString[i].Replace("\\", "\\\\").Replace("\"", "\\\"")));
                        }
                        else
                        {
                            strRegExp += (string.Format(("\"{0}\""), regexValidator.regexpString[i].Replace("\\", "\\\\").Replace("\"", "\\\"")));
                        }

                    }
                    // strRegExp already holds the quoted, comma-separated patterns, e.g. "a","b",
                    // so it is wrapped in brackets here.
                    sbJS.AppendFormat((("\"regExp\":[{0}]")), strRegExp);

                }
                sbJS.AppendFormat((",\"dataType\":\"{0}\""), regexValidator.datatype.ToString().ToLower());
                // And maps to "&&". Every other compare type maps to "||".
                sbJS.AppendFormat((",\"compareType\":\"{0}\""), regexValidator.comparetype == RegexValidatorCompareType.And ? "&&" : "||");
                // Flags come from get_FormValidator_Param, so RegexValidatorParam.gi emits
                // ,"param":"gi".
                sbJS.AppendFormat((",\"param\":\"{0}\""), get_FormValidator_Param(regexValidator.param));

                if (!string.IsNullOrEmpty(regexValidator.onerror))
                {

                    // The error text key is name + "_regex_onerror" in both branches.
                    string OnError = LangHelper.GetLang(lang, Command, name + "_regex_onerror", regexValidator.onerror, isFormTranslate);
                    sbJS.AppendFormat((",\"onError\":\"{0}\""), UI.Replace(OnError));
                }

                sbJS.Append(("})"));
            }
            else if (regexValidator.datatype == RegexValidatorDataType.Enum && regexValidator.regexpEnum != null && regexValidator.regexpEnum.Length > 0)
            {
                sbJS.Append((".regexValidator({"));
                if (regexValidator.regexpEnum.Length == 1)
                {
                    // Enum entries are written by their ToString text, without the escaping the
                    // String branch applies.
                    sbJS.AppendFormat((("\"regExp\":\"{0}\"")), regexValidator.regexpEnum[0].ToString());
                }
                else if (regexValidator.regexpEnum.Length > 1)
                {
                    string strRegExp = "";
                    for (int i = 0; i < regexValidator.regexpEnum.Length; i++)
                    {
                        if (i > 0)
                        {
                            strRegExp += (string.Format((",\"{0}\""), regexValidator.regexpEnum[i].ToString()));
                        }
                        else
                        {
                            strRegExp += (string.Format(("\"{0}\""), regexValidator.regexpEnum[i].ToString()));
                        }

                    }
                    // Several enum entries become a quoted array, built the same way as the string
                    // patterns.
                    sbJS.AppendFormat((("\"regExp\":[{0}]")), strRegExp);

                }
                sbJS.AppendFormat((",\"dataType\":\"{0}\""), regexValidator.datatype.ToString().ToLower());
                sbJS.AppendFormat((",\"compareType\":\"{0}\""), regexValidator.comparetype == RegexValidatorCompareType.And ? "&&" : "||");
                sbJS.AppendFormat((",\"param\":\"{0}\""), get_FormValidator_Param(regexValidator.param));

                if (!string.IsNullOrEmpty(regexValidator.onerror))
                {
                    string OnError = LangHelper.GetLang(lang, Command, name + "_regex_onerror", regexValidator.onerror, isFormTranslate);
                    sbJS.AppendFormat((",\"onError\":\"{0}\""), UI.Replace(OnError));
                }

                sbJS.Append(("})"));
            }

            return sbJS.ToString();

        }
        /// <summary>
        /// Maps the enum to a JavaScript regex flag string. n yields no flags, and any value
        /// without a case yields "i". The initial "=" is replaced in every branch.
        /// </summary>
        static string get_FormValidator_Param(RegexValidatorParam p)
        {
            string s = "=";
            switch (p)
            {
                case RegexValidatorParam.g:
                    s = "g";
                    break;
                case RegexValidatorParam.gi:
                    s = "gi";
                    break;
                case RegexValidatorParam.gm:
                    s = "gm";
                    break;
                case RegexValidatorParam.gim:
                    s = "gim";
                    break;
                case RegexValidatorParam.i:
                    s = "i";
                    break;
                case RegexValidatorParam.m:
                    s = "m";
                    break;
                case RegexValidatorParam.im:
                    s = "im";
                    break;
                case RegexValidatorParam.n:
                    s = "";
                    break;
                default:
                    s = "i";
                    break;
            }
            return s;
        }
        #endregion

        #region FlexiGrid

        /// <summary>
        /// 创建表格视图输出Html
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToLayHtml(this UIContextBase.FlexiGrid c)
        {
            // This extension only forwards to ToHtml.
            return ToHtml(c);
        }

        /// <summary>
        /// 创建表格视图输出Html Js
        /// </summary>
        public static KeyValuePair<MyDictionary<string, ScriptType>, string> ToHtml(UIContextBase.FlexiGrid c)
        {
            // d is replaced by the out argument in the next call. The initial instance only
            // satisfies definite assignment.
            MyDictionary<string, ScriptType> d = new MyDictionary<string, ScriptType>();
            // The grid is built with height 0 and an empty other string.
            string Html = Get_FlexiGrid_ToHtml(c, out d, 0, "");

            // The fixed list of grid scripts is merged with the scripts that search controls
            // contributed, and paired with the markup.
            return new KeyValuePair<MyDictionary<string, ScriptType>, string>(Get_FlexiGrid_RequiredScriptList().Lanravia_AddRangeOrCover(d), Html);
        }

        private static string Get_FlexiGrid_ToHtml(UIContextBase.FlexiGrid c, out MyDictionary<string, ScriptType> dysc, int height = 0, string other = "")
        {

            dysc = new MyDictionary<string, ScriptType>();

            if (c != null)
            {
                StringBuilder sb = new StringBuilder();
                // The same id serves as the table element id and its lay-filter, which the sort
                // handler's 'sort(id)' event name depends on.
                string tabID = c.GetFunTableId();

                // The script is placed before the table element. The search bar and toolbar
                // template follow inside strJs.
                string strJs = Get_FlexiGrid_JavaScript(c, out dysc, height, other);
                sb.Append(strJs);

                sb.AppendFormat(("<table class=\"layui-hide\" id=\"{0}\" lay-filter=\"{0}\"></table>"), tabID);

                return sb.ToString();
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Builds the localization command "controller_url_Grid". For example, controller "User"
        /// and url "List" give "User_List_Grid".
        /// </summary>
        static string getLangCommand(this UIContextBase.FlexiGrid c)
        {
            return c.controller + "_" + c.url + "_Grid";
        }
        private static string Get_FlexiGrid_JavaScript(UIContextBase.FlexiGrid c, out MyDictionary<string, ScriptType> dysc, int height = 0, string other = "")
        {

            dysc = new MyDictionary<string, ScriptType>();
            StringBuilder sb = new StringBuilder();


            string funTableId = c.GetFunTableId();
            // getWhere returns an object that starts with the two sort fields. Each search control
            // appends ",<value expression>" to it in the loop below, and the object and function
            // are closed by "};}" later.
            sb.AppendFormat("getWhere{0}=function(){{", funTableId);
            sb.AppendLine("return {");
            sb.AppendLine("sortName: currentWhereValue_SortName" + funTableId + ",");
            sb.AppendLine("sortBy:  currentWhereValue_SortBy" + funTableId);

            // sbSerach collects the search bar and the toolbar template. It is appended after the
            // script block in the final return.
            StringBuilder sbSerach = new StringBuilder();
            if (c.GridSearchList != null && c.GridSearchList.Count > 0)
            {


                sbSerach.AppendFormat("<blockquote class=\"layui-elem-quote\" style=\"margin-bottom: 5px;padding:5px 5px 5px 5px;\" id=\"{0}_shaixuanBox\">", funTableId);
               
                sbSerach.AppendFormat("<form name=\"form1\" id=\"form1\" lay-filter=\"{0}_shaixuanForm\" class=\"layui-form\">", funTableId);
                sbSerach.Append("<div class=\"layui-row layui-col-space10\" style=\"height:auto !important;height:36px;min-height:36px;line-height:36px;\">");
                foreach (var glItem in c.GridSearchList)
                {
                    // The prefix tableId + "_" is passed both to ToControl and to JsGetValue, so
                    // the value expression finds the element that was rendered.
                    var doms1 = glItem.ToControl(getLangCommand(c), c.Language, c.ListSearchTranslate, c.tableId + "_");
                    var htmlData = ToLayHtml(doms1);

                    dysc.Lanravia_AddRangeOrCover(htmlData.Key);

                    // Controls of type Default are still emitted, only hidden, so their values
                    // still go into getWhere.
                    sbSerach.AppendFormat("<div class=\"layui-col-xs6 layui-col-sm4 layui-col-md3 layui-col-lg1 {0}\">", glItem.doNetControl == DoNetControl.Default ? "layui-hide" : "");
                    sbSerach.Append("<div class=\"layui-input-block\" style=\"margin-left:0px;\">");
	                sbSerach.Append(htmlData.Value);
	                sbSerach.Append("</div>");
                    sbSerach.Append("</div>");
                    // Optional per-control script is wrapped by ScriptHelper.GetJqueryScript and
                    // emitted right after that control.
                    if(!string.IsNullOrWhiteSpace(glItem.AppendJs))
                        sbSerach.Append(ScriptHelper.GetJqueryScript(glItem.AppendJs, ""));
                    // A leading comma is needed because the sortBy line ends without one.
                    sb.Append(",");
                    sb.AppendLine(doms1.JsGetValue(c.tableId + "_"));

                }
                sbSerach.Append("<div class=\"layui-col-xs12 layui-col-sm6 layui-col-md3 layui-col-lg2\">");
                sbSerach.Append("<div class=\"layui-input-block\" style=\"margin-left:0px;\">");
                // Button captions are localized under the "GridSearch" command, with "筛选" and "重置"
                // passed to GetLang as the default texts.
                sbSerach.Append("<input type=\"button\" class=\"layui-btn\" id=\"btnupdate" + funTableId + "\" name=\"btnupdate" + funTableId + "\" value=\"" + LangHelper.GetLang(c.Language, "GridSearch", "searchBtnText", "筛选", c.ListSearchTranslate) + "\" submitForm=\"1\" />" + Environment.NewLine);
                sbSerach.Append("<button type=\"reset\" class=\"layui-btn layui-btn-primary\" id=\"btnReset" + funTableId + "\">" + LangHelper.GetLang(c.Language, "GridSearch", "resetBtnText", "重置", c.ListSearchTranslate) + "</button>");
                sbSerach.Append("</div>");
                sbSerach.Append("</div>");
                
                sbSerach.Append("</div>");
                sbSerach.Append("</form>");
                sbSerach.Append("</blockquote>");

                // Clicking search snapshots getWhere into currentWhereValue, resets the page to 1
                // and reloads with getOption(). Clicking reset sets the sort variables to
                // "default" and "desc", while the reset button type clears the form fields.
                sbSerach.Append(ScriptHelper.GetJqueryScript(ScriptHelper.GetBindScript("#btnupdate" + funTableId, "click", new StringBuilder()
                                                                                                                                                 .AppendLine("layui.use([\"table\", \"form\"], function(){")
                                                                                                                                                 .AppendLine("var table = layui.table,form = layui.form; ")
                                                                                                                                                 .AppendFormat("currentWhereValue{0}=getWhere{0}();", funTableId).AppendLine()
                                                                                                                                                 .AppendFormat("tableCurrent_{0}=1;", funTableId).AppendLine()
                                                                                                                                                 .AppendFormat("table.reload('{0}',getOption{0}());", funTableId).AppendLine()
                                                                                                                                                 .AppendLine("});")

                                                                                                                                                 .ToString()
                                                                                                                                                 , false, 0)
                                                                        + ScriptHelper.GetBindScript("#btnReset" + funTableId, "click", new StringBuilder().AppendFormat("currentWhereValue_SortName{0}=\"default\";", funTableId).AppendFormat("currentWhereValue_SortBy{0}=\"desc\";", funTableId).ToString(), false, 0), ""));
            }
            // The toolbar template is always emitted, but the table references it only when there
            // are grid buttons.
            sbSerach.AppendFormat("<script type=\"text/html\" id=\"test-table-toolbar-{0}\">",funTableId);
            sbSerach.AppendLine("<div class=\"layui-btn-container\">");

            if (c.GridButtonList != null && c.GridButtonList.Count > 0)
            {
                for (int i = 0; i < c.GridButtonList.Count; i++)
                {
                    GridButton gb = (GridButton)c.GridButtonList[i];
                    // Each button's lay-event is its name. Its caption is localized under the key
                    // "gridBtn_" + name.
                    var displayname= LangHelper.GetLang(c.Language, getLangCommand(c), "gridBtn_" + gb.name, gb.displayname, c.ListButtonTranslate);
                    sbSerach.AppendFormat("<button type=\"button\" name=\"{0}\" class=\"layui-btn layui-btn-sm {1}\" lay-event=\"{0}\">{2}</button>", gb.name, gb.bclass, displayname);
                }
            }
            sbSerach.AppendLine("  </div>");
            sbSerach.AppendLine("  </script>");



            // This closes the object literal and the getWhere function opened at the top.
            sb.AppendLine("};}");
            sb.AppendLine("layui.use(['table', 'form'], function(){");
            sb.AppendLine("     var table = layui.table,form = layui.form; ");
            // getOption(isFirst) always builds url, page and where. The full render settings are
            // merged in only when isFirst is true, so reloads keep the table's existing layout.
            sb.AppendLine("getOption" + funTableId + " =function (isFirst){");
            sb.Append(" var data= {");
            // The data url comes from CommonMvc.GetItemSysApiUrl and goes through UI.Replace,
            // because it sits inside single quotes.
            sb.AppendFormat("url: '{0}'", UI.Replace(CommonMvc.GetItemSysApiUrl(c.controller,c.url)));

            if (c.usePager)
            {
                // page.curr reads tableCurrent, so a reload keeps the current page unless the
                // search button has reset it to 1.
                sb.Append(",page: {'curr':tableCurrent_" + funTableId + "}");
            }
            else
            {
                sb.Append(",page: false ");
            }

            sb.AppendLine("};");
            // where is recomputed by calling getWhere on every call, so reloads read the search
            // form's current values.
            sb.AppendLine("$(data).attr('where',getWhere" + funTableId + "());");
            sb.AppendLine(" if(isFirst==true){");

            sb.AppendLine(" data=$.extend(data, {");
            sb.AppendFormat("         elem: '{0}'",c.GetJqueryTableId()).AppendLine();
            sb.AppendFormat("         ,title: '{0}'", UI.Replace(c.Title)).AppendLine();


            if (c.GridButtonList != null && c.GridButtonList.Count > 0)
            {
                sb.AppendFormat("         ,toolbar: '#test-table-toolbar-{0}'",  funTableId).AppendLine();
            }

            if (c.GridSearchList != null && c.GridSearchList.Count > 0)
            {
                // The table height is the full window minus the search box height plus 16 pixels,
                // measured when the options are built.
                sb.AppendFormat("         ,height: 'full-'+(parseInt($('#{0}_shaixuanBox').height())+16)", funTableId).AppendLine();
            }
            else
            {
                sb.AppendLine("         ,height: 'full-0'");
            }
            sb.AppendLine("         ,cellMinWidth: 30");
            sb.AppendLine("         ,loading: true");

            if (c.usePager)
            {
                // The first render sets 20 rows per page and the selectable page sizes. Reloads
                // pass only curr.
                sb.AppendLine(",page: {'curr':tableCurrent_" + funTableId + ",'limit':20,'limits':[10, 20, 30, 40, 50,100,500,1000,2000]}");
            }
            else
            {
                sb.AppendLine(",page: false ");
            }
            sb.AppendLine("         ,even: true");
            sb.AppendLine("         ,size: 'sm'");
            sb.AppendLine("         ,autoSort: false");
            sb.AppendLine("         ,method: 'post'");
            sb.AppendLine("         ,dataType: 'json'");
            sb.AppendLine("         ,contentType: 'application/x-www-form-urlencoded'");
            // The default toolbar always holds filter, print and refresh. The export entry with
            // layEvent LAYTABLE_EXPORT_Excel appears only when isExcel is set.
            sb.AppendLine("         ,defaultToolbar: ['filter', 'print'");
            if (c.isExcel)
            {
                sb.AppendLine("         ,{title: '" + LangHelper.GetLang(c.Language, "GridSearch", "exportBtnText", "导出Excel", c.ListButtonTranslate) + "',layEvent: 'LAYTABLE_EXPORT_Excel',icon: 'layui-icon-export'}");
            }
            sb.AppendLine("         ,{title: '" + LangHelper.GetLang(c.Language, "GridSearch", "refreshBtnText", "刷新", c.ListButtonTranslate) + "',layEvent: 'LAYTABLE_REFRESH',icon: 'layui-icon-refresh'}");
            sb.AppendLine("         ]");
            sb.AppendLine("         ,request: {");
            // Paging is sent as 'page' for the page number and 'rp' for the page size.
            sb.AppendLine("pageName: 'page'");
            sb.AppendLine(", limitName: 'rp'");
            sb.AppendLine("}");
            // Maps the server reply {success, showMessage, content:{total, rows}} to Layui's
            // {code, msg, count, data}. code is always 0. When isNeedLogin is set, the content
            // opens full size, its callback reloads the table, and meanwhile an empty page is
            // shown.
            sb.AppendLine(",parseData: function(res){");
            sb.AppendLine("   if (res.success) {");
            sb.AppendLine("     return {'code': 0,'msg': res.showMessage,'count': res.content.total,'data': res.content.rows};");
            sb.AppendLine("   }else if (res.isNeedLogin){");
            sb.AppendLine("\t      OpenHtml(res.content,\"100%\",\"100%\"");
            sb.AppendLine("\t      ,function(){");
            sb.AppendFormat("     table.reload('{0}',getOption{0}());",funTableId);
            sb.AppendLine("\t      });");
            sb.AppendLine("     return {'code': 0,'msg': res.showMessage,'count': 0,'data':[]};");
            sb.AppendLine("   }else{");
            sb.AppendLine("     return {'code': 0,'msg': res.showMessage,'count': 0,'data':[]};");
            sb.AppendLine("   }");
            sb.AppendLine(" }");

            sb.AppendLine("         ,initSort: {field: ");
            // The initial sort indicator uses the same sortName and direction that seed the
            // JavaScript sort variables in the return statement.
            sb.AppendFormat("'{0}', type:", UI.Replace(c.sortName));
            if (c.sortOrderDesc)
            {
                sb.Append("\"desc\"");
            }
            else
            {
                sb.Append("\"asc\"");
            }
            sb.AppendLine("} ");

            sb.AppendLine("         ,cols: [[ ");
            // The checkbox column always comes first, which is why every configured column is
            // preceded by a comma.
            sb.AppendLine("             {'type':'checkbox','minWidth':30,'width':30,/*'fixed':'left',*/'align':'center'}");

            if (c.GridColumnList != null)
            {
                for (int i = 0; i < c.GridColumnList.Count; i++)
                {
                    GridColumnBase ro = (GridColumnBase)c.GridColumnList[i];
                    sb.Append(",");
                    // Switch and Button columns get the alert translation flag and the table id.
                    // Plain columns get only the language, grid translation flag and command.
                    if (ro.GetColumnType() == GridColumnType.Switch)
                    {
                        GridColumnSwitch g = (GridColumnSwitch)ro;
                        sb.Append(GridColumn_FlexiGrid_ToJavascript(c.Language, c.ListGridTranslate, c.AlertTranslate, getLangCommand(c), g, funTableId));
                    }
                    else if (ro.GetColumnType() == GridColumnType.Button)
                    {
                        GridColumnButton g = (GridColumnButton)ro;
                        sb.Append(GridColumn_FlexiGrid_ToJavascript(c.Language, c.ListGridTranslate, c.AlertTranslate, getLangCommand(c), g, funTableId));
                    }
                    else
                    {
                        GridColumn g = (GridColumn)ro;
                        sb.Append(GridColumn_FlexiGrid_ToJavascript(g, c.Language, c.ListGridTranslate, getLangCommand(c)));
                    }
                }
            }
            sb.AppendLine("         ]]");
            // After each load, the current page is stored. Rows whose data has flex_check_disabled
            // true get their checkbox disabled and unchecked, then form.render() refreshes the
            // Layui form elements.
            sb.AppendLine("         ,done: function(res, curr, count){ ");
            sb.AppendFormat("             tableCurrent_{0}=curr;", funTableId).AppendLine();
            sb.AppendLine("             for (var i in res.data) {");
            sb.AppendLine("                 var item = res.data[i];");
            sb.AppendLine("                 if(item.flex_check_disabled ==true) {");
            sb.AppendLine("                     $('tr[data-index=' + i + '] input[type=\"checkbox\"]').prop('disabled', true);");
            sb.AppendLine("                     $('tr[data-index=' + i + '] input[type=\"checkbox\"]').prop('checked', false);");
            sb.AppendLine("                 }");
            sb.AppendLine("             }");
            sb.AppendLine("             form.render();");

            sb.AppendLine("         }");
            sb.AppendLine("     });");
            sb.AppendLine("}");
            sb.AppendLine(" return data;");
            sb.AppendLine("};");


            // Only the first render passes true, so this is the only call that includes elem,
            // cols, toolbar and the other layout settings.
            sb.AppendLine("table.render(getOption" + funTableId + "(true));");
            // autoSort is false, so sorting happens on the server. The handler stores the chosen
            // field and direction and reloads, and getWhere then sends them as sortName and
            // sortBy.
            sb.AppendFormat("table.on('sort({0})', function(obj){{",funTableId).AppendLine();
            sb.AppendFormat("currentWhereValue_SortName{0}=obj.field;", funTableId).AppendLine();
            sb.AppendFormat("currentWhereValue_SortBy{0}=obj.type;", funTableId).AppendLine();
            sb.AppendFormat("table.reload('{0}',getOption{0}());", funTableId).AppendLine();
            sb.AppendLine("});");
            // Button event script is emitted inside the same layui.use callback, so it can use
            // table and form. It receives other unchanged.
            sb.AppendLine(Get_FlexiGrid_ButtonJavaScript(c, other));
            sb.AppendLine("});");
            // This declares the shared variables ahead of the script. With sortName "id" and
            // sortOrderDesc true, the sort variables start as "id" and "desc", and tableCurrent
            // starts at 1. The search and toolbar markup follows the wrapped script.
            return ScriptHelper.GetJqueryScript(sb.ToString(), "var getOption" + funTableId + ",getWhere" + funTableId + ",currentWhereValue" + funTableId + ",currentWhereValue_SortName" + funTableId + "=\"" + UI.Replace(c.sortName) + "\",currentWhereValue_SortBy" + funTableId+"=\"" + (c.sortOrderDesc ? "desc" : "asc") + "\",tableCurrent_" + funTableId + "=1;") + sbSerach.ToString();



        }
        #endregion
    }

}
