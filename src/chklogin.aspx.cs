/*
 * Checks a posted username and password against userinfo and, on a match, writes login cookies and
 * redirects to logininfor.aspx. The password is MD5-hashed and cut to its middle part before
 * comparison. The same credentials feed two queries: a reader that decides whether the login
 * matches, and an adapter that supplies the grade and lock flag. Locked accounts go to
 * user_lock.aspx instead. A failed match writes no cookies and does not redirect.
 */
namespace sellarex 
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;	

	/// <summary>
	///		chklogin 的摘要说明。
	/// </summary>
	public class chklogin : System.Web.UI.Page
	{
		public string s1,s2;
	protected int intRunTime;
		
		protected System.Data.OleDb.OleDbCommand cmd;
		protected System.Data.OleDb.OleDbConnection conn;
		public int cookdate;
		public System.Data.DataSet dsuser;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// For MD5 this returns 32 hex characters, so Substring(8, 16) keeps characters 8
			// through 23, and stored u_pass values must hold the same 16-character slice. A
			// missing password field makes ToString throw.
			s1= System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(Request.Form["password"].ToString().Trim(), "MD5");
			s2= s1.Substring(8,s1.Length-16); 
			conn = new System.Data.OleDb.OleDbConnection(System.Configuration.ConfigurationSettings.AppSettings["cnFriends.ConnectionString"]);
			// OleDb parameters are positional, so the AddWithValue calls must stay in the order of
			// the ? marks: username first, then the password slice.
			cmd = new System.Data.OleDb.OleDbCommand("select u_User from userinfo where u_User=? and u_pass=?",conn);
			cmd.Parameters.AddWithValue("?", ""+Request.Form["username"]+"");
			cmd.Parameters.AddWithValue("?", s2);

			dsuser = new DataSet();
			System.Data.OleDb.OleDbDataAdapter myCommand3 = 
				new System.Data.OleDb.OleDbDataAdapter("select u_grade,u_iflock from userinfo where u_User=? and u_pass=?" ,conn);
			myCommand3.SelectCommand.Parameters.AddWithValue("?", ""+Request.Form["username"]+"");
			myCommand3.SelectCommand.Parameters.AddWithValue("?", s2);
			// Fill opens the closed connection itself and closes it again, which is why it runs
			// before cmd.Connection.Open.
			myCommand3.Fill(dsuser,"userinfo");
			cmd.Connection.Open();
			System.Data.OleDb.OleDbDataReader dr1=cmd.ExecuteReader();
			try
			{
			if (dr1.Read())
			{
				// Both queries use the same filter, so once the reader finds a row, the adapter
				// table holds that user at Rows[0].
				if (System.Convert.ToInt32(dsuser.Tables[0].Rows[0]["u_iflock"])==1)
				 {
				   // Response.Redirect ends the request by throwing, so the return is not reached,
				   // but the finally block still closes the reader and the connection.
				   Response.Redirect("user_lock.aspx");
				 return;
				 }
				cookdate=Convert.ToInt32(Request.Form["CookieDate"]);
				// CookieDate is the lifetime in days; 30 makes all four cookies expire 30 days
				// from now. A value of 0 or a missing field, which converts to 0, leaves them as
				// session cookies. Non-numeric text throws.
				if (Convert.ToInt32(Request.Form["CookieDate"]) !=0 )
				{
					//如果上面值不为零则写入并设置按照指定天数存放否则按照缺省存放
				Response.Cookies["jusername"].Value=""+Request.Form["username"]+"";
				Response.Cookies["jusername"].Expires=System.DateTime.Now.AddDays(cookdate);
				// jpassword stores the result of Global.LoginSign over the username and grade
				// rather than the password, and jpower stores the grade itself.
				Response.Cookies["jpassword"].Value=Global.LoginSign(""+Request.Form["username"]+"",Convert.ToString(dsuser.Tables[0].Rows[0]["u_grade"]));
				Response.Cookies["jpassword"].Expires=System.DateTime.Now.AddDays(cookdate);
				Response.Cookies["jpower"].Value=Convert.ToString(dsuser.Tables[0].Rows[0]["u_grade"]);
				Response.Cookies["jpower"].Expires=System.DateTime.Now.AddDays(cookdate);
				Response.Cookies["jhidden"].Value=""+Request.Form["hidden"]+"";
				Response.Cookies["jhidden"].Expires=System.DateTime.Now.AddDays(cookdate);
				Response.Redirect("logininfor.aspx");			
				}
				else
				{//指定不保存cookie则使用缺省值,有关第一种存放方式问题
					Response.Cookies["jusername"].Value=""+Request.Form["username"]+"";
					Response.Cookies["jpassword"].Value=Global.LoginSign(""+Request.Form["username"]+"",Convert.ToString(dsuser.Tables[0].Rows[0]["u_grade"]));
					Response.Cookies["jpower"].Value=Convert.ToString(dsuser.Tables[0].Rows[0]["u_grade"]);
					Response.Cookies["jhidden"].Value=""+Request.Form["hidden"]+"";			
					Response.Redirect("logininfor.aspx");
				}
			}
			}
			finally
			{
				dr1.Close();
				conn.Close();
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
