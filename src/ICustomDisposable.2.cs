using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Lanravia
{
    /// <summary>
    /// Disposed and OnDisposed let holders check for or react to disposal.
    /// </summary>
    public interface ICustomDisposable : IDisposable
    {
        /// <summary>
        /// Excluded from XML and data-contract serialization, so it never round-trips.
        /// </summary>
        [XmlIgnore()]
        [IgnoreDataMember()]
        bool Disposed { get; }

        event EventHandler OnDisposed;
    }
}
