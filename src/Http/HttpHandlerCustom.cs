/*
 * A DelegatingHandler that adds no behavior and passes each request to the given inner handler.
 */
using System.Net.Http;

namespace Lanravia
{
    /// <summary>
    /// HttpClient使用的自定义消息处理器，把请求交给内部处理器
    /// </summary>
    public class HttpHandlerCustom : DelegatingHandler
    {
        public HttpHandlerCustom(HttpMessageHandler innerHandler) : base(innerHandler)
        {
        }
    }
}
