/*
 * Publishes a new forum topic from the posted form and then refreshes the site statistics
 * fragment. The subject and content are first checked by byte length. One connection is then
 * shared by four statements that must run in order: insert the topic into forum_3, read back its
 * f3_id, update the board row in forum_2 with that id, and credit the poster in userinfo. The
 * forum_2 totals are then summed and written as an HTML table into Writerfile1.aspx in gb2312.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Configuration;
using System.Collections;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;

namespace sellarex
{
	/// <summary>
	///		add_articleto 的摘要说明。
	/// </summary>
	public class add_articleto : System.Web.UI.Page
	{
		protected int intRunTime;
		protected DateTime dtStartTime = DateTime.Now;
		protected OleDbCommand cmd,cmd4,cmd5;
		protected OleDbConnection conn;
		protected string OleDbSqlforum,OleDbuser;
		public DataSet dsPending,dsPending3;
		public string sql,sql3;
		protected int lastid;
		public int userjudge2;
		public int userjudge3,sum1,sum2,sum3,sum4,sum5;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The redirect ends the request, so the form is only processed when a login cookie is
			// present.
			if (Request.Cookies["jusername"] == null)
				Response.Redirect("logine.aspx");

			String userjudge,userjudge1;
			// Concatenating with "" turns a missing form field from null into an empty string, so
			// GetByteCount gets a value it can count.
			userjudge = ""+Request.Form["subject"]+"";
			userjudge1 = ""+Request.Form["content"]+"";
			// Counts bytes in the system default code page, not characters. Under a double-byte
			// code page, 25 Chinese characters give 50 bytes, which is the subject limit.
			userjudge2 = System.Text.Encoding.Default.GetByteCount(userjudge);
			userjudge3 = System.Text.Encoding.Default.GetByteCount(userjudge1);
			// Rejects an empty subject, an empty content, a subject over 50 bytes or a content
			// over 16240 bytes.
			if (userjudge2>50 || userjudge2==0 || userjudge3>16240 || userjudge3==0)
			 	 { Response.Redirect ("announcerror.aspx"); }

			////转移至forum数据库
 
			StringBuilder builder1 = new StringBuilder();
			ArrayList list1 = new ArrayList();
			// OleDb binds ? placeholders by position, so list1 must be filled in the same order as
			// the column list.
			builder1.Append("INSERT INTO [forum_3](f3_motif,f3_content,f3_face,f3_name,f3_uip,f3_sy,f3_html)");
			builder1.Append("  values(?,?,?,?,?,?,?)");
			list1.Add(Request.Form["subject"]);
			list1.Add(Request.Form["content"]);
			list1.Add(Request.Form["f3_face"]);
			list1.Add(Request.Cookies["jusername"].Value);
			list1.Add(Request.UserHostAddress);
			// Convert.ToInt32 turns a missing f3_sy into 0 and throws FormatException on
			// non-numeric text. The same board id is used again for cmd4.
			list1.Add(Convert.ToInt32(Request.Form["f3_sy"]));
			// A missing field is null, and null is not equal to "", so the value is 1 only when
			// f3_html is posted empty. Otherwise it is 0.
			if(Request.Form["f3_html"]!="")
			{list1.Add(0);}
			else
			{list1.Add(1);}
			string sql1;
			sql1=builder1.ToString();
			OleDbConnection _Conn = new OleDbConnection(System.Configuration.ConfigurationSettings.AppSettings["cnFriends.ConnectionString"]);
			OleDbCommand _Cmd = new OleDbCommand(sql1,_Conn);
			foreach(object value in list1)
			{
				// Null values from absent form fields are bound as empty strings.
				if(value==null)
					_Cmd.Parameters.Add(new OleDbParameter("?",""));
				else
					_Cmd.Parameters.Add(new OleDbParameter("?",value));
			}

			//添加一条主题++
			sql="SELECT top 1 f3_id from forum_3 where f3_name=? order by f3_id desc";  
			// The query takes the newest forum_3 row posted under this cookie name. After the
			// insert, that row is the one just added.
			dsPending = new DataSet();
			OleDbDataAdapter myCommand = new OleDbDataAdapter(sql,_Conn); 
			myCommand.SelectCommand.Parameters.Add(new OleDbParameter("?",Request.Cookies["jusername"].Value));
			// The placeholders bind in this order: poster, time, subject, topic id and board id.
			OleDbSqlforum = "update [forum_2] set f2_topicnum=f2_topicnum+1,f2_todaynum=f2_todaynum+1,"
				+"f2_lastpostuser=?"
				+",f2_lastposttime=?"
				+",f2_lasttopic=?"
				+",f2_lastrootid=?"
				+" where f2_id=?";
			cmd4 = new OleDbCommand (OleDbSqlforum,_Conn);
			cmd4.Parameters.Add(new OleDbParameter("?",""+Request.Cookies["jusername"].Value+""));
			cmd4.Parameters.Add(new OleDbParameter("?",DateTime.Now.ToString()));
			cmd4.Parameters.Add(new OleDbParameter("?",""+Request.Form["subject"]+""));
			// The parameter reference is kept so the real topic id can be set after the insert. At
			// this point lastid is still 0.
			OleDbParameter lastidpar = cmd4.Parameters.Add(new OleDbParameter("?",lastid));
			cmd4.Parameters.Add(new OleDbParameter("?",Convert.ToInt32(Request.Form["f3_sy"])));

			// Each new topic adds 1 to u_post and 2 each to u_money and u_fenshu.
			OleDbuser = "update [userinfo]  SET u_post=u_post+1,u_money=u_money+2,u_fenshu=u_fenshu+2 where u_user=?";
			cmd5 = new OleDbCommand (OleDbuser,_Conn);
			cmd5.Parameters.Add(new OleDbParameter("?",""+Request.Cookies["jusername"].Value+""));

			// The connection is opened once for all four steps. Fill leaves a connection that is
			// already open as it was.
			_Conn.Open();
			bool isOK=true;	
			try 
			{
				_Cmd.ExecuteNonQuery();
				//新主题插入后再取其编号
				myCommand.Fill(dsPending,"forum_3");
				// Reads the id of the inserted topic so the forum_2 update can record it as
				// f2_lastrootid.
				lastid=Convert.ToInt32(dsPending.Tables[0].Rows[0]["f3_id"]);
				lastidpar.Value=lastid;
				cmd4.ExecuteNonQuery();
				cmd5.ExecuteNonQuery();
			}
			catch
			{
				// Any exception from the four steps is caught here, and the flag below sends the
				// visitor to index.aspx.
				isOK=false;
			}
			finally
			{
				_Conn.Close();        
			}
			if(isOK)
			{
			}
			else
			{
				// The redirect ends the response, so the statistics file is not rewritten after a
				// failed post.
				Response.Redirect("index.aspx");
			}

			/////今天+1
			sql3="SELECT sum(f2_topicnum) as  sum1,sum(f2_replynum) as sum2,sum(f2_todaynum) as sum3,sum(f2_yestoday) as sum4  FROM forum_2";
			// The sums cover every row of forum_2. The connection is closed at this point, so Fill
			// opens and closes it itself. A NULL sum from an empty table would make the
			// Convert.ToInt32 calls below throw.
			dsPending3 = new DataSet();
			OleDbDataAdapter myCommand3 = new OleDbDataAdapter(sql3,_Conn); 
			myCommand3.Fill(dsPending3,"forum_2");    
			this.DataBind();

			sum1=Convert.ToInt32(dsPending3.Tables[0].Rows[0]["sum1"]);

			sum2=Convert.ToInt32(dsPending3.Tables[0].Rows[0]["sum2"]);

			sum3=Convert.ToInt32(dsPending3.Tables[0].Rows[0]["sum3"]);

			sum4=Convert.ToInt32(dsPending3.Tables[0].Rows[0]["sum4"]);

			// Total posts are topics plus replies. For example, 120 topics and 380 replies give
			// 500.
			sum5=sum1+sum2;
			

			// Locking Application serializes requests in this application that rewrite the file.
			// The false argument overwrites the old content instead of appending to it.
			lock(Application)
			using(System.IO.StreamWriter sw = new StreamWriter(Server.MapPath("Writerfile1.aspx"),false,System.Text.Encoding.GetEncoding("gb2312")))
			
			{
				sw.Write("<table width='100%' border='0' cellspacing='0' cellpadding='0'>");
				sw.WriteLine("<tr> ");
				sw.WriteLine("<td width='50%'>今日发贴：<font color=#ff0000><b>"+sum3+"</b></font> 篇</td>");
				sw.Write("<td width='50%'>主题总数：<b>"+sum1+"</b> 篇 </td>");            
				sw.Write("</tr>");             
				sw.Write("<tr>");
				sw.Write("<td width='50%'>昨日发贴：<b>"+sum4+"</b> 篇 </td>");
				sw.Write("<td width='50%'>帖子总数：<b>"+sum5+"</b> 篇 </td>");
				sw.Write("</tr>");              
				sw.Write("</table>");
				sw.Close();
			}
			_Conn.Close();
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
