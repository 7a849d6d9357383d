/*
 * Starts one forum server for a whole test collection and gives tests ways to reach it.
 * ForumFixture copies the web root without any .mdb file, launches run.sh on two free loopback
 * ports, and polls until bbstat.aspx answers; by then the server has made forum.mdb from the
 * schema script. Db then reads and writes that same file with Microsoft.Data.Sqlite, while Browser
 * talks to the server over HTTP with its own cookie jar and replays ASP.NET postbacks from a
 * page's hidden fields. ForumData inserts boards, topics and replies straight into the tables and
 * returns their new ids. Tests share one fixture, so rows left by one test are still there in the
 * next.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;
using Xunit;

namespace Forum.Tests;

// Builds the forum, copies its web root to a temporary folder, serves it there with run.sh on a free
// loopback port with a fresh database from the schema script, and stops it after the tests.
public sealed class ForumFixture : IDisposable
{
    /// <summary>
    /// The bash process running run.sh; Dispose signals and waits for it.
    /// </summary>
    private readonly Process server;
    /// <summary>
    /// Temporary copy of src that the server serves; Db, the upload tests and Dispose all work on
    /// it.
    /// </summary>
    public readonly string Root;
    /// <summary>
    /// Ends with a slash, so relative page names can be appended or resolved against it.
    /// </summary>
    public readonly string BaseUrl;

    public ForumFixture()
    {
        // Climbs from the test binaries' folder until a folder holding run.sh is found; without
        // one the climb reaches the root, where GetDirectoryName yields null and Path.Combine
        // throws.
        string repo = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(repo, "run.sh")))
            repo = Path.GetDirectoryName(repo);
        Root = Path.Combine(Path.GetTempPath(), "forum-tests-" + Guid.NewGuid().ToString("N"));
        // Copy leaves out .mdb files, so the server starts on a database made fresh from the
        // schema script.
        Copy(Path.Combine(repo, "src"), Root);
        // One port for HTTP and one for FastCGI, both handed to run.sh through the environment
        // below.
        int port = FreePort(), fastcgi = FreePort();
        BaseUrl = $"http://127.0.0.1:{port}/";
        var start = new ProcessStartInfo("bash", Path.Combine(repo, "run.sh")) { RedirectStandardOutput = true, RedirectStandardError = true };
        start.Environment["PORT"] = port.ToString();
        start.Environment["FASTCGI_PORT"] = fastcgi.ToString();
        start.Environment["WEBROOT"] = Root;
        server = Process.Start(start);
        // Both streams are redirected, so they are read asynchronously and discarded to keep the
        // server from blocking on a full pipe.
        server.OutputDataReceived += (s, e) => { };
        server.ErrorDataReceived += (s, e) => { };
        server.BeginOutputReadLine();
        server.BeginErrorReadLine();
        // bbstat.aspx reads the database, so the forum has made it from the schema script once it answers.
        using var client = new HttpClient();
        // Polls once a second; connection failures surface from .Result as AggregateException and
        // are swallowed only until five minutes pass or the server exits, after which the
        // exception ends the constructor.
        for (var until = DateTime.Now.AddMinutes(5); ; Thread.Sleep(1000))
        {
            try
            {
                if (client.GetAsync(BaseUrl + "bbstat.aspx").Result.StatusCode == HttpStatusCode.OK)
                    break;
            }
            catch (AggregateException) when (DateTime.Now < until && !server.HasExited) { }
        }
    }

    private static void Copy(string from, string to)
    {
        Directory.CreateDirectory(to);
        // Recursive copy that skips .mdb files and every folder named obj.
        foreach (string file in Directory.GetFiles(from).Where(f => !f.EndsWith(".mdb")))
            File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
        foreach (string dir in Directory.GetDirectories(from).Where(d => Path.GetFileName(d) != "obj"))
            Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
    }

    private static int FreePort()
    {
        // Binding to port 0 makes the system pick an unused port, which is read back and released
        // for run.sh to take.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public void Dispose()
    {
        // Sends SIGTERM through the kill command, then allows ten seconds before killing the
        // server with its whole process tree.
        Process.Start("kill", "-TERM " + server.Id).WaitForExit();
        if (!server.WaitForExit(10000))
            server.Kill(true);
        Directory.Delete(Root, true);
    }

    // Runs SQL on the forum's database file; returns the first column of the first row.
    public object Db(string sql, params object[] values)
    {
        // Mode=ReadWrite opens only an existing file, so Db cannot create an empty database; the
        // timeout lets a command wait while the server holds the file.
        using var connection = new SqliteConnection("Data Source=" + Path.Combine(Root, "App_Data", "forum.mdb") + ";Mode=ReadWrite;Default Timeout=30");
        connection.Open();
        using var command = new SqliteCommand(sql, connection);
        // Values bind to $0, $1 and on by position; ExecuteScalar gives null for no rows, and
        // SQLite integers come back as long, hence the (long) casts and 1L expectations in the
        // tests.
        for (int i = 0; i < values.Length; i++)
            command.Parameters.AddWithValue("$" + i, values[i]);
        return command.ExecuteScalar();
    }

    // Adds a forum user as the registration page stores one; the name is unique to the call.
    public string AddUser(string prefix, int grade = 12, int locked = 0)
    {
        // Eight hex characters of a GUID make the name unique across the shared database.
        string name = prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        // Stores Hash("secret1"), which is the default password of LoggedIn and Login.
        Db("INSERT INTO userinfo (u_User,u_pass,u_Oicq,u_Homepage,u_msn,u_grade,u_iflock) VALUES ($0,$1,'0','http://','男',$2,$3)", name, Hash("secret1"), grade, locked);
        return name;
    }

    public Browser LoggedIn(string user, string password = "secret1")
    {
        // The login cookies stay in this browser's container for its later requests.
        var browser = new Browser(this);
        browser.Login(user, password);
        return browser;
    }

    public static string Hash(string password) =>
        Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(password))).Substring(8, 16);
}

/// <summary>
/// Every test class marked [Collection("forum")] gets this one fixture instance, and xUnit runs
/// those tests one at a time.
/// </summary>
[CollectionDefinition("forum")]
public class ForumCollection : ICollectionFixture<ForumFixture> { }

// A browser: its own cookies, following redirects.
public sealed class Browser
{
    private readonly ForumFixture forum;
    public readonly CookieContainer Cookies = new CookieContainer();
    private readonly HttpClient client;
    public string Url;

    public Browser(ForumFixture forum)
    {
        this.forum = forum;
        // HttpClientHandler follows redirects by default, so each call returns the page finally
        // reached.
        client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies }) { BaseAddress = new Uri(forum.BaseUrl) };
    }

    /// <summary>
    /// Null when the server has set no cookie of that name.
    /// </summary>
    public string Cookie(string name) => Cookies.GetCookies(client.BaseAddress)[name]?.Value;

    public string Send(HttpRequestMessage request)
    {
        using HttpResponseMessage response = client.Send(request);
        // After redirects the response's request is the last one sent, so Url holds the landing
        // path and query, for example "/index.aspx".
        Url = response.RequestMessage.RequestUri.PathAndQuery;
        return response.Content.ReadAsStringAsync().Result;
    }

    public string Get(string url, string referer = null)
    {
        var request = new HttpRequestMessage(HttpMethod.Get, url);
        if (referer != null)
            request.Headers.Referrer = new Uri(forum.BaseUrl + referer);
        return Send(request);
    }

    /// <summary>
    /// Fields come as alternating name and value; an odd count makes fields[i + 1] throw.
    /// </summary>
    public string Post(string url, params string[] fields)
    {
        var pairs = new List<KeyValuePair<string, string>>();
        for (int i = 0; i < fields.Length; i += 2)
            pairs.Add(new(fields[i], fields[i + 1]));
        return Send(new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(pairs) });
    }

    public string Login(string user, string password = "secret1") =>
        Post("chklogin.aspx", "username", user, "password", password, "CookieDate", "0", "hidden", "0");

    // Posts the page's server form back as a click on control target with argument would.
    public string PostBack(string url, string html, string target, string argument, params string[] fields)
    {
        // Copies every hidden input named with two leading underscores, HTML-decoded; the regex
        // only matches inputs written as type, then name, then value.
        var all = new List<string>();
        foreach (Match hidden in Regex.Matches(html, "<input type=\"hidden\" name=\"(__\\w+)\"[^>]*value=\"([^\"]*)\""))
            if (hidden.Groups[1].Value != "__EVENTTARGET" && hidden.Groups[1].Value != "__EVENTARGUMENT")
                all.AddRange(new[] { hidden.Groups[1].Value, WebUtility.HtmlDecode(hidden.Groups[2].Value) });
        // The event fields are dropped above and set here once, so the form does not carry two
        // values for them; an empty target with a button among the fields posts as a plain button
        // click.
        all.AddRange(new[] { "__EVENTTARGET", target, "__EVENTARGUMENT", argument });
        all.AddRange(fields);
        return Post(url, all.ToArray());
    }
}

public static class ForumData
{
    /// <summary>
    /// RETURNING gives the new row's id as the scalar, which SQLite returns as long.
    /// </summary>
    public static long Board(this ForumFixture forum) =>
        (long)forum.Db("INSERT INTO forum_2 (f2_caption) VALUES ('board') RETURNING f2_id");

    public static long Topic(this ForumFixture forum, long board, string author, string subject, string now = "2020-01-01 10:00:00") =>
        (long)forum.Db("INSERT INTO forum_3 (f3_motif,f3_content,f3_name,f3_sy,f3_now) VALUES ($0,$0,$1,$2,$3) RETURNING f3_id", subject, author, board, now);

    public static long Reply(this ForumFixture forum, long board, long topic, string author, string content) =>
        (long)forum.Db("INSERT INTO forum_4 (f4_motif,f4_content,f4_name,f4_sy1,f4_sy2) VALUES ('re',$0,$1,$2,$3) RETURNING f4_id", content, author, board, topic);
}
