/*
 * Typed base for subscribers. GetTagName names the subject type being listened for, GetKey names
 * the subscriber's own class, and GetAcceptDelegate exposes an object-typed entry point. A payload
 * of the right runtime type goes to Accept; anything else goes to Error, which does nothing unless
 * overridden.
 */
using System;

namespace Lanravia
{
    /// <summary>
    /// 通过标签或类名订阅接收者抽象
    /// </summary>
    /// <typeparam name="TSubject"></typeparam>
    [Serializable]
    public abstract class ISubscriber<TSubject> : ISubscriber where TSubject : class, new()
    {
        /// <summary>
        /// 接收
        /// </summary>
        /// <param name="subject"></param>
        public abstract void Accept(TSubject subject);

        /// <summary>
        /// 获取键（订阅者类的名称）
        /// </summary>
        /// <returns></returns>
        public virtual string GetKey()
        {
            // Full name of the concrete subclass, not of the subject type.
            return TagHelper.GetTagName(GetType());
        }

        /// <summary>
        /// 获取订阅标签
        /// </summary>
        /// <returns></returns>
        public virtual string GetTagName()
        {
            return TagHelper.GetTagName(typeof(TSubject));
        }
        
        /// <summary>
        /// 获取参数类型的发布委托
        /// </summary>
        /// <returns></returns>
        public AcceptDelegate<object> GetAcceptDelegate()
        {
            // The delegate is bound to this instance, so whoever holds the delegate also keeps the
            // subscriber alive.
            return new AcceptDelegate<object>(func);
        }

        /// <summary>
        /// 当失败时调用
        /// </summary>
        /// <param name="subject"></param>
        public virtual void Error(object subject)
        {

        }

        private void func(object obj)
        {
            // null fails the is test, so a null payload reaches Error, not Accept.
            if (obj is TSubject)
            {
                Accept(obj as TSubject);
            }
            else
            {
                Error(obj);
            }
        }
    }

}
