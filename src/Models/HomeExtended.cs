/*
 * Read-only product queries: each method opens its own context, runs one query, materializes the
 * result and disposes the context before returning. Returned products carry their column values
 * only, with navigation properties left unloaded.
 */
using System;
using System.Linq;
using System.Web;
using System.Collections.Generic;
using System.Data.Entity;
namespace MvcApplication4.Models
{
    public class HomeExtended : IHomeExtended
    {

        public List<Product> getProductList() {
            using (Database1Entities dbm = new Database1Entities())
            {
                // ToList runs inside the using block; returning the query itself would execute
                // against a disposed context.
                return dbm.Products.ToList();
            }           
        }


        public List<Product> getProductWithCategory(String category)
        {
            Database1Entities dbm = new Database1Entities();
            try {
                // Matches the Category1 text column, not the Cid key; Equals becomes a SQL
                // equality test.
                var product = dbm.Products.Where(x => x.Category1.Equals(category));
                return product.ToList();
            } finally
            {
                dbm.Dispose();
            }
        }

        public List<Product> getProductWithBrand(String brand)
        {
            Database1Entities dbm = new Database1Entities();
            try
            {
                var product = dbm.Products.Where(x => x.Brand1.Equals(brand));
                return product.ToList();
            }
            finally
            {
                dbm.Dispose();
            }
        }

        public List<Product> searchProduct(String pname)
        {
            using (Database1Entities dbm = new Database1Entities()) {

                // Loads every product and filters in memory with ordinal, case-sensitive Contains:
                // pname "Shoe" finds "Red Shoe" but "shoe" does not. A product with a null Name
                // throws NullReferenceException.
                List<Product> productList = dbm.Products.ToList();
                List<Product> searchedpro = new List<Product>();
                foreach (Product p in productList)
                {
                    if (p.Name.Contains(pname))
                    {
                        searchedpro.Add(p);
                    }
                }
                return searchedpro;
            }
        }

        public List<Product> searchProductByPrice(double sprice)
        {
            Database1Entities dbm = new Database1Entities();
            try
            {
                // Keeps prices at or below sprice: for 20, prices 15 and 20 match, 20.5 does not.
                // A null Price fails both SQL comparisons, so that row is left out.
                List<Product> searchedpro = dbm.Products.Where(x => x.Price < sprice || x.Price == sprice).ToList();
               return searchedpro;
            }
            finally
            {
                dbm.Dispose();
            }
        }

        public Product findProduct(int id)
        {
            using (Database1Entities dbm = new Database1Entities()){
                // Find looks up by primary key and returns null when no product has this id.
                Product p = dbm.Products.Find(id);
                return p;
            }
        }
    }
}
