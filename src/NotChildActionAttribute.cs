using System.Reflection;
using System.Web.Mvc;

namespace WebUI
{
    /// <summary>
    /// Keeps a POST action from answering a child request: a partial rendered by RenderAction
    /// inside a page that answers a POST is requested with POST too, and must reach its GET action.
    /// </summary>
    public class NotChildActionAttribute : ActionMethodSelectorAttribute
    {
        public override bool IsValidForRequest(ControllerContext controllerContext, MethodInfo methodInfo)
        {
            return !controllerContext.IsChildAction;
        }
    }
}
