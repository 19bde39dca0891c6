using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Collections.Specialized;
using Utils;

namespace Maticsoft.Web.UserControls
{
    public partial class blocksidebulletin : BaseUserControl
    {
        protected NameValueCollection citynotice = new NameValueCollection();
        protected System.Collections.Specialized.NameValueCollection city = new System.Collections.Specialized.NameValueCollection();
        #region on load
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (ASSystem != null)
            {
                citynotice = WebSiteHelper.BulletinJsonToList(ASSystem.bulletin);
            }
            city = Utils.Helper.GetObjectProtery(CurrentCity);
        }
        #endregion
    }
}
