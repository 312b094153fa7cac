using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site> { }

/// <summary>Starts the site as the README does, on port 18080, and uses it over HTTP.</summary>
public sealed class Site : IDisposable
{
    static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
    const string Base = "http://127.0.0.1:18080/Guest/Baike/";
    readonly HttpClient http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, UseCookies = false });
    readonly Process process;

    public Site()
    {
        var start = new ProcessStartInfo("bash", "start.sh") { WorkingDirectory = Root };
        start.Environment["PORT"] = "18080";
        process = Process.Start(start);
        for (int i = 0; i < 120 && !process.WaitForExit(1000); i++)
            try { if (Get("BkAlter.aspx", null).Status != 502) return; } catch (HttpRequestException) { }
        process.Kill(true);
        throw new TimeoutException("the site did not start");
    }

    public void Dispose() => process.Kill(true);

    public record Answer(int Status, string Location, string Body);

    /// <summary>Runs SQL on the site's database; rows come on lines, columns split by |.</summary>
    public static string Sql(string sql)
    {
        var p = Process.Start(new ProcessStartInfo("sqlite3", new[] { "-cmd", ".timeout 5000", "src/App_Data/Baike.db", sql })
            { WorkingDirectory = Root, RedirectStandardOutput = true });
        return p.StandardOutput.ReadToEnd().Trim();
    }

    public static string NewTitle() => "t" + Guid.NewGuid().ToString("N");

    /// <summary>A new user: the UserState cookie that logs it in, its ID and its name.</summary>
    public static (string, int, string) NewUser()
    {
        string name = NewTitle();
        int id = int.Parse(Sql($"insert into Users (UserName, UserPwd) values ('{name}', 'pw'); select last_insert_rowid();"));
        return ($"UserState=UserName={name}&Password=pw", id, name);
    }

    /// <summary>Adds an entry with that status (its fields are named after the status) and returns its title.</summary>
    public static string NewEntry(int status, string title = null, string added = "2026-01-01")
    {
        title ??= NewTitle();
        Sql("insert into Baike (Tittle, AddTime, Status, Contents, Reference, Btype, Extend, Editnumb) values " +
            $"('{title}', '{added}', {status}, 'text{status}', 'ref{status}', 'type{status}', 'ext{status}', 1)");
        return title;
    }

    public Answer Get(string page, string cookie) => Send(new HttpRequestMessage(HttpMethod.Get, Base + page), cookie);

    /// <summary>Requests the page, then posts it back with its hidden fields and the given name=value fields.</summary>
    public Answer Post(string page, string cookie, params string[] fields)
    {
        var form = Regex.Matches(Get(page, cookie).Body, "type=\"hidden\" name=\"(\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"")
            .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
        foreach (string field in fields) form[field.Split('=')[0]] = field.Substring(field.IndexOf('=') + 1);
        return Send(new HttpRequestMessage(HttpMethod.Post, Base + page) { Content = new FormUrlEncodedContent(form) }, cookie);
    }

    Answer Send(HttpRequestMessage request, string cookie)
    {
        if (cookie != null) request.Headers.Add("Cookie", cookie);
        var response = http.Send(request);
        return new Answer((int)response.StatusCode, response.Headers.Location?.ToString(), response.Content.ReadAsStringAsync().Result);
    }
}
