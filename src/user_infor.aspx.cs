/*
 * Builds a profile for the user named in the u_user query string, while the cookie only gates
 * access to the page. Page_Load loads that user's userinfo row joined to its usergrade row and
 * redirects to index.aspx when none exists. It then fills two Repeaters: the five newest forum_3
 * rows by that name plus their total count, and that name's user_f2 rows plus their count. Finally
 * it works out upostdel, the percentage of deleted posts.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace sellarex
{
	/// <summary>
	/// user_infor 的摘要说明。
	/// </summary>
	public class user_infor : System.Web.UI.Page
	{
		protected System.DateTime dtStartTime=System.DateTime.Now; 
		protected int intRunTime;//创建变量，接收读取时间
		protected System.Data.OleDb.OleDbCommand cmd;//创建连接对象
		protected System.Data.OleDb.OleDbCommand cmd1;//创建连接对象
		protected System.Data.OleDb.OleDbCommand cmd2;//创建连接对象
		protected System.Data.OleDb.OleDbCommand cmd3;//创建连接对象
		protected System.Data.OleDb.OleDbCommand cmd4;//创建连接对象
		protected System.Data.OleDb.OleDbConnection conn;//数据库访问接口声明
		protected System.Web.UI.WebControls.Repeater userarticle;
		protected System.Web.UI.WebControls.Repeater userpower;
		public DataSet dsPending;//定义数据集对象
		public string sql;    //定义数据库查询语句
		/// <summary>
		/// Declared as float so the percentage keeps its fractional part.
		/// </summary>
		public float upostdel;
		
		public int showarticle;
		public string norecord;
		public int showpower;
		public string nopower;
		public string usercookies;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (Request.Cookies["jusername"]!=null)//判断是否登陆
			{ usercookies = Request.Cookies["jusername"].Value; }
			else
			{Response.Redirect("logine.aspx");}     

			conn = new System.Data.OleDb.OleDbConnection(System.Configuration.ConfigurationSettings.AppSettings["cnFriends.ConnectionString"]);
			//信息资料
			sql = "SELECT *  FROM userinfo  inner join usergrade on usergrade.g_id=userinfo.u_grade  WHERE u_User = ?";
			dsPending = new DataSet();  //数据集对象实例化
			OleDbDataAdapter odpConn  = new OleDbDataAdapter(sql,conn);//访问查询接口
			// Every query on this page takes the same u_user query-string value as its positional
			// parameter.
			odpConn.SelectCommand.Parameters.Add(new OleDbParameter("@u_user", Request.QueryString["u_user"]));
			odpConn.Fill(dsPending,"userinfo");  //填充数据集
			// Redirecting here also keeps the later Rows[0] reads of u_postdel and u_post from
			// running on an empty table.
			if (dsPending.Tables[0].Rows.Count==0)
				Response.Redirect("index.aspx");
			this.Page.DataBind();////绑定数据集
		// 发表话题
			DataSet myArticleDS = new DataSet();
			// top 5 with descending f3_id gives the five most recent rows; the separate count
			// query below supplies the full total.
			OleDbDataAdapter myArticle = new OleDbDataAdapter("select top 5  f3_id, f3_motif, f3_face, f3_sy, f3_name, f3_now from forum_3 where f3_name=? order by f3_id desc", conn);
			myArticle.SelectCommand.Parameters.Add(new OleDbParameter("@f3_name", Request.QueryString["u_user"]));
			System.Data.OleDb.OleDbCommand articleCount = new System.Data.OleDb.OleDbCommand("select count(f3_id) from forum_3 where f3_name=?", conn);
			articleCount.Parameters.Add(new OleDbParameter("@f3_name", Request.QueryString["u_user"]));
			
			conn.Open();  //打开数据连接
			showarticle=(int)articleCount.ExecuteScalar();//记录总数
			myArticle.Fill(myArticleDS,"forum_3");
			userarticle.DataSource=myArticleDS.Tables["forum_3"];
			// This is Page.DataBind, which binds the whole page; at this point userpower has no
			// data source yet.
			DataBind();
			conn.Close();	//关闭连接

			// norecord stays null when the user has at least one row.
			if (showarticle==0)
			{norecord="未搜索到任何记录";}

		//职务信息
			DataSet powerDS = new DataSet();
			OleDbDataAdapter power = new OleDbDataAdapter("select * from user_f2  where um_name=? order by um_id desc", conn);
			power.SelectCommand.Parameters.Add(new OleDbParameter("@um_name", Request.QueryString["u_user"]));
			System.Data.OleDb.OleDbCommand powerCount = new System.Data.OleDb.OleDbCommand("select count(um_id) from user_f2  where um_name=?", conn);
			powerCount.Parameters.Add(new OleDbParameter("@um_name", Request.QueryString["u_user"]));
			
			conn.Open();  //打开数据连接
			showpower=(int)powerCount.ExecuteScalar();//记录总数
			power.Fill(powerDS,"user_f2");
			userpower.DataSource=powerDS.Tables["user_f2"];
			// This second Page.DataBind binds both Repeaters again, now with userpower's data
			// source set.
			DataBind();
			conn.Close();	//关闭连接
			
			if (showpower==0)
			{nopower="无职务";}

	//计算帖子删除比例.
			//判断删帖数是否为0

			if (System.Convert.ToInt32(dsPending.Tables[0].Rows[0]["u_postdel"])!=0)
			{
				// Deleted posts are divided by total posts and multiplied by 100, so 3 deleted of
				// 60 gives 5. Single-precision division keeps fractions: 1 of 3 gives about 33.33.
				// The zero test above returns 0 when nothing was deleted, so 0 of 0 cannot produce
				// NaN.
				upostdel=(System.Convert.ToSingle(dsPending.Tables[0].Rows[0]["u_postdel"])/System.Convert.ToSingle(dsPending.Tables[0].Rows[0]["u_post"]))*100;
			}

			else
			{upostdel=0;}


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
