/*
 * Saves a posted profile form. After checking the login cookie and that the request is a POST,
 * Page_Load maps eight form fields onto userinfo columns and updates the row whose u_user equals
 * the cookie name. Database errors send the user to index.aspx; on success the page simply
 * renders.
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
	/// user_board_inforupdo 的摘要说明。
	/// </summary>
	public class user_board_inforupdo : System.Web.UI.Page
	{
		protected System.DateTime dtStartTime=System.DateTime.Now; 
		protected int intRunTime;
		public string usercookies;
		protected OleDbCommand cmd; //创建连接对象
		protected OleDbCommand cmd4; //创建连接对象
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
			// A plain GET, such as opening this page directly, goes to user_board_inforup.aspx so
			// no form values are written.
			if (Request.HttpMethod!="POST")//未提交资料表单则不修改
				Response.Redirect("user_board_inforup.aspx");
			//数据库添加记录语句
			StringBuilder sb=new StringBuilder();
			ArrayList aryP=new ArrayList();
							sb.Append("update [userinfo] set u_msn=?,u_email=?,u_address=?,u_oicq=?,u_icq=?,u_occupation=?,u_homepage=?,u_signature=? where u_user=?");
			// With no {n} markers in the SQL and an empty argument array, the statement passes
			// through Format unchanged.
			OleDbsql = string.Format(sb.ToString(),aryP.ToArray());

			conn = new OleDbConnection(System.Configuration.ConfigurationSettings.AppSettings["cnFriends.ConnectionString"]);
			cmd = new OleDbCommand(OleDbsql, conn);
			// Appending an empty string turns a missing form field (null) into an empty string, so
			// an absent field stores an empty value instead of failing. The Add order must follow
			// the ? order in the UPDATE: eight profile columns first, then u_user.
			cmd.Parameters.Add(new OleDbParameter("@u_msn", Request.Form["umale"]+""));
			cmd.Parameters.Add(new OleDbParameter("@u_email", Request.Form["uemail"]+""));
			cmd.Parameters.Add(new OleDbParameter("@u_address", Request.Form["uaddress"]+""));
			cmd.Parameters.Add(new OleDbParameter("@u_oicq", Request.Form["uoicq"]+""));
			cmd.Parameters.Add(new OleDbParameter("@u_icq", Request.Form["uicq"]+""));
			cmd.Parameters.Add(new OleDbParameter("@u_occupation", Request.Form["uopp"]+""));
			cmd.Parameters.Add(new OleDbParameter("@u_homepage", Request.Form["uhome"]+""));
			cmd.Parameters.Add(new OleDbParameter("@u_signature", Request.Form["usign"]+""));
			// The last parameter fills the WHERE placeholder, which limits the update to the
			// cookie user's row.
			cmd.Parameters.Add(new OleDbParameter("@u_user", usercookies));
			conn.Open();       
			bool b = true;
			try
			{cmd.ExecuteNonQuery();}//用以返回对联接执行 SQL 语句所影响的行数
			catch
			{
				// Errors are swallowed here. The flag decides the redirect after the finally block
				// has closed the connection.
				b=false;
			}
			finally
			{conn.Close();}
			if (b)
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
