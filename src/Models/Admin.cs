/*
 * Admin account record holding a numeric id, user name and password.
 */
namespace MvcApplication4.Models
{
    public class Admin
    {
        public int Id { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
