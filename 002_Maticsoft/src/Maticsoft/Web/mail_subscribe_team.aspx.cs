/*
 * Supplies the data for a subscription email about a deal. From the mailid and teamid request
 * values it loads the subscriber with its city category, and the team with its partner, turning
 * each model into a NameValueCollection field that the markup reads. Any part that is not
 * requested stays an empty collection, and today holds the current date as yyyy-MM-dd.
 */
using System;
using System.Collections.Specialized;

namespace Maticsoft.Web
{
    public partial class mail_subscribe_team : Maticsoft.Web.FBasePage
    {
         protected NameValueCollection mail = new NameValueCollection();
         protected NameValueCollection city = new NameValueCollection();
         protected NameValueCollection team = new NameValueCollection();
         protected NameValueCollection partner = new NameValueCollection();
         protected string today = DateTime.Now.ToString("yyyy-MM-dd");

         protected override void OnLoad(EventArgs e)
         {
             base.OnLoad(e);
             // 0 is passed as the fallback, and each section below runs only for an id above 0, so
             // missing ids leave the related collections empty.
             int mailid = Utils.Helper.GetInt(Request["mailid"], 0);
             int teamid = Utils.Helper.GetInt(Request["teamid"], 0);
             if (mailid > 0)
             {
                 //订阅
                 Maticsoft.BLL.Mailer bll = new Maticsoft.BLL.Mailer();
                 Maticsoft.Model.Mailer m = bll.GetModel(mailid);
                 mail = Utils.Helper.GetObjectProtery(m);

                 //分站
                 if (m.City_id > 0)
                 {
                     // Runs only for a positive City_id; otherwise city stays empty.
                     Maticsoft.BLL.Category cateBLL = new Maticsoft.BLL.Category();
                     Maticsoft.Model.Category cate = cateBLL.GetModel(m.City_id);
                     city = Utils.Helper.GetObjectProtery(cate);
                 }
             }

             if (teamid > 0)
             {                 
                 //团购
                 Maticsoft.BLL.Team bll = new Maticsoft.BLL.Team();
                 Maticsoft.Model.Team t = bll.GetModel(teamid);
                 team = Utils.Helper.GetObjectProtery(t);
                 // The partner is looked up only for a positive Partner_id; otherwise partner
                 // stays empty.
                 if (t.Partner_id > 0)
                 {
                     //商户
                     Maticsoft.BLL.Partner partnerBLL = new Maticsoft.BLL.Partner();
                     Maticsoft.Model.Partner p = partnerBLL.GetModel(t.Partner_id);
                     partner = Utils.Helper.GetObjectProtery(p);
                 }
                 
             }
             
         }
    }
}
