/*
 * Contract for customer account operations as declared: adding and saving Customer records,
 * verfyCustomer lookup from two strings, product listings by category, brand or price, id lookup,
 * and saving History entries.
 */
using System;
using System.Web;
using System.Collections.Generic;
namespace MvcApplication4.Models
{
    public interface IAccountExtended
    {
        bool addCustomerInfo(Customer c);
        void saveCustomer(Customer c);
        Customer verfyCustomer(String n, String p);
        List<Product> getProductsList();
        List<Product> getProductListByCategory(String category);
        List<Product> getProductListByBrand(String brand);
        List<Customer> getAllCustomersList();
        Product findProduct(int id);
        void saveHistory(History h);
        List<Product> searchProductByPrice(double sprice);
    }
}
