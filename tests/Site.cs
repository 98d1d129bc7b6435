/*
 * Gives tests one HttpClient per simulated browser against the site at a fixed local address, each
 * with its own cookies, so sessions never cross between instances. Every call blocks on Result.
 * Admin signs in with fixed credentials, and AddProduct posts the multipart product form before
 * reading the new id back. Parallel test runs are turned off because all tests share one running
 * site and its data.
 */
global using Xunit;
using System.Net;
using System.Text.RegularExpressions;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// A browser's view of the running site: one cookie jar (session and TempData), redirects followed.
public class Site
{
    public const string Address = "http://127.0.0.1:8080/";
    readonly HttpClient client = new(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Address) };

    /// <summary>
    /// Appends the first 8 hex characters of a new Guid, so "ann" becomes "ann" plus eight
    /// characters; StoreTests passes "" to get a bare tag.
    /// </summary>
    public static string Unique(string name) => name + Guid.NewGuid().ToString("N")[..8];

    public HttpResponseMessage Open(string url) => client.GetAsync(url).Result;

    public string Get(string url) => Open(url).Content.ReadAsStringAsync().Result;

    public HttpResponseMessage Send(string url, params (string, string)[] fields) =>
        client.PostAsync(url, new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)))).Result;

    public string Post(string url, params (string, string)[] fields) => Send(url, fields).Content.ReadAsStringAsync().Result;

    public string Post(string url, MultipartFormDataContent form) => client.PostAsync(url, form).Result.Content.ReadAsStringAsync().Result;

    public byte[] GetBytes(string url) => client.GetByteArrayAsync(url).Result;

    public static Site Admin()
    {
        var admin = new Site();
        admin.Post("Admin/Login", ("UserName", "admin"), ("Password", "admin"));
        return admin;
    }

    // Adds a product through the admin pages and gives its id, read from the product list.
    public int AddProduct(string name, string category, string brand, string price, string description = "about it", string image = ".jpg")
    {
        // The image part always carries the same five bytes, and its file name is the product name
        // plus the given extension; image tests compare against these bytes.
        var form = new MultipartFormDataContent
        {
            { new StringContent(name), "Name" }, { new StringContent(category), "Cat" }, { new StringContent(brand), "Bran" },
            { new StringContent(description), "Description" }, { new StringContent(price), "Price" },
            { new ByteArrayContent(new byte[] { 0xFF, 0xD8, 1, 2, 3 }), "image", name + image },
        };
        Assert.Contains("Product Added Sucessfully", Post("Products/SaveProduct", form));
        // Takes the digits of the DetailProduct link whose text is exactly name, so
        // DetailProduct/42">Phone< gives 42; if nothing matches, the group is empty and int.Parse
        // throws.
        return int.Parse(Regex.Match(Get("Products/ViewProducts"), "DetailProduct/(\\d+)\">" + name + "<").Groups[1].Value);
    }
}
