/*
 * Builds a logged-in user's panel page from the jusername cookie. It loads the user's userinfo row
 * into dsPending, plus the five newest messages addressed to the user with their total. It also
 * loads the five newest topics the user started with their total, and an HTML notice about unread
 * messages. Every query binds the user name as an OleDb parameter, and the connection is opened
 * and closed around each block.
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
	///		user_board 的摘要说明。
	/// </summary>
	public class user_board : System.Web.UI.Page
	{
		protected System.DateTime dtStartTime = System.DateTime.Now;    //取得页面开始时间
		protected int intRunTime;    //运行时间
		protected OleDbCommand cmd;//定义查询语句主界面查询显示最后标题
		protected OleDbCommand cmd1;//定义查询语句查询邮件
		protected OleDbCommand cmd2;
		protected OleDbCommand cmd3;//定义查询语句查询邮件总数统计
		protected OleDbCommand cmd4;//定义查询语句查询权力贴
		protected OleDbCommand cmd5;
		protected OleDbCommand cmd6;
		protected OleDbConnection conn;//定义SQL连接级
		protected System.Web.UI.WebControls.Repeater usernews;
		protected System.Web.UI.WebControls.Repeater userpower;
		public DataSet dsPending;//定义查询命名栏
		public string sql;//定义查询语句主界面查询显示最后标题
		public float upostdel;//定义升级数
		public int showarticle;//定义邮件条数
		public string norecord;//定义邮件无内容情况
		public int showpower;//定义权力贴数目
		public string nopower;//定义权力贴无内容情况

		public string usercookies;//定义用户名
		public string messagejudge;//定义判断短信命名栏
		public DataSet dsuser;//定义查询命名栏
		public int countnews;//--定义新信息数目
		/// <summary>
		/// Maps 0 to 111 and any other value to 112; the argument must be a boxed int or the cast
		/// throws.
		/// </summary>
		public int JudgeImage(object o)
		{
			if((int)o == 0)
				return 111;
			else
				return 112;
		}
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Request.Cookies["jusername"] != null)
				usercookies = Request.Cookies["jusername"].Value;
			else
				Response.Redirect("logine.aspx");		
			conn = new OleDbConnection(System.Configuration.ConfigurationSettings.AppSettings["cnFriends.ConnectionString"]);//定义数据库链接
			//查询语句主界面查询显示最后标题
			sql = "SELECT *  FROM userinfo WHERE u_User = ?";
			dsPending = new DataSet();
			OleDbDataAdapter myCommand = new OleDbDataAdapter(sql, conn);
			// "" + usercookies passes an empty string rather than null as the parameter value.
			myCommand.SelectCommand.Parameters.Add("?", "" + usercookies);
			myCommand.Fill(dsPending, "userinfo");
			DataBind();

			#region 最近5条短消息
			//定义查询语句查询邮件
			DataSet ds2 = new DataSet();
			OleDbDataAdapter myCommand2 = new OleDbDataAdapter("select top 5 * from forum_5 where p_take=? order by p_id desc", conn);
			myCommand2.SelectCommand.Parameters.Add("?", "" + usercookies);
			OleDbCommand sqlcommand = new OleDbCommand("select count(p_id) from forum_5 where p_take=?", conn);//定义
			sqlcommand.Parameters.Add("?", "" + usercookies);
			conn.Open();
			// The count covers all messages to the user, while the list below holds at most five.
			// With 12 messages, showarticle is 12 and five rows are bound.
			showarticle = (int)sqlcommand.ExecuteScalar();//短信总数按指定列计算值的数目
			myCommand2.Fill(ds2, "forum_5"); //赋值
			usernews.DataSource = ds2.Tables["forum_5"];  //重复器数据
			DataBind();
			conn.Close();
			// norecord stays null unless the inbox count is zero.
			if(showarticle == 0)//定义没有邮件情况
				norecord = "您的收件箱中没有任何内容。";
			#endregion

			#region 最近5条权力贴
			//定义查询语句查询权力贴
			DataSet ds3 = new DataSet();
			OleDbDataAdapter myCommand3 = new OleDbDataAdapter("select top 5  f3_id, f3_motif, f3_face, f3_sy, f3_name, f3_now from forum_3 where f3_name=? order by f3_id desc", conn);
			myCommand3.SelectCommand.Parameters.Add("?", "" + usercookies);
			OleDbCommand sqlcommand3 = new OleDbCommand("select count(f3_id) from forum_3  where f3_name=?", conn);//定义权力贴统计语句
			sqlcommand3.Parameters.Add("?", "" + usercookies);
			conn.Open();
			// This follows the same pattern as the messages block, counting forum_3 rows whose
			// f3_name equals the user.
			showpower = (int)sqlcommand3.ExecuteScalar();//权力贴数目
			myCommand3.Fill(ds3, "forum_3"); //赋值
			userpower.DataSource = ds3.Tables["forum_3"];  //重复器数据
			DataBind();
			conn.Close();
			if(showpower == 0)//定义没有权力贴情况
				nopower = "未发表任何文章";
			#endregion

			#region 短信息提示
			// Rows with p_yn=0 are the ones treated as new messages.
			cmd5 = new OleDbCommand("select p_id from forum_5  where p_take=? and p_yn=0",conn);
			cmd5.Parameters.Add("?", "" + usercookies);
			OleDbCommand cmd2 = new OleDbCommand("select count(p_id) from forum_5 where p_take=? and p_yn=0", conn);
			cmd2.Parameters.Add("?", "" + usercookies);
			dsuser = new DataSet();
			// cmd5.Connection is conn, so this opens the shared connection for both cmd2 and cmd5.
			cmd5.Connection.Open();
			countnews = (int)cmd2.ExecuteScalar();
			OleDbDataReader newsreader = cmd5.ExecuteReader();
			// The reader only tests whether at least one new message exists. The number shown
			// comes from countnews, so 3 unread messages give "( 3 )".
			if (newsreader.Read() == true)
				messagejudge = "<img src=images/newmail.gif border=0> <a href=user_board_message.aspx><font color=red>您的收件箱中有新的短消息<b>( " + (countnews ) + " )</b>封</font></a>";
			else
				messagejudge = "<img src=images/newmail.gif border=0> <a href=user_board_message.aspx><font color=#999999>您的收件箱中没有新的短消息</font></a>";

			cmd5.Connection.Close();
			dsuser.Clear();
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
	}
}
