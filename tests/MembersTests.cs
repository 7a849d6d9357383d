/*
 * Checks the member list, the profile page, the avatar and test uploads, the administrator login,
 * and pages that only show static markup, all against the shared forum server. Users and boards
 * are added through the fixture's Db helpers, and results are checked in the returned HTML, the
 * browser's final URL, the database and the uploaded files under the copied web root. Upload
 * builds a multipart post from a freshly fetched page's hidden fields so the page's button handler
 * runs on the file.
 */
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace Forum.Tests;

// Member list, profile, uploads, admin login and the pages without code.
[Collection("forum")]
public class MembersTests(ForumFixture forum)
{
    // Posts the page's multipart server form with one file, clicking the named submit button.
    private static string Upload(Browser browser, string url, string button, string fileName, byte[] data)
    {
        var form = new MultipartFormDataContent();
        // Fetches the form first, so the view state sent is current for this browser.
        foreach (Match hidden in Regex.Matches(browser.Get(url), "<input type=\"hidden\" name=\"(__\\w+)\"[^>]*value=\"([^\"]*)\""))
            form.Add(new StringContent(System.Net.WebUtility.HtmlDecode(hidden.Groups[2].Value)), hidden.Groups[1].Value);
        // The file part is named myFile and the button field carries "上传", which selects the
        // handler named by button.
        form.Add(new ByteArrayContent(data), "myFile", fileName);
        form.Add(new StringContent("上传"), button);
        return browser.Send(new HttpRequestMessage(HttpMethod.Post, url) { Content = form });
    }

    /// <summary>
    /// Fixed bytes used as file content for every accepted upload.
    /// </summary>
    private static readonly byte[] Gif = System.Convert.FromBase64String("R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAIBRAA7");

    [Fact]
    public void MemberListShowsHomepageAndQqAndPages()
    {
        string plain = forum.AddUser("plain");
        // Eleven users are added after plain, so the test expects plain off the first page ordered
        // by u_id and on page 2.
        for (int i = 0; i < 10; i++)
            forum.AddUser("filler");
        string linked = forum.AddUser("linked");
        // The homepage holds "<b>", which the list is expected to render as "&lt;b>" inside the
        // link.
        forum.Db("UPDATE userinfo SET u_Homepage='http://linked.example.cn/?q=<b>', u_Oicq='12345', u_post=100000 WHERE u_User=$0", linked);
        var browser = forum.LoggedIn(plain);
        string first = browser.Get("new_user.aspx?user=u_id");
        Assert.Matches(linked + "</a></td>\\s*<td>新手上路</td><td>100000</td><td></td>\\s*<td><a href=\"http://linked.example.cn/\\?q=&lt;b>\" target=_blank><font color=red>访问</font></a></td><td><a href=[^>]*ln=12345 target=_blank>12345</a></td>", first);
        Assert.DoesNotContain(plain, first);
        // The pager renders each other page as a __doPostBack link with its control id, which is
        // read here for the page 2 postback.
        string target = Regex.Match(first, @"__doPostBack\('([^']+)','2'\)").Groups[1].Value;
        Assert.Matches(plain + "</a></td>\\s*<td>新手上路</td><td>0</td><td></td>\\s*<td>没有</td><td>没有</td>", browser.PostBack("new_user.aspx?user=u_id", first, target, "2"));
        // Ordered by u_post, the piece at index 2 after splitting at "<tr>" is the second table
        // row, where linked with 100000 posts is expected.
        Assert.Contains(">" + linked + "</a>", Regex.Split(browser.Get("new_user.aspx?user=u_post"), "<tr>")[2]);
    }

