using System;
using System.Web.Security;

namespace DallaVan.Web.order.chinabank
{
    /// <summary>
    /// 网银在线支付返回 (Send.aspx 的 v_url): 校验 v_md5str, 支付成功 (v_pstatus=20) 则订单付款
    /// </summary>
    public class Receive : Maticsoft.Web.BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string v_oid = Request["v_oid"];         // 订单号
            string v_pstatus = Request["v_pstatus"]; // 支付状态 20:成功 30:失败
            string v_amount = Request["v_amount"];
            string v_moneytype = Request["v_moneytype"];
            string v_key = ASSystem != null ? ASSystem.chinabanksec : "";
            //--订单号+支付状态+金额+币种+密钥
            string md5 = FormsAuthentication.HashPasswordForStoringInConfigFile(v_oid + v_pstatus + v_amount + v_moneytype + v_key, "md5").ToUpper();
            if (Request["v_md5str"] != md5)
            {
                Response.Write("校验失败，数据可疑");
            }
            else if (v_pstatus == "20")
            {
                Maticsoft.BLL.Order.Updateorder(v_oid, v_amount, "chinabank");
                Response.Redirect(WWWprefix + "order/success.aspx?id=" + v_oid);
            }
            else
            {
                Response.Write("支付失败");
            }
        }
    }
}
