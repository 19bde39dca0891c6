/*
 * Shows a paged list of SMS send-log records. On first load it highlights the "fuwu" header tab,
 * points the pager at page 1 and binds. A page change binds again with the new index. Binding only
 * queries the SMS service when both stored SMS credentials are non-empty. The rows come from the
 * first returned table and the total count from the second.
 */
using System;
using System.Data;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;

namespace DallaVan.Web.WebPage
{
    public class dallavan_sms_send : Maticsoft.Web.SystemBBasePage
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected UserControls_HeaderControl HeaderControl1;
        protected Repeater repeater_datalist;
        protected AspNetPager AspNetPager2;
        protected UserControls_FooterControl FooterControl1;

        protected int page = 1;
        /// <summary>
        /// Rows requested per page; passed to SendlogSelect together with the page number.
        /// </summary>
        protected   int pagesize = 20;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.HeaderControl1.Select = "fuwu";

            if (!this.Page.IsPostBack)
            {
                this.AspNetPager2.CurrentPageIndex = page;

                this.databind();

            }


        }


        private void databind()
        {
           
             // If either credential is empty, no query is made and the repeater and pager stay
             // unbound.
             if (ASSystem.smspass.Length > 0 && ASSystem.smsuser.Length > 0)
             {  

                DallaVan.Web.DallaVanSMS.parametersOperate smsService = new DallaVan.Web.DallaVanSMS.parametersOperate();
                DataSet ds = smsService.SendlogSelect(ASSystem.smsuser, ASSystem.smspass, pagesize, page);
                if (ds != null)
                {
                    this.repeater_datalist.DataSource = ds.Tables[0];
                    repeater_datalist.DataBind();
                    // The second table's first cell holds the total record count, which the pager
                    // uses to work out how many pages to offer.
                    AspNetPager2.RecordCount = Convert.ToInt32(ds.Tables[1].Rows[0][0]);
                    this.AspNetPager2.DataBind();
                }

              }

        }

        protected void AspNetPager2_PageChanging(object src, PageChangingEventArgs e)
        {
            // Fields are re-created on every request, so page starts at 1 again and must be set
            // from the event before databind reads it.
            page = e.NewPageIndex;

            databind();

        }
    }
}
