/*
 * Handles an image upload when Button1 is clicked. The posted file gets a new name made of the
 * current time with separators removed, a random number and the original lower-cased extension.
 * The file is saved under webdesign/userupload only if that name is free, the extension is .jpg,
 * .jpeg or .gif, and the size is under 15360 bytes. Every outcome is reported through Label1.
 */
namespace sellarex 
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		ceshi 的摘要说明。
	/// </summary>
	public class ceshi : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlInputButton Button1;
		protected System.Web.UI.HtmlControls.HtmlInputFile myFile;
		protected System.Web.UI.WebControls.Label Label1;
		public string mmstr1;
		public string strFileExt;
		public int filelength;
		public string newname;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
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
			this.Button1.ServerClick += new System.EventHandler(this.Button1_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Button1_ServerClick(object sender, System.EventArgs e)
		{
			// When no file field was posted, the click leaves Label1 unchanged and saves nothing.
			if (myFile.PostedFile != null)//判断是否输入了地址
			{
				string mstr = myFile.PostedFile.FileName;//得到文件的路径和文件名
				// Because the extension is lower-cased, .JPG and .Gif pass the format test below.
				strFileExt = System.IO.Path.GetExtension(mstr).ToString().ToLower();//得到文件的扩展名
				filelength=Convert.ToInt32(myFile.PostedFile.ContentLength.ToString());//得到文件的大小
				//取得文件上传客户端的文件系统位置 

				string oldpath=Server.MapPath("./webdesign/userupload");//目的文件目录

				string trueFilePath = myFile.PostedFile.FileName; 
				int FilePos = trueFilePath.LastIndexOf("\\"); 
				DateTime dtNow=DateTime.Now;
				// DateTime.ToString follows the server culture, so characters other than spaces,
				// dashes, colons and slashes, such as AM/PM markers, stay in the name.
				newname=dtNow.ToString();//得到当前的时间
				newname=newname.Replace(" ","");//将空格换为空
				newname=newname.Replace("-","");//去掉“-”
				newname=newname.Replace(":","");//去掉“:”
				newname=newname.Replace("/","");//去掉“/”
				Random ran=new Random();
				// NextDouble is in [0,1), so the integer part runs from 0 to 9999999999999 and is
				// appended without padding, which makes its digit count vary.
				double Number=ran.NextDouble()*10000000000000;//10的13次方的随机数
				newname=newname+((long)Number).ToString()+strFileExt;//取Number的整数部分
				string f=("\\"+newname+"");
			
				oldpath=oldpath+f;
				//判断是否存在文件名如果有则不能上传并提示，如果没有则可以上传
				if (System.IO.File.Exists(oldpath))
				{
					Label1.Text="服务器上已经有了你正在上传的文件:"+f;
				}
				else
				{
					// Both the extension test and the size test must pass; otherwise control falls
					// through to the format message, as with a 20000-byte .jpg or a 1000-byte
					// .png.
					if (strFileExt==".jpg" || strFileExt==".jpeg"  ||strFileExt==".gif")
						if (filelength <15360)
						{//限制起铅笔15k==15360字节

							myFile.PostedFile.SaveAs(oldpath);
							Label1.Text="文件上传成功";
							return;
						}
					Label1.Text="1、上传支持格式：GIF,JPG，JPEG。<br>2、文件不能大于15K。";
				}
			}
		}
	}
}
