/*
 * Registers a new forum user. Button1_Click first looks up the name typed in u_user1 on one
 * connection. If the name exists, the visitor goes to checkout.aspx. Otherwise it inserts a
 * userinfo row over a second connection, storing a 16-character slice of the password's MD5 hash.
 * On success it sets the login cookies and moves on to adduser_havier.aspx, which refreshes the
 * member fragment.
 */
using System;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace sellarex
{
	/// <summary>
	///		adduser 的摘要说明。
	/// </summary>
	public class adduser : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.TextBox u_user;
		protected System.Web.UI.WebControls.TextBox u_pass;
		protected System.Web.UI.WebControls.TextBox u_pass1;
		protected System.Web.UI.WebControls.TextBox u_question;
		protected System.Web.UI.WebControls.TextBox u_result;
		protected System.Web.UI.WebControls.TextBox u_Email;
		protected System.Web.UI.WebControls.TextBox u_Address;
		protected System.Web.UI.WebControls.TextBox u_Oicq;
		protected System.Web.UI.WebControls.TextBox u_icq;
		protected System.Web.UI.WebControls.TextBox u_Occupation;
		protected System.Web.UI.WebControls.TextBox u_Signature;
		protected System.Web.UI.WebControls.TextBox u_Homepage;
	
		/// <summary>
		/// u_user1 and u_pass1 are the name and password fields that Button1_Click reads.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox u_user1;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox u_pass2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator7;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.RadioButton u_msn;
		protected System.Web.UI.WebControls.RadioButton u_msn1;
		protected DateTime dtStartTime = DateTime.Now;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Data.OleDb.OleDbCommand cmd1;
		protected System.Data.OleDb.OleDbConnection conn;
		protected int intRunTime;
		protected System.Web.UI.WebControls.Label lblMessage;
		/// <summary>
		/// s1 holds the full MD5 hex string, and s2 holds the slice of it that is stored.
		/// </summary>
		public string s2,s1;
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
			this.u_pass2.TextChanged += new System.EventHandler(this.u_pass2_TextChanged);
			this.u_Oicq.TextChanged += new System.EventHandler(this.u_Oicq_TextChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
			conn=new System.Data.OleDb.OleDbConnection(System.Configuration.ConfigurationSettings.AppSettings["cnFriends.ConnectionString"]);
			// The lookup matches the exact name through a positional parameter.
			cmd1 = new System.Data.OleDb.OleDbCommand("select u_User from userinfo where u_User=?",conn);
			cmd1.Parameters.Add(new OleDbParameter("?",u_user1.Text));
			cmd1.Connection.Open();
			System.Data.OleDb.OleDbDataReader dr = cmd1.ExecuteReader();
			try
			{
			if (dr.Read())
			{
				// The redirect ends the response, so a taken name never reaches the insert.
				Response.Redirect("checkout.aspx");
				lblMessage.Text="对不起，该用户名已经被注册！";
			}
			else
			{
				StringBuilder builder = new StringBuilder();
				ArrayList list2 = new ArrayList();
				builder.Append("INSERT INTO [userinfo](u_User,u_pass,u_question,u_result,u_Email,u_Address,u_Oicq,u_icq,u_Occupation,u_Homepage,u_Signature,u_msn)");
				builder.Append("  values(?,?,?,?,?,?,?,?,?,?,?,?)");
				// The password is trimmed before hashing. With MD5, the result is 32 hex
				// characters.
				s1=FormsAuthentication.HashPasswordForStoringInConfigFile(u_pass1.Text.ToString().Trim(),"MD5");
				// Keeps the middle 16 characters. From 32 characters, Substring(8, 16) covers
				// indices 8 through 23, and that slice is what u_pass stores.
				s2=s1.Substring(8,s1.Length-16);

				list2.Add(u_user1.Text);
				list2.Add(s2);
				list2.Add(u_question.Text);
				list2.Add(u_result.Text);
				list2.Add(u_Email.Text);
				list2.Add(u_Address.Text);
				list2.Add(u_Oicq.Text);
				list2.Add(u_icq.Text);
				list2.Add(u_Occupation.Text);
				list2.Add(u_Homepage.Text);
				list2.Add(u_Signature.Text);
				// Stores the Text of u_msn when it is checked, and otherwise stores u_msn1.Text.
				if(u_msn.Checked)
					list2.Add(u_msn.Text);
				else
					list2.Add(u_msn1.Text);

				string sql;
				sql=builder.ToString();
				// This second connection is needed because conn still holds the open reader in
				// this branch.
				OleDbConnection _Conn = new OleDbConnection(System.Configuration.ConfigurationSettings.AppSettings["cnFriends.ConnectionString"]);
				OleDbCommand _Cmd = new OleDbCommand(sql,_Conn);
				foreach(object value in list2)
				{
					if(value==null)
						_Cmd.Parameters.Add(new OleDbParameter("?",""));
					else
						_Cmd.Parameters.Add(new OleDbParameter("?",value));
				}
				_Conn.Open();
				bool isOK=true;
				
				try 
				{
					_Cmd.ExecuteNonQuery();
				}
				catch
				{
					// Visible stays true, but the text set here is replaced by the one in the else
					// branch below.
					isOK=false;
					lblMessage.Visible=true;
					lblMessage.Text="Insert couldn't be performed.username may be already taken.";
				}
				finally
				{
					_Conn.Close();
				}
				if(isOK)
				{
					// These cookies have no expiry, so they last for the browser session. jpower
					// receives the same value that is passed to Global.LoginSign for jpassword.
					Response.Cookies["jusername"].Value=""+u_user1.Text+"";
					Response.Cookies["jpassword"].Value=Global.LoginSign(""+u_user1.Text+"","42");
					Response.Cookies["jpower"].Value="42";
					Response.Cookies["jhidden"].Value="0";
					// The next page rewrites the member count and newest-member fragment.
					Response.Redirect("adduser_havier.aspx");
				}
				else
					lblMessage.Text="Fix the Following errors and retry:";
			}
			}
			finally
			{
				// The finally block also runs when Response.Redirect ends the request, so the
				// reader and the first connection are closed.
				dr.Close();
				conn.Close();
			}
		}

		private void u_msn_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void u_Oicq_TextChanged(object sender, System.EventArgs e)
		{
		}

		private void u_pass2_TextChanged(object sender, System.EventArgs e)
		{
		}
	}
}
