/*
 * A user control that carries a public value field and a Select string backed by _Select; its
 * OnLoad step only hands on to the base UserControl load.
 */
using System;
using System.Data.SqlClient;
using Utils;
using Maticsoft.DBUtility;
using Maticsoft.BLL;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Maticsoft.Web.WebPage.UserControls
{
    public class SheZhi : System.Web.UI.UserControl
    {
        public string value;
        private string _Select;
        public string Select
        {
            get { return _Select; }
            set { _Select = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        } 
    } 
}
