/*
 * Renders one page of vote questions whose is_show is 1, newest Id first, as HTML table rows
 * placed in Literal1. OnLoad sets the navigation highlight and the filter on every request, but
 * builds the table only on the first request. The pager's PageChanged handler rebuilds it for the
 * chosen page. Each row shows how many feedback rows reference that question, its display state,
 * and a link to the detail page that carries the question id and title.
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

public class WebPage_DiaoCha_Fankui : Maticsoft.Web.SystemBBasePage
{
	#region 申明变量
	protected System.Web.UI.HtmlControls.HtmlForm form1;
	protected UserControls_HeaderControl HeaderControl1;
	protected Maticsoft.Web.WebPage.UserControls.DiaoCha DiaoCha1;
	protected System.Web.UI.WebControls.Literal Literal1;
	protected System.Web.UI.WebControls.Literal Literal2;
	protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
	protected UserControls_FooterControl FooterControl1;
	int pageSize = Convert.ToInt32(Maticsoft.Web.PageIndex.PageIndex.pageIndex);
	string sql = "";
	Maticsoft.BLL.vote_question questionBll = new Maticsoft.BLL.vote_question();
	#endregion

	#region 页面加载
	/// <summary>
	/// The filter is assigned before the postback check so that AspNetPager1_PageChanged, which
	/// runs after load, also queries with is_show=1.
	/// </summary>
	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		//导航栏高亮代码
		HeaderControl1.Select = "diaocha";
		DiaoCha1.Select = "Fankui";
		//结束

		sql = "is_show=1";
		if (!IsPostBack)
		{
			fanKui();
		}
	}
	#endregion

	#region 获取反馈
	/// <summary>
	/// 获取反馈
	/// </summary>
	private void fanKui()
	{
		StringBuilder strTable = new StringBuilder();
		//添加表头
		strTable.Append("<tr >");
		strTable.Append("<th width='40'>ID</th>");
		strTable.Append("<th width='400'>标题</th>");
		strTable.Append("<th width='150'>反馈(人次)</th>");
		strTable.Append("<th width='100'>状态</th>");
		strTable.Append("<th width='100'>排序</th>");
		strTable.Append("<th width='60'>操作</th>");
		strTable.Append("</tr>");

		Maticsoft.BLL.vote_feedback_question feedbackBll = new Maticsoft.BLL.vote_feedback_question();
		StringBuilder sb = new StringBuilder();
		// Reads from vote_question with the filter, ordered by Id descending, passing the pager's
		// current page index and page size.
		Maticsoft.DBUtility.Pagers pagers = Maticsoft.DBUtility.DbHelperSQL.SelectByPager("*", sql, "Id desc", this.AspNetPager1.CurrentPageIndex, this.AspNetPager1.PageSize, "vote_question", "", "");
		//分页处理主要语句
		if (pagers != null && pagers.MyData.Rows.Count > 0)
		{
			AspNetPager1.RecordCount = pagers.TotalRecords;
			for (int i = 0; i < pagers.MyData.Rows.Count; i++)
			{

				DataRow row = pagers.MyData.Rows[i];
				// Rows at even indices (0, 2, 4…) get the alt class, so the first row of each page
				// carries it.
				if (i % 2 != 0)
				{
					strTable.Append("<tr>");
				}
				else
				{
					strTable.Append("<tr class='alt'>");
				}
				strTable.Append("<td>" + row["id"] + "</td>");
				strTable.Append("<td>" + row["Title"] + "</td>");
				//获取已反馈人次总数
				if (feedbackBll.GetModelList("question_id=" + row["id"].ToString()).Count >= 0)
				{
					// The count is the number of vote_feedback_question rows whose question_id
					// equals this question's id.
					strTable.Append("<td>" + feedbackBll.GetModelList("question_id=" + row["id"].ToString()).Count + "(人次)</td>");
				}
				else { strTable.Append("<td>0(人次)</td>"); }
				// is_show of 1 shows 显示; any other number shows 隐藏.
				if (Convert.ToInt32(row["is_show"].ToString()) == 1)
				{
					strTable.Append("<td>显示</td>");
				}
				else
				{
					strTable.Append("<td>隐藏</td>");
				}
				strTable.Append("<td>" + row[order] + "</td>");
				// The title is URL-encoded so characters such as & or spaces in it stay inside the
				// title parameter that the detail page reads.
				strTable.Append("<td><a href='Diaocha_Fankui_Xiangqing.aspx?xiangqing=" + row["id"] + "&title=" + HttpUtility.UrlEncode(row["Title"].ToString()) + "'>详情</a></td>");

				strTable.Append("</tr>");
			}
		}
		Literal1.Text = strTable.ToString();
		Literal2.Text = sb.ToString();
	} 
	#endregion

	#region 分页
	/// <summary>
	/// Rebuilds the table after the pager changes CurrentPageIndex.
	/// </summary>
	protected void AspNetPager1_PageChanged(object sender, EventArgs e)
	{
		fanKui();
	} 
	#endregion


}
