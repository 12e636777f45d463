/*
 * Stores language-pack rows, each tying a command, a code and a target language to a source text
 * and its translation, and serves them to an admin grid, an edit form and runtime lookups. GetGrid
 * and GetFormValidator build the list page and the form. The form validator for group "1" also
 * drives Insert, Update and InsertOrUpdate: it checks the model and supplies the field list copied
 * onto a stored row. Each write first looks up an existing row by command, code and language,
 * saves through LangPackCollectServices, may pass a finished translation to UpdateAll, then calls
 * RemoveCache so cached GetDictionary maps are rebuilt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Lanravia.DAL;
using Lanravia.Enum;
using Lanravia.Models;
using Lanravia.MySystemData;

namespace Lanravia.BLL
{
    /// <summary>
    ///  LangPackCollectManager
    /// </summary>
    public class LangPackCollectManager
    {

        /// <summary>
        /// Builds the admin list grid. Display columns map stored values to readable text, action
        /// buttons are added only for permissions the current admin holds, and search fields come
        /// last. The grid name, button URLs and permission names are all built from Command, so
        /// they share the "LangPackCollect" prefix.
        /// </summary>
        public static UIContextBase.FlexiGrid GetGrid()
        {
            // The column lambdas capture these lookups when the grid is built. A command id
            // missing from the map shows as "", and a language id missing from langlist falls back
            // to the id itself as text.
            Dictionary<string, string> langCommand = LangCommandManager.GetDictionaryTitle();
            Dictionary<string, string> langlist = LanguageInfoManager.GetDictionaryTitle();
            // Source and translated text go through HtmlEncode, so rows flagged IsHtml show their
            // markup as literal text in the grid rather than rendering it.
            UIContextBase.FlexiGrid vls = UIContextBase.SimpleGrid(Command + "List").SetUsePager(true)
                .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<LangPackCollect>(m => m.ID),
                    false, "left", 50, false, false, "")
                )
                .AddGridColumn(new GridColumn("命令", "LangCommandId", GridServiceFun.Creat<LangPackCollect>(m => langCommand.Lanravia_GetOrDefault(m.LangCommandId.ToString() ?? "", "")),
                    false, "left", 150, false, false, "")
                )
                .AddGridColumn(new GridColumn("代码", "Code", GridServiceFun.Creat<LangPackCollect>(m => m.Code),
                    false, "left", 120, false, false, "")
                )
                .AddGridColumn(
                new GridColumn("Html", "IsHtml", GridServiceFun.Creat<LangPackCollect>(m => m.IsHtml ? "是" : "否"),
                    false, "left", 120, false, false, "")
                )
                .AddGridColumn(
                new GridColumn("原始文字", "DefaultValue", GridServiceFun.Creat<LangPackCollect>(m => EncodingHelper.HtmlEncode(m.DefaultValue)),
                    false, "left", 120, false, false, "")
                )
                .AddGridColumn(
                new GridColumn("目标语言", "TranslateLanguage", GridServiceFun.Creat<LangPackCollect>(m => langlist.GetStringValue(m.TranslateLanguage.ToString(), m.TranslateLanguage.ToString())),
                    false, "center", 80, false, false, "")
                )
                .AddGridColumn(new GridColumn("翻译结果", "TranslateValue", GridServiceFun.Creat<LangPackCollect>(m => EncodingHelper.HtmlEncode(m.TranslateValue)),
                    false, "left", 120, false, false, "")
                )
                .AddGridColumn(new GridColumn("状态", "isNeedTranslate", GridServiceFun.Creat<LangPackCollect>(m => m.isNeedTranslate ? "待机翻" : ""),
                    false, "left", 60, false, false, "")
                )
                .AddGridColumn(new GridColumn("添加时间", "AddTime", GridServiceFun.Creat<LangPackCollect>(m => TimeHelper.FormatTime(m.AddTime)),
                    false, "left", 120, false, false, "")
                )
                .AddGridColumn(new GridColumn("更新时间", "LastTime", GridServiceFun.Creat<LangPackCollect>(m => TimeHelper.FormatTime(m.LastTime)),
                    false, "left", 120, false, false, "")
                );

            // With no signed-in admin principal, or one without a user model, the grid gets no
            // edit, add, status or delete buttons at all.
            AuthorizeIdentity<PermissionsAdmin> identity = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (identity != null && identity.UserModel != null)
            {
                // The Command + "Edit" permission is checked twice: here for the per-row edit
                // link, which substitutes the row ID into "LangPackCollectEdit?id={id}", and again
                // below for the multi-select Translate button, which toggles status through
                // TranslateList.
                if (AdminHelper.CheckMenus(identity.UserModel, Command + "Edit").success)
                {
                    vls.AddGridColumnButton(
                        new GridColumnButton(GridColumnButtonType.OpenUrl, "修改", "Edit" + "_ID",
                        GridServiceFun.Creat<LangPackCollect>(m => m.ID),
                        "edit", Command + "Edit?id={id}", "", false, "center", 60, false, false)
                        );
                }
                if (AdminHelper.CheckMenus(identity.UserModel, Command + "Add").success)
                {
                    vls.AddGridButton(new GridButton(GridButtonType.OpenUrl, "Add", "添加", Command + "Add", "add", " "));
                }

                if (AdminHelper.CheckMenus(identity.UserModel, Command + "Edit").success)
                {
                    vls.AddGridButton(new GridButton("ApiManager", GridButtonType.Multiple, "Translate", "反转状态", Command + "Translate", "edit", " "));
                }
                if (AdminHelper.CheckMenus(identity.UserModel, Command + "Delete").success)
                {
                    vls.AddGridButton(new GridButton("ApiManager", GridButtonType.Multiple, "Delete", "删除", Command + "Delete", "delete", " "));
                }
            }

            // The command filter calls LangCommandManager.GetDictionaryTitle again rather than
            // reusing langCommand. The status and HTML filters use the bool-keyed lists below, so
            // their selected values are the strings "True" or "False".
            vls.AddGridSearch(new GridSearch(DoNetControl.ChosenSelect, false, "LangCommandId", "命令", "", 0, LangCommandManager.GetDictionaryTitle(), ""))
                .AddGridSearch(new GridSearch(DoNetControl.ChosenSelect, true, "TranslateLanguage", "目标语言", "", 0, langlist, ""))
                .AddGridSearch(new GridSearch(DoNetControl.ChosenSelect, true, "isNeedTranslate", "状态", "", 0, GetIsTranslateList(), ""))
                .AddGridSearch(new GridSearch(DoNetControl.ChosenSelect, true, "IsHtml", "是否是Html", "", 0, GetIsHtmlList(), ""))
                .AddGridSearch(new GridSearch(DoNetControl.TextBox, true, "Code", "代码", "", 50, "", ""))
                .AddGridSearch(new GridSearch(DoNetControl.TextBox, true, "Key", "信息", "", 100, "", ""));
            return vls;
        }

        /// <summary>
        /// Keys come from bool.ToString(), so they are "True" and "False". Any filter value
        /// compared against them must use that exact casing.
        /// </summary>
        public static Dictionary<string, string> GetIsHtmlList()
        {
            return new Dictionary<string, string>()
            {
                { true .ToString(),"Html代码"},
                 {false .ToString(),"文字"},
            };
        }
        /// <summary>
        /// Same "True"/"False" keys as GetIsHtmlList, labelling the isNeedTranslate states: true
        /// means the row is waiting for machine translation, and false means it has been handled.
        /// </summary>
        public static Dictionary<string, string> GetIsTranslateList()
        {
            return new Dictionary<string, string>()
            {
                { true .ToString(),"待机翻"},
                 {false .ToString(),"已操作"},
            };
        }

        /// <summary>
        /// 表单验证，分组为"1"
        /// </summary>
        public static UIContextBase.FormValidator GetFormValidator()
        {
            // Insert, Update and InsertOrUpdate call the group-"1" validator directly rather than
            // through this overload. Changing the group here alone does not change what they
            // check.
            return GetFormValidator("1");
        }

        /// <summary>
        /// The items declared here have two uses. Check(model) validates against them, and
        /// GetFormValidatorItemArray() decides which fields UI.SetChangeValue copies during
        /// updates. A field added here therefore also becomes updatable.
        /// </summary>
        public static UIContextBase.FormValidator GetFormValidator(string groupName)
        {
            return UIContextBase.SimpleFormValidator("基本信息", Command + "GetFormValidator")
            .SetGroup(groupName)
            .AddFormValidatorItem(op =>
            {
                // The options are command IDs as strings mapped to titles, taken from
                // GetLangCommandIdList. The Size rule has a minimum of "1" and an empty maximum.
                op.Creat<LangPackCollect>("语言包ID", m => m.LangCommandId, DoNetControl.ChosenSelect)
                  .SetDefaultValue("")
                  .SetParam(GetLangCommandIdList())
                   .SetOnShow(onshow: "请选择语言包ID"
                     , placeholder: "请选择语言包ID", default0: "请选择语言包ID")
                 .SetInputValidator(new InputValidator(FormValidType.Size, "1", "", "请选择语言包ID"
                    , true));
            })
           .AddFormValidatorItem(op =>
           {
               // Code must be 1 to 64 characters. The async Insert replaces any longer code with
               // EncodingHelper.GetMd5 of it before saving through InsertOrUpdate.
               op.Creat<LangPackCollect>("代码", m => m.Code, DoNetControl.TextBox)
                 .SetDefaultValue("")
                  .SetOnShow(onshow: "请输入代码"
                     , placeholder: "请输入代码", default0: "代码不能留空")
                .SetInputValidator(new InputValidator(FormValidType.Size, "1", "64", "代码请输入1-64字符"
                   , true));
           })
           .AddFormValidatorItem(op =>
           {
               // DefaultValue is required, with an upper bound of int.MaxValue characters. The
               // async Insert also uses it to find reusable translations through
               // GetModelbyDefault.
               op.Creat<LangPackCollect>("原始信息", m => m.DefaultValue, DoNetControl.TextAreaCodeMirror)
                 .SetDefaultValue("")
                 .SetOnShow(onshow: "请输入原始信息"
                     , placeholder: "请输入原始信息", default0: "原始信息不能留空")
                .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString() ?? "", "原始信息请输入1-" + int.MaxValue.ToString() + "字符以内"
                   , true));
           })
            .AddFormValidatorItem(op =>
            {
                op.Creat<LangPackCollect>("目标语言", m => m.TranslateLanguage, DoNetControl.ChosenSelect)
                  .SetDefaultValue("")
                  .SetParam(LanguageInfoManager.GetDictionaryTitle())
                   .SetOnShow(onshow: "请选择目标语言"
                     , placeholder: "请选择目标语言", default0: "请选择目标语言")
                 .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString() ?? "", "请选择目标语言"
                    , true));
            })
           .AddFormValidatorItem(op =>
           {
               op.Creat<LangPackCollect>("翻译信息", m => m.TranslateValue, DoNetControl.TextAreaCodeMirror)
                 .SetDefaultValue("")
                 .SetOnShow(onshow: "请输入翻译信息"
                     , placeholder: "请输入翻译信息", default0: "翻译信息不能留空")
                .SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString() ?? "", "英文信息请输入1-" + int.MaxValue.ToString() + "字符以内"
                   , true));
           })
           .AddFormValidatorItem(op =>
           {
               // This switch and the two below carry no InputValidator, so a model passes Check
               // whatever their values. isNeedTranslate decides whether a save goes on to call
               // UpdateAll.
               op.Creat<LangPackCollect>("需要机翻", m => m.isNeedTranslate, DoNetControl.Switch)
                 .SetDefaultValue("")
                  .SetOnShow(onshow: "需要|不需要"
                     , placeholder: "请选择是否需要机翻");
           })
            .AddFormValidatorItem(op =>
            {
                op.Creat<LangPackCollect>("是否Html", m => m.IsHtml, DoNetControl.Switch)
                  .SetDefaultValue("")
                   .SetOnShow(onshow: "Html代码|文本"
                      , placeholder: "请选择是否是Html代码");
            })
            .AddFormValidatorItem(op =>
            {
                // IsEditAll is only passed through to LangPackCollectServices.UpdateAll as its
                // first argument. The manager itself does not otherwise read it.
                op.Creat<LangPackCollect>("修改全部", m => m.IsEditAll, DoNetControl.Switch)
                  .SetDefaultValue("")
                   .SetOnShow(onshow: "修改全部|仅修改等待翻译的"
                      , placeholder: "请选择是否修改全部，如不需要机翻且选择是则相同中文内容的翻译会被修改为相同值");
            }
            )
           ;
        }

        /// <summary>
        /// Returns a new map each call, keyed by LangCommand ID as a string with Title as the
        /// value. It is empty when LangCommandManager.GetDictionary returns null.
        /// Lanravia_AddOrCover lets a later entry with the same ID replace an earlier one.
        /// </summary>
        public static Dictionary<string, string> GetLangCommandIdList()
        {
            Dictionary<string, LangCommand> vlst = LangCommandManager.GetDictionary();
            Dictionary<string, string> dicts = new Dictionary<string, string>();
            if (vlst != null)
            {
                foreach (KeyValuePair<string, LangCommand> kp in vlst)
                {
                    dicts.Lanravia_AddOrCover(kp.Value.ID.ToString(), kp.Value.Title);
                }
            }
            return dicts;
        }


        /// <summary>
        /// Shared prefix for the grid name, button URLs, permission names, the validator name and
        /// cache keys. RemoveCache depends on every GetDictionary key starting with Command + "_".
        /// </summary>
        private static string Command = "LangPackCollect";


        /// <summary>
        /// Clears every cache entry whose key starts with "LangPackCollect_", which covers all
        /// GetDictionary results for all commands and languages, and then resets LangHelper.
        /// </summary>
        public static void RemoveCache()
        {
            CacheHelper.RemoveStart(Command + "_");
            LangHelper.ReSet();
        }

        /// <summary>
        /// Registers one text under a command and code for every language whose Status is true. The
        /// work runs inside TaskHelper.Run and is awaited, and each row is saved through
        /// InsertOrUpdate, so validation and cache clearing apply per row.
        /// </summary>
        public  static async Task Insert(bool isHtml, string command,string Code, long currLanguage,  string defaultValue, long defaultlang)
        {
            await TaskHelper.Run(() =>
            {
                // A command that is not yet registered is created with its own name as Title and
                // defaultlang as DefaultLanguage, and its ID is then read back.
                long id = LangCommandManager.GetLangCommandID(command);
                if (id < 1)
                {
                    LangCommandManager.Insert(new LangCommand() { Command = command,Title = command ,DefaultLanguage=defaultlang});
                    id = LangCommandManager.GetLangCommandID(command);
                }
                // Long codes are replaced by their MD5 digest so the code can still be used as a
                // key. Two different long codes map to different keys unless their digests
                // collide.
                if (Code.Length > 64)
                {
                    Code = EncodingHelper.GetMd5(Code);
                }
                // Languages with Status false get no row. Enabling a language later does not
                // backfill rows from this method.
                foreach (KeyValuePair<long, LanguageInfo> vlss in LanguageInfoManager.GetDictionary())
                {
                    if (vlss.Value.Status)
                    {
                        // In the default language the source text is its own translation, so the
                        // row is stored as finished, with isNeedTranslate false.
                        if (defaultlang == vlss.Value.ID)
                        {
                            LangPackCollectManager.InsertOrUpdate(new LangPackCollect()
                            {
                                LangCommandId = id,
                                Code = Code,
                                IsHtml = isHtml,
                                TranslateLanguage = vlss.Value.ID,
                                DefaultValue = defaultValue,
                                TranslateValue = defaultValue,
                                isNeedTranslate = false,
                                IsEditAll = false
                            });
                        }
                        else
                        {
                            // Other languages reuse the lowest-ID finished translation of the same
                            // source text. Example: with defaultlang 1 and languages 2 and 3
                            // enabled, if language 2 already has a finished row whose DefaultValue
                            // equals defaultValue, its TranslateValue is copied and marked done.
                            // Language 3, with no match, stores the source text and
                            // isNeedTranslate true.
                            LangPackCollect vd = LangPackCollectManager.GetModelbyDefault(vlss.Value.ID, defaultValue);
                            LangPackCollectManager.InsertOrUpdate(new LangPackCollect()
                            {
                                LangCommandId = id,
                                Code = Code,
                                IsHtml = isHtml,
                                TranslateLanguage = vlss.Value.ID,
                                DefaultValue = defaultValue,
                                TranslateValue = vd == null ? defaultValue : vd.TranslateValue,
                                isNeedTranslate = vd == null ? true : false,
                                IsEditAll = false
                            });
                        }
                    }

                }
            });

        }

        /// <summary>
        /// Upsert keyed on (LangCommandId, Code, TranslateLanguage). A failed Check returns its own
        /// ResultModel unchanged. Success uses code 10002, and a failed insert or update uses
        /// 10003.
        /// </summary>
        public static ResultModel InsertOrUpdate(LangPackCollect model)
        {
            ResultModel vmm = new ResultModel(Command);
            if (model == null)
            {
                vmm.Set(false, (int)ErrorType.HandleError, "获取信息失败！");
            }
            else
            {
                // Check replaces vmm, so the earlier ResultModel is discarded. vmm.Set(Command)
                // then re-applies the command name on the validator's result.
                vmm = GetFormValidator("1").Check(model);
                if (vmm.success)
                {
                    vmm.Set(Command);
                    // If no row matches, a new one is inserted with both timestamps set to now. If
                    // one matches, it is updated in place, keeping its ID and AddTime.
                    LangPackCollect m = GetModelbyCode(model.LangCommandId,model.Code, model.TranslateLanguage);
                    if (m == null)
                    {
                        model.AddTime = TimeHelper.Now;
                        model.LastTime = TimeHelper.Now;
                        model.ID = LangPackCollectServices.Insert(model);
                        if (model.ID > 0)
                        {

                            // Only finished translations are handed on, as source text, language
                            // and translation together with the IsEditAll flag. Rows still waiting
                            // for machine translation skip UpdateAll.
                            if (!model.isNeedTranslate)
                            {
                                LangPackCollectServices.UpdateAll(model.IsEditAll, model.DefaultValue, model.TranslateLanguage, model.TranslateValue);
                            }
                            RemoveCache();
                            vmm.Set(true, 10002, "操作成功！", model);
                        }
                        else
                            vmm.Set(false, 10003, "操作失败！");
                    }
                    else
                    {

                        // UI.SetChangeValue receives the stored row m, the submitted model and the
                        // form's item array. After the call m is stamped and saved, and UpdateAll
                        // uses m's values, not model's.
                        UI.SetChangeValue(m, model, GetFormValidator("1").GetFormValidatorItemArray());
                        m.LastTime = TimeHelper.Now;
                        if (LangPackCollectServices.Update(m))
                        {
                            // The condition reads the submitted model's isNeedTranslate flag.
                            if (!model.isNeedTranslate)
                            {
                                LangPackCollectServices.UpdateAll(model.IsEditAll,m.DefaultValue, m.TranslateLanguage, m.TranslateValue);
                            }
                            RemoveCache();

                            vmm.Set(true, 10002, "操作成功！", m);
                        }
                        else
                            vmm.Set(false, 10003, "操作失败！");
                    }
                }
            }
            return vmm;
        }

        /// <summary>
        /// Insert-only variant. It returns 10004 when a row with the same command, code and
        /// language exists, instead of updating it.
        /// </summary>
        public static ResultModel Insert(LangPackCollect model)
        {
            ResultModel vmm = new ResultModel(Command);
            if (model == null)
            {
                vmm.Set(false, (int)ErrorType.HandleError, "获取信息失败！");
            }
            else
            {
                vmm = GetFormValidator("1").Check(model);
                if (vmm.success)
                {
                    vmm.Set(Command);

                    // The same lookup as InsertOrUpdate, so the (command, code, language) key
                    // stays unique for rows written through this manager.
                    LangPackCollect m = GetModelbyCode(model.LangCommandId, model.Code, model.TranslateLanguage);
                    if (m != null)
                    {
                        vmm.Set(false, 10004, "该语言包信息已存在！");
                    }
                    else
                    {
                        // When the target language is the command's DefaultLanguage, the row is
                        // forced to finished. If the command is not found, ?. yields null, the
                        // comparison is false, and the submitted flag is kept.
                        if(LangCommandManager.GetModelbyId(model.LangCommandId)?.DefaultLanguage == model.TranslateLanguage)
                        {
                            model.isNeedTranslate = false;
                        }
                        model.AddTime = TimeHelper.Now;
                        model.LastTime = TimeHelper.Now;
                        model.ID = LangPackCollectServices.Insert(model);
                        if (model.ID > 0)
                        {
                            if (!model.isNeedTranslate)
                            {
                                LangPackCollectServices.UpdateAll(model.IsEditAll, model.DefaultValue, model.TranslateLanguage, model.TranslateValue);
                            }
                            RemoveCache();
                            vmm.Set(true, 10002, "操作成功！", model);
                        }
                        else
                            vmm.Set(false, 10003, "操作失败！");
                    }
                }

            }
            return vmm;
        }

        /// <summary>
        /// Updates by model.ID. Its result codes are in the 2000 range: 2001 for a key clash, 2004
        /// for a missing row, 2002 for success and 2003 for a failed save.
        /// </summary>
        public static ResultModel Update(LangPackCollect model)
        {
            ResultModel vmm = new ResultModel(Command);
            if (model == null)
            {
                vmm.Set(false, 2000, "获取信息失败！");
            }
            else
            {
                vmm = GetFormValidator("1").Check(model);
                if (vmm.success)
                {
                    vmm.Set(Command);
                    LangPackCollect m = GetModelbyCode(model.LangCommandId, model.Code, model.TranslateLanguage);
                    // A match with a different ID means the edit would duplicate another row's
                    // command, code and language. A match with the same ID is the row being edited
                    // and is allowed.
                    if (m != null && m.ID != model.ID)
                    {
                        vmm.Set(false, 2001, "该语言包信息已存在！");
                    }
                    else
                    {
                        // The row is reloaded by ID because the key lookup above may have found
                        // nothing when the edit changes the code, command or language.
                        m = GetModelbyId(model.ID);
                        if (m == null)
                        {
                            vmm.Set(false, 2004, "未找到该信息！");
                        }
                        else
                        {
                            UI.SetChangeValue(m, model, GetFormValidator("1").GetFormValidatorItemArray());
                            // This runs after the submitted values are applied, so it checks the
                            // row's new command and language. For example, moving a row to its
                            // command's default language clears isNeedTranslate even if the form
                            // left it on.
                            if (LangCommandManager.GetModelbyId(m.LangCommandId)?.DefaultLanguage == m.TranslateLanguage)
                            {
                                m.isNeedTranslate = false;
                            }
                            m.LastTime = TimeHelper.Now;
                            if (LangPackCollectServices.Update(m))
                            {
                                // The flag read here comes from the submitted model, while the
                                // values passed come from the saved row m.
                                if (!model.isNeedTranslate)
                                {
                                    LangPackCollectServices.UpdateAll(model.IsEditAll, m.DefaultValue, m.TranslateLanguage, m.TranslateValue);
                                }
                                RemoveCache();
                                vmm.Set(true, 2002, "操作成功！", m);
                            }
                            else
                                vmm.Set(false, 2003, "操作失败！");
                        }
                    }
                }

            }
            return vmm;
        }



        /// <summary>
        /// Flips isNeedTranslate on every selected row and saves them in one UpdateList call.
        /// Example: ids [5, 7] with flags true and false become false and true. UpdateAll is not
        /// called here.
        /// </summary>
        public static ResultModel TranslateList(IList<long> idlist)
        {
            ResultModel vm = new ResultModel(Command);
            if (idlist == null || idlist.Count == 0)
            {
                vm.Set(false, 5000, "请选择要操作的信息！");
            }
            else
            {
                // IDs that match no row are ignored. Code 5001 is returned only when none of the
                // IDs match.
                IList<LangPackCollect> vls = LangPackCollectManager.GetAllList(linqWhere: m => idlist.Contains(m.ID));
                if (vls == null || vls.Count == 0)
                {
                    vm.Set(false, 5001, "请选择要操作的信息！");
                }
                else
                {
                    foreach (LangPackCollect lg in vls)
                    {
                        lg.isNeedTranslate = !lg.isNeedTranslate;
                    }

                    // The cache is cleared only when the batch save reports success.
                    if (LangPackCollectServices.UpdateList(vls))
                    {
                        RemoveCache();
                        vm.Set(true, 0, "操作成功！");
                    }
                    else
                        vm.Set(false, 3003, "操作失败！");
                }
            }
            return vm;
        }


        /// <summary>
        /// Deletes a single row with no existence check. A false result from the service becomes
        /// code 3003, and the cache is cleared only on success.
        /// </summary>
        public static ResultModel DeletebyId(long id)
        {
            ResultModel vm = new ResultModel(Command);
            if (LangPackCollectServices.DeletebyId(id))
            {
                RemoveCache();
                vm.Set(true, 3002, "操作成功！");
            }
            else
                vm.Set(false, 3003, "操作失败！");
            return vm;
        }

        /// <summary>
        /// A null or empty list returns 3000 without touching storage. Otherwise the whole list
        /// goes to a single DeleteList call.
        /// </summary>
        public static ResultModel DeleteList(IList<long> idlist)
        {
            ResultModel vm = new ResultModel(Command);
            if (idlist == null || idlist.Count == 0)
            {
                vm.Set(false, 3000, "请选择要删除的信息！");
            }
            else if (LangPackCollectServices.DeleteList(idlist))
            {
                RemoveCache();
                vm.Set(true, 0, "操作成功！");
            }
            else
                vm.Set(false, 3003, "操作失败！");
            return vm;
        }



        /// <summary>
        /// A pass-through with no caching, unlike GetDictionary.
        /// </summary>
        public static LangPackCollect GetModelbyId(long ID)
        {
            return LangPackCollectServices.GetModelbyId(ID);
        }
        /// <summary>
        /// Passes 1 as count, the key filter and ID ordering with isDesc left false, then returns
        /// the first element. It returns null when the list is null or empty, so with duplicates
        /// the lowest ID wins.
        /// </summary>
        public static LangPackCollect GetModelbyCode(long LangCommandId,string code, long translateLanguage)
        {
            IList<LangPackCollect> vlist = LangPackCollectManager.GetAllList(1, model => model.LangCommandId == LangCommandId && model.TranslateLanguage == translateLanguage && model.Code == code
                        , model => model.ID);
            if (vlist != null && vlist.Count > 0)
            {
                return vlist[0];
            }
            return null;
        }
        /// <summary>
        /// Finds a finished row (isNeedTranslate false) in the given language whose source text
        /// matches exactly. The async Insert uses it to reuse a translation across codes and
        /// commands.
        /// </summary>
        public static LangPackCollect GetModelbyDefault(long translateLanguage, string defaultString)
        {
            IList<LangPackCollect> vlist = LangPackCollectManager.GetAllList(1, model =>  model.isNeedTranslate==false && model.TranslateLanguage == translateLanguage && model.DefaultValue == defaultString
                        , model => model.ID);
            if (vlist != null && vlist.Count > 0)
            {
                return vlist[0];
            }
            return null;
        }


        /// <summary>
        /// The paged overloads forward to MySystemDataServiceBase and report the total match count
        /// through doCount. One takes a single order expression with isDesc, and the other takes a
        /// map from expressions to direction flags.
        /// </summary>
        public static IList<LangPackCollect> GetAllList(int pageSize, int pageIndex, out long doCount, Expression<Func<LangPackCollect, object>> linqOrder = null, bool isDesc = false, Expression<Func<LangPackCollect, bool>> linqWhere = null)
        {
            return MySystemDataServiceBase<LangPackCollect>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }
        public static IList<LangPackCollect> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<LangPackCollect, object>>, bool> linqOrder, Expression<Func<LangPackCollect, bool>> linqWhere = null)
        {
            return MySystemDataServiceBase<LangPackCollect>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }
        /// <summary>
        /// The unpaged overloads take count, filter and ordering. Inside this class they are called
        /// with count 1 by the key lookups and with count 0 by GetDictionary.
        /// </summary>
        public static IList<LangPackCollect> GetAllList(int count = 0, Expression<Func<LangPackCollect, bool>> linqWhere = null, Expression<Func<LangPackCollect, object>> linqOrder = null, bool isDesc = false)
        {
            return MySystemDataServiceBase<LangPackCollect>.GetAllList(count, linqWhere, linqOrder, isDesc);
        }
        public static IList<LangPackCollect> GetAllList(int count, Expression<Func<LangPackCollect, bool>> linqWhere, Dictionary<Expression<Func<LangPackCollect, object>>, bool> linqOrder)
        {
            return MySystemDataServiceBase<LangPackCollect>.GetAllList(count, linqWhere, linqOrder);
        }

        /// <summary>
        /// Counts rows matching the optional filter through the shared data service base.
        /// </summary>
        public static long GetCount(Expression<Func<LangPackCollect, bool>> linqWhere = null)
        {
            return MySystemDataServiceBase<LangPackCollect>.GetCount(linqWhere);
        }


        /// <summary>
        /// Returns the code-to-translation map for one command and language, cached under Command +
        /// "_" + command + "_lang_" + language. For example, command "Home" and language 2 give
        /// "LangPackCollect_Home_lang_2". Every successful write clears these entries through
        /// RemoveCache.
        /// </summary>
        public static Dictionary<string, string> GetDictionary(string command, long language)
        {
            return CacheHelper.GetOrSet(Command + "_"  + command+ "_lang_" + language.ToString(), () =>
             {

                 // A null command is looked up as "". An unknown command, with an ID below 1,
                 // caches an empty map under that key until the next RemoveCache.
                 long LangCommandId = LangCommandManager.GetLangCommandID(command??"");

                 if (LangCommandId > 0)
                 {
                     var packList = LangPackCollectManager.GetAllList(0, m => m.LangCommandId == LangCommandId && m.TranslateLanguage == language, m => m.ID);

                     // ToDictionary throws on a repeated Code. The key lookups in Insert, Update
                     // and InsertOrUpdate are what keep codes unique within one command and
                     // language. A null list becomes an empty map.
                     return packList?.ToDictionary(x => x.Code, x => x.TranslateValue)
                             ?? new Dictionary<string, string>();
                 }
                 else
                 {
                     return new Dictionary<string, string>();
                 }
             });

        }


    }


}
