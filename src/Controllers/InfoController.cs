/*
 * Serves the static shipping information page, with no model or state.
 */
using System.Web;
using System.Web.Mvc;

namespace MvcApplication4.Controllers
{
    public class InfoController : Controller
    {
        // GET: /Info/

        public ActionResult ShippingInfo()
        {
            return View();
        }

    }
}
