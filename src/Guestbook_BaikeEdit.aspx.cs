/*
 * Code-behind for a page where a signed-in user writes an entry for the title passed in the query
 * string, then submits it, saves it as a draft, previews it or searches for another title. A
 * submit writes one row to the edit history and one to the main entry table, while a draft save
 * updates or inserts only that user's history row for the title. Every write action checks the
 * login first and sends anonymous users to the login page with a return link to this edit page.
 * The entry body is always read from the posted "code" form field rather than from a control.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EvreTix.BLL;
using EvreTix.Model;
using EvreTix.BLL.Message;
using EvreTix.Model.Message;

public partial class Guestbook_BaikeEdit : System.Web.UI.Page
{
    /// <summary>
    /// Business objects and models are created once per request; m_UserInfo is replaced by the
    /// logged-in user before any write.
    /// </summary>
    protected B_Baike b_Baike = new B_Baike();
    protected M_Baike m_Baike = new M_Baike();
    private B_BaikeEdit bedit = new B_BaikeEdit();
    protected M_BaikeEdit medit = new M_BaikeEdit();
    protected B_User b_User = new B_User();
    protected M_UserInfo m_UserInfo = new M_UserInfo();




    protected void Page_Load(object sender, EventArgs e)
    {
        code.Text = "";//停止提交时的空值导致text数据丢失
        if (!IsPostBack)
        {
            if (b_User.CheckLogin()) //登录//保持登陆状态处理
            {
                user.Text = b_User.GetLogin().UserName;
            }
            // The query key is spelled "tittle", and the label holds its HTML-encoded form, which
            // later handlers decode or reuse as the title.
            string title = Request.QueryString["tittle"];
            if (!string.IsNullOrEmpty(title))
            {
                lblTittle.Text = Server.HtmlEncode(title);
            }
        }



    }


    //提交按钮动作
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        //登陆后才能提交

        if (b_User.CheckLogin())//已登陆
        {
            m_UserInfo = b_User.GetLogin();//获取用户信息

            //百科主表
            m_Baike.Tittle = this.lblTittle.Text;//标题
            m_Baike.UserId = this.m_UserInfo.UserID;
            m_Baike.UserName = m_UserInfo.UserName;
            m_Baike.AddTime = DateTime.Now;

            //-1为保存
            if (Convert.ToInt32(Request["status"]) == -1)
                m_Baike.Status = -1;
            else
                this.m_Baike.Status = 0;//状态0=审核1=审核会用
            // Status is -1 only when the posted "status" field is -1; a missing field converts to
            // 0, so it becomes 0 like any other value.
            m_Baike.UpdateTime = DateTime.Now;
            // The body is the raw posted value and is not HTML-encoded, unlike the reference, type
            // and extension fields.
            m_Baike.Contents = Request["code"];//百科内容
            m_Baike.Reference = Server.HtmlEncode(this.txtReference.Text);
            m_Baike.Btype = Server.HtmlEncode(this.txtBtype.Text);
            m_Baike.Extend = Server.HtmlEncode(this.txtExtend.Text);
            // The classification arrives URL-encoded in the form field "Classified" and is stored
            // decoded.
            m_Baike.Classification = Server.UrlDecode(Request["Classified"]);
            m_Baike.Editnumb = 1;


            //编辑历史表
            medit.Tittle = this.lblTittle.Text;//标题
            medit.UserId = m_UserInfo.UserID;
            medit.UserName = m_UserInfo.UserName;
            medit.EditTime = DateTime.Now;
            medit.Status = 0;//状态0=审核1=审核会用
            medit.Contents = Request["code"];//百科内容
            medit.Reference = Server.HtmlEncode(this.txtReference.Text);
            medit.Btype = Server.HtmlEncode(this.txtBtype.Text);
            medit.Extend = Server.HtmlEncode(this.txtExtend.Text);
            // The history row is inserted before the main row and its result is not checked, so it
            // is written even when the main insert then reports failure.
            bedit.insert(medit);

            //--写入数据库--百科主表
            int i = b_Baike.insert(m_Baike);
            // A positive value from insert counts as success and shows a message linking to the
            // entry list; zero or less shows an alert.
            if (i > 0)
            {
                EvreTix.Common.function.WriteMessage("提示：提交成功，等待审核......<br/>本页面10秒后自动关闭...也可点击这里手工[<a href='javascript:window.close();'>关闭</a>]", "/guest/Baike/Default.aspx", "");
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('提交失败，请稍后再试！');</script>");
            }
        }
        else//未登录
        {
            Response.Redirect("../../User/Login.aspx?ReturnUrl=" + "/Guest/Baike/Edit.aspx?tittle=" + Server.HtmlDecode(lblTittle.Text));
        }


    }
    //搜索验证
    protected void btnEnter_Click(object sender, EventArgs e)
    {
        string userskey = txtAsk.Text.Trim();
        if (userskey != "")
        {
            // Any matching row sends the user to the detail page for that title; otherwise to the
            // search page with the same key.
            DataTable dt = b_Baike.SelBy(userskey, 1);
            if (dt.Rows.Count > 0)
            {
                Response.Redirect("Details.aspx?action=news&soure=user&tittle=" + Server.UrlEncode(userskey));//，转到查看详细页
            }
            else
            {
                Response.Redirect("Search.aspx?tittle=" + Server.UrlEncode(userskey));
            }
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('请输入词条！');</script>");
        }
    }

    /// <summary>
    /// Unlike btnEnter_Click, this goes straight to the search page without checking for an
    /// existing entry.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        string searchkey = txtAsk.Text.Trim();
        if (searchkey != "")
        {
            Response.Redirect("Search.aspx?tittle=" + Server.UrlEncode(searchkey));
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('请输入词条！');</script>");
        }
    }

    protected void btnshow_Click(object sender, EventArgs e)
    {
        string contents = Request["code"];
        string tittle = Server.HtmlDecode(lblTittle.Text);
        string btype = txtBtype.Text;
        string extend = txtExtend.Text;
        string reference = txtReference.Text;
        // JavaScriptStringEncode escapes quotes and the "\n" separators, so all five fields fit in
        // one single-quoted alert and appear on separate lines.
        Response.Write("<script>alert('" + HttpUtility.JavaScriptStringEncode(tittle + "\n" + btype + "\n" + extend + "\n" + reference + "\n" + contents) + "');</script>");
    }

    protected void lbt_Save_Click(object sender, EventArgs e)
    {
        // Response.Redirect ends the response here, so nothing below runs for an anonymous user.
        if (!b_User.CheckLogin())//未登录
            Response.Redirect("../../User/Login.aspx?ReturnUrl=" + "/Guest/Baike/Edit.aspx?tittle=" + Server.HtmlDecode(lblTittle.Text));
        m_UserInfo = b_User.GetLogin();
        string key = Request.QueryString["tittle"];
        SqlParameter[] parameters = { new SqlParameter("key", key) };
        // The title is passed as a parameter while the numeric user ID is joined into the filter,
        // finding this user's history rows for the title.
        DataTable dt = bedit.Sel("Tittle=@key and UserId=" + m_UserInfo.UserID, "", parameters); //搜索
        // Both alert registrations use the same type and empty key, so the second is ignored and
        // one alert appears.
        ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('保存成功！');</script>");
        if (dt.Rows.Count > 0)
        {
            // Only the first matching row is loaded and overwritten with the new draft.
            int id = Convert.ToInt32(dt.Rows[0]["ID"]);
            medit = bedit.SelReturnModel(id);
            medit.Tittle = Server.HtmlDecode(lblTittle.Text);
            medit.UserId = m_UserInfo.UserID;
            medit.UserName = m_UserInfo.UserName;
            medit.EditTime = DateTime.Now;
            medit.Status = -3;
            medit.Contents = Request["code"];
            // Draft fields are stored as typed, without the HTML encoding used on submit.
            medit.Reference = txtReference.Text;
            medit.Btype = txtBtype.Text;
            medit.Extend = txtExtend.Text;
            bedit.UpdateByID(medit);
        }
        else
        {
            medit.Tittle = Server.HtmlDecode(lblTittle.Text);
            medit.UserId = m_UserInfo.UserID;
            medit.UserName = m_UserInfo.UserName;
            medit.EditTime = DateTime.Now;
            medit.Status = -3;
            medit.Contents = Request["code"];
            medit.Reference = txtReference.Text;
            medit.Btype = txtBtype.Text;
            medit.Extend = txtExtend.Text;
            bedit.insert(medit);
        }
        ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('保存成功！');</script>");
    }

    /// <summary>
    /// Returns a CSS display value: visible when logged in, hidden otherwise; getstyles returns the
    /// opposite pair.
    /// </summary>
    protected string getstyle()
    {
        if (b_User.CheckLogin())
            return "display:inherit";
        else
            return "display:none";
    }
    protected string getstyles()
    {
        if (b_User.CheckLogin())
            return "display:none";
        else
            return "display:inherit";
    }
}
