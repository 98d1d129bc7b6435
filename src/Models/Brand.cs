/*
 * Brand record with a numeric id and a name.
 */
namespace MvcApplication4.Models
{
    public class Brand
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
