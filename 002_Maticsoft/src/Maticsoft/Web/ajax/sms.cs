/*
 * Ajax handler for SMS subscription, dispatched on the "action" value. subscribe and unsubscribe
 * return dialog HTML. subscribecheck and unsubscribecheck verify the session "checkcode" captcha,
 * clear it when it matches and text the mobile a secret code. codeyes checks that secret and then
 * either deletes the subscription or sets Enable to "Y". Each reply is JSON built by GetJson with
 * a type of dialog, eval or alert. A new subscriber is stored with Enable "N" and a six-character
 * secret by subscribecheck; the secret then confirms it through codeyes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Web.components;
using Maticsoft.Web;

namespace Maticsoft.Web.ajax
{
    public class sms : FBasePage
    {
        protected Maticsoft.BLL.Smssubscribe smsbll = new Maticsoft.BLL.Smssubscribe();
        protected Maticsoft.Model.Smssubscribe smsmodel = new Maticsoft.Model.Smssubscribe();
        public Maticsoft.BLL.System sysbll = new Maticsoft.BLL.System();
        public Maticsoft.Model.System sysmodel = new Maticsoft.Model.System();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            string action = Request["action"];
            string mobile = Utils.Helper.GetString(Request["mobile"], string.Empty);
            string verifycode = Utils.Helper.GetString(Request["verifycode"], string.Empty);
            int cityid = Utils.Helper.GetInt(Request["city_id"], 0);
            string secretcode = Utils.Helper.GetString(Request["secretcode"], string.Empty);
            string html = string.Empty;
            // Stays false only when a session captcha exists and the supplied code matches it.
            bool codeInvalid = false;
            switch (action)
            {
                case "subscribe":
                    html = Utils.WebSiteHelper.LoadPageString("~/ajaxpage/ajax_dialog_smssub.aspx");
                    Response.Write(Utils.WebSiteHelper.GetJson(html, "dialog"));
                    break;
                case "unsubscribe":
                    html = Utils.WebSiteHelper.LoadPageString("~/ajaxpage/ajax_dialog_smsun.aspx?mobile=" + mobile);
                    Response.Write(Utils.WebSiteHelper.GetJson(html, "dialog"));
                    break;
                case "unsubscribecheck":
                    // Here the comparison is done directly and ignores case; a missing session
                    // code or an empty input counts as invalid.
                    if (Session["checkcode"] != null && verifycode != string.Empty)
                    {
                        codeInvalid = Session["checkcode"].ToString().ToUpper() != verifycode.ToUpper();
                    }
                    else
                    {
                        codeInvalid = true;
                    }
                    if (!codeInvalid)
                    {
                        // Clearing the session code makes each captcha usable only once.
                        Session["checkcode"] = null;
                        smsmodel = smsbll.GetMobile(mobile);
                        if (smsmodel != null)
                        {
                            // A subscription still at "N" is deleted at once without an SMS.
                            // Otherwise the stored secret, not a new one, is texted for
                            // confirmation.
                            if (smsmodel.Enable == "N")
                            {
                                smsbll.deletebymobile(mobile);
                                html = Utils.WebSiteHelper.LoadPageString("~/ajaxpage/ajax_dialog_smsunsuc.aspx?mobile=" + mobile);
                            }
                            else
                            {
                                smsmodel = smsbll.GetMobile(mobile);
                                // Row 1 of the system table supplies the site name used at the
                                // start of the message.
                                sysmodel = sysbll.GetModel(1);
                                html = Utils.WebSiteHelper.LoadPageString("~/ajaxpage/ajax_dialog_smscode.aspx?mobile=" + mobile);
                                List<string> list = new List<string>();
                                list.Add(mobile);
                                SendSMS(list, sysmodel.sitename + "短信退订，您的手机号：" + mobile + " 短信退订功能认证码：" + smsmodel.Secret + "。");
                            }
                            Response.Write(Utils.WebSiteHelper.GetJson(html, "dialog"));
                        }
                        else
                        {
                            // An unknown mobile still gets the unsubscribe-success dialog.
                            html = Utils.WebSiteHelper.LoadPageString("~/ajaxpage/ajax_dialog_smsunsuc.aspx?mobile=" + mobile);
                            Response.Write(Utils.WebSiteHelper.GetJson(html, "dialog"));
                        }
                    }
                    else
                    {
                        // A failed captcha returns script for the client to evaluate, so a new
                        // captcha can be requested.
                        Response.Write(Utils.WebSiteHelper.GetJson("captcha_again();", "eval"));
                    }
                    break;

                case "subscribecheck":
                    // An empty mobile produces no output at all.
                    if (mobile != string.Empty)
                    {
                        if (Session["checkcode"] != null)
                        {
                            // Unlike unsubscribecheck, this path leaves the comparison to
                            // isverifycode.
                            codeInvalid = !smsbll.isverifycode(verifycode, Session["checkcode"].ToString());
                        }
                        else
                        {
                            codeInvalid = true;
                        }
                        if (!codeInvalid)
                        {
                            Session["checkcode"] = null;
                            smsmodel = smsbll.GetMobile(mobile);
                            // A new number is stored with Enable "N" and a fresh six-character
                            // secret. An existing record only gets a new secret, and its Enable
                            // value is kept.
                            if (smsmodel == null)
                            {
                                smsmodel = new Maticsoft.Model.Smssubscribe();
                                smsmodel.Mobile = mobile;
                                smsmodel.City_id = cityid;
                                smsmodel.Secret = Utils.Helper.GetRandomString(6);
                                smsmodel.Enable = "N";
                                smsbll.Add(smsmodel);
                            }
                            else
                            {
                                smsmodel.Secret = Utils.Helper.GetRandomString(6);
                                smsbll.Update(smsmodel);
                            }
                            html = Utils.WebSiteHelper.LoadPageString("~/ajaxpage/ajax_dialog_smscode.aspx?mobile=" + mobile);
                            List<string> list = new List<string>();
                            list.Add(mobile);
                            sysmodel = sysbll.GetModel(1);
                            SendSMS(list, sysmodel.sitename + "短信订阅，您的手机号：" + mobile + " 短信订阅功能认证码：" + smsmodel.Secret + "。");
                            Response.Write(Utils.WebSiteHelper.GetJson(html, "dialog"));
                        }
                        else
                        {
                            Response.Write(Utils.WebSiteHelper.GetJson("captcha_again();", "eval"));
                        }
                    }
                    break;
                case "codeyes":
                    // When no record exists for the mobile, nothing is written.
                    smsmodel = smsbll.GetMobile(mobile);
                    if (smsmodel != null)
                    {
                        if (smsbll.Returnmobile(mobile))
                        {
                            // The same secret confirms either direction: when isState is true the
                            // record is deleted, otherwise Enable is set to "Y".
                            if (smsbll.isSecret(secretcode, mobile))
                            {
                                if (smsbll.isState(mobile))
                                {
                                    smsbll.deletebymobile(mobile);
                                    html = Utils.WebSiteHelper.LoadPageString("~/ajaxpage/ajax_dialog_smsunsuc.aspx");
                                    Response.Write(Utils.WebSiteHelper.GetJson(html, "dialog"));
                                }
                                else
                                {
                                    smsbll.UpdateState("Y", mobile);
                                    html = Utils.WebSiteHelper.LoadPageString("~/ajaxpage/ajax_dialog_smssuc.aspx");
                                    Response.Write(Utils.WebSiteHelper.GetJson(html, "dialog"));
                                }
                            }
                            else//secret不正确
                            {
                                Response.Write(Utils.WebSiteHelper.GetJson("短信认证码不正确，请重新输入！", "alert"));
                            }
                        }
                        else
                        {
                            // Two JSON payloads are written one after the other, an alert and then
                            // a script that closes the dialog.
                            Response.Write(Utils.WebSiteHelper.GetJson("非法访问！", "alert"));
                            Response.Write(Utils.WebSiteHelper.GetJson("X.boxClose();", "eval"));
                        }
                    }
                    break;
                // A missing or unknown action writes nothing.
                default:
                    break;
            }
        }
    }
}
