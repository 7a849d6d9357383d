/*
 * Deletes one favorites entry, named by a_id, for the cookie user. It reads the entry's a_syuser
 * and builds the delete command only when that owner equals the jusername cookie value. A failed
 * execution redirects to index.aspx.
 */
namespace sellarex
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb;

	/// <summary>
	///		user_board_favorddel 的摘要说明。
	/// </summary>
	public class user_board_favorddel : System.Web.UI.Page
	{
		protected System.DateTime dtStartTime = System.DateTime.Now;    //取得页面开始时间
		protected int intRunTime;
		public string usercookies;
		public DataSet dsPending;
		public string sql;
		protected string judgeuser;
		protected OleDbCommand cmd;
		protected string OleDbsql;
		protected OleDbConnection conn;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Request.Cookies["jusername"] != null)
				usercookies = Request.Cookies["jusername"].Value;
			else
				Response.Redirect("logine.aspx");

			//删除在执行用户收藏夹新建数据库操作
			System.Text.StringBuilder sql_stringbuiderdel = new System.Text.StringBuilder();
			System.Collections.ArrayList par_alistdel =new System.Collections.ArrayList();
			// Convert.ToInt32 maps an absent a_id to 0 and throws on non-numeric text, so only an
			// integer reaches the statement.
			sql_stringbuiderdel.Append("delete from  [favor] where a_id="+Convert.ToInt32(Request.QueryString["a_id"])+"");
			par_alistdel.Add(usercookies);
			par_alistdel.Add(Request.QueryString["f3_id"]);
			OleDbsql = string.Format(sql_stringbuiderdel.ToString(),par_alistdel.ToArray());
			conn = new OleDbConnection(System.Configuration.ConfigurationSettings.AppSettings["cnFriends.ConnectionString"]);
			//开始判断收藏夹中M3条的用户是否和当前用户是一个
			sql = "SELECT a_syuser from favor where a_id="+Convert.ToInt32(Request.QueryString["a_id"])+"";
			dsPending = new DataSet();
			OleDbDataAdapter myCommand = new OleDbDataAdapter(sql, conn);
			myCommand.Fill(dsPending, "favor");
			// With no matching row, judgeuser stays null, and null never equals a non-null cookie
			// value.
			if(dsPending.Tables[0].Rows.Count > 0)
				judgeuser = Convert.ToString(dsPending.Tables[0].Rows[0]["a_syuser"]);

			if(judgeuser == usercookies)
				cmd = new OleDbCommand(OleDbsql,conn);
			conn.Open();
			bool exedata = true;
			// When no command was built, cmd is null and the call throws. That exception, like a
			// database error, is caught and leads to the redirect.
			try
			{
				cmd.ExecuteNonQuery();
			}
			catch
			{
				exedata = false;
			}
			finally
			{
				conn.Close();
			}
			if(exedata)
			{
			}
			else
			{
				Response.Redirect("index.aspx");
			}
		}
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
	}
}
