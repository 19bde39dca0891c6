/*
 * Guards order pages by the same check on BasePage.order after the base load. It also gives their
 * views GetOrderExpress, which turns a bound order row into the text of its delivery cell.
 */
using System;
using System.Data;
namespace Maticsoft.Web
{
    public class OrderBBasePage : BBasepage
    {

        protected override void OnLoad(EventArgs e)
        {

            base.OnLoad(e);
            if (!CheckUserAuth(BasePage.order) && !IsSupper)
            {
                SetError("没有权限进行此操作");
                SetRefer();
                Response.Redirect(Utils.WebSiteHelper.GetReferUrl());
                Response.End();
            }

        }
        /// <summary>
        /// 取得快递选项

        /// </summary>
        /// <param name="order_user_Category"></param>
        /// <returns></returns>
        public string GetOrderExpress(object order_user_Category)
        {

            // The argument must be a DataRowView with express, state, Category_name, express_no
            // and express_xx columns; any other object fails the cast.
            DataRowView row = (DataRowView)order_user_Category;
            string result = "快递";
            // An express value of N yields only the coupon label. Otherwise the express label gets
            // one more <br>-separated line for each non-empty carrier name, number and note, and
            // only when state is pay.
            if (row["express"].ToString() == "N")
            {
                result = "优惠券";
            }
            else
            {
                if (row["state"].ToString() == "pay")
                {
                    if (row["Category_name"].ToString() != string.Empty)
                    {
                        result += "<br>" + row["Category_name"];
                    }
                    if (row["express_no"].ToString() != string.Empty)
                    {
                        result += "<br>" + row["express_no"];
                    }
                    if (row["express_xx"].ToString() != string.Empty)
                        result += "<br>" + row["express_xx"];
                }
            }
            return result;
        }
    }
}
