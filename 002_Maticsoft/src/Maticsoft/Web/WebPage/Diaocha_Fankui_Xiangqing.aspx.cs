/*
 * Shows the options of one vote question as a paged HTML table. The question id comes from the
 * xiangqing query parameter and the heading shows the HTML-encoded title parameter. On the first
 * request OnLoad builds the table, and the pager's PageChanged handler rebuilds it for later
 * pages. The header row goes to Literal1 and the body rows to Literal2. Each option row shows its
 * feedback count and links to a content page, passing both the option id and the question id.
 */
using System;
using System.Data;
using System.Web;
using System.Text;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace Maticsoft.Web.WebPage
{
	public class Diaocha_Fankui_Xiangqing : SystemBBasePage
	{
		#region 申明控件
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected UserControls_HeaderControl HeaderControl1;
		protected Maticsoft.Web.WebPage.UserControls.DiaoCha DiaoCha1;
		protected System.Web.UI.WebControls.Literal Literal3;
		protected System.Web.UI.WebControls.Literal Literal1;
		protected System.Web.UI.WebControls.Literal Literal2;
		protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
		protected UserControls_FooterControl FooterControl1;
		#endregion

		#region 页面加载
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			//导航栏高亮代码
			HeaderControl1.Select = "diaocha";
			DiaoCha1.Select = "Fankui";
			//结束

			if (!IsPostBack)
			{
				// With no xiangqing parameter, nothing is rendered; the heading expects title
				// alongside it, as the list page's 详情 link supplies both.
				if (HttpContext.Current.Request.QueryString["xiangqing"] != null)
				{
					getXiangqing();
					// HtmlEncode keeps any markup in the title from being rendered as HTML.
					Literal3.Text = "<h2>'"+HttpUtility.HtmlEncode(Request.QueryString["title"].ToString())+"'反馈详情</h2>";
				}
			}
		}
		#endregion

		#region 获取详情
		/// <summary>
		/// 获取详情
		/// </summary>
		private void getXiangqing()
		{
			BLL.vote_feedback_question feedbackQuestionBll = new BLL.vote_feedback_question();

			StringBuilder strTableHeader = new StringBuilder();
			StringBuilder sb = new StringBuilder();

			//添加表头
			strTableHeader.Append("<tr >");
			strTableHeader.Append("<th width='40'>ID</th>");
			strTableHeader.Append("<th width='450'>名称</th>");
			strTableHeader.Append("<th width='100'>反馈(人次)</th>");
			strTableHeader.Append("<th width='100'>状态</th>");
			strTableHeader.Append("<th width='100'>排序</th>");
			strTableHeader.Append("<th width='50'>操作</th>");
			strTableHeader.Append("</tr>");
			// Convert.ToInt32 turns xiangqing into a number before it enters the filter, so a
			// value like "5x" throws FormatException instead of being added to the condition text.
			string sql = "question_id=" + Convert.ToInt32(Request.QueryString["xiangqing"].ToString());//sql条件
			//分页处理主要语句
			DBUtility.Pagers pager = DBUtility.DbHelperSQL.SelectByPager("*", sql, "Id desc", this.AspNetPager1.CurrentPageIndex, this.AspNetPager1.PageSize, "vote_options", "", "");
			if (pager != null && pager.MyData.Rows.Count > 0)
			{
				// RecordCount is set only when this page has rows; it lets the pager know how many
				// records exist in total.
				AspNetPager1.RecordCount = pager.TotalRecords;
				for (int i = 0; i < pager.MyData.Rows.Count; i++)
				{

					DataRow row = pager.MyData.Rows[i];
					// Even indices get the alt class, so the first row of each page carries it.
					if (i % 2 != 0)
					{
						sb.Append("<tr>");
					}
					else
					{
						sb.Append("<tr class='alt'>");
					}
					sb.Append("<td>" + row["id"] + "</td>");
					sb.Append("<td>" + HttpUtility.HtmlEncode(row["name"].ToString()) + "</td>");

					//获取已反馈人次总数
					if (feedbackQuestionBll.GetModelList("options_id=" + row["id"].ToString()).Count >= 0)
					{
						// Counts vote_feedback_question rows whose options_id matches this
						// option's id.
						sb.Append("<td>" + feedbackQuestionBll.GetModelList("options_id=" + row["id"].ToString()).Count + "(人次)</td>");
					}
					else { sb.Append("<td>0(人次)</td>"); }
					
					// is_show is written as its raw value here.
					sb.Append("<td>" + row["is_show"] + "</td>");
					sb.Append("<td>" + row[BasePage.order] + "</td>");
					// xiangqing is passed on so the content page knows both the option and its
					// question.
					sb.Append("<td><a href='Diaocha_Fankui_Xiangqing_Content.aspx?content=" + row["id"] + "&xiangqing=" + Request.QueryString["xiangqing"].ToString() + "'>查看</a></td>");

					sb.Append("</tr>");
				}
			}
			else
			{
				// When the page has no options, a single 无选项 row is written instead.
				sb.Append("<tr><td colspan=5 align='center'>无选项</td></tr>");
			}
			Literal1.Text = strTableHeader.ToString();
			Literal2.Text = sb.ToString();
		}
		#endregion

		#region 分页
		protected void AspNetPager1_PageChanged(object sender, EventArgs e)
		{
			getXiangqing();
		}
		#endregion
	}
}
