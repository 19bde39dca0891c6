/*
 * Shows one order to the user who owns it. OnLoad requires a signed-in user and a numeric id.
 * initPage then loads the order, rejects it unless its User_id equals ASUser.Id, and fills public
 * strings for date, price, quantity, total and state. Depending on the order's Express flag, its
 * paid state, its card and the team's Delivery value, helper methods build HTML as strings and
 * place it in separate Literal controls. Any literal whose branch is not taken stays empty. The
 * helpers that print amounts read strCurrency, so it must be set before they run.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.BLL;
using Maticsoft.Model;

namespace Maticsoft.Web.order
{
    public partial class view : FBasePage
    {
        /// <summary>
        /// These public strings are filled by initPage. They stay empty when the id is missing or
        /// not numeric.
        /// </summary>
        public string strOrderID = "";
        public string strOrderCTime = "";
        public string strTeamID = "";
        public string strTeamTitle = "";
        public string strCurrency = "";
        public string strPrice = "";
        public string strQuantity = "";
        public string strOrigin = "";
        public string strState = "";
        public List<Maticsoft.Model.orderdetail> detaillist = new List<Maticsoft.Model.orderdetail>();
        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        public Maticsoft.BLL.orderdetail detailbll = new Maticsoft.BLL.orderdetail();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Tells MyWebside1 which item is selected, using the order constant from BasePage.
            MyWebside1.Select = BasePage.order;
            // The redirect ends the request for anonymous visitors before any order lookup.
            if (!Page.User.Identity.IsAuthenticated)
            {
                Response.Redirect("~/account/Login.aspx");
            }
            if (!Page.IsPostBack)
            {

                // A missing id renders the page with nothing filled in. A non-numeric id only sets
                // an error message.
                if (Request["id"] != null)
                {
                    if (Utils.Utility.IsNum(Request["id"].ToString()))
                    {
                        initPage();
                    }
                    else
                    {
                        SetError("对不起，参数非法");
                    }
                }
            }


        }
        /// <summary>
        /// 通过商品ID获取商品标题
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetTeam(string id)
        {
            string title = "";
            Maticsoft.BLL.Team bll = new Maticsoft.BLL.Team();
            // Convert.ToInt32 needs a numeric id. An unknown id gives an empty title rather than
            // null.
            Maticsoft.Model.Team model = bll.GetModel(Convert.ToInt32(id));
            if (model != null)
            {
                title = model.Title;

            }
            else
            { title = ""; }
            return title;
        }
        public void GetExpress()
        { }
        /// <summary>
        /// Loads the order and its team, then dispatches to the helpers. Which panels appear
        /// depends on the order's fields.
        /// </summary>
        private void initPage()
        {
            if (Request["id"] != null && Request["id"].ToString() != "")
            {
                strOrderID = Request["id"].ToString();
                Maticsoft.BLL.Order bll = new Maticsoft.BLL.Order();
                Maticsoft.Model.Order model = bll.GetModel(int.Parse(strOrderID));
                // An order belonging to someone else is treated like a missing one: both redirect
                // to the home page.
                if (model == null || model.User_id != ASUser.Id)
                {

                    Response.Redirect("~/index.aspx"); Response.End();
                }
                else
                {
                    // The format puts a hyphen between hour and minute, so half past two in the
                    // afternoon shows as 14-30.
                    strOrderCTime = DateTime.Parse(model.Create_time.ToString()).ToString("yyyy-MM-dd HH-mm");
                    strTeamID = model.Team_id.ToString();
                    Maticsoft.BLL.Team teamBll = new Maticsoft.BLL.Team();
                    Maticsoft.Model.Team teamModel = teamBll.GetModel(int.Parse(strTeamID));
                    // Only pay and unpay are mapped. Any other state leaves strState empty.
                    if (model.State == "pay")
                    {
                        strState = "交易成功";
                    }
                    if (model.State == "unpay")
                    {
                        strState = "-";
                    }
                    if (ASSystem != null)
                    {
                        // strCurrency is set here, before initExpress, initStateInfo and initCard,
                        // because each of them writes it into its row.
                        strCurrency = ASSystem.Currency;
                    }
                    strPrice = model.Price.ToString();
                    strQuantity = model.Quantity.ToString();
                    // The total is price times quantity parsed as float. For example, 12.5 and 3
                    // give 37.5.
                    strOrigin = (float.Parse(strPrice) * float.Parse(strQuantity)).ToString();
                    // Express is a Y flag, and only Y builds the fare row.
                    if (model.Express == "Y")
                    {
                        initExpress(model.Id);
                    }
                    if (model.State == "pay")
                    {
                        initStateInfo(model);

                    }
                    if (teamModel != null)
                    {
                        strTeamTitle = teamModel.Title;
                        // A non-empty Card_id adds the voucher row.
                        if (model.Card_id != "")
                        {
                            initCard(model.Card_id);
                        }
                        // Delivery chooses one panel: coupon, express or pickup. Any other value
                        // builds none of them.
                        if (teamModel.Delivery == "coupon")
                        {
                            initCoupon();
                        }
                        else if (teamModel.Delivery == "express")
                        {
                            initExpressInfo(model);
                        }
                        else if (teamModel.Delivery == "pickup")
                        {
                            initPickUp(teamModel);
                        }
                    }
                    #region

                    else
                    {

                        // When the team record is missing, the express panel is built as a
                        // fallback.
                        initExpressInfo(model);
                    }
                    #endregion
                }
            }
        }
        /// <summary>
        /// Builds a small table with the team's pickup address and phone for the ltPickUp literal.
        /// </summary>
        private void initPickUp(Maticsoft.Model.Team mTeam)
        {

            StringBuilder strWrite = new StringBuilder();
            strWrite.Append("<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\" class=\"data-table\">");
            strWrite.Append("<tr>");
            strWrite.Append("<th>自取：</th>");
            strWrite.Append("<td class=\"other-coupon\"></td>");
            strWrite.Append("</tr>");
            strWrite.Append(" <tr>");
            strWrite.Append("<th>取货地址：</th>");
            strWrite.Append("<td>" + mTeam.Address + "</td>");
            strWrite.Append("</tr>");
            strWrite.Append(" <tr>");
            strWrite.Append("<th>联系电话：</th>");
            strWrite.Append("<td>" + mTeam.Mobile + "</td>");
            strWrite.Append("</tr>");
            strWrite.Append("</table>");
            ltPickUp.Text = strWrite.ToString();
        }
        /// <summary>
        /// Builds the delivery table. It shows the courier name and tracking number when Express_id
        /// is positive, and a waiting message otherwise. Then comes the Order.Getxml block,
        /// followed by the recipient name, address and mobile rows.
        /// </summary>
        private void initExpressInfo(Maticsoft.Model.Order mOrder)
        {
            StringBuilder strWrite = new StringBuilder();
            strWrite.Append("<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\" class=\"data-table\">");
            strWrite.Append(" <tr>");
            strWrite.Append(" <th>快递：</th>");
            strWrite.Append("");
            if (mOrder.Express_id > 0)
            {
                Maticsoft.BLL.Category categoryBll = new Maticsoft.BLL.Category();
                // Courier names come from Category rows in the express zone with this id. If no
                // row has a name, no cell follows the th.
                DataSet expressname_ds = categoryBll.GetList(" Zone='express' and id=" + mOrder.Express_id);
                if (expressname_ds.Tables.Count > 0)
                {
                    if (expressname_ds.Tables[0].Rows.Count > 0)
                    {
                        if (expressname_ds.Tables[0].Rows[0]["name"] != null && expressname_ds.Tables[0].Rows[0]["name"].ToString() != "")
                        {
                            strWrite.Append("<td>" + expressname_ds.Tables[0].Rows[0]["name"].ToString() + "：" + mOrder.Express_no + "</td>");
                        }
                    }
                }
            }
            else
            { strWrite.Append(" <td class=\"other-coupon\">请耐心等待发货</td>"); }
            strWrite.Append("</tr>");
            // The courier is looked up again so its Ename and the tracking number can be passed to
            // Order.Getxml. The result is appended between the courier row and the recipient rows.
            if (mOrder.Express_id > 0)
            {
                Maticsoft.BLL.Category categoryBll = new Maticsoft.BLL.Category();
                DataSet expressname_ds = categoryBll.GetList(" Zone='express' and id=" + mOrder.Express_id);
                if (expressname_ds.Tables[0].Rows.Count > 0)
                {
                    strWrite.Append(Maticsoft.BLL.Order.Getxml(expressname_ds.Tables[0].Rows[0]["Ename"].ToString(), mOrder.Express_no, "0"));
                }
            }
            strWrite.Append("<tr>");
            strWrite.Append(" <th>收件人：</th>");
            strWrite.Append("<td>" + mOrder.Realname + "</td>");
            strWrite.Append(" </tr>");
            strWrite.Append("<tr>");
            strWrite.Append("<th>收件地址：</th>");
            strWrite.Append("<td>" + mOrder.Address + "</td>");
            strWrite.Append("</tr>");
            strWrite.Append("<tr>");
            strWrite.Append(" <th>手机号码：</th>");
            strWrite.Append("<td>" + mOrder.Mobile + "</td>");
            strWrite.Append("</tr>");
            strWrite.Append("</table>");
            ltExpressInfo.Text = strWrite.ToString();
        }
        /// <summary>
        /// Reloads the team by strTeamID and passes its Now_number and Min_number to Team.istuan.
        /// When that returns true, each coupon of this order is listed as id - secret. Otherwise a
        /// note is shown instead.
        /// </summary>
        private void initCoupon()
        {
            StringBuilder strWrite = new StringBuilder();
            strWrite.Append("<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\" class=\"data-table\">");
            strWrite.Append("<tr>");
            strWrite.Append(" <th>优惠券：</th>");
            Maticsoft.BLL.Team bll = new Maticsoft.BLL.Team();
            Maticsoft.Model.Team model = bll.GetModel(Convert.ToInt32(strTeamID));
            if (Maticsoft.BLL.Team.istuan(model.Now_number, model.Min_number))
            {

                Maticsoft.BLL.Coupon Couponbll = new Maticsoft.BLL.Coupon();
                // strOrderID was checked as numeric in OnLoad, and it goes into the filter
                // unquoted.
                DataSet Coupon_ds = Couponbll.GetList(" Order_id=" + strOrderID);
                strWrite.Append("<td class=\"other-coupon\">");
                if (Coupon_ds.Tables.Count > 0)
                {
                    if (Coupon_ds.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < Coupon_ds.Tables[0].Rows.Count; i++)
                        {
                            DataRow dr = Coupon_ds.Tables[0].Rows[i];
                            strWrite.Append("<p>" + dr["Id"] + " - " + dr["Secret"] + "</p>");
                        }
                    }
                }
                strWrite.Append("</td>");
                strWrite.Append("</tr>");
            }
            else
            {
                strWrite.Append("<td class=\"other-coupon\">");
                strWrite.Append(ASSystem.Couponname + "将在团购成功后，由系统自动发放</td>");
                strWrite.Append("</td>");
                strWrite.Append("</tr>");
            }
            strWrite.Append("<tr>");
            strWrite.Append(" <th>使用方法：</th>");
            // The usage row is added in both cases and names the coupon through
            // ASSystem.Couponname.
            strWrite.Append(" <td>至商家消费时，请出示" + ASSystem.Couponname + "，配合商家验证券的编号及密码</td>");
            strWrite.Append("</tr>");
            strWrite.Append("</table>");
            ltCoupon.Text = strWrite.ToString();
        }
        /// <summary>
        /// Builds the summary row for paid orders: the order's Origin with the currency and a fixed
        /// success status. The empty cells pad the row to seven columns.
        /// </summary>
        private void initStateInfo(Maticsoft.Model.Order mOrder)
        {
            StringBuilder strWrite = new StringBuilder();
            strWrite.Append("<tr>");
            strWrite.Append(" <td class=\"left\"></td>");
            strWrite.Append("<td></td>");
            strWrite.Append("<td></td>");
            strWrite.Append("<td></td>");
            strWrite.Append("<td></td>");
            strWrite.Append("<td class=\"total\"><span class=\"money\">" + strCurrency + "</span>" + mOrder.Origin.ToString() + "</td>");
            strWrite.Append("<td class=\"status\">交易成功</td>");
            strWrite.Append("</tr>");
            ltState.Text = strWrite.ToString();

        }
        /// <summary>
        /// Reloads the order by id and renders the fare as a line item, fare x 1 = fare, in the
        /// same seven columns.
        /// </summary>
        private void initExpress(int orderId)
        {
            StringBuilder strWrite = new StringBuilder();
            Maticsoft.BLL.Order bll = new Maticsoft.BLL.Order();
            Maticsoft.Model.Order model = bll.GetModel(orderId);
            strWrite.Append("<tr>");
            strWrite.Append("<td class=\"left\">快递</td>");
            strWrite.Append("<td>" + model.Fare.ToString() + "</td>");
            strWrite.Append("<td>x</td>");
            strWrite.Append("<td>1</td>");
            strWrite.Append("<td>=</td>");
            strWrite.Append("<td class=\"total\"><span class=\"money\">" + strCurrency + "</span>" + model.Fare.ToString() + "</td>");
            strWrite.Append("<td class=\"status\">-</td>");
            strWrite.Append("</tr>");
            ltExpress.Text = strWrite.ToString();
        }
        /// <summary>
        /// Renders the voucher as a line item, credit x 1 = credit. The status reads as used when
        /// consume is Y in either case, and shows a dash otherwise.
        /// </summary>
        private void initCard(string cardId)
        {
            StringBuilder strWrite = new StringBuilder();
            Maticsoft.BLL.Card bll = new Maticsoft.BLL.Card();
            Maticsoft.Model.Card model = bll.GetModel(cardId);
            strWrite.Append("<tr>");
            strWrite.Append(" <td class=\"left\">代金券：" + cardId + "</td>");
            strWrite.Append("<td>" + model.Credit + "</td>");
            strWrite.Append("<td>x</td>");
            strWrite.Append("<td>1</td>");
            strWrite.Append("<td>=</td>");
            strWrite.Append("<td class=\"total\"><span class=\"money\">" + strCurrency + "</span>" + model.Credit + "</td>");
            if (model.consume.ToUpper() == "Y")
            {
                strWrite.Append("<td class=\"status\">已使用</td>");
            }
            else
            {
                strWrite.Append("<td class=\"status\">-</td>");
            }
            strWrite.Append("</tr>");
            ltCard.Text = strWrite.ToString();

        }
    }
}
