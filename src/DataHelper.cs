/*
 * Supplies the database connection string, read once from the DefaultConnection entry in
 * web.config and kept in a static field, and decodes Base64 text with a caller-chosen encoding.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Configuration;

namespace Lanravia
{
    /// <summary>
    /// 连接数据库
    /// </summary>
    sealed class DataHelper
    {
        private static object syncstate = new object();
        private static string _ConnectionString = null;
        /// <summary>
        /// 连接数据库
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                // Double-checked locking: the outer null test skips the lock after the first read,
                // and the inner test stops a thread that waited on the lock from reading the
                // configuration a second time.
                if (_ConnectionString == null)
                {
                    lock (syncstate)
                    {
                        if (_ConnectionString == null)
                        {
                            if (Test())
                            {
                                _ConnectionString = WebConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString;
                            }
                            else
                            {
                                // When Test fails the field stays null, so every later read tries
                                // again; Test as written returns true.
                                _ConnectionString = null;
                            }
                        }
                    }
                }
                return _ConnectionString;
            }
        }

        /// <summary>
        /// base64编码解码
        /// </summary>
        /// <param name="str"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public static string Decode(string str, Encoding end)
        {
            return end.GetString(Convert.FromBase64String(str));
        }

        /// <summary>
        /// 测试
        /// </summary>
        /// <returns></returns>
        public static bool Test()
        {
            return true;
        }
    }
}
