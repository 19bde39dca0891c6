/*
 * User control that exposes a team's properties as a NameValueCollection for its markup.
 * UpdateView stores the team and converts it; OnLoad converts t again, so the team stored before
 * load is what the markup sees.
 */
using System;
using System.Web;
using System.Collections.Specialized;

namespace Maticsoft.Web.UserControls
{
    public partial class blockshare : BaseUserControl
    {
        protected NameValueCollection myteam = new NameValueCollection();
        protected Maticsoft.Model.Team t = null;

        protected override void OnLoad(EventArgs e)
        {            
            base.OnLoad(e);
            myteam = Utils.Helper.GetObjectProtery(t);
        }

        public void UpdateView(Maticsoft.Model.Team team)
        {
            t = team;
            myteam = Utils.Helper.GetObjectProtery(team);
        }
    }
}
