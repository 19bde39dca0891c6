/*
 * Lets a buyer apply a voucher card to an unpaid order, and shows the voucher box only when the
 * order's team allows one. On a post whose submit is 确认使用, OnLoad checks the order's owner, state
 * and earlier voucher, then the card's partner and dates, then lowers the order's Origin and marks
 * the card consumed. Each outcome sets a message and redirects to the same URL, ending the
 * request. UpdateView is called separately with an order id; it fills the order and team
 * collections and sets Visible.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Utils;
using System.Collections.Specialized;

namespace Maticsoft.Web.UserControls
{
    public partial class blockcard : Maticsoft.Web.BaseUserControl
    {
        protected NameValueCollection system = new NameValueCollection();
        protected NameValueCollection team = new NameValueCollection();
        protected NameValueCollection order = new NameValueCollection();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            system = Utils.Helper.GetObjectProtery(this.ASSystem);
            if (Request["submit"] == "确认使用")
            {
                if (Request.Form["order_id"] != null && Request["cardcode"]!=null)
                {
                    int order_id = Utils.Helper.GetInt(Request.Form["order_id"], 0);
                    decimal card = Utils.Helper.GetDecimal(system["card"], 0);
                    string cardcode=Utils.Helper.GetString(Request.Form["cardcode"],string.Empty);
                    Maticsoft.BLL.Order orderBLL = new Maticsoft.BLL.Order();

                    Maticsoft.BLL.Card cardBLL = new Maticsoft.BLL.Card();
                    Maticsoft.Model.Card cardModel = cardBLL.GetModel(Request["cardcode"].ToString());

                    Maticsoft.Model.Order orderModel = orderBLL.GetModel(order_id);
                    // Proceeds only if the order exists, belongs to the signed-in user and is
                    // still unpay; otherwise nothing happens and the page renders normally.
                    if (orderModel != null && orderModel.User_id == AsUser.Id && orderModel.State == "unpay")
                    {
                        // An order with any Card amount already carries a voucher, so a second one
                        // is refused.
                        if (orderModel.Card > 0)
                        {
                            this.SetError("您已经使用过代金券了");
                            Response.Redirect(this.Request.Url.AbsoluteUri);
                            Response.End();
                            return;
                        }
                        Maticsoft.BLL.Team teamBLL = new Maticsoft.BLL.Team();
                        Maticsoft.Model.Team teamModel = teamBLL.GetModel(orderModel.Team_id);

                        Maticsoft.BLL.Card card1BLL = new Maticsoft.BLL.Card();
                        Maticsoft.Model.Card enteredCard = card1BLL.GetModel(cardcode);
                        //不存在的代金券
                        if (enteredCard == null)
                        {
                            this.SetError("您输入的代金券不存在");
                            Response.Redirect(this.Request.Url.AbsoluteUri);
                            Response.End();
                            return;
                        }
                        //商户不同
                        if (enteredCard.Partner_id != teamModel.Partner_id && enteredCard.Partner_id > 0)
                        {
                            this.SetError("您输入的代金券不存在");
                            Response.Redirect(this.Request.Url.AbsoluteUri);
                            Response.End();
                            return;
                        }

                        //不在有效期的代金券
                        if (enteredCard.Begin_time > DateTime.Now || enteredCard.End_time < DateTime.Now)
                        {
                            this.SetError("您输入的代金券已过期");
                            Response.Redirect(this.Request.Url.AbsoluteUri);
                            Response.End();
                            return;
                        }

                        // A consume value of Y marks a used card; any other value counts as
                        // unused.
                        if (enteredCard.consume != "Y")
                        {
                            // The discount is the smaller of the card credit and the team's
                            // per-order Card cap. For example, credit 20 and cap 10 give 10, so an
                            // Origin of 50 becomes 40, while an Origin of 8 becomes 0 rather than
                            // going negative.
                            decimal preferential = Math.Min(enteredCard.Credit, teamModel.Card);
                            orderModel.Card = preferential;

                            if (orderModel.Card >= orderModel.Origin)
                            {
                                orderModel.Origin = 0;
                            }
                            else
                            {
                                orderModel.Origin = orderModel.Origin - orderModel.Card;
                            }
                            // The order is saved before the card; the card row then records the
                            // team, partner and order and is set to Y, so the check above refuses
                            // it next time.
                            orderModel.Card_id = Request["cardcode"].ToString();
                            orderBLL.Update(orderModel);


                            cardModel.Team_id = teamModel.Id;
                            cardModel.Partner_id = teamModel.Partner_id;
                            cardModel.Order_id = orderModel.Id;
                            cardModel.consume = "Y";
                            cardBLL.Update(cardModel);



                            this.SetSuccess("代金券使用成功");
                            Response.Redirect(this.Request.Url.AbsoluteUri);
                            Response.End();


                        }
                        else
                        {
                            this.SetError("您输入的代金券已被使用，请输入其他代金券");
                            Response.Redirect(this.Request.Url.AbsoluteUri);
                            Response.End();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the view data for one order. A missing order gives team id 0, and the box is
        /// shown only when a team is found whose Card cap is above 0 and the order has no voucher
        /// yet.
        /// </summary>
        public void UpdateView(int orderid)
        {
            Maticsoft.BLL.Order orderBLL = new Maticsoft.BLL.Order();
            Maticsoft.Model.Order orderModel = orderBLL.GetModel(orderid);
            int team_id = 0;
            if (orderModel != null)
            {
                team_id = orderModel.Team_id;
            }
            this.order = Utils.Helper.GetObjectProtery(orderModel);
            Maticsoft.BLL.Team teamBLL = new Maticsoft.BLL.Team();
            Maticsoft.Model.Team teamModel = teamBLL.GetModel(team_id);
            if (teamModel != null)
            {
                if (teamModel.Card <= 0 || orderModel.Card > 0)
                {
                    this.Visible = false;
                }
                else
                {
                    this.Visible = true;
                }
            }
            else
            {
                this.Visible = false;
            }
            this.team = Utils.Helper.GetObjectProtery(teamModel);
        }
    }
}
