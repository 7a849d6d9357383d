/*
 * Gate page for editing a reply. It loads the forum_4 reply named by f4_id and the title of the
 * forum_3 topic named by f3_id, both from the query string, into data sets for the page markup. It
 * redirects unless the caller is the reply's author or passes the user_f2 and grade checks. It
 * writes nothing itself.
 */
using System;
using System.Data;
using System.Configuration;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace sellarex
{
	public class edit_replyarticle : System.Web.UI.Page
	{
		public string usercookies;	
		protected int intRunTime;
		protected DateTime dtStartTime=DateTime.Now;

		protected System.Data.OleDb.OleDbConnection conn;
		protected System.Data.OleDb.OleDbCommand cmd;
		public System.Data.DataSet dsPending;
		public System.Data.DataSet dsuser;
		public System.Data.DataSet dsPending1;
		/// <summary>
		/// Holds the parent topic row; only its title is copied out.
		/// </summary>
		public System.Data.DataSet dsPending2;
		protected int powerjudge;
		protected int usergrade;
		protected string powername;
		protected int powergrade;

		public string sql;
		public string sql1;
		public string sql4;
		/// <summary>
		/// The parent topic's title, for the page to show alongside the reply.
		/// </summary>
		public string f3title;


		private void Page_Load(object sender, System.EventArgs e)
		{			
			//cookies
			if(Request.Cookies["jusername"]!=null)
				{usercookies=Request.Cookies["jusername"].Value;}
			else
				{Response.Redirect("logine.aspx");}

			conn=new System.Data.OleDb.OleDbConnection(System.Configuration.ConfigurationSettings.AppSettings["cnFriends.ConnectionString"]);
			sql="SELECT f4_id,f4_motif,f4_content,f4_name,f4_sy1,f4_sy2  FROM forum_4  WHERE f4_id =?";
			dsPending=new DataSet(); 	
			System.Data.OleDb.OleDbDataAdapter daPending=new OleDbDataAdapter(sql,conn);
			daPending.SelectCommand.Parameters.Add("@f4_id",OleDbType.Integer).Value=Request.QueryString["f4_id"];
			daPending.Fill(dsPending, "forum_4");
			DataBind();	

			//取得主题标题
			sql4="SELECT f3_motif,f3_sy  FROM forum_3  WHERE f3_id =?";
			dsPending2=new DataSet(); 	
			System.Data.OleDb.OleDbDataAdapter daPending4=new OleDbDataAdapter(sql4,conn);
			daPending4.SelectCommand.Parameters.Add("@f3_id",OleDbType.Integer).Value=Request.QueryString["f3_id"];
			// Both lookups run before either is checked, so a bad f3_id is caught even when the
			// reply exists.
			daPending4.Fill(dsPending2, "forum_3");
			DataBind();	
			// Either lookup coming back empty sends the caller to index.aspx before any Rows[0]
			// read.
			if (dsPending.Tables[0].Rows.Count==0 || dsPending2.Tables[0].Rows.Count==0)
				Response.Redirect("index.aspx");
			f3title=System.Convert.ToString(dsPending2.Tables[0].Rows[0]["f3_motif"]);



			// The reply's own f4_sy1 drives the user_f2 check, not the topic's f3_sy. The latter
			// is selected but not used.
			powerjudge=System.Convert.ToInt32(dsPending.Tables[0].Rows[0]["f4_sy1"]);  
			powername=System.Convert.ToString(dsPending.Tables[0].Rows[0]["f4_name"]); 


			dsuser=new DataSet(); 
			cmd=new System.Data.OleDb.OleDbCommand("select umf2_id from user_f2 where umf2_id="+powerjudge+" and um_name=?" , conn); 
			cmd.Parameters.Add("@um_name",OleDbType.VarWChar).Value=Request.Cookies["jusername"].Value;
			sql1="SELECT u_grade,u_user from userinfo  WHERE u_user =?";
			dsPending1=new DataSet(); 	
			System.Data.OleDb.OleDbDataAdapter daPending1=new OleDbDataAdapter(sql1,conn);
			daPending1.SelectCommand.Parameters.Add("@u_user",OleDbType.VarWChar).Value=powername;
			daPending1.Fill(dsPending1, "userinfo");
			DataBind();	
			// This expects the reply author to have a userinfo row.
			powergrade=System.Convert.ToInt32(System.Convert.ToString(dsPending1.Tables[0].Rows[0]["u_grade"]));
			cmd.Connection.Open();
			System.Data.OleDb.OleDbDataReader dr=cmd.ExecuteReader();
			bool ismoderator = dr.Read();
			dr.Close();
			cmd.Connection.Close();
  			// A non-author needs a user_f2 row or jpower "1". They also need a jpower below the
  			// author's grade unless named 超级站长. For example, grade 4 with jpower 2 passes.
  			if (powername!=Request.Cookies["jusername"].Value)
			{
				if ( (!ismoderator) && Convert.ToString(Request.Cookies["jpower"].Value)!="1")
				{
					Response.Redirect("power_error.aspx");	
				}

				if ((powergrade <= Convert.ToInt32(Request.Cookies["jpower"].Value)) && Convert.ToString(Request.Cookies["jusername"].Value)!="超级站长")
				{
					Response.Redirect("power_error.aspx");	
				}			
			}

		}

		#region sn
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
