/*
 * Record with an id plus a nullable Cid, Pid and date.
 */
namespace MvcApplication4.Models
{
    using System;

    public class History
    {
        public int Id { get; set; }
        public Nullable<int> Cid { get; set; }
        public Nullable<int> Pid { get; set; }
        public Nullable<System.DateTime> Date { get; set; }
    }
}
