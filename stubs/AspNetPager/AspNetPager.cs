// Stand-in for the AspNetPager control (namespace Wuqi.Webdiyer), which no package registry serves here.
// Only what the forum's pages call: a page count from RecordCount and PageSize, the CustomInfoText beside
// one link per page, and a postback that raises PageChanged with the page clicked.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Wuqi.Webdiyer
{
	public delegate void PageChangedEventHandler(object src, PageChangedEventArgs e);

	public class PageChangedEventArgs : EventArgs
	{
		public PageChangedEventArgs(int newPageIndex)
		{
			NewPageIndex = newPageIndex;
		}

		public int NewPageIndex { get; private set; }
	}

	public class AspNetPager : WebControl, IPostBackEventHandler
	{
		private int pageSize = 10;

		public event PageChangedEventHandler PageChanged;

		// The pages count their records only on the first GET, so the count and the page live in ViewState.
		public int RecordCount
		{
			get { return ViewState["RecordCount"] == null ? 0 : (int)ViewState["RecordCount"]; }
			set { ViewState["RecordCount"] = value; }
		}

		public int CurrentPageIndex
		{
			get { return ViewState["CurrentPageIndex"] == null ? 1 : (int)ViewState["CurrentPageIndex"]; }
			set { ViewState["CurrentPageIndex"] = value; }
		}

		public int PageSize
		{
			get { return pageSize; }
			set { pageSize = value; }
		}

		public int PageCount
		{
			get { return (RecordCount + PageSize - 1) / PageSize; }
		}

		public string CustomInfoText { get; set; }

		public void RaisePostBackEvent(string eventArgument)
		{
			if (PageChanged != null)
				PageChanged(this, new PageChangedEventArgs(int.Parse(eventArgument)));
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			Page.ClientScript.GetPostBackEventReference(this, "");
		}

		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<div id=\"" + ClientID + "\">" + CustomInfoText + " ");
			for (int i = 1; i <= PageCount; i++)
			{
				if (i == CurrentPageIndex)
					writer.Write("<b>" + i + "</b> ");
				else
					writer.Write("<a href=\"" + Page.ClientScript.GetPostBackClientHyperlink(this, i.ToString()) + "\">" + i + "</a> ");
			}
			writer.Write("</div>");
		}
	}
}
