/*
 * Marks one navigation item as current. The hosting page sets Select to a key before this
 * control's OnLoad runs. OnLoad then adds the class "dangqian" to the HtmlGenericControl whose key
 * matches. dallavan_sms_send does this from its own OnLoad, which works because ASP.NET loads the
 * page before its child controls. A null or unrecognised key leaves every item unmarked.
 */
using System;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Maticsoft.DBUtility;
using Maticsoft.Web.components;

public class UserControls_HeaderControl : Maticsoft.Web.BaseUserControl
{
    #region self select
    private string _Select;
    /// <summary>
    /// Key of the item to highlight, such as "index" or "fuwu"; it only takes effect if assigned
    /// before this control's OnLoad.
    /// </summary>
    public String Select
    {
        get
        {
            return _Select;
        }
        set
        {
            _Select = value;
        }
    }
    #endregion

    protected HtmlGenericControl index;
    protected HtmlGenericControl program;
    protected HtmlGenericControl order;
    protected HtmlGenericControl youhuiquan;
    protected HtmlGenericControl user;
    protected HtmlGenericControl shanghu;
    protected HtmlGenericControl yingxiao;
    protected HtmlGenericControl leibie;
    protected HtmlGenericControl diaocha;
    protected HtmlGenericControl shezhi;
    protected HtmlGenericControl tongji;
    protected HtmlGenericControl fuwu;

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        // The comparisons are exact and case-sensitive ("Fuwu" matches nothing), and the else-if
        // chain means at most one of the twelve items is marked.
        if (_Select == "index")
        {

            index.Attributes.Add("class", "dangqian");
        }
        else if (_Select == "program")
        {

            program.Attributes.Add("class", "dangqian");
        }
        else if (_Select == "order")
        {

            order.Attributes.Add("class", "dangqian");
        }
        else if (_Select == "youhuiquan")
        {

            youhuiquan.Attributes.Add("class", "dangqian");
        }
        else if (_Select == "user")
        {

            user.Attributes.Add("class", "dangqian");
        }
        else if (_Select == "shanghu")
        {

            shanghu.Attributes.Add("class", "dangqian");
        }
        else if (_Select == "yingxiao")
        {

            yingxiao.Attributes.Add("class", "dangqian");
        }
        else if (_Select == "leibie")
        {

            leibie.Attributes.Add("class", "dangqian");
        }
        else if (_Select == "diaocha")
        {

            diaocha.Attributes.Add("class", "dangqian");
        }
        else if (_Select == "shezhi")
        {

            shezhi.Attributes.Add("class", "dangqian");
        }
        else if (_Select == "tongji")
        {

            tongji.Attributes.Add("class", "dangqian");
        }
        else if (_Select == "fuwu")
        {

            fuwu.Attributes.Add("class", "dangqian");
        }
    }
}
