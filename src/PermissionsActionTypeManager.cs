/*
 * Builds a shared map from permission log type keys to names once, in the static constructor. It
 * instantiates every type found for IPermissionsLogType and merges what each RegistTo returns.
 */
using Lanravia;
using System;
using System.Collections.Generic;


namespace Lanravia
{
    /// <summary>
    /// 权限日志管理
    /// </summary>
    public class PermissionsActionTypeManager
    {
        static MyDictionary<String, String> logTypeList { get; set; }

        static PermissionsActionTypeManager()
        {
            logTypeList = new MyDictionary<String, String>();
            IList<Type> types = AssemblyHelper.GetItemClassTypes(typeof(IPermissionsLogType));
            if (types != null)
            {
                foreach (Type t in types)
                {
                    var registList = ((IPermissionsLogType)Activator.CreateInstance(t)).RegistTo();
                    foreach (var kv in registList)
                    {
                        // The first registration of a key is kept, and later duplicates are
                        // ignored.
                        if (!logTypeList.ContainsKey(kv.Key))
                        {
                            logTypeList.Add(kv.Key, kv.Value);
                        }
                    }
                }
            }
        }
        public static MyDictionary<String, String> GetList()
        {
            // The stored dictionary itself is returned, so changes made by a caller are seen by
            // every later call.
            return logTypeList;
        }
        public static String GetName(String type)
        {
            return logTypeList.GetStringValue(type ?? "", type);
        }
    }
}
