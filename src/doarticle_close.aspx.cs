/*
 * Carries out a moderator action on the forum_3 post named by f3_id, with the query value type
 * choosing the action. The page finds the caller from the jusername cookie, loads the post and its
 * author's grade, and checks that the caller may act on it. Only when action=action does it build
 * a post update, an optional score and money change for the author, an optional notice message and
 * a log row. It then runs these on one connection and redirects by outcome. Lock, unlock and
 * delete set f3_state; the pin types set f3_top; raise sets f3_now; feature and unfeature set
 * f3_distillate.
 */
namespace sellarex 
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		doarticle_close 的摘要说明。
	/// </summary>
	public class doarticle_close : System.Web.UI.Page
	{
		public string usercookies;
		protected int intRunTime;
		protected System.Data.OleDb.OleDbConnection conn;
		protected System.Data.OleDb.OleDbCommand cmd;
		protected System.Data.OleDb.OleDbCommand cmd5;
		protected System.Data.OleDb.OleDbCommand cmd6;
		protected System.Data.OleDb.OleDbCommand cmd7;
		protected System.Data.OleDb.OleDbCommand cmd8;
		public DataSet dsPending;
		public DataSet dsuser;
		public DataSet dsPending1;
		/// <summary>
		/// The post's f3_sy value, matched against umf2_id in user_f2 to find the board's
		/// moderators.
		/// </summary>
		protected int powerjudge;
		/// <summary>
		/// The caller's grade read from userinfo; a value of 1 skips the moderator check.
		/// </summary>
		protected int usergrade;
		protected string powername;
		/// <summary>
		/// The author's grade; the caller's grade number must be strictly below it.
		/// </summary>
		protected int powergrade;
		public String sql;
		public String sql1;
		public string aboutype;
		/// <summary>
		/// The value written to the column chosen by type; it stays at its default 0 for types 3, 5
		/// and 9, which assign none.
		/// </summary>
		protected int aboutvalue;
		protected int f3_id;
		protected int f2_id;
		protected string OleDbSqlforum;
		protected string OleDbsql;
		protected string OleDbsqladd;
		protected string OleDbsqluser;
		protected string OleDbsqlmessage;
		protected string userscore;
		protected string usermoney;
		public string f3title;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			//判断cookies是否存在
			if (Request.Cookies["jusername"]!=null)
			{
				usercookies=Request.Cookies["jusername"].Value;
			}
			else
			{
				Response.Redirect("logine.aspx");
			}				
			// type is compared as an exact string, and an unknown or missing type leaves aboutype
			// null, so no post update is built later.
			if (Request.QueryString["type"]=="1")
			{
				aboutype="锁定";
				aboutvalue=1;
			}
			if (Request.QueryString["type"]=="2")
			{
				aboutype="解锁";
				aboutvalue=0;				
			}
			if (Request.QueryString["type"]=="3")
			{
				aboutype="提升";
			}
			if (Request.QueryString["type"]=="4")
			{
				aboutype="删除";
				aboutvalue=2;
			}
			if (Request.QueryString["type"]=="5")
			{
				aboutype="移动";
			}
			if (Request.QueryString["type"]=="6")
			{
				aboutype="固顶";
				aboutvalue=3;
			}
			if (Request.QueryString["type"]=="7")
			{
				aboutype="总固顶";
				aboutvalue=4;
			}
			if (Request.QueryString["type"]=="8")
			{
				aboutype="解除固顶";
				aboutvalue=0;
			}		
			if (Request.QueryString["type"]=="9")
			{
				aboutype="惩罚或奖励";
			}
			if (Request.QueryString["type"]=="10")
			{
				aboutype="加为精华";
				aboutvalue=1;
			}
			if (Request.QueryString["type"]=="11")
			{
				aboutype="精华取消";
				aboutvalue=0;
			}
			//在论坛的帖子中显示作者的名字并得到它的等级
			conn = new System.Data.OleDb.OleDbConnection(System.Configuration.ConfigurationSettings.AppSettings["cnFriends.ConnectionString"]);
			//按登录时保存的用户名(其cookie已由Global验过签名)从数据库读取当前用户的等级
			DataSet dslogin = new DataSet();
			System.Data.OleDb.OleDbDataAdapter myCommand4 = 
				new System.Data.OleDb.OleDbDataAdapter("select u_grade from userinfo where u_User=?", conn);
			myCommand4.SelectCommand.Parameters.AddWithValue("?", ""+usercookies+"");
			myCommand4.Fill(dslogin,"userinfo");
			// A cookie name with no matching userinfo row goes back to logine.aspx before any
			// grade is read.
			if (dslogin.Tables[0].Rows.Count==0)
			{
				Response.Redirect("logine.aspx");
				return;
			}
			usergrade=System.Convert.ToInt32(dslogin.Tables[0].Rows[0]["u_grade"]);
			sql="SELECT f3_id,f3_motif,f3_content,f3_name,f3_sy  FROM forum_3  WHERE f3_id =?";
			dsPending = new DataSet();
			
			System.Data.OleDb.OleDbDataAdapter myCommand2 = 
				new System.Data.OleDb.OleDbDataAdapter(sql, conn);
			myCommand2.SelectCommand.Parameters.AddWithValue("?", System.Convert.ToInt32(Request.QueryString["f3_id"]));
			myCommand2.Fill(dsPending,"forum_3");
			Page.DataBind();
			// A missing post redirects, ending the request before the Rows[0] reads below.
			if (dsPending.Tables[0].Rows.Count==0)
				Response.Redirect("index.aspx");
			powerjudge=System.Convert.ToInt32(dsPending.Tables[0].Rows[0]["f3_sy"]);
			powername=System.Convert.ToString(dsPending.Tables[0].Rows[0]["f3_name"]);
			f3title=System.Convert.ToString(dsPending.Tables[0].Rows[0]["f3_motif"]);
			dsuser = new DataSet();
			//判断是否是加密版块的管理员其值为0或是否是该贴作者,否则要是要版主以上权限
			cmd = new System.Data.OleDb.OleDbCommand("select umf2_id from user_f2 where umf2_id=? and um_name=?",conn);
			cmd.Parameters.AddWithValue("?", powerjudge);
			cmd.Parameters.AddWithValue("?", ""+Request.Cookies["jusername"].Value+"");
			
			cmd.Connection.Open();
			//读userinfo表得到作者的等级
			sql1="SELECT u_grade,u_user from userinfo  WHERE u_user =?";
			dsPending1 = new DataSet();
			System.Data.OleDb.OleDbDataAdapter myCommand3 = 
				new System.Data.OleDb.OleDbDataAdapter(sql1, conn);
			myCommand3.SelectCommand.Parameters.AddWithValue("?", powername);
			myCommand3.Fill(dsPending1,"userinfo");
			Page.DataBind();
			// The value goes through a string before ToInt32, so text and numeric grades convert
			// the same way. An author missing from userinfo makes Rows[0] throw here.
			powergrade=System.Convert.ToInt32(System.Convert.ToString(dsPending1.Tables[0].Rows[0]["u_grade"]));
			
			
			System.Data.OleDb.OleDbDataReader dr=cmd.ExecuteReader();
			try
			{
			// Only board moderators or grade-1 callers get past this point, so a grade-3 caller
			// with no user_f2 row is refused.
			if (!dr.Read() && usergrade!=1)
			{
				Response.Redirect("power_error.aspx");
				return;
			}
			//判断权限
			if (powergrade<=usergrade && System.Convert.ToString(usercookies)!="站务管理员")
			{
				Response.Redirect("power_error.aspx");
				return;
			}
			}
			finally
			{
				dr.Close();
				cmd.Connection.Close();
			}
			//当动作参数存在时，数据库动态sql语句构造
			if (System.Convert.ToString(Request.QueryString["action"])=="action")
			{
			//取得客户端输入的管理原因和留言信息
			string txtmsg1=""+Request.QueryString["content"]+"";
			string txtmsg2=""+Request.QueryString["title"]+"";
			// A zero byte count for both means the reason title and content are both empty, and
			// such a request is refused.
			if (System.Text.Encoding.Default.GetByteCount(txtmsg1)==0 && System.Text.Encoding.Default.GetByteCount(txtmsg2)==0)
			{
				Response.Redirect( "power_error.aspx");
			}
			else
			{			
			f3_id=Convert.ToInt32(Request.QueryString["f3_id"]);
			f2_id=Convert.ToInt32(Request.QueryString["f2_id"]);
			// The type branches below are exclusive, so sb holds at most one update statement, and
			// types 5 and 9 leave it empty.
			System.Text.StringBuilder sb=new System.Text.StringBuilder();
			System.Collections.ArrayList paras=new System.Collections.ArrayList();

			//用户与管理操作系统日志写进次数据库log中
			if (System.Convert.ToString(Request.QueryString["type"])=="1" || System.Convert.ToString(Request.QueryString["type"])=="2" ||	
				System.Convert.ToString(Request.QueryString["type"])=="4")
			{
				if (System.Convert.ToString(Request.QueryString["action"])=="action")
				{
					sb.Append("update [forum_3] set f3_state="+aboutvalue+" where f3_id="+f3_id+"");
				}
			}
			if (System.Convert.ToString(Request.QueryString["type"])=="6"|| System.Convert.ToString(Request.QueryString["type"])=="7" ||	
				System.Convert.ToString(Request.QueryString["type"])=="8")
			{
				if (System.Convert.ToString(Request.QueryString["action"])=="action")
				{
					sb.Append("update [forum_3] set f3_top="+aboutvalue+" where f3_id="+f3_id+"");
				}
			}
			//提升帖子
			if (System.Convert.ToString(Request.QueryString["type"])=="3")
			{
				if (System.Convert.ToString(Request.QueryString["action"])=="action")
				{
					// The timestamp is written as quoted text in the server's culture format.
					sb.Append("update [forum_3] set f3_now='"+System.DateTime.Now+"' where f3_id="+f3_id+"");
				}
			}		
			//添加、取消觉精华设置
			if (System.Convert.ToString(Request.QueryString["type"])=="10" || System.Convert.ToString(Request.QueryString["type"])=="11")
			{
				if (System.Convert.ToString(Request.QueryString["action"])=="action")
				{
					sb.Append("update [forum_3] set f3_distillate="+aboutvalue+" where f3_id="+f3_id+"");
				}

			}
			// paras has no entries, so Format returns the statement as built; when that is empty,
			// cmd5 is skipped below.
			OleDbsql=string.Format(sb.ToString(),paras.ToArray());	
			
			cmd5 = new System.Data.OleDb.OleDbCommand(OleDbsql,conn);
			//得到管理奖惩积分和金钱更改
			if (System.Convert.ToString(Request.QueryString["checkbox"])!="checkbox")
			{
				OleDbsqluser="update userinfo set u_fenshu=u_fenshu+(?),u_money=u_money+(?) where u_user=? ";
				cmd7 = new System.Data.OleDb.OleDbCommand(OleDbsqluser,conn);
				double dofenshu;
				double domoney;
				double.TryParse(Request.QueryString["dofenshu"], out dofenshu);
				double.TryParse(Request.QueryString["domoney"], out domoney);
				cmd7.Parameters.AddWithValue("?", dofenshu);
				cmd7.Parameters.AddWithValue("?", domoney);
				cmd7.Parameters.AddWithValue("?", powername);
				// These keep the raw query text for the message and log, so they can differ from
				// the numbers actually applied.
				userscore=System.Convert.ToString(Request.QueryString["dofenshu"]);
				usermoney=System.Convert.ToString(Request.QueryString["domoney"]);
			}
			else
			{
				// With the checkbox set, no score change runs, and the message and log report 0
				// for both values.
				userscore="0";
				usermoney="0";
			}
			//判断是否发送站内短信给用户是哪个用户发为管理人员名字
			if (System.Convert.ToString(Request.QueryString["ismsg"])=="1")
			{
				// The notice goes to the author in p_take, from the caller in p_send, with a fixed
				// title and a body built from the reason, action, score, money and msg.
				OleDbsqlmessage="INSERT INTO [forum_5](p_take,p_send,p_title,p_content)  values(?,?,'系统通知',?)";
				cmd8 = new System.Data.OleDb.OleDbCommand(OleDbsqlmessage,conn);
				cmd8.Parameters.AddWithValue("?", powername);
				cmd8.Parameters.AddWithValue("?", ""+usercookies+"");
				cmd8.Parameters.AddWithValue("?", "您的帖子因"+Request.QueryString["title"]+"|"+Request.QueryString["content"]+"而"+aboutype+"\r积分操作："+userscore+" 金钱操作："+usermoney+"\r"+usercookies+"留言:"+Request.QueryString["msg"]);
			}
			//操作日志添加进数据库log表中以数字形式保存即使论坛的版块或帖子名称改变不会对系统日志产生影响
			OleDbsqladd="insert into [log](l_announceid,l_boardid,l_touser,l_username,l_content,l_ip) values(?,?,?,?,?,?)";

	
			// cmd6 runs on every completed action and records the post id, board id, author,
			// caller, description and client IP.
			cmd6 = new System.Data.OleDb.OleDbCommand(OleDbsqladd,conn);
			cmd6.Parameters.AddWithValue("?", f3_id);
			cmd6.Parameters.AddWithValue("?", f2_id);
			cmd6.Parameters.AddWithValue("?", powername);
			cmd6.Parameters.AddWithValue("?", ""+usercookies+"");
			cmd6.Parameters.AddWithValue("?", "[主题操作]"+aboutype+"《"+f3title+"》，原因："+Request.QueryString["title"]+"  "+Request.QueryString["content"]+"，积分操作："+userscore+" 金钱操作："+usermoney);
			cmd6.Parameters.AddWithValue("?", ""+Request.UserHostAddress+"");
			//一次性执行四条sql语句，成功则转到doarticle_closeto.aspx,失败则转到index.aspx
			conn.Open();
			bool success=true;
			try 
			{
				if (OleDbsql!="")
					cmd5.ExecuteNonQuery();
				cmd6.ExecuteNonQuery();
				if (System.Convert.ToString(Request.QueryString["checkbox"])!="checkbox")
					cmd7.ExecuteNonQuery();
				if (System.Convert.ToString(Request.QueryString["ismsg"])=="1")
					cmd8.ExecuteNonQuery();
			}
			catch 
			{
				success=false;
			}
			finally
			{
				conn.Close();
			}
			// On success the redirect carries the board id to doarticle_closeto.aspx.
			if (success)
				Response.Redirect("doarticle_closeto.aspx?f2_id="+f2_id+"");
			else
				Response.Redirect("index.aspx");
		}
			}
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	        protected System.DateTime dtStartTime = DateTime.Now ;
	}
}
