/*
 * Logs administrators in and out, keeps the login in the session or in cookies, checks each later
 * request against the stored account, and decides which menu items an administrator may use. The
 * public CheckLogin overloads and CheckLogin() all call the private CheckLogin. That method
 * validates the account and, on success, writes the authorization entry that CheckLogin() reads
 * back on later requests. A login mints a random loginKey, and UpdateLogin stores it on the
 * account. LoginOut stores an empty key instead. GetMenu and ChangeMenu build the role's menu
 * tree, and CheckMenus gates each item by its key.
 */
using System.Web;

namespace Lanravia
{
    public static class AdminHelper
    {
        /// <summary>
        /// Used three ways: as the salt appended before MD5 hashing, as the name of the
        /// authorization entry in session or cookies, and as the command on each ResultModel.
        /// </summary>
        private static string Command = "AdminLogin";

        /// <summary>
        /// isencrypt is true for a fresh login, where userpass is hashed here, and false for a
        /// re-check, where userpass is already the hash read back from session or cookie. Both
        /// cases compare against MD5(stored UserPass + "AdminLogin"). The result codes are 1000 (no
        /// name), 1001 (no password), 1002 (wrong name or password), 1003 (locked), 1005 (logged in
        /// elsewhere) and 1004 (success).
        /// </summary>
        private static ResultModel CheckLogin(string username, string userpass, string loginKey, bool isencrypt)
        {
            ResultModel rm = new ResultModel(Command, 0, false);
            if (string.IsNullOrEmpty(username))
            {
                rm.Set(false, 1000, "请输入用户名！");
            }
            else if (string.IsNullOrEmpty(userpass))
            {
                rm.Set(false, 1001, "请输入用户密码！");
            }
            else
            {
                if (isencrypt)
                {
                    // Trimming makes " abc " and "abc" produce the same hash. The stored UserPass
                    // is hashed without trimming, so a match needs it to carry no surrounding
                    // spaces.
                    userpass = EncodingHelper.GetMd5(userpass.Trim() + Command);    //用md5加密密码
                }
                var admin = Lanravia.BLL.PermissionsAdminManager.GetModelbyUserName(username);     //从数据库中取出记录
                if (admin == null)
                {
                    rm.Set(false, 1002, "用户名/密码错误！");
                }
                else if (!EncodingHelper.GetMd5(admin.UserPass + Command).Equals(userpass))      //判断密码是否正确
                {
                    rm.Set(false, 1002, "用户名/密码错误！");
                }
                else if (!admin.Status || admin.PermissionsRole == null || !admin.PermissionsRole.Status)       //判断帐户是否被锁定，是否被暂停使用
                {
                    // An account counts as locked when the account is disabled, or its role is
                    // missing or disabled. The admin is still returned as content.
                    rm.Set(false, 1003, "您的帐户被锁定了！", admin);
                }
                else if (!isencrypt && CookieHelper.IsAdminSigle && loginKey != admin.LoginKey)
                {
                    //登录方式为单用户一个地方登录
                    rm.Set(false, 1005, "您的帐户已在别处登录！", admin);
                }
                else
                {
                    // The single-location rule only runs on re-checks. A fresh login has just
                    // minted its own key. When CookieHelper.IsAdminSigle is on, a newer login
                    // stores a new key, and an older session holding the old key fails with 1005.
                    rm.Set(true, 1004, "登录成功！", admin);
                    //创建用户登录授权Identity
                    var user = new MyDictionary<string, string>()
                    {
                        { "username", username},
                        { "userpass", userpass},
                        { "loginKey", loginKey}
                    };

                    // Runs on every success, re-checks included, so the entry is rewritten each
                    // time. It holds the hashed password, not the typed one.
                    AuthorizeIHelper.SetAuthorize(Command, user, false);
                }
            }
            return rm;
        }

        #region   检查会员登录状态  验证码登录    public static ResultModel CheckLogin(string username, string userpass)
        public static ResultModel CheckLogin(string username, string userpass)
        {
            // A new key per login. It reaches the account only through UpdateLogin after success,
            // so a failed attempt never displaces the key of an existing session.
            string loginKey = EncodingHelper.GetMd5(NumberHelper.RndDateTimeNum());
            // The typed password is first passed through EncodeAdminPass, then salted and
            // MD5-hashed inside the private method. The stored UserPass must therefore hold the
            // EncodeAdminPass form.
            var rm = CheckLogin(username, EncodingHelper.EncodeAdminPass(userpass), loginKey, true);      //检查登录状态
            if (rm.success)
            {
                // content is the admin record set by the private method on success, so this cast
                // is not null here.
                var admin = rm.content as Lanravia.Models.PermissionsAdmin;
                //添加日志
                Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.AdminLoginLogType.AdminLogin, admin.ID, admin.UserName, admin.Name, "登录成功");
                //更新最后登录时间
                Lanravia.BLL.PermissionsAdminManager.UpdateLogin(admin.ID, loginKey);
            }
            return rm;
        }
        #endregion

