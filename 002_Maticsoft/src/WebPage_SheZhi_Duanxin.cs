/*
 * Edits the SMS account settings kept in system record 1. A POST first writes the trimmed user
 * name and password, plus the interval, into that record. Then every request reloads the record
 * into the three inputs.
 */
using System;
using System.Data.SqlClient;
using Utils;
using Maticsoft.DBUtility;
using Maticsoft.BLL;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// 短信设置
/// </summary>
public class WebPage_SheZhi_Duanxin : Maticsoft.Web.SystemBBasePage
{

    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected Maticsoft.Web.WebPage.UserControls.SheZhi SheZhi1;

    protected System.Web.UI.HtmlControls.HtmlInputText sms_user;
    protected System.Web.UI.HtmlControls.HtmlInputText sms_pass;
    protected System.Web.UI.HtmlControls.HtmlInputText sms_interval;

    protected UserControls_FooterControl FooterControl1;
    Maticsoft.BLL.System systems = new Maticsoft.BLL.System();

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        this.HeaderControl1.Select = "shezhi";

        // Saving before loading means the inputs show what was just stored, not the raw posted
        // text.
        if (Request.HttpMethod == "POST")
        {
            setSms();
        }
        getSms();
    }

    /// <summary>
    /// 加载记录
    /// </summary>
    private void getSms()
    {
        Maticsoft.Model.System sms = systems.GetModel(1);
        // When record 1 is absent, the inputs are left as they are.
        if (sms != null)
        {
            sms_user.Value = sms.smsuser;
            sms_pass.Value = sms.smspass;
            sms_interval.Value = sms.smsinterval;
        }
    }

    /// <summary>
    /// 更新记录
    /// </summary>
    private void setSms()
    {
        Maticsoft.Model.System sms = systems.GetModel(1);

        sms.smsuser = sms_user.Value.Trim();
        sms.smspass = sms_pass.Value.Trim();
        // The interval is copied as typed, without the Trim applied to the two fields above.
        sms.smsinterval = sms_interval.Value;

        systems.Update(sms);

        this.SetSuccess("设置成功");
    }
}
