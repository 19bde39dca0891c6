/*
 * Handles payment notifications that Alipay posts to the site. It gathers every posted field as a
 * "name=value" string and has AlipayNotify verify it with the merchant id and key from the system
 * settings. It also requires the posted sign to match the locally computed one. For paid trade
 * states, it either triggers the seller-shipping call, when manual secured transactions are
 * enabled and the status waits for shipment, or marks the order paid through Order.Updateorder. It
 * replies "success" or "fail" and appends the fields and outcome to a daily log file.
 */
using System;
using System.Collections;
using Maticsoft.Common;
using AlipayClass;
using System.Collections.Specialized;

using System.Xml;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;



namespace Maticsoft.Web.order.alipay
{
    public class notify : BasePage
    {
        protected HtmlForm form1;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            SystemConfig sysConfig = new SystemConfig();
            NameValueCollection syscol = sysConfig.GetSystem();
            // The same list of posted fields is used both for verification and for logging.
            ArrayList sArray = GetRequestPost();
            string payid = ASSystem.alipaymid;//从数据库获取
            string key = ASSystem.Alipaysec;//从数据库获取
            string inputcharset = "utf-8";
            string signtype = "MD5";
            string transport = "https";
            //transport 的取值  http  https  如果你的服务器不可访问https 你必须修改成http
            //z https 支持的更好  http有时不支持
            if (sArray.Count > 0)//判断是否有带返回参数
            {
                //初始支付宝
                AlipayNotify aliNotify = new AlipayNotify(sArray, Request.Form["notify_id"], payid, key, inputcharset, signtype, transport);



                //获取支付宝反馈回来的信息.
                string responseTxt = aliNotify.ResponseTxt;

                //获取支付宝的反馈回来的sign 和(POST)传递过来的签名结果比较.
                string sign = Request.Form["sign"];
                // Both checks must pass: the verification response must be exactly "true", and the
                // posted sign must equal the locally computed sign. Otherwise "fail" is written
                // and the notice is logged.
                string mysign = aliNotify.Mysign;

                //判断反馈信息和(POST)传递过来的签名结果是否一样.
                if (responseTxt == "true" && sign == mysign)
                {
                    //获取(POST)过来反馈信息
                    string trade_no = Request.Form["trade_no"];//交易号
                    string out_trade_no = Request.Form["out_trade_no"];//订单号
                    string total_fee = Request.Form["total_fee"];//总金额
                    string subject = Request.Form["subject"];//商品名称、订单名称
                    string body = Request.Form["body"];//商品描述、订单备注、描述
                    string buyer_email = Request.Form["buyer_email"];//买家支付宝账号
                    string tradestatus = Request.Form["trade_status"];//交易状态

                    
                    // Three statuses count as paid. Any other status is answered with "success"
                    // without touching the order.
                    if (Request.Form["trade_status"] == "TRADE_FINISHED" || Request.Form["trade_status"] == "TRADE_SUCCESS" || Request.Form["trade_status"] == "WAIT_SELLER_SEND_GOODS")//交易成功,等待卖家发货
                    {
                        //若果设置了支付宝实物交易 那么触发卖家发货
                        if (syscol["alipay_Manual_SecuredTransactions"] == "1" && Request.Form["trade_status"] == "WAIT_SELLER_SEND_GOODS")
                        {
                            // Builds the shipping request with logistics type "EXPRESS" and empty
                            // optional fields, signed with the same key.
                            AlipayClass.AlipayService_Send aliser = new AlipayClass.AlipayService_Send(payid, trade_no, string.Empty, string.Empty, "EXPRESS", string.Empty, key, "utf-8", "md5");
                            string sendresult = aliser.Create_url();//获取卖家发货状态

                            // XmlTextReader treats Create_url's result as the location of an XML
                            // document, which is loaded with DTD processing prohibited.
                            XmlTextReader tReader = new XmlTextReader(sendresult);
                            tReader.DtdProcessing = DtdProcessing.Prohibit;
                            XmlDocument theDoc = new XmlDocument();
                            theDoc.Load(tReader);
                            // Only an is_success of "T" writes "success". Any other value logs the
                            // failure together with the returned XML, and the reply stays empty.
                            string issuccess = theDoc.SelectSingleNode("/alipay/is_success").InnerText;
                            if (issuccess == "T")
                            {
                                Response.Write("success");

                                log(sArray, "\r\n通知成功,发货也成功responseTxt=" + responseTxt + ",sign=" + sign + ",mysign=" + mysign + "\r\n");
                            }
                            else
                            {
                                log(sArray, "\r\n通知成功,发货失败" + sendresult + theDoc.OuterXml + "responseTxt=" + responseTxt + ",sign=" + sign + ",mysign=" + mysign + "\r\n");
                            }
                        }
                        else//交易成功 且不需要发货
                        {

                            //  更新订单状态
                            if (out_trade_no.Length > 0)
                            {
                                // Passes the order number, paid amount and service code; the
                                // update is skipped when the order number is empty.
                                Maticsoft.BLL.Order.Updateorder(out_trade_no, total_fee, "alipay");
                            }


                            Response.Write("success");
                            log(sArray, "\r\n通知成功,responseTxt=" + responseTxt + ",sign=" + sign + ",mysign=" + mysign + "\r\n");

                        }
                    }
                    else
                    {

                        Response.Write("success");
                    }
                }
                else//验证失败
                {

                    log(sArray, "\r\n通知失败,responseTxt=" + responseTxt + ",sign=" + sign + ",mysign=" + mysign + "\r\n");
                    Response.Write("fail");
                }
            }
            else
            {
                Response.Write("无通知参数");
            }
            // Ending the response makes the short reply text the whole body.
            Response.End();
        }
        /// <summary>
        /// Creates the log folder if needed, then appends one entry to that day's file. Each entry
        /// is the posted fields prefixed with "&amp;" and followed by the result text; for fields
        /// a=1 and b=2 it begins "&amp;a=1&amp;b=2".
        /// </summary>
        private void log(ArrayList sArray, string result)
        {
            //记录信息
            string logDir = Server.MapPath("~/alipaylog");
            object objlogFile = new object();
            object objlogFileLayer = new object();
            lock (objlogFile)
            {
                if (!Directory.Exists(logDir))
                {
                    Directory.CreateDirectory(logDir);
                }
            }
            // Uses one file per day, named yyyyMMdd with a ".config" extension.
            string logFilePath = Server.MapPath("~/alipaylog/" + DateTime.Now.ToString("yyyyMMdd") + ".config");
            StringBuilder sWord = new StringBuilder();


            for (int i = 0; i < sArray.Count; i++)
            {
                sWord.Append("&" + sArray[i]);
            }

            lock (objlogFileLayer)
            {
                File.AppendAllText(logFilePath, sWord.ToString() + result);
            }

        }
        /// <summary>
        /// Returns each form key as "key=value" in the order Request.Form lists the keys. The list
        /// is empty when nothing was posted, which OnLoad treats as having no notice parameters.
        /// </summary>
        public ArrayList GetRequestPost()
        {
            int i = 0;
            ArrayList sArray = new ArrayList();

            NameValueCollection coll;
            //Load Form variables into NameValueCollection variable.
            coll = Request.Form;

            // Get names of all forms into a string array.
            String[] requestarr = Request.Form.AllKeys;
            for (i = 0; i < requestarr.Length; i++)
            {
                sArray.Add(requestarr[i] + "=" + Request.Form[requestarr[i]]);
            }
            return sArray;
        }
    }
}
