/*
 * Records a login for the user named in the jusername cookie. It reads that user's grade and score
 * from userinfo and maps the score to a grade number. One update then adds a point, raises the
 * login count and stores the client address and the time. Users whose grade is 1 or 2 keep their
 * stored grade, and every other user gets the newly mapped one. If the update throws, the request
 * is redirected to index.aspx; otherwise the page renders normally.
 */
namespace sellarex
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		logininfor 的摘要说明。
	/// </summary>
	public class logininfor : System.Web.UI.Page
	{
		protected int intRunTime;
		protected System.Data.OleDb.OleDbCommand cmd;
		protected System.Data.OleDb.OleDbCommand cmd4;
		protected System.Data.OleDb.OleDbConnection conn;
		protected string OleDbSqlforum;
		/// <summary>
		/// Grade derived from the score, where lower numbers go with higher scores: 12 below 100,
		/// down to 3 from 2000 up to 1111110.
		/// </summary>
		public int scoregrade;
		public System.Data.DataSet dsuser;

		private void Page_Load(object sender, System.EventArgs e)
		{
			conn = new System.Data.OleDb.OleDbConnection(System.Configuration.ConfigurationSettings.AppSettings["cnFriends.ConnectionString"]);
			dsuser = new System.Data.DataSet();
			System.Data.OleDb.OleDbDataAdapter myCommand4 = new System.Data.OleDb.OleDbDataAdapter("select u_grade,u_fenshu from userinfo where u_User=?", conn);
			// Precondition: the jusername cookie must exist and match a userinfo row, because its
			// Value and Rows[0] are read without checks.
			myCommand4.SelectCommand.Parameters.Add("@u_User", System.Data.OleDb.OleDbType.VarWChar).Value=Request.Cookies["jusername"].Value;
			myCommand4.Fill(dsuser, "userinfo");
			// The bands are tested one after another and do not overlap, so at most one assignment
			// takes effect. For example, a score of 250 passes only the 200 to 299 test and gives
			// 10, and 1000 gives 5. The score used is the one read before this request's +1.
			if(Convert.ToInt32(dsuser.Tables[0].Rows[0]["u_fenshu"])<100)
				scoregrade=12;		
			if(Convert.ToInt32(dsuser.Tables[0].Rows[0]["u_fenshu"])>99 && Convert.ToInt32(dsuser.Tables[0].Rows[0]["u_fenshu"])<200)
				scoregrade=11;
			if(Convert.ToInt32(dsuser.Tables[0].Rows[0]["u_fenshu"])>199 && Convert.ToInt32(dsuser.Tables[0].Rows[0]["u_fenshu"])<300)
				scoregrade=10;
			if(Convert.ToInt32(dsuser.Tables[0].Rows[0]["u_fenshu"])>299 && Convert.ToInt32(dsuser.Tables[0].Rows[0]["u_fenshu"])<400)
				scoregrade=9;
			if(Convert.ToInt32(dsuser.Tables[0].Rows[0]["u_fenshu"])>399 && Convert.ToInt32(dsuser.Tables[0].Rows[0]["u_fenshu"])<500)
				scoregrade=8;
			if(Convert.ToInt32(dsuser.Tables[0].Rows[0]["u_fenshu"])>499 && Convert.ToInt32(dsuser.Tables[0].Rows[0]["u_fenshu"])<600)
				scoregrade=7;
			if(Convert.ToInt32(dsuser.Tables[0].Rows[0]["u_fenshu"])>599 && Convert.ToInt32(dsuser.Tables[0].Rows[0]["u_fenshu"])<900)
				scoregrade=6;
			if(Convert.ToInt32(dsuser.Tables[0].Rows[0]["u_fenshu"])>899 && Convert.ToInt32(dsuser.Tables[0].Rows[0]["u_fenshu"])<1500)
				scoregrade=5;
			if(Convert.ToInt32(dsuser.Tables[0].Rows[0]["u_fenshu"])>1499 && Convert.ToInt32(dsuser.Tables[0].Rows[0]["u_fenshu"])<2000)
				scoregrade=4;
			if(Convert.ToInt32(dsuser.Tables[0].Rows[0]["u_fenshu"])>1999 && Convert.ToInt32(dsuser.Tables[0].Rows[0]["u_fenshu"])<1111111)
				scoregrade=3;
			// For grades 1 and 2 the statement leaves u_grade out, so their grade stays as stored.
			if(Convert.ToInt32(dsuser.Tables[0].Rows[0]["u_grade"])!=1 && Convert.ToInt32(dsuser.Tables[0].Rows[0]["u_grade"])!=2)
				this.OleDbSqlforum="update [userinfo] set u_fenshu=u_fenshu+1,"+
					"u_getip='"+Request.UserHostAddress+"',u_lastime='"+System.DateTime.Now+"',"+
					"u_loginnum=u_loginnum+1,u_grade="+scoregrade+""+
					" where u_User=?";
			else
				this.OleDbSqlforum="update [userinfo] set u_fenshu=u_fenshu+1,"+
					"u_getip='"+Request.UserHostAddress+"',"+
					"u_loginnum=u_loginnum+1,u_lastime='"+System.DateTime.Now+"'"+
					" where u_User=?";
			cmd4= new System.Data.OleDb.OleDbCommand(OleDbSqlforum,conn);
			// OleDb binds parameters by position, so this one value fills the single ? in
			// whichever statement was built.
			cmd4.Parameters.Add("@u_User", System.Data.OleDb.OleDbType.VarWChar).Value=Request.Cookies["jusername"].Value;
			conn.Open();
			bool ifsuccess=true;
			try
			{
				cmd4.ExecuteNonQuery();
			}
			catch
			{ ifsuccess=false; }
			finally
			{ conn.Close(); }
			// Only a failed update redirects; a successful one falls through and the page renders.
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
