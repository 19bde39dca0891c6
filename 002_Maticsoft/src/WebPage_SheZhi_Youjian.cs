/*
 * Edits the mail server, sender, reply, interval, SSL and help-contact settings held in system
 * record 1. The first GET copies the record into the inputs and the mailssl field. A POST reads
 * the inputs back, checks that the interval is an integer and updates the record.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using Utils;
using Maticsoft.DBUtility;
using Maticsoft.BLL;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// 邮件设置
/// </summary>
public class WebPage_SheZhi_Youjian : Maticsoft.Web.SystemBBasePage
{

    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected Maticsoft.Web.WebPage.UserControls.SheZhi SheZhi1;

    protected System.Web.UI.HtmlControls.HtmlInputText mail_host;
    protected System.Web.UI.HtmlControls.HtmlInputText mail_port;
    protected System.Web.UI.HtmlControls.HtmlInputText mail_user;
    protected System.Web.UI.HtmlControls.HtmlInputText mail_pass;
    protected System.Web.UI.HtmlControls.HtmlInputText mail_form;
    protected System.Web.UI.HtmlControls.HtmlInputText mail_reply;
    protected System.Web.UI.HtmlControls.HtmlInputText mail_interval;

    protected System.Web.UI.HtmlControls.HtmlInputText subscribe_helpphone;
    protected System.Web.UI.HtmlControls.HtmlInputText subscribe_helpemail;
    /// <summary>
    /// Holds the SSL flag for the current request: it is loaded from record 1 on first load and set
    /// again from the posted mailssl value on save.
    /// </summary>
    protected bool mailssl = false;


    protected UserControls_FooterControl FooterControl1;
    Maticsoft.BLL.System systems = new Maticsoft.BLL.System();

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        this.HeaderControl1.Select = "shezhi";

        // Loading only outside postbacks keeps the posted values in the inputs, so setEmail saves
        // what was submitted instead of the stored record.
        if (!IsPostBack)
        {
            getEmail();
        }

        if (Request.HttpMethod == "POST")
        {
            setEmail();
        }
    }

    private void getEmail()
    {
        StringBuilder sb = new StringBuilder();
        Maticsoft.Model.System system = systems.GetModel(1);

        mail_host.Value = system.mailhost;
        mail_port.Value = system.mailport;
        mail_user.Value = system.mailuser;
        mail_pass.Value = system.mailpass;
        mail_form.Value = system.mailfrom;
        mail_reply.Value = system.mailreply;
        mailssl = system.MailSSL;
        // mailinterval is an integer in the record, so it is shown as text.
        mail_interval.Value = system.mailinterval.ToString();

        subscribe_helpphone.Value = system.subscribehelpphone;
        subscribe_helpemail.Value = system.subscribehelpemail;
    }

    /// <summary>
    /// 更新记录
    /// </summary>
    private void setEmail()
    {
        Maticsoft.Model.System system = systems.GetModel(1);

        // These assignments only change the local model; if the interval check below fails, they
        // are dropped because Update is never reached.
        system.mailhost = mail_host.Value.Trim();
        system.mailport = mail_port.Value.Trim();
        system.mailuser = mail_user.Value.Trim();
        system.mailpass = mail_pass.Value.Trim();
        system.mailfrom = mail_form.Value.Trim();
        system.mailreply = mail_reply.Value.Trim();
        // An empty or non-numeric interval is refused with a message, and nothing is saved.
        int interval;
        // The text is trimmed first, so " 30 " parses as 30.
        if (!int.TryParse(mail_interval.Value.Trim(), out interval))
        {
            this.SetError("发送间隔请输入数字！");
            return;
        }
        system.mailinterval = interval;
        system.subscribehelpphone = subscribe_helpphone.Value.Trim();
        system.subscribehelpemail = subscribe_helpemail.Value.Trim();
        // The posted mailssl value goes through Helper.GetBool with false as its second argument,
        // into both the record and the field.
        system.MailSSL = Helper.GetBool(Request["mailssl"],false);
        mailssl = Helper.GetBool(Request["mailssl"],false);

        systems.Update(system);

        this.SetSuccess("设置成功");
    }  
}
