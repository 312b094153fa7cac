/*
 * Mirrors one row of the Baike table. SqlHelper maps each property by name to a column, leaves out
 * ID on insert and uses ID as the update key.
 */
using System;

namespace EvreTix.Model.Message
{
    public class M_Baike
    {
        public int ID { get; set; }
        public string Tittle { get; set; }
        public int UserId { get; set; }
        public string UserName { get; set; }
        public DateTime AddTime { get; set; }
        public DateTime UpdateTime { get; set; }
        /// <summary>
        /// In the tests, entries with status 1 open for editing, 0 means pending, and 3 follows a
        /// submitted edit.
        /// </summary>
        public int Status { get; set; }
        public string Contents { get; set; }
        public string Reference { get; set; }
        public string Btype { get; set; }
        public string Extend { get; set; }
        public string Classification { get; set; }
        /// <summary>
        /// A new entry starts at 1, and each submitted edit adds 1.
        /// </summary>
        public int Editnumb { get; set; }
    }
}
