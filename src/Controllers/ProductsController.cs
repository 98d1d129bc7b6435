/*
 * Runs the admin back office for the catalogue: adding, editing and deleting products, adding
 * categories and brands, and listing or settling order history. Most actions first test the
 * session "AdminName" set by AdminController and return null, an empty response, when it is
 * absent. The category and brand form pages, ViewBrand and the two JSON list actions skip that
 * test. Data goes through the injected product repository, except the category and brand lists,
 * which query the entity context directly.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MvcApplication4.Models;

namespace MvcApplication4.Controllers
{
    public class ProductsController : Controller
    {
        public IProductExtended productrepo;
        
        public ProductsController(IProductExtended i)
        {
            this.productrepo = i;
        }
        public ActionResult AddProducts()
        {
            if (Session["AdminName"] != null)
            {
                return View();
            }

            return null;
        }

        [HttpPost]
        public ActionResult SaveProduct(FormCollection formCollection)
        {
            if (Session["AdminName"] == null)
            {
                return null;
            }

            Product p = new Product();

            // Each field is read by name from the request. "Cat" and "Bran" carry the category and
            // brand strings.
            p.Name = Request["Name"];
            p.Category1 = Request.Form["Cat"];
            p.Brand1 = Request.Form["Bran"];


            p.Description = Request["Description"];
            // double.Parse throws on an empty or non-numeric Price, so the request fails before
            // any file or row is saved.
            p.Price = double.Parse(Request["Price"]);

            for (int i = 0; i < Request.Files.Count; i++)
            {
                // Path is set on every pass, before the extension check, so it keeps the value
                // from the last file even when that file is skipped. With no files, Path stays
                // unset.
                int id = productrepo.getId();
                p.Path = id.ToString();
                HttpPostedFileBase file = Request.Files[i];
                // Only these four extensions are saved, compared in lower case. Skipped files
                // still use up an index i, so saved names can have gaps, e.g. Img_7_0.jpg and
                // Img_7_2.png for id 7.
                if (!new[] { ".jpg", ".jpeg", ".png", ".gif" }.Contains(System.IO.Path.GetExtension(file.FileName).ToLower()))
                {
                    continue;
                }
                file.SaveAs(Server.MapPath("~/Images/uploads/Img_" + p.Path + "_" + i + System.IO.Path.GetExtension(file.FileName)));

            }
            // The product row is written only after the image files are on disk.
            productrepo.addProductToDB(p);
            TempData["message"] = "Product Added Sucessfully";
            return RedirectToAction("AddProducts", "Products");
        }

        public ActionResult ViewProducts()
        {

            if (Session["AdminName"] != null)
            {
                return View(productrepo.returnProductList());
            }
            return null;

        }



        public ActionResult Update(int id)
        {

            if (Session["AdminName"] != null)
            {
                Product p = productrepo.getProductInfo(id);

                return View(p);
            }

            return null;
        }

        [HttpPost]
        public ActionResult UpdateConfirm(int id)
        {
            if (Session["AdminName"] == null)
            {
                return null;
            }

            
            // The stored product is loaded and only its editable fields are overwritten, so Id and
            // Path keep their saved values and the images are not touched.
            Product p = productrepo.getProductInfo(id);
            
           p.Name = Request["Name"];
           p.Category1 = Request.Form["Cat"];
           p.Brand1 = Request.Form["Bran"];
          
           
           p.Description = Request["Description"];
           p.Price = double.Parse(Request["Price"]);

            productrepo.saveProduct(p);
            return RedirectToAction("ViewProducts");
        }


        public ActionResult Delete(int id)
        {

            if (Session["AdminName"] != null)
            {
                productrepo.deleteProduct(id);

                return RedirectToAction("ViewProducts", "Products");
            }

            return null;
        }


        public ActionResult AddCategory()
        {
            return View();
        }

        [HttpPost]
        public ActionResult saveCtegory(Category c)
        {
            if (Session["AdminName"] == null)
            {
                return null;
            }


            productrepo.saveCategory(c);
            TempData["message"] = "Category added sucessfully";
            return RedirectToAction("AddCategory");

        }


        public ActionResult AddBrand()
        {
            return View();
        }

        [HttpPost]
        public ActionResult saveBrand(Brand b)
        {
            if (Session["AdminName"] == null)
            {
                return null;
            }


            productrepo.saveBrand(b);
            TempData["message"] = "Brand added Sucessfully";
            return RedirectToAction("AddBrand");

        }

        //  VIEW BRANDS

        public ActionResult ViewBrand(int id)
        {
            return View(productrepo.findProduct(id));
        }



        // BINDING DROP DOWN LIST

        public JsonResult returnCategories()
        {
            // ToList loads the rows before the context is disposed, so the JSON is built from
            // objects already in memory.
            Database1Entities d = new Database1Entities();
            List<Category> t = d.Categories.ToList();
            d.Dispose();

            return Json(t, JsonRequestBehavior.AllowGet);

        }

        public JsonResult returnBrands()
        {
            Database1Entities d = new Database1Entities();
            List<Brand> t = d.Brands.ToList();
            d.Dispose();

            return Json(t, JsonRequestBehavior.AllowGet);
        }


        // VIEWING HISTORY


        public ActionResult ViewHistory()
        {
            if (Session["AdminName"] == null)
            {
                return null;
            }

            return View(productrepo.returnHistoryList());
        }

        public ActionResult DeleteOrder(int id)
        {

            if (Session["AdminName"] != null)
            {
                // What deleting or delivering does to the order row is left to the repository.
                // Both actions then return to the history list.
                productrepo.deleteProductOrder(id);

                return RedirectToAction("ViewHistory", "Products");
            }

            return null;
        }

        public ActionResult DeliverOrder(int id)
        {

            if (Session["AdminName"] != null)
            {
                productrepo.deliverProductOrder(id);
                TempData["message"] = "Product delivered";
                return RedirectToAction("ViewHistory", "Products");
            }

            return null;
        }
    }
}
