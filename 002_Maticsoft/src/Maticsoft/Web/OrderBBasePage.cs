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

            DataRowView r = (DataRowView)order_user_Category;
            string result = "快递";
            if (r["express"].ToString() == "N")
            {
                result = "优惠券";
            }
            else
            {
                if (r["state"].ToString() == "pay")
                {
                    if (r["Category_name"].ToString() != string.Empty)
                    {
                        result += "<br>" + r["Category_name"];
                    }
                    if (r["express_no"].ToString() != string.Empty)
                    {
                        result += "<br>" + r["express_no"];
                    }
                    if (r["express_xx"].ToString() != string.Empty)
                        result += "<br>" + r["express_xx"];
                }
            }
            return result;
        }
    }
}
