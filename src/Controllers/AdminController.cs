/*
 * Handles administrator sign-in. The login POST checks the credentials through the injected
 * repository and, on success, stores the user name in the session under "AdminName", which admin
 * pages test before serving content.
 */
using System.Web;
using System.Web.Mvc;
using MvcApplication4.Models;

namespace MvcApplication4.Controllers
{
    public class AdminController : Controller
    {
       public IAdminExtended adminrepo;

        
        public AdminController(IAdminExtended i)
        {
            this.adminrepo = i;
        }
        public ActionResult AdminLogin()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Login()
        {
            string uname = Request["UserName"];
            string pword = Request["Password"];
           
            string message;           

        // A message goes into TempData in both outcomes, for the page the redirect leads to.
        if (adminrepo.LoginChecker(uname,pword))
            {
                Session["AdminName"] = uname;
                message = "Autheticated";
                TempData["message"] = message;
                return RedirectToAction("AdminHome");
            }

            message = "Wrong Username or Password";

                TempData["message"] = message;
                       
                return RedirectToAction("AdminLogin");
                    
        }
        public ActionResult AdminHome()
        {
            // Without an admin session the action returns null, which gives an empty response.
            if(Session["AdminName"] != null)
            {
                return View();
            }

            return null;
        }

    }
}
