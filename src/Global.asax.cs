/*
 * Keeps a site-wide HMAC key and uses it to vouch for the login cookies. Application_Start loads
 * the 32-byte key from App_Data, creating it from random bytes the first time. LoginSign turns a
 * user name and power value into a hex HMAC-SHA256 signature. Application_BeginRequest recomputes
 * that signature on every request and strips the three login cookies when it doesn't match, so
 * pages see an anonymous visitor.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.SessionState;

namespace sellarex
{
	public class Global : System.Web.HttpApplication
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Global()
		{
			InitializeComponent();
		}	
		
		//登录cookie的签名密钥，首次启动时生成，存于App_Data
		private static byte[] cookieKey;

		protected void Application_Start(Object sender, EventArgs e)
		{
			string keyfile=System.Web.Hosting.HostingEnvironment.MapPath("~/App_Data/cookie.key");
			// Only the first start writes a key; later starts reuse it, so signatures issued
			// earlier stay valid across restarts.
			if (!File.Exists(keyfile))
			{
				byte[] key=new byte[32];
				new RNGCryptoServiceProvider().GetBytes(key);
				File.WriteAllBytes(keyfile,key);
			}
			cookieKey=File.ReadAllBytes(keyfile);
		}

		//登录时写入jpassword的签名：证明jusername与jpower由本站签发
		public static string LoginSign(string username,string power)
		{
			// The newline separator keeps pairs like ("ab","1") and ("a","b1") distinct. The
			// 32-byte hash becomes 64 uppercase hex characters once BitConverter's dashes are
			// removed.
			using (HMACSHA256 hmac=new HMACSHA256(cookieKey))
				return BitConverter.ToString(hmac.ComputeHash(Encoding.UTF8.GetBytes(username+"\n"+power))).Replace("-","");
		}
 
		protected void Session_Start(Object sender, EventArgs e)
		{

		}

		protected void Application_BeginRequest(Object sender, EventArgs e)
		{
			//签名不符的登录cookie作废，各页面即按未登录处理
			HttpCookieCollection cookies=Request.Cookies;
			// The check runs only when jusername is present. A missing jpower is signed as an
			// empty string, and a missing jpassword always fails. The comparison is ordinal, so
			// the stored signature must match in case too.
			if (cookies["jusername"]!=null && (cookies["jpassword"]==null || cookies["jpassword"].Value!=LoginSign(cookies["jusername"].Value,cookies["jpower"]==null ? "" : cookies["jpower"].Value)))
			{
				// This edits only the collection pages read during this request. The browser still
				// sends the cookies, and the check repeats on the next request.
				cookies.Remove("jusername");
				cookies.Remove("jpassword");
				cookies.Remove("jpower");
			}
		}

		protected void Application_EndRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_AuthenticateRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_Error(Object sender, EventArgs e)
		{

		}

		protected void Session_End(Object sender, EventArgs e)
		{

		}

		protected void Application_End(Object sender, EventArgs e)
		{

		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
