/*
 * Drives registering, posting, replying, editing, moderating, searching and board statistics
 * through the pages, as a member, the administrator or an anonymous browser. Each test adds its
 * own users, boards and topics with the fixture helpers, so it does not depend on rows left by
 * others, then checks the database through Db, the final URL after redirects, or the returned
 * HTML. Register fills the registration form and submits it as a click on Button1. Moderation
 * actions are plain GETs whose query carries action=action and the reason fields; without those
 * the page is only expected to show its prompt.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Forum.Tests;

// Registering, posting, replying, editing, moderating, searching and board statistics.
[Collection("forum")]
public class PostingTests(ForumFixture forum)
{
    /// <summary>
    /// Posts the registration form as a Button1 click with fixed answers; the radio named sex takes
    /// the value u_msn1.
    /// </summary>
    private string Register(Browser browser, string name) =>
        browser.PostBack("adduser.aspx", browser.Get("adduser.aspx"), "", "", "u_user1", name, "u_pass1", "pw1234", "u_pass2", "pw1234",
            "u_question", "q", "u_result", "r", "u_Email", "a@b.cn", "u_Address", "", "u_Oicq", "0", "u_icq", "", "u_Occupation", "",
            "u_Homepage", "http://", "u_Signature", "", "sex", "u_msn1", "Button1", "注册");

    [Fact]
    public void RegisterAddsTheMemberAndRefusesATakenName()
    {
        string name = "reg" + Guid.NewGuid().ToString("N").Substring(0, 8);
        var browser = new Browser(forum);
        Register(browser, name);
        Assert.Equal("/adduser_havier.aspx", browser.Url);
        // The password cookie is expected to differ from the 16-character hash of the plain
        // password.
        Assert.NotEqual(ForumFixture.Hash("pw1234"), browser.Cookie("jpassword"));
        Assert.Contains("新进来宾 <a href='user_infor.aspx?u_user=" + name, new Browser(forum).Get("index.aspx"));
        // The sex value u_msn1 is expected to be stored in u_msn as "女".
        Assert.Equal("女", forum.Db("SELECT u_msn FROM userinfo WHERE u_User=$0", name));
        // Only opens the member page with the new account and password; nothing is asserted on it.
        forum.LoggedIn(name, "pw1234").Get("user_board.aspx");
        // The same name in upper case is expected to be refused, sending the browser to
        // checkout.aspx.
        Register(browser, name.ToUpper());
        Assert.Equal("/checkout.aspx", browser.Url);
    }

    [Fact]
    public void PostingATopicCountsItAndEmptyOrLongSubjectsAreRefused()
    {
        string user = forum.AddUser("poster");
        long board = forum.Board();
        // Adds and deletes one topic, so the board has no topics but has already used a topic id.
        forum.Db("DELETE FROM forum_3 WHERE f3_id=$0", forum.Topic(board, "admin", "deleted topic"));
        var browser = forum.LoggedIn(user);
        // f3_name claims "admin", yet the stored author is expected to be the logged-in user.
        browser.Post("add_articleto.aspx", "subject", "my first topic", "content", "内容一，<b>粗体</b>", "f3_face", "1", "f3_name", "admin", "f3_sy", board.ToString(), "f3_html", "");
        Assert.Equal("/add_articleto.aspx", browser.Url);
        Assert.Equal(user, forum.Db("SELECT f3_name FROM forum_3 WHERE f3_motif='my first topic'"));
        Assert.Equal(forum.Db("SELECT f3_id FROM forum_3 WHERE f3_motif='my first topic'"), forum.Db("SELECT f2_lastrootid FROM forum_2 WHERE f2_id=$0", board));
        Assert.Contains("my first topic", browser.Get("maintable.aspx?f2_id=" + board));
        // The content is expected to be stored as posted, HTML included.
        Assert.Equal("内容一，<b>粗体</b>", forum.Db("SELECT f3_content FROM forum_3 WHERE f3_motif='my first topic'"));
        Assert.Equal(1L, forum.Db("SELECT f2_topicnum FROM forum_2 WHERE f2_id=$0", board));
        Assert.Equal(1L, forum.Db("SELECT u_post FROM userinfo WHERE u_User=$0", user));
        // The index total is checked against the sum over all boards, since other tests add topics
        // too.
        Assert.Contains("主题总数：<b>" + forum.Db("SELECT sum(f2_topicnum) FROM forum_2") + "</b>", browser.Get("index.aspx"));
        browser.Post("add_articleto.aspx", "subject", "", "content", "hello", "f3_name", user, "f3_sy", board.ToString());
        Assert.Equal("/announcerror.aspx", browser.Url);
        // A 51-character subject is expected to be refused like an empty one.
        browser.Post("add_articleto.aspx", "subject", new string('x', 51), "content", "hello", "f3_name", user, "f3_sy", board.ToString());
        Assert.Equal("/announcerror.aspx", browser.Url);
    }

    [Fact]
    public void ReplyQuotesAndMovesTheTopicUp()
    {
        string author = forum.AddUser("author"), replier = forum.AddUser("replier");
        long board = forum.Board();
        // The older topic has the earlier time, so only the reply can move it above the newer one
        // in the list.
        long older = forum.Topic(board, author, "older topic", "2020-01-01 10:00:00");
        forum.Topic(board, author, "newer topic", "2021-01-01 10:00:00");
        var browser = forum.LoggedIn(replier);
        // reply=2 quotes the topic; reply=3 with f4_id quotes the reply.
        string form = browser.Get($"reply_article.aspx?f3_id={older}&f2_id={board}&reply=2");
        Assert.Contains("[quote][b]以下是引用" + author, form);
        browser.Post("reply_articleto.aspx", "subject", "re", "content", "my answer", "f3_face", "1", "f3_name", author, "f2_sy", board.ToString(), "f3_sy", older.ToString(), "f3_html", "");
        Assert.Equal(1L, forum.Db("SELECT f3_replynum FROM forum_3 WHERE f3_id=$0", older));
        Assert.Equal(replier, forum.Db("SELECT f4_name FROM forum_4 WHERE f4_sy2=$0", older));
        Assert.Equal(1L, forum.Db("SELECT u_post FROM userinfo WHERE u_User=$0", replier));
        Assert.Equal(replier, forum.Db("SELECT f3_replyname FROM forum_3 WHERE f3_id=$0", older));
        string list = browser.Get("maintable.aspx?f2_id=" + board);
        Assert.True(list.IndexOf("older topic") < list.IndexOf("newer topic"));
        long reply = (long)forum.Db("SELECT f4_id FROM forum_4 WHERE f4_sy2=$0", older);
        Assert.Contains("以下是引用" + replier, browser.Get($"reply_article.aspx?f3_id={older}&f2_id={board}&reply=3&f4_id={reply}"));
    }

    [Fact]
    public void AuthorEditsTopicAndReplyButOthersAreRefused()
    {
        string author = forum.AddUser("editor");
        long board = forum.Board();
        long topic = forum.Topic(board, author, "to edit");
        long reply = forum.Reply(board, topic, author, "reply to edit");
        var browser = forum.LoggedIn(author);
        Assert.Contains("to edit", browser.Get("edit_article.aspx?f3_id=" + topic));
        browser.Post("edit_articleto.aspx", "f3_id", topic.ToString(), "subject", "edited", "content", "new text", "f3_face", "2");
        // The saved text is expected to keep the new content followed by a red note saying the
        // author edited it.
        Assert.StartsWith("new text[color=#FF0000]——该主题被作者于", (string)forum.Db("SELECT f3_content FROM forum_3 WHERE f3_id=$0", topic));
        Assert.Contains("reply to edit", browser.Get($"edit_replyarticle.aspx?f4_id={reply}&f3_id={topic}"));
        browser.Post("edit_replyarticleto.aspx", "f4_id", reply.ToString(), "subject", "re", "content", "new reply", "f3_face", "2");
        Assert.StartsWith("new reply[color=#FF0000]——该回复被作者于", (string)forum.Db("SELECT f4_content FROM forum_4 WHERE f4_id=$0", reply));
        var other = forum.LoggedIn(forum.AddUser("other"));
        other.Get("edit_article.aspx?f3_id=" + topic);
        Assert.Equal("/power_error.aspx", other.Url);
        // A post to the save page by another user is refused as well, not only the edit form.
        other.Post("edit_articleto.aspx", "f3_id", topic.ToString(), "subject", "hack", "content", "hack");
        Assert.Equal("/power_error.aspx", other.Url);
    }

    [Fact]
    public void AdministratorModeratesATopicAndOthersAreRefused()
    {
        string author = forum.AddUser("moderated");
        long board = forum.Board();
        forum.Topic(board, author, "plain topic", "2021-01-01 10:00:00");
        long topic = forum.Topic(board, author, "moderated topic");
        var admin = forum.LoggedIn("admin", "admin123");
        string Act(int type, string extra = "") =>
            admin.Get($"doarticle_close.aspx?f3_id={topic}&f2_id={board}&type={type}&action=action&title=reason&content=&checkbox=checkbox{extra}");
        // Without action=action the page only shows its prompt naming the topic; type 7 pins it.
        Assert.Contains("总固顶《moderated topic》", admin.Get($"doarticle_close.aspx?f3_id={topic}&f2_id={board}&type=7"));
        Act(7);
        Assert.Equal($"/doarticle_closeto.aspx?f2_id={board}", admin.Url);
        string list = admin.Get("maintable.aspx?f2_id=" + board);
        // The pinned topic is expected above the newer plain topic and to carry the ztop image.
        Assert.True(list.IndexOf("moderated topic") < list.IndexOf("plain topic"));
        Assert.Contains("images/ztop.gif", list);
        Act(1);
        Assert.Equal(1L, forum.Db("SELECT f3_state FROM forum_3 WHERE f3_id=$0", topic));
        Act(10);
        Assert.Contains("moderated topic", admin.Get($"query_article.aspx?type=1&f2_id={board}"));
        // Type 9 gives 5 points and 3 money and, with ismsg=1, sends a message whose title is
        // "系统通知".
        admin.Get($"doarticle_close.aspx?f3_id={topic}&f2_id={board}&type=9&action=action&title=good&dofenshu=5&domoney=3&ismsg=1&msg=well");
        Assert.Equal(5L, forum.Db("SELECT u_fenshu FROM userinfo WHERE u_User=$0", author));
        Assert.Equal(3L, forum.Db("SELECT u_money FROM userinfo WHERE u_User=$0", author));
        Assert.Equal("系统通知", forum.Db("SELECT p_title FROM forum_5 WHERE p_take=$0", author));
        Act(4);
        // Type 4 removes the topic from the board list.
        Assert.DoesNotContain("moderated topic", admin.Get("maintable.aspx?f2_id=" + board));
        // The five actions on this topic, types 7, 1, 10, 9 and 4, each log one row, giving 5.
        Assert.Equal(5L, forum.Db("SELECT count(*) FROM log WHERE l_announceid=$0 AND l_touser=$1", topic, author));
        var other = forum.LoggedIn(forum.AddUser("ordinary"));
        other.Get($"doarticle_close.aspx?f3_id={topic}&f2_id={board}&type=1");
        Assert.Equal("/power_error.aspx", other.Url);
    }

    [Fact]
    public void ModeratorDeletesAReply()
    {
        long board = forum.Board();
        string author = forum.AddUser("replied");
        long topic = forum.Topic(board, author, "with reply");
        long reply = forum.Reply(board, topic, author, "bad reply");
        var admin = forum.LoggedIn("admin", "admin123");
        Assert.Contains("回复删除", admin.Get($"doarticle_reply.aspx?type=12&f4_id={reply}&f2_id={board}"));
        admin.Get($"doarticle_reply.aspx?type=12&f4_id={reply}&f2_id={board}&action=action&title=spam&content=&checkbox=checkbox");
        Assert.Equal($"/doarticle_closeto.aspx?f2_id={board}", admin.Url);
        Assert.Equal(0L, forum.Db("SELECT count(*) FROM forum_4 WHERE f4_id=$0", reply));
        long unscored = forum.Reply(board, topic, author, "another bad reply");
        // The second delete sends no checkbox and empty score fields, and is still expected to
        // finish on the same page.
        admin.Get($"doarticle_reply.aspx?type=12&f4_id={unscored}&f2_id={board}&action=action&title=spam&content=&dofenshu=&domoney=");
        Assert.Equal($"/doarticle_closeto.aspx?f2_id={board}", admin.Url);
    }

    [Fact]
    public void SearchFindsByTitleAndAuthorAndRefusesAnEmptyTitle()
    {
        string author = forum.AddUser("searched");
        long board = forum.Board();
        forum.Topic(board, author, "needle in a haystack");
        forum.Topic(board, "admin", "something else");
        // The HTML in the last replier's name is expected to appear encoded in the results.
        forum.Db("UPDATE forum_3 SET f3_replyname='<i>r</i>' WHERE f3_motif='needle in a haystack'");
        var browser = forum.LoggedIn(author);
        // Searching for "NEEDLE" finds the lowercase title, so the match is expected to ignore
        // case.
        string byTitle = browser.Get($"query_article.aspx?type=2&f2_id={board}&title=NEEDLE");
        Assert.Contains("needle in a haystack", byTitle);
        Assert.DoesNotContain("something else", byTitle);
        Assert.Contains("&lt;i&gt;r&lt;/i&gt;</a>", byTitle);
        Assert.Contains("needle in a haystack", browser.Get($"query_article.aspx?type=3&f2_id={board}&f3_name={author}"));
        // An empty title is refused with the announcement error page.
        browser.Get($"query_article.aspx?type=2&f2_id={board}&title=");
        Assert.Equal("/announcerror.aspx", browser.Url);
    }

    [Fact]
    public void BoardStatisticsShowEachCount()
    {
        long board = forum.Board();
        // Each action shows one count beside the caption: today 3, topics 5, and for action 3
        // topics plus replies, 5 + 7 = 12.
        forum.Db("UPDATE forum_2 SET f2_caption='statboard',f2_todaynum=3,f2_topicnum=5,f2_replynum=7 WHERE f2_id=$0", board);
        var browser = new Browser(forum);
        Assert.Contains("<td>statboard</td><td>3</td>", browser.Get("bbstat.aspx?action=1"));
        Assert.Contains("<td>statboard</td><td>5</td>", browser.Get("bbstat.aspx?action=2"));
        Assert.Contains("<td>statboard</td><td>12</td>", browser.Get("bbstat.aspx?action=3"));
    }
}
