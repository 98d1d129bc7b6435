/*
 * Handles the customer side of the shop: sign-up, sign-in, browsing and searching products, a
 * shopping cart kept in the session, and checkout into purchase history. State lives in the
 * ASP.NET session: "Username" marks a signed-in user, "Customer" holds a copy of that user's
 * record, and "Cart" holds the chosen products. POST actions put their input in TempData and
 * redirect to a GET action that reads it back, so each filter value lasts for one redirect. Most
 * pages also put the cart's item count and total in TempData for the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MvcApplication4.Models;


namespace MvcApplication4.Controllers
{
    public class AccountController : Controller
    {
        /// <summary>
        /// Both properties create and store their session object on first read, so callers never
        /// get null and see the same instance for the rest of the session.
        /// </summary>
        public Customer customer { get { return (Customer)(Session["Customer"] ?? (Session["Customer"] = new Customer())); } }
        public List<Product> list { get { return (List<Product>)(Session["Cart"] ?? (Session["Cart"] = new List<Product>())); } }
        private IAccountExtended accountrepo;
        

        public AccountController(IAccountExtended i)
        {
            this.accountrepo = i;
        }

        //  SIGN UP FOR NEW USERS
        public ActionResult Signup()
        {
                return View();
        }

        [HttpPost]
        public ActionResult RegisterCustomer(Customer c)
        {
            if (ModelState.IsValid)
            {
                // A true result means a stored customer matches on name, email, phone and address
                // together, so the form is sent back with a message and nothing is saved.
                if (accountrepo.addCustomerInfo(c))
                {
                    TempData["message"] = "User Already exists";
                    return RedirectToAction("Signup");
                }

                accountrepo.saveCustomer(c);
                TempData["UserRegistered"] = "User registered sucessfully. Please Login";
                
                return RedirectToAction("SignIn", "Account");
            }
            else
            {
                // The view is rendered directly rather than through a redirect, so the ModelState
                // errors stay available to display.
                return View("Signup"); 
            }
        }

        //  SIGN IN FOR CUSTOMER

        public ActionResult SignIn()
        {
            // Opening the sign-in page empties the cart, so items never carry over into a new
            // sign-in.
            list.Clear();
            return View();
        }

        [HttpPost]
        public ActionResult AuthenticateCustomer(Customer c)
        {
            string username = c.Name;
            string password = c.Password;
            Customer k = null;

            // On a match, the found record's fields are copied into the existing session Customer,
            // because the customer property has no setter and always returns the stored object.
            if ((k=accountrepo.verfyCustomer(username, password))!=null)
            {
                Session["Username"] = username;
                customer.Id = k.Id;
                customer.Name = k.Name;
                customer.Password = k.Password;
                customer.Phone = k.Phone;
                customer.Email = k.Email;
                customer.Adderss = k.Adderss;

                return RedirectToAction("IndexCustomer", "Account");
            }
            TempData["message"] = "Error ! Wrong Username OR Password";
            return RedirectToAction("SignIn");
            

        }

        //  SIGN OUT 

        public ActionResult Signout()
        {
            list.Clear();
            // Clearing Username is what AddToCart tests as signed out; the session Customer object
            // is left as it is.
            Session["Username"] = null;
            return RedirectToAction("Index", "Home");
        }


        //  AFTER SIGN IN PAGES OF CUSTOMER


        //  INDEX OF CUSTOMER

        public ActionResult IndexCustomer()
        {
            TempData["Items"] = list.Count;
            TempData["Total"] = totalBill();
            return View(accountrepo.getProductsList());
        }


        //  CONTACT BY CUSTOMER

        public ActionResult ContactByCustomer()
        {
            TempData["Items"] = list.Count;
            TempData["Total"] = totalBill();
            return View();
        }


        //  PRODUCT DETAIL BY CATEGORY

        public ActionResult CDetailCategory()
        {
            // This value is set by CategoryDetail. If the page is reached without that POST, for
            // example on a refresh after TempData was read, it is null.
            string category = (string)TempData["Category"];
            TempData["Items"] = list.Count;
            TempData["Total"] = totalBill();
            return View(accountrepo.getProductListByCategory(category));
        }

        [HttpPost]
        public ActionResult CategoryDetail(string submit)
        {

            // The value of the posted submit button is the category name.
            TempData["Category"] = submit;
            return RedirectToAction("CDetailCategory", "Account");
        }


        //  PRODUCT DETAIL BY BRAND

        public ActionResult CDetailBrand()
        {
            string brand = (string)TempData["Brand"];
            TempData["Items"] = list.Count;
            TempData["Total"] = totalBill();
            return View(accountrepo.getProductListByBrand(brand));

        }

        [HttpPost]
        public ActionResult BrandDetails(string submit)
        {
            TempData["Brand"] = submit;
            return RedirectToAction("CDetailBrand", "Account");
        }


        //  DETAIL OF PRODUCT

        public ActionResult DetailProduct(int id)
        {
            TempData["Items"] = list.Count;
            TempData["Total"] = totalBill();
            return View(accountrepo.findProduct(id));
        }


        //  ADD PRODUCT TO SHOPPING CART LIST

        public ActionResult AddToCart(int id)
        {

            // Without a signed-in user the action returns null, which MVC renders as an empty
            // response.
            if (Session["Username"] != null)
            {
                Product p = accountrepo.findProduct(id);

                // The cart stores product objects, so adding the same product twice gives two
                // entries, and its price counts twice in the total.
                list.Add(p);
                TempData["ProductAdded"] = p.Name + " added to your Cart sucessfully";

                return RedirectToAction("IndexCustomer", "Account");
            }


            return null;
        }


        //  SHOPPING CART PAGE

        public ActionResult MyAccount()
        {
            TempData["Items"] = list.Count;
            TempData["Total"] = totalBill();
            return View(list);
        }

        /// <summary>
        /// The sum starts at 0, not null. Nullable addition yields null once any Price is null, so
        /// prices 100, null and 50 give null.
        /// </summary>
        public double? totalBill()
        {
            double? amount = 0;
            for (int i = 0; i < list.Count; i++)
            {
                amount = amount + list[i].Price;
            }
            return amount;
        }

        [HttpPost]
        public ActionResult Checkout()
        {
                        
            // Each cart entry becomes one History row for the session customer's Id, saved in its
            // own call. A cart holding the same phone twice gives two rows with that Pid.
            for (int i = 0; i < list.Count; i++)
            {
                History h = new History();
                h.Cid = customer.Id;
                h.Pid = list[i].Id;
                h.Date = DateTime.Now;

                // SAVE TO DATABASE HISTORY
                accountrepo.saveHistory(h);
                
            }

            // The cart is emptied only after every row is saved, and the redirect lands on SignIn,
            // whose GET clears the cart again.
            list.Clear();
            TempData["ThanksShopping"] = "Thank you for shopping in Phone Villa Mr/Miss." + customer.Name
            + ". Please visit again.";            
            return RedirectToAction("SignIn", "Account");
                     
        }


        ////  SUBMIT BUTTON WILL DELETE FROM THE SHOPPING CART

        public ActionResult delete(int id)
        {

            Product p = accountrepo.findProduct(id);


            // Only the first entry with that Id is removed. The loop breaks at once because
            // continuing to enumerate a list after removing from it throws.
            foreach (Product tempProduct in list)
            {
                if (tempProduct.Id == id)
                {
                    list.Remove(tempProduct);
                    break;
                }

            }
            
            return RedirectToAction("MyAccount", "Account");
        }



        // AJAX TO FIND THAT WHETHER USER ALREADY EXISTS OR NOT

        public JsonResult checkUser(string name)
        {
            List<Customer> c = accountrepo.getAllCustomersList();

            // Names are compared exactly and case-sensitively across all customers, and a message
            // string is returned as JSON for the AJAX call.
            foreach (Customer tempC in c)
            {
                if (tempC.Name.Equals(name))
                {
                    return Json("User alredy Exists", JsonRequestBehavior.AllowGet);
                }
            }
                      
            return Json("User available", JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult SearchProduct()
        {
            string searchProduct = Request["search"];
            TempData["Search"] = searchProduct;

            return RedirectToAction("Search", "Account");
        }

        public ActionResult Search()
        {
            string search = (string)TempData["Search"];
            // A missing term becomes empty, and every name contains the empty string, so all
            // products match.
            search = search ?? "";
            
            // All products are loaded into memory and then filtered by a case-sensitive substring
            // match on Name.
            Database1Entities ob = new Database1Entities();
            List<Product> prOb = ob.Products.ToList();
            ob.Dispose();

            
            List<Product> prProduct = new List<Product>();

            foreach (Product pr in prOb)
            {
                if (pr.Name.Contains(search))
                {
                    prProduct.Add(pr);

                }
            }
            
            TempData["Items"] = list.Count;
            TempData["Total"] = totalBill();

            return View(prProduct);
        }

        [HttpPost]
        public ActionResult SearchProductByPrice()
        {
            // This View overload takes a view name and a master page name, so "Home" names a
            // master page, not a controller.
            return View("SearchPrice", "Home");
        }

        public ActionResult SearchPrice()
        {
            string bp = Request["submit"];
            Double varPrice = Convert.ToDouble(bp);

            return View("Search", accountrepo.searchProductByPrice(varPrice));
        }
    }
}
