using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Maticsoft.Model;
using Maticsoft.BLL;
using Maticsoft.BLL.Tools;

namespace Maticsoft.Web.UserControls
{
    public class blockothersseconds : Maticsoft.Web.BaseUserControl
    {
        protected List<Maticsoft.Model.Team> otherteams = new List<Maticsoft.Model.Team>();
        protected int i = 1;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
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
                    filterString = filterString + "  and Team_type='seconds' and id<>" + teamid + " and Begin_time<='" + DateTime.Now.ToString() + "' and end_time>='" + DateTime.Now.ToString() + "' and((Max_number>0 and Now_number<Max_number) or(Max_number=0))";
                    System.Data.DataTable tablelist = Maticsoft.DBUtility.DbHelperSQL.SelectByFilter("*", "", "", "(select top " + othercount + " * from team where " + filterString + " order by  sort_order desc,id asc ) as t1");
                    Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
                    otherteams = teambll.DataTableToList(tablelist);

                }
            }

        }
    }
}
