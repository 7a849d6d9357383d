/*
 * Lists forum users, joined with their grade rows, one pager page at a time. Page_Load requires
 * the jusername cookie, picks a caption from the user query value and, on the first request only,
 * stores the userinfo row count in AspNetPager1. The private DataBind then fetches just the
 * current page, ordered by the query column. Pager clicks go through AspNetPager1_PageChanged_1,
 * which sets the new index before rebinding.
 */
namespace sellarex
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb;
	using System.Text.RegularExpressions;

	/// <summary>
	///		new_user 的摘要说明。
	/// </summary>
	public class new_user : System.Web.UI.Page
	{
		protected System.DateTime dtStartTime = System.DateTime.Now;    //取得页面开始时间
		protected int intRunTime;    //运行时间
		protected System.Web.UI.WebControls.Repeater Repeater1;
		protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
		protected Wuqi.Webdiyer.AspNetPager AspNetPager2;
		protected System.Data.OleDb.OleDbCommand cmd;
		protected System.Data.OleDb.OleDbConnection conn;
		protected System.Web.UI.HtmlControls.HtmlForm repeater;
		public string showinfor;
		public string usercookies;
		public string judgehomepageerply(object homepage1)
		{
			if((string)homepage1 == "http://")
				return "没有";
			else
				return "<a href=\""+HttpUtility.HtmlAttributeEncode((string)homepage1)+"\" target=_blank><font color=red>访问</font></a>";
		}
		public string judgeq(object oicq)
		{
			if((string)oicq == "0")
				return "没有";
			else
				return "<a href=http://friend.qq.com/cgi-bin/friend/user_show_info?ln="+HttpUtility.UrlEncode((string)oicq)+" target=_blank>"+HttpUtility.HtmlEncode((string)oicq)+"</a>";
		}
		private void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
			if(Request.Cookies["jusername"] != null)
				usercookies = Request.Cookies["jusername"].Value;
			else
				Response.Redirect("logine.aspx");
			// Only the exact value u_id selects the all-users caption; any other value, including
			// an absent one, gets the Top20 caption.
			if(Request.QueryString["user"] == "u_id")
				showinfor = "所有用户列表";
			else
				showinfor = "发贴总数Top20";
			conn = new OleDbConnection(System.Configuration.ConfigurationSettings.AppSettings["cnFriends.ConnectionString"]);
			// Postbacks skip the count query and rely on the pager's current RecordCount and page
			// index.
			if (!Page.IsPostBack)
			{
				cmd = new OleDbCommand("select count(u_id) from userinfo",conn);
				conn.Open();
				AspNetPager1.RecordCount = (int)cmd.ExecuteScalar();
				conn.Close();
				DataBind();
			}
		}
		/// <summary>
		/// Because it is declared in this class, DataBind() calls here reach this method instead of
		/// Control.DataBind, so only Repeater1 is bound.
		/// </summary>
		private void DataBind() //绑定数据,将数据库的内容输出到前台。
		{ 
			string orderfield = Request.QueryString["user"];
			// The value is spliced into ORDER BY, so only letters, digits and underscores pass.
			// For example, user=u_post sorts by u_post descending, while an absent value or "u
			// post" falls back to u_id.
			if(orderfield == null || !Regex.IsMatch(orderfield, "^[A-Za-z0-9_]+$"))
				orderfield = "u_id";
			cmd = new OleDbCommand("SELECT *  FROM userinfo inner join usergrade on userinfo.u_grade=usergrade.g_id  order by "+orderfield+" desc",conn);         //查询数据库
			OleDbDataAdapter myCommand = new OleDbDataAdapter(cmd);//定义数据
			DataSet ds = new DataSet();
			// Fill skips earlier rows and keeps one page: with PageSize 20 and CurrentPageIndex 3
			// it starts at record 40 and keeps up to 20 rows. The adapter opens and closes the
			// closed connection itself.
			myCommand.Fill(ds,AspNetPager1.PageSize*(AspNetPager1.CurrentPageIndex-1),AspNetPager1.PageSize, "userinfo"); //赋值
			Repeater1.DataSource = ds.Tables["userinfo"];  //重复器数据
			Repeater1.DataBind();  //数据绑定
			this.AspNetPager1.CustomInfoText="记录总数：<b>"+this.AspNetPager1.RecordCount.ToString()+"</b>";
			this.AspNetPager1.CustomInfoText+=" 总页数：<b>"+this.AspNetPager1.PageCount.ToString()+"</b>";
			this.AspNetPager1.CustomInfoText+=" 当前页：<font color=\"red\"><b>"+this.AspNetPager1.CurrentPageIndex.ToString()+"</b></font>";
			conn.Close();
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
			this.AspNetPager1.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler( this.AspNetPager1_PageChanged_1);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		private void AspNetPager1_PageChanged_1(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The index must be set before DataBind, because DataBind reads CurrentPageIndex to
			// compute the start record.
			AspNetPager1.CurrentPageIndex = e.NewPageIndex;
			DataBind();
		}
	}
}
