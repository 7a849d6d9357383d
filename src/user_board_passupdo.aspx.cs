/*
 * Changes the logged-in user's password. Page_Load hashes the posted old and new passwords with
 * MD5 through FormsAuthentication and keeps the middle 16 hex characters of each. It compares the
 * old slice with u_pass stored for the cookie user and, when they match, writes the new slice.
 * showinfor and showinfor1 carry the title and HTML message for the page to show.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;


namespace sellarex
{
	/// <summary>
	/// user_board_passupdo 的摘要说明。
	/// </summary>
	public class user_board_passupdo : System.Web.UI.Page
	{
		protected System.DateTime dtStartTime=System.DateTime.Now; 
		protected int intRunTime;
		public string usercookies;
		protected OleDbCommand cmd;
		protected OleDbCommand cmd4;
		protected OleDbConnection conn;
		protected DataSet dsPending;//定义数据集对象

		public string passjudge;
		public string s1;
		public string s2;
		public string passjudgeresult;
		public string sql;    //定义数据库查询语句
		public string showinfor;
		public string showinfor1;
		public string newpass;
		public string newpass1;
		protected string OleDbSqlforum;
		protected string OleDbsql;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (Request.Cookies["jusername"]!=null)//判断是否登陆
			{ usercookies = Request.Cookies["jusername"].Value; }
			else
			{Response.Redirect("logine.aspx");}    
			// The form values passold and passnew must both be present, because ToString is called
			// on them directly. Surrounding spaces are trimmed before hashing.
			s1 = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(Request.Form["passold"].ToString().Trim(), "MD5");//对密码进行全md5加密   
			// The MD5 result is 32 hex characters, so Substring(8, 32 − 16) keeps characters 8
			// through 23. This 16-character slice is the form in which u_pass is compared here and
			// written below.
			s2=s1.Substring(8,s1.Length-16);//对密码进行半字节加密
			
			newpass1 = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(Request.Form["passnew"].ToString().Trim(), "MD5");//对密码进行全md5加密   
			newpass=newpass1.Substring(8,newpass1.Length-16);//对密码进行半字节加密

			conn = new OleDbConnection(System.Configuration.ConfigurationSettings.AppSettings["cnFriends.ConnectionString"]);
			sql = "SELECT u_pass  from userinfo where u_user=?";
			dsPending = new DataSet();  //数据集对象实例化
			OleDbDataAdapter odpConn  = new OleDbDataAdapter(sql,conn);//访问查询接口
			odpConn.SelectCommand.Parameters.Add(new OleDbParameter("@u_user", usercookies));
			odpConn.Fill(dsPending,"userinfo");  //填充数据集
			// Assumes the user row exists. The comparison below is an exact, case-sensitive string
			// match.
			passjudge=Convert.ToString(dsPending.Tables[0].Rows[0]["u_pass"]);//将相应字段付值给相应对象
			if (s2==passjudge)
			{
				// The success text is set before the update and replaced in the else branch if the
				// UPDATE throws.
				showinfor="密码修改成功";
				showinfor1="<b>操作成功</b><br><br><li> 您的密码已经成功修改</li>";
				//数据库添加记录语句
				StringBuilder sb=new StringBuilder();
				ArrayList aryP=new ArrayList();
				
				sb.Append("update [userinfo] set u_pass=? where u_user=?");
				OleDbsql = string.Format(sb.ToString(),aryP.ToArray());

			
				cmd = new OleDbCommand(OleDbsql, conn);
				// OleDb parameters are positional: the new slice fills u_pass first, then the user
				// fills the WHERE clause.
				cmd.Parameters.Add(new OleDbParameter("@u_pass", newpass));
				cmd.Parameters.Add(new OleDbParameter("@u_user", usercookies));
				conn.Open();       
				bool b = true;
				try
				{cmd.ExecuteNonQuery();}//用以返回对联接执行 SQL 语句所影响的行数
				catch
				{
					b = false;
				}
				finally
				{conn.Close();}
				if (b)
				{}
				else
				{
					showinfor="密码修改失败";
					showinfor1="<b>操作失败</b><br><br><li> 您的密码未能修改</li>";
				}
			}
			
			else
				 {
				     // A mismatched old password leaves u_pass untouched.
				     showinfor="密码修改失败";
				 showinfor1="<b>操作失败</b><br><br><li> 您的密码旧密码输入错误</li>";}
			// conn is already closed on every path, and closing a closed OleDbConnection has no
			// effect.
			conn.Close();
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion    

	
	}
}
