using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Maticsoft.BLL;

namespace Maticsoft.Web.AjaxPage
{
    public partial class ajax_dialog_coupon : FBasePage
    {
        public string Couponname = "";
        protected override void OnLoad(EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                initPage();
            }
        }

        /// <summary>
        /// 初始化页面
        /// </summary>
        private void initPage()  
        {
            Couponname = ASSystem.Couponname;
        }

    }
}
