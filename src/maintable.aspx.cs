/*
 * Shows one board's topic list, with the board taken from the f2_id query value. Every request
 * counts guest and signed-in visitors on the board and reads its forum_2 row. It then recounts
 * today's and yesterday's rows in forum_3 and forum_4 and writes those sums back to the board row.
 * On first load it counts the board's topics for the AspNetPager and binds the current page; after
 * that, the PageChanged handler binds each new page.
 */
namespace sellarex
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Text;

	using Wuqi.Webdiyer;

	/// <summary>
	///		maintable 的摘要说明。
	/// </summary>
	public class maintable : System.Web.UI.Page
	{
		//
		//过滤某些敏感词语
		protected string FilterBadWords(string msg)
		{
			// Each pipe-separated term is replaced, in list order and case-sensitively, by as many
			// asterisks as it has characters, so a four-character term becomes ****. Because
			// earlier terms are masked first, a later term that contains one of them no longer
			// matches.
			String strPattern="妈妈的|我靠|fuck|bitch|他妈的|性爱|法轮功|falundafa|falun|江泽民|共产党|操你妈|三级片|sex|腚|妓|娼|阴蒂|奸|尻|贱|婊|靠|叉|龟头|屄|赑|妣|肏|尻|屌";
			string[] arrSensitive=strPattern.Split('|');
			string strText = msg; 
			for (int i = 0; i < arrSensitive.Length; i++)
				strText = strText.Replace(arrSensitive[i],new string('*',arrSensitive[i].Length));
			return strText; 
		}
		//版主处理
		protected string getModerator(string strModerators)
		{
			StringBuilder sbModerators=new StringBuilder();
			// Only the empty string gets the fallback text. Otherwise each pipe-separated name
			// becomes a link to its user page followed by a space, so "a|b" gives two links.
			if(strModerators != "")
			{
				string[] moderators=strModerators.Split('|');
				foreach (string moderator in moderators)
				{
					sbModerators.Append("<a href=\"user_infor.aspx?u_user=");
					sbModerators.Append(moderator);
					sbModerators.Append("\" target=\"_blank\">");
					sbModerators.Append(moderator);
					sbModerators.Append("</a> ");
				}
			}
			else
			{
				sbModerators.Append("暂无版主");
			}
		
			return sbModerators.ToString();
		}
		public string GetReply(object o)
		{
			// DBNull or an empty name gives the not-replied text. Otherwise the name is
			// URL-encoded in the link and HTML-encoded in the visible text.
			if(Convert.IsDBNull(o)||(string)o=="")
				return "尚未回复";
			else
				return  "<a href='user_infor.aspx?u_user="+HttpUtility.UrlEncode((string)o)+"' target='_blank'>" + HttpUtility.HtmlEncode((string)o) + "</a>";
		}

		public string JudgeImage(string s_1,string s_2,string s_3,int s_4)
		{
			// The first match wins, in this order: s_1 of 4, s_1 of 3, s_2 of 1, s_3 of 1, then
			// s_4 of at least 10. The s_1 tests in the third branch are already guaranteed by the
			// first two. For example, s_1 0, s_2 0, s_3 1 and s_4 25 give lockfolder.gif, not
			// hotfolder.gif.
			if(s_1 == "4") 
				return "ztop.gif";
			else if(s_1 == "3") 
				return "istop.gif";
			else if (s_1 != "3" && s_1 != "4"&& s_2 =="1") 
				return "isbest.gif";
			else if(s_3 =="1") 
				return "lockfolder.gif";						
			else if(s_4 >= 10)
				return "hotfolder.gif";
			else 
				return "folder.gif";
			
		}

		protected System.Web.UI.WebControls.Repeater parent;
		protected System.Web.UI.WebControls.Repeater Repeater1;
		protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
		protected System.Data.OleDb.OleDbCommand cmd;
		protected System.Data.OleDb.OleDbConnection conn;
		public System.Data.DataSet dsPending;
		public string usercook;
		public string shownone;
		public string sql;
		public string title;

		public int pass;
		public string master;
		public string OleDbSqlforum;
		public int showpower;
		public int showpower2;
		public int showpower6;
		public int showpower7;
		public int showpower8;
		public int showpower9;

		public int todaynum;
		public int yestoday;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(Request.Cookies["jhidden"]!=null)
				usercook=Request.Cookies["jhidden"].Value;
			//计算本版块当前在线人数
			conn = new System.Data.OleDb.OleDbConnection(System.Configuration.ConfigurationSettings.AppSettings["cnFriends.ConnectionString"]);
			// Two counts of online rows for this board: rows whose username equals the fixed guest
			// name, and all other rows.
			System.Data.OleDb.OleDbCommand cmdpower= new System.Data.OleDb.OleDbCommand("select count(id) from online where username='客人' and boardid=?",conn);
			cmdpower.Parameters.Add("@boardid",System.Data.OleDb.OleDbType.Integer).Value=Request.QueryString["f2_id"];
			System.Data.OleDb.OleDbCommand cmdpower2= new System.Data.OleDb.OleDbCommand("select count(id) from online where username<>'客人' and boardid=?",conn);
			cmdpower2.Parameters.Add("@boardid",System.Data.OleDb.OleDbType.Integer).Value=Request.QueryString["f2_id"];
			conn.Open();
			showpower=(int) cmdpower.ExecuteScalar();
			showpower2=(int) cmdpower2.ExecuteScalar();
			conn.Close();
				sql="SELECT f2_id, f2_caption, f2_pass, f2_master, f2_todaynum,f2_yestoday "+
					" FROM forum_2 where f2_id=?";
				dsPending=new DataSet();
				System.Data.OleDb.OleDbDataAdapter myCommand = new System.Data.OleDb.OleDbDataAdapter(sql,conn);
				myCommand.SelectCommand.Parameters.Add("@f2_id",System.Data.OleDb.OleDbType.Integer).Value=Request.QueryString["f2_id"];
				myCommand.Fill(dsPending,"forum_2");
			// Page is the static type here, so this runs the inherited data binding, not the
			// private DataBind below. It runs before title, todaynum and the other board fields
			// are assigned.
			this.Page.DataBind();
			title=Convert.ToString(dsPending.Tables[0].Rows[0]["f2_caption"]);
			// These values come from the board row as it stood before the recount update below is
			// written.
			todaynum=Convert.ToInt32(dsPending.Tables[0].Rows[0]["f2_todaynum"]);
			master=Convert.ToString(dsPending.Tables[0].Rows[0]["f2_master"]);
			pass=Convert.ToInt32(dsPending.Tables[0].Rows[0]["f2_pass"]);			
			yestoday=Convert.ToInt32(dsPending.Tables[0].Rows[0]["f2_yestoday"]);
			// Date()-0 and Date()-1 select today and yesterday. Each pair counts this board's rows
			// in forum_3 and forum_4.
			cmd =new System.Data.OleDb.OleDbCommand("SELECT count(f3_id) FROM forum_3  WHERE f3_date=Date()-0 and f3_sy=?",conn);
			cmd.Parameters.Add("@f3_sy",System.Data.OleDb.OleDbType.Integer).Value=Request.QueryString["f2_id"];
			System.Data.OleDb.OleDbCommand cmd2 =new System.Data.OleDb.OleDbCommand("SELECT count(f4_id) FROM forum_4  WHERE f4_date=Date()-0 and f4_sy1=?",conn);
			cmd2.Parameters.Add("@f4_sy1",System.Data.OleDb.OleDbType.Integer).Value=Request.QueryString["f2_id"];
			System.Data.OleDb.OleDbCommand cmd3 =new System.Data.OleDb.OleDbCommand("SELECT count(f3_id) FROM forum_3  WHERE f3_date=Date()-1 and f3_sy=?",conn);
			cmd3.Parameters.Add("@f3_sy",System.Data.OleDb.OleDbType.Integer).Value=Request.QueryString["f2_id"];
			System.Data.OleDb.OleDbCommand cmd4 =new System.Data.OleDb.OleDbCommand("SELECT count(f4_id) FROM forum_4  WHERE f4_date=Date()-1 and f4_sy1=?",conn);
			cmd4.Parameters.Add("@f4_sy1",System.Data.OleDb.OleDbType.Integer).Value=Request.QueryString["f2_id"];

			conn.Open();
			showpower6=(int)cmd.ExecuteScalar();
			showpower7=(int)cmd2.ExecuteScalar();
			showpower8=(int)cmd3.ExecuteScalar();
			showpower9=(int)cmd4.ExecuteScalar();
			conn.Close();
			// The counts are written as a sum for the database to evaluate: 3 and 5 today give
			// f2_todaynum=3+5, which stores 8. This update runs on every request, postbacks
			// included.
			this.OleDbSqlforum="update forum_2 set f2_todaynum="+showpower6+"+"+showpower7+","+
				"f2_yestoday="+showpower8+"+"+showpower9+""+
				" where f2_id=?";
			System.Data.OleDb.OleDbCommand cmd6;
			cmd6 = new System.Data.OleDb.OleDbCommand(OleDbSqlforum,conn);
			cmd6.Parameters.Add("@f2_id",System.Data.OleDb.OleDbType.Integer).Value=Request.QueryString["f2_id"];
			conn.Open();
			bool ifsuccess22=true;
			try
			{
				cmd6.ExecuteNonQuery();
			}
			catch
			{ ifsuccess22=false; }
			finally
			{ conn.Close(); }

			// The topic count and the first binding run only on the first request; on a postback
			// the PageChanged handler does the rebinding.
			if (!this.IsPostBack)
			{
				cmd=new System.Data.OleDb.OleDbCommand("select count(f3_id) from forum_3 where f3_sy=?",conn);
				cmd.Parameters.Add("@f3_sy",System.Data.OleDb.OleDbType.Integer).Value=Request.QueryString["f2_id"];
				conn.Open();
				AspNetPager1.RecordCount=(int)cmd.ExecuteScalar();
				if(AspNetPager1.RecordCount == 0)
				{
					// shownone is set only when the board has no topics and stays null otherwise.
					shownone="<tr align=center bgColor=#ffffff height=28><td colSpan=5>本版未添加任何记录</td></tr>";
				}
				conn.Close();

				this.DataBind();
			}
		}
		/// <summary>
		/// Hides the inherited DataBind, so calls to this.DataBind() in this class reach this
		/// method. It loads the board's topics except those with state 2, with higher f3_top first
		/// and then newest. Only the current page is kept: with PageSize 20 and page 3, the adapter
		/// skips 40 rows and keeps up to 20.
		/// </summary>
		private void DataBind()
		{
			cmd=new System.Data.OleDb.OleDbCommand("SELECT f3_id, f3_motif, f3_count, f3_face, f3_sy, f3_state, f3_top,"+
				"f3_distillate, f3_name, f3_now, f3_replynum, f3_replyname from forum_3 where f3_sy=? and f3_state<>2 ORDER BY f3_top DESC ,f3_now DESC",conn);
			cmd.Parameters.Add("@f3_sy",System.Data.OleDb.OleDbType.Integer).Value=Request.QueryString["f2_id"];
			System.Data.OleDb.OleDbDataAdapter myCommand = new System.Data.OleDb.OleDbDataAdapter(cmd);
			System.Data.DataSet myDataSet = new System.Data.DataSet();
			myCommand.Fill(myDataSet,(AspNetPager1.PageSize*(AspNetPager1.CurrentPageIndex-1)),AspNetPager1.PageSize,"forum_3");
			Repeater1.DataSource=myDataSet.Tables["forum_3"];
			Repeater1.DataBind();
			this.AspNetPager1.CustomInfoText="记录总数：<b>"+AspNetPager1.RecordCount.ToString()+"</b>";
			this.AspNetPager1.CustomInfoText+=" 总页数：<b>"+AspNetPager1.PageCount.ToString()+"</b>";
			this.AspNetPager1.CustomInfoText+=" 当前页：<font color=\"red\"><b>"+AspNetPager1.CurrentPageIndex.ToString()+"</b></font>";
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
			this.AspNetPager1.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(AspNetPager1_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// The new index must be stored before rebinding, because DataBind computes its row offset
		/// from CurrentPageIndex.
		/// </summary>
		private void AspNetPager1_PageChanged(Object src, PageChangedEventArgs e) 
		{
			this.AspNetPager1.CurrentPageIndex = e.NewPageIndex;
			this.DataBind();
		}
		protected DateTime dtStartTime = DateTime.Now;
		
	}
}
