/*
 * Validation rules for customer sign-up: all five fields are required, so an empty one fails model
 * validation with that field's message.
 */
using System.ComponentModel.DataAnnotations;

namespace MvcApplication4.Models
{
    public class CustomerMetaData
    {
        [Required]
        public string Name { get; set; }
        [Required]
        public string Adderss { get; set; }
        [Required]
        public string Phone { get; set; }
        [Required]
        public string Email { get; set; }
        [Required]
        public string Password { get; set; }
    }
}
