/*
 * Declares a non-generic subscriber contract that supplies a tag name, a key and an AcceptDelegate
 * over object.
 */
namespace Lanravia
{
    /// <summary>
    /// 被观察者
    /// </summary>
    public interface ISubscriber
    {
        string GetTagName();
        string GetKey();
        AcceptDelegate<object> GetAcceptDelegate();
    }
}
