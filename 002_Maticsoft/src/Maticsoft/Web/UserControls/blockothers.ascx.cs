using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Specialized;
using Maticsoft.BLL;
using Maticsoft.Common;
namespace Maticsoft.Web.UserControls
{
    public class blockothers : Maticsoft.Web.BaseUserControl
    {
        protected string Currency;
        protected bool display;
        private NameValueCollection _system = new NameValueCollection();
        protected Maticsoft.BLL.System systemlist = new Maticsoft.BLL.System();
        protected Maticsoft.Model.System system = new Maticsoft.Model.System();
        private SystemConfig systemConfig = new SystemConfig();

        protected List<Maticsoft.Model.Team> otherteams = new List<Maticsoft.Model.Team>();
        protected int i = 1;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            celanTitle();
            getCurrency();
        }
        public void UpdateView(int teamid)
        {
            int othercount = 0;
            if (ASSystem != null)
            {
                othercount = ASSystem.Sideteam;

                if (othercount != 0)
                {
                    string filterString = " 1=1 ";
                    int cityId = 0;
                    if (CurrentCity != null)
                    {
                        cityId = CurrentCity.Id;
                        filterString = filterString + "  and (City_id=0 or  City_id=" + cityId + ")";
                    }
                    else
                    {
                        filterString = filterString + "  and City_id>=0";
                    }
                    filterString = filterString + "  and Team_type='normal' and id<>" + teamid + " and Begin_time<='" + DateTime.Now.ToString() + "' and end_time>='" + DateTime.Now.ToString() + "'";
                    System.Data.DataTable tablelist = Maticsoft.DBUtility.DbHelperSQL.SelectByFilter("*", "", "", "(select top " + othercount + " * from team where " + filterString + " order by  sort_order desc,id asc ) as t1");
                    Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
                    otherteams = teambll.DataTableToList(tablelist);

                }
            }

        }
        public void celanTitle()
        {
            _system = systemConfig.GetSystem();
            if (_system != null)
            {
                if (_system["displayTitle"] == "1")
                {
                    display = true;

                }
                else
                {
                    display = false;
                }
            }

        }
        public void getCurrency()
        {
            system = systemlist.GetModel(1);
            if (system != null && system.Currency != "")
            {
                Currency = system.Currency;
            }
            else
            {
                Currency = "￥";
            }
        }
    }
}
