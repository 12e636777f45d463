/*
 * Holds fixed script and config folder names, plus helpers that read the current HttpContext and
 * fall back to fixed values when there is none.
 */
using System;

namespace Lanravia
{
    /// <summary>
    /// 一般工具类
    /// </summary>
    public class Common
    {
        /// <summary>
        /// 脚本文件地址
        /// </summary>
        public static string ScriptAddress { get { return _ScriptAddress; } }

        /// <summary>
        /// 脚本文件地址
        /// </summary>
        public static string ScriptPath { get { return _ScriptPath; } }
        /// <summary>
        /// 配置路径
        /// </summary>
        public static string ConfigurationPath { get { return _ConfigurationPath; } }

        /// <summary>
        /// ScriptAddress ends with FileHelper.DirectorySeparatorChar, while ScriptPath always ends
        /// with a forward slash.
        /// </summary>
        private static string _ScriptAddress = "Scripts" + FileHelper.DirectorySeparatorChar;

        private static string _ScriptPath = "Scripts/";

        private static string _ConfigurationPath = "Config";

        public static string GetRootUrl()
        {
            try
            {
                if (System.Web.HttpContext.Current != null)
                {
                    var Request = System.Web.HttpContext.Current.Request;

                    // Authority is the host plus any non-default port, so the result carries no
                    // path. Outside a request, or on any exception, "/" is returned instead.
                    string url = Request.Url.Scheme + "://" + Request.Url.Authority;

                    if (url.EndsWith("/"))
                    {
                        url = url.TrimEnd('/');
                    }
                    return url;
                }
                return "/";
            }
            catch
            {
                return "/";
            }
        }

        /// <summary>
        /// 得到站点根目录
        /// </summary>
        public static string GetRootDirectory()
        {
            return "/";
        }

        /// <summary>
        /// 检查组件是否可用
        /// </summary>
        public static bool CheckComponents(string obj)
        {
            try
            {
                // Any failure returns false, including when there is no current HttpContext or the
                // ProgID is unknown.
                System.Web.HttpContext.Current.Server.CreateObject(obj);
                return true;
            }
            catch { return false; }
        }
    }
}
