/*
 * Handles a posted private message. It checks that the jtake recipient exists in userinfo, that
 * the content is 1 to 1000 bytes and that the title is 1 to 50 bytes. If all checks pass, it
 * inserts a forum_5 row with the recipient, the sender from the cookie, the title and the content.
 * userjudge and userjudge1 carry the result text, and a database call that throws redirects to
 * index.aspx.
 */
namespace sellarex
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Collections;
	using System.Text;

	/// <summary>
	///		messagesucess 的摘要说明。
	/// </summary>
	public class messagesucess : System.Web.UI.Page
	{
		protected int intRunTime;
		public string usercookies;
		public string userjudge;
		public string userjudge1;
		public int userjudge2;
		public int userjudge3;
		public System.Data.DataSet dsuser;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(Request.Cookies["jusername"]!=null)
				usercookies=Request.Cookies["jusername"].Value;
			else
				Response.Redirect("logine.aspx");
			StringBuilder sbsql = new StringBuilder();
			ArrayList sqlarray=new ArrayList();
			string OleDbsql;
			sbsql.Append("INSERT INTO [forum_5](p_take,p_send,p_title,p_content)"+
				"  values(?,?,?,?)");
			// A missing jtake field is null rather than empty, so it is added as null and becomes
			// an empty string when converted for the insert.
			if(Request.Form["jtake"]!="")
				sqlarray.Add(Request.Form["jtake"]); 
			else
				sqlarray.Add("Null");
			sqlarray.Add(usercookies);
			sqlarray.Add(Request.Form["jtitle"]);
			sqlarray.Add(Request.Form["jcontent"]);
			OleDbsql=sbsql.ToString();
			System.Data.OleDb.OleDbConnection conn;
			conn = new System.Data.OleDb.OleDbConnection(System.Configuration.ConfigurationSettings.AppSettings["cnFriends.ConnectionString"]);
			System.Data.OleDb.OleDbCommand cmduser;
			cmduser= new System.Data.OleDb.OleDbCommand("select u_user from userinfo "+
				" where u_user=?",conn);
			cmduser.Parameters.Add("@u_user",System.Data.OleDb.OleDbType.VarWChar).Value=Convert.ToString(Request.Form["jtake"]);
			dsuser=new DataSet();
			cmduser.Connection.Open();
			System.Data.OleDb.OleDbDataReader dr=cmduser.ExecuteReader();
			if(dr.Read())
			{
				string towriter;
				string towritert;
				towriter=""+Request.Form["jcontent"]+"";
				towritert=""+Request.Form["jtitle"]+"";
				// Sizes are byte counts in the server's default ANSI encoding, so with a
				// double-byte code page a CJK character counts as 2 and the title holds about 25
				// of them. A missing field becomes "" and counts as 0, which fails the non-zero
				// test.
				userjudge2 = System.Text.Encoding.Default.GetByteCount(towriter);
				userjudge3 = System.Text.Encoding.Default.GetByteCount(towritert);
				if(userjudge2<=1000&&userjudge3<=50&&userjudge2!=0&&userjudge3!=0)
				{
					userjudge="<br><strong>操作成功：<br>您的短消息已经成功发送。</strong>";
					userjudge1="<strong><font color=#FFFFFF>短消息发送成功</font></strong>";
					// Only this branch switches cmduser to the INSERT. In both failure branches it
					// is still the lookup SELECT, so the ExecuteNonQuery below only reruns the
					// lookup and stores nothing.
					cmduser = new System.Data.OleDb.OleDbCommand(OleDbsql,conn);
					cmduser.Parameters.Add("@p_take",System.Data.OleDb.OleDbType.VarWChar).Value=Convert.ToString(sqlarray[0]);
					cmduser.Parameters.Add("@p_send",System.Data.OleDb.OleDbType.VarWChar).Value=Convert.ToString(sqlarray[1]);
					cmduser.Parameters.Add("@p_title",System.Data.OleDb.OleDbType.VarWChar).Value=Convert.ToString(sqlarray[2]);
					cmduser.Parameters.Add("@p_content",System.Data.OleDb.OleDbType.VarWChar).Value=Convert.ToString(sqlarray[3]);
				}
				else
				{
					userjudge="<br><strong>操作失败：<br>标题或内容超出规定长度。</strong>";
					userjudge1="<strong><font color=#FFFFFF>短消息发送失败</font></strong>";
				}
			}
			else
			{
				userjudge="<br><strong>操作失败：<br>收件人不存在。</strong>";
				userjudge1="<strong><font color=#FFFFFF>短消息发送失败</font></strong>";
			}
			// Closing the connection also ends the open reader, which has to happen before the
			// connection is reopened for the write.
			cmduser.Connection.Close();
			conn.Open();
			bool ifsuccess=true;
			try
			{
				cmduser.ExecuteNonQuery();
			}
			catch
			{ ifsuccess=false; }
			finally
			{ conn.Close(); }
			if (ifsuccess)
			{}
			else
				Response.Redirect("index.aspx");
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

		protected DateTime dtStartTime = DateTime.Now;
	}
}
