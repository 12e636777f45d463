/*
 * Loads, caches, validates and saves a single session/cookie configuration record that is stored
 * as a table row. GetConfigByCache checks the cache first, then falls back to GetModelbyAsc, and
 * uses built-in defaults when no row exists. Update checks the posted model against the same form
 * description that GetFormValidator builds. It then inserts a first row or copies the form fields
 * onto the existing row. Afterwards RemoveCache drops the cached copy, re-initialises
 * SessionHelper and CookieHelper, and can call ClearAdmin or ClearUser on each concrete
 * IAuthorizeSigle type. The list and count methods pass their arguments straight to
 * SessionCookieConfigServices.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Lanravia.Enum;
using System.Web.Security;
using Lanravia.DAL;
using System.Linq.Expressions;
using HtmlAgilityPack;
using Z.EntityFramework.Extensions;
using Lanravia.MySystemData;

namespace Lanravia
{
    /// <summary>
    /// Session|Cookie管理类
    /// </summary>
    public class SessionCookieConfigManager
    {
        /// <summary>
        /// 命令前缀
        /// </summary>
        static string Command = "SessionCookieConfig";
      
        /// <summary>
        /// 获取当前配置，优先从缓存读取
        /// </summary>
        /// <returns></returns>
        public static SessionCookieConfig GetConfigByCache()
        {
            // The key here is "SessionCookieConfig_Cache_". It begins with Command + "_", so the
            // prefix removal in RemoveCache also drops it.
            SessionCookieConfig model = (SessionCookieConfig)CacheHelper.Get(Command + "_Cache_");
            if (model == null)
            {
                // Only a row found in the database is cached. While the table is empty, every call
                // queries again and nothing is stored.
                model = GetModelbyAsc();
                if (model != null)
                {
                    CacheHelper.Set(Command + "_Cache_", model);
                }
            }
            // Defaults used when the table has no row: both Session and Cookie are on, Session
            // expires after 20 minutes, Cookie after 1440 minutes, and HTTPS, HttpOnly and both
            // single sign-on flags are off. These defaults are never cached.
            if (model == null)
            {
                model = new SessionCookieConfig();
                model.IsSecure = false;
                model.HttpOnly = false;
                model.IsSession = true;
                model.IsCookies = true;
                model.SessionInfoExpires = 20;
                model.CookieInfoExpires = 1440;
                model.IsUserSigle = false;
                model.IsAdminSigle = false; 
            }
            // The caller gets what Clone returns, not the instance held in the cache.
            return model.Clone<SessionCookieConfig>();
        }


        /// <summary>
        /// 通常用法：获取表单参数
        /// </summary>
        /// <returns></returns>
        public static UIContextBase.FormValidator GetFormValidator(string groupName)
        {
            //这里可以返回多个实体的验证参数
            return UIContextBase.SimpleFormValidator("基本信息", "SessionCookieConfigHelper_GetBaseUpdate")
                .SetGroup(groupName)
                 .AddFormValidatorItem(op => { op.Creat("使用Session", "IsSession", DoNetControl.CheckBox).SetDefaultValue("").SetOnShow("请选择是否使用Session", "请选择是否使用Session", "")
                     .FunctionValidator("return $('#IsSession').is(':checked')||$('#IsCookies').is(':checked');", "请选择是否使用Session,若不使用Session则必须使用Cookie", (o) => { return o.Get<bool>("IsSession") || o.Get<bool>("IsCookies"); }); })
                     .AddFormValidatorItem(op => { op.Creat("过期时间", "SessionInfoExpires", DoNetControl.IntBox).SetDefaultValue("").SetOnShow("Session的过期时间(单位：分钟)，Session最大过期时间为1440分钟，超过该数字则记为1440分钟", "请输入Session的过期时间", "请输入Session的过期时间").SetInputValidator(new InputValidator(FormValidType.Size, "1", "1440", "请输入正确的Session过期时间")); })
                     .AddFormValidatorItem(op => { op.Creat("使用Cookie", "IsCookies", DoNetControl.CheckBox).SetDefaultValue("").SetOnShow("请选择是否使用Cookie,若不使用Session则必须使用Cookie", "请选择是否使用Cookie", "")
                     .FunctionValidator("return $('#IsSession').is(':checked')||$('#IsCookies').is(':checked');", "请选择是否使用Session,若不使用Session则必须使用Cookie", (o) => { return o.Get<bool>("IsSession") || o.Get<bool>("IsCookies"); }); })
                     .AddFormValidatorItem(op => { op.Creat("过期时间", "CookieInfoExpires", DoNetControl.IntBox).SetDefaultValue("").SetOnShow("Cookie的过期时间(单位：分钟),Cookie无限制", "请输入Cookie的过期时间", "请输入Cookie的过期时间").SetInputValidator(new InputValidator(FormValidType.Size, "1", int.MaxValue + "", "请输入正确的Cookie过期时间")); })
                     .AddFormValidatorItem(op => { op.Creat("使用HTTPS", "IsSecure", DoNetControl.CheckBox).SetDefaultValue("").SetOnShow("请选择是否使用HTTPS", "请选择是否使用HTTPS", ""); })
                     .AddFormValidatorItem(op => { op.Creat("管理员单点登录", "IsAdminSigle", DoNetControl.Switch).SetDefaultValue("").SetOnShow("单点登录|多点登录", "请选择是否使用管理员单点登录，如果开启则管理员只能在一处浏览器登录", ""); })
                     .AddFormValidatorItem(op => { op.Creat("用户单点登录", "IsUserSigle", DoNetControl.Switch).SetDefaultValue("").SetOnShow("单点登录|多点登录", "请选择是否使用用户单点登录，如果开启则用户只能在一处浏览器登录", ""); })
                      .AddFormValidatorItem(op => { op.Creat("用户登录地址", "UserLoginUrl", DoNetControl.TextBox).SetDefaultValue("").SetOnShow("请输入用户登录页面地址", "请输入用户登录页面地址", "请输入用户登录页面地址").SetInputValidator(new InputValidator(FormValidType.Size, "1", "200", "请输入用户登录页面地址")); })
                ;
        }

        /// <summary>
        /// 清楚缓存
        /// </summary>
        public static void RemoveCache(bool clearAdmin, bool clearUser)
        {
            // The exact key is removed first, and then every key starting with
            // "SessionCookieConfig_".
            CacheHelper.Remove(Command + "_Cache_");
            CacheHelper.RemoveStart(Command + "_");
            // Both helpers are re-initialised after the cache entries are gone. Any configuration
            // they read through GetConfigByCache therefore comes from the database.
            SessionHelper.Init();
            CookieHelper.Init();
            // The reflection pass runs only when at least one flag asks for a clear.
            if (clearAdmin || clearUser)
            {
                // Every type returned for IAuthorizeSigle is checked. Abstract and generic types
                // are skipped because Activator.CreateInstance cannot construct them.
                var classList = AssemblyHelper.GetItemClassTypes(typeof(IAuthorizeSigle));
                if (classList != null)
                {
                    foreach (var c in classList)
                    {
                        if (!c.IsAbstract && !c.IsGenericType)
                        {
                            // A fresh instance is built per type on each call.
                            // Activator.CreateInstance(Type) needs a public parameterless
                            // constructor, or it throws.
                            IAuthorizeSigle op = (IAuthorizeSigle)Activator.CreateInstance(c);
                            // Both clears can run on the same instance when both flags are true.
                            if (clearAdmin)
                            {
                                 op.ClearAdmin( );
                            }
                            if (clearUser)
                            {
                                 op.ClearUser( );
                            }
                        }
                    }
                }
            }
             
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static ResultModel Update(SessionCookieConfig model)
        {
            ResultModel result = new ResultModel(Command);
            // A null model fails at once with code 1000, and nothing is validated or saved.
            if (model == null)
            {
                result.Set(false, 1000L, "获取信息失败！");
            }
            else
            {
               // The validator's result replaces the one created above. A failed check is returned
               // unchanged, with nothing written.
               result = GetFormValidator("1").Check(model);//检查参数类型和必须项
                if (result.success)
                {
                    result.Set(Command);
                    // Only one configuration row is expected. The first row ordered by ID decides
                    // whether this is an insert or an update.
                    var dbModel = GetModelbyAsc();
                    if (dbModel == null)
                    {
                        // On insert, the Add and Last time and IP get the same values.
                        model.AddTime = TimeHelper.Now;
                        model.AddIp = IPUrlHelper.GetIP();
                        model.LastTime = model.AddTime;
                        model.LastIp = model.AddIp;
                        // Insert returns the new ID, and a value above zero counts as success. The
                        // posted single sign-on flags go straight to RemoveCache, so a new row
                        // with IsAdminSigle true triggers ClearAdmin.
                        model.ID = SessionCookieConfigServices.Insert(model);
                        if (model.ID > 0)
                        {
                            //清楚缓存
                            RemoveCache(model.IsAdminSigle,model.IsUserSigle);
                            result.Set(true, 1002L, "操作成功！", model);
                        }
                        else
                        {
                            result.Set(false, 1003L, "操作失败！");
                        }
                    }
                    else
                    {
                        // These flags are true only when single sign-on is switched from off to
                        // on. For example, stored false and posted true gives true, while stored
                        // true and posted true gives false. They must be computed before
                        // SetChangeValue overwrites dbModel.
                        bool isSetAdminNull = model.IsAdminSigle && !dbModel.IsAdminSigle;
                        bool isSetUserNull = model.IsUserSigle && !dbModel.IsUserSigle;
                        // The row that gets saved is dbModel, not model. The posted model
                        // contributes only what SetChangeValue copies using the form item list.
                        UI.SetChangeValue(dbModel, model, GetFormValidator("1").GetFormValidatorItemArray());
                        dbModel.LastTime = TimeHelper.Now;
                        dbModel.LastIp = IPUrlHelper.GetIP();
                        // Update returns a bool. Only on success is the cache cleared and code
                        // 2001 returned; otherwise the code is 2002.
                        if (SessionCookieConfigServices.Update(dbModel))
                        {
                            //清楚缓存
                            RemoveCache(isSetAdminNull, isSetUserNull);
                            result.Set(true, 2001L, "操作成功！", dbModel);
                        }
                        else
                        {
                            result.Set(false, 2002L, "操作失败！");
                        }
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// 根据ID查询
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static SessionCookieConfig GetModelbyId(long ID)
        {
            return SessionCookieConfigServices.GetModelbyId(ID);
        }

        /// <summary>
        /// 查询唯一的记录
        /// </summary>
        /// <returns></returns>
        public static SessionCookieConfig GetModelbyAsc()
        {
            // Asks for one row with no filter, ordered by ID with no descending flag passed. An
            // empty or null list yields null.
            var list = SessionCookieConfigServices.GetAllList(1, null, (model => model.ID));
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

        /// <summary>
        /// 获取List列表
        /// </summary>
        /// <param name="pageSize">页尺寸</param>
        /// <param name="pageIndex">页码，0开始</param>
        /// <param name="doCount">总数量</param>
        /// <param name="keySelector">排序字段</param>
        /// <param name="isDesc">是否降序排序</param>
        /// <param name="linqWhere">查询条件</param>
        /// <returns></returns>
        public static IList<SessionCookieConfig> GetAllList(int pageSize, int pageIndex, out long doCount, Expression<Func<SessionCookieConfig, object>> keySelector = null, bool isDesc = false, Expression<Func<SessionCookieConfig, bool>> linqWhere = null)
        {
            return SessionCookieConfigServices.GetAllList(pageSize, pageIndex, out doCount, keySelector, isDesc, linqWhere);
        }

        /// <summary>
        /// 获取List列表
        /// </summary>
        /// <param name="pageSize">页尺寸</param>
        /// <param name="pageIndex">页码，0开始</param>
        /// <param name="doCount">总数量</param>
        /// <param name="linqOrder">排序字段已经排序规则</param>
        /// <param name="linqWhere">查询条件</param>
        /// <returns></returns>
        public static IList<SessionCookieConfig> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<SessionCookieConfig, object>>, bool> linqOrder, Expression<Func<SessionCookieConfig, bool>> linqWhere = null)
        {
            return SessionCookieConfigServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }

        /// <summary>
        /// 获取List列表，默认按时间排序
        /// </summary>
        /// <param name="count">Take的数量</param>
        /// <param name="keySelector">排序字段</param>
        /// <param name="isDesc">是否降序排序</param>
        /// <param name="linqWhere">查询条件</param>
        /// <returns></returns>
        public static IList<SessionCookieConfig> GetAllList(int count = 0, Expression<Func<SessionCookieConfig, bool>> linqWhere = null, Expression<Func<SessionCookieConfig, object>> keySelector = null, bool isDesc = false)
        {
            return SessionCookieConfigServices.GetAllList(count, linqWhere, keySelector, isDesc);
        }

        //根据顺序获取显示的分页
        /// <param name="count">Take的数量</param>
        /// <param name="linqWhere">查询条件</param> 
        /// <param name="linqOrder">查询条件</param> 
        /// <returns></returns>
        public static IList<SessionCookieConfig> GetAllList(int count, Expression<Func<SessionCookieConfig, bool>> linqWhere, Dictionary<Expression<Func<SessionCookieConfig, object>>, bool> linqOrder)
        {
            return SessionCookieConfigServices.GetAllList(count, linqWhere, linqOrder);
        }

        /// <summary>
        /// 获取List列表数量
        /// </summary>
        /// <param name="linqWhere"></param>
        /// <returns></returns>
        public static Int64 GetCount(Expression<Func<SessionCookieConfig, bool>> linqWhere = null)
        {
            return SessionCookieConfigServices.GetCount(linqWhere);
        }
    }
}
