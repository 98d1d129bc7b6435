using System;
using System.Linq;
using System.Web;

namespace MvcApplication4.Models
{
    public class AdminExtended : IAdminExtended
    {
        public bool LoginChecker(String username, String password)
        {
            using (Database1Entities dbm = new Database1Entities())
            {
                var result = dbm.Admins.Where(x => x.Username.Equals(username) && x.Password.Equals(password));
                return result.Any();
            }
          
        }
    }
}
