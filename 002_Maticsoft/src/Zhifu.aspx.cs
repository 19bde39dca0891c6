/*
 * Admin page for payment gateway settings. Each load reads the SystemConfig name/value settings. A
 * POST first writes the gateway ids and keys from the form into system record 1 and three Alipay
 * options into SystemConfig. Every request then reloads the fields from record 1 so the form shows
 * the stored values.
 */
using System;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections.Specialized;
using Utils;



public partial class WebPage_SheZhi_Zhifu : Maticsoft.Web.SystemBBasePage
{
    protected string alipay_sec = "";
    protected string alipay_mid = "";
    protected string alipay_acc = "";
    protected string yeepay_mid = "";
    protected string yeepay_sec = "";
    protected string chinabank_mid = "";
    protected string chinabank_sec = "";
    protected string tenpay_mid = "";
    protected string tenpay_sec = "";
    protected string bill_mid = "";
    protected string bill_sec = "";
    protected string paypal_mid = "";
    protected string paypal_sec = "";
    public Maticsoft.Web.SystemConfig sysmodel = new Maticsoft.Web.SystemConfig();
    public NameValueCollection _system = new NameValueCollection();

    private Maticsoft.BLL.System systems = new Maticsoft.BLL.System();
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "shezhi";
        _system = sysmodel.GetSystem();

        // The request method is tested rather than IsPostBack, so any POST to the page saves.
        if (Request.HttpMethod == "POST")
        {
            setZhifu();
        }
        // Runs after the save, so the rendered values are the ones just stored.
        getZhifu();
    }
    private void getZhifu()
    {
        Maticsoft.Model.System model = systems.GetModel(1);
        alipay_mid = model.alipaymid;
        alipay_sec = model.Alipaysec;
        alipay_acc = model.alipayacc;
        yeepay_mid = model.yeepaymid;
        yeepay_sec = model.yeepaysec;
        chinabank_mid = model.chinabankmid;
        chinabank_sec = model.chinabanksec;
        tenpay_mid = model.tenpaymid;
        tenpay_sec = model.tenpaysec;
    }
    private void setZhifu()
    {
        Maticsoft.Model.System model = systems.GetModel(1);
        // Every listed form field must be present; a missing one makes ToString fail before
        // anything is saved.
        model.alipaymid = Request.Form["alipay_mid"].ToString().Trim();
        model.Alipaysec = Request.Form["alipay_sec"].ToString().Trim();
        model.alipayacc = Request.Form["alipay_acc"].ToString().Trim();
        model.yeepaymid = Request.Form["yeepay_mid"].ToString().Trim();
        model.yeepaysec = Request.Form["yeepay_sec"].ToString().Trim();
        model.chinabankmid = Request.Form["chinabank_mid"].ToString().Trim();
        model.chinabanksec = Request.Form["chinabank_sec"].ToString().Trim();
        model.tenpaymid = Request.Form["tenpay_mid"].ToString().Trim();
        model.tenpaysec = Request.Form["tenpay_sec"].ToString().Trim();

        // The collection is replaced, so only the three Alipay keys are passed on, and they are
        // written before the system record is updated.
        _system = new NameValueCollection();
        _system.Add("alipay_anti_phishing", Request["alipay_anti_phishing"]);
        _system.Add("alipay_SecuredTransactions", Request["alipay_SecuredTransactions"]);
        _system.Add("alipay_Manual_SecuredTransactions", Request["alipay_Manual_SecuredTransactions"]);
        sysmodel.CreateSystemByNameCollection(_system);
        systems.Update(model);
        SetSuccess("设置成功");
    }
}
