/*
 * Entity for one product row, with nullable foreign keys and price, image bytes or a path, and
 * text copies of category and brand names.
 */
namespace MvcApplication4.Models
{
    using System;
    using System.Collections.Generic;
    
    public class Product
    {
        public Product()
        {
            // Starts Histories empty so callers can add entries without a null check.
            this.Histories = new HashSet<History>();
        }
    
        public int Id { get; set; }
        public Nullable<int> Cid { get; set; }
        public Nullable<int> Bid { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Nullable<double> Price { get; set; }
        public byte[] Image { get; set; }
        public string Path { get; set; }
        /// <summary>
        /// Category1 and Brand1 are text, separate from Cid and Bid; HomeExtended filters on them.
        /// </summary>
        public string Category1 { get; set; }
        public string Brand1 { get; set; }
    
        public virtual Brand Brand { get; set; }
        public virtual Category Category { get; set; }
        public virtual ICollection<History> Histories { get; set; }
    }
}
