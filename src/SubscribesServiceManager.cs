/*
 * Holds the global subscriber registry and fills it by reflection. Each concrete type that
 * AssemblyHelper reports for ISubscriber is instantiated and registered under its subject tag and
 * its own key. The static constructor does this on first use, and ResetSubscribers clears and
 * refills the registry under a lock. TagHelper provides the tag, a type's full name, which
 * publishers and subscribers share so that they match.
 */
using System;
using System.Collections.Generic;

namespace Lanravia
{
    /// <summary>
    /// 订阅管理
    /// </summary>
    public class SubscribesServiceManager
    {
        /// <summary>
        /// 订阅者集合
        /// </summary>
        public static readonly SubscriberCollection Subscribers = new SubscriberCollection();        
        private static object lockObj = new object();

        static SubscribesServiceManager()
        {
            ResetSubscribers();           
        }
        public static void ResetSubscribers()
        {
            // The lock makes concurrent resets run one at a time.
            lock (lockObj)
            {
                Subscribers.Clear();
                foreach (var subscriber in GetSubscribers())
                {
                    Subscribers.AddSubscriber(subscriber.GetTagName(), subscriber.GetKey(), subscriber.GetAcceptDelegate());
                }
            }
        }

        /// <summary>
        /// 获取订阅者集合
        /// </summary>
        /// <returns></returns>
        private static IList<ISubscriber> GetSubscribers()
        {
            var subscribers = new List<ISubscriber>();
            var typeList = AssemblyHelper.GetItemClassTypes(typeof(ISubscriber));
            if (typeList != null)
            {
                foreach (var type in typeList)
                {
                    // Abstract types and interfaces are skipped because they cannot be
                    // instantiated.
                    if (!type.IsAbstract && !type.IsInterface)
                    {
                        ISubscriber instance = AssemblyHelper.CreateInstance<ISubscriber>(type);
                        subscribers.Add(instance);
                    }
                }
            }
            return subscribers;
        }
    }

    /// <summary>
    /// 辅助类
    /// </summary>
    public static class TagHelper
    {
        /// <summary>
        /// 获取标记名称
        /// </summary>
        /// <param name="subjectType"></param>
        /// <returns></returns>
        public static string GetTagName(Type subjectType)
        {
            // FullName includes the namespace, e.g. "Lanravia.Foo", so classes with the same name
            // in different namespaces get different tags.
            return subjectType.FullName;
        }
    }
}
