using System;
using System.Linq;
using System.Web;
using System.Data.Entity;
using System.Collections.Generic;

namespace MvcApplication4.Models
{
    public class AccountExtended : IAccountExtended
    {
        public bool addCustomerInfo(Customer c)
        {
            Database1Entities des = new Database1Entities();
            var result = des.Customers.Where(x => x.Username.Equals(c.Username));
            if (result.Any())
            {
                return false;
            }
            else
            {
                des.Customers.Add(c);
                des.SaveChanges();
                return true;
            }
        }
        public void saveCustomer(Customer c)
        {
            using(Database1Entities dbm = new Database1Entities())
            {
                Customer c1 = dbm.Customers.Find(c.Id);
                c1.Name = c.Name;
                c1.Dateofbirth = c.Dateofbirth;
                c1.Gender = c.Gender;
                c1.Email = c.Email;
                c1.Phone = c.Phone;
                c1.Username = c.Username;
                c1.Password = c.Password;
                dbm.SaveChanges();
            }
        }

        public Customer verfyCustomer(string n, string p)
        {
            Database1Entities dbm = new Database1Entities();
            try
            {
                var customer = dbm.Customers.Where(x => x.Username.Equals(n) && x.Password.Equals(p)).FirstOrDefault();
                return customer;
            }
            finally
            {
                dbm.Dispose();
            }
         
        }

        public List<Product> getProductsList()
        {
            using (Database1Entities dbm = new Database1Entities())
            {
                List<Product> productList = dbm.Products.ToList();
                return productList;
            }
        }

        public List<Product> getProductListByCategory(string category)
        {
            using (Database1Entities dbm = new Database1Entities())
            {
                List<Product> list = dbm.Products.Where(x => x.Category1.Equals(category)).ToList();
                return list;
            }
        }

        public List<Product> getProductListByBrand(string brand)
        {
            using (Database1Entities dbm = new Database1Entities())
            {
                List<Product> list = dbm.Products.Where(x => x.Brand1.Equals(brand)).ToList();
                return list;
            }
        }

        public List<Product> searchProductByPrice(double sprice)
        {
            using (Database1Entities dbm = new Database1Entities())
            {
                List<Product> lst = dbm.Products.Where(x => x.Price < sprice || x.Price == sprice).ToList();
                return lst;
            }
        }

        public List<Customer> getAllCustomersList()
        {
            using (Database1Entities dbm =new Database1Entities())
            {
                List<Customer> customers = dbm.Customers.ToList();
                return customers;
            }
        }

        public Product findProduct(int id)
        {
            using (Database1Entities dbm = new Database1Entities())
            {
                Product p = dbm.Products.Find(id);
                return p;
            }
        }

        public void saveHistory(History h)
        {
            using (Database1Entities dbm = new Database1Entities())
            {
                dbm.Histories.Add(h);
                dbm.SaveChanges();
            }
        }
    }
}
