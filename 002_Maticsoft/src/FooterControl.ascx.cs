using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Maticsoft.Model;
using Maticsoft.BLL;

public class UserControls_FooterControl : Maticsoft.Web.BaseUserControl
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
        if (ASSystem != null)
        {
            abbreviation = ASSystem.abbreviation;
            footlogo = ASSystem.Footlogo;
            sitename = ASSystem.sitename;
            icp = ASSystem.Icp;
            statcode = ASSystem.Statcode;
        }
    }
}
