/*
 * Implements the LayUI variant of UIContextBase. It reports its identity, its folder name and the
 * script and stylesheet paths a page must load. It hands each control type to the matching
 * ToLayHtml overload in LayUIContextExtensions. Every ToHtml result pairs a dictionary of asset
 * paths and their ScriptType with an HTML string, so callers get markup together with the assets
 * that go with it. The two ToResultJson overrides turn a page of model objects into one dictionary
 * per row, keyed by grid column name, and wrap them in a GridResult. The form validator overloads
 * forward all their options unchanged to LayUIContextExtensions.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Lanravia
{
    /// <summary>
    /// 前端LayUI  
    /// https://www.oschina.net/p/layui
    /// http://layuion.com/
    /// </summary>
    public class LayUIContext : UIContextBase
    {
        /// <summary>
        /// The key is the namespace-qualified type name, Lanravia.LayUIContext, which ties the
        /// entry to this class by type. The value is the display label, a text that includes IE8+.
        /// </summary>
        public override KeyValuePair<string, string> GetValueName()
        {
            return new KeyValuePair<string, string>(typeof(LayUIContext).FullName, "LayUI(支持IE8+，支持手机)");
        }

        /// <summary>
        /// Recomputed on every read by joining two Common values. No separator is inserted between
        /// them, or before the relative paths appended below. For example, 'js/LayUI/layui.js' is
        /// joined directly onto whatever these values produce.
        /// </summary>
        public static string PublicScriptPath
        {
            get
            {
                return Common.GetRootDirectory() + Common.ScriptPath;
            }
        }

        /// <summary>
        /// Names the folder for this UI. It matches the LayUI segment used in most of the asset
        /// paths below.
        /// </summary>
        public override string GetUIFolder()
        {
            return "LayUI";
        }

        /// <summary>
        /// Builds a new dictionary on each call, mapping each asset path to the ScriptType that
        /// says how it is included. Passing hasJquery as false leaves out only the jQuery entry,
        /// and all other entries are always added. That gives 11 entries with jQuery and 10
        /// without.
        /// </summary>
        public override MyDictionary<string, Lanravia.Enum.ScriptType> GetRequiredScriptList(bool hasJquery = true)
        {
            MyDictionary<string, Lanravia.Enum.ScriptType> tempResult = new MyDictionary<string, Lanravia.Enum.ScriptType>();
            if (hasJquery)
            {
                tempResult.Add(PublicScriptPath + "js/jQuery/jquery.min.js", Lanravia.Enum.ScriptType.javascript);
            }
            // These two entries are tagged ifltie9javascript and ifltie8javascript rather than
            // javascript. Whatever renders the dictionary can therefore treat them apart from the
            // ordinary scripts.
            tempResult.Add(PublicScriptPath + "js/common/ltie9.js", Lanravia.Enum.ScriptType.ifltie9javascript);
            tempResult.Add(PublicScriptPath + "js/common/ltie8.js", Lanravia.Enum.ScriptType.ifltie8javascript);
            tempResult.Add(PublicScriptPath + "js/LayUI/layui.js", Lanravia.Enum.ScriptType.javascript);
            tempResult.Add(PublicScriptPath + "js/LayUI/append/xm-select.js", Lanravia.Enum.ScriptType.javascript );

            tempResult.Add(PublicScriptPath + "js/toastr/toastr.js", Lanravia.Enum.ScriptType.javascript);
            // Stylesheets go into the same dictionary as scripts; only the ScriptType value css
            // marks them as styles.
            tempResult.Add(PublicScriptPath + "js/toastr/toastr.css", Lanravia.Enum.ScriptType.css);
            tempResult.Add(PublicScriptPath + "js/base64/Base64.js", Lanravia.Enum.ScriptType.javascript);
            tempResult.Add(PublicScriptPath + "js/LayUI/UI.js", Lanravia.Enum.ScriptType.javascript);
            tempResult.Add(PublicScriptPath + "js/LayUI/css/layui.css", Lanravia.Enum.ScriptType.css);
            tempResult.Add(PublicScriptPath + "js/layui/append/append.css", Lanravia.Enum.ScriptType.css);
            return tempResult;
        }

        /// <summary>
        /// General overload for any ControlBase. C# picks overloads at compile time, so the
        /// ToLayHtml overload called here is fixed by c's declared type ControlBase, not by the
        /// control's runtime type. That is why each derived control type below has its own override
        /// that passes c with its specific type.
        /// </summary>
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(ControlBase c)
        {
            return LayUIContextExtensions.ToLayHtml(c);

        }

        /// <summary>
        /// Each override from here on only forwards c. The argument's declared type, here
        /// UIContextBase.BaiduMap, selects which LayUIContextExtensions.ToLayHtml overload builds
        /// the markup and asset list.
        /// </summary>
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.BaiduMap c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }



        /// <summary>
        /// CheckBox, CheckBoxList and CheckBoxTableList are separate nested types. Each therefore
        /// gets its own override and its own ToLayHtml overload, even though the bodies here are
        /// identical.
        /// </summary>
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.CheckBox c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.CheckBoxList c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.CheckBoxTableList c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        /// <summary>
        /// The Chosen family (ChosenList, ChosenSelect, ChosenSelectDisable, and the Ajax and
        /// Disable variants further down) forwards one type per override. None of them adds
        /// anything to what ToLayHtml returns.
        /// </summary>
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.ChosenList c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.ChosenSelect c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.ChosenSelectDisable c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }


        /// <summary>
        /// DateBox here, and DateTimeBox, YearBox and YearMonthBox further down, each reach a
        /// separate ToLayHtml overload through their own types.
        /// </summary>
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.DateBox c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.DropDownList c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.FloatBox c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        /// <summary>
        /// IntBox and FloatBox, like TextBox and PassWord, differ here only in the type passed on.
        /// Any difference in the produced input lies in their ToLayHtml overloads.
        /// </summary>
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.IntBox c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.KindEditor c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        /// <summary>
        /// Literal and LiteralNotEncoded go to different ToLayHtml overloads. Any difference in how
        /// their text is written out is decided there, not in this class.
        /// </summary>
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.Literal c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.LiteralNotEncoded c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.PassWord c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.TextArea c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        /// <summary>
        /// TextAreaEval is forwarded like TextArea; the two are kept apart only by their static
        /// types.
        /// </summary>
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.TextAreaEval c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.TextBox c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }


        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.DateTimeBox c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }



        /// <summary>
        /// The Uploader overrides that follow, one per file kind, all forward unchanged. Whatever
        /// distinguishes one kind from another lies in each type's ToLayHtml overload.
        /// </summary>
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderAPK c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderFavicon c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderFile c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderFlash c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderImage c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderImageList c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderImageText c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderJar c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderMedia c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.WaterMarkList c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        /// <summary>
        /// The result pair is passed back untouched, so its script dictionary and HTML are exactly
        /// what ToLayHtml built.
        /// </summary>
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.CheckCode c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.ChosenListAjax c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.RadioList c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderPDF c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        /// <summary>
        /// Markup only. Row data for a FlexiGrid is produced by the ToResultJson override below,
        /// keyed by the names in GridColumnList.
        /// </summary>
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.FlexiGrid c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderImageText2 c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        /// <summary>
        /// Builds the payload for one page of a FlexiGrid. For each model in list, in order, a
        /// dictionary is filled by calling every column's ServiceFun with that model and storing
        /// the result under the column's name. If c, its GridColumnList or list is null or empty,
        /// no rows are built and GridResult gets an empty list. pageCurrent and count pass through
        /// unchanged and are not checked against list. For example, page 3 with count 57 and a
        /// 10-item list gives 10 rows reporting 57 in total.
        /// </summary>
        public override GridResult ToResultJson<T>(UIContextBase.FlexiGrid c, long pageCurrent, long count, IList<T> list)
        {
            List<MyDictionary<string, object>> tempList = new List<MyDictionary<string, object>>();
            if (c != null && c.GridColumnList != null && c.GridColumnList.Count > 0 && list != null && list.Count > 0)
            {
                foreach (var model in list)
                {
                    var temp = new MyDictionary<string, object>();
                    foreach (GridColumnBase item in c.GridColumnList)
                    {
                        // Duplicate column names keep the first column's value. With columns id,
                        // name, id, the second id's ServiceFun is never invoked and each row has
                        // two keys.
                        if (!temp.ContainsKey(item.name))
                        {
                            // Called once per row and column, so 10 models and 4 columns make 40
                            // calls. Every column needs a ServiceFun, since it is invoked
                            // directly.
                            temp.Add(item.name, item.ServiceFun.Invoke(model));
                        }
                    }
                    tempList.Add(temp);
                }
            }
            return new GridResult(pageCurrent, count, tempList);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.TreeTable c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        /// <summary>
        /// Same row building as the FlexiGrid overload, with one addition. After the column values
        /// are set, each row can gain an extra entry, named by OpenName, holding WhereOpen's result
        /// for that model. Null or empty inputs again yield a GridResult with no rows and the given
        /// pageCurrent and count.
        /// </summary>
        public override GridResult ToResultJson<T>(UIContextBase.TreeTable c, long pageCurrent, long count, IList<T> list)
        {
            List<MyDictionary<string, object>> tempList = new List<MyDictionary<string, object>>();
            if (c != null && c.GridColumnList != null && c.GridColumnList.Count > 0 && list != null && list.Count > 0)
            {
                foreach (var model in list)
                {
                    var temp = new MyDictionary<string, object>();
                    foreach (GridColumnBase item in c.GridColumnList)
                    {
                        if (!temp.ContainsKey(item.name))
                        {
                            temp.Add(item.name, item.ServiceFun.Invoke(model));
                        }
                    }

                    // The extra entry is added only when WhereOpen is set and OpenName is
                    // non-empty. If either is missing, rows hold column values alone.
                    if (c.WhereOpen != null &&!string.IsNullOrEmpty(c.OpenName))
                    {
                        // The indexer assigns rather than adds, so a column that already uses the
                        // OpenName key has its value replaced. With OpenName 'open' and a column
                        // named 'open', the row keeps WhereOpen's result.
                        temp[c.OpenName] = (object)c.WhereOpen(model);
                    }

                    tempList.Add(temp);
                }
            }
            return new GridResult(pageCurrent, count, tempList);
        }

        /// <summary>
        /// Forwards the validator and every option unchanged. ajaxForm defaults to the
        /// four-character string "null", not a null reference. ajaxPrompt, onSuccess and onError
        /// default to null, and mode defaults to FormTipMode.FixTip.
        /// </summary>
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.FormValidator c, Lanravia.Enum.FormTipMode mode = Lanravia.Enum.FormTipMode.FixTip, bool submitOnce = false, bool errorFocus = true, bool forceValid = false, bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null)
        {
            return LayUIContextExtensions.ToLayHtml(c, mode, submitOnce, errorFocus, forceValid, inIframe, ajaxForm, ajaxPrompt, onSuccess, onError);

        }

        /// <summary>
        /// Same options and defaults as the ToHtml overload above, plus an IModels instance passed
        /// through to ToLaySetHtml. This class does not read or check the model itself.
        /// </summary>
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToSetHtml(UIContextBase.FormValidator c, IModels model, Lanravia.Enum.FormTipMode mode = Lanravia.Enum.FormTipMode.FixTip, bool submitOnce = false, bool errorFocus = true, bool forceValid = false, bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null)
        {
            return LayUIContextExtensions.ToLaySetHtml(c, model, mode, submitOnce, errorFocus, forceValid, inIframe, ajaxForm, ajaxPrompt, onSuccess, onError);
        }

        /// <summary>
        /// Like ToSetHtml but forwarded to ToLayViewHtml. The model is again passed on untouched,
        /// even when it is null.
        /// </summary>
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToViewHtml(UIContextBase.FormValidator c, IModels model, Lanravia.Enum.FormTipMode mode = Lanravia.Enum.FormTipMode.FixTip, bool submitOnce = false, bool errorFocus = true, bool forceValid = false, bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null)
        {
            return LayUIContextExtensions.ToLayViewHtml(c, model, mode, submitOnce, errorFocus, forceValid, inIframe, ajaxForm, ajaxPrompt, onSuccess, onError);
        }

        /// <summary>
        /// Overload taking a per-item template. loopli is an expression tree over
        /// FormValidatorItemToHtmlModel rather than a compiled delegate, so the callee receives a
        /// tree it can inspect or compile. startCode and endCode are handed over alongside it.
        /// </summary>
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.FormValidator c, Expression<Func<FormValidatorItemToHtmlModel, string>> loopli, string startCode, string endCode, Lanravia.Enum.FormTipMode mode = Lanravia.Enum.FormTipMode.FixTip, bool submitOnce = false, bool errorFocus = true, bool forceValid = false, bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null)
        {
            return LayUIContextExtensions.ToLayHtml(c, loopli, startCode, endCode, mode, submitOnce, errorFocus, forceValid, inIframe, ajaxForm, ajaxPrompt, onSuccess, onError);

        }

        /// <summary>
        /// Template form of ToSetHtml. The argument order is model, loopli, startCode, endCode,
        /// then the shared options.
        /// </summary>
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToSetHtml(UIContextBase.FormValidator c, IModels model, Expression<Func<FormValidatorItemToHtmlModel, string>> loopli, string startCode, string endCode, Lanravia.Enum.FormTipMode mode = Lanravia.Enum.FormTipMode.FixTip, bool submitOnce = false, bool errorFocus = true, bool forceValid = false, bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null)
        {
            return LayUIContextExtensions.ToLaySetHtml(c, model, loopli, startCode, endCode, mode, submitOnce, errorFocus, forceValid, inIframe, ajaxForm, ajaxPrompt, onSuccess, onError);

        }

        /// <summary>
        /// Template form of ToViewHtml; arguments go through in the same order as in ToSetHtml
        /// above.
        /// </summary>
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToViewHtml(UIContextBase.FormValidator c, IModels model, Expression<Func<FormValidatorItemToHtmlModel, string>> loopli, string startCode, string endCode, Lanravia.Enum.FormTipMode mode = Lanravia.Enum.FormTipMode.FixTip, bool submitOnce = false, bool errorFocus = true, bool forceValid = false, bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null)
        {
            return LayUIContextExtensions.ToLayViewHtml(c, model, loopli, startCode, endCode, mode, submitOnce, errorFocus, forceValid, inIframe, ajaxForm, ajaxPrompt, onSuccess, onError);

        }



        /// <summary>
        /// Returns only the validator's script text, without the asset dictionary that the ToHtml
        /// overloads pair with their markup. It takes oneByOneVerify (default false) and an
        /// optional model (default null) after the shared options. Both go to
        /// LayUIContextExtensions.GetFormValidatorJavaScript as given.
        /// </summary>
        public override string GetFormValidatorJavaScript(UIContextBase.FormValidator c, Lanravia.Enum.FormTipMode mode = Lanravia.Enum.FormTipMode.FixTip, bool submitOnce = false, bool errorFocus = true, bool forceValid = false, bool inIframe = true, string ajaxForm = "null", string ajaxPrompt = null, string onSuccess = null, string onError = null, bool oneByOneVerify = false, IModels model = null)
        {
            return LayUIContextExtensions.GetFormValidatorJavaScript(c, mode, submitOnce, errorFocus, forceValid, inIframe, ajaxForm, ajaxPrompt, onSuccess, onError, oneByOneVerify, model);
        }


        /// <summary>
        /// List-style uploaders such as this one forward exactly like the single-file ones. Whether
        /// a control holds one file or many is not decided in this class.
        /// </summary>
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderVideoList c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        /// <summary>
        /// Switch forwards like the others; its rendering is defined wholly by its ToLayHtml
        /// overload.
        /// </summary>
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.Switch c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderPDFTextList c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        /// <summary>
        /// YearBox and YearMonthBox join DateBox and DateTimeBox as separate types, each routed to
        /// its own ToLayHtml overload.
        /// </summary>
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.YearBox c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.YearMonthBox c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderExcel c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderSql c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        /// <summary>
        /// GetRequiredScriptList is a fixed list. Any asset a control like TextAreaCodeMirror needs
        /// beyond it can only arrive through the dictionary in this result pair.
        /// </summary>
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.TextAreaCodeMirror c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderWordTextList c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderWord c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        /// <summary>
        /// ChosenSelectAjax joins ChosenListAjax above; neither gets any request settings added
        /// here.
        /// </summary>
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.ChosenSelectAjax c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        /// <summary>
        /// ShowImage and ShowLink go through the same one-line forwarding as the input controls.
        /// </summary>
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.ShowImage c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.ShowLink c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        /// <summary>
        /// The WeiXin-prefixed controls, from here to WeiXinSelectUploaderNews, are thirteen types.
        /// Each has its own override forwarding to its own ToLayHtml overload.
        /// </summary>
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.WeiXinTextArea c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.WeiXinUploaderImage c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.WeiXinUploaderThumbImage c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.WeiXinUploaderVideo c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.WeiXinUploaderVoice c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.WeiXinSelectUploaderImage c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.WeiXinSelectUploaderVideo c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.WeiXinSelectUploaderVoice c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.WeiXinSelectUploaderMidea c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.WeiXinSelectUploaderThumb c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.WeiXinSelectUploaderMusic c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.WeiXinKindEditor c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.WeiXinSelectUploaderNews c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        /// <summary>
        /// SelectCreatDisable and, further down, SelectListCreatDisable are separate types. Each
        /// needs its own override to reach its own ToLayHtml overload.
        /// </summary>
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.SelectCreatDisable c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderFileList c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        /// <summary>
        /// ColorPicker, like IconPicker below, is forwarded unchanged. The same rule applies as for
        /// TextAreaCodeMirror: its extra assets can come only from this result's dictionary.
        /// </summary>
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.ColorPicker c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderImageTextLink c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        /// <summary>
        /// UEditor sits beside KindEditor and WeiXinKindEditor as another editor type, kept apart
        /// from them only by its declared type.
        /// </summary>
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UEditor c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.IconPicker c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.ChosenListDisable c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        /// <summary>
        /// The composite list editors, from DoubleImageAndTexts through UploaderMediaTextList,
        /// forward exactly like the single-value controls. Only FlexiGrid and TreeTable have a
        /// ToResultJson here.
        /// </summary>
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.DoubleImageAndTexts c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.DoubleTextList c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.HexSignAppendText c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.KindEditorList c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.QuestionsAndAnswersEditorList c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.RateMessageList c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.SelectListCreatDisable c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.SingleImageAndTexts c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        /// <summary>
        /// SkuTableVue gets no script of its own from GetRequiredScriptList. Anything it needs
        /// beyond that list must come back in this result's dictionary.
        /// </summary>
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.SkuTableVue c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.TableRowList c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.TableTitleValueList c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.TableTitleValueSelect c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.TextImageEditorList c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.TextTextAreaList c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.TitleKindEditorList c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderExcelTextList c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderFileTextList c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderImageText3 c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderImageTextArea c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderImageTextDesLink c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderMediaTextList c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        /// <summary>
        /// The font-file uploaders (Eot, Svg, Ttf, Woff2, Woff) are five separate types with one
        /// override each, running to the end of the class.
        /// </summary>
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderEotFile c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderSvgFile c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderTtfFile c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderWoff2File c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }

        /// <summary>
        /// Last override. To support another control type, add an override in this same one-line
        /// form, with a matching ToLayHtml overload in LayUIContextExtensions.
        /// </summary>
        public override KeyValuePair<MyDictionary<string, Lanravia.Enum.ScriptType>, string> ToHtml(UIContextBase.UploaderWoffFile c)
        {
            return LayUIContextExtensions.ToLayHtml(c);
        }
    }
}
