/*
 * Decides who is logged in by matching the UserState cookie's UserName and Password values against
 * a row of Users. CheckLogin counts any positive UserID as logged in. A missing cookie or an
 * unmatched pair both give an empty M_UserInfo with UserID 0.
 */
using System.Data.SqlClient;
using System.Web;
using EvreTix.Model;
using EvreTix.SQLDAL;

namespace EvreTix.BLL
{
    /// <summary>
    /// 登录状态：Cookie "UserState" 的 UserName 与 Password 对应表 Users 的一行
    /// </summary>
    public class B_User
    {
        public bool CheckLogin()
        {
            return GetLogin().UserID > 0;
        }

        /// <summary>
        /// 未登录时返回空的用户信息
        /// </summary>
        public M_UserInfo GetLogin()
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies["UserState"];
            if (cookie == null) return new M_UserInfo();
            // Missing cookie values are null, which SqlHelper sends as SQL NULL, so no row
            // matches. If several rows match, only the first is used.
            return SqlHelper.GetModel<M_UserInfo>(SqlHelper.ExecuteTable("select UserID, UserName from Users where UserName=@name and UserPwd=@pwd",
                new SqlParameter("name", cookie["UserName"]), new SqlParameter("pwd", cookie["Password"])));
        }
    }
}
