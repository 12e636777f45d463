/*
 * Declares an MVC controller class with no members beyond what Controller provides.
 */
using System.Web.Mvc;

namespace Lanravia
{
    public class LayUIController : Controller
    {
    }
}
