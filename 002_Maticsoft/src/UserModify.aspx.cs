/*
 * Lets an administrator edit one user record. The first request reads the id from the query string
 * into view state, redirecting to Users.aspx when the parameter is absent, and fills the inputs
 * from the matching user. Submitting loads that user again, overwrites its fields from the inputs,
 * saves it, and redirects to the same URL. The ID property keeps the id in ViewState so that it
 * survives the postback.
 */
using System;
using System.Collections.Specialized;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Common;
using Maticsoft.Web.password;
using Maticsoft.Web.PageIndex;

/// <summary>
/// 用户修改管理
/// </summary>
public class WebPage_User_Bianji : Maticsoft.Web.SystemBBasePage
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected DallaVan.Web.WebPage.UserControls.YongHu YongHu11;
    protected System.Web.UI.HtmlControls.HtmlInputHidden Hidden1;
    protected System.Web.UI.HtmlControls.HtmlInputText email;
    protected System.Web.UI.HtmlControls.HtmlInputText username;
    protected System.Web.UI.HtmlControls.HtmlInputText realname;
    protected System.Web.UI.HtmlControls.HtmlInputText qq;
    protected System.Web.UI.HtmlControls.HtmlInputText password;
    protected System.Web.UI.HtmlControls.HtmlInputText zipcode;
    protected System.Web.UI.HtmlControls.HtmlInputText address;
    protected System.Web.UI.HtmlControls.HtmlInputText mobile;
    protected System.Web.UI.HtmlControls.HtmlInputText secret;
    protected System.Web.UI.HtmlControls.HtmlInputText manager;
    protected System.Web.UI.HtmlControls.HtmlGenericControl SPAN1;
    protected System.Web.UI.HtmlControls.HtmlInputSubmit submit;
    protected UserControls_FooterControl FooterControl1;

    #region 变量
    protected NameValueCollection curUser = new NameValueCollection();
    /// <summary>
    /// 用户IDtem
    /// </summary>
    private int ID
    {
        get
        {
            // Reading ID before any value is stored throws, because the ViewState entry is null.
            // ID must therefore be set on the first request.
            return Convert.ToInt32(ViewState["_ID"].ToString());
        }
        set
        {
            ViewState["_ID"] = value;
        }
    }
    #endregion
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "user";
        if (!IsPostBack)
        {
            if (Request.QueryString["id"] != null)
            {
                if (Request.QueryString["id"].ToString() != "")
                {
                    ID = Convert.ToInt32(Request.QueryString["id"].ToString());
                }
                else
                {
                    // An empty id becomes -1, which skips loading and leaves the form blank.
                    ID = -1;
                }
            }
            else
            {
                // Passing true ends the response, so nothing after this line runs for a request
                // without an id.
                Response.Redirect("Users.aspx", true);
            }
            if (ID > -1)
            {
                selectUser();
            }
        }
        
    }

    /// <summary>
    /// 更新用户
    /// </summary>
    private void updateUser()
    {
        Maticsoft.BLL.UserInfo bll = new Maticsoft.BLL.UserInfo();

        // Starting from the stored model keeps fields that are not on the form unchanged.
        Maticsoft.Model.UserInfo model=bll.GetModel(ID);
        model.Email = email.Value;
        model.Username = username.Value;
        model.Realname = realname.Value;
        model.Qq = qq.Value;
        // An empty password box keeps the stored password. Otherwise the new value is hashed with
        // PassWord.MD5, which adds no key, unlike the registration hash.
        if (password.Value != string.Empty) model.Password = PassWord.MD5(password.Value);
        model.Zipcode = zipcode.Value;
        model.Address = address.Value;
        model.Mobile = mobile.Value;
        model.Secret = secret.Value;
        model.Manager = manager.Value;

        bll.Update(model);
        SetSuccess("修改用户信息成功");
        // Redirecting to the same URL makes the next view a fresh GET that reloads the saved
        // values.
        Response.Redirect(Request.Url.AbsoluteUri);
        Response.End();
    }

    /// <summary>
    /// 选择用户
    /// </summary>
    private void selectUser()
    {
        Maticsoft.BLL.UserInfo bll = new Maticsoft.BLL.UserInfo();
        // Assigns the inputs from each match. With one user matching the id the loop runs once,
        // and with none the inputs stay empty.
        foreach(Maticsoft.Model.UserInfo item in bll.GetModelList("id=" + ID))
        {
            // curUser is filled from the user model through GetObjectProtery.
            curUser = Utils.Helper.GetObjectProtery(item);
            email.Value = item.Email;
            username.Value = item.Username;
            realname.Value = item.Realname;
            qq.Value = item.Qq;
            zipcode.Value = item.Zipcode;
            address.Value = item.Address;
            mobile.Value = item.Mobile;
            secret.Value = item.Secret;
            manager.Value =item.Manager;
        }
    }

    protected void submit_ServerClick(object sender, EventArgs e)
    {
        updateUser();
    }
    protected void zipcode_ServerChange(object sender, EventArgs e)
    {

    }
}
