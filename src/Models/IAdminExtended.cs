/*
 * Declares one boolean check over a username and password pair.
 */
using System;
using System.Web;
namespace MvcApplication4.Models
{
    public interface IAdminExtended
    {
        bool LoginChecker(String username,String password);
    }
}
