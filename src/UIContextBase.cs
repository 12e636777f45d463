/*
 * Declares the contract a concrete UI context must meet to turn form controls into output. Every
 * member is abstract, so a subclass can be instantiated only after it overrides all of them. Most
 * members are ToHtml overloads, one per control type, and each returns a pair whose key is a
 * MyDictionary from string to Enum.ScriptType and whose value is a string. The FormValidator
 * members take a validator plus optional settings. Two ToResultJson methods turn a page of items
 * into a GridResult for FlexiGrid and TreeTable. No fields are declared, so nothing here imposes
 * shared state or a call order.
 */
using System;
using System.Collections.Generic;

namespace Lanravia
{
    public abstract partial class UIContextBase
    {
        /// <summary>
        /// Abstract with no body, so what the key and value mean is set wholly by the overriding
        /// class. The result is a KeyValuePair struct, so it cannot itself be null, though its two
        /// strings can.
        /// </summary>
        public abstract KeyValuePair<string,string> GetValueName();
        public abstract string GetUIFolder();

        /// <summary>
        /// The default of true for hasJquery is written into each call site from the declaration
        /// the call binds to. A call through a UIContextBase reference that leaves the argument out
        /// therefore passes true, even if an override declares a different default.
        /// </summary>
        public abstract MyDictionary<string, Lanravia.Enum.ScriptType> GetRequiredScriptList(bool hasJquery = true);
        #region ToHtml
        #region 不同的界面都要实现的ToHtml
        /// <summary>
        /// Overloads are chosen by the compile-time type of the argument, not its runtime type. A
        /// control held in a variable typed ControlBase reaches this overload even if a more
        /// specific overload below matches its actual class, because C# does not dispatch on
        /// argument types at run time.
        /// </summary>
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(ControlBase c);
        /// <summary>
        /// Like each ToHtml overload, this returns one struct pair per call. Nothing here merges
        /// the dictionaries returned by separate calls, so a caller rendering several controls gets
        /// one dictionary per control.
        /// </summary>
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(BaiduMap c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(CheckBox c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(CheckBoxList c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(CheckBoxTableList c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(ChosenList c); 
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(ChosenSelect c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(ChosenSelectDisable c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(DateBox c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(DropDownList c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(FloatBox c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(IntBox c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(KindEditor c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(Literal c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(LiteralNotEncoded c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(PassWord c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(TextArea c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(TextAreaEval c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(TextBox c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(DateTimeBox c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UploaderAPK c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UploaderFavicon c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UploaderFile c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UploaderFlash c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UploaderImage c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UploaderImageList c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UploaderImageText c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UploaderJar c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UploaderMedia c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(WaterMarkList c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(CheckCode c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(ChosenListAjax c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(RadioList c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UploaderPDF c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(FlexiGrid c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UploaderImageText2 c);
        /// <summary>
        /// The constraint class, new() admits only reference types with a public parameterless
        /// constructor. A list of value types, or of classes that have only parameterised
        /// constructors, is rejected at compile time. pageCurrent and count are long and no range
        /// is enforced at this level, so checks for zero or negative values rest with the override.
        /// </summary>
        public abstract GridResult ToResultJson<T>(FlexiGrid c, long pageCurrent, long count, IList<T> list) where T : class, new();
        #endregion
        #region FormValidator_ToHtml
        /// <summary>
        /// Optional arguments are baked into the caller from this declaration, so an override that
        /// changes a default has no effect on calls made through a UIContextBase reference.
        /// ajaxForm defaults to the four-character text "null", not a null reference, while
        /// ajaxPrompt, onSuccess and onError default to null. An override that tests ajaxForm ==
        /// null therefore does not see the default as null.
        /// </summary>
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(FormValidator c, Enum.FormTipMode mode = Enum.FormTipMode.FixTip, bool submitOnce = false, bool errorFocus = true, bool forceValid = false, bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null);
        /// <summary>
        /// Unlike the ToHtml form above, this also takes an IModels model. It sits before the
        /// optional settings and has no default, so it must be supplied, either positionally or by
        /// name.
        /// </summary>
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToSetHtml(FormValidator c, IModels model, Enum.FormTipMode mode = Enum.FormTipMode.FixTip, bool submitOnce = false, bool errorFocus = true, bool forceValid = false, bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null);
        /// <summary>
        /// Has exactly the same parameter list as ToSetHtml, so one call can be swapped for the
        /// other without other edits; any difference between them lies only in the overrides.
        /// </summary>
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToViewHtml(FormValidator c, IModels model, Enum.FormTipMode mode = Enum.FormTipMode.FixTip, bool submitOnce = false, bool errorFocus = true, bool forceValid = false, bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null);
        /// <summary>
        /// loopli is an expression tree, not a delegate. The compiler builds the tree from a lambda
        /// argument, which allows only expression-bodied lambdas, so a lambda with a braced
        /// statement body will not compile here. startCode and endCode are required and come before
        /// the optional settings.
        /// </summary>
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(FormValidator c, System.Linq.Expressions.Expression<Func<FormValidatorItemToHtmlModel, string>> loopli, string startCode, string endCode, Enum.FormTipMode mode = Enum.FormTipMode.FixTip, bool submitOnce = false, bool errorFocus = true, bool forceValid = false, bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null);
        /// <summary>
        /// Combines the model of ToSetHtml with the loopli, startCode and endCode of the overload
        /// above, in that order. Positional callers must put the model before the expression.
        /// </summary>
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToSetHtml(FormValidator c, IModels model, System.Linq.Expressions.Expression<Func<FormValidatorItemToHtmlModel, string>> loopli, string startCode, string endCode, Enum.FormTipMode mode = Enum.FormTipMode.FixTip, bool submitOnce = false, bool errorFocus = true, bool forceValid = false, bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null);
        /// <summary>
        /// Same parameter order as the ToSetHtml overload above, so the rules for the model and the
        /// expression-bodied loopli hold here too.
        /// </summary>
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToViewHtml(FormValidator c, IModels model, System.Linq.Expressions.Expression<Func<FormValidatorItemToHtmlModel, string>> loopli, string startCode, string endCode, Enum.FormTipMode mode = Enum.FormTipMode.FixTip, bool submitOnce = false, bool errorFocus = true, bool forceValid = false, bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null);
        /// <summary>
        /// Returns a plain string rather than the pair, so this call gives back no script
        /// dictionary. It adds oneByOneVerify, defaulting to false, and takes model last as an
        /// optional argument defaulting to null, whereas ToSetHtml and ToViewHtml require it.
        /// Callers passing settings positionally must follow this order.
        /// </summary>
        public abstract string GetFormValidatorJavaScript(FormValidator c, Enum.FormTipMode mode = Enum.FormTipMode.FixTip, bool submitOnce = false, bool errorFocus = true, bool forceValid = false, bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null, bool oneByOneVerify = false, IModels model = null);
        #endregion
        //视频列表
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UploaderVideoList c);
        //开关
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(Switch c);
        //PDF
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UploaderPDFTextList c);
        //年
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(YearBox c);
        /// <summary>
        /// Has its own overload separate from YearBox, so the two types never share an
        /// implementation unless a subclass routes one to the other.
        /// </summary>
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(YearMonthBox c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UploaderExcel c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UploaderSql c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(TextAreaCodeMirror c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UploaderWordTextList c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UploaderWord c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(ChosenSelectAjax c);
        /// <summary>
        /// 展示自定义图片
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(ShowImage c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(ShowLink c);
        /// <summary>
        /// Same constraint and page arguments as the FlexiGrid version. Only the first argument's
        /// type differs, so overload resolution on that argument picks which implementation runs.
        /// </summary>
        public abstract GridResult ToResultJson<T>(TreeTable c, long pageCurrent, long count, IList<T> list) where T : class, new();
        /// <summary>
        /// The grid result for TreeTable comes from ToResultJson above, while this overload returns
        /// the pair like the other controls.
        /// </summary>
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(TreeTable c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(WeiXinTextArea c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(WeiXinUploaderImage c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(WeiXinUploaderThumbImage c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(WeiXinUploaderVideo c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(WeiXinUploaderVoice c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(WeiXinSelectUploaderImage c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(WeiXinSelectUploaderVideo c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(WeiXinSelectUploaderVoice c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(WeiXinSelectUploaderMidea c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(WeiXinSelectUploaderThumb c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(WeiXinSelectUploaderMusic c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(WeiXinKindEditor c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(WeiXinSelectUploaderNews c);
        /// <summary>
        /// The type name is used as it stands. Like every overload here, this one must be
        /// overridden in every concrete subclass.
        /// </summary>
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(SelectCreatDisable c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UploaderFileList c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(ColorPicker c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UploaderImageTextLink c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UEditor c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(IconPicker c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(ChosenListDisable c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(DoubleImageAndTexts c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(DoubleTextList c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(HexSignAppendText c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(KindEditorList c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(QuestionsAndAnswersEditorList c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(RateMessageList c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(SelectListCreatDisable c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(SingleImageAndTexts c);
        /// <summary>
        /// Returns the same pair shape as the other overloads, so callers treat this control no
        /// differently from simpler ones.
        /// </summary>
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(SkuTableVue c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(TableRowList c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(TableTitleValueList c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(TableTitleValueSelect c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(TextImageEditorList c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(TextTextAreaList c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(TitleKindEditorList c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UploaderExcelTextList c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UploaderFileTextList c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UploaderImageText3 c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UploaderImageTextArea c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UploaderImageTextDesLink c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UploaderMediaTextList c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UploaderEotFile c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UploaderSvgFile c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UploaderTtfFile c);
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UploaderWoff2File c);
        /// <summary>
        /// Changing this list changes what every subclass must override. A new abstract member
        /// breaks compilation of each concrete subclass until it is implemented. A removed one
        /// breaks any subclass that still marks that method as override.
        /// </summary>
        public abstract KeyValuePair<MyDictionary<string, Enum.ScriptType>, string> ToHtml(UploaderWoffFile c);
        #endregion
    }
}
