/*
 * Builds a forum statistics page from the forum_2 table. Page_Load binds each board's topic, reply
 * and today counts, with its caption, to the bbstat1 repeater. It then sums those three columns
 * over all boards into sumone, sumtwo and sumthree/sumthree1. Judgenum picks one of three counts
 * from the action query value and sets title to match.
 */
namespace sellarex 
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Configuration;

	/// <summary>
	///		bbstat 的摘要说明。
	/// </summary>
	public class bbstat : System.Web.UI.Page
	{
	        protected int intRunTime;
		protected System.Data.OleDb.OleDbCommand cmd3;
		protected System.Data.OleDb.OleDbConnection conn;
		protected System.Web.UI.WebControls.Repeater bbstat1;
		public  System.Data.DataSet dsPending;
		public string sql;
		public double sumone;
		public double sumtwo;
		public double sumthree;
		public double sumthree1;
		public string title;
		public int stat;
		/// <summary>
		/// action=1 returns s1 and action=2 returns s2; anything else returns s2+s3, for example
		/// action=3 with s2=10 and s3=40 gives 50. A missing action converts to 0 and takes the
		/// last branch, while a non-numeric or negative value makes Convert.ToUInt32 throw.
		/// </summary>
		public int Judgenum(int s1,int s2,int s3)
		{
			if (Convert.ToUInt32(Request.QueryString["action"])==1)
			{
				title="今日帖数";
				return s1;
			}
			else if (Convert.ToUInt32(Request.QueryString["action"])==2)
			{
				title="主题数";
				return s2;
			}
			else
			{
				title="总帖数";
				return (s2+s3);
			}
		}
		private void Page_Load(object sender, System.EventArgs e)
		{
			
			conn = new System.Data.OleDb.OleDbConnection(ConfigurationSettings.AppSettings["cnFriends.ConnectionString"]);
			DataSet ds = new DataSet();
			
			
			System.Data.OleDb.OleDbDataAdapter myCommand = 
			new System.Data.OleDb.OleDbDataAdapter("SELECT f2_topicnum,f2_replynum,f2_todaynum,f2_caption  FROM forum_2  ORDER BY f2_id asc", conn);
			conn.Open();
			myCommand.Fill(ds,"forum_2");

			bbstat1.DataSource = ds.Tables["forum_2"]; 
			// This first bind lets the repeater render one item per board row in f2_id order.
			Page.DataBind();
			sql="SELECT sum(f2_topicnum) as sum1,sum(f2_replynum) as sum2,sum(f2_todaynum) as sum3  FROM forum_2";
			dsPending = new DataSet();
			System.Data.OleDb.OleDbDataAdapter myCommand2 = 
				new System.Data.OleDb.OleDbDataAdapter(sql, conn);
			myCommand2.Fill(dsPending,"forum_2");
			Page.DataBind();
				
			// Convert.ToInt32 throws on a DBNull sum, which is what the SUM query returns when
			// forum_2 has no rows.
			sumone=System.Convert.ToInt32(dsPending.Tables[0].Rows[0]["sum1"]);
			sumtwo=System.Convert.ToInt32(dsPending.Tables[0].Rows[0]["sum2"]);
			// A zero today-total is stored as 1 in both fields, so they are never zero: sum3=0
			// stores 1 and sum3=7 stores 7.
			if (System.Convert.ToInt32(dsPending.Tables[0].Rows[0]["sum3"])!=0)
			{
			sumthree=System.Convert.ToInt32(dsPending.Tables[0].Rows[0]["sum3"]);
			sumthree1=System.Convert.ToInt32(dsPending.Tables[0].Rows[0]["sum3"]);
			}
			else
			{
				sumthree=1;
				sumthree1=1;
			}
			conn.Close();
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
	        /// <summary>
	        /// Set when the page object is constructed, before OnInit and Load run.
	        /// </summary>
	        protected System.DateTime dtStartTime = DateTime.Now ;
	}
}
