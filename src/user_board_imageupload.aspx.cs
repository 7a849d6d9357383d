/*
 * Lets a logged-in user replace their avatar image. Page_Load reads the login name from the
 * jusername cookie and loads that user's current u_images file name into passshow.
 * Upload_ServerClick runs after Page_Load on the postback and uses that name. It builds a new
 * timestamp-plus-random file name and accepts only .jpg, .jpeg or .gif files under 15360 bytes. It
 * then deletes the old file, saves the new one under webdesign/userupload and writes the new name
 * back to userinfo, reporting the result as HTML in Label1.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace sellarex
{
	/// <summary>
	/// user_board_imageupload 的摘要说明。
	/// </summary>
	public class user_board_imageupload : System.Web.UI.Page
	{ 
		protected System.Web.UI.HtmlControls.HtmlInputButton Button1;
		protected System.Web.UI.HtmlControls.HtmlInputFile myFile;
		protected System.Web.UI.WebControls.Label Label1;
		public string mmstr1;
		public string strFileExt;
		public int filelength;
		protected System.DateTime dtStartTime=System.DateTime.Now; 
		protected int intRunTime;
		protected System.Web.UI.HtmlControls.HtmlInputButton Upload;
		public string usercookies;
		public string newname;
		protected OleDbCommand cmd; //创建连接对象
		protected OleDbConnection conn;
		public string passhow;
		public DataSet dsPending;//定义数据集对象
		public string sql;    //定义数据库查询语句
		public string passshow;
		public string OleDbsql;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Redirect with a single argument ends the response, so without the cookie none of the
			// database work below runs.
			if (Request.Cookies["jusername"]!=null)//判断是否登陆
			{ usercookies = Request.Cookies["jusername"].Value; }
			else
			{Response.Redirect("logine.aspx");}    
	
			conn = new OleDbConnection(System.Configuration.ConfigurationSettings.AppSettings["cnFriends.ConnectionString"]);
			sql = "SELECT u_images from userinfo where u_user=?";
			dsPending = new DataSet();  //数据集对象实例化
			OleDbDataAdapter odpConn  = new OleDbDataAdapter(sql,conn);//访问查询接口
			// OleDb binds ? placeholders by position, not by the parameter name, so this one
			// parameter fills the only ? in the query.
			odpConn.SelectCommand.Parameters.Add(new OleDbParameter("@u_user", usercookies));
			odpConn.Fill(dsPending,"userinfo");  //填充数据集
			this.Page.DataBind();////绑定数据集
			// Assumes the query returned a row, since Rows[0] has no fallback. passshow keeps the
			// current avatar file name for the delete step in Upload_ServerClick.
			passshow = Convert.ToString(dsPending.Tables[0].Rows[0]["u_images"]);//将相应字段付值给相应对象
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
			this.Upload.ServerClick += new System.EventHandler(this.Upload_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion    

	
		
		
		private void Upload_ServerClick(object sender, System.EventArgs e)
		{
			if (myFile.PostedFile != null)

			{
				
				//检查文件是否存在或者为空文件
				string strValue = this.myFile.PostedFile.FileName;
				// Lower-cased so .JPG and .jpg pass the same check below. A name without an
				// extension yields an empty extension and fails that check.
				strFileExt = System.IO.Path.GetExtension(strValue).ToString().ToLower();
				filelength=Convert.ToInt32(myFile.PostedFile.ContentLength.ToString());
				string serverFile=Server.MapPath("./webdesign/userupload");
				string path = myFile.PostedFile.FileName;
				int lastIndex = path.LastIndexOf("\\");
				DateTime datetimenow1=System.DateTime.Now;
				// The timestamp text follows the server culture. The replaces below strip spaces,
				// dashes, colons and slashes from it before it becomes part of the file name.
				newname=datetimenow1.ToString();
				newname=newname.Replace(" ","");
				newname=newname.Replace("-","");
				newname=newname.Replace(":","");
				newname=newname.Replace("/","");
				Random random1=new Random();  
				double d1=random1.NextDouble();//浮点数,   
				// NextDouble is in [0,1), so the product is below 10^13. For example, 0.25 becomes
				// 2500000000000, which is appended as a whole number after the timestamp text and
				// before the extension.
				double d2=d1*10000000000000d;//扩大积,   
				newname=newname+((long)d2).ToString()+strFileExt; 
				string filetail = "\\"+newname+"";
				serverFile=serverFile+filetail; 
				// A clash with an existing file is reported to the user rather than overwritten.
				if (File.Exists(serverFile)==true)
				{Label1.Text="<font color=red>文件名重复，请更改文件名重新上传..</font>";}
				else
				{if ((strFileExt==".jpg" || strFileExt==".jpeg" || strFileExt==".gif") && filelength<15360)//判断文件的类型和大小
				{string serverFile_del=Server.MapPath("./webdesign/userupload/"+passshow+"");
				// Reached only for an allowed extension and a size strictly below 15360 bytes (15
				// KB), so a file of exactly 15360 bytes is rejected. The previous avatar, named by
				// passshow from Page_Load, is removed first so only the new file stays on disk for
				// this user.
				if (File.Exists(serverFile_del)==true)
				{File.Delete(Server.MapPath("./webdesign/userupload/"+passshow+""));}//删除原有头像文件
				
				// The file is saved before the database update. If the update then throws, the
				// user is sent to index.aspx with the new file already on disk.
				myFile.PostedFile.SaveAs(serverFile);
				Label1.Text="<font color=red>文件上传成功, </font><a href='user_board_imageupload.aspx'><font color=red>请返回..</font></a>";

				//数据库添加记录语句
					StringBuilder sb=new StringBuilder();
				ArrayList aryP=new ArrayList();
				sb.Append("update [userinfo] set u_images=? where u_user=?");

				// The SQL has no {n} markers and the argument array is empty, so Format returns
				// the statement unchanged.
				OleDbsql = string.Format(sb.ToString(),aryP.ToArray());

				cmd = new OleDbCommand(OleDbsql, conn);
				// Parameters are added in the order of the ? marks: the new file name for u_images
				// first, then the user for the WHERE clause.
				cmd.Parameters.Add(new OleDbParameter("@u_images", newname));
				cmd.Parameters.Add(new OleDbParameter("@u_user", usercookies));
				conn.Open();       
				bool b = true;
				try
				{cmd.ExecuteNonQuery();}//用以返回对联接执行 SQL 语句所影响的行数
				catch
				{
					// The database error is swallowed here. b=false sends the user to index.aspx
					// once the finally block has closed the connection.
					b = false;
				}
				finally
				{conn.Close();}
				if (b)

				{
							
				}
					
				else Response.Redirect("index.aspx");
				}
				else
				Label1.Text="<font color=red>1、上传支持格式：GIF,JPG，JPEG。<br>2、文件不能大于15K。<a href='user_board_imageupload.aspx'><font color=red>重新上传..</font></a></font>";
				}
				}
		}
		

	}
}
