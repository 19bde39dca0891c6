/*
 * Handles email subscription for the city mailing list. Each load sets the current city id and the
 * user's email, and renders the city select HTML from the category table. Three POST handlers are
 * chosen by the exact buttontype text, which differs only in the number of inner spaces, and each
 * reads a different email field. An email query string parameter runs a fourth handler. Every
 * handler searches the mailer table for the address and inserts a row with a new GUID secret only
 * when none exists, and reports success either way.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Maticsoft.Model;

namespace Maticsoft.Web
{
    public class subscribe : FBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected UserControls_CFooterControl CFooterControl1;
        /// <summary>
        /// Email of the logged-in user, for prefilling the form; empty when no user is signed in.
        /// </summary>
        protected string useremail = string.Empty;
        /// <summary>
        /// Holds the current city's Id as text, not a name, and is also the selected value of the
        /// city select.
        /// </summary>
        protected string curcityname = string.Empty;
        /// <summary>
        /// Select markup built from city rows in the category table, ordered by Display descending.
        /// </summary>
        protected string cityhtml = string.Empty;



        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // With no current city, curcityname stays empty and the select has no preselected
            // entry.
            if (CurrentCity != null)
            {
                curcityname = CurrentCity.Id.ToString();
            }

            // Only rows with zone 'city' are listed.
            System.Data.DataTable citytable = Maticsoft.DBUtility.DbHelperSQL.SelectByFilter("id,name", "zone='city'", "Display desc", "category");
            cityhtml = Utils.HtmlHelper.AppendSelectControl("", "city_id", "f-city", citytable, "name", "id", curcityname);

            if (ASUser != null)
            {
                useremail = ASUser.Email;
            }

            // The label with no inner space belongs to the head_email form.
            if (Request.HttpMethod == "POST" && Request["buttontype"] == "订阅")
            {
                //订阅邮件
                string email = Utils.Helper.GetString(Request["head_email"], string.Empty);
                if (email != string.Empty)
                {
                    // Single quotes are doubled before the email is placed in the filter text, so
                    // a quote in the address does not end the string literal.
                    System.Data.DataTable dt = Maticsoft.DBUtility.DbHelperSQL.SelectByFilter("*", "email='" + email.Replace("'", "''") + "'", "id asc", "mailer");

                    // A row already present for this email means nothing is written, but the
                    // success message still follows.
                    if (dt.Rows.Count == 0)
                    {
                        int cityid = Utils.Helper.GetInt(Request["cityid"], 0);
                        // A fresh GUID string becomes the subscriber's secret for each new row.
                        string secret = System.Guid.NewGuid().ToString();

                        Maticsoft.BLL.Mailer mailer = new Maticsoft.BLL.Mailer();
                        Maticsoft.Model.Mailer mailermodel = new Maticsoft.Model.Mailer();
                        mailermodel.Secret = secret;
                        mailermodel.City_id = cityid;
                        mailermodel.Email = email;
                        mailer.Add(mailermodel);

                    }
                    SetSuccess("邮件订阅成功");
                    // Only this handler returns after success; the others fall through and the
                    // query string handler can still run in the same request.
                    return;
                }
                else
                {
                    SetError("邮件地址不能为空");
                }


            }
            // One inner space selects the left_email form; its city id comes from the cityid
            // field.
            if (Request.HttpMethod == "POST" && Request["buttontype"] == "订 阅")
            {
                //订阅邮件
                string email = Utils.Helper.GetString(Request["left_email"], string.Empty);
                if (email != string.Empty)
                {
                    System.Data.DataTable dt = Maticsoft.DBUtility.DbHelperSQL.SelectByFilter("*", "email='" + email.Replace("'", "''") + "'", "id asc", "mailer");

                    if (dt.Rows.Count == 0)
                    {
                        int cityid = Utils.Helper.GetInt(Request["cityid"], 0);
                        string secret = System.Guid.NewGuid().ToString();

                        Maticsoft.BLL.Mailer mailer = new Maticsoft.BLL.Mailer();
                        Maticsoft.Model.Mailer mailermodel = new Maticsoft.Model.Mailer();
                        mailermodel.Secret = secret;
                        mailermodel.City_id = cityid;
                        // This handler stores the raw left_email request value, not the email
                        // value checked above.
                        mailermodel.Email = Request["left_email"];
                        mailer.Add(mailermodel);

                    }
                    SetSuccess("邮件订阅成功");
                }
                else
                {
                    SetError("邮件地址不能为空");
                }


            }
            // Two inner spaces select the sub_email form, and its city id is read from city_id
            // rather than cityid.
            if (Request.HttpMethod == "POST" && Request["buttontype"] == "订  阅")
            {
                //订阅邮件
                string email = Utils.Helper.GetString(Request["sub_email"], string.Empty);
                if (email != string.Empty)
                {
                    System.Data.DataTable dt = Maticsoft.DBUtility.DbHelperSQL.SelectByFilter("*", "email='" + email.Replace("'", "''") + "'", "id asc", "mailer");

                    if (dt.Rows.Count == 0)
                    {
                        int cityid = Utils.Helper.GetInt(Request["city_id"], 0);
                        string secret = System.Guid.NewGuid().ToString();

                        Maticsoft.BLL.Mailer mailer = new Maticsoft.BLL.Mailer();
                        Maticsoft.Model.Mailer mailermodel = new Maticsoft.Model.Mailer();
                        mailermodel.Secret = secret;
                        mailermodel.City_id = cityid;
                        mailermodel.Email = email;
                        mailer.Add(mailermodel);

                    }
                    SetSuccess("邮件订阅成功");
                }
                else
                {
                    SetError("邮件地址不能为空");
                }


            }
            //重新订阅
            if (Request.QueryString["email"] != null && Request.QueryString["email"] != "")
            {
                //订阅邮件
                string email = Utils.Helper.GetString(Request.QueryString["email"], string.Empty);
                // Reached when the address comes from the email query string parameter.
                if (email != string.Empty)
                {
                    System.Data.DataTable dt = Maticsoft.DBUtility.DbHelperSQL.SelectByFilter("*", "email='" + email.Replace("'", "''") + "'", "id asc", "mailer");

                    if (dt.Rows.Count == 0)
                    {
                        // The city is taken from the current city id text; when that is empty, the
                        // 0 passed as fallback is what GetInt is given to use.
                        int cityid = Utils.Helper.GetInt(curcityname, 0);
                        string secret = System.Guid.NewGuid().ToString();

                        Maticsoft.BLL.Mailer mailer = new Maticsoft.BLL.Mailer();
                        Maticsoft.Model.Mailer mailermodel = new Maticsoft.Model.Mailer();
                        mailermodel.Secret = secret;
                        mailermodel.City_id = cityid;
                        mailermodel.Email = email;
                        mailer.Add(mailermodel);

                    }
                    // Duplicate or new, the same success message is shown.
                    SetSuccess("邮件订阅成功");
                }
                else
                {
                    SetError("邮件地址不能为空");
                }


            }
        }
    }
}
