/*
 * Admin-side data operations over products, categories, brands and History rows. Each method opens
 * a fresh context, does one lookup or write, calls SaveChanges when it changes data, and disposes
 * the context, so calls share no state.
 */
using System.Linq;
using System.Web;
using System.Collections.Generic;
using System.Data.Entity;
namespace MvcApplication4.Models
{
    public class ProductExtended : IProductExtended
    {
        public void addProductToDB(Product p)
        {
            using (Database1Entities dbm = new Database1Entities())
            {
                // Add marks p for insert; nothing is written until SaveChanges.
                dbm.Products.Add(p);
                dbm.SaveChanges();
            }
        }

        public Product getProductInfo(int id)
        {
            using (Database1Entities dbm = new Database1Entities()) {
                Product p = dbm.Products.Find(id);
                return p;
            }    


            }


        public void saveProduct(Product p)
        {
            using (Database1Entities dbm = new Database1Entities())
            {
                // Copies only five fields onto the tracked row, so Image, Path, Cid and Bid keep
                // their stored values. If no row has p.Id, Find returns null and the next line
                // throws NullReferenceException.
                Product p1 = dbm.Products.Find(p.Id);
                p1.Name = p.Name;
                p1.Price = p.Price;
                p1.Description = p.Description;
                p1.Category1 = p.Category1;
                p1.Brand1 = p.Brand1;
                dbm.SaveChanges();
            }
        }

        public void deleteProduct(int id)
        {
            using (Database1Entities dbm = new Database1Entities())
            {
                // A missing id yields null, and Remove then throws ArgumentNullException.
                Product p = dbm.Products.Find(id);
                dbm.Products.Remove(p);
                dbm.SaveChanges();
            }
        }

        public List<Product> returnProductList()
        {
            using (Database1Entities dbm = new Database1Entities())
            {
                return dbm.Products.ToList();
            }
        }

        public void saveCategory(Category c)
        {
            using (Database1Entities dbm = new Database1Entities())
            {
                // Inserts immediately; no duplicate check is made here.
                dbm.Categories.Add(c);
                dbm.SaveChanges();
            }
        }

        public void saveBrand(Brand b)
        {
            using (Database1Entities dbm = new Database1Entities())
            {
                dbm.Brands.Add(b);
                dbm.SaveChanges();
            }
        }


        public  List<Category> returnCategoryList()
        {
            using (Database1Entities dbm = new Database1Entities())
            {
                return dbm.Categories.ToList();
            }
        }

        public List<Brand> returnBrandList()
        {
            using (Database1Entities dbm = new Database1Entities())
            {
                return dbm.Brands.ToList();
            }
        }
       
        public List<History> returnHistoryList()
        {
            using (Database1Entities dbm = new Database1Entities())
            {
                return dbm.Histories.ToList();
            }
        }

        public int getId()
        {
            using (Database1Entities dbm = new Database1Entities())
            {
                // Loads every product row and returns the list's Count: with 7 products it returns
                // 7, whatever their Id values are.
                int temp = dbm.Products.Select(x => x).ToList().Count;
              
                return temp;
            }
        }

        public void deleteProductOrder(int id)
        { 
        using (Database1Entities dbm = new Database1Entities())
            {
                // Deletes the History row with this key, the same effect as deliverProductOrder.
                History h = dbm.Histories.Find(id);
                dbm.Histories.Remove(h);
                dbm.SaveChanges();
            }
        }

        public Brand findProduct(int id)
        {
            using (Database1Entities dbm = new Database1Entities())
            {
                // Looks up a Brand, not a Product, by its key; returns null when absent.
                Brand p = dbm.Brands.Find(id);
                return p;
            }
        }

        public void deliverProductOrder(int id)
        {
            using (Database1Entities dbm = new Database1Entities())
            {
                // Delivery deletes the History row outright, so no delivered state is kept.
                History h = dbm.Histories.Find(id);
                dbm.Histories.Remove(h);
                dbm.SaveChanges();
            }
        }

    }
}
