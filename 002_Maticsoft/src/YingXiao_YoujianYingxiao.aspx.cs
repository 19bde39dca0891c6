/*
 * Marketing page that sends one message to a typed list of addresses. On a POST carrying title and
 * emails fields, sendEmails splits the address text and passes the list to the inherited SendMail.
 * SendMail's result picks the success or error message, and any error text lands in
 * sendemailerror.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Maticsoft.Web.PageIndex;
using Wuqi.Webdiyer;
using DallaVan.Web.WebPage.UserControls;
using System.Collections.Generic;

using Maticsoft.DBUtility;
using Maticsoft.BLL;
using Maticsoft.Model;

public class WebPage_YingXiao_YoujianYingxiao : Maticsoft.Web.MarketBBasePage
{
    protected HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected DallaVan.Web.WebPage.UserControls.YingXiao YingXiao1;
    protected UserControls_FooterControl FooterControl1;

    protected  string sendemailerror = string.Empty;

    /// <summary>
    /// 页面起始
    /// </summary>
    /// <param name="e"></param>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        this.HeaderControl1.Select = "yingxiao";

        if (Request.HttpMethod == "POST")
        {
            if (Request.Form["title"] != null && Request.Form["emails"] != null)
            {
                bool sent = sendEmails(Request.Form["emails"].ToString(), Request.Form["title"].ToString(),  Request.Form["content"].ToString());
                if (sent)
                {
                    SetSuccess("发送成功!");
                }
                else
                {
                    SetError("发送失败!");
                }
            }
        }
    }

    /// <summary>
    /// 发送
    /// </summary>
    /// <param name="address">收件人</param>
    /// <param name="title">标题</param>
    /// <param name="content">内容</param>
    /// <returns></returns>
    private bool sendEmails(string address, string title, string content)
    {
        if (address.IndexOf("\r\n")>=0)
        {
            address = address.Replace("\r\n", ",");
        }
        String[] emails = address.Split(new char[] { ',' });
        List<String> recipients = new List<string>();
        for (int i = 0; i < emails.Length; i++)
        {
            recipients.Add(emails[i]);
        }
        return SendMail(recipients, title, content,out sendemailerror);
    }
}
