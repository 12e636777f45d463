/*
 * Collects bundle definitions from each type the assembly helper reports for
 * RegMyBuildBundlerInterface and keeps them in a static dictionary keyed by each definition's key.
 * The static constructor fills that dictionary, compares the result with the list read from
 * bundleconfig.json, and calls UpdateConfig to write the in-memory list back to that file.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Lanravia.Enum;

namespace Lanravia
{
    public class MyBuildBundlerHelper
    {        
        #region 构造/析构
        /// <summary>
        ///静态构造函数，初始化类静态属性
        /// </summary>
        static MyBuildBundlerHelper()
        {

            IList<Type> classlist = AssemblyHelper.GetItemClassTypes(typeof(RegMyBuildBundlerInterface));
            if (classlist != null)
            {
                foreach (var item in classlist)
                {
                    // Each listed type is created through its parameterless constructor. When two
                    // definitions report the same key, the first one found is kept and the later
                    // ones are skipped.
                    var fc = (RegMyBuildBundlerInterface)Activator.CreateInstance(item);

                    var fclist = fc.RegistTo();
                    if (!BundlerList.ContainsKey(fclist.Key))
                    {
                        BundlerList.Add(fclist.Key, fclist.Value);
                    }
                }


            }

            if (GetList() != GetConfigList())
            {
                UpdateConfig();
            }

        }
        #endregion 构造/析构              

        #region  缓存

        /// <summary>
        /// 缓存列表的路径,名字
        /// </summary>
        private static string BundlerPath = "bundleconfig.json";

        /// <summary>
        /// 打包配置列表
        /// </summary>
        private static MyDictionary<string, MyBuildBundler> BundlerList { get; set; } = new MyDictionary<string, MyBuildBundler>();
        #endregion 缓存

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <returns></returns>
        public static IList<MyBuildBundler> GetList()
        {
            // Builds a new list on each call, so adding or removing items does not alter
            // BundlerList; the items themselves are the same objects.
            IList<MyBuildBundler> result = new List<MyBuildBundler>();
            if (BundlerList != null)
            {
                foreach (var item in BundlerList)
                {
                    result.Add(item.Value);
                }
            }
            return result;
        }

        /// <summary>
        /// 获取配置列表
        /// </summary>
        /// <returns></returns>
        public static IList<MyBuildBundler> GetConfigList()
        {
            return JsonHelper.GetFromFile<IList<MyBuildBundler>>(BundlerPath);
        }

        /// <summary>
        /// 更新配置列表
        /// </summary>
        public static void UpdateConfig()
        {
            // Overwrites the file with the in-memory definitions, in the dictionary's enumeration
            // order.
            JsonHelper.SaveToFile(BundlerPath, GetList());
        }

    }
}
