/*
 * Stores callbacks in a two-level concurrent map, first by tag and then by key. AddSubscriber
 * creates a tag's inner map on first use. Accept calls every callback under a tag with the same
 * object.
 */
using System.Collections.Concurrent;

namespace Lanravia
{
    /// <summary>
    /// 订阅者集合：按标签分组，每个标签下按键保存接收委托
    /// </summary>
    public class SubscriberCollection
    {
        private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, AcceptDelegate<object>>> subscribers = new ConcurrentDictionary<string, ConcurrentDictionary<string, AcceptDelegate<object>>>();

        /// <summary>
        /// 清空
        /// </summary>
        public void Clear()
        {
            subscribers.Clear();
        }

        /// <summary>
        /// 添加订阅者，同一标签下同键的订阅者会被替换
        /// </summary>
        public void AddSubscriber(string tag, string key, AcceptDelegate<object> accept)
        {
            // Setting through the indexer means a repeated key replaces the earlier callback; a
            // null tag or key throws from ConcurrentDictionary.
            subscribers.GetOrAdd(tag, t => new ConcurrentDictionary<string, AcceptDelegate<object>>())[key] = accept;
        }

        /// <summary>
        /// 把数据发给该标签下的所有订阅者
        /// </summary>
        public void Accept(string tag, object subject)
        {
            ConcurrentDictionary<string, AcceptDelegate<object>> list;
            // The null check avoids the exception TryGetValue throws for a null key; an unknown
            // tag does nothing.
            if (tag != null && subscribers.TryGetValue(tag, out list))
            {
                // If a callback throws, the callbacks after it in this loop are not called.
                foreach (var accept in list.Values)
                {
                    accept(subject);
                }
            }
        }
    }
}