    [Fact]
    public void ProfileShowsTopicsPositionsAndDeletionRatio()
    {
        string user = forum.AddUser("profiled");
        long board = forum.Board();
        forum.Topic(board, user, "profiled topic");
        forum.Db("INSERT INTO user_f2 (umf2_id,um_name) VALUES ($0,$1)", board, user);
        // One deleted post out of four gives the expected ratio: 1 / 4 = 25%.
        forum.Db("UPDATE userinfo SET u_post=4, u_postdel=1 WHERE u_User=$0", user);
        var visitor = forum.LoggedIn(forum.AddUser("visitor"));
        string html = visitor.Get("user_infor.aspx?u_user=" + user);
        Assert.Contains("<td>新手上路</td>", html);
        Assert.Contains("profiled topic", html);
        Assert.Contains($"<a href=\"maintable.aspx?f2_id={board}\">版块 {board} 版主</a>", html);
        Assert.Contains("<td>25%</td>", html);
        // An unknown user name is expected to redirect to the index page.
        visitor.Get("user_infor.aspx?u_user=nobody-here");
        Assert.Equal("/index.aspx", visitor.Url);
    }

    [Fact]
    public void AvatarUploadReplacesTheOldOneAndRefusesOtherFiles()
    {
        string user = forum.AddUser("avatar");
        var browser = forum.LoggedIn(user);
        Assert.Contains("文件上传成功", Upload(browser, "user_board_imageupload.aspx", "Upload", "me.gif", Gif));
        string first = (string)forum.Db("SELECT u_images FROM userinfo WHERE u_User=$0", user);
        Assert.True(File.Exists(Path.Combine(forum.Root, "webdesign", "userupload", first)));
        Assert.Contains("webdesign/userupload/" + first, browser.Get("user_infor.aspx?u_user=" + user));
        Upload(browser, "user_board_imageupload.aspx", "Upload", "me2.gif", Gif);
        string second = (string)forum.Db("SELECT u_images FROM userinfo WHERE u_User=$0", user);
        Assert.Contains("webdesign/userupload/" + second, browser.Get("user_board_imageupload.aspx"));
        // Replacing the avatar is expected to delete the earlier file from userupload.
        Assert.False(File.Exists(Path.Combine(forum.Root, "webdesign", "userupload", first)));
        Assert.Contains("文件不能大于15K", Upload(browser, "user_board_imageupload.aspx", "Upload", "notes.txt", Gif));
        // A .txt name and a 16000-byte file, larger than 15 × 1024 = 15360, both get the same
        // refusal, and the stored avatar stays the second one.
        Assert.Contains("文件不能大于15K", Upload(browser, "user_board_imageupload.aspx", "Upload", "big.gif", new byte[16000]));
        Assert.Equal(second, forum.Db("SELECT u_images FROM userinfo WHERE u_User=$0", user));
    }

    [Fact]
    public void TestUploadSavesAndListsTheFile()
    {
        var browser = new Browser(forum);
        Assert.Contains("文件上传成功", Upload(browser, "ceshi.aspx", "Button1", "photo.jpg", Gif));
        // Takes the first .jpg found in the shared upload folder.
        string saved = Path.GetFileName(Directory.GetFiles(Path.Combine(forum.Root, "webdesign", "userupload"), "*.jpg")[0]);
        Assert.Contains(saved, browser.Get("ceshi1.aspx"));
    }

    [Fact]
    public void AdminLoginReachesThePanelAndAWrongPasswordStays()
    {
        var browser = new Browser(forum);
        // The same login page HTML serves both posts, so both carry its view state.
        string login = browser.Get("admin_jianlogin.aspx");
        browser.PostBack("admin_jianlogin.aspx", login, "", "", "username", "admin", "password", "wrong", "Button1", "登录");
        Assert.Equal("/admin_jianlogin.aspx", browser.Url);
        browser.PostBack("admin_jianlogin.aspx", login, "", "", "username", "admin", "password", "admin123", "Button1", "登录");
        Assert.Equal("/admin_main.aspx", browser.Url);
    }

    [Theory]
    [InlineData("sendmail.aspx"), InlineData("power_error.aspx"), InlineData("announcerror.aspx"), InlineData("checkout.aspx"), InlineData("doarticle_closeto.aspx")]
    public void PagesWithoutCodeOpen(string page)
    {
        var browser = new Browser(forum);
        Assert.Contains("<a href=\"index.aspx\">", browser.Get(page));
        Assert.Equal("/" + page, browser.Url);
    }
}
