/*
 * Shows the logged-in user's forum_5 rows (those whose p_take equals the cookie name), newest p_id
 * first, one page at a time through AspNetPager1. On the first request Page_Load counts the rows
 * to size the pager and then fills Repeater1. Later page clicks come back through
 * AspNetPager1_PageChanged, which stores the new page index and refills the Repeater.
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
	/// user_board_message 的摘要说明。
	/// </summary>
	public class user_board_message : System.Web.UI.Page
	{
		protected System.DateTime dtStartTime=System.DateTime.Now; 
		protected int intRunTime;
		protected System.Web.UI.WebControls.Repeater parent;
		protected System.Web.UI.WebControls.Repeater Repeater1;
		protected AspNetPager AspNetPager1;//控制器声明
		protected System.Data.OleDb.OleDbCommand cmd;
		protected System.Data.OleDb.OleDbConnection conn;
		public string usercookies;
		public string shownone;
		
		
		/// <summary>
		/// Unboxes o as int, so the bound value must be a boxed Int32. Returns 111 for zero and 112
		/// for any other number.
		/// </summary>
		public int JudgeImage( object o)//判断新帖标记
		{if ((int)o==0)
		{return 111;
		}
			else
			{return 112;}
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (Request.Cookies["jusername"]!=null)//判断是否登陆
			{ usercookies = Request.Cookies["jusername"].Value; }
			else
			{Response.Redirect("logine.aspx");}    
			conn = new System.Data.OleDb.OleDbConnection(System.Configuration.ConfigurationSettings.AppSettings["cnFriends.ConnectionString"]);
			// The count and the empty-list row are set only on the first request. Postbacks page
			// through AspNetPager1_PageChanged instead.
			if (!Page.IsPostBack)
			{cmd = new System.Data.OleDb.OleDbCommand("select count(p_id) from forum_5 where p_take=?", conn);//分页代码
			cmd.Parameters.Add(new OleDbParameter("@p_take", usercookies));
			conn.Open();  //打开数据连接
			AspNetPager1.RecordCount=(int)cmd.ExecuteScalar();//记录总数
			if (AspNetPager1.RecordCount==0)
			shownone="<tr align=center bgColor=#ffffff height=28><td colSpan=5>您的收件箱没有任何记录</td></tr>";
			conn.Close();	//关闭连接
			// Inside this class the name resolves to the private DataBind below, not
			// Page.DataBind, so this call fills only Repeater1 and the pager text.
			DataBind();

			}
		}

		// 绑定数据网格控件
		private void DataBind()
		{
			cmd = new System.Data.OleDb.OleDbCommand("SELECT * from forum_5 where p_take=?  ORDER BY p_id DESC", conn);
			cmd.Parameters.Add(new OleDbParameter("@p_take", usercookies));
			//定义
			OleDbDataAdapter conection = new OleDbDataAdapter(cmd);
			DataSet dataset = new DataSet();
			// startRecord is PageSize × (CurrentPageIndex − 1) because the pager index starts at
			// 1. With PageSize 10 on page 3, Fill skips 20 rows and keeps up to 10. Fill opens and
			// closes the closed conn on its own.
			conection.Fill(dataset,AspNetPager1.PageSize*(AspNetPager1.CurrentPageIndex-1),AspNetPager1.PageSize,"forum_5");//取出当前页记录数
			Repeater1.DataSource = dataset.Tables["forum_5"];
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
			// The index must be stored before rebinding, because DataBind reads CurrentPageIndex
			// to choose the rows.
			this.AspNetPager1.CurrentPageIndex = e.NewPageIndex;
			DataBind();
		}

	}
}
