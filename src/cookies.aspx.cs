/*
 * Sets the jhidden cookie to 1 when the hidden query value is 1 and to 0 otherwise, keeps it for
 * 365 days, and sends the browser back to the referring page.
 */
namespace sellarex 
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		cookies 的摘要说明。
	/// </summary>
	public class cookies : System.Web.UI.Page
	{
		public string url;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			//隐藏cookies判断
			if (Request.QueryString["hidden"]=="1")
			{
				Response.Cookies["jhidden"].Value="1";
			}
			else
			{
				Response.Cookies["jhidden"].Value="0";
			}
			Response.Cookies["jhidden"].Expires=System.DateTime.Now.AddDays(365);
			// Concatenating with empty strings turns a missing Referer into an empty string, which
			// then falls back to index.aspx.
			url=""+Request.ServerVariables["HTTP_REFERER"]+"";
			if (url=="")
				url="index.aspx";
			Response.Redirect(""+url+"");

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
