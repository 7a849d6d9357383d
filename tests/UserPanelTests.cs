/*
 * Exercises the logged-in user's pages: the panel, inbox, favourites, own topics, profile and
 * password change. Each test creates users with forum.AddUser and logs in with forum.LoggedIn. It
 * seeds rows through the Message helper or forum.Db, then checks both the rendered HTML and the
 * database. The inbox test also sends another user's message id to confirm that deletes stay
 * within the logged-in user's own messages.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Forum.Tests;

// The user panel, messages, favourites, my topics, profile and password.
[Collection("forum")]
public class UserPanelTests(ForumFixture forum)
{
    /// <summary>
    /// Inserts a message straight into forum_5, sent by admin unless stated, with the fixed content
    /// body, and returns the new p_id from RETURNING. The inbox test looks for that body text on
    /// the detail page.
    /// </summary>
    private long Message(string to, string title, string from = "admin") =>
        (long)forum.Db("INSERT INTO forum_5 (p_take,p_send,p_title,p_content) VALUES ($0,$1,$2,'body') RETURNING p_id", to, from, title);

    [Fact]
    public void PanelShowsTheUsersDataLatestMessagesAndTopics()
    {
        string user = forum.AddUser("panel");
        forum.Db("UPDATE userinfo SET u_Email='panel@example.cn' WHERE u_User=$0", user);
        long board = forum.Board();
        // Adds six messages and six topics, numbered in insertion order. The panel must count all
        // six messages as new yet list only the latest, so note6_ appears and note1_ does not.
        for (int i = 1; i <= 6; i++)
        {
            Message(user, "note" + i + "_");
            forum.Topic(board, user, "subject" + i + "_");
        }
        string html = forum.LoggedIn(user).Get("user_board.aspx");
        Assert.Contains("panel@example.cn", html);
        Assert.Contains("您的收件箱中有新的短消息<b>( 6 )</b>封", html);
        Assert.Contains("note6_", html);
        Assert.DoesNotContain("note1_", html);
        Assert.Contains("subject6_", html);
        Assert.DoesNotContain("subject1_", html);
    }

    [Fact]
    public void SendingAMessageChecksTheRecipientAndLength()
    {
        string sender = forum.AddUser("sender"), recipient = forum.AddUser("recipient");
        var browser = forum.LoggedIn(sender);
        // Post takes alternating field names and values; here they are the recipient, title and
        // content.
        Assert.Contains("您的短消息已经成功发送", browser.Post("messagesucess.aspx", "jtake", recipient, "jtitle", "hello", "jcontent", "how are you"));
        Assert.Equal(sender, forum.Db("SELECT p_send FROM forum_5 WHERE p_take=$0 AND p_title='hello'", recipient));
        Assert.Contains("收件人不存在", browser.Post("messagesucess.aspx", "jtake", "nobody-here", "jtitle", "hello", "jcontent", "x"));
        // A 51-character title is refused, and the count below shows this send stored nothing.
        Assert.Contains("标题或内容超出规定长度", browser.Post("messagesucess.aspx", "jtake", recipient, "jtitle", new string('t', 51), "jcontent", "x"));
        Assert.Equal(1L, forum.Db("SELECT count(*) FROM forum_5 WHERE p_take=$0", recipient));
    }

    [Fact]
    public void InboxReadsAndDeletesOnlyTheUsersMessages()
    {
        string user = forum.AddUser("reader"), other = forum.AddUser("stranger");
        long first = Message(user, "first note"), second = Message(user, "second note"), third = Message(user, "third note");
        long foreign = Message(other, "not yours");
        var browser = forum.LoggedIn(user);
        Assert.Contains("third note", browser.Get("user_board_message.aspx"));
        Assert.Contains("body", browser.Get("user_board_messagedetail.aspx?p_id=" + first));
        // Opening the detail page sets the message's p_yn to 1.
        Assert.Equal(1L, forum.Db("SELECT p_yn FROM forum_5 WHERE p_id=$0", first));
        // Repeating the p_id field deletes several messages in one post. The third id belongs to
        // another user, as does the single delete that follows, and that message must survive
        // both.
        browser.Post("user_board_messagedel.aspx", "p_id", first.ToString(), "p_id", second.ToString(), "p_id", foreign.ToString());
        browser.Get("messagedel.aspx?p_id=" + third);
        browser.Get("messagedel.aspx?p_id=" + foreign);
        Assert.Equal(0L, forum.Db("SELECT count(*) FROM forum_5 WHERE p_take=$0", user));
        Assert.Equal(1L, forum.Db("SELECT count(*) FROM forum_5 WHERE p_id=$0", foreign));
        Assert.Contains("您的收件箱中没有新的短消息", browser.Get("user_board.aspx"));
    }

    [Fact]
    public void FavouritesAreAddedOnceListedAndDeleted()
    {
        string user = forum.AddUser("collector");
        long topic = forum.Topic(forum.Board(), "admin", "worth keeping");
        var browser = forum.LoggedIn(user);
        Assert.Contains("本帖子已经收入您在论坛的收藏夹", browser.Get("user_favordadd.aspx?f3_id=" + topic));
        Assert.Contains("该帖子已经被添加到收藏夹中", browser.Get("user_favordadd.aspx?f3_id=" + topic));
        Assert.Contains("worth keeping", browser.Get("user_board_favord.aspx"));
        long favourite = (long)forum.Db("SELECT a_id FROM favor WHERE a_syuser=$0", user);
        browser.Get("user_board_favorddel.aspx?a_id=" + favourite);
        Assert.DoesNotContain("worth keeping", browser.Get("user_board_favord.aspx"));
        // Deleting a favourite that is already gone ends on index.aspx.
        browser.Get("user_board_favorddel.aspx?a_id=" + favourite);
        Assert.Equal("/index.aspx", browser.Url);
    }

    [Fact]
    public void MyTopicsArePaged()
    {
        string user = forum.AddUser("prolific");
        long board = forum.Board();
        // The trailing underscore stops mine1_ from matching inside mine12_, so the check that
        // page one leaves out the oldest topic stays exact.
        for (int i = 1; i <= 12; i++)
            forum.Topic(board, user, "mine" + i + "_");
        var browser = forum.LoggedIn(user);
        string first = browser.Get("user_board_post.aspx");
        Assert.Contains("mine12_", first);
        Assert.DoesNotContain("mine1_", first);
        // Finds the target of the pager's page 2 __doPostBack link and replays it with page one's
        // form.
        string target = Regex.Match(first, @"__doPostBack\('([^']+)','2'\)").Groups[1].Value;
        string second = browser.PostBack("user_board_post.aspx", first, target, "2");
        Assert.Contains("mine1_", second);
        Assert.DoesNotContain("mine12_", second);
    }

    [Fact]
    public void ProfileChangesShowAfterwards()
    {
        string user = forum.AddUser("profile");
        var browser = forum.LoggedIn(user);
        // A fresh profile shows 0 in the uoicq field.
        Assert.Contains("name=\"uoicq\" value=\"0\"", browser.Get("user_board_inforup.aspx"));
        browser.Post("user_board_inforupdo.aspx", "umale", "女", "uemail", "new@example.cn", "uaddress", "Beijing", "uoicq", "12345",
            "uicq", "", "uopp", "teacher", "uhome", "http://example.cn", "usign", "hi");
        Assert.Equal("/user_board_inforupdo.aspx", browser.Url);
        browser.Get("user_board_inforupdo.aspx");
        string html = browser.Get("user_board_inforup.aspx");
        Assert.Contains("new@example.cn", html);
        Assert.Contains("value=\"女\" checked", html);
        Assert.Contains("teacher", html);
    }

    [Fact]
    public void PasswordChangeNeedsTheOldPassword()
    {
        string user = forum.AddUser("password");
        var browser = forum.LoggedIn(user);
        Assert.Contains("密码修改失败", browser.Post("user_board_passupdo.aspx", "passold", "wrong", "passnew", "next1"));
        // secret1 is the password that AddUser users start with, which the login tests also rely
        // on.
        Assert.Contains("密码修改成功", browser.Post("user_board_passupdo.aspx", "passold", "secret1", "passnew", "next1"));
        forum.LoggedIn(user, "next1");
        // A fresh browser shows that the old password is refused while the new one logs in.
        Assert.Contains("用户名或密码错误", new Browser(forum).Login(user, "secret1"));
        Assert.Equal("/logininfor.aspx", forum.LoggedIn(user, "next1").Url);
    }
}
