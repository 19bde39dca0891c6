/*
 * Copies the coupon name from the site settings into couponname for the control's markup; when
 * ASSystem is null, the field stays empty.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Maticsoft.Web.UserControls
{
    public class blockaboutcoupon : BaseUserControl
    {

        protected string couponname = string.Empty;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (ASSystem != null)
            {
                couponname = ASSystem.Couponname;//优惠券名称
            }
        }


    }
}
