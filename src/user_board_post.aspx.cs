/*
 * Lists the forum_3 rows whose f3_name equals the logged-in user's cookie name, newest f3_id
 * first, paged by AspNetPager1 into Repeater1. GetReply and JudgeImage are public so the Repeater
 * templates can call them per row to choose a reply label and an icon file name. The first request
 * counts the rows and binds page 1. PageChanged postbacks store the new index and rebind.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;//添加命名空间

namespace sellarex
{
	/// <summary>
	/// user_board_post 的摘要说明。
	/// </summary>
	public class user_board_post : System.Web.UI.Page
	{
		protected System.DateTime dtStartTime=System.DateTime.Now; 
		protected int intRunTime;
		protected System.Web.UI.WebControls.Repeater parent;
		protected System.Web.UI.WebControls.Repeater Repeater1;
		protected AspNetPager AspNetPager1;//控制器声明
		protected System.Data.OleDb.OleDbCommand cmd;
		protected System.Data.OleDb.OleDbConnection conn;
		public string usercookies;
		//定义判断是否有回复函数
		public string GetReply( object o)
		{if (System.Convert.IsDBNull(o)==true || (string)o=="") 
		{
			return "尚未回复";
		}
		else 
		{
			return o.ToString();
		}

		}
		
		//定义判断帖子类型函数
		public string JudgeImage(string s_1,string s_2,string s_3,int s_4)
		{
			// Checks run in order and the first match wins: s_1 "4", then s_1 "3", then s_2 "1",
			// then s_3 "1", then s_4 of 10 or more, otherwise folder.gif. For example, s_1 "0",
			// s_2 "0", s_3 "1" and s_4 25 give lockfolder.gif, because the s_3 test comes before
			// the s_4 one. The extra s_1 tests in the third branch always hold when it is reached.
			if (s_1=="4") {return "ztop.gif";}
			else if (s_1=="3") {return "istop.gif";}
				else if (s_1!="3" && s_1!="4" && s_2=="1") {return "isbest.gif";}
					else if (s_3=="1") {return "lockfolder.gif";}
						else if (s_4>=10) {return "hotfolder.gif";}
							else {return "folder.gif";}
								
								   
		    }



		private void Page_Load(object sender, System.EventArgs e)
		{
			if (Request.Cookies["jusername"]!=null)//判断是否登陆
			{ usercookies = Request.Cookies["jusername"].Value; }
			else
			{Response.Redirect("logine.aspx");}     
			conn = new System.Data.OleDb.OleDbConnection(System.Configuration.ConfigurationSettings.AppSettings["cnFriends.ConnectionString"]);
			// Counting and the first bind happen only on the initial request. Paging postbacks
			// bind through AspNetPager1_PageChanged instead.
			if (!Page.IsPostBack)
			{cmd = new System.Data.OleDb.OleDbCommand("select count(f3_id) from forum_3 where f3_name=?", conn);
			cmd.Parameters.Add(new OleDbParameter("@f3_name", usercookies));
			conn.Open();  //打开数据连接
			AspNetPager1.RecordCount=(int)cmd.ExecuteScalar();//记录总数
			conn.Close();	//关闭连接
			DataBind();

			}
		}

		// 绑定数据网格控件
		private void DataBind()
		{
			// Only the twelve columns the list needs are selected, and the single ? is the f3_name
			// filter.
			cmd = new System.Data.OleDb.OleDbCommand("SELECT f3_id, f3_motif, f3_count, f3_face, f3_sy, f3_state, f3_top,f3_distillate, f3_name, f3_now, f3_replynum, f3_replyname from forum_3 where f3_name=?  ORDER BY f3_id DESC", conn);
			cmd.Parameters.Add(new OleDbParameter("@f3_name", usercookies));
			//定义
			OleDbDataAdapter conection = new OleDbDataAdapter(cmd);
			DataSet dataset = new DataSet();
			// Rows before the current page are skipped: start = PageSize × (CurrentPageIndex − 1),
			// so page 1 starts at row 0 and page 2 at row PageSize.
			conection.Fill(dataset,AspNetPager1.PageSize*(AspNetPager1.CurrentPageIndex-1),AspNetPager1.PageSize,"forum_3");//取出当前页记录数
			Repeater1.DataSource = dataset.Tables["forum_3"];
			Repeater1.DataBind(); //绑定数据源

			//总数
			AspNetPager1.CustomInfoText = "记录总数：<b>" + AspNetPager1.RecordCount.ToString() + "</b>"; 
			//总页数
			AspNetPager1.CustomInfoText+=" 总页数：<b>" + AspNetPager1.PageCount.ToString() + "</b>";
			//当前页数
			AspNetPager1.CustomInfoText+=" 当前页：<font color=\"red\"><b>" + AspNetPager1.CurrentPageIndex.ToString() + "</b></font>";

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
			this.AspNetPager1.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.AspNetPager1_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void AspNetPager1_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// DataBind reads CurrentPageIndex, so the new index has to be in place before the
			// rebind.
			this.AspNetPager1.CurrentPageIndex = e.NewPageIndex;
			DataBind();
		}

	}
}
