using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Maticsoft.BLL;
using Maticsoft.Model;
using System.Text;
using System.Data;
using Maticsoft.DBUtility;

public class WebPage_Index_CaiwuJilu : Maticsoft.Web.HelpBBasePage
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected Maticsoft.Web.WebPage.UserControls.Index Index1;
    protected System.Web.UI.WebControls.Literal Literal3;
    protected System.Web.UI.WebControls.Literal Literal1;
    protected System.Web.UI.WebControls.Literal Literal2;
    protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected UserControls_FooterControl FooterControl1;

    public Maticsoft.BLL.Flow flowbll = new Maticsoft.BLL.Flow();
    public Maticsoft.Model.Flow flowmodel = new Maticsoft.Model.Flow();
    public Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();
    public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();


    public string type = "store";

    

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "index";
        if (Request.QueryString["s"] != null)
        {
            type = Request.QueryString["s"].ToString();
             sqlWhere = " Action='" + type.Replace("'", "''") + "'";
        }
        getJilu();



    }
    public string GetStyle(string s, string style)
    {
        string cssClass = "";
        if (s == style)
        {
            cssClass = "class='current'";
        }
        return cssClass;
    }
    public int pages
    {
        set { ViewState["pages"] = value; }
        get
        {
            if (ViewState["pages"] != null)
                return Convert.ToInt32(ViewState["pages"].ToString());
            return 1;
        }
    }
    public string sqlWhere
    {
        set { ViewState["sqlWhere"] = value; }
        get
        {
            if (ViewState["sqlWhere"] != null)
                return ViewState["sqlWhere"].ToString();
            return " Action='store'";
        }
    }
    private void getJilu()
    {
        StringBuilder listSB = new StringBuilder();
        Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
        StringBuilder headSB = Maticsoft.BLL.Flow.GetHead(type);
        Literal1.Text = headSB.ToString();



        if (type == "charge")
        {
            sqlWhere = " Order_id=0 ";
            Pagers Paged = DbHelperSQL.SelectByPager("*", "Order_id=0", "Create_time desc", AspNetPager1.CurrentPageIndex, AspNetPager1.PageSize, "Pay", "", "");
            if (Paged.MyData.Rows.Count > 0)
            {
                //数据绑定
                for (int i = 0; i < Paged.MyData.Rows.Count; i++)
                {
                    DataRow row = Paged.MyData.Rows[i];
                    string[] idstr = row["Id"].ToString().Split('a');
                    string commaSeparatedId = row["Id"].ToString().Replace("as", ",");
                    string[] idParts = commaSeparatedId.Split(',');
                    Maticsoft.Model.UserInfo usermodel = userbll.GetModel(Convert.ToInt32(idParts[1].ToString()));
                    if (i % 2 != 0)
                    {
                        listSB.Append(@"<tr>");
                    }
                    else
                    {
                        listSB.Append(@"<tr class='alt'>");
                    }

                    if (usermodel != null)
                    {
                        listSB.Append(@"<td width='200'>" + usermodel.Email + "/" + usermodel.Username + "</td>");
                    }
                    listSB.Append(@"<td width='100'>在线充值</td>");
                    listSB.Append(@"<td width='160'>" + row["Money"] + "</td>");
                    listSB.Append(@"<td width='200'>" + row["Bank"] + "</td>");
                    listSB.Append(@"<td width='200'>" + row["Create_time"] + "</td>");
                    listSB.Append(@"</tr>");



                }
            }
        }
        else
        {
            int count = 0;
            List<Maticsoft.Model.Flow> flows = flowbll.SearchFlow(AspNetPager1.PageSize, AspNetPager1.CurrentPageIndex, "*", "order by Create_time desc", sqlWhere, out count);
            AspNetPager1.RecordCount = count;
            pages = AspNetPager1.CurrentPageIndex;
            int rowIndex = 0;
            foreach (Maticsoft.Model.Flow flow in flows)
            {
                listSB.Append(Maticsoft.BLL.Flow.GetContent(flow.User_id, type, flow.Money, flow.Admin_id, flow.Create_time, flow.Detail_id, rowIndex));
                rowIndex++;
            }
        }

        Literal2.Text = listSB.ToString();
    }



    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        getJilu();
    }
}
