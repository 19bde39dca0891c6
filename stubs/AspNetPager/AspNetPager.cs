// Stand-in for the third-party Wuqi.Webdiyer.AspNetPager control (AspNetPager.dll), which no package
// registry serves. Only the members the site calls: a pager that renders page links posting back and
// raises PageChanging and PageChanged.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Wuqi.Webdiyer
{
    public delegate void PageChangingEventHandler(object src, PageChangingEventArgs e);

    public class PageChangingEventArgs : System.ComponentModel.CancelEventArgs
    {
        public PageChangingEventArgs(int newPageIndex)
        {
            NewPageIndex = newPageIndex;
        }
        public int NewPageIndex { get; private set; }
    }

    public class AspNetPager : WebControl, IPostBackEventHandler
    {
        public event EventHandler PageChanged;
        public event PageChangingEventHandler PageChanging;

        public AspNetPager() : base(HtmlTextWriterTag.Div) { }

        public int CurrentPageIndex
        {
            get { return ViewState["CurrentPageIndex"] == null ? 1 : (int)ViewState["CurrentPageIndex"]; }
            set { ViewState["CurrentPageIndex"] = value; }
        }
        public int PageSize
        {
            get { return ViewState["PageSize"] == null ? 10 : (int)ViewState["PageSize"]; }
            set { ViewState["PageSize"] = value; }
        }
        public int RecordCount
        {
            get { return ViewState["RecordCount"] == null ? 0 : (int)ViewState["RecordCount"]; }
            set { ViewState["RecordCount"] = value; }
        }
        /// <summary>
        /// Show the pager even when there is only one page.
        /// </summary>
        public bool AlwaysShow
        {
            get { return ViewState["AlwaysShow"] != null && (bool)ViewState["AlwaysShow"]; }
            set { ViewState["AlwaysShow"] = value; }
        }
        public int PageCount
        {
            get { return PageSize <= 0 ? 1 : Math.Max(1, (RecordCount + PageSize - 1) / PageSize); }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            int index;
            if (!int.TryParse(eventArgument, out index)) return;
            PageChangingEventArgs args = new PageChangingEventArgs(Math.Max(1, Math.Min(index, PageCount)));
            if (PageChanging != null) PageChanging(this, args);
            if (args.Cancel) return;
            CurrentPageIndex = args.NewPageIndex;
            if (PageChanged != null) PageChanged(this, EventArgs.Empty);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (PageCount <= 1 && !AlwaysShow) return;
            base.Render(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int current = CurrentPageIndex, count = PageCount;
            writer.Write("<span class=\"pager-info\">共" + RecordCount + "条 " + current + "/" + count + "页</span> ");
            RenderLink(writer, 1, "首页", current > 1);
            RenderLink(writer, current - 1, "上一页", current > 1);
            int first = Math.Max(1, current - 5), last = Math.Min(count, first + 9);
            for (int i = first; i <= last; i++)
            {
                RenderLink(writer, i, i.ToString(), i != current);
            }
            RenderLink(writer, current + 1, "下一页", current < count);
            RenderLink(writer, count, "尾页", current < count);
        }

        private void RenderLink(HtmlTextWriter writer, int index, string text, bool enabled)
        {
            if (enabled)
            {
                writer.Write("<a href=\"" + Page.ClientScript.GetPostBackClientHyperlink(this, index.ToString()) + "\">" + text + "</a> ");
            }
            else
            {
                writer.Write("<span class=\"current\">" + text + "</span> ");
            }
        }
    }
}
