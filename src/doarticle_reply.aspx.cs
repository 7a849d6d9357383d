/*
 * Deletes one reply row from forum_4 for its author, for a user listed in user_f2 for that reply,
 * or for a jpower "1" user, then logs the deletion and can adjust the author's score and money and
 * notify them. Page_Load does everything. It reads the reply to find its author and f4_sy1, checks
 * the caller against user_f2 and the author's userinfo grade, and only when action=action builds
 * and runs the write commands on one connection. All inputs come from the query string, while the
 * login cookies have already passed the signature check in Global.
 */
using System;
using System.Data;
using System.Text;
using System.Collections;
using System.Configuration;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace sellarex
{
	public class doarticle_reply : System.Web.UI.Page
	{
		
		/// <summary>
		/// The caller's login name, reused as the sender of the notice and as the user recorded in
		/// the log.
		/// </summary>
		public string usercookies;	
		protected int intRunTime;
		protected DateTime dtStartTime=DateTime.Now;

		protected System.Data.OleDb.OleDbConnection conn;
		protected System.Data.OleDb.OleDbCommand cmd;
		protected System.Data.OleDb.OleDbCommand cmd5;
		protected System.Data.OleDb.OleDbCommand cmd6;
		protected System.Data.OleDb.OleDbCommand cmd7;
		protected System.Data.OleDb.OleDbCommand cmd8;
	
		public System.Data.DataSet dsPending;
		public System.Data.DataSet dsuser;
		public System.Data.DataSet dsPending1;
		/// <summary>
		/// The reply's f4_sy1 value, matched against user_f2.umf2_id together with the caller's
		/// name.
		/// </summary>
		protected int powerjudge;
		protected int usergrade;
		protected string powername;
		/// <summary>
		/// The reply author's u_grade, compared with the caller's jpower.
		/// </summary>
		protected int powergrade;
		public string sql;
		public string sql1;
		public string aboutype;
		protected int aboutvalue;
		protected int f4_id;
		protected int f2_id;

		protected string OleDbSqlforum;
		protected string OleDbsql;
		protected string OleDbsqladd;
		protected string OleDbsqluser;
		protected string OleDbsqlmessage;
		protected string userscore;//积分变化
		protected string usermoney;//金钱变化

		private void Page_Load(object sender, System.EventArgs e)
		{			
			// Response.Redirect ends the response, so everything below can assume jusername
			// exists.
			if(Request.Cookies["jusername"]!=null)
			{usercookies=Request.Cookies["jusername"].Value;}  //cookies
			else
			{Response.Redirect("logine.aspx");}

			// Only type=12 sets this. Otherwise it stays null, and concatenation drops it from the
			// notice text.
			if(Request.QueryString["type"]=="12"){aboutype="回复删除";}
			//数据库取数
			conn=new System.Data.OleDb.OleDbConnection(System.Configuration.ConfigurationSettings.AppSettings["cnFriends.ConnectionString"]);
			sql="SELECT f4_id,f4_motif,f4_content,f4_name,f4_sy1,f4_sy2  FROM forum_4  WHERE f4_id =?";
			dsPending=new DataSet(); 	
			System.Data.OleDb.OleDbDataAdapter daPending=new OleDbDataAdapter(sql,conn);
			daPending.SelectCommand.Parameters.Add("@f4_id",OleDbType.Integer).Value=Request.QueryString["f4_id"];
			daPending.Fill(dsPending, "forum_4");
			DataBind();	
			// This must run before Rows[0] is read; a missing reply sends the caller to
			// index.aspx.
			if (dsPending.Tables[0].Rows.Count==0)
				Response.Redirect("index.aspx");
			powerjudge=System.Convert.ToInt32(dsPending.Tables[0].Rows[0]["f4_sy1"]);  
			powername=System.Convert.ToString(dsPending.Tables[0].Rows[0]["f4_name"]); 

			//取得当前用户ID等级
			dsuser=new DataSet(); 
			// The reader only tests whether a row exists; any row means the caller is listed for
			// this f4_sy1 value.
			cmd=new System.Data.OleDb.OleDbCommand("select umf2_id from user_f2 where umf2_id="+powerjudge+" and um_name=?" , conn); 
			cmd.Parameters.Add("@um_name",OleDbType.VarWChar).Value=Request.Cookies["jusername"].Value;
			//取得作者积分等级
			sql1="SELECT u_grade,u_user from userinfo  WHERE u_user =?";
			dsPending1=new DataSet(); 	
			System.Data.OleDb.OleDbDataAdapter daPending1=new OleDbDataAdapter(sql1,conn);
			daPending1.SelectCommand.Parameters.Add("@u_user",OleDbType.VarWChar).Value=powername;
			daPending1.Fill(dsPending1, "userinfo");
			DataBind();	
			// This expects the author to have a userinfo row, since Rows[0] is read without a
			// count check.
			powergrade=System.Convert.ToInt32(System.Convert.ToString(dsPending1.Tables[0].Rows[0]["u_grade"]));
			cmd.Connection.Open();
			System.Data.OleDb.OleDbDataReader dr=cmd.ExecuteReader();
			bool ismoderator = dr.Read();
			dr.Close();
			cmd.Connection.Close();
			//判别是否为作者
  			if (powername!=Request.Cookies["jusername"].Value)
			{
				// A non-author needs a user_f2 row or a jpower of "1".
				if ( (!ismoderator) && Convert.ToString(Request.Cookies["jpower"].Value)!="1")
				{
					Response.Redirect("power_error.aspx");	
				}
				//判别本人的等级需要大于作者积分等级
				if ((powergrade <= Convert.ToInt32(Request.Cookies["jpower"].Value)) && Convert.ToString(Request.Cookies["jusername"].Value)!="超级站长")
				{
					Response.Redirect("power_error.aspx");	
				}			
			}
			// Without action=action, only the checks above run and the page renders normally.
			if(Convert.ToString(Request.QueryString["action"])=="action")
			{				
				string content;
				content=""+Request.QueryString["content"]+"";
				string title;
				title=""+Request.QueryString["title"]+"";

				// A request is refused only when both title and content are empty; either one
				// alone is enough to proceed.
				int bytes1 = System.Text.Encoding.Default.GetByteCount(content);
				int bytes2 = System.Text.Encoding.Default.GetByteCount(title);
				if(bytes1==0 && bytes2==0)
				{Response.Redirect("power_error.aspx");}				

				// A missing value converts to 0, while non-numeric text throws. Both values are
				// later placed directly into SQL text.
				f4_id=Convert.ToInt32(Request.QueryString["f4_id"]);
				f2_id=Convert.ToInt32(Request.QueryString["f2_id"]);

				StringBuilder strSql=new StringBuilder();
				ArrayList paramList=new ArrayList();//update
					
				strSql.Append("delete from  [forum_4] where f4_id="+f4_id+"");
				// Format returns the text unchanged here, because the SQL has no braces and the
				// argument list is empty.
				OleDbsql = string.Format(strSql.ToString(), paramList.ToArray());

				cmd5=new System.Data.OleDb.OleDbCommand(OleDbsql,conn); 


				//批准用户
				if(Convert.ToString(Request.QueryString["checkbox"])!="checkbox")
				{
					// OleDb binds ? placeholders by position, so the three Add calls below must
					// stay in this order.
					OleDbsqluser="update userinfo set u_fenshu=u_fenshu+(?),u_money=u_money+(?) where u_user=? ";
					cmd7=new System.Data.OleDb.OleDbCommand(OleDbsqluser,conn); 
					int dofenshu,domoney;
					// A missing or non-numeric amount becomes 0, but the raw query text is still
					// shown in the log and notice. For example, dofenshu=abc adds 0 points while
					// the text says "abc".
					int.TryParse(Request.QueryString["dofenshu"], out dofenshu);
					int.TryParse(Request.QueryString["domoney"], out domoney);
					cmd7.Parameters.Add("@dofenshu",OleDbType.Integer).Value=dofenshu;
					cmd7.Parameters.Add("@domoney",OleDbType.Integer).Value=domoney;
					cmd7.Parameters.Add("@u_user",OleDbType.VarWChar).Value=powername;
					userscore=Convert.ToString(Request.QueryString["dofenshu"]);
					usermoney=Convert.ToString(Request.QueryString["domoney"]);
				}
				else
				{//不批准
					userscore="0";
					usermoney="0";					
				}
				// A notice to the author is sent only for ismsg=1. It combines the reason, the
				// action name, the score and money changes, and the caller's note.
				if(Convert.ToString(Request.QueryString["ismsg"])=="1")
				{
					OleDbsqlmessage="INSERT INTO [forum_5](p_take,p_send,p_title,p_content)  values(?,?,'系统通知',?)";
					cmd8=new System.Data.OleDb.OleDbCommand(OleDbsqlmessage,conn);
					cmd8.Parameters.Add("@p_take",OleDbType.VarWChar).Value=powername;
					cmd8.Parameters.Add("@p_send",OleDbType.VarWChar).Value=usercookies;
					cmd8.Parameters.Add("@p_content",OleDbType.LongVarWChar).Value="您的帖子因"+Request.QueryString["title"]+""+Request.QueryString["content"]+"而"+aboutype+"\r积分操作："+userscore+" 金钱操作："+usermoney+"\r"+usercookies+"留言:"+Request.QueryString["msg"]+"";
				}

				conn.Open();
				//操作记录
				OleDbsqladd=@"insert into [log](l_announceid,l_boardid,l_touser,l_username,l_content,l_ip) values("+f4_id+","+f2_id+",?,?,?,?)";
				cmd6=new System.Data.OleDb.OleDbCommand(OleDbsqladd,conn); 
				cmd6.Parameters.Add("@l_touser",OleDbType.VarWChar).Value=powername;
				cmd6.Parameters.Add("@l_username",OleDbType.VarWChar).Value=usercookies;
				cmd6.Parameters.Add("@l_content",OleDbType.LongVarWChar).Value="[回复操作]删除回复，帖子编号"+f4_id+"，原因："+Request.QueryString["title"]+"  "+Request.QueryString["content"]+"，积分操作："+userscore+" 金钱操作："+usermoney+"";
				cmd6.Parameters.Add("@l_ip",OleDbType.VarWChar).Value=""+Request.UserHostAddress+"";
				bool blnflag=true;
				// Writes run in the order delete, log, score, message, with no transaction. The
				// first failure skips the rest, but earlier writes stay in place.
				try 
				{
					cmd5.ExecuteNonQuery();
					cmd6.ExecuteNonQuery();

					// These repeat the conditions that built cmd7 and cmd8, because those commands
					// exist only in those cases.
					if(Convert.ToString(Request.QueryString["checkbox"])!="checkbox"){cmd7.ExecuteNonQuery();}
					if(Convert.ToString(Request.QueryString["ismsg"])=="1"){cmd8.ExecuteNonQuery();}
				} 
				catch 
				{					
					blnflag=false;
				} 
				finally
				{
					conn.Close();
				}


				// Redirect happens after the finally block has closed the connection. Success goes
				// back to the board through f2_id, and failure goes to index.aspx.
				if(blnflag==true)
				{
					Response.Redirect("doarticle_closeto.aspx?f2_id="+f2_id+"");
				}
				else
				{
					Response.Redirect("index.aspx");					
				}

			}
		}

		#region SN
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
