/*
 * Renders the back-office pages: the add and edit forms for a website directory, the admin login
 * and logout pages, a stored editor-template preview and the main dashboard. Every action that
 * takes a webId first loads the site's WebInfo from cache and returns a 404 when Check404 rejects
 * it. Each action then fills a view model and collects the required script and CSS tags in a
 * StringBuilder. Login and Main use a view under the current UI folder when that file exists and
 * fall back to the default view otherwise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Lanravia.BLL;
using Lanravia.Models;

namespace Lanravia.Controllers
{
    public partial class ManagerController : ManagerDefaultController
    {

        #region 添加网站目录
        /// <summary>
        /// 添加网站目录
        /// </summary>
        [HttpGet]
        [PageAdminValidate("WebInfosAdd", true, false)]
        [Description("添加网站目录")]
        public ActionResult WebInfosAdd(long webId)
        {
            // Check404 decides whether the site may be shown; when it returns false the request
            // ends with a 404 before any model or script is built.
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);

            if (!WebInfoManager.Check404(webInfo))
            {
                return new HttpNotFoundResult();
            }

            AddModel model = new AddModel(webInfo, "添加网站目录");

            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();

            // The iframe script is appended first, so it comes before the form's script and CSS
            // tags in ScriptCss.
            stringBuilder.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));

            // A blank WebInfo yields an empty insert form.
            WebInfo addModel = new WebInfo();

            // ToSetHtml returns a pair: Key is the list of scripts the form needs and Value is the
            // form markup. The form posts to the WebInfosAdd action, and its labels follow the
            // site's language and translation settings.
            var formHtml = WebInfoManager.GetInsertFormValidator("1").SetPostFormValidator("WebInfosAdd").SetLanguage(webInfo.Language, webInfo.AddEditTranslate).ToSetHtml(addModel);

            model.FormItemList = new HtmlString(formHtml.Value);

            // The form's own script entries are merged into the base required list, and the
            // combined list is rendered as tags.
            stringBuilder.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(formHtml.Key)));

            model.ScriptCss = new HtmlString(stringBuilder.ToString());

            // WebInfosAdd and WebInfoEdit share the "Add" view and differ only in the form and
            // scripts they pass.
            return View("Add", model);
        }
        #endregion

        #region 网站目录配置
        /// <summary>
        /// 网站目录配置
        /// </summary>
        [HttpGet]
        [PageAdminValidate("WebInfoEdit", true, false)]
        [Description("网站目录配置")]
        public ActionResult WebInfoEdit(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);

            if (!WebInfoManager.Check404(webInfo))
            {
                return new HttpNotFoundResult();
            }

            AddModel model = new AddModel(webInfo, "网站目录配置");

            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();

            stringBuilder.Append(ScriptHelper.GetInIframeScript(model.GetSysUrl("main")));

            // The record to edit is looked up again with the same webId, so the form edits the
            // same site whose language drives its labels. The null branch below still covers a
            // failed second lookup.
            var addModel = WebInfoManager.GetModelbyCacheId(webId);

            if (addModel != null)
            {
                // The record id is appended to the post settings, so the submission names its
                // target; for ID 5 the extra string is ",id:5".
                var formHtml = WebInfoManager.GetUpdateFormValidator("1").SetPostFormValidator("WebInfoEdit", ",id:" + addModel.ID.ToString()).SetLanguage(webInfo.Language, webInfo.AddEditTranslate).ToSetHtml(addModel);

                model.FormItemList = new HtmlString(formHtml.Value);

                stringBuilder.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(formHtml.Key)));
            }
            else
            {
                // When nothing is found, a blank WebInfo still renders the form, whose id is 0,
                // the default for a long.
                addModel = new WebInfo();

                var formHtml = WebInfoManager.GetUpdateFormValidator("1").SetPostFormValidator("WebInfoEdit", ",id:" + addModel.ID.ToString()).SetLanguage(webInfo.Language, webInfo.AddEditTranslate).ToSetHtml(addModel);

                model.FormItemList = new HtmlString(formHtml.Value);

                stringBuilder.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(formHtml.Key)));

                // The error alert is appended after the form scripts, so it runs once the form's
                // scripts are on the page.
                stringBuilder.Append(ScriptHelper.GetJqueryScript(@"Alert('未找到该信息！',3,'back',false,'error',true);") + Environment.NewLine);
            }

            model.ScriptCss = new HtmlString(stringBuilder.ToString());

            return View("Add", model);
        }
        #endregion

        #region 管理员登录
        /// <summary>
        /// 管理员登录
        /// </summary>
        [HttpGet]
        [PageValidate]
        [Description("管理员登录")]
        public ActionResult Login(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);

            if (!WebInfoManager.Check404(webInfo))
            {
                return new HttpNotFoundResult();
            }

            // The site-wide config supplies the page title and the LastTime ticks that are
            // appended to login.css as a version query.
            WebConfig webConfig = WebConfigManager.GetConfigByCache();

            var model = new LoginModel(webInfo, webConfig.Title);
            // The login form is built by PermissionsAdminManager. Its posting script is bound to
            // the "#loginBtn" selector passed below.
            var formValidator = PermissionsAdminManager.GetLogin("1");

            // The success script only follows backUrl when it is local. Control characters and
            // spaces are stripped first. A same-origin absolute URL is accepted, while any other
            // "scheme:" prefix or a leading "//" or "\\" is rejected. A rejected or empty backUrl
            // falls back to msg.content.location at top level, or to history.back() inside a tab
            // iframe. In any other frame the parent's tip box is closed instead.
            formValidator.SetPostFormValidator("login", "", @"var isLocalUrl = function (u) {
   var s = String(u).replace(/[\u0000-\u0020\u007f]/g, '');
   var origin = (window.location.protocol + '//' + window.location.host).toLowerCase();
   var lower = s.toLowerCase();
   if (lower == origin || lower.indexOf(origin + '/') == 0) {
      return true;
   }
   return !/^[a-zA-Z][a-zA-Z0-9+.\-]*:/.test(s) && !/^[\/\\]{2}/.test(s);
};
if (window.top == window.self){
   var url = getQueryString('backUrl');
   if (url == undefined||url==null || url == '') {
      url = msg.content.location;
   } else {
      url = decodeURIComponent(url);
      if (!isLocalUrl(url)) {
         url = msg.content.location;
      }
   }
   Alert(msg.showMessage, 3, url, true, 'succeed');
}else if ($(window.parent.document).find('iframe[name=""'+window.name+'""]').attr('class') == 'tabiframe') {
   var url = getQueryString('backUrl');
   if (url == undefined || url == null || url == '') {
      window.history.back();
   }else{
      url = decodeURIComponent(url);
      if (isLocalUrl(url)) {
         window.location.href = url;
      } else {
         window.history.back();
      }
   }
}else {
  Alert(msg.showMessage, 3, function () { self.parent.window.TipsClose(); }, false, 'succeed');
}
", "#loginBtn", true, "$('#adminlogin_checkCode_CheckCode').click();", "", true, true).SetLanguage(webInfo.Language, webInfo.AddEditTranslate);
            // Each field is wrapped in a "loginformitem" row that carries the field name as a
            // class, with its title and control side by side. The header shows the form title, and
            // the footer holds the button whose id "loginBtn" matches the selector given to
            // SetPostFormValidator. Its label is localized, with "立即登录" as the default.
            var formHtml = formValidator.ToHtml(li => "<div class=\"loginformitem "+li.name+"\">" +
               "<div class=\"loginformitem-title\"><i class=\"login_icon\"></i><span>" + li.Title + "：</span></div>" +
               "<div class=\"loginformitem-control\">" + li.ControlHtml + "</div>" +
               "<div class=\"clear\"></div>" +
               "</div>", "<h4 class=\"loginTitle\">" + formValidator.Title + "</h4>", "<div class=\"loginformitem btnBox\"><button type=\"button\" id=\"loginBtn\" class=\"layui-btn loginBtn\">" + LangHelper.GetLang(webInfo.Language, "Manager_Login_UI", "loginBtnText", "立即登录", webInfo.MainTranslate) + "</button></div>", Enum.FormTipMode.AlertTip);

            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();

            // The query value changes only when webConfig.LastTime changes, so browsers keep the
            // cached stylesheet until then.
            stringBuilder.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList().Lanravia_AddRangeOrCover(formHtml.Key).Lanravia_AddOrCover("/content/manager/" + SystemUIHelper.GetUIFolder() + "/css/login.css?t=" + webConfig.LastTime.Ticks.ToString(), Enum.ScriptType.css)));

            // Clicking #changeUI posts LayUIContext's full type name as UiType to the SetSystemUI
            // API. On success the page shows an alert, goes to msg.content.url and closes the page
            // tip.
            stringBuilder.Append(ScriptHelper.GetJqueryScript(ScriptHelper.PostAjax("#changeUI", model.GetSysApiUrl("SetSystemUI"), ",'UiType':'" + (SystemUIHelper.GetCurrentUI() != typeof(LayUIContext).FullName ? typeof(LayUIContext).FullName : typeof(LayUIContext).FullName) + "'", "Alert(msg.showMessage, 3, msg.content.url, true, 'succeed');window.TipsClose('page');")));

            model.ScriptCss = new HtmlString(stringBuilder.ToString());

            // LoginModel takes its title from the config, so a blank config title would leave the
            // page untitled without this default.
            if (string.IsNullOrWhiteSpace(model.Title))
            {
                model.Title = "网站后台管理系统";
            }
            model.FormHtml = formHtml.Value;

            // {0} is replaced by the current UI folder. If that template file is missing, the
            // plain "Login" view is used.
            string viewPath = "~/Views/Manager/{0}/Login.cshtml";

            if (FileHelper.IsExist(string.Format(viewPath, SystemUIHelper.GetUIFolder())))
            {
                return View(string.Format(viewPath, SystemUIHelper.GetUIFolder()), model);
            }
            return View("Login", model);
        }
        #endregion

        #region 管理员退出登录
        /// <summary>
        /// 管理员退出登录
        /// </summary>
        [HttpGet]
        [PageValidate]
        [Description("管理员退出登录")]
        public ActionResult LoginOut(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);

            if (!WebInfoManager.Check404(webInfo))
            {
                return new HttpNotFoundResult();
            }

            // The page title is localized, with "退出登录" as the default text.
            var model = new LoginModel(webInfo, LangHelper.GetLang(webInfo.Language, "Manager_LoginOut_UI", "webTitle", "退出登录", webInfo.MainTranslate, 0));

            // The admin is logged out here, before the logout view is returned.
            AdminHelper.LoginOut();

            return View("LoginOut", model);
        }
        #endregion

        /// <summary>
        /// The route serves the editor's template plugin URL from stored data. A request for
        /// Template_12.html reaches this action with id 12.
        /// </summary>
        [PageAdminValidate("")]
        [Route("Scripts/js/kindeditor/plugins/template/html/kindtemplate/Template_{id:long}.html")]
        public ActionResult KindTemplateShow(long id)
        {
            PublicController.PublicModel model = new PublicController.PublicModel();

            var model2 = KindTemplateManager.GetModelbyId(id);
            // An unknown id leaves the model empty, and the shared Public view is still rendered
            // rather than a 404.
            if (model2 != null)
            {
                model.Title = model2.Title;
                // The stored HTML is inserted unencoded inside #TemplateContent.
                model.Content = new HtmlString("<div id=\"TemplateContent\">" + model2.Html + "</div>");

                System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();

                // Each site has its own template stylesheet, named by webinfoId. The query value
                // comes from NumberHelper.RndDateTimeNum on every request.
                stringBuilder.Append(ScriptHelper.GetCssPath(Lanravia.Common.GetRootDirectory() + Lanravia.Common.ScriptPath + "/js/kindeditor/template/template_" + model2.webinfoId.ToString() + ".css?t=" + NumberHelper.RndDateTimeNum()));


                model.ScriptCss = new HtmlString(stringBuilder.ToString());
            }

            return View("~/Views/Shared/Public.cshtml", model);
        }

        #region 后台主页
        /// <summary>
        /// 后台主页
        /// </summary>
        [HttpGet]
        [PageAdminValidate("", false, false)]
        [Description("后台主页")]
        public ActionResult Main(long webId)
        {
            WebInfo webInfo = WebInfoManager.GetModelbyCacheId(webId);

            if (!WebInfoManager.Check404(webInfo))
            {
                return new HttpNotFoundResult();
            }

            WebConfig webConfig = WebConfigManager.GetConfigByCache();

            var model = new MainModel(webInfo, webConfig.Title);

            model.CurrentWebInfo = webInfo;

            // The principal or its UserModel may be null; in that case Name and ProfilePhoto keep
            // their defaults.
            var UserModel = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (UserModel != null && UserModel.UserModel != null)
            {
                model.Name = UserModel.UserModel.Name;
                model.ProfilePhoto = UserModel.UserModel.ProfilePhoto;
            }

            // The left menu is built for this webId.
            model.LeftContent = AdminHelper.GetMenu(webId);

            string currentUI = SystemUIHelper.GetCurrentUI();

            // Like the forms, ToHtml returns a pair: Key holds the select's scripts and Value its
            // markup.
            var uiHtml = UIContextBase.SimpleChosenSelect("UiType").SetTitle("请选择UI").SetValue(currentUI).SetParam(UI.GetUIList()).ToHtml();

            // The skin cookie is accepted only when it is a key of GetSkinList. An empty cookie,
            // or an unknown value such as "redSkin", becomes "defaultSkin", so the select always
            // shows a listed option.
            string skin = CookieHelper.Get("skin", false);
            if (string.IsNullOrWhiteSpace(skin) || !GetSkinList().ContainsKey(skin))
            {
                skin = "defaultSkin";
            }

            var skinHtml = UIContextBase.SimpleChosenSelect("Skin").SetTitle("请选择皮肤").SetValue(skin).SetParam((Dictionary<string, string>)GetSkinList()).ToHtml();

            // The same ticks value versions both main.css and main.js.
            string ticks = webConfig.LastTime.Ticks.ToString();

            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();

            // Scripts are merged in order: the base list, the UI select, the skin select, the tab
            // and drag helpers, then main.css and main.js from the current UI folder.
            stringBuilder.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true)
                .Lanravia_AddRangeOrCover(uiHtml.Key)
                .Lanravia_AddRangeOrCover(skinHtml.Key)
                .Lanravia_AddRangeOrCover(TabsHelper.GetRequiredScriptList(false))
                .Lanravia_AddRangeOrCover(TdragHelper.GetRequiredScriptList())
                .Lanravia_AddOrCover("/content/manager/" + SystemUIHelper.GetUIFolder() + "/css/main.css?t=" + ticks, Enum.ScriptType.css)
                .Lanravia_AddOrCover("/content/manager/" + SystemUIHelper.GetUIFolder() + "/js/main.js?t=" + ticks, Enum.ScriptType.javascript)));

            // #changeUI posts the selected UI and skin. On success it saves the skin cookie for
            // 365*24*60*60*1000 = 31,536,000,000 ms, which is 365 days, and applies it. It then
            // alerts and goes to msg.content.url.
            stringBuilder.Append(ScriptHelper.GetJqueryScript(
                ScriptHelper.PostAjax("#changeUI", model.GetSysApiUrl("SetSystemUI"), ",'UiType':$('#UiType').find('option:selected').val(),'Skin':$('#Skin').find('option:selected').val()", "setCookie('skin',$('#Skin').find('option:selected').val(),365*24*60*60*1000);skins(getCookie('skin'));Alert(msg.showMessage, 3, msg.content.url, true, 'succeed');window.TipsClose('page');", "", "", false, true, true, "", false, false) +
                ScriptHelper.PostAjax("#clearCache", model.GetSysApiUrl("ClearCache"), "", "Alert(msg.showMessage, 3, null, true, 'succeed');", "", "", false, true, true, "", false, false) +
                ScriptHelper.PostAjax("#unlock", model.GetSysApiUrl("UnLock"), ",'userPass':$('#lockPwd').val()", "$('#lockPwd').val('');setCookie('lockcms','false',365*24*60*60*1000);window.TipsClose();Alert(msg.showMessage, 3, msg.content, true, 'succeed');", "", "", false, true, true, "body", true, true)));

            model.ScriptCss = new HtmlString(stringBuilder.ToString());

            model.UIContent = new HtmlString(uiHtml.Value);
            model.SkinContent = new HtmlString(skinHtml.Value);

            string viewPath = "~/Views/Manager/{0}/Main.cshtml";

            if (FileHelper.IsExist(string.Format(viewPath, SystemUIHelper.GetUIFolder())))
            {
                return View(string.Format(viewPath, SystemUIHelper.GetUIFolder()), model);
            }
            return View("Main", model);
        }

        /// <summary>
        /// This fixed map of skin keys to display names both validates the skin cookie and fills
        /// the skin select, so a new skin must be added here. A new instance is returned on each
        /// call.
        /// </summary>
        public static MyDictionary<string, string> GetSkinList()
        {
            return new MyDictionary<string, string>()
            {
                { "defaultSkin", "默认皮肤" },
                { "blueSkin", "蓝色" },
                { "orangeSkin", "橙色" },
                { "kitSkin", "粉色" },
            };
        }

        #endregion
    }
}
