/*
 * Lets a partner view and edit their own account record, found by the id stored in the partnerid
 * cookie. On the first GET, initPage loads the record and copies each field into the form,
 * including the stored password, which is also kept in hfPwd. On submit the record is loaded
 * again, the form values are copied over it and Update saves it. A blank password box keeps the
 * hfPwd value. Otherwise both boxes must match, and the typed text with PassWordKey appended is
 * stored as an MD5 hash.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Maticsoft.Web.biz
{
    /// <summary>
    /// 商家信息设置
    /// </summary>
    public partial class settings : FBasePage
    {
        /// <summary>
        /// 页面初始化加载
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!Page.IsPostBack)
            {
                initPage();
                IncludeEditorJS();
            }
        }

        /// <summary>
        /// 读取商家信息
        /// </summary>
        private void initPage()
        {
            // Response.Redirect ends the response, so the parse below is reached only with a
            // non-empty cookie; a non-numeric value still makes int.Parse throw.
            if (GetCookie("partnerid") == null || GetCookie("partnerid") == "")
            {
                Response.Redirect("login.aspx");
            }
            string partnerid = GetCookie("partnerid").ToString();
            Maticsoft.BLL.Partner partnerbll = new Maticsoft.BLL.Partner();
            Maticsoft.Model.Partner partner = partnerbll.GetModel(int.Parse(partnerid));
            if (partner != null)
            {
                partnercreateusername.Value = partner.Username;
                settingspassword.Value = partner.Password;
                settingspasswordconfirm.Value = partner.Password;
                partnercreatetitle.Value = partner.Title;
                partnercreatehomepage.Value = partner.Homepage;
                partnercreatecontact.Value = partner.Contact;
                partnercreateaddress.Value = partner.Address;
                partnercreatephone.Value = partner.Phone;
                partnercreatemobile.Value = partner.Mobile;
                partnercreatelocation.Value = partner.Location;
                partnercreateother.Value = partner.Other;
                partnercreatebankname.Value = partner.Bank_name;
                partnercreatebankuser.Value = partner.Bank_user;
                partnercreatebankno.Value = partner.Bank_no;
                // hfPwd carries the stored password to the postback, where submit_ServerClick
                // falls back to it when the password box is left empty.
                hfPwd.Value = partner.Password;
            }
        }

        /// <summary>
        /// 保存商家信息
        /// </summary>
        protected void submit_ServerClick(object sender, EventArgs e)
        {
            Maticsoft.BLL.Partner partnerbll = new Maticsoft.BLL.Partner();
            Maticsoft.Model.Partner partner = new Maticsoft.Model.Partner();
            // Without the cookie, partner stays the blank model created above instead of being
            // loaded; only a null result from GetModel leads to the login redirect.
            if (GetCookie("partnerid") != null && GetCookie("partnerid").ToString() != "")
            {
                partner = partnerbll.GetModel(Convert.ToInt32(GetCookie("partnerid").ToString()));
            }
            if (partner != null)
            {
                if (settingspassword.Value == "")
                {
                    partner.Password = hfPwd.Value;
                }
                else
                {
                    if (settingspassword.Value != settingspasswordconfirm.Value)
                    {
                        SetError("两次密码不一样！");
                        // The redirect ends the response, so mismatched passwords save nothing.
                        Response.Redirect("settings.aspx");
                    }
                    else
                    {
                        // HashPasswordForStoringInConfigFile returns the hash as uppercase hex
                        // text, so the stored value is the hex digest of the typed password
                        // followed by PassWordKey.
                        partner.Password = FormsAuthentication.HashPasswordForStoringInConfigFile(settingspassword.Value + PassWordKey, "md5");
                    }
                }
                // A blank username keeps the stored one, while every field below is overwritten
                // even when its box is empty.
                if (partnercreateusername.Value != "")
                {
                    partner.Username = partnercreateusername.Value;
                }
                partner.Title = partnercreatetitle.Value;
                partner.Homepage = partnercreatehomepage.Value;
                partner.Contact = partnercreatecontact.Value;
                partner.Address = partnercreateaddress.Value;
                partner.Phone = partnercreatephone.Value;
                partner.Mobile = partnercreatemobile.Value;
                partner.Location = partnercreatelocation.Value;
                partner.Other = partnercreateother.Value;
                partner.Bank_name = partnercreatebankname.Value;
                partner.Bank_user = partnercreatebankuser.Value;
                partner.Bank_no = partnercreatebankno.Value;
                partnerbll.Update(partner);
                SetSuccess("修改信息成功！");
                Response.Redirect("settings.aspx");
            }
            else
            {
                Response.Redirect("login.aspx");
            }
        }
    }
}
