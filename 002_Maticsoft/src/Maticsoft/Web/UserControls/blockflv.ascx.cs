/*
 * A user control that holds the Team handed to it so its markup can render from it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Maticsoft.BLL;
using Utils;

namespace Maticsoft.Web.UserControls
{
    public class blockflv : BaseUserControl
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
           
        }

        /// <summary>
        /// Stays null until UpdateView is called; markup reading it must be able to handle null.
        /// </summary>
        protected Maticsoft.Model.Team team = null;
        public void UpdateView(Maticsoft.Model.Team _team)
        {
            this.team = _team;

        }
       
        

        }
    }
