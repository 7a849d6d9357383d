/*
 * Keeps the article form behind the login cookie. On load it copies the jusername cookie into
 * usercookies, a public field the page markup can read, or sends the visitor to logine.aspx when
 * that cookie is missing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace sellarex
{
	/// <summary>
	///		add_article 的摘要说明。
	/// </summary>
	public class add_article : System.Web.UI.Page
	{
		protected int intRunTime;
		protected DateTime dtStartTime = DateTime.Now;
		protected System.Web.UI.HtmlControls.HtmlInputText password;
		protected System.Web.UI.HtmlControls.HtmlInputText Text1;
		protected System.Web.UI.HtmlControls.HtmlInputButton Submit1;
		public string usercookies;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (Request.Cookies["jusername"] != null)
			{
				usercookies=Request.Cookies["jusername"].Value;
			}
			else 
			{
				// Response.Redirect with one argument ends the response, so no later page event
				// runs for a visitor without the cookie.
				Response.Redirect("logine.aspx");
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so that Page_Load is attached before the
			// Load event fires.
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

		private void Submit1_ServerClick(object sender, System.EventArgs e)
		{
		}
	}
}
