/*
 * Builds the merchant-area header. It copies the site logo, appends one menu item per merchant
 * page to menuhtml, and turns the current partner into name/value pairs for the markup to read.
 */
using System;
using System.Collections.Specialized;
using Utils;

namespace Maticsoft.Web.UserControls
{
    public partial class bizhead : BaseUserControl
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            headlogo=ASSystem.headlogo;
            // Each item is marked current when its path occurs anywhere in the full request URL,
            // so a query string does not stop the match; each item is tested on its own.
            string url = Request.Url.AbsoluteUri;
            if (url.IndexOf("/biz/index.aspx") < 0)
                menuhtml += "<li><a href=\"/biz/index.aspx\">首页</a></li>";
            else
                menuhtml += "<li class=\"current\"><a href=\"/biz/index.aspx\">首页</a></li>";
            if (url.IndexOf("/biz/settings.aspx") < 0)
                menuhtml += "<li><a href=\"/biz/settings.aspx\">商户资料</a></li>";
            else
                menuhtml += "<li class=\"current\"><a href=\"/biz/settings.aspx\">商户资料</a></li>";
            if (url.IndexOf("/biz/coupon.aspx") < 0)
                menuhtml += "<li><a href=\"/biz/coupon.aspx\">优惠券列表</a></li>";
            else
                menuhtml += "<li class=\"current\"><a href=\"/biz/coupon.aspx\">优惠券列表</a></li>";

            // Helper.GetObjectProtery turns CurrentPartner into a NameValueCollection that the
            // markup reads by property name.
            partner = Helper.GetObjectProtery(CurrentPartner);
        }
        public string headlogo="";
        /// <summary>
        /// 菜单HTML
        /// </summary>
        protected string menuhtml = string.Empty;
        protected NameValueCollection partner = new NameValueCollection();
    }
}
