/*
 * Entity Framework context over six tables, configured by the connection string entry named
 * Database1Entities; HomeExtended and ProductExtended open a new one per call and dispose it.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace MvcApplication4.Models
{
    public class Database1Entities : DbContext
    {
        public Database1Entities()
            : base("name=Database1Entities")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // This hook runs only if the model would be built code-first, so the exception stops
            // that path.
            throw new UnintentionalCodeFirstException();
        }

        public DbSet<Admin> Admins { get; set; }
        public DbSet<Brand> Brands { get; set; }
        public DbSet<Category> Categories { get; set; }
        public DbSet<Customer> Customers { get; set; }
        public DbSet<History> Histories { get; set; }
        public DbSet<Product> Products { get; set; }
    }
}
