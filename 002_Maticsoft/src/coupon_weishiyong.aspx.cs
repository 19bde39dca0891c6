using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using Maticsoft.DBUtility;
using Maticsoft.Model;
using Maticsoft.Common;
using Maticsoft.BLL;


using Maticsoft.Web.PageIndex;

/// <summary>
/// 输入优惠劵编号功能                                                                                                                                           
/// </summary>

public class WebPage_Youhui_Weixiaofei : Maticsoft.Web.SystemBBasePage
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected DallaVan.Web.WebPage.UserControls.Youhui Youhui1;
    protected System.Web.UI.WebControls.TextBox txtteamid;
    protected System.Web.UI.WebControls.TextBox txtcouponid;
    protected System.Web.UI.WebControls.Literal Literal1;
    protected System.Web.UI.WebControls.Literal Literal2;
    protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected UserControls_FooterControl FooterControl1;

    int pageIndex = Convert.ToInt32(PageIndex.pageIndex);
    private Maticsoft.BLL.Coupon coup = new Maticsoft.BLL.Coupon();
    Maticsoft.BLL.UserInfo userInfoBll = new Maticsoft.BLL.UserInfo();
    Maticsoft.Model.UserInfo userInfoModel = new Maticsoft.Model.UserInfo();
    string sql= "1=1 and Consume='N'";
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "youhuiquan";
        if (Request.HttpMethod == "POST")
        {
            if (txtteamid.Text != "" || txtcouponid.Text != "")
            { 
                if (txtteamid.Text != "")
                {
                    int teamId;
                    if (int.TryParse(txtteamid.Text, out teamId))
                    {
                        sql += " and Team_id="+ teamId + " ";
                    }
                }
                if (txtcouponid.Text != "")
                {
                    sql += " and Id='" + txtcouponid.Text.Replace("'", "''") + "' ";
                }
            }
            else
            {
                sql = " 1=1 and Consume='N' "; 
            }
        }
        weiXiaofei();
    }
    private void weiXiaofei()
    {
        StringBuilder sblist = new StringBuilder();
        sblist.Append("<tr >");
        sblist.Append("<th width='100'>编号</th>");
        sblist.Append("<th width='420'>项目</th>");
        sblist.Append("<th width='180'>用户</th>");
        sblist.Append("<th width='80' nowrap>截至日期</th>");
        sblist.Append("<th width='40' nowrap>短信</th>");
        sblist.Append("<th width='40' nowrap>操作</th>");
        sblist.Append("</tr>");

        Maticsoft.BLL.UserInfo bllUser = new Maticsoft.BLL.UserInfo();
        Maticsoft.BLL.Team tb = new Maticsoft.BLL.Team();
        Maticsoft.Model.Team team = new Maticsoft.Model.Team();
         StringBuilder sbPagetable = new StringBuilder();



         int itotalrecords = 0;
         DataTable dtpage = DbHelperSQL.GetDataTableByPager(AspNetPager1.PageSize,AspNetPager1.CurrentPageIndex, "id desc", sql, "coupon", ref itotalrecords);
         if (dtpage.Rows.Count > 0)
         {
             AspNetPager1.RecordCount = itotalrecords; 
             for (int j = 0; j < dtpage.Rows.Count; j++)
            {
                #region test
                if (j % 2 != 0)
                {
                    sbPagetable.Append("<tr>");
                }
                else
                {
                    sbPagetable.Append("<tr class='alt'>");
                }
                sbPagetable.Append("<td>" + dtpage.Rows[j]["Id"] + "</td>");

                team = null;
                if (dtpage.Rows[j]["Team_id"] != null && dtpage.Rows[j]["Team_id"].ToString() != "")
                {
                    team = tb.GetModel(Convert.ToInt32(dtpage.Rows[j]["Team_id"].ToString()));
                }
                if (team != null)
                {
                    sbPagetable.Append("<td>" + team.Id + "&nbsp;(<a class='deal-title' href='/team.aspx?id=" + team.Id + "' target='_blank'>" + team.Title + "</a>)</td>");
                }
                else
                {
                    sbPagetable.Append("<td>&nbsp;(<a class='deal-title' href='/team.aspx?id=ZTNA==' target='_blank'>&nbsp;</a>)</td>");
                }

                sbPagetable.Append("<td nowrap>");


                if (dtpage.Rows[j]["User_id"] != null && dtpage.Rows[j]["User_id"].ToString() != "")
                {
                    userInfoModel = userInfoBll.GetModel(Convert.ToInt32(dtpage.Rows[j]["User_id"].ToString()));
                    if (userInfoModel != null)
                    {
                        sbPagetable.Append(Server.HtmlEncode(userInfoModel.Email) + "<br/>" + Server.HtmlEncode(userInfoModel.Username));
                    }
                }
                sbPagetable.Append("</td>");
                sbPagetable.Append("<td nowrap>" + dtpage.Rows[j]["Expire_time"] + "</td>");
                sbPagetable.Append("<td>" + dtpage.Rows[j]["Sms"] + "</td>");
                sbPagetable.Append("<td class='op'><a href='/ajax/coupon.aspx?action=sms&id=" + dtpage.Rows[j]["Id"] + "' class='ajaxlink'>短信</a></td>");
                sbPagetable.Append("</tr>");
                #endregion
             }
         }
        Literal1.Text = sblist.ToString();
        Literal2.Text = sbPagetable.ToString();
    }
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        weiXiaofei();
    }
}
