/*
 * Wraps any handler delegate so it can be called late-bound with one object argument. The sync
 * form just calls it; the async form calls it and blocks until the returned Task finishes.
 */
using System;
using System.Threading.Tasks;

namespace Lanravia
{
    /// <summary>
    /// 提供函数基类
    /// </summary>
    public abstract class SubscribeDelegate
    {
        /// <summary>
        /// 方法处理器
        /// <para>Delegate.DynamicInvoke 方法的文档中所述，如果此 Delegate 包装的方法由于异常而终止，则出现 TargetInvocationException Exception。通过检查 TargetInvocationException.InnerException 属性可以访问原始异常。</para>
        /// </summary>
        public Delegate Handler { get; private set; }

        protected SubscribeDelegate(Delegate handler)
        {
            this.Handler = handler;
        }

        /// <summary>
        /// 调用处理器
        /// </summary>
        /// <param name="data"></param>
        public abstract void Invoke(object data);

    }



    /// <summary>
    /// 同步处理器
    /// </summary>
    public class SyncSubscribeDelegate : SubscribeDelegate
    {
        public SyncSubscribeDelegate(Delegate handler) : base(handler) { }

        public override void Invoke(object data)
        {
            // DynamicInvoke checks the argument count and type at run time and wraps any exception
            // from the handler in TargetInvocationException.
            this.Handler.DynamicInvoke(data);
        }
    }

    /// <summary>
    /// 异步处理器
    /// </summary>
    public class AsyncSubscribeDelegate : SubscribeDelegate
    {
        public AsyncSubscribeDelegate(Delegate handler) : base(handler) { }

        /// <summary>
        /// The handler must return a Task. GetResult blocks the calling thread and rethrows a
        /// faulted task's exception directly, without an AggregateException wrapper.
        /// </summary>
        public override void Invoke(object data)
        {
            ((Task)this.Handler.DynamicInvoke(data)).GetAwaiter().GetResult();
        }
    }
}
