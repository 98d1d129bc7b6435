/*
 * Serves the public storefront for visitors who are not signed in: the product list, filtering by
 * category or brand, product details, and search by name or by maximum price, all through the
 * injected home repository. Filter and search POSTs put their value in TempData and redirect to a
 * GET action that reads it once.
 */
using System;
using System.Web;
using System.Web.Mvc;
using MvcApplication4.Models;

namespace MvcApplication4.Controllers
{
    public class HomeController : Controller
    {
        public IHomeExtended homerepo;
        public HomeController(IHomeExtended i)
        {
            this.homerepo = i;
        }
        public ActionResult Index()
        {
            return View(homerepo.getProductList());
        }

        public ViewResult contact()
        {
            return View();
        }


        //  PRODUCT DETAIL BY CATEGORY

        public ActionResult Details()
        {
            // This is null when the page is reached without the preceding POST, for example on a
            // refresh, because TempData was cleared after the earlier read.
            string category = (string)TempData["Category"];
            return View(homerepo.getProductWithCategory(category));
            
        }

        [HttpPost]
        public ActionResult CategoryDetail(string submit)
        {
            
            TempData["Category"] = submit;
            // MVC route matching ignores case, so "details" reaches the Details action.
            return RedirectToAction("details", "Home");
        }


        //  PRODUCT DETAIL BY BRAND

        public ActionResult Details1()
        {
            string brand = (string)TempData["Brand"];
            return View(homerepo.getProductWithBrand(brand));

        }

        [HttpPost]
        public ActionResult BrandDetails(string submit)
        {
            TempData["Brand"] = submit;
            return RedirectToAction("details1" , "Home");
        }


        //  DETAIL OF PRODUCT

        public ActionResult DetailProduct(int id)
        {
            return View(homerepo.findProduct(id));
        }

        [HttpPost]
        public ActionResult SearchProduct()
        {
            string searchProduct = Request["search"];
            TempData["Search"] = searchProduct;
            return RedirectToAction("Search", "Home");
        }

        public ActionResult Search()
        {
            
            string search = (string)TempData["Search"];
            // A null value becomes an empty string before it goes to the repository, and the
            // repository decides what an empty term matches.
            search = search ?? "";
            return View(homerepo.searchProduct(search));
            
            
        }


        [HttpPost]
        public ActionResult SearchProductByPrice()
        {
            // The second argument of this View overload is a master page name, not a controller.
            return View("SearchPrice", "Home");
        }

        public ActionResult SearchPrice()
        {
            string bp = Request["submit"];
            // An absent field converts to 0, and non-numeric text throws a FormatException.
            Double varPrice = Convert.ToDouble(bp);
            
            return View("Search",  homerepo.searchProductByPrice(varPrice));
        }

    }
} 
