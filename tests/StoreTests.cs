/// <summary>
/// Checks storefront browsing and search through both the Home and Account controllers, using two
/// fresh products per test. The two share a unique tag but differ in category, brand, price and
/// description. TwoProducts creates them in an admin session, and Lists requires a page to link the
/// expected product while not mentioning the other at all. Category, brand and price pages are
/// posted with the field submit and name search with search. The 987654 price only has to appear.
/// The detail test reads the cheap product's id from the home page and checks its fields, including
/// an image name ending in _0.jpg.
/// </summary>
public class StoreTests
{
    // Two products of their own categories, brands and prices; what each page lists is checked against both.
    static (string First, string Second, string Tag) TwoProducts()
    {
        var admin = Site.Admin();
        var tag = Site.Unique("");
        admin.AddProduct("Cheap" + tag, "CatA" + tag, "BrandA" + tag, "1.5", "small " + tag);
        admin.AddProduct("Dear" + tag, "CatB" + tag, "BrandB" + tag, "987654");
        return ("Cheap" + tag, "Dear" + tag, tag);
    }

    static void Lists(string page, string shown, string hidden)
    {
        Assert.Contains(">" + shown + "</a>", page);
        Assert.DoesNotContain(hidden, page);
    }

    [Theory]
    [InlineData("Home")]
    [InlineData("Account")]
    public void BrowsesByCategoryAndBrand(string controller)
    {
        var (first, second, tag) = TwoProducts();
        var site = new Site();
        Lists(site.Post(controller + "/CategoryDetail", ("submit", "CatA" + tag)), first, second);
        Lists(site.Post(controller + "/CategoryDetail", ("submit", "CatB" + tag)), second, first);
        Lists(site.Post(controller + "/BrandDetails", ("submit", "BrandA" + tag)), first, second);
        Lists(site.Post(controller + "/BrandDetails", ("submit", "BrandB" + tag)), second, first);
    }

    [Theory]
    [InlineData("Home")]
    [InlineData("Account")]
    public void SearchesByNameAndPrice(string controller)
    {
        var (first, second, _) = TwoProducts();
        var site = new Site();
        Assert.Equal(System.Net.HttpStatusCode.OK, site.Open(controller + "/Search").StatusCode);
        Lists(site.Post(controller + "/SearchProduct", ("search", first)), first, second);
        Lists(site.Post(controller + "/SearchProduct", ("search", second)), second, first);
        Assert.Contains("action=\"/" + controller + "/SearchPrice\"", site.Post(controller + "/SearchProductByPrice"));
        Lists(site.Post(controller + "/SearchPrice", ("submit", "1.5")), first, second);
        Assert.Contains(second, site.Post(controller + "/SearchPrice", ("submit", "987654")));
    }

    [Fact]
    public void ShowsProductDetail()
    {
        var (first, _, tag) = TwoProducts();
        var id = System.Text.RegularExpressions.Regex.Match(new Site().Get(""), "DetailProduct/(\\d+)\">" + first + "<").Groups[1].Value;
        var detail = new Site().Get("Home/DetailProduct/" + id);
        foreach (var field in new[] { first, "small " + tag, "Price: 1.5", "CatA" + tag, "BrandA" + tag, "_0.jpg" })
            Assert.Contains(field, detail);
    }
}
