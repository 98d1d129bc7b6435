/*
 * Contract that ProductExtended implements: product create, read, update and delete, category and
 * brand creation and listing, and History listing and removal.
 */
using System.Web;
using System.Collections.Generic;
namespace MvcApplication4.Models
{
    public interface IProductExtended
    {
        void addProductToDB(Product p);
        Product getProductInfo(int id);
        void saveProduct(Product p);
        void deleteProduct(int id);
    
        List<Product> returnProductList();
        List<Category> returnCategoryList();
        List<Brand> returnBrandList();
        void saveCategory(Category c);
        void saveBrand(Brand b);
        List<History> returnHistoryList();
        int getId();
        void deleteProductOrder(int id);
        /// <summary>
        /// Despite its name, this returns a Brand found by brand key.
        /// </summary>
        Brand findProduct(int id);
        void deliverProductOrder(int id);
    }
    
}
