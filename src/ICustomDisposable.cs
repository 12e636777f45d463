using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace Lanravia
{
    /// <summary>
    /// 回收资源接口
    /// Disposed and OnDisposed let holders check for or react to disposal.
    /// </summary>
    public interface ICustomDisposable : IDisposable
    {
        /// <summary>
        /// 判断是否已经被回收
        /// Excluded from XML and data-contract serialization, so it never round-trips.
        /// </summary>
        [XmlIgnore()]
        [IgnoreDataMember()]
        bool Disposed { get; }

        /// <summary>
        ///( 记录当前回收事件函数；
        /// 在执行Dispose函数之后执行；
        /// 并不是触发之后执行；
        /// 不要捕获异常，保留原执行流程；
        /// )
        /// </summary>
        event EventHandler OnDisposed;
    }
}
