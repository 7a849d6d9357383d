/*
 * Stores a posted reply and refreshes the forum counters. Page_Load checks the cookie and the byte
 * lengths of subject and content. It then builds four commands on one connection and runs them in
 * this order: insert into forum_4, bump the topic in forum_3, bump the board in forum_2, and bump
 * the poster's totals in userinfo. After a successful run it sums the board counters and rewrites
 * Writerfile1.aspx with an HTML statistics table; a failed run redirects to index.aspx instead.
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
	///		reply_articleto 的摘要说明。
	/// </summary>
	public class reply_articleto : System.Web.UI.Page
	{
		protected System.DateTime dtStartTime = System.DateTime.Now;    //取得页面开始时间
		protected int intRunTime;    //运行时间
		protected OleDbCommand cmd;//定义增加验证新信息SQL查询命令
		protected OleDbCommand cmd3;//定义更新主题表查询命令
		protected OleDbCommand cmd4;//定义更新论坛表查询命令
		protected OleDbCommand cmd5;//定义更新用户表明细
		protected OleDbConnection conn;//定义SQL连接级

		public string OleDbSqlvisited; //定义更新最后回复命名栏名称
		public string OleDbSqlforum;//定义更新最后论坛命名栏名称
		public DataSet dsPending;//定义查询命名栏
		public DataSet dsPending3;//定义查询命名栏
		public string sql;//定义查询语句主贴查询显示最后标题
		public string sql3;//定义查询语句今日发贴显示统计
		protected string lastmotif;
		protected string OleDbuser;//定义用户积分增加语句名
		public int userjudge2;
		public int userjudge3;
		public int sum1;
		public int sum2;
		public int sum3;
		public int sum4;
		public int sum5;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Request.Cookies["jusername"] == null)
				Response.Redirect("logine.aspx");
			// Concatenating with "" turns an absent form field into an empty string, so
			// GetByteCount never sees null.
			string judgecontent = ""+Request.Form["content"]+"";
			userjudge2 = System.Text.Encoding.Default.GetByteCount(""+Request.Form["subject"]+"");
			userjudge3 = System.Text.Encoding.Default.GetByteCount(judgecontent);
			// Limits are in bytes of the default code page. In a two-byte-per-character code page,
			// 26 Chinese characters in the subject give 52 bytes and fail the 50-byte limit; empty
			// content also fails.
			if(userjudge2>50 || userjudge3>16240 || userjudge3==0)
			{
				Response.Redirect("announcerror.aspx");
			}
			//公告新增信息查询语句
			string OleDbSql;//定义查询语句
			// This local hides the conn field, and every command and adapter below uses it.
			OleDbConnection conn = new OleDbConnection(System.Configuration.ConfigurationSettings.AppSettings["cnFriends.ConnectionString"]);//定义数据库表链接字符串位置
			System.Text.StringBuilder sqlsb1 = new System.Text.StringBuilder();//定义sql字符在工作栏
			System.Collections.ArrayList parList1 = new System.Collections.ArrayList();//定义数据栏
			sqlsb1.Append("INSERT INTO [forum_4] (f4_motif,f4_content,f4_face,f4_name,f4_sy1,f4_sy2,f4_uip,f4_html)  "); 
			sqlsb1.Append("values(?,?,?,?,?,?,?,?)");
			// OleDb binds ? markers by position, so the order of parList1 must match the column
			// list from f4_motif through f4_html.
			parList1.Add(Request.Form["subject"]);
			parList1.Add(Request.Form["content"]);
			parList1.Add(Request.Form["f3_face"]);
			parList1.Add(Request.Cookies["jusername"].Value);
			parList1.Add(System.Convert.ToInt32(Request.Form["f2_sy"]));
			parList1.Add(System.Convert.ToInt32(Request.Form["f3_sy"]));
			parList1.Add(Request.UserHostAddress);
			// An absent f3_html field is null, which also differs from "", so only an empty
			// submitted value stores 1.
			if(Request.Form["f3_html"] != "")
				parList1.Add(0);
			else
				parList1.Add(1);
			OleDbSql = sqlsb1.ToString();
			OleDbCommand cmd = new OleDbCommand(OleDbSql,conn);
			// Null values, such as absent form fields, are bound as empty strings.
			foreach(object par in parList1)
				cmd.Parameters.Add("?", par == null ? "" : par);

			//定义更新主题数据库
			OleDbSqlvisited = "update [forum_3] set f3_replynum=f3_replynum+1,f3_now='" + DateTime.Now + "',f3_replyname=? where f3_id=" + System.Convert.ToInt32(Request.Form["f3_sy"]) + "";
			cmd3 = new OleDbCommand(OleDbSqlvisited,conn);
			cmd3.Parameters.Add("?", Request.Cookies["jusername"].Value);
			sql = "SELECT f3_motif  from forum_3 where f3_id="+System.Convert.ToInt32(Request.Form["f3_sy"])+" order by f3_id desc";
			dsPending = new DataSet();
			OleDbDataAdapter myCommand3 = new OleDbDataAdapter(sql, conn);
			myCommand3.Fill(dsPending, "forum_3");
			lastmotif = Convert.ToString(dsPending.Tables[0].Rows[0]["f3_motif"]);
			OleDbSqlforum = "update [forum_2] set f2_replynum=f2_replynum+1,f2_todaynum=f2_todaynum+1,f2_lastpostuser=?,f2_lastposttime='" + DateTime.Now + "',f2_lastrootid=" + System.Convert.ToInt32(Request.Form["f3_sy"]) + ",f2_lasttopic=? where f2_id=" + System.Convert.ToInt32(Request.Form["f2_sy"]) + "";
			cmd4 = new OleDbCommand(OleDbSqlforum,conn);
			// Parameter order follows the markers: the poster name fills f2_lastpostuser, then the
			// topic title read above fills f2_lasttopic.
			cmd4.Parameters.Add("?", Request.Cookies["jusername"].Value);
			cmd4.Parameters.Add("?", "" + lastmotif);
			OleDbuser = "update [userinfo]  SET u_post=u_post+1,u_money=u_money+1,u_fenshu=u_fenshu+1 where u_user=?";
			cmd5 = new OleDbCommand(OleDbuser,conn);
			cmd5.Parameters.Add("?", "" + Request.Cookies["jusername"].Value);
			//一起执行的查询
			conn.Open();//更新这个用户的信息为将回复数量加1，声望加1，现金加1
			bool exedata = true;
			// The four statements run without a transaction, so any that finished before an
			// exception stay applied when the catch leads to the redirect.
			try
			{
				cmd.ExecuteNonQuery();
				cmd3.ExecuteNonQuery();
				cmd4.ExecuteNonQuery();
				cmd5.ExecuteNonQuery();
			}
			catch
			{
				exedata = false;
			}
			finally
			{
				conn.Close();
			}
			if(exedata)
			{
			}
			else
			{
				Response.Redirect("index.aspx");
			}

			#region 统计页面
			sql3 = "SELECT sum(f2_topicnum) as  sum1,sum(f2_replynum) as sum2,sum(f2_todaynum) as sum3,sum(f2_yestoday) as sum4  FROM forum_2";//定义数据库表查询语句作在统计页面之用
			dsPending3 = new DataSet();
			OleDbDataAdapter myCommand2 = new OleDbDataAdapter(sql3, conn);
			myCommand2.Fill(dsPending3, "forum_2");
			DataBind();
			sum1 = Convert.ToInt32(dsPending3.Tables[0].Rows[0]["sum1"]);
			sum2 = Convert.ToInt32(dsPending3.Tables[0].Rows[0]["sum2"]);
			sum3 = Convert.ToInt32(dsPending3.Tables[0].Rows[0]["sum3"]);//当日统计已随回复加一
			sum4 = Convert.ToInt32(dsPending3.Tables[0].Rows[0]["sum4"]);
			// Total posts are topics plus replies; for example, 100 topics and 400 replies give
			// 500.
			sum5 = sum1 + sum2;
			// Locking the shared Application object keeps concurrent requests from writing the
			// file at the same time. The file is overwritten, not appended, in gb2312.
			lock(Application)
			using(System.IO.StreamWriter FSdata = new System.IO.StreamWriter(Server.MapPath("Writerfile1.aspx"),false,System.Text.Encoding.GetEncoding("gb2312")))//定义流文件写入状态为sfdata
			{
				FSdata.Write("<table width='100%' border='0' cellspacing='0' cellpadding='0'>");
				FSdata.WriteLine("<tr> ");
				FSdata.WriteLine("<td width='50%'>今日发贴：<font color=#ff0000><b>"+sum3+"</b></font> 篇</td>");
				FSdata.Write("<td width='50%'>主题总数：<b>"+sum1+"</b> 篇 </td>");
				FSdata.Write("</tr>");
				FSdata.Write("<tr>");
				FSdata.Write("<td width='50%'>昨日发贴：<b>"+sum4+"</b> 篇 </td>");
				FSdata.Write("<td width='50%'>帖子总数：<b>"+sum5+"</b> 篇 </td>");
				FSdata.Write("</tr>");
				FSdata.Write("</table>");
				FSdata.Close();//写入关闭
			}
			conn.Close();
			#endregion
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
