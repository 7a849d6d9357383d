/*
 * Logs an administrator in. The posted password is hashed with MD5 and matched, together with the
 * name, against admin rows whose power is 8. On a match, the usercount value is stored in
 * Session["admjian"] and the browser goes to admin_main.aspx. The same query runs twice: once
 * through an adapter to fill dsuser, and once through a reader that decides whether a row exists.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace sellarex 
{
	/// <summary>
	///		admin_jianlogin 的摘要说明。
	/// </summary>
	public class admin_jianlogin : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox username;
		protected System.Web.UI.WebControls.TextBox password;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		protected System.Web.UI.WebControls.Button Button1;
		public string username1, password1;
	protected OleDbCommand cmd;
		protected OleDbConnection conn;
		public DataSet dsuser;
		public string error;
		private void Page_Load(object sender, System.EventArgs e)
		{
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{			
			username1=""+username.Text+"";

			// The full 32-character hash is compared here, not the 16-character slice that adduser
			// stores in userinfo.
			password1=FormsAuthentication.HashPasswordForStoringInConfigFile(password.Text.ToString().Trim(),"MD5");
			
			conn =new OleDbConnection(System.Configuration.ConfigurationSettings.AppSettings["cnFriends.ConnectionString"]);
			cmd=new OleDbCommand("select * from admin where usercount=? and password=? and power=8",conn);   
			cmd.Parameters.Add(new OleDbParameter("?",username1));
			cmd.Parameters.Add(new OleDbParameter("?",password1));
			dsuser = new DataSet();
			// conn is still closed here, so Fill opens and closes it on its own.
			OleDbDataAdapter myCommand = new OleDbDataAdapter("select * from admin where usercount=? and password=? and power=8",conn); 
			myCommand.SelectCommand.Parameters.Add(new OleDbParameter("?",username1));
			myCommand.SelectCommand.Parameters.Add(new OleDbParameter("?",password1));
			myCommand.Fill(dsuser,"userinfo");  
			cmd.Connection.Open();
			OleDbDataReader myData=cmd.ExecuteReader();  
			try
			{
			// With no matching row the handler returns without a message, and the form is shown
			// again.
			if(myData.Read())
			{
				// The name comes from the dataset filled earlier, not from the reader.
				Session["admjian"]=Convert.ToString(dsuser.Tables[0].Rows[0]["usercount"]);
				Response.Redirect("admin_main.aspx");
			}
			}
			finally
			{
				// The finally block runs even when the redirect ends the request.
				myData.Close();
				conn.Close();
			}
		}
	}
}
