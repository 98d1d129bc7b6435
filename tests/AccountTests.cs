/*
 * Drives the customer side of the running site: sign-up with name availability and required-field
 * checks, sign-in and sign-out, and a cart that checks out into orders the admin delivers and
 * deletes. Each test works under names from Site.Unique, because registering a name twice is
 * refused and accounts and products from earlier runs remain.
 */
using System.Text.RegularExpressions;

public class AccountTests
{
    /// <summary>
    /// Builds the five fields RegisterCustomer reads, named as CustomerMetaData spells them
    /// (Adderss included); every customer gets the password "secret", which SignedIn relies on.
    /// </summary>
    static (string, string)[] Customer(string name) =>
        new[] { ("Name", name), ("Adderss", "1 Main St"), ("Phone", "555"), ("Email", name + "@example.com"), ("Password", "secret") };

    /// <summary>
    /// The path of the last request after redirects were followed, so a test can tell which page a
    /// post ended on.
    /// </summary>
    static string Path(HttpResponseMessage response) => response.RequestMessage!.RequestUri!.AbsolutePath;

    /// <summary>
    /// Registers and signs in a fresh customer on its own Site, whose cookies then carry that
    /// session; the page after sign-in must show an empty cart.
    /// </summary>
    static Site SignedIn(string name)
    {
        var site = new Site();
        site.Post("Account/RegisterCustomer", Customer(name));
        Assert.Contains("Cart: 0 items", site.Post("Account/AuthenticateCustomer", ("Name", name), ("Password", "secret")));
        return site;
    }

    [Fact]
    public void SignsUpAndRefusesEmptyFieldsAndRepeats()
    {
        var site = new Site();
        var name = Site.Unique("ann");
        Assert.Contains("\"User available\"", site.Get("Account/checkUser?name=" + name));
        Assert.Contains("User registered sucessfully", site.Post("Account/RegisterCustomer", Customer(name)));
        Assert.Contains("\"User alredy Exists\"", site.Get("Account/checkUser?name=" + name));
        Assert.Contains("User Already exists", site.Post("Account/RegisterCustomer", Customer(name)));
        // Repeats a valid form with only Phone emptied, so the required-field message can only
        // come from that field, and the sign-up page must be shown again.
        var empty = site.Post("Account/RegisterCustomer", Customer(Site.Unique("bob")).Select(f => f.Item1 == "Phone" ? ("Phone", "") : f).ToArray());
        Assert.Contains("The Phone field is required.", empty);
        Assert.Contains("Sign up", empty);
    }

    [Fact]
    public void SignsInOnlyWithTheRightPasswordAndSignsOut()
    {
        var name = Site.Unique("cy");
        var site = new Site();
        site.Post("Account/RegisterCustomer", Customer(name));
        Assert.Contains("Wrong Username OR Password", site.Post("Account/AuthenticateCustomer", ("Name", name), ("Password", "nope")));
        // Send keeps the whole response, so the page a right password redirects to can be checked.
        Assert.Equal("/Account/IndexCustomer", Path(site.Send("Account/AuthenticateCustomer", ("Name", name), ("Password", "secret"))));
        Assert.Equal("/", Path(site.Open("Account/Signout")));
    }

    [Fact]
    public void CartChecksOutIntoOrdersThatTheAdminDeliversAndDeletes()
    {
        var admin = Site.Admin();
        var one = admin.AddProduct(Site.Unique("One"), "Phones", "Nokia", "10");
        var two = admin.AddProduct(Site.Unique("Two"), "Phones", "Nokia", "20.5");
        var three = admin.AddProduct(Site.Unique("Three"), "Phones", "Nokia", "5");
        var site = SignedIn(Site.Unique("dee"));
        Assert.Contains("added to your Cart sucessfully", site.Get("Account/AddToCart/" + one));
        site.Get("Account/AddToCart/" + two);
        site.Get("Account/AddToCart/" + three);
        // Another customer signing in between the adds and the check shows that this cart is left
        // untouched by a second session.
        SignedIn(Site.Unique("eve")).Get("Account/SignIn");
        // The three prices give 10 + 20.5 + 5 = 35.5; removing the 20.5 product next leaves 10 + 5
        // = 15.
        Assert.Contains("Cart: 3 items, total 35.5", site.Get("Account/MyAccount"));
        var cart = site.Get("Account/delete/" + two);
        Assert.Contains("Cart: 2 items, total 15", cart);
        // The closing quote keeps an id such as 12 from matching inside a longer id such as 123 in
        // a remaining delete link.
        Assert.DoesNotContain("delete/" + two + "\"", cart);
        Assert.Contains("Thank you for shopping", site.Post("Account/Checkout"));
        // Each history row is read as order id in the first cell and product id in the third, with
        // the middle cell skipped; only this test's products are kept, mapped from product id to
        // order id.
        var orders = Regex.Matches(admin.Get("Products/ViewHistory"), "<td>(\\d+)</td><td>\\d+</td><td>(\\d+)</td>")
            .Where(m => new[] { one, two, three }.Contains(int.Parse(m.Groups[2].Value)))
            .ToDictionary(m => int.Parse(m.Groups[2].Value), m => m.Groups[1].Value);
        // Only one and three may appear, because two left the cart before checkout; sorting the
        // keys makes the check independent of row order.
        Assert.Equal(new[] { one, three }, orders.Keys.Order());
        Assert.Contains("Product delivered", admin.Get("Products/DeliverOrder/" + orders[one]));
        var left = admin.Get("Products/DeleteOrder/" + orders[three]);
        // After one order is delivered and the other deleted, the admin's remaining list links to
        // neither of them.
        Assert.DoesNotContain("DeleteOrder/" + orders[one] + "\"", left);
        Assert.DoesNotContain("DeleteOrder/" + orders[three] + "\"", left);
    }
}
