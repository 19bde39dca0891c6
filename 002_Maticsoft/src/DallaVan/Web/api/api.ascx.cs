/*
 * Queries the group-buy teams that are live right now, stores the result in teamtable and returns
 * it. Each row joins the team with its city name, its group category name and its partner's title,
 * homepage, contact, phone, address and location, with the latest Begin_time first.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using Maticsoft.BLL;
using Maticsoft.DBUtility;
using Maticsoft.Model;
using Utils;
namespace DallaVan.Web.api
{
    public partial class api : Maticsoft.Web.FBasePage
    {
        /// <summary>
        /// Holds whatever the last GetTeams call returned and stays an empty table until then.
        /// </summary>
        protected DataTable teamtable = new DataTable();

        protected string allcity = "全国";
       
		 public DataTable GetTeams()
        {
            // A team qualifies when the current time lies between Begin_time and End_time
            // inclusive, its type is normal, and either Max_number is 0 or Now_number is still
            // below it; for example, Max_number 50 with Now_number 50 is left out.
            return this.teamtable = DbHelperSQL.SelectByFilter("*", string.Empty,"Begin_time desc",  "(select t2.*,title,homepage,Contact,Phone,Address,location from " +
                "(select t1.*,Category.Name as groupname from" +
                "(select Team.Id as teamid,Category.Name as cityname,Team.Product as productname,Team.Image," +
                "team.Partner_id,Team.Begin_time,Team.End_time,Team.Market_price,Team.Team_price,Team.Now_number,Per_number,Min_number," +
                "Team.Summary,Team.Detail,Team.Group_id from Team left join Category on(Team.City_id=Category.Id) where Team.Begin_time<='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'<=Team.End_time and Team.Team_type='normal' and" +
                " ((Team.Max_number>0 and Team.Now_number<Team.Max_number)or(Team.Max_number=0)))  t1 left join Category on(t1.Group_id=Category.Id))" +
                " as t2 left join partner on t2.Partner_id=partner.id) t3");
         }
    }
}
