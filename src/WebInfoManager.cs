/*
 * Manages the records of the sites hosted by one application. Each WebInfo row has its own WebPath
 * folder, a SysPath, YuMing entries, a theme colour, and a CopyWebType that links it to a source
 * site through CopyWebInfoId. The admin pages take their grid and their insert and update form
 * definitions from here, and Insert and Update validate against those same forms before writing
 * through WebInfoServices; DeletebyId and DeleteList write through it after their own checks.
 * Writes then cause side effects: a per-site LESS theme file, copied or deleted Views and Content
 * folders, ICopyWebInfo callbacks and cache clearing. Insert and delete also touch Web.config so
 * that the application restarts. Lookups share CacheHelper entries whose keys all start with
 * "WebInfo_", and GetRealDataWebId and GetRealChannelTypeWebId follow CopyWebInfoId chains to find
 * the site that actually holds the data or channels.
 */
using Lanravia.BLL;
using Lanravia.DAL;
using Lanravia.Enum;
using Lanravia.Models;
using Lanravia.MySystemData;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lanravia
{
    /// <summary>
    /// 网站信息管理
    /// </summary>
    public class WebInfoManager
    {
        /// <summary>
        /// 命令
        /// </summary>
        private static string Command = "WebInfo";

        #region 列表搜寻
        /// <summary>
        /// Builds the admin list grid over all sites, with paging turned off. The data columns are
        /// fixed, while the edit, add and delete buttons are added only when the current admin
        /// passes the matching menu check.
        /// </summary>
        public static UIContextBase.FlexiGrid GetGrid()
        {
            // Built once outside the column lambdas, so every row's status lookup reuses the same
            // "True"/"False" label map.
            var statusList = WebInfoManager.GetStatusShow();

            // The grid is named "WebInfosList", and the same Command + "s..." pattern names the
            // edit, add and delete targets below. The flex_check_disabled column yields true only
            // for ID 1, which is the record that DeletebyId and DeleteList refuse to remove. The
            // language columns fall back to "" when no title exists for the id.
            var f = UIContextBase.SimpleGrid(Command + "sList")
            .SetUsePager(false)
            .AddGridColumn(new GridColumn("flex_check_disabled", "flex_check_disabled", GridServiceFun.Creat<WebInfo>(m => m.ID == 1), false, "left", 50, true, false, ""))
            .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<WebInfo>(m => m.ID), false, "left", 50, false, false, ""))
            .AddGridColumn(new GridColumn("默认语言", "DefaultTextLanguage", GridServiceFun.Creat<WebInfo>(m => Lanravia.BLL.LanguageInfoManager.GetTitleByID(m.DefaultTextLanguage) ?? ""), false, "left", 100, false, false, ""))
            .AddGridColumn(new GridColumn("目录语言", "Language", GridServiceFun.Creat<WebInfo>(m => Lanravia.BLL.LanguageInfoManager.GetTitleByID(m.Language) ?? ""), false, "left", 100, false, false, ""))
            .AddGridColumn(new GridColumn("名称", "Name", GridServiceFun.Creat<WebInfo>(m => m.Name), false, "left", 200, false, false, ""))
            .AddGridColumn(new GridColumn("Logo", "Logo", GridServiceFun.Creat<WebInfo>(m => LinkHelper.GetImage("followtips", m.Logo, "", 56, 16, "")), false, "center", 60, false, false, ""))
            .AddGridColumn(new GridColumn("移动Logo", "MobileLogo", GridServiceFun.Creat<WebInfo>(m => LinkHelper.GetImage("followtips", m.MobileLogo, "", 56, 16, "")), false, "center", 60, false, false, ""))
            .AddGridColumn(new GridColumn("访问目录", "WebPath", GridServiceFun.Creat<WebInfo>(m => m.WebPath), false, "left", 200, false, false, ""))
            .AddGridColumn(new GridColumn("状态", "status", GridServiceFun.Creat<WebInfo>(m => statusList.Lanravia_GetOrDefault(m.status.ToString(), "")), false, "center", 60, false, false, ""));

            // With no principal or no UserModel, the grid is returned with data columns only and
            // without any action buttons.
            var userModel = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>()?.UserModel;
            if (userModel != null)
            {
                // Each of the three permission checks is independent, so an admin may get any
                // subset of edit, add and delete.
                if (AdminHelper.CheckMenus(userModel, Command + "sEdit").success)
                {
                    // Row-level edit button that opens "WebInfosEdit?id={id}", with m.ID as its
                    // value selector.
                    f.AddGridColumnButton(new GridColumnButton(GridColumnButtonType.OpenUrl, "修改", "Edit_ID", GridServiceFun.Creat<WebInfo>(m => m.ID), "edit", Command + "sEdit?id={id}", "", false, "center", 60, false, false));
                }
                if (AdminHelper.CheckMenus(userModel, Command + "sAdd").success)
                {
                    // Toolbar button that opens the add page "WebInfosAdd", whose form is the one
                    // built by GetInsertFormValidator.
                    f.AddGridButton(new GridButton(GridButtonType.OpenUrl, "Add", "添加", Command + "sAdd", "add", " "));
                }
                if (AdminHelper.CheckMenus(userModel, Command + "sDelete").success)
                {
                    // Delete is added as a GridButtonType.Multiple toolbar button aimed at
                    // "WebInfosDelete", not as a per-row button like edit.
                    f.AddGridButton(new GridButton("ApiManager", GridButtonType.Multiple, "Delete", "删除", Command + "sDelete", "delete", " "));
                }
            }

            return f;
        }
        #endregion
        #region 表单验证

        /// <summary>
        /// Defines the add form, which Insert also reuses as its server-side check through
        /// Check(model). Only this form has CopyWebType and CopyWebInfoId, so the copy mode and the
        /// source site can be chosen only when a site is created. WebPath and SysPath are editable
        /// text boxes here but Literal in the update form.
        /// </summary>
        public static UIContextBase.FormValidator GetInsertFormValidator(string groupName)
        {
            return UIContextBase.SimpleFormValidator("基本信息", "WebInfoGetInsertFormValidator").SetGroup(groupName)
                .AddFormValidatorItem(op =>
                {
                    // A Size range of 1..int.MaxValue on a select's value means some option must
                    // be picked. The options are the four CopyWebType names from
                    // GetCopyWebTypeList.
                    op.Creat("操作类型", "CopyWebType", DoNetControl.ChosenSelect).SetDefaultValue("").SetParam(WebInfoManager.GetCopyWebTypeList()).SetOnShow("请选择操作类型", "请选择操作类型", "请选择操作类型").SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择操作类型"));
                })
                .AddFormValidatorItem(op =>
                {
                    // Options come from GetWebInfoList, keyed by site ID as a string, so the value
                    // submitted is the ID of the source site that Insert later passes to
                    // CopyWebInfo.
                    op.Creat("目标网站", "CopyWebInfoId", DoNetControl.ChosenSelect).SetDefaultValue("").SetParam(WebInfoManager.GetWebInfoList()).SetOnShow("请选择目标网站", "请选择目标网站", "请选择目标网站").SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择目标网站"));
                })
                .AddFormValidatorItem(op =>
                {
                    // Required, 1-200 characters; GetWebInfoList later shows this Name as the
                    // caption of each site in the source-site select.
                    op.Creat("网站名称", "Name", DoNetControl.TextBox).SetDefaultValue("").SetOnShow("网站名称用作页面网站名称", "请输入网站名称", "网站名称不能留空").SetInputValidator(new InputValidator(FormValidType.Size, "1", "200", "网站名称请输入1-200字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    // Limited to 1-50 letters or digits, so no "/" can be typed. Insert appends
                    // the trailing "/" itself before checking uniqueness and reserved names.
                    op.Creat("网站目录", "WebPath", DoNetControl.TextBox).SetDefaultValue("").SetOnShow("域名后紧跟此目录路径的进入该目录网站中,提交后不可修改", "请输入网站目录", "网站目录不能留空").SetInputValidator(new InputValidator(FormValidType.Size, "1", "50", "网站目录请输入1-50字符")).SetRegexValidator(new RegexValidator(RegexEnum.letterornum, "网站目录仅可以输入英文字母和数字"));
                })
                .AddFormValidatorItem(op =>
                {
                    // Same letter-or-digit rule as WebPath; Insert adds the trailing "/" when it
                    // is missing.
                    op.Creat("网站后台目录", "SysPath", DoNetControl.TextBox).SetDefaultValue("").SetOnShow("请输入网站后台目录,域名后紧跟此目录路径的进入该目录网站后台中,提交后不可修改", "请输入网站后台目录", "请输入网站后台目录").SetInputValidator(new InputValidator(FormValidType.Size, "1", "50", "网站后台目录请输入1-50字符")).SetRegexValidator(new RegexValidator(RegexEnum.letterornum, "网站后台目录仅可以输入英文字母和数字"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("绑定域名", "YuMing", DoNetControl.TextArea).SetDefaultValue("").SetOnShow("直接打开该域名则跳转到该目录下，请直接输入域名，不要http://等，结尾不要跟随/，每行一个", "请输入绑定域名", "").SetInputValidator(new InputValidator(FormValidType.Size, "0", "500", "网站目录请输入500字符以内"));
                })
                .AddFormValidatorItem(op =>
                {
                    // Required here and in the update form; GetGrid shows the stored value through
                    // LinkHelper.GetImage.
                    op.Creat("网站Logo", "Logo", DoNetControl.UploaderImage).SetDefaultValue("").SetOnShow("网站Logo用作前台显示", "请上传网站Logo", "请上传网站Logo").SetInputValidator(new InputValidator(FormValidType.Size, "1", "200", "网站Logo地址应在200字符以内"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("移动版Logo", "MobileLogo", DoNetControl.UploaderImage).SetDefaultValue("").SetOnShow("移动版Logo用作前台显示", "请上传移动版Logo", "请上传移动版Logo").SetInputValidator(new InputValidator(FormValidType.Size, "1", "200", "移动版Logo地址应在200字符以内"));
                })
                .AddFormValidatorItem(op =>
                {
                    // Required, 1-100 characters, in both the add and the update form.
                    op.Creat("邮件发送人", "smtpName", DoNetControl.TextBox).SetDefaultValue("").SetOnShow("发送人用作邮件中发送人的名称，例如:admin", "请输入发送人", "发送人不能留空").SetInputValidator(new InputValidator(FormValidType.Size, "1", "100", "邮件发送人请输入1-100字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    // Optional, with a lower bound of 0, unlike Name.
                    op.Creat("网站标题", "Title", DoNetControl.TextBox).SetDefaultValue("").SetOnShow("网站标题用作页面标题后缀", "请输入网站标题", "").SetInputValidator(new InputValidator(FormValidType.Size, "0", "200", "网站标题请输入0-200字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    // UpdateTheme writes this value as @themeColor at the top of the site's LESS
                    // file.
                    op.Creat("后台主题", "Theme", DoNetControl.ColorPicker).SetDefaultValue("").SetOnShow("请输入网站后台的主题样式", "请输入网站后台的主题样式", "请输入网站后台的主题样式").SetInputValidator(new InputValidator(FormValidType.Size, "1", "50", "网站后台的主题样式请输入50字符以内"));
                })
                .AddFormValidatorItem(op =>
                {
                    // These have only large upper bounds, so both footer fields may stay empty.
                    op.Creat("版权信息", "FooterHtml", DoNetControl.KindEditor).SetDefaultValue("").SetOnShow("请输入版权信息", "请输入版权信息", "").SetInputValidator(new InputValidator(FormValidType.Size, "0", "4000000", "版权信息请输入4000000字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("JS代码", "FooterScript", DoNetControl.TextAreaCodeMirror).SetDefaultValue("").SetOnShow("请输入JS代码", "请输入JS代码", "").SetInputValidator(new InputValidator(FormValidType.Size, "0", "4000000", "JS代码请输入4000000字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    // Both language selects take their options from
                    // LanguageInfoManager.GetDictionaryTitle, and GetGrid turns the stored ids
                    // back into titles with GetTitleByID.
                    op.Creat("默认语言", "DefaultTextLanguage", DoNetControl.ChosenSelect).SetDefaultValue("").SetParam(LanguageInfoManager.GetDictionaryTitle()).SetOnShow("请选择网站目录默认文字语言", "请选择网站目录默认文字语言", "请选择网站目录默认文字语言").SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择网站目录默认文字语言"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("目录语言", "Language", DoNetControl.ChosenSelect).SetDefaultValue("").SetParam(LanguageInfoManager.GetDictionaryTitle()).SetOnShow("请选择网站目录语言", "请选择网站目录语言", "请选择网站目录语言").SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择网站目录语言"));
                })
                .AddFormValidatorItem(op =>
                {
                    // Switch items carry no InputValidator, so none of the seven translation flags
                    // can make Check fail.
                    op.Creat("主界面翻译", "MainTranslate", DoNetControl.Switch).SetDefaultValue("").SetOnShow("翻译|不翻译", "请选择主界面是否翻译", "");
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("后台菜单翻译", "MainMenuTranslate", DoNetControl.Switch).SetDefaultValue("").SetOnShow("翻译|不翻译", "请选择后台菜单是否翻译", "");
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("搜索翻译", "ListSearchTranslate", DoNetControl.Switch).SetDefaultValue("").SetOnShow("翻译|不翻译", "请选择搜索是否翻译", "");
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("按钮翻译", "ListButtonTranslate", DoNetControl.Switch).SetDefaultValue("").SetOnShow("翻译|不翻译", "请选择按钮是否翻译", "");
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("列表翻译", "ListGridTranslate", DoNetControl.Switch).SetDefaultValue("").SetOnShow("翻译|不翻译", "请选择列表是否翻译", "");
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("编辑页翻译", "AddEditTranslate", DoNetControl.Switch).SetDefaultValue("").SetOnShow("翻译|不翻译", "请选择编辑页是否翻译", "");
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("提示翻译", "AlertTranslate", DoNetControl.Switch).SetDefaultValue("").SetOnShow("翻译|不翻译", "请选择提示是否翻译", "");
                })
                .AddFormValidatorItem(op =>
                {
                    // Options come from GetStatusShow, so the value submitted is "True" or
                    // "False".
                    op.Creat("状态", "status", DoNetControl.ChosenSelect).SetDefaultValue("").SetParam(WebInfoManager.GetStatusShow()).SetOnShow("翻译|不翻译", "请选择网站目录状态", "请选择网站目录状态").SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择网站目录状态"));
                });
        }

        /// <summary>
        /// Defines the edit form. Update validates against it and also passes its item array to
        /// UI.SetChangeValue, so this list shapes both validation and what Update hands on.
        /// Compared with the add form, it drops the copy fields, shows WebPath and SysPath as
        /// Literal, and adds seoKeywords and seoDescription.
        /// </summary>
        public static UIContextBase.FormValidator GetUpdateFormValidator(string groupName)
        {
            return UIContextBase.SimpleFormValidator("基本信息", "WebInfoGetUpdateFormValidator").SetGroup(groupName)
                .AddFormValidatorItem(op =>
                {
                    op.Creat("网站名称", "Name", DoNetControl.TextBox).SetDefaultValue("").SetOnShow("网站名称用作页面网站名称", "请输入网站名称", "网站名称不能留空").SetInputValidator(new InputValidator(FormValidType.Size, "1", "200", "网站名称请输入1-200字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    // A Literal control shows the path without an input, matching the "提交后不可修改"
                    // note, while the size and regex validators stay attached to the item.
                    op.Creat("网站目录", "WebPath", DoNetControl.Literal).SetDefaultValue("").SetOnShow("域名后紧跟此目录路径的进入该目录网站中,提交后不可修改", "请输入网站目录", "网站目录不能留空").SetInputValidator(new InputValidator(FormValidType.Size, "1", "50", "网站目录请输入1-50字符")).SetRegexValidator(new RegexValidator(RegexEnum.letterornum, "网站目录仅可以输入英文字母和数字"));
                })
                .AddFormValidatorItem(op =>
                {
                    // No validator is attached to SysPath here, unlike in the add form.
                    op.Creat("网站后台目录", "SysPath", DoNetControl.Literal).SetDefaultValue("").SetOnShow("域名后紧跟此目录路径的进入该目录网站后台中", "请输入网站后台目录", "请输入网站后台目录");
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("绑定域名", "YuMing", DoNetControl.TextArea).SetDefaultValue("").SetOnShow("直接打开该域名则跳转到该目录下，请直接输入域名，不要http://等，结尾不要跟随/，每行一个", "请输入绑定域名", "").SetInputValidator(new InputValidator(FormValidType.Size, "0", "500", "网站目录请输入500字符以内"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("网站Logo", "Logo", DoNetControl.UploaderImage).SetDefaultValue("").SetOnShow("网站Logo用作前台显示", "请上传网站Logo", "请上传网站Logo").SetInputValidator(new InputValidator(FormValidType.Size, "1", "200", "网站Logo地址应在200字符以内"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("移动版Logo", "MobileLogo", DoNetControl.UploaderImage).SetDefaultValue("").SetOnShow("移动版Logo用作前台显示", "请上传移动版Logo", "请上传移动版Logo").SetInputValidator(new InputValidator(FormValidType.Size, "1", "200", "移动版Logo地址应在200字符以内"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("邮件发送人", "smtpName", DoNetControl.TextBox).SetDefaultValue("").SetOnShow("发送人用作邮件中发送人的名称，例如:admin", "请输入发送人", "发送人不能留空").SetInputValidator(new InputValidator(FormValidType.Size, "1", "100", "邮件发送人请输入1-100字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("网站标题", "Title", DoNetControl.TextBox).SetDefaultValue("").SetOnShow("网站标题用作页面标题后缀", "请输入网站标题", "").SetInputValidator(new InputValidator(FormValidType.Size, "0", "200", "网站标题请输入0-200字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    // seoKeywords and seoDescription exist only in this form, so they can be set
                    // after creation but not at insert.
                    op.Creat("默认关键词", "seoKeywords", DoNetControl.TextArea).SetDefaultValue("").SetOnShow("请输入默认关键词,栏目页无关键词时使用", "请输入默认关键词", "").SetInputValidator(new InputValidator(FormValidType.Size, "0", "2000", "默认关键词请输入0-2000字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("默认描述", "seoDescription", DoNetControl.TextArea).SetDefaultValue("").SetOnShow("请输入默认描述,栏目页无描述时使用", "请输入默认描述", "").SetInputValidator(new InputValidator(FormValidType.Size, "0", "2000", "默认描述请输入0-2000字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("后台主题", "Theme", DoNetControl.ColorPicker).SetDefaultValue("").SetOnShow("请输入网站后台的主题样式", "请输入网站后台的主题样式", "请输入网站后台的主题样式").SetInputValidator(new InputValidator(FormValidType.Size, "1", "50", "网站后台的主题样式请输入50字符以内"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("版权信息", "FooterHtml", DoNetControl.KindEditor).SetDefaultValue("").SetOnShow("请输入版权信息", "请输入版权信息", "").SetInputValidator(new InputValidator(FormValidType.Size, "0", "4000000", "版权信息请输入4000000字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("JS代码", "FooterScript", DoNetControl.TextAreaCodeMirror).SetDefaultValue("").SetOnShow("请输入JS代码", "请输入JS代码", "").SetInputValidator(new InputValidator(FormValidType.Size, "0", "4000000", "JS代码请输入4000000字符"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("默认语言", "DefaultTextLanguage", DoNetControl.ChosenSelect).SetDefaultValue("").SetParam(LanguageInfoManager.GetDictionaryTitle()).SetOnShow("请选择网站目录默认文字语言", "请选择网站目录默认文字语言", "请选择网站目录默认文字语言").SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择网站目录默认文字语言"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("目录语言", "Language", DoNetControl.ChosenSelect).SetDefaultValue("").SetParam(LanguageInfoManager.GetDictionaryTitle()).SetOnShow("请选择网站目录语言", "请选择网站目录语言", "请选择网站目录语言").SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择网站目录语言"));
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("主界面翻译", "MainTranslate", DoNetControl.Switch).SetDefaultValue("").SetOnShow("翻译|不翻译", "请选择主界面是否翻译", "");
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("后台菜单翻译", "MainMenuTranslate", DoNetControl.Switch).SetDefaultValue("").SetOnShow("翻译|不翻译", "请选择后台菜单是否翻译", "");
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("搜索翻译", "ListSearchTranslate", DoNetControl.Switch).SetDefaultValue("").SetOnShow("翻译|不翻译", "请选择搜索是否翻译", "");
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("按钮翻译", "ListButtonTranslate", DoNetControl.Switch).SetDefaultValue("").SetOnShow("翻译|不翻译", "请选择按钮是否翻译", "");
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("列表翻译", "ListGridTranslate", DoNetControl.Switch).SetDefaultValue("").SetOnShow("翻译|不翻译", "请选择列表是否翻译", "");
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("编辑页翻译", "AddEditTranslate", DoNetControl.Switch).SetDefaultValue("").SetOnShow("翻译|不翻译", "请选择编辑页是否翻译", "");
                })
                .AddFormValidatorItem(op =>
                {
                    op.Creat("提示翻译", "AlertTranslate", DoNetControl.Switch).SetDefaultValue("").SetOnShow("翻译|不翻译", "请选择提示是否翻译", "");
                })
                .AddFormValidatorItem(op =>
                {
                    // Same status options as the add form.
                    op.Creat("状态", "status", DoNetControl.ChosenSelect).SetDefaultValue("").SetParam(WebInfoManager.GetStatusShow()).SetOnShow("请选择网站目录状态", "请选择网站目录状态", "请选择网站目录状态").SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue.ToString(), "请选择网站目录状态"));
                });
        }
        #endregion

        /// <summary>
        /// Maps each CopyWebType name, as given by the enum's ToString, to its option caption; the
        /// keys are what the CopyWebType select submits.
        /// </summary>
        public static Dictionary<string, string> GetCopyWebTypeList()
        {
            // All four modes are acted on in this class. 复制内容 and 同步添加 make CopyWebInfo copy the
            // source folders, 仅菜单 makes Insert point CopyWebInfoId at the site itself, and 引用内容
            // makes GetRealDataWebId follow CopyWebInfoId to the source.
            return new Dictionary<string, string> { { CopyWebType.仅菜单.ToString(), "仅复制菜单(空网站)" }, { CopyWebType.复制内容.ToString(), "完全复制网站" }, { CopyWebType.引用内容.ToString(), "引用网站内容(本身无内容)" }, { CopyWebType.同步添加.ToString(), "同步添加内容" } };
        }

        /// <summary>
        /// The keys are bool.ToString() values, so "False" maps to "锁定" and "True" maps to "正常".
        /// This matches how GetGrid looks up m.status.ToString().
        /// </summary>
        public static Dictionary<string, string> GetStatusShow()
        {
            return new Dictionary<string, string> { { false.ToString(), "锁定" }, { true.ToString(), "正常" } };
        }

        /// <summary>
        /// 获取域名列表
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, KeyValuePair<long, string>> GetYuMingList()
        {
            // Cache-aside read: a miss returns null and triggers a rebuild from every WebInfo row.
            // RemoveCache clears this key through the "WebInfo_" prefix.
            Dictionary<string, KeyValuePair<long, string>> ret = (Dictionary<string, KeyValuePair<long, string>>)CacheHelper.Get(Command + "_YuMing_");
            if (ret == null)
            {
                ret = new Dictionary<string, KeyValuePair<long, string>>();
                // Loads every site, not only active ones, so a locked site's entries still count
                // as taken when Insert and Update check them.
                var list = WebInfoManager.GetAllList(0, null, li => li.ID, false);
                if (list != null)
                {
                    foreach (var model in list)
                    {
                        if (!string.IsNullOrWhiteSpace(model.YuMing))
                        {
                            // Commas, newlines and "/" all act as separators. For example, YuMing
                            // "A.com,b.com\nc.com " yields the keys "a.com", "b.com" and "c.com"
                            // after lower-casing and trimming.
                            foreach (var domainTmp in model.YuMing.Replace(",", "/").Replace("\n", "/").Split('/'))
                            {
                                // Skips the blanks that come from doubled separators or trailing
                                // newlines, so "" is never a key; Trim also strips the \r left
                                // over from lines that end in \r\n.
                                if (!string.IsNullOrWhiteSpace(domainTmp.Trim()))
                                {
                                    // Uses the indexer rather than Add, so if two sites list the
                                    // same entry, the site processed later overwrites the earlier
                                    // one instead of throwing. Each value pairs the owning site's
                                    // ID with its WebPath.
                                    ret[domainTmp.ToLower().Trim()] = new KeyValuePair<long, string>(model.ID, model.WebPath);
                                }
                            }
                        }
                    }
                }
                if (ret != null)
                {
                    // Only the rebuilt map is stored; later calls reuse it until RemoveCache or
                    // CacheHelper.RemoveAll clears it.
                    CacheHelper.Set(Command + "_YuMing_", ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// 获取域名列表
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, KeyValuePair<long, string>> GetFilterYuMingList()
        {
            // Same parsing as GetYuMingList, restricted to sites whose CopyWebType is 引用内容, and
            // cached through GetOrSet under its own "WebInfo_" key.
            return CacheHelper.GetOrSet(Command + "_GetFilterYuMingList_", () =>
            {
                Dictionary<string, KeyValuePair<long, string>> ret = new Dictionary<string, KeyValuePair<long, string>>();
                var list = WebInfoManager.GetAllList(0, m => m.CopyWebType == CopyWebType.引用内容, li => li.ID, false);
                if (list != null)
                {
                    foreach (var model in list)
                    {
                        if (!string.IsNullOrWhiteSpace(model.YuMing))
                        {
                            foreach (var domainTmp in model.YuMing.Replace(",", "/").Replace("\n", "/").Split('/'))
                            {
                                if (!string.IsNullOrWhiteSpace(domainTmp.Trim()))
                                {
                                    ret[domainTmp.ToLower().Trim()] = new KeyValuePair<long, string>(model.ID, model.WebPath);
                                }
                            }
                        }
                    }
                }
                return ret;
            });
        }

        /// <summary>
        /// 获取网站列表
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetWebInfoList()
        {
            // Builds a fresh ID → Name map on every call, without caching; it feeds the
            // source-site select of the add form.
            Dictionary<string, string> ret = new Dictionary<string, string>();
            var list = WebInfoManager.GetAllList(0, null, li => li.ID, false);
            if (list != null && list.Count > 0)
            {
                foreach (var model in list)
                {
                    ret.Add(model.ID.ToString(), model.Name);
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the URL of the file that UpdateTheme writes for this site, with LastTime in UTC
        /// milliseconds as the t value, so a new LastTime gives a new URL. For example, ID 3 gives
        /// "/content/manager/theme/theme_3.less?t=" followed by that number.
        /// </summary>
        public static string GetThemeLess(WebInfo model)
        {
            return "/content/manager/theme/theme_" + model.ID + ".less?t=" + TimeHelper.DateTimeToMilliUtc(model.LastTime).ToString();
        }
        /// <summary>
        /// 更新主题
        /// </summary>
        public static void UpdateTheme(WebInfo model, bool isDelete = false)
        {
            // A null model does nothing. There is one LESS file per site ID: isDelete removes it
            // if present, and otherwise the whole file is rewritten, replacing any earlier
            // content.
            if (model != null)
            {
                var filePath = FileHelper.MapPath("/content/manager/theme/theme_" + model.ID + ".less");
                if (isDelete)
                {
                    if (System.IO.File.Exists(filePath))
                    {
                        System.IO.File.Delete(filePath);
                    }
                }
                else
                {
                    // Creates the theme folder if needed before writing.
                    FileHelper.EnsureParentDirectory(filePath);
                    // The variable name is spliced into every rule, so the colour is declared once
                    // at the top of the file and all the rules refer to it.
                    var color = "@themeColor";
                    // A blank Theme falls back to "#bd9301". The rest is a fixed stylesheet, so a
                    // rule added here reaches every site the next time UpdateTheme runs for it.
                    var styles = color + ":" + (string.IsNullOrWhiteSpace(model.Theme) ? "#bd9301" : model.Theme) + @";
.themeColor{
    color: " + color + @";
}
.themeBackgroundColor{
    background-color: " + color + @";
}
.M_nav_tree .current:hover>a{
    background-color: " + color + @";
}
.M_nav_tree .current, .M_nav_tree .current>a{
    background-color: " + color + @";
}
.M_nav_tree .M_nav_bar, .M_nav_tree .M_nav_itemed:before{
    background-color: " + color + @";
}
.M_nav .current:after, .M_nav_bar, .M_nav .M_nav_itemed:after{
    background-color: " + color + @";
}
.M_nav .M_nav_child dd:hover a{
    background-color: " + color + @";
}
.M_nav .M_nav_child dd.current a{
    background-color: " + color + @";
}
.hideMenu{
    background-color: " + color + @";
}
.contentbody{
    border-top-color: " + color + @";
	border-left-color: " + color + @";
}
.M_tab_title .tabcur{
    background-color: " + color + @";
}
.title-right .refresh{
    background-color: " + color + @";
}
.tabsBox{
    border-bottom-color:" + color + @";
}
.tabprev,
.tabnext{
    color: " + color + @";
}
.wrap_ul_title {
    border-left-color:" + color + @";
}
.layui-form-onswitch {
    border-color:" + color + @";
    background-color:" + color + @";
}
.layui-btn{
	background-color:" + color + @";
	border-color:" + color + @";
}
.layui-btn-primary:hover{
    border-color:" + color + @";
}
.layui-form-checked[lay-skin=primary]>i{
    border-color: " + color + @" !important;
}
.layui-elem-quote{
	border-left-color:" + color + @";
}
.layui-laypage .layui-laypage-curr .layui-laypage-em{
	background-color:" + color + @";
}
.visitAnalytics .visitAnalytics-item p {
    color:" + color + @";
}
.layui-upload-custom .layui-upload-title .layui-upload-remote{
	background-color:" + color + @";
}
.layui-input:focus, .layui-textarea:focus{
    border-left-color:" + color + @" !important;
    border-right-color:" + color + @" !important;
    border-top-color:" + color + @" !important;
    border-bottom-color:" + color + @" !important;
}
.layui-form-checked[lay-skin=primary]>i{
	background-color:" + color + @";
	border-color:" + color + @";
}
.layui-form-checkbox[lay-skin=primary]:hover>i{
	border-color:" + color + @";
}
.layui-form-checkbox[lay-skin=primary]>.layui-icon-indeterminate{
	border-color:" + color + @";
}
.layui-table-checked {
    background-color: rgba(" + color + @", 0.3);
}
.layui-table-checked.layui-table-click, .layui-table-checked.layui-table-hover {
    background-color: rgba(" + color + @", 0.8);
}
.layui-form-radio:hover>*, .layui-form-radioed, .layui-form-radioed>i {
    color: " + color + @" !important;
}
xm-select:hover{
	border-color:" + color + @" !important;
}
xm-select .xm-body .xm-option .xm-option-icon{
	border-color:" + color + @" !important;
}
xm-select .xm-body .selected .xm-option-icon{
	border-color:" + color + @" !important;
	color:" + color + @" !important;
}
xm-select .xm-label .xm-label-block{
	background-color:" + color + @" !important;
}
.cropper-view-box{
	outline:" + color + @" solid 1px !important;
	outline-color:rgba(" + color + @", 0.75) !important;
}
.cropper-point{
	background-color:" + color + @" !important;
}
.layui-form-radio>.lay-skin-tag {
    font-size: 14px;
    border-radius: 0px;
}
.layui-form-radioed>.lay-skin-tag{
    color: #fff !important;
    background-color: " + color + @" !important;
    border-radius: 0px;
    padding: 6px;
    height: auto;
}
.time-range-radio {
    display: inline-block;
    margin-right: 0px;
}
";
                    // Written as UTF-8, overwriting any previous file for this ID.
                    System.IO.File.WriteAllText(filePath, styles, System.Text.Encoding.UTF8);
                }
            }
        }

        /// <summary>
        /// 获取网站列表
        /// </summary>
        /// <returns></returns>
        public static Dictionary<long, string> GetWebInfoSysPathList()
        {
            // ID → SysPath map built on each call; the values include the trailing "/" that Insert
            // appends.
            Dictionary<long, string> ret = new Dictionary<long, string>();
            var list = WebInfoManager.GetAllList(0, null, li => li.ID, false);
            if (list != null && list.Count > 0)
            {
                foreach (var model in list)
                {
                    // Add is used here, while the YuMing maps use the indexer; each key is a row
                    // ID read from the table.
                    ret.Add(model.ID, model.SysPath);
                }
            }
            return ret;
        }

        /// <summary>
        /// 清空缓存
        /// </summary>
        public static void RemoveCache()
        {
            // Every cache key built in this class begins with "WebInfo_", so this prefix removal
            // clears the domain maps, the per-ID records and the cached lists together.
            CacheHelper.RemoveStart(Command + "_");
            CacheHelper.Remove(Command + "_Cache_");
        }

        /// <summary>
        /// Folder names that Insert refuses as a WebPath. They are compared after the trailing "/"
        /// is trimmed and the value is lower-cased.
        /// </summary>
        public static IList<string> HasDirectory()
        {
            return new List<string> { "default", "manager", "shared", "js", "css", "images" };
        }
        /// <summary>
        /// 录入一条信息
        /// </summary>
        /// <param name="model">要录入的WebInfo实例</param>
        /// <returns>返回受影响行数</returns>
        public static ResultModel Insert(WebInfo model)
        {
            // The result starts as failed, and every early return below sets its own code and
            // message.
            ResultModel ret = new ResultModel(Command, 0, false);
            if (model == null)
            {
                ret.Set(false, 10000, "获取信息失败！");
                return ret;
            }
            // Server-side validation reuses the add form, so its lengths, required selects and
            // letter-or-digit rules on WebPath and SysPath apply here as well.
            ret = WebInfoManager.GetInsertFormValidator("1").Check(model);
            if (ret.success)
            {
                ret.Set(Command);
                // Any "/" in YuMing is rejected outright, because GetYuMingList treats "/" as a
                // separator.
                if (!string.IsNullOrWhiteSpace(model.YuMing) && model.YuMing.Contains("/"))
                {
                    ret.Set(false, 10001, "绑定域名中请不要输入/字符！");
                    return ret;
                }
                // Stored lower-cased, with null turned into "", so the loop below always has a
                // string to split.
                model.YuMing = (model.YuMing ?? "").ToLower();
                bool isHasYuMing = true;
                var yuMingList = WebInfoManager.GetYuMingList();
                // Splits on Environment.NewLine. Blank pieces pass, because GetYuMingList never
                // stores "" as a key, but an entry already owned by any site fails the insert; for
                // example "a.com" fails when another site lists "A.com".
                foreach (var it in model.YuMing.Replace(Environment.NewLine, "/").Split('/'))
                {
                    if (it.ToLower().StartsWith("http://") || it.ToLower().StartsWith("https://"))
                    {
                        isHasYuMing = false;
                        break;
                    }
                    else if (yuMingList.ContainsKey(it.ToLower()))
                    {
                        isHasYuMing = false;
                        break;
                    }
                }
                // One shared message covers both a scheme prefix and a domain that is already
                // taken.
                if (!isHasYuMing)
                {
                    ret.Set(false, 10002, "绑定域名已存在或以http://和https开头，或者域名已被其他目录使用，请直接输入域名！");
                    return ret;
                }

                // Normalises paths to end in "/", so WebPath "shop" becomes "shop/" and SysPath
                // "admin" becomes "admin/". GetModelbyWebPath compares against this stored form,
                // and CopyWebInfo appends it to ~/Views/ and ~/Content/.
                if (!string.IsNullOrWhiteSpace(model.WebPath))
                    model.WebPath = model.WebPath + "/";
                else
                    model.WebPath = "";
                if (!model.SysPath.EndsWith("/"))
                    model.SysPath = model.SysPath + "/";
                // Uniqueness is checked on the normalised path, so this check must come after the
                // "/" is appended.
                if (WebInfoManager.GetModelbyWebPath(model.WebPath) != null)
                {
                    ret.Set(false, 10001, "已存在该网站目录的网站信息!");
                    return ret;
                }
                // For example, "Manager" becomes "Manager/", then "manager", which HasDirectory
                // lists, so it is refused.
                if (WebInfoManager.HasDirectory().Contains(model.WebPath.TrimEnd('/').ToLower()))
                {
                    ret.Set(false, 10005, "不允许使用该网站目录!");
                    return ret;
                }
                // The add and last-change stamps start out equal, and LastTime later supplies the
                // t value of the theme URL.
                model.AddTime = TimeHelper.Now;
                model.AddIp = IPUrlHelper.GetIP();
                model.LastTime = model.AddTime;
                model.LastIp = model.AddIp;
                // The service returns the new ID, and a value of 0 or less is treated as failure.
                model.ID = WebInfoServices.Insert(model);
                if (model.ID > 0)
                {
                    // The theme file name needs model.ID, so it is written only after the insert
                    // succeeds.
                    WebInfoManager.UpdateTheme(model);

                    // Copies folders and runs the ICopyWebInfo callbacks against the source site.
                    // CopyWebInfo ends with CacheHelper.RemoveAll, which also drops the outdated
                    // domain map, because Insert itself never calls RemoveCache.
                    WebInfoManager.CopyWebInfo(model, model.CopyWebInfoId);

                    if (model.CopyWebType == CopyWebType.仅菜单)
                    {
                        // A menu-only site points CopyWebInfoId at itself, so
                        // GetRealChannelTypeWebId stops at it through its webId == CopyWebInfoId
                        // check. This takes a second write, because the ID is known only after the
                        // insert.
                        model.CopyWebInfoId = model.ID;
                        WebInfoServices.Update(model);
                    }

                    //重启网站
                    PlanWorkHelper.Run(() =>
                    {
                        //修改Web.config，重启网站
                        System.IO.File.SetLastWriteTime(System.IO.Path.Combine(System.Web.HttpRuntime.AppDomainAppPath, "Web.config"), TimeHelper.Now);
                    }, 500, 1, false);
                    // The message warns that login state may be lost, because the restart is
                    // queued through PlanWorkHelper.Run just above.
                    ret.Set(true, 10002, "操作成功！网站会自动进行重启操作，您的登录信息可能会丢失", model);
                }
                else
                    ret.Set(false, 10003, "操作失败！");
            }
            return ret;
        }

        /// <summary>
        /// The source site m is looked up through the cache and may be null. Folders are copied
        /// only for 复制内容 and 同步添加 with an existing source, but the ICopyWebInfo callbacks run for
        /// every mode and receive m even when it is null.
        /// </summary>
        public static void CopyWebInfo(WebInfo newWebInfo, long copyWebInfoId)
        {
            WebInfo m = GetModelbyCacheId(copyWebInfoId);
            if (newWebInfo.CopyWebType == CopyWebType.复制内容 || newWebInfo.CopyWebType == CopyWebType.同步添加)
            {
                if (m != null)
                {
                    try
                    {
                        // A source with a blank WebPath is the default site, whose files live
                        // under "default/". Copy errors are swallowed, so a failed copy does not
                        // fail the insert.
                        FileHelper.CopyChildFolder("~/Views/" + (string.IsNullOrWhiteSpace(m.WebPath) ? "default/" : m.WebPath), "~/Views/" + newWebInfo.WebPath, true);
                    }
                    catch { }
                    try
                    {
                        FileHelper.CopyChildFolder("~/Content/" + (string.IsNullOrWhiteSpace(m.WebPath) ? "default/" : m.WebPath), "~/Content/" + newWebInfo.WebPath, true);
                    }
                    catch { }
                }
            }
            //回调通知
            IList<Type> itemTypes = AssemblyHelper.GetItemClassTypes(typeof(ICopyWebInfo));
            // Each concrete ICopyWebInfo type that AssemblyHelper finds is created through its
            // parameterless constructor. Abstract, generic and interface types are skipped.
            if (itemTypes != null)
            {
                foreach (var it in itemTypes)
                {
                    Type itClassType = it;
                    if (!itClassType.IsAbstract && !itClassType.IsGenericType && !itClassType.IsInterface)
                    {
                        try
                        {
                            var c = (ICopyWebInfo)Activator.CreateInstance(itClassType);
                            // An exception from one callback is swallowed, and the loop moves on
                            // to the next type.
                            c.Copy(newWebInfo, m);
                        }
                        catch { }
                    }
                }
            }
            // Clears the whole cache, not only the "WebInfo_" keys.
            CacheHelper.RemoveAll();
        }

        /// <summary>
        /// 修改一条信息
        /// </summary>
        /// <param name="model">要修改的WebInfo实例</param>
        /// <returns>返回受影响行数</returns>
        public static ResultModel Update(WebInfo model)
        {
            // Mirrors the checks in Insert, except that domains may already belong to this same
            // site and WebPath is not normalised.
            ResultModel ret = new ResultModel(Command, 0, false);
            if (model == null)
            {
                ret.Set(false, 10000, "获取信息失败！");
                return ret;
            }
            // Validates against the update form, which has no copy fields and shows WebPath and
            // SysPath as Literal.
            ret = WebInfoManager.GetUpdateFormValidator("1").Check(model);
            if (ret.success)
            {
                ret.Set(Command);
                if (!string.IsNullOrWhiteSpace(model.YuMing) && model.YuMing.Contains("/"))
                {
                    ret.Set(false, 10001, "绑定域名中请不要输入/字符！");
                    return ret;
                }
                model.YuMing = (model.YuMing ?? "").ToLower();
                bool isHasYuMing = true;
                var yuMingList = WebInfoManager.GetYuMingList();
                // Same split as in Insert; blank pieces never match a key.
                foreach (var it in model.YuMing.Replace(Environment.NewLine, "/").Split('/'))
                {
                    if (it.ToLower().StartsWith("http://") || it.ToLower().StartsWith("https://"))
                    {
                        isHasYuMing = false;
                        break;
                    }
                    else if (yuMingList.ContainsKey(it.ToLower()))
                    {
                        // An existing entry is accepted only when it maps to this site's ID. For
                        // example, re-saving site 4 with "a.com" passes if "a.com" maps to (4,
                        // ...) but fails if it maps to 7.
                        if (yuMingList[it.ToLower()].Key != model.ID)
                        {
                            isHasYuMing = false;
                            break;
                        }
                    }
                }
                if (!isHasYuMing)
                {
                    ret.Set(false, 10002, "绑定域名已存在或以http://和https开头，或者域名已被其他目录使用，请直接输入域名！");
                    return ret;
                }

                // WebPath is compared as submitted, without the "/" that Insert appends.
                var temp = WebInfoManager.GetModelbyWebPath(model.WebPath);
                if (temp != null && temp.ID != model.ID)
                {
                    ret.Set(false, 10001, "已存在该网站目录的网站信息!");
                    return ret;
                }
                // Loads the stored record and applies the changes to it, instead of saving the
                // submitted model directly.
                var newWeb = WebInfoManager.GetModelbyId(model.ID);
                if (newWeb == null)
                {
                    ret.Set(false, 2002, "未找到该信息！");
                    return ret;
                }

                // UI.SetChangeValue receives the stored record, the submitted model and the update
                // form's item array; the stored record is what gets saved below.
                UI.SetChangeValue(newWeb, model, WebInfoManager.GetUpdateFormValidator("1").GetFormValidatorItemArray(), null, true);

                // A new LastTime changes the t value from GetThemeLess, so the theme URL differs
                // after every successful update.
                newWeb.LastTime = TimeHelper.Now;
                newWeb.LastIp = IPUrlHelper.GetIP();
                if (WebInfoServices.Update(newWeb))
                {
                    // The theme is rewritten and the "WebInfo_" caches cleared only after a
                    // successful save. No restart is queued here, unlike in Insert and the
                    // deletes.
                    WebInfoManager.UpdateTheme(newWeb);
                    RemoveCache();
                    ret.Set(true, 10002, "操作成功！", newWeb);
                }
                else
                    ret.Set(false, 10003, "操作失败！");
            }
            return ret;
        }

        /// <summary>
        /// 获得数据实体
        /// </summary>
        /// <param name="ID">主键</param>
        /// <returns>返回WebInfo实例</returns>
        public static WebInfo GetModelbyId(long ID)
        {
            // Uncached read straight from WebInfoServices, so Update and the deletes work on
            // current stored data.
            return WebInfoServices.GetModelbyId(ID);
        }

        /// <summary>
        /// 获得数据实体
        /// </summary>
        /// <param name="id">主键</param>
        /// <returns>返回WebInfo实例</returns>
        public static WebInfo GetModelbyCacheId(long id)
        {
            // Uses the per-ID cache key "WebInfo_<id>". Only non-null results are cached, so a
            // missing ID is looked up again on every call.
            var m = (WebInfo)CacheHelper.Get(Command + "_" + id.ToString());
            if (m == null)
            {
                m = WebInfoManager.GetModelbyId(id);
                if (m != null)
                {
                    CacheHelper.Set(Command + "_" + id.ToString(), m);
                }
            }
            return m;
        }

        /// <summary>
        /// 检测网站是否可访问
        /// </summary>
        /// <param name="webInfo"></param>
        /// <param name="isSystem"></param>
        /// <returns></returns>
        public static bool Check404(WebInfo webInfo, bool isSystem)
        {
            // A null site is not reachable, and a system request is allowed even for a locked
            // site. Otherwise status decides, where false is the "锁定" state in GetStatusShow.
            if (webInfo == null)
            {
                return false;
            }
            if (isSystem)
            {
                return true;
            }
            return webInfo.status;
        }

        /// <summary>
        /// 检测网站是否可访问（后台系统请求）
        /// </summary>
        /// <param name="webInfo"></param>
        /// <returns></returns>
        public static bool Check404(WebInfo webInfo)
        {
            // Shorthand for the system case, which returns true for any non-null site.
            return Check404(webInfo, true);
        }

        /// <summary>
        /// 通过目录获取数据
        /// </summary>
        /// <param name="path">目录名</param>
        /// <returns>返回WebInfo实例</returns>
        public static WebInfo GetModelbyWebPath(string path)
        {
            // Matches the stored WebPath exactly: non-default sites end in "/" and the default
            // site is "". A count of 1 fetches at most one row.
            var list = WebInfoManager.GetAllList(1, li => li.WebPath == path, m => m.ID, false);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

        /// <summary>
        /// 获取第一条数据
        /// </summary>
        /// <returns>返回WebInfo实例</returns>
        public static WebInfo GetModelbyTop()
        {
            // Returns the first record with a positive ID, or null when none exists.
            var list = WebInfoManager.GetAllList(1, li => li.ID > 0, m => m.ID, false);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

        /// <summary>
        /// 删除网站目录
        /// </summary>
        /// <param name="webId"></param>
        /// <param name="webPath"></param>
        public static void DeleteWebInfo(long webId, string webPath)
        {
            // A null or empty path skips folder removal, so the bare "~/Views/" and "~/Content/"
            // roots are never passed to DeleteFolder. Errors are swallowed, and the whole cache is
            // cleared in every case.
            if (!string.IsNullOrEmpty(webPath))
            {
                try
                {
                    FileHelper.DeleteFolder("~/Views/" + webPath, true);
                }
                catch { }
                try
                {
                    FileHelper.DeleteFolder("~/Content/" + webPath, true);
                }
                catch { }
            }
            CacheHelper.RemoveAll();
        }

        /// <summary>
        /// 删除一条信息
        /// </summary>
        /// <param name="id">要删除行的ID</param>
        /// <returns>返回受影响行数</returns>
        public static ResultModel DeletebyId(long id)
        {
            // Refuses ID 1 and any site with an empty WebPath. The theme file, caches and folders
            // are cleaned only after the database delete succeeds.
            ResultModel ret = new ResultModel(Command);
            var model = WebInfoManager.GetModelbyId(id);
            if (model == null)
            {
                ret.Set(false, 3000, "该条信息不存在！");
                return ret;
            }
            if (model.ID == 1 || model.WebPath == "")
            {
                ret.Set(false, 3001, "默认网站目录不可删除！");
                return ret;
            }
            else if (WebInfoServices.DeletebyId(id))
            {
                // Runs in this order: theme file, then "WebInfo_" caches, then folders with a full
                // cache clear, then a queued Web.config touch.
                WebInfoManager.UpdateTheme(model, true);
                WebInfoManager.RemoveCache();
                WebInfoManager.DeleteWebInfo(model.ID, model.WebPath);

                //重启网站
                PlanWorkHelper.Run(() =>
                {
                    //修改Web.config，重启网站
                    System.IO.File.SetLastWriteTime(System.IO.Path.Combine(System.Web.HttpRuntime.AppDomainAppPath, "Web.config"), TimeHelper.Now);
                }, 50, 1, false);
                ret.Set(true, 3002, "操作成功！成功删除了1条数据！");
            }
            else
                ret.Set(false, 3003, "操作失败！");
            return ret;
        }

        /// <summary>
        /// 删除多条信息
        /// </summary>
        /// <param name="idlist">要删除的行的ID</param>
        /// <returns>返回受影响的内容</returns>
        public static ResultModel DeleteList(IList<long> idlist)
        {
            // The whole batch is refused if any selected row is ID 1 or has an empty WebPath, and
            // nothing is deleted in that case.
            ResultModel ret = new ResultModel(Command);
            if (idlist == null || idlist.Count == 0)
            {
                ret.Set(false, 4000, "请选择要删除的信息！");
                return ret;
            }

            // Re-reads the rows so that the WebPath values used for folder deletion come from
            // storage; the original idlist is what goes to WebInfoServices.DeleteList.
            var list = WebInfoManager.GetAllList(0, li => idlist.Contains(li.ID), null, false);
            if (list == null || list.Count == 0)
            {
                ret.Set(false, 4000, "请选择要删除的信息！");
                return ret;
            }

            // Collects ID → WebPath pairs only to test the default-site conditions below.
            var dic = new Dictionary<long, string>();
            foreach (var model in list)
            {
                dic.Add(model.ID, model.WebPath);
            }

            if (dic.ContainsKey(1) || dic.Values.Contains(""))
            {
                ret.Set(false, 3001, "默认网站目录不可删除！");
                return ret;
            }

            if (WebInfoServices.DeleteList(idlist))
            {
                WebInfoManager.RemoveCache();

                // Removes each deleted site's theme file and folders; DeleteWebInfo clears the
                // whole cache on every pass.
                foreach (var model in list)
                {
                    WebInfoManager.UpdateTheme(model, true);
                    WebInfoManager.DeleteWebInfo(model.ID, model.WebPath);
                }

                //重启网站
                PlanWorkHelper.Run(() =>
                {
                    //修改Web.config，重启网站
                    System.IO.File.SetLastWriteTime(System.IO.Path.Combine(System.Web.HttpRuntime.AppDomainAppPath, "Web.config"), TimeHelper.Now);
                }, 50, 1, false);
                ret.Set(true, 3004, "操作成功！");
            }
            else
                ret.Set(false, 3005, "操作失败！");
            return ret;
        }

        /// <summary>
        /// Paged pass-through to WebInfoServices with a single order expression; doCount comes back
        /// from the service.
        /// </summary>
        public static IList<WebInfo> GetAllList(int pageSize, int pageIndex, out long doCount, System.Linq.Expressions.Expression<Func<WebInfo, object>> linqOrder = null, bool isDesc = false, System.Linq.Expressions.Expression<Func<WebInfo, bool>> linqWhere = null)
        {
            return WebInfoServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }

        /// <summary>
        /// Paged pass-through that takes several order expressions, each paired with a bool.
        /// </summary>
        public static IList<WebInfo> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<System.Linq.Expressions.Expression<Func<WebInfo, object>>, bool> linqOrder, System.Linq.Expressions.Expression<Func<WebInfo, bool>> linqWhere = null)
        {
            return WebInfoServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }

        /// <summary>
        /// Unpaged pass-through. Callers in this class pass 0 when they want the whole list and 1
        /// when they read only the first row.
        /// </summary>
        public static IList<WebInfo> GetAllList(int count = 0, System.Linq.Expressions.Expression<Func<WebInfo, bool>> linqWhere = null, System.Linq.Expressions.Expression<Func<WebInfo, object>> linqOrder = null, bool isDesc = false)
        {
            return WebInfoServices.GetAllList(count, linqWhere, linqOrder, isDesc);
        }

        /// <summary>
        /// Unpaged pass-through with several order expressions.
        /// </summary>
        public static IList<WebInfo> GetAllList(int count, System.Linq.Expressions.Expression<Func<WebInfo, bool>> linqWhere, Dictionary<System.Linq.Expressions.Expression<Func<WebInfo, object>>, bool> linqOrder)
        {
            return WebInfoServices.GetAllList(count, linqWhere, linqOrder);
        }

        /// <summary>
        /// 获取所有WebInfo,返回WebInfo列表
        /// </summary>
        /// <returns></returns>
        public static IList<WebInfo> GetAllListbyCache()
        {
            // Caches the unfiltered list under "WebInfo_GetAllListbyCache_" through GetOrSet.
            return CacheHelper.GetOrSet(Command + "_GetAllListbyCache_", () =>
            {
                return WebInfoManager.GetAllList();
            });
        }

        /// <summary>
        /// 获取所有WebInfo,返回WebInfo列表
        /// </summary>
        /// <returns></returns>
        public static IList<WebInfo> GetAllListbyCacheCopyId(int count, long copyWebInfoId)
        {
            // The key includes count and copyWebInfoId; count 0 and id 2 give
            // "WebInfo_GetAllListbyCacheCopyId_0_2". The list holds the source site itself plus
            // every 引用内容 site that points at it.
            var modelList = (IList<WebInfo>)CacheHelper.Get(Command + "_GetAllListbyCacheCopyId_" + count.ToString() + "_" + copyWebInfoId.ToString());
            if (modelList == null)
            {
                modelList = WebInfoManager.GetAllList(count, li => li.ID == copyWebInfoId || (li.CopyWebType == CopyWebType.引用内容 && li.CopyWebInfoId == copyWebInfoId));
                if (modelList != null)
                {
                    CacheHelper.Set(Command + "_GetAllListbyCacheCopyId_" + count.ToString() + "_" + copyWebInfoId.ToString(), modelList);
                }
            }
            return modelList;
        }

        /// <summary>
        /// 获取所有WebInfo,返回WebInfo列表
        /// </summary>
        /// <returns></returns>
        public static IList<WebInfo> GetAllListbyCacheSyncAddId(int count, long copyWebInfoId)
        {
            var modelList = (IList<WebInfo>)CacheHelper.Get(Command + "_GetAllListbyCacheSyncAddId_" + count.ToString() + "_" + copyWebInfoId.ToString());
            if (modelList == null)
            {
                // Returns the 同步添加 sites whose source is copyWebInfoId; unlike the CopyId variant,
                // the source itself is not included.
                modelList = WebInfoManager.GetAllList(count, li => li.CopyWebType == CopyWebType.同步添加 && li.CopyWebInfoId == copyWebInfoId);
                if (modelList != null)
                {
                    CacheHelper.Set(Command + "_GetAllListbyCacheSyncAddId_" + count.ToString() + "_" + copyWebInfoId.ToString(), modelList);
                }
            }
            return modelList;
        }

        /// <summary>
        /// Count pass-through, where a null filter is handed on unchanged.
        /// </summary>
        public static long GetCount(System.Linq.Expressions.Expression<Func<WebInfo, bool>> linqWhere = null)
        {
            return WebInfoServices.GetCount(linqWhere);
        }

        /// <summary>
        /// 获取真实数据显示webId
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        public static long GetRealDataWebId(long webId)
        {
            // Unknown IDs return webId unchanged. 引用内容 sites have no content of their own, so the
            // call recurses to the source: site 5 (引用内容, CopyWebInfoId 2) with site 2 (复制内容)
            // returns 2. Every other mode returns the site's own ID.
            long ret = webId;
            var m = WebInfoManager.GetModelbyCacheId(webId);
            if (m != null)
            {
                if (m.CopyWebType == CopyWebType.复制内容)
                {
                    ret = m.ID;
                }
                else if (m.CopyWebType == CopyWebType.同步添加)
                {
                    ret = m.ID;
                }
                else if (m.CopyWebType == CopyWebType.仅菜单)
                {
                    ret = m.ID;
                }
                else if (m.CopyWebType == CopyWebType.引用内容)
                {
                    // Recursion continues through chains of 引用内容 sites until it reaches a site of
                    // another mode.
                    ret = GetRealDataWebId(m.CopyWebInfoId);
                }
            }
            return ret;
        }

        /// <summary>
        /// 获取真实频道显示webId
        /// </summary>
        /// <returns></returns>
        public static long GetRealChannelTypeWebId(long webId)
        {
            // Unlike GetRealDataWebId, 复制内容 and 同步添加 also follow CopyWebInfoId here, so channels
            // come from the source. Recursion stops at a site whose CopyWebInfoId equals its own
            // ID, which Insert sets for 仅菜单; site 4 (同步添加, CopyWebInfoId 2) with site 2 (仅菜单,
            // CopyWebInfoId 2) returns 2.
            long ret = webId;
            var m = WebInfoManager.GetModelbyCacheId(webId);
            if (m != null)
            {
                if (webId == m.CopyWebInfoId)
                {
                    ret = webId;
                }
                else if (m.CopyWebType == CopyWebType.复制内容)
                {
                    ret = GetRealChannelTypeWebId(m.CopyWebInfoId);
                }
                else if (m.CopyWebType == CopyWebType.同步添加)
                {
                    ret = GetRealChannelTypeWebId(m.CopyWebInfoId);
                }
                else if (m.CopyWebType == CopyWebType.仅菜单)
                {
                    // Reached only when a menu-only site's CopyWebInfoId differs from its own ID;
                    // it still returns the site itself.
                    ret = m.ID;
                }
                else if (m.CopyWebType == CopyWebType.引用内容)
                {
                    ret = GetRealChannelTypeWebId(m.CopyWebInfoId);
                }
            }
            return ret;
        }

        /// <summary>
        /// lang 1 converts to traditional Chinese and lang 0 to simplified Chinese through
        /// StringHelper; any other value returns the text unchanged.
        /// </summary>
        public static string ConvertToLanguageString(long lang, string defaultString)
        {
            if (lang == 1)
            {
                return StringHelper.ConvertToTraditional(defaultString);
            }
            else if (lang == 0)
            {
                return StringHelper.ConvertToSimplified(defaultString);
            }
            return defaultString;
        }
    }
}
