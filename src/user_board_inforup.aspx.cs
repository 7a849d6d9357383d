/*
 * Loads the logged-in user's full userinfo row, found by the name in the jusername cookie, into
 * dsPending and data-binds the page so its markup can show the fields. A missing cookie redirects
 * to logine.aspx before any query runs. The stored u_pass value is copied into passshow after
 * binding.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;
using System.Data.OleDb;

namespace sellarex
{
	/// <summary>
	/// user_board_inforup 的摘要说明。
	/// </summary>
	public class user_board_inforup : System.Web.UI.Page
	{
		protected System.DateTime dtStartTime=System.DateTime.Now; 
		protected int intRunTime;
		public string usercookies;
		protected OleDbCommand cmd; //创建连接对象
		protected OleDbConnection conn;

		public string passhow;
		public DataSet dsPending;//定义数据集对象
		public string sql;    //定义数据库查询语句
		public string passshow;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (Request.Cookies["jusername"]!=null)//判断是否登陆
			{ usercookies = Request.Cookies["jusername"].Value; }
			else
			{Response.Redirect("logine.aspx");}    
	
			conn = new OleDbConnection(System.Configuration.ConfigurationSettings.AppSettings["cnFriends.ConnectionString"]);
			// The single ? is filled by the one parameter added below, since OleDb matches
			// parameters by position.
			sql = "SELECT * from userinfo where u_user=?";
			dsPending = new DataSet();  //数据集对象实例化
			OleDbDataAdapter odpConn  = new OleDbDataAdapter(sql,conn);//访问查询接口
			odpConn.SelectCommand.Parameters.Add(new OleDbParameter("@u_user", usercookies));
			odpConn.Fill(dsPending,"userinfo");  //填充数据集
			this.Page.DataBind();////绑定数据集
			// Runs after Page.DataBind, so binding expressions evaluated in that call still see
			// passshow unset. It also assumes the user row exists.
			passshow = Convert.ToString(dsPending.Tables[0].Rows[0]["u_pass"]);//将相应字段付值给相应对象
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
