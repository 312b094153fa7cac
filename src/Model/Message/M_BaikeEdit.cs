/*
 * Mirrors one BaikeEdit row, a submitted edit or a saved draft of an entry, mapped by property
 * name to columns.
 */
using System;

namespace EvreTix.Model.Message
{
    public class M_BaikeEdit
    {
        public int ID { get; set; }
        public string Tittle { get; set; }
        public int UserId { get; set; }
        public string UserName { get; set; }
        public DateTime EditTime { get; set; }
        public string Contents { get; set; }
        public string Btype { get; set; }
        public string Extend { get; set; }
        public string Reference { get; set; }
        /// <summary>
        /// 0 for a submitted edit, -3 for a saved draft, as the tests check.
        /// </summary>
        public int Status { get; set; }
        /// <summary>
        /// The reason the editor gives, posted as txtWhy.
        /// </summary>
        public string Why { get; set; }
    }
}
