/*
 * Finds plugin assemblies by loading each DLL in the application's bin folder whose file name
 * starts with Lanravia or contains wwwroot. It then maps every type defined in them to its
 * ancestors: base classes and interfaces, gathered recursively. The lookup methods filter that map
 * by simple or full name and by a required ancestor, and keep only classes. The map and each
 * type's ancestor list are stored through CacheHelper under keys beginning "AssemblyHelper_", the
 * prefix Init hands to CacheHelper.RemoveStart. GetAllAssemblies itself keeps nothing and rescans
 * the folder on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Lanravia
{
    public static class AssemblyHelper
    {
        /// <summary>
        /// 获取全部程序集
        /// </summary>
        /// <returns></returns>
        public static List<Assembly> GetAllAssemblies()
        {
            List<Assembly> list = new List<Assembly>();

            // The folder scanned is BaseDirectory plus "bin", and only its top level is searched,
            // so DLLs in subfolders are never loaded.
            var path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bin");
            // Keyed by Location, so a file matched by both patterns is stored once. A name such as
            // Lanravia.wwwroot.dll would be loaded in both passes and the second load replaces the
            // first entry.
            var AssemblyDictionary = new Dictionary<string, Assembly>();
            //[1]载入程序集
            if (DataHelper.Test())
            {
                // When DataHelper.Test() returns false, nothing is loaded and an empty list comes
                // back.
                var files = System.IO.Directory.GetFiles(path, "Lanravia*.dll", System.IO.SearchOption.TopDirectoryOnly);
                foreach (var item in files)
                {
                    // A file that fails to load, for example a non-.NET DLL or one with a missing
                    // dependency, is skipped silently and the scan goes on.
                    try
                    {
                        Assembly assembly = null;
                        try
                        {
                            assembly = GetAssemblyByPath(item);
                            if (AssemblyDictionary.ContainsKey(assembly.Location))
                            {
                                AssemblyDictionary[assembly.Location] = assembly;
                            }
                            else
                            {
                                AssemblyDictionary.Add(assembly.Location, assembly);
                            }
                        }
                        catch { }
                    }
                    catch { }
                }

                // Second pass, merged into the same dictionary as the Lanravia files.
                files = System.IO.Directory.GetFiles(path, "*wwwroot*.dll", System.IO.SearchOption.TopDirectoryOnly);
                foreach (var item in files)
                {
                    try
                    {
                        Assembly assembly = null;
                        try
                        {
                            assembly = GetAssemblyByPath(item);
                            if (AssemblyDictionary.ContainsKey(assembly.Location))
                            {
                                AssemblyDictionary[assembly.Location] = assembly;
                            }
                            else
                            {
                                AssemblyDictionary.Add(assembly.Location, assembly);
                            }
                        }
                        catch { }
                    }
                    catch { }
                }
            }

            list = AssemblyDictionary.Values.ToList();
            return list;
        }


        /// <summary>
        /// 初始化
        /// </summary>
        public static void Init()
        {
            CacheHelper.RemoveStart("AssemblyHelper_");
        }



        /// <summary>
        /// 按照程序集名获取程序集
        /// </summary>
        /// <param name="assemblyName">程序集名</param>
        /// <returns></returns>
        public static Assembly GetAssembly(string assemblyName)
        {
            // Substring match on the full name, so "Lanravia" matches every Lanravia* assembly.
            // Which one is returned when several match depends on dictionary order.
            return GetAllAssemblies().FirstOrDefault(assembly => assembly.FullName.Contains(assemblyName));
        }
        /// <summary>
        /// 按照程序集名获取程序集
        /// </summary>
        /// <param name="assemblyName">程序集名</param>
        /// <returns></returns>
        public static Assembly GetAssemblyByName(string assemblyName)
        {
            // Despite its name, the argument goes straight to LoadFrom as a file path, without the
            // FileHelper.MapPath step that GetAssemblyByPath applies.
            return Assembly.LoadFrom(assemblyName);
        }

        /// <summary>
        /// 按照程序集名获取程序集
        /// </summary>
        /// <param name="assemblyName">程序集名</param>
        /// <returns></returns>
        public static Assembly GetAssemblyByAssemblyName(AssemblyName assemblyName)
        {
            // Resolves by assembly identity through the runtime loader, so the bin folder's file
            // name filters play no part here.
            return Assembly.Load(assemblyName);
        }

        /// <summary>
        /// 按照程序集名获取程序集
        /// </summary>
        /// <param name="assemblyPath">程序集DLL路径</param>
        /// <returns></returns>
        public static Assembly GetAssemblyByPath(string assemblyPath)
        {
            // GetAllAssemblies uses this loader for each path returned by GetFiles.
            return Assembly.LoadFrom(FileHelper.MapPath(assemblyPath));
        }

        /// <summary>
        /// 按照程序集名获取程序集
        /// </summary>
        /// <param name="bs"></param>
        /// <returns></returns>
        public static Assembly GetAssemblyByBytes(byte[] bs)
        {
            return Assembly.Load(bs);
        }



        /// <summary>
        /// 获取全部的类型
        /// </summary>
        /// <returns></returns>
        public static Dictionary<Type, IList<Type>> GetAllTypes()
        {
            // A null result means the map has not been built yet, or its cache entry is gone, and
            // it is rebuilt below.
            Dictionary<Type, IList<Type>> dictionary = (Dictionary<Type, IList<Type>>)CacheHelper.Get("AssemblyHelper_GetAllTypes");
            if (dictionary == null)
            {
                dictionary = new Dictionary<Type, IList<Type>>();
                foreach (var item in GetAllAssemblies())
                {
                    // DefinedTypes lists every type in the assembly, nested and non-public ones
                    // included, so each gets its own entry.
                    IEnumerable<TypeInfo> type = item.DefinedTypes;
                    if (type != null)
                    {
                        foreach (var j in type)
                        {
                            dictionary.Lanravia_AddOrCover(j.AsType(), GetBaseTypes(j));
                        }
                    }
                }
                if (dictionary != null)
                {
                    CacheHelper.Set("AssemblyHelper_GetAllTypes", dictionary);
                }
                else
                {
                    dictionary = new Dictionary<Type, IList<Type>>();
                }
            }
            return dictionary;
        }

        /// <summary>
        /// 获取typeInfo的所有基类。
        /// </summary>
        /// <param name="typeInfo"></param>
        /// <returns></returns>
        public static List<Type> GetBaseTypes(Type typeInfo)
        {
            // Types with a null FullName, such as generic type parameters, skip the cache and are
            // recomputed on every call.
            List<Type> list = typeInfo.FullName == null ? null : (List<Type>)CacheHelper.Get("AssemblyHelper_" + typeInfo.FullName);
            if (list == null)
            {
                list = new List<Type>();
                // Object and interfaces have no BaseType, which ends the upward recursion.
                if (typeInfo.BaseType != null)
                {
                    list.Add(typeInfo.BaseType);
                }
                var types = typeInfo.GetInterfaces();
                if (types != null)
                {
                    list.Lanravia_AddRange(types);
                }

                if (list != null && list.Count > 0)
                {
                    // Iterates a snapshot because the loop appends to list, and adding while
                    // enumerating the list itself would throw. Example: class A : B implementing
                    // IX starts as [B, IX]; GetBaseTypes(B) gives [object] and GetBaseTypes(IX)
                    // gives nothing, so A ends as [B, IX, object].
                    foreach (var t in list.ToArray())
                    {
                        list.Lanravia_AddRange(GetBaseTypes(t));
                    }
                }
                if (list != null)
                {
                    // The cached list is the same object returned to callers, so changes a caller
                    // makes to it show up in later lookups.
                    if (typeInfo.FullName != null)
                        CacheHelper.Set("AssemblyHelper_" + typeInfo.FullName, list);
                }
                else
                {
                    list = new List<Type>();
                }
            }
            return list;
        }

        /// <summary>
        /// 通过程序集名获取所有的类型
        /// </summary>
        /// <returns></returns>
        public static Dictionary<Type, IList<Type>> GetAllTypesByAssembly(string assemblyName)
        {
            // Loads by display name rather than from the bin scan and builds a fresh map each
            // call, though each type's ancestor list still goes through the GetBaseTypes cache.
            var assembly = GetAssemblyByAssemblyName(new AssemblyName(assemblyName));
            var dictionary = new Dictionary<Type, IList<Type>>();
            var type = assembly.DefinedTypes;
            if (type != null)
            {
                foreach (var j in type)
                {
                    dictionary.Lanravia_AddOrCover(j.AsType(), GetBaseTypes(j));
                }
            }
            return dictionary;
        }


        /// <summary>
        /// 按类名查找类型
        /// </summary>
        /// <param name="typeName">类名</param>
        /// <returns></returns>
        public static KeyValuePair<Type, IList<Type>> GetItemType(string typeName, Type baseInterfaceType)
        {
            // Matches the simple Name, so the namespace is ignored and the first such class in
            // dictionary order wins. A type's ancestor list never contains the type itself, so
            // baseInterfaceType is not matched by its own name. With no match, the result is the
            // default pair, whose Key and Value are null.
            return GetAllTypes().FirstOrDefault(t => t.Key.Name == typeName && t.Value.Any(b => b == baseInterfaceType) && t.Key.GetTypeInfo().IsClass);
        }

        /// <summary>
        /// 按类名查找类型
        /// </summary>
        /// <param name="baseInterfaceType">基类</param>
        /// <returns></returns>
        public static IList<KeyValuePair<Type, IList<Type>>> GetItemTypes(Type baseInterfaceType)
        {
            // Where never returns null, so a search with no match yields an empty list.
            var list = GetAllTypes().Where(t => t.Value.Any(b => b == baseInterfaceType) && t.Key.GetTypeInfo().IsClass);
            if (list != null)
                return list.ToList();
            return null;
        }

        /// <summary>
        /// 按类名查找类型
        /// </summary>
        /// <param name="typeName">类名</param>
        /// <param name="baseInterfaceType">基类</param>
        /// <returns></returns>
        public static Type GetItemClassType(string typeName, Type baseInterfaceType)
        {
            // Same filter as GetItemType, but only the type is returned, or null when nothing
            // matches.
            var item = GetAllTypes().FirstOrDefault(t => t.Key.Name == typeName && t.Value.Any(b => b == baseInterfaceType) && t.Key.GetTypeInfo().IsClass);
            if (item.Key != null)
                return item.Key;
            return null;
        }

        /// <summary>
        /// 按类名查找类型
        /// </summary>
        /// <param name="typeFullName">类全名</param>
        /// <returns></returns>
        public static Type GetAssemblyType(string typeFullName)
        {
            // Needs the namespace-qualified name, with '+' before nested type names, and applies
            // no ancestor filter.
            var item = GetAllTypes().FirstOrDefault(t => t.Key.FullName == typeFullName && t.Key.GetTypeInfo().IsClass);
            if (item.Key != null)
                return item.Key;
            return null;
        }



        /// <summary>
        /// 按类名查找类型
        /// </summary>
        /// <param name="baseInterfaceType">基类</param>
        /// <returns></returns>
        public static IList<Type> GetItemClassTypes(Type baseInterfaceType)
        {
            var list = GetAllTypes().Where(t => t.Value.Any(b => b == baseInterfaceType) && t.Key.GetTypeInfo().IsClass);
            var xlist = new List<Type>();
            if (list != null)
                foreach (var item in list)
                {
                    xlist.Add(item.Key);
                }
            return xlist;
        }


        /// <summary>
        /// 验证current是否是baseType子类
        /// </summary>
        /// <param name="current">目标类型</param>
        /// <param name="baseType">基类</param>
        /// <returns></returns>
        public static bool IsInheritType(this Type current, Type baseType)
        {
            // Unlike the GetItem lookups, this is true when current equals baseType, and also when
            // baseType is an interface that current implements.
            return baseType.IsAssignableFrom(current);
        }


        /// <summary>
        /// 通过类型对象创建相应的实例，注意：这个类型是类型对象不是名称
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="type">类型对象</param>
        /// <returns>返回实例</returns>
        public static T CreateInstance<T>(Type type) where T : class
        {
            // Builds the instance by full name inside the type's own assembly using its public
            // parameterless constructor; the cast throws if the instance is not a T.
            return (T)type.Assembly.CreateInstance(type.FullName);
        }
    }
}
