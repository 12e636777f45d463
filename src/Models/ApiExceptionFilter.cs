/*
 * Turns any unhandled Web API action exception into a debug log entry and an HTTP 200 ResultModel.
 * The model has success false, code 0 and the exception message, so clients get a normal result
 * body instead of an error status.
 */
using System;
using System.Net.Http;
using System.Web.Http.Filters;

namespace Lanravia.Models
{
    /// <summary>
    /// API异常过滤
    /// </summary>
    public class ApiExceptionFilter : ExceptionFilterAttribute
    {

        /// <summary>
        /// 在执行引发未经处理的异常的操作方法后，由 ASP.NET MVC 框架调用。
        /// </summary>
        /// <param name="actionExecutedContext">操作执行的上下文。</param>
        public override void OnException(System.Web.Http.Filters.HttpActionExecutedContext actionExecutedContext)
        {
            string msg = actionExecutedContext.Exception.Message;
            LogHelper.DeBug(actionExecutedContext.Exception.Message + Environment.NewLine + actionExecutedContext.Exception.StackTrace);
            // The response is replaced before the base call runs, so the client receives this
            // model.
            actionExecutedContext.Response = actionExecutedContext.Request.CreateResponse(System.Net.HttpStatusCode.OK, new ResultModel(false, "base", 0L, msg, null, false));
            base.OnException(actionExecutedContext);
        }
    }
}
