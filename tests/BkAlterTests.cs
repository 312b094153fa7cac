/*
 * Drives BkAlter.aspx, the entry-edit page, over HTTP through the shared Site fixture and checks
 * the database afterwards with Site.Sql. Each test makes fresh random titles and users, so tests
 * sharing one database don't collide. Together they fix which row the page shows, how a submit
 * updates Baike and records a BaikeEdit row, that unsafe or anonymous posts change nothing, how
 * drafts are kept, and where Enter and Search redirect.
 */
using Xunit;

/// <summary>The entry-edit page, BkAlter.aspx.</summary>
[Collection("site")]
public class BkAlterTests
{
    /// <summary>
    /// A single Site, started once per test collection "site".
    /// </summary>
    readonly Site site;
    public BkAlterTests(Site site) => this.site = site;

    [Fact]
    public void OpenShowsTheNewestApprovedRowAndTheUser()
    {
        string t = Site.NewEntry(1);
        // The second row has status 2 and a later AddTime than the first.
        Site.NewEntry(2, t, "2026-02-01");
        // This status 0 row is the newest, yet the asserts below expect the status 2 row's fields,
        // so status 0 rows are passed over.
        Site.NewEntry(0, t, "2026-03-01");
        var (cookie, _, name) = Site.NewUser();
        string body = site.Get("BkAlter.aspx?tittle=" + t, cookie).Body;
        // The contents appear HTML-encoded inside the textarea, after an encoded <br/>.
        Assert.Contains("&lt;br/&gt;text2</textarea>", body);
        Assert.Contains("value=\"ref2\" name=\"txtReference\"", body);
        Assert.Contains("value=\"type2\" name=\"txtBtype\"", body);
        Assert.Contains("value=\"ext2\" name=\"txtExtend\"", body);
        Assert.Contains("display:inherit\">欢迎您，<span id=\"user\">" + name, body);
        // Without a cookie, the welcome block is hidden.
        Assert.Contains("display:none\">欢迎您", site.Get("BkAlter.aspx?tittle=" + t, null).Body);
        Assert.Equal("/Guest/Baike/Baike.aspx", site.Get("BkAlter.aspx", null).Location);
        // A title that has only a status 0 row sends the visitor to Search.
        Assert.Equal("/Guest/Baike/Search.aspx", site.Get("BkAlter.aspx?tittle=" + Site.NewEntry(0), null).Location);
    }

    [Fact]
    public void SubmitSendsTheEntryToReviewAndRecordsTheEdit()
    {
        string t = Site.NewEntry(1);
        var (cookie, uid, _) = Site.NewUser();
        // Post copies the hidden fields from a first GET, and "btnSubmit=" names the clicked
        // button.
        var answer = site.Post("BkAlter.aspx?tittle=" + t, cookie, "code=<p>new</p>", "txtReference=r", "txtBtype=b", "txtExtend=e", "txtWhy=y", "btnSubmit=");
        Assert.Contains("url=/Guest/Baike/Default.aspx", answer.Body);
        // Status goes from 1 to 3 and Editnumb from 1 to 2, and the posted fields replace the old
        // ones.
        Assert.Equal("3|2|<p>new</p>|r|b|e", Site.Sql($"select Status, Editnumb, Contents, Reference, Btype, Extend from Baike where Tittle='{t}'"));
        Assert.Equal($"{uid}|0|<p>new</p>|r|b|e|y", Site.Sql($"select UserId, Status, Contents, Reference, Btype, Extend, Why from BaikeEdit where Tittle='{t}'"));
        site.Post("BkAlter.aspx?tittle=" + t, cookie, "code=again", "txtWhy=z", "btnSubmit=");
        Assert.Equal("3|again", Site.Sql($"select Editnumb, Contents from Baike where Tittle='{t}'"));
        // Still a single BaikeEdit line for the title, so a second submit updates the edit record
        // instead of adding one, while Editnumb reaches 3.
        Assert.Equal("0|again|z", Site.Sql($"select Status, Contents, Why from BaikeEdit where Tittle='{t}'"));
    }

    [Fact]
    public void SubmitRefusesUnsafeInputAndAnonymousUsers()
    {
        string t = Site.NewEntry(1);
        var (cookie, _, _) = Site.NewUser();
        Assert.Contains("不安全", site.Post("BkAlter.aspx?tittle=" + t, cookie, "code=x' or 1=1 --", "btnSubmit=").Body);
        // The match ignores case, so "Drop" is caught as well.
        Assert.Contains("不安全", site.Post("BkAlter.aspx?tittle=" + t, cookie, "code=Drop table Baike", "btnSubmit=").Body);
        Assert.StartsWith("/User/Login.aspx", site.Post("BkAlter.aspx?tittle=" + t, null, "code=ok", "btnSubmit=").Location);
        // Status 1, Editnumb 1 and no edit rows: neither refused post changed anything.
        Assert.Equal("1|1|0", Site.Sql($"select Status, Editnumb, (select count(*) from BaikeEdit where Tittle='{t}') from Baike where Tittle='{t}'"));
    }

    [Fact]
    public void SaveKeepsADraftOfTheUser()
    {
        string t = Site.NewEntry(1);
        var (cookie, uid, _) = Site.NewUser();
        // __EVENTTARGET=lbt_Save fires the save link's postback.
        Assert.Contains("alert('保存成功！')", site.Post("BkAlter.aspx?tittle=" + t, cookie, "code=draft", "__EVENTTARGET=lbt_Save").Body);
        Assert.StartsWith("/User/Login.aspx", site.Post("BkAlter.aspx?tittle=" + t, null, "code=anonymous", "__EVENTTARGET=lbt_Save").Location);
        // The draft is stored with status -3, and the entry itself keeps status 1.
        Assert.Equal($"{uid}|-3|draft|1", Site.Sql($"select e.UserId, e.Status, e.Contents, b.Status from BaikeEdit e join Baike b using (Tittle) where Tittle='{t}'"));
    }

    [Fact]
    public void EnterAndSearchLeadToTheirPages()
    {
        string page = "BkAlter.aspx?tittle=" + Site.NewEntry(1), approved = Site.NewEntry(1), pending = Site.NewEntry(0);
        // A status 1 title opens Details with action=new.
        Assert.Equal("/Guest/Baike/Details.aspx?action=new&soure=user&tittle=" + approved, site.Post(page, null, "txtAsk=" + approved, "btnEnter=").Location);
        Assert.Equal("/Guest/Baike/Search.aspx?tittle=" + pending, site.Post(page, null, "txtAsk=" + pending, "btnEnter=").Location);
        // Spaces around the search text are trimmed.
        Assert.Equal("/Guest/Baike/Search.aspx?tittle=kiwi", site.Post(page, null, "txtAsk= kiwi ", "btnSearch=").Location);
    }
}
