/*
 * Shows one order's details on an admin page and saves changes to its courier data or a refund. On
 * the first request, the order id from the "orderview" query string is loaded by getContent, which
 * fills the labels, builds the courier and refund drop-downs as HTML and keeps the id in the
 * hidden field hid. A later post reads the posted "buttontype" caption to run either updateorder
 * or updatestate. Both read the order id back from hid and redirect to the referring page.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Maticsoft.BLL;
using Maticsoft.Model;
using Maticsoft.Web.WebPage;
using Utils;

namespace Maticsoft.Web.WebPage.ajaxPage
{
    public partial class WebForm1 : SystemBBasePage
    {
        BLL.Coupon couponBll = new BLL.Coupon();
        public BLL.Order mbod = new BLL.Order();
        public Model.Order item = new Model.Order();

        public BLL.UserInfo userInfo = new BLL.UserInfo();
        public BLL.Team team = new BLL.Team();
        public BLL.Category catebll = new BLL.Category();
        public Model.Team teamodel = new Model.Team();

        /// <summary>
        /// Filled by Helper.GetObjectProtery and read by property name, as orderarr["Express_id"]
        /// is in getContent.
        /// </summary>
        protected NameValueCollection userarr = new NameValueCollection();
        protected NameValueCollection teamarr = new NameValueCollection();
        protected NameValueCollection orderarr = new NameValueCollection();
        /// <summary>
        /// Filled only when the order's team cannot be loaded, so the title is built from the
        /// order's detail rows.
        /// </summary>
        public List<Model.orderdetail> detaillist = new List<Model.orderdetail>();
        /// <summary>
        /// Receives the courier select markup only in the branch where the order's team lookup
        /// returns null.
        /// </summary>
        public string txt = "";

        public BLL.orderdetail detailbll = new BLL.orderdetail();
        public Model.Coupon couponmodel = new Model.Coupon();

        public BLL.Coupon couponbll = new BLL.Coupon();
        /// <summary>
        /// Stays empty unless an 'express' category row matches the order's Express_id.
        /// </summary>
        public string wuliu = "";

        /// <summary>
        /// Read on every request, posts included, and appended to the redirect URL in updateorder.
        /// </summary>
        public string pagenum = "";

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The order is loaded only on a non-postback request; int.Parse throws on a
            // non-numeric orderview value.
            if (!Page.IsPostBack)
            {
                if (Request.QueryString["orderview"] != null)
                {
                    getContent(int.Parse(Request.QueryString["orderview"].ToString()));
                    // Keeps the id in the page so that updateorder and updatestate can read it
                    // when the form is posted.
                    hid.Value = Request.QueryString["orderview"].ToString();
                }
            }
            if (Request["pagenum"] != null)
            {
                pagenum = Request["pagenum"];
            }
            // The two caption checks are independent, and each calls a handler that ends with a
            // redirect.
            if (Request.Form["buttontype"] == "修改")
            {
                updateorder();
            }
            if (Request.Form["buttontype"] == "确定")
            {
                updatestate();
            }
        }
        public void updateorder()
        {
            string id = hid.Value;
            // Convert.ToInt32 throws if hid is empty, so this needs a post from a page that
            // getContent filled.
            item = mbod.GetModel(Convert.ToInt32(hid.Value));

            string express_id = Request["express_id"];
            string express_no = Request["express_no"];
            // "0" is the value of the placeholder option that getContent puts first in the courier
            // select, so this branch saves nothing.
            if (Request["express_id"] == "0")
            {
                SetSuccess("请选择快递");
                // The referrer's query string is cut off and only pagenum is put back, e.g.
                // ".../list.aspx?a=1" becomes ".../list.aspx?pagenum=3".
                Response.Redirect(Page.Request.UrlReferrer.AbsoluteUri.Split('?')[0] + "?pagenum=" + pagenum);
                Response.End();
            }
            else
            {
                // getContent gives express_no and express_no1 the same saved number, so this falls
                // back to the second input when the first is blank.
                if (express_no == null || express_no == "")
                {
                    express_no = Request["express_no1"];
                }
                item.Express_id = Convert.ToInt32(express_id);
                item.Express_no = express_no;
                // The courier id, the number and the "Y" flag are set together before Update
                // writes the order.
                item.Express = "Y";
                mbod.Update(item);

                
                SetSuccess("修改快递信息成功");
                Response.Redirect(Page.Request.UrlReferrer.AbsoluteUri.Split('?')[0] + "?pagenum=" + pagenum);
                Response.End();
            }



        }
        public void updatestate()
        {
            // GetInt falls back to 0, the placeholder option's value in the refund select; 1 is
            // the only other value offered there.
            Utils.RefundType refund = (Utils.RefundType)Utils.Helper.GetInt(Request["refund"],0);


            string msg = string.Empty;
            var result = ActionHelper.Mananger_RefundMent(Utils.Helper.GetInt(hid.Value, 0), AsUser.Id, refund,  out msg);
            // An empty result means the refund call succeeded and msg holds the text to show; any
            // other result is shown as the error.
            if (result == string.Empty)
            {
                SetSuccess(msg);
            }
            else SetError(result);

            // The redirect goes back to the full referrer URL, query string included, unlike the
            // one in updateorder.
            Response.Redirect(Page.Request.UrlReferrer.AbsoluteUri, true);
            Response.End();
        }
        private void getContent(int id)
        {
            
            try
            {
                // orderarr copies this order's properties so the courier lookup below can read
                // Express_id and Express_no by name.
                item = mbod.GetModel(id);
                orderarr = Helper.GetObjectProtery(item);

                DataSet ds = new DataSet();
                // The filter is built from User_id; if several users match, the last one's values
                // stay on the labels.
                foreach (var user in userInfo.GetModelList("Id=" + item.User_id))
                {

                    username.InnerText = user.Username;
                    mobile.InnerText = user.Mobile;
                    email.InnerText = user.Email;
                    qq.InnerText = user.Qq;
                    msn.InnerText = user.MSN;
                    userarr = Helper.GetObjectProtery(user);
                    mobileName.InnerText = user.Mobile;
                    mobileName1.InnerText = user.Mobile;


                }
                foreach (var orderTeam in team.GetModelList("Id=" + item.Team_id))
                {
                    title.InnerText = orderTeam.Title;
                    teamarr = Helper.GetObjectProtery(orderTeam);
                }
                // teamarr is set again from GetModel whatever the loop above found.
                teamarr = Helper.GetObjectProtery(team.GetModel(item.Team_id));


                BLL.Category ctbll = new BLL.Category();
                // The category lookup is limited to the 'express' zone and to the order's
                // Express_id.
                string cond = " Zone='express' and id=" + orderarr["Express_id"] + "";
                DataSet dsExpress = ctbll.GetList(cond);
                if (dsExpress.Tables[0].Rows.Count > 0)
                {
                    wuliu = "<tr><td><b>物流信息：</b></td><td style='color:red'>" + Maticsoft.BLL.Order.Getxml(dsExpress.Tables[0].Rows[0]["Ename"].ToString(), orderarr["Express_no"], "1") + "</td></tr>";
                }

                // When the team is missing, each order detail adds a numbered, HTML-encoded title
                // with its count, e.g. two rows give "1:A(2件)<br>2:B(1件)<br>"; a detail whose team
                // is missing adds an empty title.
                if (team.GetModel(item.Team_id) != null)
                {
                    title.InnerText = team.GetModel(item.Team_id).Title;
                }
                else
                {
                    detaillist = detailbll.Searchorderdetail(item.Id);
                    int count = 0;

                    foreach (var detail in detaillist)
                    {
                        count += 1;
                        title.InnerHtml += count + ":";
                        title.InnerHtml += HttpUtility.HtmlEncode(team.GetModel(detail.Teamid) == null ? "" : team.GetModel(detail.Teamid).Title);
                        title.InnerHtml += "<font style='color:red'>(" + detail.Num + "件)</font>";
                        title.InnerHtml += "<br>";
                    }
                }
                quantity.InnerText = item.Quantity.ToString();
                // Any other state leaves the label as it is in the markup.
                if (item.State == "pay")
                {
                    state.InnerText = "已支付";
                }
                else if (item.State == "unpay")
                {
                    state.InnerText = "未支付";
                }
                pay_id.InnerText = item.Pay_id;
                credit.InnerText = "余额付款:" + item.Credit.ToString();
                money.InnerText = item.Money.ToString();
                card.InnerText = item.Card.ToString();
                string serv = item.Service;
                // A service value not listed here leaves the label unchanged.
                switch (serv)
                {
                    case "yeepay":
                        service.InnerText = "易宝";
                        break;
                    case "tenpay":
                        service.InnerText = "财付通";
                        break;
                    case "chinabank":
                        service.InnerText = "网银在线";
                        break;
                    case "credit":
                        service.InnerText = "余额付款";
                        break;
                    case "alipay":
                        service.InnerText = "支付宝";
                        break;

                }
                date.InnerText = item.Create_time.ToString();
                remark.InnerText = item.Remark;

                realname.InnerText = item.Realname;
                address.InnerText = item.Address;
                realname1.InnerText = item.Realname;
                address1.InnerText = item.Address;
                // Every express category goes into both possible select builds below.
                ds = catebll.GetList("Zone='express'");



                teamodel = team.GetModel(item.Team_id);

                // With a team, the select is written into the express control, and only when the
                // team's Delivery is "express"; with no team, it goes into txt. In both cases the
                // option whose Id equals the order's Express_id is marked selected.
                if (teamodel != null)
                {
                    if (teamodel.Delivery == "express")
                    {
                        express.InnerHtml = "<select id='express_id' name='express_id'>";
                        express.InnerHtml += "<option value='0'>请选择快递</option>";
                        for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
                        {
                            if (item.Express_id.ToString() == ds.Tables[0].Rows[j]["Id"].ToString())
                            {
                                express.InnerHtml += "<option value='" + HttpUtility.HtmlAttributeEncode(ds.Tables[0].Rows[j]["Id"].ToString()) + "' selected='selected'>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[j]["Name"].ToString()) + "</option>";
                            }
                            else
                            {
                                express.InnerHtml += "<option value='" + HttpUtility.HtmlAttributeEncode(ds.Tables[0].Rows[j]["Id"].ToString()) + "'>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[j]["Name"].ToString()) + "</option>";
                            }
                        }
                        express.InnerHtml += "</select>";
                    }
                }
                else
                {
                    txt += "<select id='express_id' name='express_id'>";
                    txt += "<option value='0'>请选择快递</option>";
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        if (item.Express_id.ToString() == ds.Tables[0].Rows[i]["Id"].ToString())
                        {
                            txt += "<option value='" + HttpUtility.HtmlAttributeEncode(ds.Tables[0].Rows[i]["Id"].ToString()) + "' selected='selected'>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["Name"].ToString()) + "</option>";
                        }
                        else
                        {
                            txt += "<option value='" + HttpUtility.HtmlAttributeEncode(ds.Tables[0].Rows[i]["Id"].ToString()) + "'>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["Name"].ToString()) + "</option>";
                        }
                    }
                    txt += "</select>";
                }


                // Both inputs get the saved number so that the fallback in updateorder finds it.
                express_no.Value = item.Express_no;
                express_no1.Value = item.Express_no;

                //退款方式
                optionfund.InnerHtml = "<select name='refund' id='option_refund'>";
                // The option values 0 and 1 are the ones updatestate reads through
                // Request["refund"].
                optionfund.InnerHtml += "<option value='0'>请选择退款方式</option>";
                optionfund.InnerHtml += "<option value='1'>退款到账户余额</option>";
                optionfund.InnerHtml += "</select>";


            }
            catch (Exception e)
            {

            }
        }

    }
}
