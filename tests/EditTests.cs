/*
 * Drives Edit.aspx, the new-entry page, through Site and checks Baike and BaikeEdit with SQL. It
 * covers the title shown from the query string, what a submit writes and who may submit, the Enter
 * and Search redirects with their empty-input alert, the preview alert, and that saving keeps one
 * draft per user and title.
 */
using Xunit;

/// <summary>The new-entry page, Edit.aspx.</summary>
[Collection("site")]
public class EditTests
{
    readonly Site site;
    public EditTests(Site site) => this.site = site;

    [Fact]
    public void OpenShowsTheTitleAndTheUser()
    {
        var (cookie, _, name) = Site.NewUser();
        // %3C and %3E decode to List<T>, which the page shows HTML-encoded.
        string body = site.Get("Edit.aspx?tittle=List%3CT%3E", cookie).Body;
        Assert.Contains("<span id=\"lblTittle\">List&lt;T&gt;</span>", body);
        Assert.Contains("display:inherit\">欢迎您，<span id=\"user\">" + name, body);
    }

    [Fact]
    public void SubmitWritesTheEntryAndItsEditRecordForUsersOnly()
    {
        string t = Site.NewTitle(), saved = Site.NewTitle();
        var (cookie, uid, _) = Site.NewUser();
        // The Classified query value "a%20b" is stored as the Classification "a b".
        var answer = site.Post("Edit.aspx?Classified=a%20b&tittle=" + t, cookie, "code=<b>c</b>", "txtReference=r", "txtBtype=b", "txtExtend=e", "btnSubmit=");
        Assert.Contains("url=/guest/Baike/Default.aspx", answer.Body);
        // A new entry starts with Status 0 and Editnumb 1.
        Assert.Equal($"{uid}|0|<b>c</b>|r|b|e|a b|1", Site.Sql($"select UserId, Status, Contents, Reference, Btype, Extend, Classification, Editnumb from Baike where Tittle='{t}'"));
        Assert.Equal($"{uid}|0|<b>c</b>|r|b|e", Site.Sql($"select UserId, Status, Contents, Reference, Btype, Extend from BaikeEdit where Tittle='{t}'"));
        site.Post("Edit.aspx?status=-1&tittle=" + saved, cookie, "code=c", "btnSubmit=");
        // A status query value of -1 is what gets stored.
        Assert.Equal("-1", Site.Sql($"select Status from Baike where Tittle='{saved}'"));
        Assert.Equal("/User/Login.aspx?ReturnUrl=/Guest/Baike/Edit.aspx?tittle=x", site.Post("Edit.aspx?tittle=x", null, "btnSubmit=").Location);
        // The refused anonymous submit wrote no row.
        Assert.Equal("0", Site.Sql("select count(*) from Baike where Tittle='x'"));
    }

    [Fact]
    public void EnterAndSearchLeadToTheirPagesOrAskForAnEntry()
    {
        string approved = Site.NewEntry(1), pending = Site.NewEntry(0);
        // Here Details gets action=news, while BkAlter sends action=new.
        Assert.Equal("/Guest/Baike/Details.aspx?action=news&soure=user&tittle=" + approved, site.Post("Edit.aspx", null, "txtAsk=" + approved, "btnEnter=").Location);
        Assert.Equal("/Guest/Baike/Search.aspx?tittle=" + pending, site.Post("Edit.aspx", null, "txtAsk=" + pending, "btnEnter=").Location);
        Assert.Equal("/Guest/Baike/Search.aspx?tittle=kiwi", site.Post("Edit.aspx", null, "txtAsk=kiwi", "btnSearch=").Location);
        Assert.Contains("alert('请输入词条！')", site.Post("Edit.aspx", null, "txtAsk= ", "btnEnter=").Body);
        // A blank txtAsk and a missing txtAsk both bring the alert.
        Assert.Contains("alert('请输入词条！')", site.Post("Edit.aspx", null, "btnSearch=").Body);
    }

    [Fact]
    public void PreviewShowsWhatWasWritten()
    {
        var answer = site.Post("Edit.aspx?tittle=plum", null, "code=words", "txtBtype=b", "txtExtend=e", "txtReference=r", "btnshow=");
        // The preview joins the title, type, extend, reference and contents with \n, in that
        // order.
        Assert.Contains("alert('plum\\nb\\ne\\nr\\nwords')", answer.Body);
    }

    [Fact]
    public void SaveKeepsOneDraftOfTheLoggedInUser()
    {
        string t = Site.NewTitle();
        var (cookie, uid, _) = Site.NewUser();
        Assert.Contains("alert('保存成功！')", site.Post("Edit.aspx?tittle=" + t, cookie, "code=first", "__EVENTTARGET=lbt_Save").Body);
        site.Post("Edit.aspx?tittle=" + t, cookie, "code=second", "__EVENTTARGET=lbt_Save");
        Assert.StartsWith("/User/Login.aspx", site.Post("Edit.aspx?tittle=" + t, null, "code=anonymous", "__EVENTTARGET=lbt_Save").Location);
        // Two saves leave one row holding the second content.
        Assert.Equal($"{uid}|-3|second", Site.Sql($"select UserId, Status, Contents from BaikeEdit where Tittle='{t}'"));
    }
}
