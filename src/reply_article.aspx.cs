/*
 * Prepares a reply form for a topic. It needs the jusername cookie and reads the forum_3 topic
 * named by f3_id to get its title. Depending on the reply query value, it builds a quoted block in
 * freply. Value 2 quotes the topic itself; value 3 loads the forum_4 reply named by f4_id and
 * quotes that; any other value leaves freply unset.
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
	///		reply_article 的摘要说明。
	/// </summary>
	public class reply_article : System.Web.UI.Page
	{
		protected System.DateTime dtStartTime = System.DateTime.Now;    //取得页面开始时间
		protected int intRunTime;    //运行时间
		protected System.Web.UI.HtmlControls.HtmlInputText password;
		public string usercookies;
		public string f3title;
		public string f3content;
		public string freply;
		public string f3name;
		public string f3date;
		public System.DateTime f3time;
		protected OleDbCommand cmd;
		protected OleDbConnection conn;
		public DataSet dsPending1;
		public string sql1;
		public DataSet dsPending;
		public string sql;//定义查询语句
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Request.Cookies["jusername"] != null)
				usercookies = Request.Cookies["jusername"].Value;
			else
				Response.Redirect("logine.aspx");
			conn = new OleDbConnection(System.Configuration.ConfigurationSettings.AppSettings["cnFriends.ConnectionString"]);//定义数据库链接
			// Convert.ToInt32 turns an absent f3_id into 0 and throws on non-numeric text, so only
			// an integer reaches the SQL text.
			sql = "select f3_motif,f3_content,f3_name,f3_date,f3_time from forum_3  where f3_id=" +Convert.ToInt32(Request.QueryString["f3_id"]) + "";//查询数据库主贴的内容为引用做准备
			dsPending = new DataSet();
			OleDbDataAdapter myCommand = new OleDbDataAdapter(sql, conn);
			myCommand.Fill(dsPending, "forum_3");
			DataBind();
			// Redirect ends the response, so Rows[0] below is read only when the topic row exists.
			if(dsPending.Tables[0].Rows.Count == 0)
				Response.Redirect("index.aspx");

			f3title = Convert.ToString(dsPending.Tables[0].Rows[0]["f3_motif"]);
			#region 引用
			if(Convert.ToString(Request.QueryString["reply"]) == "2")
			{
				f3content = Convert.ToString(dsPending.Tables[0].Rows[0]["f3_content"]);
				f3name = Convert.ToString(dsPending.Tables[0].Rows[0]["f3_name"]);
				f3date = Convert.ToString(dsPending.Tables[0].Rows[0]["f3_date"]);
				// For name "a" and date "d" this yields "[quote][b]以下是引用a在d的发言：[/b]", followed by
				// a newline, the content and "[/quote]".
				freply = "[quote][b]以下是引用"+f3name+"在"+f3date+"的发言：[/b]\n"+f3content+"[/quote]";
				dsPending.Clear();
			}
			#endregion
			#region 回复
			if(Convert.ToString(Request.QueryString["reply"]) == "3")
			{
				// f4_id goes through the same integer conversion as f3_id. The f3content, f3name
				// and f3date fields are reused for the reply row, so the quote format matches the
				// topic case.
				sql1 = "select f4_content,f4_name,f4_date,f4_time from forum_4  where f4_id=" +Convert.ToInt32(Request.QueryString["f4_id"]) + "";
				dsPending1 = new DataSet();
				OleDbDataAdapter myCommand1 = new OleDbDataAdapter(sql1, conn);
				myCommand1.Fill(dsPending1, "forum_4");
				DataBind();
				if(dsPending1.Tables[0].Rows.Count == 0)
					Response.Redirect("index.aspx");

				f3content = Convert.ToString(dsPending1.Tables[0].Rows[0]["f4_content"]);
				f3name = Convert.ToString(dsPending1.Tables[0].Rows[0]["f4_name"]);
				f3date = Convert.ToString(dsPending1.Tables[0].Rows[0]["f4_date"]);
				freply = "[quote][b]以下是引用"+f3name+"在"+f3date+"的发言：[/b]\n"+f3content+"[/quote]";
				dsPending1.Clear();
			}
			#endregion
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
			this.Load += new System.EventHandler(this.Page_Load);
		}

		private void Repeater1_ItemCommand(object source, System.Web.UI.WebControls.RepeaterCommandEventArgs e)
		{
		}
	}
}
