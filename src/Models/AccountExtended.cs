/*
 * Provides customer-side data access over the Entity Framework context Database1Entities. Each
 * method opens its own context in a using block, runs one query or save, and disposes the context
 * before returning. Customer lookups load the whole Customers table and compare in memory with
 * exact, case-sensitive string equality, while the product filters run as database queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using MvcApplication4.Models;

namespace MvcApplication4.Models
{
    public class AccountExtended : IAccountExtended
    {
        public bool addCustomerInfo(Customer c)
        {

            using (Database1Entities ob = new Database1Entities())
            {
                var db = from aDB in ob.Customers.ToList()
                         select aDB;

                foreach (Customer tempC in db)
                {
                    // The result is true only when all four fields match one stored row. Any
                    // single difference, such as another phone number, counts as a new customer.
                    if (tempC.Name.Equals(c.Name) &&
                        tempC.Email.Equals(c.Email) &&
                        tempC.Phone.Equals(c.Phone) &&
                        tempC.Adderss.Equals(c.Adderss))
                    {
                        return true;
                    }
                }

                return false;
            }
        }


        public void saveCustomer(Customer c)
        {
            using (Database1Entities ob = new Database1Entities())
            {
                ob.Customers.Add(c);
                ob.SaveChanges();
            }
        }

        public List<Customer> getAllCustomersList()
        {

            using (Database1Entities ob = new Database1Entities())
            {
                // ToList runs inside the using block, so the rows are loaded before the context is
                // disposed.
                return ob.Customers.ToList();
            }
        }

        public Customer verfyCustomer(string n, string p)
        {

            using (Database1Entities ob = new Database1Entities())
            {
                List<Customer> lob = ob.Customers.ToList();

                foreach (Customer tempC in lob)
                {
                    // Returns the first customer whose name and password both match, or null when
                    // none does, which AccountController treats as a failed sign-in.
                    if (tempC.Name.Equals(n) && tempC.Password.Equals(p))
                    {
                        return tempC;
                    }
                }
                return null;
            }
        }

        //  LIST OF PRODUCTS

        public List<Product> getProductsList()
        {
            using (Database1Entities ob = new Database1Entities())
            {
                return ob.Products.ToList();
            }
        }

        public List<Product> getProductListByCategory(string category)
        {
            using (Database1Entities ob = new Database1Entities())
            {
                // Equals here is translated to SQL, so whether the match is case-sensitive depends
                // on the database collation, not on .NET.
                var obProducts = ob.Products.Where(x => x.Category1.Equals(category));
                return obProducts.ToList();
            }
        }

        public List<Product> getProductListByBrand(string brand)
        {
            using (Database1Entities ob = new Database1Entities())
            {
                var varProducts = ob.Products.Where(x => x.Brand1.Equals(brand));
                return varProducts.ToList();
            }
        }

        //  DETAIL OF PRODUCT
        public Product findProduct(int id)
        {

            using (Database1Entities ob = new Database1Entities())
            {
                // Find returns null when no product has that key.
                return ob.Products.Find(id);
            }
        }


        //  SAVE HISTORY TO DATABASE

        public void saveHistory(History h)
        {
            using (Database1Entities ob = new Database1Entities())
            {
                ob.Histories.Add(h);
                ob.SaveChanges();
            }
        }

        //  SEARCH BY PRICE

        public List<Product> searchProductByPrice(Double sprice)
        {
            using (Database1Entities ob = new Database1Entities())
            {
                // The two conditions form an inclusive limit, so a price of 500 matches a limit of
                // 500. A null Price fails both comparisons and is left out.
                var varResult = (ob.Products.Where
                    (x => x.Price < sprice || x.Price == sprice)).ToList<Product>();


                return varResult;
            }
        }

    }
}
