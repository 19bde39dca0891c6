using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Maticsoft.Web.WebPage.UserControls;
using Maticsoft.Web.PageIndex;
using Maticsoft.BLL;
using Maticsoft.Model;
using Maticsoft.DBUtility;
using Maticsoft.Web;

public partial class WebPage_Index_youjiandingyue : SystemBBasePage
{
    private int text = Convert.ToInt32(PageIndex.pageIndex);
    private string sql = " 1=1 ";//条件

    #region 定义实例
    Maticsoft.BLL.Mailer mailer = new Maticsoft.BLL.Mailer();

    #endregion

    #region 页面初始化
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        this.HeaderControl1.Select = "index";

        if (!IsPostBack)
        {
            //根据id删除
            if (Request.QueryString["remove"] != null && IsToken)
            {
                delete(int.Parse(Request.QueryString["remove"].ToString()));
                SetSuccess("删除成功");
                 if (Request.QueryString["pageIndex"] != null && Request.QueryString["pageIndex"].ToString() != "")
                    pager.CurrentPageIndex = Convert.ToInt32(Request.QueryString["pageIndex"].ToString());
                if (Request.QueryString["city"] != null && Request.QueryString["city"].ToString() != "")
                    txtcity.Text = Request.QueryString["city"].ToString();
                if (Request.QueryString["email"] != null && Request.QueryString["email"].ToString() != "")
                    txtemail.Text = Request.QueryString["email"].ToString();
            }
        }

        if (Request.HttpMethod == "POST")
        {
            
            getYoujianDingyue();
        }
            getYoujianDingyue();
    }
    #endregion

    #region 获取邮件记录
    private void getYoujianDingyue()
    {
        if(txtcity.Text!=null&&txtcity.Text!="")
        {
            int cityId;
            if (int.TryParse(txtcity.Text, out cityId))
                sql += " and City_id=" + cityId + " ";
        }

        if(txtemail.Text!=null&&txtemail.Text!="")
        {

            sql += " and email like '"+txtemail.Text.Replace("'", "''")+"%' ";
        }

        StringBuilder str = new StringBuilder();
        StringBuilder str_row = new StringBuilder();
        str.Append("<tr >");
        str.Append("<th width='350'>邮件地址</th>");
        str.Append("<th width='80'>城市</th>");
        str.Append("<th width='350'>密钥</th>");
        str.Append("<th width='80'>操作</th>");
        str.Append("</tr>");
        Maticsoft.BLL.Category c_dal = new Maticsoft.BLL.Category();
        int count = 0;
        DataSet set = DbHelperSQL.Page(text, pager.CurrentPageIndex, "Mailer", sql, "", "*", ref count);
        if (set.Tables.Count > 0)
        {
            if (set.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < set.Tables[0].Rows.Count; i++)
                {
                    DataRow set2 = set.Tables[0].Rows[i];
                    if ((i % 2) != 0)
                    {
                        str_row.Append("<tr>");
                    }
                    else
                    {
                        str_row.Append("<tr class='alt'>");
                    }


                    str_row.Append("<td nowrap>" + set2["Email"].ToString() + "</td>");

                    if (c_dal.GetModelList("Id=" + set2["City_id"]).Count > 0)
                    {
                        foreach (Maticsoft.Model.Category m in c_dal.GetModelList("Id=" + set2["City_id"].ToString()))
                        {
                            str_row.Append("<td nowrap>" + m.Name + "</td>");
                        }
                    }
                    else
                    {
                        str_row.Append("<td nowrap>全国</td>");
                    }


                    str_row.Append("<td nowrap>" + set2["Secret"].ToString() + "</td>");

                   
                    str_row.Append("<td class='op' nowrap>");
                    str_row.Append("<a class=\"remove-record\" href='Index-youjiandingyue.aspx?remove=" + set2["Id"].ToString() + "&token=" + Token + "&pageIndex=" + pager.CurrentPageIndex + "&city=" + HttpUtility.UrlEncode(txtcity.Text ?? "") + "&email=" + HttpUtility.UrlEncode(txtemail.Text ?? "") + "'  >删除</a>");
                    str_row.Append("</td>");
                    str_row.Append("</tr>");

                    


                }
               
            }
           
        }
        Literal1.Text = str.ToString();
        Literal2.Text = str_row.ToString();

        pager.RecordCount = count;
    }
    #endregion
    #region 根据id删除一条记录
    private void delete(int id)
    {
        Maticsoft.BLL.Mailer m = new Maticsoft.BLL.Mailer();
        m.Delete(id);
    }
    #endregion
    protected void pager_PageChanged(object sender, EventArgs e)
    {
        getYoujianDingyue();
    }
}
