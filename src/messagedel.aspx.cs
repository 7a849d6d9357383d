/*
 * Deletes one private message from forum_5. The row must have the p_id given in the query string
 * and a p_take equal to the jusername cookie, so only messages addressed to the current user can
 * be removed. A missing cookie redirects to logine.aspx, and a delete that throws redirects to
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
	///		messagedel 的摘要说明。
	/// </summary>
	public class messagedel : System.Web.UI.Page
	{
		protected int intRunTime;
		public string usercookies;
		public System.Data.DataSet dsPending;
		public string sql;
		protected string judgeuser;
		protected System.Data.OleDb.OleDbCommand cmd;
		protected string OleDbsql;
		protected System.Data.OleDb.OleDbConnection conn;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(Request.Cookies["jusername"]!=null)
				usercookies=Request.Cookies["jusername"].Value;
			else
				Response.Redirect("logine.aspx");
			StringBuilder sbsqlupdate = new StringBuilder();
			// Values are kept in the order of the ? placeholders, because OleDb binds parameters
			// by position and ignores their names.
			ArrayList sqlarray=new ArrayList();
			sbsqlupdate.Append("delete from  [forum_5] where p_id=? and p_take=?");
			sqlarray.Add(Request.QueryString["p_id"]);
			sqlarray.Add(usercookies);
			OleDbsql=sbsqlupdate.ToString();
			conn = new System.Data.OleDb.OleDbConnection(System.Configuration.ConfigurationSettings.AppSettings["cnFriends.ConnectionString"]);
			cmd =new System.Data.OleDb.OleDbCommand(OleDbsql,conn);			
			cmd.Parameters.Add("@p_id",System.Data.OleDb.OleDbType.Integer).Value=sqlarray[0];
			cmd.Parameters.Add("@p_take",System.Data.OleDb.OleDbType.VarWChar).Value=Convert.ToString(sqlarray[1]);
			conn.Open();
			bool ifsuccess=true;
			try
			{
				// A p_id with no matching row deletes nothing and raises no error, so the page
				// still renders.
				cmd.ExecuteNonQuery();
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
