/*
 * Entity class for a customer row, with validation metadata from CustomerMetaData and a collection
 * of that customer's History rows.
 */
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace MvcApplication4.Models
{
    [MetadataType(typeof(CustomerMetaData))]
    public class Customer
    {
        public Customer()
        {
            // Starting with an empty set lets code add history without a null check.
            this.Histories = new HashSet<History>();
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public string Adderss { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }

        public virtual ICollection<History> Histories { get; set; }
    }
}
