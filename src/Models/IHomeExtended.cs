/*
 * Contract that HomeExtended implements: listing products, filtering by category text, brand text,
 * name fragment or maximum price, and lookup by id.
 */
using System;
using System.Web;
using System.Collections.Generic;
namespace MvcApplication4.Models
{
    public interface IHomeExtended
    {
        List<Product> getProductList();
        List<Product> getProductWithCategory(String category);
        List<Product> getProductWithBrand(String brand);
        Product findProduct(int id);
        List<Product> searchProduct(String pname);
        List<Product> searchProductByPrice(double sprice);
    }
}
