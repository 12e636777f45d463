/*
 * Provides one shared MySqlDataContext per web request, or one stored in CallContext outside a
 * request, and loads the service mappings each context is built with. GetWriteContext looks the
 * context up in HttpContext.Items when a request is present and in CallContext otherwise, creating
 * and storing one on first use. ReadContext and WriteContext both return it, so reads and writes
 * in one scope go through the same object. MySystemDataServiceInit's static constructor runs Init,
 * which fills Mappings with an instance of each concrete service type and then calls ConnCreate on
 * the write context.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Dynamic;
using System.Linq.Expressions;
 
using System.Runtime.Remoting.Messaging;
 
namespace Lanravia.MySystemData
{
    /// <summary>
    /// 数据服务基类，提供按调用上下文共享的数据上下文
    /// </summary>
    public class MySystemDataServiceBase:MyDataHelperAbstract
    {
        //由于 CallContext只支持继承自MarshalByRefObject的类型和标记为Serializable的类，所以此处被声明为可序列化类.
        [Serializable]
        public class MyDataReadContext
        {
            public MySqlDataContext _Context;
            public MySqlDataContext Context
            {
                get { return _Context; }
                set { _Context = value; }
            }
        }
        //由于 CallContext只支持继承自MarshalByRefObject的类型和标记为Serializable的类，所以此处被声明为可序列化类.
        [Serializable]
        public class MyDataWriteContext
        {
            public MySqlDataContext _Context ;//读写类
            public MySqlDataContext Context
            {
                get { return _Context; }
                set { _Context = value; }
            }
        }

        /// <summary>
        /// 读操作使用的数据上下文（与写操作共用）
        /// </summary>
        public static MySqlDataContext ReadContext
        {
            get
            {
                // Returns the same object as WriteContext, so within one request or call context
                // there is a single context for reading and writing.
                return GetWriteContext();
            }
        }
        public static MySqlDataContext WriteContext
        {
            get {
                return GetWriteContext();
            }       
        }
        /// <summary>
        /// 获取当前调用上下文中的数据上下文，不存在时创建
        /// </summary>
        /// <returns></returns>
        private static MySqlDataContext GetWriteContext()
        {
            // The key must match the one passed to SetData below. Data stored with
            // CallContext.SetData is not copied to new threads, so outside a request each thread
            // builds its own context.
            // Mono 的线程池线程跨请求保留 CallContext：请求内的上下文放在 HttpContext.Items，每个请求一个
            var items = System.Web.HttpContext.Current?.Items;
            // The CallContext value is read first but replaced by the HttpContext.Items entry
            // whenever a request is present, even if that entry is null, so inside a request a
            // context stored in CallContext is never returned.
            MyDataWriteContext mydatawrite = (MyDataWriteContext)CallContext.GetData("MySystemDataServiceBase_MyDataWriteContext");
            if (items != null)
            {
                mydatawrite = (MyDataWriteContext)items["MySystemDataServiceBase_MyDataWriteContext"];
            }
            if (mydatawrite == null)
            {
                mydatawrite = new MyDataWriteContext();
                // Building a context reads MySystemDataServiceInit.Mappings, which runs that
                // class's static initialisation on first use.
                mydatawrite.Context = new MySqlDataContext(DataHelper.ConnectionString, MySystemDataServiceInit.Mappings);
                if (items != null)
                {
                    // Stored where it was looked up, so later calls in the same request or call
                    // context return this instance.
                    items["MySystemDataServiceBase_MyDataWriteContext"] = mydatawrite;
                }
                else
                {
                    CallContext.SetData("MySystemDataServiceBase_MyDataWriteContext", mydatawrite);
                }
            }
            return mydatawrite.Context;
        }
    }

    /// <summary>
    /// 初始化
    /// 数据库类型
    /// </summary>
    public static class MySystemDataServiceInit
    {
        private static bool isInit;
       static MySystemDataServiceInit()
        {
            // The static constructor runs once per application domain; isInit only records that
            // Init has completed, and a direct call to Init rebuilds Mappings.
            if (!isInit)
            {
                Init();
                isInit = true;
            }
        }
        /// <summary>
        /// 获取程序集合
        /// </summary>
        public static System.Collections.Generic.IList<MyDataHelperAbstract> Mappings { get; private set; }
        /// <summary>
        /// 程序集合初始化
        /// </summary>
        public static void Init()
        {
            // Each returned type that is not abstract, generic or an interface is created through
            // its parameterless constructor and cast to MySystemDataServiceBase; a type lacking
            // such a constructor or not deriving from it makes Init throw.
            IList<System.Type> entityTypeList = AssemblyHelper.GetItemClassTypes(typeof(MySystemDataServiceBase));
            Mappings = new List<MyDataHelperAbstract>();
            if (entityTypeList != null)
            {
                foreach (System.Type entityType in entityTypeList)
                {
                    if (!entityType.IsAbstract && !entityType.IsGenericType && !entityType.IsInterface)
                    {
                        MySystemDataServiceBase instance = (MySystemDataServiceBase)System.Activator.CreateInstance(entityType);
                        Mappings.Add(instance);
                    }
                }
            }
            // Must come after Mappings is assigned, because WriteContext builds its context from
            // Mappings, and on this path the context is created while the static constructor is
            // still running.
            MySystemDataServiceBase.WriteContext.ConnCreate();
        }
        /// <summary>
        /// 枚举类型必须加此 方法
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="p"></param>
        /// <returns></returns>
        public static T HasEnumColumnType<T>(this T p)
     where T : System.Data.Entity.ModelConfiguration.Configuration.PrimitivePropertyConfiguration
        {
            // Returns the configuration unchanged, as IsUnicode and HasDefaultValue do; of these
            // four extensions only IsRequired can alter the mapping.
            return p;
        }
        /// <summary>
        /// 标记编码方式，不改变配置
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="p"></param>
        /// <param name="isUnicode"></param>
        /// <returns></returns>
        public static T IsUnicode<T>(this T p, bool? isUnicode)
     where T : System.Data.Entity.ModelConfiguration.Configuration.PrimitivePropertyConfiguration
        {
            return p;
        }

        /// <summary>
        /// 是否为必填
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="p"></param>
        /// <param name="isRequired"></param>
        /// <returns></returns>
        public static T IsRequired<T>(this T p, bool isRequired)
     where T : System.Data.Entity.ModelConfiguration.Configuration.PrimitivePropertyConfiguration
        {
            // With true it calls the library's own parameterless IsRequired and casts back to T so
            // chained calls keep the caller's type; with false the property is left as already
            // configured, not made optional.
            if (isRequired)
            {
                return (T)p.IsRequired();
            }
            return p;
        }
        /// <summary>
        /// 标记默认值，不改变配置
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="p"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static T HasDefaultValue<T>(this T p, object defaultValue)
     where T : System.Data.Entity.ModelConfiguration.Configuration.PrimitivePropertyConfiguration
        {
            return p;
        }


    }
}
