/*
 * Checks the information pages, admin sign-in, and that admin pages and admin-only posts have no
 * effect without the admin session. It also checks product images, product update and delete, and
 * saving categories and brands. Admin work goes through Site.Admin on its own client, while plain
 * Site instances act as visitors who are not signed in.
 */
using System.Text.RegularExpressions;

public class InfoAndAdminTests
{
    [Fact]
    public void InformationPagesAreServedInTheLayout()
    {
        var site = new Site();
        Assert.Contains("customer service", site.Get("Home/contact"));
        Assert.Contains("Shipping information", site.Get("Info/ShippingInfo"));
        var contact = site.Get("Account/ContactByCustomer");
        Assert.Contains("customer service", contact);
        // The contact page reached through Account also carries the customer layout's cart summary
        // and a link to admin sign-in.
        Assert.Matches("Cart: \\d+ items, total", contact);
        Assert.Contains("href=\"/Admin/AdminLogin\"", contact);
    }

    [Fact]
    public void AdminSignsInOnlyWithTheRightPassword()
    {
        // Each attempt uses a fresh Site, so the first attempt's session cannot make the second
        // look signed in.
        var home = new Site().Post("Admin/Login", ("UserName", "admin"), ("Password", "admin"));
        Assert.Contains("Autheticated", home);
        Assert.Contains("/Products/ViewHistory", home);
        var back = new Site().Post("Admin/Login", ("UserName", "admin"), ("Password", "wrong"));
        Assert.Contains("Wrong Username or Password", back);
        Assert.Contains("Admin sign-in", back);
    }

    [Fact]
    public void AdminPagesAreEmptyWithoutTheAdminSession()
    {
        var site = new Site();
        // Without the admin session these pages must answer with an empty body; a redirect would
        // have been followed and given the target page's text instead.
        Assert.Equal("", site.Get("Products/AddProducts"));
        Assert.Equal("", site.Get("Products/ViewProducts"));
        Assert.Equal("", site.Get("Admin/AdminHome"));
        Assert.Equal("", site.Get("Products/ViewHistory"));
        var admin = Site.Admin();
        var name = Site.Unique("Phone");
        var id = admin.AddProduct(name, "Phones", "Nokia", "100");
        var other = Site.Unique("Other");
        // A visitor tries to rename the product, add a product, a category and a brand under the
        // name other; the checks below show none of these took effect.
        site.Post("Products/UpdateConfirm/" + id, ("Name", other), ("Cat", "Phones"), ("Bran", "Nokia"), ("Description", "new"), ("Price", "1"));
        site.Post("Products/SaveProduct", ("Name", other), ("Cat", "Phones"), ("Bran", "Nokia"), ("Description", "new"), ("Price", "1"));
        site.Post("Products/saveCtegory", ("Name", other));
        site.Post("Products/saveBrand", ("Name", other));
        Assert.Contains(name, admin.Get("Products/ViewProducts"));
        Assert.DoesNotContain(other, admin.Get("Products/ViewProducts") + admin.Get("Products/returnCategories") + admin.Get("Products/returnBrands"));
    }

    [Fact]
    public void AddedProductIsListedWithItsImage()
    {
        var admin = Site.Admin();
        var name = Site.Unique("Phone");
        var id = admin.AddProduct(name, "Phones", "Nokia", "120");
        var index = new Site().Get("");
        // The home page must show an img tag right before the product's detail link, followed by
        // its price 120; the captured src is then fetched.
        var image = Regex.Match(index, "<img src=\"([^\"]+)\"[^>]*/>\\s*<a href=\"/Home/DetailProduct/" + id + "\">" + name + "</a> 120");
        Assert.True(image.Success);
        // The served file must match, byte for byte, what AddProduct uploaded.
        Assert.Equal(new byte[] { 0xFF, 0xD8, 1, 2, 3 }, admin.GetBytes(image.Groups[1].Value));
        // The detail page names the stored file Img_ followed by digits and _0, so a match on
        // Img_7_0 gives the path Images/uploads/Img_7_0.html, which must answer 404.
        var page = admin.Get("Home/DetailProduct/" + admin.AddProduct(Site.Unique("Phone"), "Phones", "Nokia", "120", image: ".html"));
        Assert.Equal(System.Net.HttpStatusCode.NotFound, admin.Open("Images/uploads/Img_" + Regex.Match(page, "Img_(\\d+)_0").Groups[1].Value + "_0.html").StatusCode);
    }

    [Fact]
    public void ProductIsUpdatedAndDeleted()
    {
        var admin = Site.Admin();
        var name = Site.Unique("Phone");
        var id = admin.AddProduct(name, "Phones", "Nokia", "100");
        Assert.Contains("value=\"" + name + "\"", admin.Get("Products/Update/" + id));
        var list = admin.Post("Products/UpdateConfirm/" + id, ("Name", name + "X"), ("Cat", "Phones"), ("Bran", "Nokia"), ("Description", "new"), ("Price", "150.5"));
        Assert.Contains(name + "X</a> 150.5", list);
        Assert.Contains("new", new Site().Get("Home/DetailProduct/" + id));
        // The renamed product's name starts with name, so this also shows that the renamed entry
        // is gone from the list Delete returns.
        Assert.DoesNotContain(name, admin.Get("Products/Delete/" + id));
    }

    [Fact]
    public void CategoriesAndBrandsAreSavedAndListed()
    {
        var admin = Site.Admin();
        var category = Site.Unique("Category");
        var brand = Site.Unique("Brand");
        Assert.Contains("Category added sucessfully", admin.Post("Products/saveCtegory", ("Name", category)));
        Assert.Contains("Brand added Sucessfully", admin.Post("Products/saveBrand", ("Name", brand)));
        Assert.Contains("\"Name\":\"" + category + "\"", admin.Get("Products/returnCategories"));
        // returnBrands answers with JSON objects carrying Id and Name; the new brand's Id is read
        // from it to open ViewBrand.
        var id = Regex.Match(admin.Get("Products/returnBrands"), "\"Id\":(\\d+),\"Name\":\"" + brand + "\"").Groups[1].Value;
        Assert.Contains("Brand " + brand, admin.Get("Products/ViewBrand/" + id));
    }
}
