/*
 * Reads and writes the BaikeEdit table of edit records and drafts through SqlHelper, in the same
 * way as B_Baike. Properties of M_BaikeEdit map to same-named columns.
 */
using System.Data;
using System.Data.SqlClient;
using EvreTix.Model.Message;
using EvreTix.SQLDAL;

namespace EvreTix.BLL.Message
{
    public class B_BaikeEdit
    {
        public DataTable Sel(string where, string order, SqlParameter[] parameters)
        {
            return SqlHelper.Select("BaikeEdit", where, order, parameters);
        }

        public M_BaikeEdit SelReturnModel(int id)
        {
            // An unknown id gives an empty model with ID 0.
            return SqlHelper.GetModel<M_BaikeEdit>(Sel("ID=@id", "", new[] { new SqlParameter("id", id) }));
        }

        public bool UpdateByID(M_BaikeEdit model)
        {
            // True when at least one row with model.ID changed.
            return SqlHelper.UpdateByID("BaikeEdit", model);
        }

        public int insert(M_BaikeEdit model)
        {
            return SqlHelper.Insert("BaikeEdit", model);
        }
    }
}
