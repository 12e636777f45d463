/*
 * Declares a contract with a read-only title and a method that returns a redirect URL string.
 */
namespace Lanravia
{
    public interface IIPRedirectRouter
    {
        string Title { get; }
        /// <summary>
        /// 获取国家组装后的初始化的URL
        /// </summary>
        /// <returns></returns>
        string GetIPRedirectUrl();
    }
}
