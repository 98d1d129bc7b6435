/*
 * Checks an administrator's user name and password against the Admins table.
 */
using System;
using System.Linq;
using System.Web;


namespace MvcApplication4.Models
{
    public class AdminExtended : IAdminExtended
    {
        public bool LoginChecker(string username, string password)
        {
            using (Database1Entities ob = new Database1Entities())
            {
                // The name lookup runs in the database. The Equals checks below repeat it in .NET,
                // case-sensitively, so only an exact name and password pass.
                Admin am = ob.Admins.FirstOrDefault(x => x.UserName == username);
                if (am == null)
                {
                    return false;
                }
                if (am.UserName.Equals(username) && am.Password.Equals(password))
                {
                    return true;
                }

            }
            return false;
        }
    }
}
