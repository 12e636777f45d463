/*
 * Compiles and runs C# at runtime with Roslyn, and calls methods by reflection. The Eval overloads
 * wrap an expression and a return value in a generated static method. CreatStream compiles that
 * source in memory against the set from GetBaseMetadataReferences plus any extra assemblies, and
 * the loaded result is invoked. CreatDLL runs the same compilation but writes the assembly to a
 * file. The Execute overloads resolve a type by name or from an assembly file and invoke a public
 * method on it. Compile errors and methods that are not found come back as null or false rather
 * than as exceptions.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Emit;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Lanravia
{
    public class EvalHelper
    {
        #region 通过DLL层/方法名/参数，调用方法
        /// <summary>
        /// 程序集:dll路径/
        /// 方法名:类名/
        /// 参数:程序集中包括的静态方法
        /// </summary>
        /// <param name="path"></param>
        /// <param name="className"></param>
        /// <param name="MethodName"></param>
        /// <param name="parameters"></param>
        public static object ExecuteByPath(string path, string className, string MethodName, params object[] parameters)
        {
            Type type;
            // The path is mapped with FileHelper.MapPath before loading. The object created from
            // className serves only to obtain its type. If the assembly has no such class,
            // CreateInstance returns null and GetType throws.
            var objectType = Assembly.LoadFrom(FileHelper.MapPath(path));
            // CreateInstance needs a parameterless constructor. For an instance method, Execute
            // later builds a second, separate object.
            type = objectType.CreateInstance(className).GetType();
            return Execute(type, MethodName, parameters);
        }

        /// <summary>
        /// 程序集:当前项目的层/
        /// 方法名:类名/
        /// 参数:程序集中包括的静态方法
        /// </summary>
        /// <param name="className"></param>
        /// <param name="MethodName"></param>
        /// <param name="parameters"></param>
        public static object Execute(string className, string MethodName, params object[] parameters)
        {
            // Type lookup is left to AssemblyHelper.GetAssemblyType, and a null type makes Execute
            // return null.
            var type = AssemblyHelper.GetAssemblyType(className);
            return Execute(type, MethodName, parameters);
        }

        public static object Execute(Type type, string MethodName, params object[] parameters)
        {
            if (type != null)
            {
                // The overload is chosen from the runtime types of the arguments. Every argument
                // must therefore be non-null, because obj.GetType() on a null element throws
                // NullReferenceException.
                Type[] p;
                if (parameters != null)
                {
                    p = new Type[parameters.Length];
                    int i = 0;
                    foreach (var obj in parameters)
                    {
                        p.SetValue(obj.GetType(), i);
                        i++;
                    }
                }
                else
                {
                    // Reached only when null is passed explicitly for the params array. Calling
                    // with no arguments already gives an empty array, so both cases select a
                    // parameterless overload.
                    p = new Type[] { };
                }
                MethodInfo method = type.GetMethod(MethodName, p);
                // Interfaces are rejected. Every rejected case returns null, which callers cannot
                // tell apart from a method that returned null.
                if (method != null && method.IsPublic && !type.IsInterface)
                {
                    if (method.IsStatic)
                    {
                        return method.Invoke(null, parameters);
                    }
                    else if (!method.IsAbstract && !method.IsVirtual)
                    {
                        // Instance methods run on a new object made with the type's public
                        // parameterless constructor, so no state carries over between calls.
                        // Virtual and abstract methods fall to the null branch below, and that
                        // includes interface implementations, which reflection reports as virtual.
                        var o = Activator.CreateInstance(type);
                        return method.Invoke(o, parameters);
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            return null;
        }

        #endregion

        #region 通过表达式/返回值 解释成程序集，执行相关值

        public static T Eval<T>(string returnvalue)
        {

            // The return type is always System.Object, so the value comes back boxed and the cast
            // to T must match its exact runtime type. For example, Eval<long>("1") throws
            // InvalidCastException because 1 compiles as an int.
            return (T)Eval(typeof(object).ToString(), "", returnvalue);
        }

        public static T Eval<T>(string expression, string returnvalue)
        {

            return (T)Eval(typeof(object).ToString(), expression, returnvalue);
        }

        public static object Eval(string returnvalue)
        {

            return Eval(typeof(object).ToString(), "", returnvalue);
        }

        public static object Eval(string expression, string returnvalue)
        {

            return Eval(typeof(object).ToString(), expression, returnvalue);
        }

        public static object Eval(string returnType, string expression, string returnvalue)
        {
            return Eval(returnType, expression, returnvalue, null);
        }

        /// <summary>
        /// AssembliesPath entries become extra compile references. A snippet can use their types,
        /// but since it cannot add using directives inside a method body, those types need full
        /// names unless their namespace is among the usings below.
        /// </summary>
        public static object Eval(string returnType, string expression, string returnvalue, IList<string> AssembliesPath)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("using System; \n");
            sb.Append("using System.Collections.Generic; \n");
            sb.Append("using System.Text; \n");
            sb.Append("using System.Data; \n");
            sb.Append("using System.Net; \n");
            sb.Append("using System.IO; \n");
            sb.Append("using System.Collections; \n");
            sb.Append("using System.Linq; \n");
            // These usings are all the snippet gets. The Lanravia namespace lets a snippet call
            // this library's helpers.
            sb.Append("using Lanravia; \n");

            string newNamespace = "Lanravia";
            sb.Append("namespace " + newNamespace + " { \n");
            string newClassName = "_EvalFunction"; //自动生成方法归属于类
            // Every call defines Lanravia._EvalFunction again, but each compile is a separate
            // assembly, so the names do not clash.
            sb.Append(" public partial class " + newClassName + " { \n");
            // The same methodName value both writes the method and later finds it through
            // GetMethod. Whatever the suffix is, it must keep the name a valid identifier, or
            // compilation fails and Eval returns null.
            string methodName = "Eval_" + NumberHelper.RndDateTimeNum();

            // Eval("int a = 2;", "a * 3") builds a method whose body is "int a = 2;" followed by
            // "return (a * 3);", and returns a boxed 6. returnType, expression and returnvalue are
            // inserted into the source text unchanged, so each must be valid C# in its position.
            sb.AppendFormat("    public static {0} {1}() ", returnType, methodName);
            sb.Append("{ \n");
            sb.AppendFormat("{0}", expression);
            sb.AppendFormat("\n return ({0}); \n ", returnvalue);

            sb.Append("}\n");
            sb.Append("}\n }");
            using (var stream = CreatStream(newNamespace + "_Interim.dll", sb.ToString(), AssembliesPath))
            {
                if (stream != null)
                {
                    // The compiled bytes are loaded as a new assembly on each call. CreateInstance
                    // builds an _EvalFunction object only to reach its type, and Invoke ignores
                    // the target for a static method.
                    var type = Assembly.Load(stream.ToArray()).CreateInstance(newNamespace + "." + newClassName);
                    return type.GetType().GetMethod(methodName).Invoke(type, null);
                }
                // A compile error and a compiler exception both arrive here as a null stream, so
                // Eval returns null with no diagnostics.
                return null;
            }
        }
        #endregion

        #region 动态生成代码相关处理（创建程序集）

        /// <summary>
        /// 创建一个通用的程序集数据流
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        public static MemoryStream CreatStream(string fileName, string code)
        {
            return CreatStream(fileName, code, null);
        }

        /// <summary>
        /// 创建一个通用的程序集数据流
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        public static MemoryStream CreatStream(string fileName, string code, IList<string> AssembliesPath)
        {
            try
            {
                var ms = new MemoryStream();
                {
                    SyntaxTree syntaxTree = CSharpSyntaxTree.ParseText(code);
                    List<MetadataReference> _allBaseMetadataReferences = new List<MetadataReference>();
                    _allBaseMetadataReferences.AddRange(GetBaseMetadataReferences());
                    if (AssembliesPath != null)
                    {
                        foreach (var path in AssembliesPath)
                        {
                            // Entries ending in ".dll", in any letter case, are read from the
                            // mapped file path. Any other entry is taken as an assembly name and
                            // resolved through Assembly.Load. A reference that cannot be created
                            // comes back as null and is handed to Lanravia_AddNotNull.
                            if (path.ToLower().EndsWith(".dll"))
                            {
                                IListExtensions.Lanravia_AddNotNull<MetadataReference>(_allBaseMetadataReferences, GetMetadataReferenceByPath(FileHelper.MapPath(path)));
                            }
                            else
                            {
                                IListExtensions.Lanravia_AddNotNull<MetadataReference>(_allBaseMetadataReferences, GetMetadataReferenceByName((path)));
                            }
                        }
                    }

                    var compilation = CSharpCompilation
                        .Create(fileName)
                        .WithOptions(new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary))
                        .AddReferences(_allBaseMetadataReferences)
                        .AddSyntaxTrees(syntaxTree);

                    // Emit writes the assembly image into ms. On success the position is rewound
                    // to 0 so the caller reads from the start. On failure the diagnostics in
                    // result are dropped and null is returned.
                    EmitResult result = compilation.Emit(ms);

                    if (result.Success)
                    {
                        ms.Position = 0;
                        return ms;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception while parsing, gathering references or emitting also yields null.
                return null;
            }
        }

        /// <summary>
        /// 创建一个通用的程序集DLL
        /// </summary>
        /// <param name="filePath">应用程序下可以直接/,也可以写相对路径</param>
        /// <param name="fileName"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        public static bool CreatDLL(string filePath, string fileName, string code)
        {
            return CreatDLL(filePath, fileName, code, null);
        }

        /// <summary>
        /// 创建一个通用的程序集DLL
        /// </summary>
        /// <param name="filePath">应用程序下可以直接/,也可以写相对路径</param>
        /// <param name="fileName"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        public static bool CreatDLL(string filePath, string fileName, string code, IList<string> AssembliesPath)
        {
            // True only when the compilation emitted successfully. A compile error and an
            // exception both give false.
            var result = CreatDLLResult(filePath, fileName, code, AssembliesPath);
            if (result != null && result.Success)
            {
                return true;
            }
            return false;
        }

        static EmitResult CreatDLLResult(string filePath, string fileName, string code, IList<string> AssembliesPath)
        {
            try
            {
                SyntaxTree syntaxTree = CSharpSyntaxTree.ParseText(code);
                List<MetadataReference> _allBaseMetadataReferences = new List<MetadataReference>();
                _allBaseMetadataReferences.AddRange(GetBaseMetadataReferences());
                if (AssembliesPath != null)
                {
                    foreach (var path in AssembliesPath)
                    {
                        if (path.ToLower().EndsWith(".dll"))
                        {
                            IListExtensions.Lanravia_AddNotNull<MetadataReference>(_allBaseMetadataReferences, GetMetadataReferenceByPath(FileHelper.MapPath(path)));
                        }
                        else
                        {
                            IListExtensions.Lanravia_AddNotNull<MetadataReference>(_allBaseMetadataReferences, GetMetadataReferenceByName((path)));
                        }
                    }
                }
                var compilation = CSharpCompilation
                    .Create(fileName)
                    .WithOptions(new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary))
                    .AddReferences(_allBaseMetadataReferences)
                    .AddSyntaxTrees(syntaxTree);
                // The output file goes to FileHelper.MapPath of filePath combined with fileName,
                // and fileName also names the compilation.
                string fullFileName = FileHelper.Combine(filePath, fileName);

                var result = compilation.Emit((FileHelper.MapPath(fullFileName)));

                return result;
            }
            catch
            {
                return null;
            }
        }

        static MetadataReference GetMetadataReferenceByName(string assemblyName)
        {
            MetadataReference metadataReference = null;
            try
            {
                // The named assembly is loaded into the current process and referenced by its file
                // location. Any failure to load it or read that file returns null.
                metadataReference =
                MetadataReference.CreateFromFile(Assembly.Load(assemblyName).Location);
            }
            catch
            {
                metadataReference = null;
            }
            return metadataReference;
        }

        /// <summary>
        /// Follows the same null-on-failure rule as GetMetadataReferenceByName, but for a file
        /// path.
        /// </summary>
        static MetadataReference GetMetadataReferenceByPath(string assemblyPath)
        {
            MetadataReference metadataReference = null;
            try
            {
                metadataReference =
                MetadataReference.CreateFromFile(assemblyPath);
            }
            catch
            {
            }
            return metadataReference;
        }

        static IList<MetadataReference> GetBaseMetadataReferences()
        {
            // The set is built only when the cache returns null. While it stays cached under this
            // key, assemblies loaded later are not referenced.
            IList<MetadataReference> _defaultBaseMetadataReferences = CacheHelper.Get<IList<MetadataReference>>("EvalHeplerGetBaseAssemblyNames");
            if (_defaultBaseMetadataReferences == null)
            {
                _defaultBaseMetadataReferences = new List<MetadataReference>();
                var BaseAssemblyNames = GetBaseAssemblyNames();
                if (BaseAssemblyNames != null)
                {
                    foreach (var assemPath in BaseAssemblyNames)
                    {
                        // True marks an assembly name to load, and false marks a file path to
                        // read.
                        if (assemPath.Value)
                        {
                            IListExtensions.Lanravia_AddNotNull<MetadataReference>(_defaultBaseMetadataReferences, GetMetadataReferenceByName(assemPath.Key));
                        }
                        else
                        {
                            IListExtensions.Lanravia_AddNotNull<MetadataReference>(_defaultBaseMetadataReferences, GetMetadataReferenceByPath(assemPath.Key));
                        }
                    }
                }
                CacheHelper.Set("EvalHeplerGetBaseAssemblyNames", _defaultBaseMetadataReferences);
            }
            return _defaultBaseMetadataReferences;
        }

        /// <summary>
        /// Collects the reference set as a map from path or name to a flag. It takes each assembly
        /// from AssemblyHelper.GetAllAssemblies by its mapped file location, then each assembly
        /// those reference by name. A key appears only once however many assemblies share it.
        /// </summary>
        static Dictionary<string, bool> GetBaseAssemblyNames()
        {
            Dictionary<string, bool> BaseAssemblyNames = new Dictionary<string, bool>();
            var loadedAssemblies = AssemblyHelper.GetAllAssemblies();
            if (loadedAssemblies != null)
            {
                foreach (var assemblyItem in loadedAssemblies)
                {
                    IDictionaryExtensions.Lanravia_AddOrCover<string, bool>(BaseAssemblyNames, FileHelper.MapPath(assemblyItem.Location), false);
                    var refs = assemblyItem.GetReferencedAssemblies();
                    if (refs != null)
                    {
                        foreach (var refAssembly in refs)
                        {
                            IDictionaryExtensions.Lanravia_AddOrCover<string, bool>(BaseAssemblyNames, refAssembly.Name, true);
                        }
                    }
                }
            }
            // These are added even when GetAllAssemblies returns null, so compiled snippets still
            // get the assemblies this library depends on.
            var lanraviaRefAssemblys = typeof(EvalHelper).Assembly.GetReferencedAssemblies();
            if (lanraviaRefAssemblys != null)
            {
                foreach (var refAssembly in lanraviaRefAssemblys)
                {
                    IDictionaryExtensions.Lanravia_AddOrCover<string, bool>(BaseAssemblyNames, refAssembly.Name, true);
                }
            }
            return BaseAssemblyNames;
        }
        #endregion
    }
}
