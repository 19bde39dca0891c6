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
	int text = Convert.ToInt32(Maticsoft.Web.PageIndex.PageIndex.pageIndex);
	string sql = "";
	Maticsoft.BLL.vote_question voqt = new Maticsoft.BLL.vote_question();
	#endregion

	#region 页面加载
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
		StringBuilder strTableHeader = new StringBuilder();
		//添加表头
		strTableHeader.Append("<tr >");
		strTableHeader.Append("<th width='40'>ID</th>");
		strTableHeader.Append("<th width='400'>标题</th>");
		strTableHeader.Append("<th width='150'>反馈(人次)</th>");
		strTableHeader.Append("<th width='100'>状态</th>");
		strTableHeader.Append("<th width='100'>排序</th>");
		strTableHeader.Append("<th width='60'>操作</th>");
		strTableHeader.Append("</tr>");

		Maticsoft.BLL.vote_feedback_question fee = new Maticsoft.BLL.vote_feedback_question();
		StringBuilder sb = new StringBuilder();
		Maticsoft.DBUtility.Pagers p = Maticsoft.DBUtility.DbHelperSQL.SelectByPager("*", sql, "Id desc", this.AspNetPager1.CurrentPageIndex, this.AspNetPager1.PageSize, "vote_question", "", "");
		//分页处理主要语句
		if (p != null && p.MyData.Rows.Count > 0)
		{
			AspNetPager1.RecordCount = p.TotalRecords;
			for (int i = 0; i < p.MyData.Rows.Count; i++)
			{

				DataRow row = p.MyData.Rows[i];
				if (i % 2 != 0)
				{
					strTableHeader.Append("<tr>");
				}
				else
				{
					strTableHeader.Append("<tr class='alt'>");
				}
				strTableHeader.Append("<td>" + row["id"] + "</td>");
				strTableHeader.Append("<td>" + row["Title"] + "</td>");
				//获取已反馈人次总数
				if (fee.GetModelList("question_id=" + row["id"].ToString()).Count >= 0)
				{
					strTableHeader.Append("<td>" + fee.GetModelList("question_id=" + row["id"].ToString()).Count + "(人次)</td>");
				}
				else { strTableHeader.Append("<td>0(人次)</td>"); }
				if (Convert.ToInt32(row["is_show"].ToString()) == 1)
				{
					strTableHeader.Append("<td>显示</td>");
				}
				else
				{
					strTableHeader.Append("<td>隐藏</td>");
				}
				strTableHeader.Append("<td>" + row[order] + "</td>");
				strTableHeader.Append("<td><a href='Diaocha_Fankui_Xiangqing.aspx?xiangqing=" + row["id"] + "&title=" + HttpUtility.UrlEncode(row["Title"].ToString()) + "'>详情</a></td>");

				strTableHeader.Append("</tr>");
			}
		}
		Literal1.Text = strTableHeader.ToString();
		Literal2.Text = sb.ToString();
	} 
	#endregion

	#region 分页
	protected void AspNetPager1_PageChanged(object sender, EventArgs e)
	{
		fanKui();
	} 
	#endregion


}
