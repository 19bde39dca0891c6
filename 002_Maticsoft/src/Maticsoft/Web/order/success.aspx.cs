/*
 * Shows the result page after a payment. The id query value names a pay record, and when that
 * record points at an order, the order, the user and the team id are loaded for the markup. type
 * reports the outcome: 0 with no id or no pay record, 1 with a linked order, and 2 with a pay
 * record lacking a positive Order_id. GetTeam renders the purchased titles as links, either for
 * one team or for each detail row of the order.
 */
using System;
using Maticsoft.Model;
using Maticsoft.DBUtility;
using System.Collections.Generic;
namespace Maticsoft.Web.order
{
    public class success : FBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected System.Web.UI.WebControls.HiddenField hidorderid;
        protected UserControls_CFooterControl CFooterControl1;

        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
        public Maticsoft.Model.Order ordermodel = new Maticsoft.Model.Order();
        public Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();

        protected int type = 0;

        public string teamid;

        public List<Maticsoft.Model.orderdetail> detaillist = new List<Maticsoft.Model.orderdetail>();
        public Maticsoft.BLL.orderdetail detailbll = new BLL.orderdetail();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string orderid = Utils.Helper.GetString(Request["id"], string.Empty);
            if (orderid != string.Empty)
            {
                BLL.Pay paybll = new BLL.Pay();
                Pay model = paybll.GetModel(orderid);
                if (model != null)
                {
                    if (model.Order_id > 0)
                    {
                        // Getorder reads the order id back from this hidden field rather than from
                        // its parameter, so the field must be set first.
                        hidorderid.Value = model.Order_id.ToString();
                            Getorder(model.Order_id.ToString());

                            type = 1;
                        
                    }
                    else
                    {
                        type = 2;
                    }


                }
            }
        }

        public void Getorder(string orderid)
        {
            usermodel = userbll.Getusername(UserName);
            ordermodel = orderbll.GetModel(Convert.ToInt32(hidorderid.Value));
            string payment = ordermodel.Pay_id;
            teamid = ordermodel.Team_id.ToString();

        }
        /// <summary>
        /// 获取项目名称
        /// </summary>
        /// <param name="id"></param>
        public string GetTeam(string id, int orderid)
        {



            string teamtitle = "";
            Maticsoft.BLL.Team teamBll = new Maticsoft.BLL.Team();
            // Convert.ToInt32 throws on a non-numeric id. When the team exists, a single link with
            // its title is returned.
            Maticsoft.Model.Team team = teamBll.GetModel(Convert.ToInt32(id));
            if (team != null)
            {

                teamtitle = "<a href='/team.aspx?id=" + team.Id + "'>" + team.Title + "</a>";
            }
            else
            {
                // Without a team, each detail row of the order gives a numbered link. For example,
                // two rows yield '1:' plus the first title and '2:' plus the second, each on its
                // own line, and a row whose team is missing keeps only its number.
                detaillist = detailbll.Searchorderdetail(orderid);
                if (detaillist != null)
                {
                    int i = 0;
                    foreach (Maticsoft.Model.orderdetail item in detaillist)
                    {
                        i++;
                        teamtitle = teamtitle + "<u><a href='/team.aspx?id=" + item.Teamid + "'>" + i + ":";
                        teamtitle += teamBll.GetModel(item.Teamid) == null ? "" : teamBll.GetModel(item.Teamid).Title;
                        teamtitle += "</a><br></u>";

                    }

                }
                else
                {
                    teamtitle = "";
                }
            }

            return teamtitle;

        }
    }
}
