/*
 * Ajax endpoint for partner users that returns a team detail dialog. For action "teamdetail" with
 * a positive id, it renders the dialog page and writes it wrapped as JSON of type "dialog".
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Maticsoft.Web;
using Maticsoft.BLL;
using Maticsoft.Web.components.Captcha;
using Maticsoft.Web.components;
using Maticsoft.Model;

namespace Maticsoft.Web.ajax
{
    public class partner : FBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            // Non-partners get an empty response. base.OnLoad is not called on either path.
            if (!IsPartner)
                return;
            string action = Utils.Helper.GetString(Request["action"], string.Empty);
            int id = Utils.Helper.GetInt(Request["id"], 0);

            if (action == "teamdetail" && id > 0)
            {
                Response.Write(Utils.WebSiteHelper.GetJson(Utils.WebSiteHelper.LoadPageString("~/ajaxpage/manage_ajax_dialog_teamdetail.aspx?id=" + id), "dialog"));
            }
        }
    }
}