        /// <summary>
        /// The caller supplies an already loaded account, and its stored UserPass is passed as the
        /// password. After hashing, it matches the stored value. A null admin becomes an empty user
        /// name and fails with 1000.
        /// </summary>
        public static ResultModel CheckLogin(Lanravia.Models.PermissionsAdmin admin, string thirdpartyType)
        {
            string loginKey = EncodingHelper.GetMd5(NumberHelper.RndDateTimeNum());
            var rm = CheckLogin(admin?.UserName ?? "", admin?.UserPass ?? "", loginKey, true);      //检查登录状态
            if (rm.success)
            {
                var adminoriginal = rm.content as Lanravia.Models.PermissionsAdmin;
                //添加日志
                Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.AdminLoginLogType.AdminLogin, adminoriginal.ID, adminoriginal.UserName, adminoriginal.Name, $"{thirdpartyType}登录成功");
                //更新最后登录时间
                Lanravia.BLL.PermissionsAdminManager.UpdateLogin(adminoriginal.ID, loginKey);
            }
            return rm;
        }

        #region   退出登录  public static void LoginOut()
        public static void LoginOut()
        {
            // Logout only acts on a login that still validates. Otherwise nothing is removed,
            // written or logged.
            var rm = CheckLogin();
            if (rm.success)
            {
                var admin = rm.content as Lanravia.Models.PermissionsAdmin;
                AuthorizeIHelper.RemoveAuthorize(Command);
                //更新最后登录时间
                Lanravia.BLL.PermissionsAdminManager.UpdateLogin(admin.ID, "");
                //添加日志
                Lanravia.BLL.PermissionsLogManager.Insert(Lanravia.PermissionsLogType.AdminLoginLogType.AdminLogin, admin.ID, admin.UserName, admin.Name, "退出登录");
            }
        }
        #endregion
        #region   检查会员登录状态，直接判断session  public static ResultModel CheckLogin()
        /// <summary>
        /// Re-validates the current request from the stored entry, not from user input. Each check
        /// reloads the account, so locking or a password change takes effect on the next request.
        /// </summary>
        public static ResultModel CheckLogin()
        {
            ResultModel rm = new ResultModel(Command, 0, false);
            var config = SessionCookieConfigManager.GetConfigByCache();
            // Session storage is tried first. The entry is fetched once for this test and again
            // for use.
            if (config.IsSession && AuthorizeIHelper.GetAuthorizeSession(Command) != null)
            {
                var user = AuthorizeIHelper.GetAuthorizeSession(Command);
                // A session entry that exists but is empty leaves rm as the default failure with
                // code 0.
                if (user != null && user.Count > 0)
                {
                    var username = (user.GetStringValue("username") ?? "").Trim();
                    var userpass = (user.GetStringValue("userpass") ?? "").Trim();
                    var loginKey = (user.GetStringValue("loginKey") ?? "").Trim();
                    rm = CheckLogin(username, userpass, loginKey, false);        //检查登录状态
                }
            }
            else if (config.IsCookies || !config.IsSession)
            {
                // Reached when session mode is off, or when cookies are also enabled and the
                // session held no entry.
                var user = AuthorizeIHelper.GetAuthorizeCookies(Command);
                if (user != null && user.Count > 0)
                {
                    var username = (user.GetStringValue("username") ?? "").Trim();
                    var userpass = (user.GetStringValue("userpass") ?? "").Trim();
                    var loginKey = (user.GetStringValue("loginKey") ?? "").Trim();
                    rm = CheckLogin(username, userpass, loginKey, false);        //检查登录状态
                }
            }
            else
            {
                // Reached only when IsSession is on, IsCookies is off, and the session has no
                // entry.
                rm.Set(false, 0, "登录失败", null, true);
            }
            return rm;
        }
        #endregion

        #region   菜单处理    public static System.Collections.Generic.IList<PermissionsMenuItem> GetMenu(long webId, string parentKey = null)
        /// <summary>
        /// Uses the role of the principal set for this request, and returns null when there is
        /// none.
        /// </summary>
        public static System.Collections.Generic.IList<PermissionsMenuItem> GetMenu(long webId, string parentKey = null)
        {
            var user = AuthorizeIHelper.GetPrincipal<Lanravia.Models.PermissionsAdmin>();
            if (user != null && user.UserModel != null)
            {
                return GetMenu(user.UserModel.PermissionsRole, webId, parentKey);
            }
            return null;
        }
        #endregion
        /// <summary>
        /// Turns a flat list into two levels, and it relies on each child following its parent in
        /// the list. For example, A(0), B(A), C(A), D(0), E(D) becomes A with children B and C,
        /// then D with child E. A null input gives an empty list.
        /// </summary>
        public static System.Collections.Generic.IList<PermissionsParentMenuItem> ChangeMenu(System.Collections.Generic.IList<PermissionsMenuItem> ylist)
        {
            System.Collections.Generic.IList<PermissionsParentMenuItem> kylist = new System.Collections.Generic.List<PermissionsParentMenuItem>();
            if (ylist != null)
            {
                for (int j = 0; j < ylist.Count; j++)
                {
                    // Index 0 always opens a group even if its ParentId is not 0, so the else
                    // branch always has a last group to append to.
                    if (j == 0 || ylist[j].ParentId == 0)
                    {
                        kylist.Add(new PermissionsParentMenuItem()
                        {
                            ID = ylist[j].ID,
                            ParentId = ylist[j].ParentId,
                            Title = ylist[j].Title,
                            IconCode = ylist[j].IconCode,
                            Url = ylist[j].Url,
                            IsOpenNew = ylist[j].IsOpenNew
                        });
                    }
                    else
                    {
                        // Childs stays null for a group that gets no children.
                        if (kylist[kylist.Count - 1].Childs == null)
                        {
                            kylist[kylist.Count - 1].Childs = new System.Collections.Generic.List<PermissionsMenuItem>();
                        }
                        kylist[kylist.Count - 1].Childs.Add(ylist[j]);
                    }
                }
            }
            return kylist;
        }
        #region   菜单处理    private static System.Collections.Generic.IList<PermissionsMenuItem> GetMenu(Lanravia.Models.PermissionsRole model, long webId, string parentKey = null)
        private static System.Collections.Generic.IList<PermissionsMenuItem> GetMenu(Lanravia.Models.PermissionsRole model, long webId, string parentKey = null)
        {
            return Lanravia.BLL.PermissionsMenuManager.GetSystemList(model, webId, parentKey);
        }
        #endregion



        //检查菜单授权
        public static ResultModel CheckMenus(this Lanravia.Models.PermissionsAdmin admin, string pkey)
        {
            // The site ID comes from the request items. It is 0 when the item is absent, with 0
            // also passed to SetHelper.GetLong as its fallback.
            long webId = HttpContext.Current.Items["WebInfoId"] == null ? 0 : SetHelper.GetLong(HttpContext.Current.Items["WebInfoId"]?.ToString() ?? "", 0);
            pkey = (pkey ?? "").Trim().ToLower().ToLower();
            ResultModel rm = new ResultModel("CheckMenus", 0, false);
            if (admin == null)
            {
                rm.Set(false, 1000, "您还没有登录或登录超时！", null, true);
            }
            else if (!admin.Status || admin.PermissionsRole == null || !admin.PermissionsRole.Status)
            {
                rm.Set(false, 1001, "您的帐号已被锁定，请先联系管理员！");
            }
            else if (string.IsNullOrEmpty(pkey))
            {
                // An empty key means the caller asked for no specific item, so any active,
                // unlocked admin passes.
                rm.Set(true, 1003, "权限校验成功！");
            }
            else
            {
                // Maps the site and the requested key to the key used in the all-menus dictionary.
                // A null result is treated as an empty key.
                var webkey = BLL.PermissionsMenuManager.GetTestKey(webId, pkey);    //获取权限KEY
                var dic = Lanravia.BLL.PermissionsMenuManager.GetAllDictionaryList();
                if (dic.ContainsKey((webkey ?? "").ToLower().Trim()))
                {
                    var pm = dic[(webkey ?? "").ToLower().Trim()];
                    if (!pm.Status)
                    {
                        rm.Set(false, 1002, "该功能已禁用，您无权进行该操作！");
                    }
                    else if (!pm.IsVerify)
                    {
                        rm.Set(true, 1003, "权限校验成功！");
                    }
                    else if (admin.PermissionsRole.CheckSystem() ||
                        ("," + admin.PermissionsRole.QuanXian + ",").Contains("," + pm.ID + ","))
                    {
                        // A system role passes everything. Otherwise QuanXian is a comma list of
                        // menu IDs. With "3,15,27" and pm.ID 15, ",3,15,27," contains ",15,". The
                        // surrounding commas stop ID 5 from matching inside 15.
                        rm.Set(true, 1004, "权限校验成功！");
                    }
                    else
                    {
                        rm.Set(false, 1005, "您无权进行该操作！");
                    }
                }
                else
                {
                    // A key with no menu entry is denied, not allowed.
                    rm.Set(false, 1006, "您无权进行该操作！");
                }
            }
            return rm;
        }
    }
}
