/*
 * Home page that chooses which page to render as its content: with no current team it loads the
 * subscribe page, otherwise the single-team view, or, when Needmoretuan is 1 and SystemConfig
 * returns settings, one of two multi-team pages chosen by the moretuan key.
 */
using System;
using System.Collections.Specialized;


namespace Maticsoft.Web
{
    public partial class Index : FBasePage
    {        
        protected override void OnLoad(EventArgs e)
        {
            GetRedirect();
            base.OnLoad(e);
            string strDayOfWeek = DateTime.Now.DayOfWeek.ToString();
        }


        private NameValueCollection _system = new NameValueCollection();
        public SystemConfig sysmodel = new SystemConfig();

        protected string output()
        {
            if (CurrentTeam != null)
            {
                // Only a Needmoretuan value of exactly 1 reads the site settings; any other value
                // goes straight to team_view.aspx.
                if (ASSystem.Needmoretuan==1 )
                {
                    _system = sysmodel.GetSystem();
                    if (_system != null)
                    {
                        // A moretuan value of the string 1 selects treemore2.aspx; any other
                        // value, including a missing key, selects tuanmore.aspx.
                        if (_system["moretuan"] == "1")
                        {
                            return Utils.WebSiteHelper.LoadPageString("~/UserControls/treemore2.aspx");
                        }
                        else
                        {
                            return Utils.WebSiteHelper.LoadPageString("~/UserControls/tuanmore.aspx");
                        }
                    }
                    else
                    {
                        return Utils.WebSiteHelper.LoadPageString("~/UserControls/team_view.aspx");
                    }
                }
                else
                {
                    return Utils.WebSiteHelper.LoadPageString("~/UserControls/team_view.aspx");
                }

            }
            else
            {
                return Utils.WebSiteHelper.LoadPageString("~/subscribe.aspx");
            }


        }

    }
}
