/*
 * Prepares the values for a payment request to the chinabank gateway and keeps them in protected
 * fields of the page. On each load it reads the merchant id and key from system settings record 1.
 * It takes the order number and amount from the posted out_trade_no and total_fee fields, and
 * builds an order number from the current time when none is posted. It then signs amount,
 * currency, order number, merchant id, return URL and key, in that order, as an uppercase MD5 hex
 * string in v_md5info. Receiver and orderer details are copied from the request last and are not
 * part of the signature.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Maticsoft.Web;
using Maticsoft.Model;
using Maticsoft.BLL;

namespace DallaVan.Web.order.chinabank
{
    public class Send : Maticsoft.Web.BasePage
    {
        #region 变量

        protected System.Web.UI.HtmlControls.HtmlHead Head1;

        protected string v_amount; // 订单总金额
        protected string v_moneytype; //   币种
        /// <summary>
        /// Uppercase MD5 hex of amount, currency, order number, merchant id, return URL and key
        /// joined with no separators.
        /// </summary>
        protected string v_md5info;
        protected string v_mid; //  --商户在chinabank的 编码
        protected string v_url; // --服务器”跳转网址”:(数据包返回后，系统自动Post的网址。直接连接）
        protected string v_oid; // --订单编号

        //收款方信息（送货信息）
        protected string v_rcvname; // 收货人姓名
        protected string v_rcvaddr; // 收货人地址
        protected string v_rcvtel; //收货人电话
        protected string v_rcvpost; //收货人邮编
        protected string v_rcvemail; // 收货人E_mail
        protected string v_rcvmobile; // 收货人手机号

        //付款人信息
        protected string v_ordername; // 订货人姓名
        protected string v_orderaddr; //订货人地址
        protected string v_ordertel; // 订货人电话
        protected string v_orderpost; //订货人邮编
        protected string v_orderemail; //订货人E_mail
        protected string v_ordermobile; // 订货人手机号

        protected string pmode_id; //   --支付方式/银行代码
        /// <summary>
        /// Only the order number, amount and the fields named in the signature string are hashed
        /// here, so remark1 and remark2 travel unsigned from this page.
        /// </summary>
        protected string remark1; // 备用1 --备用字段（只有当发送和接收方的备用字段中有内容的时候，MD5信息中才添加这个备用字段的值）
        protected string remark2; //备用2 --备用字段

        /// <summary>
        /// Settings access object; setValue replaces systemModel with the result of GetModel(1), so
        /// the instance created here is only a placeholder.
        /// </summary>
        Maticsoft.BLL.System systemBll = new Maticsoft.BLL.System();
        Maticsoft.Model.System systemModel = new Maticsoft.Model.System();
        #endregion
        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Every request, postback or not, recomputes all values, so the order number and
            // signature follow the current form data.
            setValue();
        }
        /// <summary>
        /// 赋值
        /// </summary>
        private void setValue()
        {
            // Stays empty, and v_mid stays null, when settings record 1 is missing or has an empty
            // merchant id; the hash is then built without a key.
            string v_key = "";
            //------------------------------
            systemModel = systemBll.GetModel(1);
            if (systemModel != null)
            {
                if ((systemModel.chinabankmid) != "")
                {
                    v_mid = systemModel.chinabankmid;
                    v_key = systemModel.chinabanksec;
                }
            }
            // The return URL is part of the signed string, so any change to WWWprefix or this path
            // changes v_md5info.
            v_url = WWWprefix + "order/chinabank/Receive.aspx";

            //订单号 
            if (Request.Form["out_trade_no"] != null && Request.Form["out_trade_no"].ToString() != "")
            { v_oid = Request.Form["out_trade_no"].ToString(); }
            //总计
            if (Request.Form["total_fee"] != null && Request.Form["total_fee"].ToString() != "")
            { v_amount = Request.Form["total_fee"].ToString(); }

            //订单号
            if (v_oid == null || v_oid.Equals(""))
            {
                // Runs before the hash is built, so the generated order number is the one that
                // gets signed. Both parts come from one DateTime value: the result is the eight
                // date digits, then the merchant id, then the six time digits; a null v_mid adds
                // nothing.
                DateTime time = System.DateTime.Now;
                string yyyyMMdd = time.ToString("yyyyMMdd");//年月日
                string HHmmss = time.ToString("HHmmss");//时分秒
                v_oid = yyyyMMdd + v_mid + HHmmss;
            }
            // 备用1
            if (Request.Form["subject"] != null && Request.Form["subject"].ToString() != "")
            { remark1 = Request.Form["subject"].ToString(); }
            // 备用2
            remark2 = Request["remark2"];
            //------------------------------

            // 币种
            v_moneytype = "CNY";

            //------------------------------
            //--金额+币种+订单号+商户编号+返回url+密钥
            string md5Str = v_amount + v_moneytype +  v_oid + v_mid +
                            v_url + v_key;
            //md5加密
            v_md5info = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(md5Str, "md5").ToUpper();
            //------------------------------
            //收款方信息（送货信息）
            v_rcvname = Request["v_rcvname"];
            // The HttpRequest indexer searches query string, form, cookies and server variables in
            // turn, and gives null when no collection has the key.
            v_rcvaddr = Request["v_rcvaddr"];
            v_rcvtel = Request["v_rcvtel"];
            v_rcvpost = Request["v_rcvpost"];
            v_rcvemail = Request["v_rcvemail"];
            v_rcvmobile = Request["v_rcvmobile"];
            //付款人信息
            v_ordername = Request["v_ordername"];
            // Orderer fields, like the receiver fields above, come straight from the request with
            // no check and may be null.
            v_orderaddr = Request["v_orderaddr"];
            v_ordertel = Request["v_ordertel"];
            v_orderpost = Request["v_orderpost"];
            v_orderemail = Request["v_orderemail"];
            v_ordermobile = Request["v_ordermobile"];
            //------------------------------
        }
    }
}
