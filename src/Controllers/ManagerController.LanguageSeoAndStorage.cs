/*
 * Serves the HTTP GET admin pages of ManagerController for language packs, languages,
 * simplified/traditional supplementary translations, SEO 301 redirects, cloud storage alerts and
 * cloud storage files. Every action first loads the site's WebInfo by webId from cache and stops
 * with a 404 result when Check404 returns false. It then builds either a ListModel for the shared
 * "List" view or an AddModel for the shared "Add" view. List actions ask an entity manager for a
 * grid, localise it with the site's translation tables and put its markup in Content. Add and edit
 * actions ask for a form validator, bind it to a model and put its markup in FormItemList. In both
 * cases the script entries reported by the grid or form are merged with the system's required
 * scripts and written after the iframe script into ScriptCss, and no action here saves data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Lanravia.BLL;
using Lanravia.Enum;
using Lanravia.Models;

namespace Lanravia.Controllers
{
    /// <summary>
    /// 管理页面
    /// </summary>
    public partial class ManagerController : ManagerDefaultController
    {
        #region 列表

        /// <summary>
        /// 语言包管理
        /// </summary>
        /// <param name="webId">站点Id</param>
        /// <returns>结果</returns>
        [HttpGet]
        [PageAdminValidate("LangPackCollectList", true)]
        [Description("语言包信息列表")]
        public ActionResult LangPackCollectList(long webId)
        {
            // Resolves the site these pages belong to. The same cached WebInfo supplies the
            // language and every translation table used below, so it has to be loaded before the
            // grid is built.
            WebInfo Model = WebInfoManager.GetModelbyCacheId(webId);
            // Check404 gates the whole page. When it returns false the action returns at once with
            // a 404, and no grid, model or script is produced.
            if (!Model.Check404()) return new HttpNotFoundResult();
            ListModel Result = new ListModel(Model, "语言包信息列表");
            // GetGrid returns a grid builder. SetLanguage applies the site language plus the
            // search, button, grid and alert translation tables, and ToHtml yields a pair. Its
            // Value is the grid markup and its Key maps script names to their ScriptType.
            KeyValuePair<MyDictionary<string, ScriptType>, string> GridHtml = LangPackCollectManager.GetGrid()
                .SetLanguage(Model.Language, Model.ListSearchTranslate, Model.ListButtonTranslate, Model.ListGridTranslate, Model.AlertTranslate).ToHtml();
            // Wrapping the markup in HtmlString makes the view write it as is rather than
            // HTML-encoding it.
            Result.Content = new HtmlString(GridHtml.Value);
            StringBuilder ScriptString = new StringBuilder();
            // The iframe script for the page's system URL is appended first, so it comes before
            // any script references in ScriptCss.
            ScriptString.Append(ScriptHelper.GetInIframeScript(Result.GetSysUrl()));
            // GetRequiredScriptList(true) gives the base script set, and the grid's own entries
            // from GridHtml.Key are combined into it. ScriptHelper then emits one set of
            // references that covers both the system scripts and the grid.
            ScriptString.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)
                                                          .Lanravia_AddRangeOrCover(GridHtml.Key)));
            // ScriptCss carries everything gathered in ScriptString to the view as raw markup.
            Result.ScriptCss = new HtmlString(ScriptString.ToString());
            // Every list action in this file renders through the shared List view; only the
            // ListModel contents differ.
            return View("List", Result);
        }

        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="webId">站点Id</param>
        /// <returns>结果</returns>
        [HttpGet]
        [PageAdminValidate("LangPackCollectEdit", true)]
        [Description("编辑语言包信息")]
        public ActionResult LangPackCollectEdit(long webId)
        {
            // Loads the site first because its language and AddEditTranslate table localise the
            // form built below.
            WebInfo Model = WebInfoManager.GetModelbyCacheId(webId);
            // Same 404 gate as the list pages, applied before any record lookup.
            if (!Model.Check404()) return new HttpNotFoundResult();
            AddModel Result = new AddModel(Model, "编辑语言包信息");
            StringBuilder JavascriptString = new StringBuilder();
            // The iframe script is appended before the branch, so it is present whether or not the
            // record is found.
            JavascriptString.Append(ScriptHelper.GetInIframeScript(Result.GetSysUrl()));
            // The record id is read from the query string key "id", not from an action parameter,
            // with 0 given as the default argument. A request ending in ?id=42 looks up record 42.
            LangPackCollect LangPackCollectModel = LangPackCollectManager.GetModelbyId(GetHelper.GetLong("id", 0));
            // A found record fills the form with its stored values. The form is tagged
            // LangPackCollectEdit, the same name as this action's PageAdminValidate key.
            if (LangPackCollectModel != null)
            {
                // GetFormValidator builds the field set, SetPostFormValidator names the form,
                // SetLanguage localises labels with the site's AddEditTranslate table, and
                // ToSetHtml binds the model. The pair's Value is the form markup and its Key holds
                // the form's scripts.
                KeyValuePair<MyDictionary<string, ScriptType>, string> ValidatorAndScript
                    = LangPackCollectManager.GetFormValidator("1").SetPostFormValidator("LangPackCollectEdit")
                                   .SetLanguage(Model.Language, Model.AddEditTranslate).ToSetHtml(LangPackCollectModel);
                Result.FormItemList = new HtmlString(ValidatorAndScript.Value);
                JavascriptString.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)
                                                          .Lanravia_AddRangeOrCover(ValidatorAndScript.Key)));
            }
            else
            {
                // When no record matches, a fresh LangPackCollect is bound instead, so the Add
                // view still gets a complete form rather than a null model.
                LangPackCollectModel = new LangPackCollect();
                KeyValuePair<MyDictionary<string, ScriptType>, string> ValidatorAndScript
                    = LangPackCollectManager.GetFormValidator("1").SetPostFormValidator("LangPackCollectEdit")
                                            .SetLanguage(Model.Language, Model.AddEditTranslate).ToSetHtml(LangPackCollectModel);
                Result.FormItemList = new HtmlString(ValidatorAndScript.Value);
                JavascriptString.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)
                                                          .Lanravia_AddRangeOrCover(ValidatorAndScript.Key)));
                // The alert script is appended after the script references, so in the page it
                // comes after them. For ?id=42 with no such record, the user sees an empty form
                // together with this alert.
                JavascriptString.Append(ScriptHelper.GetJqueryScript("Alert('未找到该信息！',3,'back',false,'error',true);") + Environment.NewLine);
            }
            // Both branches end here, so ScriptCss always holds the iframe script and the merged
            // references, plus the alert only when the record was missing.
            Result.ScriptCss = new HtmlString(JavascriptString.ToString());
            // Add and edit pages share the Add view; the form markup alone tells them apart.
            return View("Add", Result);
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="webId">站点Id</param>
        /// <returns>结果</returns>
        [HttpGet]
        [PageAdminValidate("LangPackCollectAdd", true)]
        [Description("添加语言包信息")]
        public ActionResult LangPackCollectAdd(long webId)
        {
            WebInfo Model = WebInfoManager.GetModelbyCacheId(webId);
            if (!Model.Check404()) return new HttpNotFoundResult();
            AddModel Result = new AddModel(Model, "添加语言包信息");
            StringBuilder JavascriptString = new StringBuilder();
            JavascriptString.Append(ScriptHelper.GetInIframeScript(Result.GetSysUrl()));
            // The query value "lid" presets which language command the new pack belongs to, with 0
            // as the default argument. For example, ?lid=7 puts 7 into LangCommandId, so the form
            // opens with that command already chosen.
            long LangCommandId = GetHelper.GetInt("lid", 0);
            // Only LangCommandId is preset; every other field keeps the type's default value.
            LangPackCollect LangPackCollectModel =  new LangPackCollect()
            {
                LangCommandId = LangCommandId,
            };
            // Uses the same GetFormValidator argument as the edit page but tags the form
            // LangPackCollectAdd. The add and edit forms therefore share their fields and differ
            // only in form name and starting model.
            KeyValuePair<MyDictionary<string, ScriptType>, string> ValidatorAndScript
                = LangPackCollectManager.GetFormValidator("1").SetPostFormValidator("LangPackCollectAdd")
                                        .SetLanguage(Model.Language, Model.AddEditTranslate).ToSetHtml(LangPackCollectModel);
            Result.FormItemList = new HtmlString(ValidatorAndScript.Value);
            JavascriptString.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)
                                                          .Lanravia_AddRangeOrCover(ValidatorAndScript.Key)));
            // No alert is appended here because an add page has no record to miss.
            Result.ScriptCss = new HtmlString(JavascriptString.ToString());
            return View("Add", Result);
        }

        /// <summary>
        /// 语言管理
        /// </summary>
        /// <param name="webId">站点Id</param>
        /// <returns>结果</returns>
        [HttpGet]
        [PageAdminValidate("LanguageInfoList", true)]
        [Description("语言列表")]
        public ActionResult LanguageInfoList(long webId)
        {
            // The language list follows the same flow as the language pack list: site lookup, 404
            // gate, grid, scripts, List view.
            WebInfo Model = WebInfoManager.GetModelbyCacheId(webId);
            if (!Model.Check404()) return new HttpNotFoundResult();
            ListModel Result = new ListModel(Model, "语言列表");
            // LanguageInfoManager supplies the grid. It is localised with the same five
            // translation values as every other list here, so a change to the site's tables
            // affects all of them.
            KeyValuePair<MyDictionary<string, ScriptType>, string> GridHtml = LanguageInfoManager.GetGrid()
                .SetLanguage(Model.Language, Model.ListSearchTranslate, Model.ListButtonTranslate, Model.ListGridTranslate, Model.AlertTranslate).ToHtml();
            Result.Content = new HtmlString(GridHtml.Value);
            StringBuilder ScriptString = new StringBuilder();
            ScriptString.Append(ScriptHelper.GetInIframeScript(Result.GetSysUrl()));
            // The grid's script entries are merged into the required list before paths are
            // generated, so one ScriptCss block covers the whole page.
            ScriptString.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)
                                                          .Lanravia_AddRangeOrCover(GridHtml.Key)));
            Result.ScriptCss = new HtmlString(ScriptString.ToString());
            return View("List", Result);
        }

        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="webId">站点Id</param>
        /// <returns>结果</returns>
        [HttpGet]
        [PageAdminValidate("LanguageInfoEdit", true)]
        [Description("编辑语言")]
        public ActionResult LanguageInfoEdit(long webId)
        {
            WebInfo Model = WebInfoManager.GetModelbyCacheId(webId);
            if (!Model.Check404()) return new HttpNotFoundResult();
            AddModel Result = new AddModel(Model, "编辑语言");
            StringBuilder JavascriptString = new StringBuilder();
            JavascriptString.Append(ScriptHelper.GetInIframeScript(Result.GetSysUrl()));
            // The language record is looked up from the "id" query value, with 0 as the default
            // argument.
            LanguageInfo LanguageInfoModel = LanguageInfoManager.GetModelbyId(GetHelper.GetLong("id", 0));
            // A found record is rendered with its values under the form name LanguageInfoEdit.
            if (LanguageInfoModel != null)
            {
                KeyValuePair<MyDictionary<string, ScriptType>, string> ValidatorAndScript
                    = LanguageInfoManager.GetFormValidator("1").SetPostFormValidator("LanguageInfoEdit")
                                   .SetLanguage(Model.Language, Model.AddEditTranslate).ToSetHtml(LanguageInfoModel);
                Result.FormItemList = new HtmlString(ValidatorAndScript.Value);
                JavascriptString.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)
                                                          .Lanravia_AddRangeOrCover(ValidatorAndScript.Key)));
            }
            else
            {
                // A missing record falls back to an empty LanguageInfo so the form can still
                // render.
                LanguageInfoModel = new LanguageInfo();
                KeyValuePair<MyDictionary<string, ScriptType>, string> ValidatorAndScript
                    = LanguageInfoManager.GetFormValidator("1").SetPostFormValidator("LanguageInfoEdit")
                                            .SetLanguage(Model.Language, Model.AddEditTranslate).ToSetHtml(LanguageInfoModel);
                Result.FormItemList = new HtmlString(ValidatorAndScript.Value);
                JavascriptString.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)
                                                          .Lanravia_AddRangeOrCover(ValidatorAndScript.Key)));
                // The not-found alert is added only in this branch, after the script references.
                JavascriptString.Append(ScriptHelper.GetJqueryScript("Alert('未找到该信息！',3,'back',false,'error',true);") + Environment.NewLine);
            }
            Result.ScriptCss = new HtmlString(JavascriptString.ToString());
            return View("Add", Result);
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="webId">站点Id</param>
        /// <returns>结果</returns>
        [HttpGet]
        [PageAdminValidate("LanguageInfoAdd", true)]
        [Description("添加语言")]
        public ActionResult LanguageInfoAdd(long webId)
        {
            WebInfo Model = WebInfoManager.GetModelbyCacheId(webId);
            if (!Model.Check404()) return new HttpNotFoundResult();
            AddModel Result = new AddModel(Model, "添加语言");
            StringBuilder JavascriptString = new StringBuilder();
            JavascriptString.Append(ScriptHelper.GetInIframeScript(Result.GetSysUrl()));
            // Starts from a LanguageInfo with nothing preset, so the form shows the type's default
            // values and reads nothing from the query string.
            LanguageInfo LanguageInfoModel =  new LanguageInfo()
            {
            };
            // The form is tagged LanguageInfoAdd, matching this action's PageAdminValidate key.
            KeyValuePair<MyDictionary<string, ScriptType>, string> ValidatorAndScript
                = LanguageInfoManager.GetFormValidator("1").SetPostFormValidator("LanguageInfoAdd")
                                        .SetLanguage(Model.Language, Model.AddEditTranslate).ToSetHtml(LanguageInfoModel);
            Result.FormItemList = new HtmlString(ValidatorAndScript.Value);
            JavascriptString.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)
                                                          .Lanravia_AddRangeOrCover(ValidatorAndScript.Key)));
            Result.ScriptCss = new HtmlString(JavascriptString.ToString());
            return View("Add", Result);
        }

        /// <summary>
        /// 简繁补充翻译管理
        /// </summary>
        /// <param name="webId">站点Id</param>
        /// <returns>结果</returns>
        [HttpGet]
        [PageAdminValidate("SimplifiedAndTraditionalConversionList", true)]
        [Description("简繁补充翻译信息列表")]
        public ActionResult SimplifiedAndTraditionalConversionList(long webId)
        {
            WebInfo Model = WebInfoManager.GetModelbyCacheId(webId);
            if (!Model.Check404()) return new HttpNotFoundResult();
            ListModel Result = new ListModel(Model, "简繁补充翻译信息列表");
            // SimplifiedAndTraditionalConversionManager supplies the grid of supplementary
            // translations, localised like the other lists.
            KeyValuePair<MyDictionary<string, ScriptType>, string> GridHtml = SimplifiedAndTraditionalConversionManager.GetGrid()
                .SetLanguage(Model.Language, Model.ListSearchTranslate, Model.ListButtonTranslate, Model.ListGridTranslate, Model.AlertTranslate).ToHtml();
            Result.Content = new HtmlString(GridHtml.Value);
            StringBuilder ScriptString = new StringBuilder();
            ScriptString.Append(ScriptHelper.GetInIframeScript(Result.GetSysUrl()));
            ScriptString.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)
                                                          .Lanravia_AddRangeOrCover(GridHtml.Key)));
            Result.ScriptCss = new HtmlString(ScriptString.ToString());
            return View("List", Result);
        }

        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="webId">站点Id</param>
        /// <returns>结果</returns>
        [HttpGet]
        [PageAdminValidate("SimplifiedAndTraditionalConversionEdit", true)]
        [Description("编辑简繁补充翻译信息")]
        public ActionResult SimplifiedAndTraditionalConversionEdit(long webId)
        {
            WebInfo Model = WebInfoManager.GetModelbyCacheId(webId);
            if (!Model.Check404()) return new HttpNotFoundResult();
            AddModel Result = new AddModel(Model, "编辑简繁补充翻译信息");
            StringBuilder JavascriptString = new StringBuilder();
            JavascriptString.Append(ScriptHelper.GetInIframeScript(Result.GetSysUrl()));
            // Looks up the conversion entry from the "id" query value, with 0 as the default
            // argument.
            SimplifiedAndTraditionalConversion SimplifiedAndTraditionalConversionModel = SimplifiedAndTraditionalConversionManager.GetModelbyId(GetHelper.GetLong("id", 0));
            if (SimplifiedAndTraditionalConversionModel != null)
            {
                // A found entry fills the form under the name
                // SimplifiedAndTraditionalConversionEdit.
                KeyValuePair<MyDictionary<string, ScriptType>, string> ValidatorAndScript
                    = SimplifiedAndTraditionalConversionManager.GetFormValidator("1").SetPostFormValidator("SimplifiedAndTraditionalConversionEdit")
                                   .SetLanguage(Model.Language, Model.AddEditTranslate).ToSetHtml(SimplifiedAndTraditionalConversionModel);
                Result.FormItemList = new HtmlString(ValidatorAndScript.Value);
                JavascriptString.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)
                                                          .Lanravia_AddRangeOrCover(ValidatorAndScript.Key)));
            }
            else
            {
                // With no matching entry, an empty SimplifiedAndTraditionalConversion is bound so
                // the page still shows a form.
                SimplifiedAndTraditionalConversionModel = new SimplifiedAndTraditionalConversion();
                KeyValuePair<MyDictionary<string, ScriptType>, string> ValidatorAndScript
                    = SimplifiedAndTraditionalConversionManager.GetFormValidator("1").SetPostFormValidator("SimplifiedAndTraditionalConversionEdit")
                                            .SetLanguage(Model.Language, Model.AddEditTranslate).ToSetHtml(SimplifiedAndTraditionalConversionModel);
                Result.FormItemList = new HtmlString(ValidatorAndScript.Value);
                JavascriptString.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)
                                                          .Lanravia_AddRangeOrCover(ValidatorAndScript.Key)));
                // The alert runs only in the not-found branch and is placed after the script
                // references.
                JavascriptString.Append(ScriptHelper.GetJqueryScript("Alert('未找到该信息！',3,'back',false,'error',true);") + Environment.NewLine);
            }
            Result.ScriptCss = new HtmlString(JavascriptString.ToString());
            return View("Add", Result);
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="webId">站点Id</param>
        /// <returns>结果</returns>
        [HttpGet]
        [PageAdminValidate("SimplifiedAndTraditionalConversionAdd", true)]
        [Description("添加简繁补充翻译信息")]
        public ActionResult SimplifiedAndTraditionalConversionAdd(long webId)
        {
            WebInfo Model = WebInfoManager.GetModelbyCacheId(webId);
            if (!Model.Check404()) return new HttpNotFoundResult();
            AddModel Result = new AddModel(Model, "添加简繁补充翻译信息");
            StringBuilder JavascriptString = new StringBuilder();
            JavascriptString.Append(ScriptHelper.GetInIframeScript(Result.GetSysUrl()));
            // Reads the "TranslateLanguage" query value as a Language enum, with Language.Zh_Tw as
            // the default argument. A request with no such value opens the form preset to Zh_Tw.
            Language TranslateLanguageEnum = GetHelper.GetEnum("TranslateLanguage", Language.Zh_Tw);
            // Only TranslateLanguage is preset from the request; all other fields start at their
            // defaults.
            SimplifiedAndTraditionalConversion SimplifiedAndTraditionalConversionModel =  new SimplifiedAndTraditionalConversion()
            {
                TranslateLanguage = TranslateLanguageEnum,
            };
            // The form is tagged SimplifiedAndTraditionalConversionAdd while sharing the edit
            // page's field set.
            KeyValuePair<MyDictionary<string, ScriptType>, string> ValidatorAndScript
                = SimplifiedAndTraditionalConversionManager.GetFormValidator("1").SetPostFormValidator("SimplifiedAndTraditionalConversionAdd")
                                        .SetLanguage(Model.Language, Model.AddEditTranslate).ToSetHtml(SimplifiedAndTraditionalConversionModel);
            Result.FormItemList = new HtmlString(ValidatorAndScript.Value);
            JavascriptString.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)
                                                          .Lanravia_AddRangeOrCover(ValidatorAndScript.Key)));
            Result.ScriptCss = new HtmlString(JavascriptString.ToString());
            return View("Add", Result);
        }

        #region LinkUrl301ToOther

        /// <summary>
        /// SEO301管理
        /// </summary>
        /// <param name="webId">站点Id</param>
        /// <returns>结果</returns>
        [HttpGet]
        [PageAdminValidate("LinkUrl301ToOtherList", true)]
        [Description("SEO301管理")]
        public ActionResult LinkUrl301ToOtherList(long webId)
        {
            WebInfo Model = WebInfoManager.GetModelbyCacheId(webId);
            if (!Model.Check404()) return new HttpNotFoundResult();
            ListModel Result = new ListModel(Model, "SEO301管理");
            // LinkUrl301ToOtherManager supplies the redirect grid, localised and scripted the same
            // way as the other lists.
            KeyValuePair<MyDictionary<string, ScriptType>, string> GridHtml = LinkUrl301ToOtherManager.GetGrid()
                .SetLanguage(Model.Language, Model.ListSearchTranslate, Model.ListButtonTranslate, Model.ListGridTranslate, Model.AlertTranslate).ToHtml();
            Result.Content = new HtmlString(GridHtml.Value);
            StringBuilder ScriptString = new StringBuilder();
            ScriptString.Append(ScriptHelper.GetInIframeScript(Result.GetSysUrl()));
            ScriptString.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)
                                                          .Lanravia_AddRangeOrCover(GridHtml.Key)));
            Result.ScriptCss = new HtmlString(ScriptString.ToString());
            return View("List", Result);
        }

        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="webId">站点Id</param>
        /// <returns>结果</returns>
        [HttpGet]
        [PageAdminValidate("LinkUrl301ToOtherEdit", true)]
        [Description("SEO301管理")]
        public ActionResult LinkUrl301ToOtherEdit(long webId)
        {
            WebInfo Model = WebInfoManager.GetModelbyCacheId(webId);
            if (!Model.Check404()) return new HttpNotFoundResult();
            // The page title is the same "SEO301管理" string used by the list page, so list, edit
            // and add pages show one shared title.
            AddModel Result = new AddModel(Model, "SEO301管理");
            StringBuilder JavascriptString = new StringBuilder();
            JavascriptString.Append(ScriptHelper.GetInIframeScript(Result.GetSysUrl()));
            // The redirect record is looked up from the "id" query value, with 0 as the default
            // argument.
            LinkUrl301ToOther LinkUrl301ToOtherModel = LinkUrl301ToOtherManager.GetModelbyId(GetHelper.GetLong("id", 0));
            // A found record fills the form under the name LinkUrl301ToOtherEdit.
            if (LinkUrl301ToOtherModel != null)
            {
                KeyValuePair<MyDictionary<string, ScriptType>, string> ValidatorAndScript
                    = LinkUrl301ToOtherManager.GetFormValidator("1").SetPostFormValidator("LinkUrl301ToOtherEdit")
                                   .SetLanguage(Model.Language, Model.AddEditTranslate).ToSetHtml(LinkUrl301ToOtherModel);
                Result.FormItemList = new HtmlString(ValidatorAndScript.Value);
                JavascriptString.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)
                                                          .Lanravia_AddRangeOrCover(ValidatorAndScript.Key)));
            }
            else
            {
                // A missing record is replaced by an empty LinkUrl301ToOther so the form can still
                // render.
                LinkUrl301ToOtherModel = new LinkUrl301ToOther();
                KeyValuePair<MyDictionary<string, ScriptType>, string> ValidatorAndScript
                    = LinkUrl301ToOtherManager.GetFormValidator("1").SetPostFormValidator("LinkUrl301ToOtherEdit")
                                            .SetLanguage(Model.Language, Model.AddEditTranslate).ToSetHtml(LinkUrl301ToOtherModel);
                Result.FormItemList = new HtmlString(ValidatorAndScript.Value);
                JavascriptString.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)
                                                          .Lanravia_AddRangeOrCover(ValidatorAndScript.Key)));
                // Only the not-found branch adds the alert, after the script references.
                JavascriptString.Append(ScriptHelper.GetJqueryScript("Alert('未找到该信息！',3,'back',false,'error',true);") + Environment.NewLine);
            }
            Result.ScriptCss = new HtmlString(JavascriptString.ToString());
            return View("Add", Result);
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="webId">站点Id</param>
        /// <returns>结果</returns>
        [HttpGet]
        [PageAdminValidate("LinkUrl301ToOtherAdd", true)]
        [Description("SEO301管理")]
        public ActionResult LinkUrl301ToOtherAdd(long webId)
        {
            WebInfo Model = WebInfoManager.GetModelbyCacheId(webId);
            if (!Model.Check404()) return new HttpNotFoundResult();
            AddModel Result = new AddModel(Model, "SEO301管理");
            StringBuilder JavascriptString = new StringBuilder();
            JavascriptString.Append(ScriptHelper.GetInIframeScript(Result.GetSysUrl()));
            // Starts from an empty LinkUrl301ToOther with no values taken from the request.
            LinkUrl301ToOther LinkUrl301ToOtherModel =  new LinkUrl301ToOther()
            {
            };
            // The form is tagged LinkUrl301ToOtherAdd, matching this action's PageAdminValidate
            // key.
            KeyValuePair<MyDictionary<string, ScriptType>, string> ValidatorAndScript
                = LinkUrl301ToOtherManager.GetFormValidator("1").SetPostFormValidator("LinkUrl301ToOtherAdd")
                                        .SetLanguage(Model.Language, Model.AddEditTranslate).ToSetHtml(LinkUrl301ToOtherModel);
            Result.FormItemList = new HtmlString(ValidatorAndScript.Value);
            JavascriptString.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)
                                                          .Lanravia_AddRangeOrCover(ValidatorAndScript.Key)));
            Result.ScriptCss = new HtmlString(JavascriptString.ToString());
            return View("Add", Result);
        }

        #endregion

        #region OssBanStorageInfo

        /// <summary>
        /// 告警管理
        /// </summary>
        /// <param name="webId">站点Id</param>
        /// <returns>结果</returns>
        [HttpGet]
        [PageAdminValidate("OssBanStorageInfoList", true)]
        [Description("云存储告警信息列表")]
        public ActionResult OssBanStorageInfoList(long webId)
        {
            WebInfo Model = WebInfoManager.GetModelbyCacheId(webId);
            if (!Model.Check404()) return new HttpNotFoundResult();
            ListModel Result = new ListModel(Model, "云存储告警信息列表");
            // OssBanStorageInfoManager supplies the grid of cloud storage alert records, localised
            // like the other lists.
            KeyValuePair<MyDictionary<string, ScriptType>, string> GridHtml = OssBanStorageInfoManager.GetGrid()
                .SetLanguage(Model.Language, Model.ListSearchTranslate, Model.ListButtonTranslate, Model.ListGridTranslate, Model.AlertTranslate).ToHtml();
            Result.Content = new HtmlString(GridHtml.Value);
            StringBuilder ScriptString = new StringBuilder();
            ScriptString.Append(ScriptHelper.GetInIframeScript(Result.GetSysUrl()));
            ScriptString.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)
                                                          .Lanravia_AddRangeOrCover(GridHtml.Key)));
            Result.ScriptCss = new HtmlString(ScriptString.ToString());
            return View("List", Result);
        }

        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="webId">站点Id</param>
        /// <returns>结果</returns>
        [HttpGet]
        [PageAdminValidate("OssBanStorageInfoEdit", true)]
        [Description("编辑云存储告警信息")]
        public ActionResult OssBanStorageInfoEdit(long webId)
        {
            WebInfo Model = WebInfoManager.GetModelbyCacheId(webId);
            if (!Model.Check404()) return new HttpNotFoundResult();
            AddModel Result = new AddModel(Model, "编辑云存储告警信息");
            StringBuilder JavascriptString = new StringBuilder();
            JavascriptString.Append(ScriptHelper.GetInIframeScript(Result.GetSysUrl()));
            // The alert record is looked up from the "id" query value, with 0 as the default
            // argument.
            OssBanStorageInfo OssBanStorageInfoModel = OssBanStorageInfoManager.GetModelbyId(GetHelper.GetLong("id", 0));
            // A found record fills the form under the name OssBanStorageInfoEdit.
            if (OssBanStorageInfoModel != null)
            {
                KeyValuePair<MyDictionary<string, ScriptType>, string> ValidatorAndScript
                    = OssBanStorageInfoManager.GetFormValidator("1").SetPostFormValidator("OssBanStorageInfoEdit")
                                   .SetLanguage(Model.Language, Model.AddEditTranslate).ToSetHtml(OssBanStorageInfoModel);
                Result.FormItemList = new HtmlString(ValidatorAndScript.Value);
                JavascriptString.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)
                                                          .Lanravia_AddRangeOrCover(ValidatorAndScript.Key)));
            }
            else
            {
                // With no matching record, an empty OssBanStorageInfo is bound so the page still
                // shows a form.
                OssBanStorageInfoModel = new OssBanStorageInfo();
                KeyValuePair<MyDictionary<string, ScriptType>, string> ValidatorAndScript
                    = OssBanStorageInfoManager.GetFormValidator("1").SetPostFormValidator("OssBanStorageInfoEdit")
                                            .SetLanguage(Model.Language, Model.AddEditTranslate).ToSetHtml(OssBanStorageInfoModel);
                Result.FormItemList = new HtmlString(ValidatorAndScript.Value);
                JavascriptString.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)
                                                          .Lanravia_AddRangeOrCover(ValidatorAndScript.Key)));
                // The alert is appended in this branch only, after the script references.
                JavascriptString.Append(ScriptHelper.GetJqueryScript("Alert('未找到该信息！',3,'back',false,'error',true);") + Environment.NewLine);
            }
            Result.ScriptCss = new HtmlString(JavascriptString.ToString());
            return View("Add", Result);
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="webId">站点Id</param>
        /// <returns>结果</returns>
        [HttpGet]
        [PageAdminValidate("OssBanStorageInfoAdd", true)]
        [Description("添加云存储告警信息")]
        public ActionResult OssBanStorageInfoAdd(long webId)
        {
            WebInfo Model = WebInfoManager.GetModelbyCacheId(webId);
            if (!Model.Check404()) return new HttpNotFoundResult();
            AddModel Result = new AddModel(Model, "添加云存储告警信息");
            StringBuilder JavascriptString = new StringBuilder();
            JavascriptString.Append(ScriptHelper.GetInIframeScript(Result.GetSysUrl()));
            long LangCommandId = GetHelper.GetInt("lid", 0);
            // The new record starts with every field at its default value.
            OssBanStorageInfo OssBanStorageInfoModel =  new OssBanStorageInfo()
            {
            };
            // The form is tagged OssBanStorageInfoAdd and shares the edit page's field set.
            KeyValuePair<MyDictionary<string, ScriptType>, string> ValidatorAndScript
                = OssBanStorageInfoManager.GetFormValidator("1").SetPostFormValidator("OssBanStorageInfoAdd")
                                        .SetLanguage(Model.Language, Model.AddEditTranslate).ToSetHtml(OssBanStorageInfoModel);
            Result.FormItemList = new HtmlString(ValidatorAndScript.Value);
            JavascriptString.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)
                                                          .Lanravia_AddRangeOrCover(ValidatorAndScript.Key)));
            Result.ScriptCss = new HtmlString(JavascriptString.ToString());
            return View("Add", Result);
        }

        #endregion

        #region OssStorage

        /// <summary>
        /// 云存储文件管理
        /// </summary>
        /// <param name="webId">站点Id</param>
        /// <returns>结果</returns>
        [HttpGet]
        [PageAdminValidate("OssStorageList", true)]
        [Description("云存储文件列表")]
        public ActionResult OssStorageList(long webId)
        {
            // The OssStorage region holds only this list action. It uses the same site lookup and
            // 404 gate as every other page here.
            WebInfo Model = WebInfoManager.GetModelbyCacheId(webId);
            if (!Model.Check404()) return new HttpNotFoundResult();
            ListModel Result = new ListModel(Model, "云存储文件列表");
            // OssStorageManager supplies the grid of cloud storage files. It is localised with the
            // site's search, button, grid and alert tables.
            KeyValuePair<MyDictionary<string, ScriptType>, string> GridHtml = OssStorageManager.GetGrid()
                .SetLanguage(Model.Language, Model.ListSearchTranslate, Model.ListButtonTranslate, Model.ListGridTranslate, Model.AlertTranslate).ToHtml();
            Result.Content = new HtmlString(GridHtml.Value);
            StringBuilder ScriptString = new StringBuilder();
            ScriptString.Append(ScriptHelper.GetInIframeScript(Result.GetSysUrl()));
            // The file grid's script entries are merged into the required list so a single set of
            // references is emitted.
            ScriptString.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)
                                                          .Lanravia_AddRangeOrCover(GridHtml.Key)));
            Result.ScriptCss = new HtmlString(ScriptString.ToString());
            // Rendered through the shared List view like the other list pages.
            return View("List", Result);
        }

        #endregion

        #endregion
    }
}
