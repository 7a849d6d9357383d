/*
 * Saves an edited topic posted as a form. It checks the subject and content sizes, repeats the
 * author, user_f2 and grade checks, then rewrites the forum_3 row with the new text plus a red
 * note naming who edited it and when. Every value comes from Request.Form, not the query string.
 * On success the page renders normally, and a failed update redirects to index.aspx.
 */
using System;
using System.Data;
using System.Drawing.Imaging;
using System.Text;
using System.Configuration;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace sellarex
{
	public class edit_articleto : System.Web.UI.Page
	{
		public string usercookies;	
		protected int intRunTime;
		protected DateTime dtStartTime=DateTime.Now;


		protected System.Data.OleDb.OleDbConnection conn;
		protected System.Data.OleDb.OleDbCommand cmd;
		protected System.Data.OleDb.OleDbCommand cmd5;
		protected string OleDbforum3;


		public System.Data.DataSet dsPending;
		public System.Data.DataSet dsuser;
		public System.Data.DataSet dsPending1;
		protected int powerjudge;
		protected int usergrade;
		protected string powername;
		protected int powergrade;

		public string sql;
		public string sql1;

		protected string updatecontent;
		protected string judgeupdater;

		public int userjudge2;
		public int userjudge3;
		/// <summary>
		/// The topic id as posted. The queries below read Request.Form directly rather than this
		/// copy.
		/// </summary>
		public string f3id;


		private void Page_Load(object sender, System.EventArgs e)
		{			


			if(Request.Cookies["jusername"]!=null)
				{usercookies=Request.Cookies["jusername"].Value;}
			else
				{Response.Redirect("logine.aspx");}


			f3id=System.Convert.ToString(Request.Form["f3_id"]);

			string subject;
			string content;
			subject=""+Request.Form["subject"]+"";
			content=""+Request.Form["content"]+"";
			
			// Sizes are byte counts in the server's default code page, so a double-byte page
			// counts each Chinese character as two bytes.
			userjudge2 = System.Text.Encoding.Default.GetByteCount(subject);
			userjudge3 = System.Text.Encoding.Default.GetByteCount(content);

			// The subject must be 1–50 bytes and the content 1–16240 bytes. For example, 25
			// double-byte characters (50 bytes) pass, and 26 are rejected.
			if(userjudge2>50 || userjudge2==0 || userjudge3>16240 || userjudge3==0 )
			{
				Response.Redirect("announcerror.aspx");	
			}
			
			conn=new System.Data.OleDb.OleDbConnection(System.Configuration.ConfigurationSettings.AppSettings["cnFriends.ConnectionString"]);
			sql="SELECT f3_motif,f3_content,f3_name,f3_sy  FROM forum_3  WHERE f3_id =?";
			dsPending=new DataSet(); 	
			System.Data.OleDb.OleDbDataAdapter daPending=new OleDbDataAdapter(sql,conn);
			daPending.SelectCommand.Parameters.Add("@f3_id",OleDbType.Integer).Value=Request.Form["f3_id"];
			daPending.Fill(dsPending, "forum_3");
			DataBind();	
			// This runs before Rows[0] is read, so an unknown f3_id never reaches the permission
			// checks.
			if (dsPending.Tables[0].Rows.Count==0)
				Response.Redirect("index.aspx");
			powerjudge=System.Convert.ToInt32(dsPending.Tables[0].Rows[0]["f3_sy"]);  
			powername=System.Convert.ToString(dsPending.Tables[0].Rows[0]["f3_name"]); 


			dsuser=new DataSet();
			cmd=new System.Data.OleDb.OleDbCommand("select umf2_id from user_f2 where umf2_id="+powerjudge+" and um_name=?" , conn); 
			cmd.Parameters.Add("@um_name",OleDbType.VarWChar).Value=Request.Cookies["jusername"].Value;
			sql1="SELECT u_grade,u_user from userinfo  WHERE u_user =?";
			dsPending1=new DataSet(); 	
			System.Data.OleDb.OleDbDataAdapter daPending1=new OleDbDataAdapter(sql1,conn);
			daPending1.SelectCommand.Parameters.Add("@u_user",OleDbType.VarWChar).Value=powername;
			daPending1.Fill(dsPending1, "userinfo");
			DataBind();	
			powergrade=System.Convert.ToInt32(System.Convert.ToString(dsPending1.Tables[0].Rows[0]["u_grade"]));
			cmd.Connection.Open();
			System.Data.OleDb.OleDbDataReader dr=cmd.ExecuteReader();
			bool ismoderator = dr.Read();
			dr.Close();
			cmd.Connection.Close();
  			// A non-author needs a user_f2 row or jpower "1", plus a jpower below the author's
  			// grade unless named 超级站长.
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

			////判别修改者
 			if (powername!=Request.Cookies["jusername"].Value)
			{
				// Only jpower 1 and 2 get a label. Any other value leaves judgeupdater null, so
				// the note reads with no editor name. An author is always labelled 作者, whatever
				// their jpower.
				if(Convert.ToInt32(Request.Cookies["jpower"].Value)==1){judgeupdater="管理员";}
				if(Convert.ToInt32(Request.Cookies["jpower"].Value)==2){judgeupdater="版主";}
			}
			else
			{judgeupdater="作者";}


			// Each save appends one more note, so repeated edits stack notes. The size check ran
			// before the note was added, so stored text can exceed 16240 bytes.
			updatecontent=Request.Form["content"]+"[color=#FF0000]——该主题被"+judgeupdater+"于"+DateTime.Now+"修改过[/color]";
			// OleDb binds the five ? values by position, so the Add calls below must keep this
			// order.
			OleDbforum3="update [forum_3]  SET f3_motif=?,f3_content=?,f3_face=?,f3_now=? where f3_id=?";
			cmd5=new System.Data.OleDb.OleDbCommand(OleDbforum3,conn); 						
			cmd5.Parameters.Add("@f3_motif",OleDbType.VarWChar).Value=subject;
			cmd5.Parameters.Add("@f3_content",OleDbType.LongVarWChar).Value=updatecontent;
			cmd5.Parameters.Add("@f3_face",OleDbType.VarWChar).Value=""+Request.Form["f3_face"]+"";
			// The time is stored as text in the server's current culture format.
			cmd5.Parameters.Add("@f3_now",OleDbType.VarWChar).Value=""+DateTime.Now+"";
			cmd5.Parameters.Add("@f3_id",OleDbType.Integer).Value=Request.Form["f3_id"];
			conn.Open();
			bool blnflag=true;
			try 
			{

				cmd5.ExecuteNonQuery();		
					
			} 
			catch 
			{					
				blnflag=false;
			} 
			finally
			{
				conn.Close();
			}


			// On failure the caller goes to index.aspx; on success the page falls through and
			// renders.
			if(blnflag==false)
			{
				Response.Redirect("index.aspx");
				return;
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
