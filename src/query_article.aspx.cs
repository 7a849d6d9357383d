/*
 * Searches one board's topics, with the board taken from the f2_id query value and the mode from
 * the type query value. Type 1 lists distillate topics, type 2 matches titles containing the title
 * value, and type 3 matches the exact author in f3_name; every mode leaves out topics with state
 * 2. Page_Load requires the jusername cookie, counts the matches for the pager on first load and
 * binds the first page, and the PageChanged handler binds later pages through DataBind. The count
 * queries here and the list queries in DataBind use the same filters, and a change to one must be
 * copied to the other so the totals match the rows.
 */
namespace sellarex
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using Wuqi.Webdiyer;

	/// <summary>
	///		query_article 的摘要说明。
	/// </summary>
	public class query_article : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Repeater parent;
		protected System.Web.UI.WebControls.Repeater Repeater1;
		protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
		public string usercookies;
		protected System.Data.OleDb.OleDbCommand cmd;
		protected System.Data.OleDb.OleDbConnection conn;
		public string dotitle;
		public string message;
		public string str;
		public int titlejudge;

		//取得最后回复者
		public string GetReply(object o)
		{
			// DBNull or an empty name gives the not-replied text. Otherwise the result is a user
			// link, with the name URL-encoded in the address and HTML-encoded in the text.
			if(Convert.IsDBNull(o)||(string)o=="")
				return "尚未回复";
			else
				return  "<a href='user_infor.aspx?u_user="+HttpUtility.UrlEncode((string)o)+"' target='_blank'>" + HttpUtility.HtmlEncode((string)o) + "</a>";
		}
		//判断图标
		public string JudgeImage(string s_1,string s_2,string s_3,int s_4)
		{
			// The first match wins, in this order: s_1 of 4, s_1 of 3, s_2 of 1, s_3 of 1, then
			// s_4 of at least 10. For example, s_2 of 1 with s_4 of 50 gives isbest.gif.
			if(s_1 == "4") 
				return "ztop.gif";
			else if(s_1 == "3") 
				return "istop.gif";
			else if (s_1 != "3" && s_1 != "4"&& s_2 =="1") 
				return "isbest.gif";
			else if(s_3 =="1") 
				return "lockfolder.gif";						
			else if(s_4 >= 10)
				return "hotfolder.gif";
			else 
				return "folder.gif";
			
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			string titlepp;
			titlepp=""+Request.QueryString["title"]+"";
			// Byte length in the default ANSI encoding; a missing title gives "" and 0 bytes.
			titlejudge = System.Text.Encoding.Default.GetByteCount(titlepp);
			if(Request.Cookies["jusername"]!=null)
				usercookies=Request.Cookies["jusername"].Value;
			else
				Response.Redirect("logine.aspx");
			// A title search with no title goes to the error page instead of running with "%%",
			// which would match every topic.
			if(titlejudge==0&&Request.QueryString["type"]=="2")
				Response.Redirect("announcerror.aspx");
			conn = new System.Data.OleDb.OleDbConnection(System.Configuration.ConfigurationSettings.AppSettings["cnFriends.ConnectionString"]);
			if (!this.IsPostBack)
			{
				if(Convert.ToString(Request.QueryString["type"])=="1")
				{//查询精华
					cmd=new System.Data.OleDb.OleDbCommand("select count(f3_id) from forum_3 where f3_sy=?"+
						" and f3_state<>2 and f3_distillate=1 ",conn);
					cmd.Parameters.Add("@f3_sy",System.Data.OleDb.OleDbType.Integer).Value=Request.QueryString["f2_id"];
					dotitle="精华文章";
				}
				if(Convert.ToString(Request.QueryString["type"])=="2")
				{//查询标题
					cmd=new System.Data.OleDb.OleDbCommand("select count(f3_id) from forum_3 where f3_sy=?"+
						" and f3_state<>2 and f3_motif like ? ",conn);
					cmd.Parameters.Add("@f3_sy",System.Data.OleDb.OleDbType.Integer).Value=Request.QueryString["f2_id"];
					cmd.Parameters.Add("@f3_motif",System.Data.OleDb.OleDbType.VarWChar).Value="%"+Request.QueryString["title"]+"%";
					dotitle="论坛搜索";
				}
				if(Convert.ToString(Request.QueryString["type"])=="3")
				{//查询作者名
					cmd=new System.Data.OleDb.OleDbCommand("select count(f3_id) from forum_3 where f3_sy=?"+
						" and f3_state<>2 and f3_name=? ",conn);
					cmd.Parameters.Add("@f3_sy",System.Data.OleDb.OleDbType.Integer).Value=Request.QueryString["f2_id"];
					cmd.Parameters.Add("@f3_name",System.Data.OleDb.OleDbType.VarWChar).Value=Convert.ToString(Request.QueryString["f3_name"]);
					dotitle="论坛搜索";
				}
				// cmd starts null on each request, so any type other than 1, 2 or 3 leaves it null
				// and the visitor is redirected.
				if(cmd==null)
					Response.Redirect("announcerror.aspx");
				conn.Open();
				// finally closes the connection even if the count query throws; the exception
				// still propagates.
				try
				{
				AspNetPager1.RecordCount=(int)cmd.ExecuteScalar();
				}
				finally
				{
				conn.Close();
				}
				if(AspNetPager1.RecordCount == 0)
				{
					message="<tr align=center bgColor=#ffffff height=28><td colSpan=5>未搜索到任何记录</td></tr>";
				}
				this.DataBind();
			}
		}
		/// <summary>
		/// Hides the inherited DataBind. It rebuilds the list query for the same type and keeps
		/// only the current page: page 2 with PageSize 15 skips 15 rows and keeps up to 15, with
		/// higher f3_top first and then newest.
		/// </summary>
		private void DataBind()
		{
			
			if(Convert.ToString(Request.QueryString["type"])=="1")
			{
				cmd=new System.Data.OleDb.OleDbCommand("SELECT f3_id, f3_motif, f3_count, f3_face, f3_sy, f3_state, f3_top,"+
					"f3_distillate, f3_name, f3_now, f3_replynum, f3_replyname from forum_3 where f3_sy=? and f3_state<>2"+
					" and f3_distillate=1 ORDER BY f3_top DESC ,f3_now DESC",conn);
				cmd.Parameters.Add("@f3_sy",System.Data.OleDb.OleDbType.Integer).Value=Request.QueryString["f2_id"];
			}
			if(Convert.ToString(Request.QueryString["type"])=="2")
			{
				cmd=new System.Data.OleDb.OleDbCommand("SELECT f3_id, f3_motif, f3_count, f3_face, f3_sy, f3_state, f3_top,"+
					"f3_distillate, f3_name, f3_now, f3_replynum, f3_replyname from forum_3 where f3_sy=?"+
					" and f3_state<>2 and f3_motif like ? ORDER BY f3_top DESC ,f3_now DESC",conn);
				cmd.Parameters.Add("@f3_sy",System.Data.OleDb.OleDbType.Integer).Value=Request.QueryString["f2_id"];
				cmd.Parameters.Add("@f3_motif",System.Data.OleDb.OleDbType.VarWChar).Value="%"+Request.QueryString["title"]+"%";
			}
			if(Convert.ToString(Request.QueryString["type"])=="3")
			{
				cmd=new System.Data.OleDb.OleDbCommand("SELECT f3_id, f3_motif, f3_count, f3_face, f3_sy, f3_state, f3_top,"+
					"f3_distillate, f3_name, f3_now, f3_replynum, f3_replyname from forum_3 where f3_sy=?"+
					" and f3_state<>2 and f3_name=? ORDER BY f3_top DESC ,f3_now DESC",conn);
				cmd.Parameters.Add("@f3_sy",System.Data.OleDb.OleDbType.Integer).Value=Request.QueryString["f2_id"];
				cmd.Parameters.Add("@f3_name",System.Data.OleDb.OleDbType.VarWChar).Value=Convert.ToString(Request.QueryString["f3_name"]);
			}
			System.Data.OleDb.OleDbDataAdapter myCommand = new System.Data.OleDb.OleDbDataAdapter(cmd);
			System.Data.DataSet myDataSet = new System.Data.DataSet();
			myCommand.Fill(myDataSet,(AspNetPager1.PageSize*(AspNetPager1.CurrentPageIndex-1)),AspNetPager1.PageSize,"forum_3");
			Repeater1.DataSource=myDataSet.Tables["forum_3"];
			Repeater1.DataBind();
			this.AspNetPager1.CustomInfoText="记录总数：<b>"+AspNetPager1.RecordCount.ToString()+"</b>";
			this.AspNetPager1.CustomInfoText+=" 总页数：<b>"+AspNetPager1.PageCount.ToString()+"</b>";
			this.AspNetPager1.CustomInfoText+=" 当前页：<font color=\"red\"><b>"+AspNetPager1.CurrentPageIndex.ToString()+"</b></font>";
		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.AspNetPager1.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(AspNetPager1_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		/// <summary>
		/// The new index must be stored before DataBind, which reads CurrentPageIndex for its row
		/// offset.
		/// </summary>
		private void AspNetPager1_PageChanged(Object src, PageChangedEventArgs e) 
		{
			this.AspNetPager1.CurrentPageIndex = e.NewPageIndex;
			this.DataBind();
		}
		protected DateTime dtStartTime = DateTime.Now;
	}
}
