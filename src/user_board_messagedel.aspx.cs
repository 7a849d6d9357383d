/*
 * Deletes the posted forum_5 rows chosen by p_id, limited to rows whose p_take equals the login
 * name from the cookie. CleanIdList filters the comma-separated p_id form value down to plain
 * digit ids, which are formatted straight into the IN list. The user name goes in as an OleDb
 * parameter. Errors send the user to index.aspx.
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

namespace sellarex
{
	/// <summary>
	/// user_board_messagedel 的摘要说明。
	/// </summary>
	public class user_board_messagedel : System.Web.UI.Page
	{
		protected System.DateTime dtStartTime=System.DateTime.Now; 
		protected int intRunTime;
		public string usercookies;
	    public DataSet dsPending;
		public string sql;
		protected string judgeuser;
		protected OleDbCommand cmd;
		protected string OleDbsql;
		protected System.Data.OleDb.OleDbConnection conn;//数据库访问接口声明

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (Request.Cookies["jusername"]!=null)//判断是否登陆
			{ usercookies = Request.Cookies["jusername"].Value; }
			else
			{Response.Redirect("logine.aspx");}    

			StringBuilder sb=new StringBuilder();
			ArrayList aryP=new ArrayList();
			//数据库添加记录语句
			sb.Append("delete from  [forum_5] where p_id in ({0}) and p_take=?");
			// The cleaned list replaces {0}. For p_id "4, 9x,12" the SQL becomes "... where p_id
			// in (4,12) and p_take=?".
			aryP.Add(CleanIdList(Request.Form["p_id"]));
			OleDbsql = string.Format(sb.ToString(),aryP.ToArray());
			conn = new System.Data.OleDb.OleDbConnection(System.Configuration.ConfigurationSettings.AppSettings["cnFriends.ConnectionString"]);
			cmd = new System.Data.OleDb.OleDbCommand(OleDbsql, conn); //创建连接对象
			// After formatting, the only ? left is the p_take one, so a single parameter is
			// enough.
			cmd.Parameters.Add(new OleDbParameter("@p_take", usercookies));
			conn.Open();     
			bool b= true;   //打开数据连接
			try
			{cmd.ExecuteNonQuery();}//用以返回对联接执行 SQL 语句所影响的行数
			catch
			{b=false;}
			finally
			{conn.Close();}  //关闭连接
			if (b)  //判断条件
			{}
			else
				Response.Redirect("index.aspx");  //跳转
		



		}

		//只保留由数字组成的编号
		private static string CleanIdList(string ids)
		{
			// Keeps each comma-separated part that, once trimmed, is non-empty and made only of
			// the digits 0–9. A sign, inner space or letter drops the part. Null input, or input
			// with no valid part, returns an empty string and so leaves the IN list empty.
			ArrayList list=new ArrayList();
			if (ids!=null)
			{
				foreach (string part in ids.Split(','))
				{
					string id=part.Trim();
					// Starting as false for an empty part means blank entries, such as the middle
					// one in "3,,5", are skipped.
					bool digits=id.Length>0;
					foreach (char ch in id)
					{
						if (ch<'0' || ch>'9') digits=false;
					}
					if (digits) list.Add(id);
				}
			}
			return string.Join(",", (string[])list.ToArray(typeof(string)));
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
