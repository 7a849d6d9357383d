/*
 * Pages through the current user's favorites, each joined to its forum_3 topic. On the first
 * request, Page_Load counts the user's favor rows into AspNetPager1 and sets shownone when there
 * are none. The private DataBind then fills Repeater1 with just the current page, and pager clicks
 * set the new index and rebind. JudgeImage picks a topic icon for the repeater.
 */
namespace sellarex
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb;

	/// <summary>
	///		user_board_favord 的摘要说明。
	/// </summary>
	public class user_board_favord : System.Web.UI.Page
	{
		protected System.DateTime dtStartTime = System.DateTime.Now;    //取得页面开始时间

		protected System.Web.UI.WebControls.Repeater parent;
		protected System.Web.UI.WebControls.Repeater Repeater1;
		protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
		protected System.Data.OleDb.OleDbCommand cmd;
		protected System.Data.OleDb.OleDbConnection conn;
		public string usercookies;
		public string usercook;
		public string shownone;
		/// <summary>
		/// Checks run in order and the first match wins. ("0","1","1",15) gives isbest.gif although
		/// the lock and reply-count tests would also match, while ("0","0","0",10) gives
		/// hotfolder.gif.
		/// </summary>
		public string JudgeImage(string s_1,string s_2,string s_3, int s_4)
		{
			if(s_1 == "4")
				return "ztop.gif";
			else if(s_1 =="3")
				return "istop.gif";
			else if(s_1 !="3" && s_1 !="4" && s_2 == "1" )
				return "isbest.gif";
			else if(s_3 == "1")
				return "lockfolder.gif";
			else if(s_4>=10)
				return "hotfolder.gif";
			else
				return "folder.gif";
		}
		private void Page_Load(object sender, System.EventArgs e)
		{		
			if(Request.Cookies["jusername"] != null)
				usercookies = Request.Cookies["jusername"].Value;
			else
				Response.Redirect("logine.aspx");
			if(Request.Cookies["jhidden"] != null)
				usercook = Request.Cookies["jhidden"].Value;
			conn = new OleDbConnection(System.Configuration.ConfigurationSettings.AppSettings["cnFriends.ConnectionString"]);
			if (!Page.IsPostBack)
			{
				// Postbacks skip this count and keep the pager's existing RecordCount.
				cmd = new OleDbCommand("select count(a_id) from favor where a_syuser=?",conn);
				cmd.Parameters.Add("?", "" + usercookies);
				conn.Open();
				AspNetPager1.RecordCount = (int)cmd.ExecuteScalar();
				if(AspNetPager1.RecordCount == 0)
					shownone = "<tr align=center bgColor=#ffffff height=28><td colSpan=5>您的收藏夹没有任何记录</td></tr>";
				conn.Close();
				DataBind();
			}
		}
		private void DataBind() //绑定数据,将数据库的内容输出到前台。
		{ 
			// The inner join returns only favorites whose topic row exists in forum_3, newest
			// favorite first.
			cmd = new OleDbCommand("SELECT f3_id, f3_motif, f3_count, f3_face, f3_sy, f3_state, f3_top,f3_distillate, f3_name, f3_now, f3_replynum, f3_replyname,a_id,a_syuser "+
				" FROM favor inner join  forum_3 on favor.a_syf3id=forum_3.f3_id "+
				" WHERE a_syuser=? ORDER by a_id DESC",conn);         //查询数据库
			cmd.Parameters.Add("?", "" + usercookies);
			OleDbDataAdapter myCommand = new OleDbDataAdapter(cmd);//定义数据
			DataSet ds = new DataSet();
			// Paging works the same way as elsewhere: PageSize 10 and page 2 start at record 10
			// and keep up to 10 rows.
			myCommand.Fill(ds,AspNetPager1.PageSize*(AspNetPager1.CurrentPageIndex-1),AspNetPager1.PageSize, "forum_3"); //赋值
			Repeater1.DataSource = ds.Tables["forum_3"];  //重复器数据
			Repeater1.DataBind();  //数据绑定
			this.AspNetPager1.CustomInfoText="记录总数：<b>"+this.AspNetPager1.RecordCount.ToString()+"</b>";
			this.AspNetPager1.CustomInfoText+=" 总页数：<b>"+this.AspNetPager1.PageCount.ToString()+"</b>";
			this.AspNetPager1.CustomInfoText+=" 当前页：<font color=\"red\"><b>"+this.AspNetPager1.CurrentPageIndex.ToString()+"</b></font>";
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.AspNetPager1.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler( this.AspNetPager1_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		private void AspNetPager1_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The index is set before DataBind, which reads CurrentPageIndex.
			AspNetPager1.CurrentPageIndex = e.NewPageIndex;
			DataBind();
		}
	}
}
