/*
 * Adds the forum_3 id given in the f3_id query string to the logged-in user's favor rows.
 * Page_Load first looks for an existing favor row with the same id and user. If one exists it sets
 * failure messages; otherwise it prepares the INSERT and success messages. A single shared
 * ExecuteNonQuery call then runs whatever command cmd holds, and userjudge and userjudge1 carry
 * the HTML text for the page.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


namespace sellarex
{
	/// <summary>
	/// user_favordadd 的摘要说明。
	/// </summary>
	public class user_favordadd : System.Web.UI.Page
	{
		protected System.DateTime dtStartTime=System.DateTime.Now; 
		protected int intRunTime;
		public string usercookies;
		public string userjudge;
		public string userjudge1;
		public int userjudge2;
		public int userjudge3;

		public DataSet dsuser;

		private void Page_Load(object sender, System.EventArgs e)
		{
		
		
			if (Request.Cookies["jusername"]!=null)//判断是否登陆
			{ usercookies = Request.Cookies["jusername"].Value; }
			else
			{Response.Redirect("logine.aspx");}  
			//数据库添加记录语句
			    
				System.Data.OleDb.OleDbConnection conn;
				string OleDbsql;
				System.Data.OleDb.OleDbCommand cmd;
				System.Text.StringBuilder sb=new System.Text.StringBuilder();
				ArrayList aryP=new ArrayList();
				sb.Append("INSERT INTO [favor](a_syuser,a_syf3id)  values(?,?)");
				OleDbsql = string.Format(sb.ToString(),aryP.ToArray());
				conn = new System.Data.OleDb.OleDbConnection(System.Configuration.ConfigurationSettings.AppSettings["cnFriends.ConnectionString"]);
				// Parameters follow the ? order of this query: the f3 id first, then the user.
				cmd = new System.Data.OleDb.OleDbCommand("select a_syf3id from favor  where a_syf3id=? and a_syuser=?", conn);//连接字符串
				cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@a_syf3id", Request.QueryString["f3_id"]));
				cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@a_syuser", usercookies));
				dsuser = new DataSet();  //数据集对象实例化

				cmd.Connection.Open();     
				System.Data.OleDb.OleDbDataReader dr = cmd.ExecuteReader();//返回结果，有数值存在情况
				// Any returned row means this id and user pair is already saved.
				if (dr.Read())
				{
					userjudge="<br><strong>操作失败：<br>该帖子已经被添加到收藏夹中。</strong>";
					userjudge1="<strong><font color=#FFFFFF>添加失败</font></strong>";

				}
				else
				{
					// Replacing cmd is what makes the later ExecuteNonQuery insert a row. In the
					// duplicate branch cmd still holds the lookup query, so that call reruns the
					// select and adds nothing.
					cmd = new System.Data.OleDb.OleDbCommand(OleDbsql, conn); //创建连接对象
					// This order follows the column list (a_syuser, a_syf3id), which is the
					// reverse of the lookup query's order.
					cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@a_syuser", usercookies));
					cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@a_syf3id", Request.QueryString["f3_id"]));
					userjudge="<strong> 操作成功：</strong><br><br><li>本帖子已经收入您在论坛的收藏夹";
					userjudge1="<strong><font color=#FFFFFF>添加成功</font></strong>";
				}
			// Closing the connection also ends the open reader, so the connection can be opened
			// again for the next command.
			cmd.Connection.Close();     
			conn.Open();
	        bool b = true;   //打开数据连接
			try
			{cmd.ExecuteNonQuery();}//用以返回对联接执行 SQL 语句所影响的行数
			catch
			{b = false;}
			finally
			{conn.Close();}  //关闭连接
			// A failed command sends the user to index.aspx.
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
