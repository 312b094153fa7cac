/*
 * Reads and writes the Baike table of entries through SqlHelper. Sel passes a where clause, an
 * optional order and parameters to SqlHelper.Select, and the other queries build on Sel. Writes
 * map the properties of M_Baike onto same-named columns.
 */
using System.Data;
using System.Data.SqlClient;
using EvreTix.Model.Message;
using EvreTix.SQLDAL;

namespace EvreTix.BLL.Message
{
    public class B_Baike
    {
        public DataTable Sel(string where, string order, SqlParameter[] parameters)
        {
            return SqlHelper.Select("Baike", where, order, parameters);
        }

        public DataTable SelBy(string tittle, int status)
        {
            // Both conditions must hold. The order is empty, so when several rows match, the
            // database decides their order.
            return Sel("Tittle=@tittle and Status=@status", "", new[] { new SqlParameter("tittle", tittle), new SqlParameter("status", status) });
        }

        /// <summary>
        /// 该标题最新的词条
        /// </summary>
        public M_Baike SelByTittle(string tittle)
        {
            // GetModel keeps only the first row, so ordering by AddTime descending yields the
            // newest row with this title, whatever its Status. No match gives an empty model with
            // ID 0.
            return SqlHelper.GetModel<M_Baike>(Sel("Tittle=@tittle", "AddTime desc", new[] { new SqlParameter("tittle", tittle) }));
        }

        public bool UpdateByID(M_Baike model)
        {
            // True when at least one row with model.ID changed.
            return SqlHelper.UpdateByID("Baike", model);
        }

        public int insert(M_Baike model)
        {
            // Returns the number of rows written, not the new ID.
            return SqlHelper.Insert("Baike", model);
        }
    }
}
