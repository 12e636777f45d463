using System.Web.Http;
using System.Web.SessionState;

namespace Lanravia.Models
{
    /// <summary>
    /// API控制器
    /// </summary>
    [ApiExceptionFilter]
    public class MyApiController : ApiController, IRequiresSessionState
    {
    }
}
