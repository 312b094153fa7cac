/*
 * Serves a page for editing an article. On first load it looks up the newest active article whose
 * title comes from the query string and fills the edit boxes. It redirects away when the title is
 * missing or no article matches. Submitting writes the edited fields back to the article with
 * status 3 and a raised edit count, then updates or inserts the current user's edit record with
 * status 0. Saving only updates or inserts that edit record, with status -3. Two search buttons
 * redirect to the details or search pages.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

using EvreTix.BLL;
using EvreTix.Common;
using EvreTix.Model;
using EvreTix.BLL.Message;
using EvreTix.Model.Message;
using EvreTix.SQLDAL;

public partial class manage_GuestBook_BkAlter : System.Web.UI.Page
{
    /// <summary>
    /// These business and model objects are created with each page instance; the model fields are
    /// later overwritten by lookups during submit and save.
    /// </summary>
    protected B_Baike b_Baike = new B_Baike();
    protected M_Baike m_Baike = new M_Baike();
    protected B_User b_User = new B_User();
    protected M_UserInfo m_UserInfo = new M_UserInfo();
    protected B_BaikeEdit edit = new B_BaikeEdit();
    protected M_BaikeEdit medit = new M_BaikeEdit();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Setup runs only on the first request, so postbacks keep what the user typed in the boxes
        // instead of reloading it from the database.
        if (!IsPostBack)
        {
            if (b_User.CheckLogin())
            {
                user.Text = b_User.GetLogin().UserName;
            }
            string tittle = Request.QueryString["tittle"];
            // The title is the only lookup key; without one there is nothing to edit, so the page
            // sends the user to the list page.
            if (string.IsNullOrEmpty(tittle))
            {
                Response.Redirect("Baike.aspx");
                return;
            }

            Bind(tittle);
        }
    }
    protected void Bind(string tittle)
    {
        // The title is passed as a SQL parameter rather than spliced into the filter text.
        SqlParameter[] parameters = {
            new SqlParameter("key",tittle)
        };
        // Only rows with a status above zero qualify, and ordering by AddTime descending makes row
        // 0 the newest of several articles with the same title.
        DataTable dt = b_Baike.Sel(" Tittle =@key and (status>0)", " AddTime desc", parameters);
        if (dt.Rows.Count > 0)
        {
            lblTittle.Text = tittle;
            // A line break is put in front of the stored body before it is shown.
            code.Text = "<br/>" +dt.Rows[0]["Contents"].ToString();
            txtReference.Text = dt.Rows[0]["Reference"].ToString();
            txtBtype.Text = dt.Rows[0]["Btype"].ToString();
            txtExtend.Text = dt.Rows[0]["Extend"].ToString();
        }
        else
        {
            Response.Redirect("Search.aspx");
        }
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        if ((SafeSC.CheckData(Request["tittle"])) || (SafeSC.CheckData(Request["code"])))
        {
            function.WriteErrMsg("不安全");
        }
        if (b_User.CheckLogin())
        {
            m_UserInfo = b_User.GetLogin();
            // The article is reloaded by title so the update targets its stored ID; an edit count
            // of 4 is saved as 5.
            m_Baike = b_Baike.SelByTittle(Request.QueryString["tittle"]);
            m_Baike.Status = 3;
            m_Baike.Editnumb = m_Baike.Editnumb + 1;
            m_Baike.UpdateTime = DateTime.Now;
            m_Baike.Contents = code.Text;
            m_Baike.Reference = txtReference.Text;
            m_Baike.Btype = txtBtype.Text;
            m_Baike.Extend = txtExtend.Text;
            // Flag reflects only the article update; the edit record below is written whatever its
            // value.
            bool Flag = b_Baike.UpdateByID(m_Baike);

            string tittle = Request.QueryString["tittle"].ToString();
            SqlParameter[] parameters = {
            new SqlParameter("key",tittle),new SqlParameter("uid",m_UserInfo.UserID)
                    };
            // Keeps one edit record per title and user: a match is updated in place, using the
            // first row only; otherwise a new record is filled from the login and inserted.
            DataTable dt = edit.Sel("Tittle=@key and UserId=@uid", "", parameters);
            if (dt.Rows.Count > 0)
            {
                int id = Convert.ToInt32(dt.Rows[0]["ID"]);
                medit = edit.SelReturnModel(id);
                medit.EditTime = DateTime.Now;
                medit.Contents = Request["code"];
                medit.Btype = txtBtype.Text;
                medit.Extend = txtExtend.Text;
                medit.Reference = txtReference.Text;
                // Status 0 is the one value that differs from lbt_Save_Click's version of this
                // block.
                medit.Status = 0;
                medit.Why = txtWhy.Text;
                edit.UpdateByID(medit);
            }
            else
            {
                medit.Tittle = tittle;
                medit.UserId = m_UserInfo.UserID;
                medit.UserName = m_UserInfo.UserName;
                medit.EditTime = DateTime.Now;
                medit.Contents = Request["code"];
                medit.Btype = txtBtype.Text;
                medit.Reference = txtReference.Text;
                medit.Extend = txtExtend.Text;
                medit.Status = 0;
                medit.Why = txtWhy.Text;
                edit.insert(medit);
            }
            if (Flag)
            {
                function.WriteMessage("修改成功，等待审核......<br/>本页面10秒后自动关闭...也可点击这里手工[<a href='javascript:window.close();'>关闭</a>]", "/Guest/Baike/Default.aspx");
            }
            else
            {
                Response.Write("<script>alert('修改失败，请稍后再试！');</script>");
            }
        }
        else
        {
            // Guests are sent to the login page with a fixed return address.
            Response.Redirect("/User/Login.aspx?ReturnUrl=/Guest/Message/Edit.aspx");
        }
    }
    protected void btnEnter_Click(object sender, EventArgs e)
    {
        // Input that is blank after trimming does nothing; otherwise the title is URL-encoded for
        // the redirect.
        string tittle = txtAsk.Text.Trim();
        if (tittle != "")
        {
            // Any matching row leads to the details page, and no match leads to the search page.
            DataTable dt = b_Baike.SelBy(tittle, 1);
            if (dt.Rows.Count > 0)
            {
                Response.Redirect("Details.aspx?action=new&soure=user&tittle=" + Server.UrlEncode(tittle));
            }
            else
            {
                Response.Redirect("Search.aspx?tittle=" + Server.UrlEncode(tittle));
            }
        }
    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Unlike btnEnter_Click, this redirects even when the box is empty.
        Response.Redirect("Search.aspx?tittle=" + Server.UrlEncode(txtAsk.Text.Trim()));
    }
    /// <summary>
    /// 保存方法与btnSubmit_Click类似
    /// </summary>
    protected void lbt_Save_Click(object sender, EventArgs e)
    {
        if (b_User.CheckLogin())
        {
            m_UserInfo = b_User.GetLogin();
        }
        else
        {
            Response.Redirect("/User/Login.aspx?ReturnUrl=/Guest/Message/Edit.aspx");
        }
        // Only the user's edit record is written here, and the article itself stays unchanged.
        string tittle = Request.QueryString["tittle"].ToString();
        SqlParameter[] parameters = {
            new SqlParameter("key",tittle),new SqlParameter("uid",m_UserInfo.UserID)
                    };
        DataTable dt = edit.Sel("Tittle=@key and UserId=@uid", "", parameters);
        if (dt.Rows.Count > 0)
        {
            int id = Convert.ToInt32(dt.Rows[0]["ID"]);
            medit = edit.SelReturnModel(id);
            medit.EditTime = DateTime.Now;
            medit.Contents = Request["code"];
            medit.Btype = txtBtype.Text;
            medit.Extend = txtExtend.Text;
            medit.Reference = txtReference.Text;
            // Saved edits get status -3, where submitted ones get 0.
            medit.Status = -3;
            medit.Why = txtWhy.Text;
            edit.UpdateByID(medit);
        }
        else
        {
            medit.Tittle = tittle;
            medit.UserId = m_UserInfo.UserID;
            medit.UserName = m_UserInfo.UserName;
            medit.EditTime = DateTime.Now;
            medit.Contents = Request["code"];
            medit.Btype = txtBtype.Text;
            medit.Reference = txtReference.Text;
            medit.Extend = txtExtend.Text;
            medit.Status = -3;
            medit.Why = txtWhy.Text;
            edit.insert(medit);
        }
        // The alert runs when the returned page loads.
        ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('保存成功！');</script>");
    }
    protected string getstyle()
    {
        // Returns an inline CSS display value, inherit when logged in and none otherwise;
        // getstyles returns the reverse, so the two always disagree.
        if (b_User.CheckLogin())
        {
            return "display:inherit";
        }
        else { return "display:none"; }
    }
    protected string getstyles()
    {
        if (b_User.CheckLogin())
        {
            return "display:none";
        }
        else { return "display:inherit"; }
    }
}
