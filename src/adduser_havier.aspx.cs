/*
 * Rewrites the member summary fragment after a registration. It counts userinfo rows, takes the
 * name with the highest u_id as the newest member, and writes both into Writerfile2.aspx in gb2312
 * as a table with a profile link.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Configuration;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;

namespace sellarex
{
	/// <summary>
	///		adduser_havier 的摘要说明。
	/// </summary>
	public class adduser_havier : System.Web.UI.Page
	{
		protected int intRunTime;
		protected DateTime dtStartTime = DateTime.Now ;
		public DataSet dsPending1;
		public string sql1,newuser;
		public int showpower;

		private void Page_Load(object sender, System.EventArgs e)
		{
			OleDbConnection _Conn = new OleDbConnection(System.Configuration.ConfigurationSettings.AppSettings["cnFriends.ConnectionString"]);
			OleDbCommand cmd1= new OleDbCommand("select count(u_id) from userinfo",_Conn);

			_Conn.Open();
			showpower = (int)cmd1.ExecuteScalar(); 
			_Conn.Close();
			// Reads every user name in descending u_id order, but only the first row is used.
			sql1="select u_user from userinfo order by u_id desc";  
			dsPending1 = new DataSet();
			OleDbDataAdapter myCommand1 = new OleDbDataAdapter(sql1,_Conn); 
			myCommand1.Fill(dsPending1,"userinfo");   
			this.DataBind();
			// An empty userinfo table leaves no Rows[0], so this line would throw.
			newuser=Convert.ToString(dsPending1.Tables[0].Rows[0]["u_user"]);
			// Also replacing ' with &#39; keeps a name that contains an apostrophe from ending the
			// single-quoted href attribute.
			string safeuser=HttpUtility.HtmlEncode(newuser).Replace("'","&#39;");

			// The false argument overwrites the file, so it only ever holds the latest counts.
			using(System.IO.StreamWriter sw = new StreamWriter(Server.MapPath("Writerfile2.aspx"),false,System.Text.Encoding.GetEncoding("gb2312")))
			{
				sw.Write("<table width='100%' border='0' cellspacing='0' cellpadding='0'>");
				sw.WriteLine("<tr> ");
				sw.Write("<td width='50%'>共有<strong>"+showpower+"</strong>位会员</td>");
				sw.Write("<td width='50%'>新进来宾 <a href='user_infor.aspx?u_user="+safeuser+"' target=_blank><b>"+safeuser+"</b></a></td>");
				sw.Write("</tr>");              
				sw.Write("</table>");
				sw.Close();
			}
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
	}
}
