/*
 * Renders an MVC partial view to a string outside a normal request. It builds a separate
 * HttpContext whose response writes into a StringBuilder, wraps that in a controller context and a
 * ViewContext, and then calls RenderPartial.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Routing;

namespace Lanravia
{
    public class HtmlViewRendererHelper
    {
        /// <summary>
        /// Only supplies the IView that the ViewContext constructor requires. RenderPartial locates
        /// the partial by name, so Render is not called on this path.
        /// </summary>
        class FakeView : IView
        {
            public void Render(ViewContext viewContext, TextWriter writer)
            {
                throw new NotImplementedException();
            }
        }
        /// <summary>
        /// 给视图传入数据,将视图转化为字符串返回
        /// </summary>
        /// <param name="viewName"></param>
        /// <param name="viewData"></param>
        /// <returns></returns>
        public static string RenderViewToString(string viewName, object viewData)
        {
            // Partial views are served from resources in this assembly under
            // "Lanravia.Web.ControlViews".
            HostingEnvironment.RegisterVirtualPathProvider(new EmbeddedResourceVirtualPathProvider(Assembly.GetExecutingAssembly(), "Lanravia.Web.ControlViews"));
            StringBuilder sb = new StringBuilder();
            using (var writer = new StringWriter(sb))
            {
                LayUIController controller = new LayUIController();

                var responseWriter = new HttpResponse(writer);

                var ownerHttpContext = new HttpContext(
                    (HttpContext.Current == null ? new HttpRequest(null, "http://localhost", null) : HttpContext.Current.Request)
                    , responseWriter);

                controller.ControllerContext = new ControllerContext();
                // The view engines use this route value when searching view locations.
                controller.ControllerContext.RouteData.Values.Add("controller", "LayUIController");

                ControllerContext fakeControllerContext = new ControllerContext(new HttpContextWrapper(ownerHttpContext), controller.ControllerContext.RouteData, controller);

                HttpContext actualContext = HttpContext.Current;
                // HttpContext.Current is swapped for the rendering so that code in the view
                // reading it sees this context. The finally block restores the caller's context
                // even if rendering throws.
                HttpContext.Current = ownerHttpContext;
                try
                {
                    using (ViewPage page = new ViewPage())
                    {
                        // viewData reaches the partial as its model, while the ViewContext's own
                        // view data stays an empty dictionary.
                        new HtmlHelper(CreateViewContext(writer, fakeControllerContext), page).RenderPartial(viewName, viewData);
                    }
                }
                finally
                {
                    HttpContext.Current = actualContext;
                }
            }
            return sb.ToString();
        }


        static ViewContext CreateViewContext(TextWriter responseWriter, ControllerContext fakeControllerContext)
        {
            return new ViewContext(fakeControllerContext, new FakeView(), new ViewDataDictionary(), new TempDataDictionary(), responseWriter);
        }
    }
}
