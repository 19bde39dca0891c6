/*
 * Shows one user's profile with an expense count and total, and on POST changes that user's
 * balance by an entered amount. A GET with Id fills the page controls through setContent, which
 * also stores the id in a hidden field. A POST validates "inputmoeny" and passes it to inputMoney.
 * inputMoney adds it to Money, records an income flow, sets a success message and redirects back
 * to the referring page.
 */
namespace Maticsoft.Web.WebPage.ajaxPage
{
    using Maticsoft.BLL;
    using Maticsoft.Model;
    using System;
    using System.Text;
    using System.Web.UI.HtmlControls;
    using Utils;

    public class Ajax_user : SystemBBasePage
    {
        protected HtmlGenericControl user_address;
        protected HtmlGenericControl user_constcount;
        protected HtmlGenericControl user_cost;
        protected HtmlGenericControl user_email;
        protected HtmlGenericControl user_ip;
        protected HtmlGenericControl user_mobile;
        protected HtmlGenericControl user_money;
        protected HtmlGenericControl user_realname;
        protected HtmlGenericControl user_score;
        protected HtmlInputHidden user_Id;
        protected HtmlGenericControl user_username;
        protected HtmlGenericControl user_zipcode;
        private Maticsoft.BLL.UserInfo userInfos = new Maticsoft.BLL.UserInfo();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (base.Request.QueryString["Id"] != null)
            {
                this.setContent(int.Parse(base.Request.QueryString["Id"].ToString()));
            }
            // A value rejected by IsNumeric gets a second check through Convert.ToDecimal, so
            // "12.5" passes. A value that fails both sets an error and redirects back.
            if (base.Request.HttpMethod == "POST")
            {
                string strMoney = base.Request["inputmoeny"].ToString();
                if (!this.IsNumeric(strMoney))
                {
                    try
                    {
                        Convert.ToDecimal(strMoney);
                    }
                    catch
                    {
                        base.SetError("充值失败！输入的不是数值");
                        base.Response.Redirect(this.Page.Request.UrlReferrer.AbsoluteUri);
                        base.Response.End();
                        return;
                    }
                }
                decimal amount = Helper.GetDecimal(base.Request["inputmoeny"], 0M);
                // The user id comes from the hidden field, which setContent filled when the page
                // was shown.
                this.inputMoney(int.Parse(this.user_Id.Value), amount);
            }
        }

        private void inputMoney(int uid, decimal money)
        {
            Maticsoft.Model.UserInfo model = this.userInfos.GetModel(uid);
            // A negative amount lowers the balance. The flow is still recorded with direction
            // "income" and the signed amount.
            model.Money += money;
            this.userInfos.Update(model);
            Maticsoft.BLL.Flow flowBll = new Maticsoft.BLL.Flow();
            Maticsoft.Model.Flow flow = new Maticsoft.Model.Flow();
            flow.Action = "store";
            flow.Admin_id = this.ASUser.Id;
            flow.Create_time = DateTime.Now;
            flow.Detail_id = "0";
            flow.Direction = "income";
            flow.Money = money;
            flow.User_id = uid;
            flowBll.Add(flow);
            // A negative amount is detected by the '-' in its text, and the sign is dropped for
            // the message. For example, -50 reports a deduction of 50.
            if (money.ToString().IndexOf('-') >= 0)
            {
                money = decimal.Parse(money.ToString().Substring(1));
                base.SetSuccess(model.Username + "减去金额成功！减去金额为" + this.ASSystemArr["Currency"] + money);
            }
            else
            {
                base.SetSuccess(model.Username + "充值成功！充值金额为" + this.ASSystemArr["Currency"] + money);
            }
            base.Response.Redirect(this.Page.Request.UrlReferrer.AbsoluteUri);
            base.Response.End();
        }

        /// <summary>
        /// Returns false for null or empty input. If a '-' appears anywhere, the first character is
        /// dropped, so "-12" passes and "1-2" fails. The remaining bytes must all be ASCII digits
        /// 0x30 to 0x39, and non-ASCII characters encode as '?' and fail.
        /// </summary>
        public bool IsNumeric(string str)
        {
            if ((str == null) || (str.Length == 0))
            {
                return false;
            }
            if (str.IndexOf('-') >= 0)
            {
                str = str.Substring(1);
            }
            foreach (byte charCode in new ASCIIEncoding().GetBytes(str))
            {
                if ((charCode < 0x30) || (charCode > 0x39))
                {
                    return false;
                }
            }
            return true;
        }

        private void setContent(int id)
        {
            Maticsoft.BLL.UserInfo userBll = new Maticsoft.BLL.UserInfo();
            Maticsoft.BLL.Flow flowBll = new Maticsoft.BLL.Flow();
            Maticsoft.Model.UserInfo model = userBll.GetModel(id);
            this.user_Id.Value = model.Id.ToString();
            this.user_email.InnerText = model.Email;
            this.user_username.InnerText = model.Username;
            this.user_realname.InnerText = model.Realname;
            this.user_mobile.InnerText = model.Mobile;
            this.user_zipcode.InnerText = model.Zipcode;
            this.user_address.InnerText = model.Address;
            this.user_ip.InnerText = model.IP;
            this.user_money.InnerText = model.Money.ToString();
            this.user_score.InnerText = model.Score.ToString();
            // The expense flows are fetched twice, once to count them and once to sum their Money
            // into the total cost shown.
            this.user_constcount.InnerText = flowBll.GetModelList("User_id=" + id + " and Direction='expense'").Count.ToString();
            decimal cost = 0M;
            foreach (Maticsoft.Model.Flow flow in flowBll.GetModelList("User_id=" + id + " and Direction='expense'"))
            {
                cost += flow.Money;
            }
            this.user_cost.InnerText = cost.ToString();
        }
    }
}
