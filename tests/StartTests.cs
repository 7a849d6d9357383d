/*
 * Drives the forum's public pages through a Browser tied to the shared fixture. It checks the
 * returned HTML, the landing URL, the cookies and, through forum.Db, the rows left behind. Most
 * tests add their own users or boards first. The last test pages through a board by replaying the
 * pager's postback from the first page.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Forum.Tests;

// The home page, logging in and out, invisibility and a board's topic list.
[Collection("forum")]
public class StartTests(ForumFixture forum)
{
    [Fact]
    public void HomePageLinksTheSeededBoards()
    {
        string html = new Browser(forum).Get("index.aspx");
        // Nothing is inserted here, so boards 1 and 2 must already be seeded.
        Assert.Contains("maintable.aspx?f2_id=1", html);
        Assert.Contains("maintable.aspx?f2_id=2", html);
    }

    [Fact]
    public void LoginSetsTheCookieAndCountsTheLogin()
    {
        string user = forum.AddUser("login");
        var browser = new Browser(forum);
        browser.Login(user);
        Assert.Equal("/logininfor.aspx", browser.Url);
        Assert.Equal(user, browser.Cookie("jusername"));
        // A fresh user has now logged in exactly once, so the counter must read 1.
        Assert.Equal(1L, forum.Db("SELECT u_loginnum FROM userinfo WHERE u_User=$0", user));
        Assert.Equal(12L, forum.Db("SELECT u_grade FROM userinfo WHERE u_User=$0", user));
        // The password cookie must not carry the plain password secret1 that the user logged in
        // with.
        Assert.NotEqual("secret1", browser.Cookie("jpassword"));
        // A browser holding only the username cookie is not treated as logged in: the login count
        // stays at 1 and the panel sends it to the login page.
        var unsigned = new Browser(forum);
        unsigned.Cookies.Add(new Uri(forum.BaseUrl), new System.Net.Cookie("jusername", user));
        unsigned.Get("logininfor.aspx");
        Assert.Equal(1L, forum.Db("SELECT u_loginnum FROM userinfo WHERE u_User=$0", user));
        unsigned.Get("user_board.aspx");
        Assert.Equal("/logine.aspx", unsigned.Url);
    }

    [Fact]
    public void WrongPasswordAndLockedAccountAreRefused()
    {
        var browser = new Browser(forum);
        Assert.Contains("用户名或密码错误", browser.Login("admin", "wrong"));
        Assert.Null(browser.Cookie("jusername"));
        browser.Login(forum.AddUser("locked", locked: 1));
        Assert.Equal("/user_lock.aspx", browser.Url);
        // The check passes whether the cookie is absent or emptied.
        Assert.True(string.IsNullOrEmpty(browser.Cookie("jusername")));
    }

    [Fact]
    public void LogoutClearsTheCookies()
    {
        var browser = new Browser(forum);
        browser.Login(forum.AddUser("logout"));
        browser.Get("logout.aspx");
        Assert.Equal("/index.aspx", browser.Url);
        Assert.Null(browser.Cookie("jusername"));
        Assert.Null(browser.Cookie("jpower"));
    }

    [Fact]
    public void InvisibleReturnsToTheReferringPage()
    {
        var browser = new Browser(forum);
        // The second argument is the referring page that the redirect must return to; the third
        // call sends none and lands on index.aspx.
        browser.Get("cookies.aspx?hidden=1", "maintable.aspx?f2_id=1");
        Assert.Equal("/maintable.aspx?f2_id=1", browser.Url);
        Assert.Equal("1", browser.Cookie("jhidden"));
        browser.Get("cookies.aspx?hidden=0", "index.aspx");
        Assert.Equal("0", browser.Cookie("jhidden"));
        browser.Get("cookies.aspx?hidden=1");
        Assert.Equal("/index.aspx", browser.Url);
    }

    [Fact]
    public void BoardListsPinnedThenLatestTopicsWithPagingAndCounts()
    {
        Assert.Contains("欢迎来到论坛", new Browser(forum).Get("maintable.aspx?f2_id=1"));
        long board = (long)forum.Db("INSERT INTO forum_2 (f2_caption) VALUES ('paging') RETURNING f2_id");
        // Twelve topics dated 1 to 12 January make topic12_ the newest, and only topic2_ gets
        // f3_top 3, which pins it. The trailing underscore keeps the checks exact, since topic1_
        // does not occur inside topic12_.
        for (int i = 1; i <= 12; i++)
            forum.Db("INSERT INTO forum_3 (f3_motif,f3_content,f3_name,f3_sy,f3_now,f3_top) VALUES ($0,'x','admin',$1,$2,$3)",
                "topic" + i + "_", board, new DateTime(2026, 1, i, 10, 0, 0).ToString("yyyy-MM-dd HH:mm:ss"), i == 2 ? 3 : 0);
        // The twelve topics above leave f3_date unset, while this one is dated yesterday by
        // SQLite's date(). Together they give the today and yesterday counts checked on page two.
        forum.Db("INSERT INTO forum_3 (f3_motif,f3_content,f3_name,f3_sy,f3_date) VALUES ('yesterday_','x','admin',$0,date('now','localtime','-1 day'))", board);
        forum.Db("INSERT INTO online (username,boardid) VALUES ('客人',$0)", board);
        forum.Db("UPDATE forum_3 SET f3_replyname='<i>r</i>' WHERE f3_motif='topic12_'");
        var browser = new Browser(forum);
        string url = "maintable.aspx?f2_id=" + board;
        string first = browser.Get(url);
        Assert.Contains("客人 1 人", first);
        Assert.True(first.IndexOf("topic2_") < first.IndexOf("topic12_"), "the pinned topic comes first");
        Assert.True(first.IndexOf("topic12_") < first.IndexOf("topic11_"), "then the latest");
        Assert.DoesNotContain("topic1_", first);
        Assert.Contains("&lt;i&gt;r&lt;/i&gt;</a>", first);
        // The pager's page 2 link is a __doPostBack call, and its first argument is the control
        // target that PostBack replays.
        string target = Regex.Match(first, @"__doPostBack\('([^']+)','2'\)").Groups[1].Value;
        string second = browser.PostBack(url, first, target, "2");
        Assert.Contains("topic1_", second);
        Assert.Contains("今日帖数：12 | 昨日帖数：1", second);
        Assert.DoesNotContain("topic12_", second);
    }
}
