/*
 * Fills the footer's fields from the site settings in ASSystem, when present, and loads friend
 * links from the Friendlink table into two lists, split by whether the Logo column is empty. These
 * protected fields keep their empty defaults when ASSystem is null.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Maticsoft.DBUtility;


public partial class UserControls_CFooterControl : Maticsoft.Web.BaseUserControl
{
    protected string abbreviation = string.Empty;
    protected string footlogo = string.Empty;
    protected List<Maticsoft.Model.Friendlink> piclinks = new List<Maticsoft.Model.Friendlink>();
    protected List<Maticsoft.Model.Friendlink> textlinks = new List<Maticsoft.Model.Friendlink>();
    protected string sitename = string.Empty;
    protected string icp = string.Empty;
    protected string statcode = string.Empty;

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        if (this.ASSystem != null)
        {
            this.abbreviation = this.ASSystem.abbreviation;
            this.footlogo = this.ASSystem.Footlogo;
            this.sitename = this.ASSystem.sitename;
            this.icp = this.ASSystem.Icp;
            this.statcode = this.ASSystem.Statcode;
        }
        Maticsoft.BLL.Friendlink bll = new Maticsoft.BLL.Friendlink();
        // Rows with a null or empty Logo become text links and all others picture links; both
        // lists sort by sort_order descending, then by id ascending for ties.
        this.textlinks = bll.DataTableToList(DbHelperSQL.SelectByFilter("*", "(Logo is null or logo='')", "sort_order desc,id asc", "Friendlink"));
        this.piclinks = bll.DataTableToList(DbHelperSQL.SelectByFilter("*", "(Logo is not null and logo<>'')", "sort_order desc,id asc", "Friendlink"));


    }


}
