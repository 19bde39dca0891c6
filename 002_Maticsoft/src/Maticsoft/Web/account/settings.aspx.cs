using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Maticsoft.Web.account
{
    public partial class settings : FBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected DallaVan.Web.UserControls.MyWebside MyWebside1;
        protected System.Web.UI.HtmlControls.HtmlInputText emails;
        protected System.Web.UI.HtmlControls.HtmlImage avatar;
        protected System.Web.UI.HtmlControls.HtmlInputFile upload_image;
        protected System.Web.UI.HtmlControls.HtmlInputText username;
        protected System.Web.UI.HtmlControls.HtmlInputPassword password;
        protected System.Web.UI.HtmlControls.HtmlInputPassword passwordconfirm;
        protected System.Web.UI.HtmlControls.HtmlSelect gender;
        protected System.Web.UI.HtmlControls.HtmlInputText mobile;
        protected System.Web.UI.HtmlControls.HtmlInputText qq;
        protected System.Web.UI.HtmlControls.HtmlSelect city;
        protected System.Web.UI.HtmlControls.HtmlInputText realname;
        protected System.Web.UI.HtmlControls.HtmlInputText address;
        protected System.Web.UI.HtmlControls.HtmlInputText zipcode;
        protected System.Web.UI.WebControls.HiddenField hID;
        protected System.Web.UI.WebControls.HiddenField hPwd;
        protected System.Web.UI.HtmlControls.HtmlInputSubmit submit;
        protected System.Web.UI.WebControls.HiddenField hfManger;
        protected Maticsoft.Web.UserControls.blockcredit blockcredit1;
        protected Maticsoft.Web.UserControls.blockcredittip blockcredittip1;
        protected UserControls_CFooterControl CFooterControl1;

        public bool result = false;
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
        public string strCurrency = "";
        public string strMoney = "";
        //是否上传权限
        private bool fileok = false;
        #region on load
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);      
            this.MyWebside1.Select = "settings";
            if (!this.Page.IsPostBack)
            {
                initDropdown();                
                initPage();
                GetSystemInfo();
            }
        }
        #endregion
        /// <summary>
        /// 读城市
        /// </summary>
        private void initDropdown()
        {
            city.Items.Add(new ListItem("全部城市", "0"));
            DataTable dt = CityList;
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    city.Items.Add(new ListItem(dt.Rows[i]["Name"].ToString(), dt.Rows[i]["id"].ToString()));
                }
            }
        }
        #region 加载用户信息
        /// <summary>
        /// 加载用户信息
        /// </summary>
        private void initPage()
        {
            if (!this.Page.User.Identity.IsAuthenticated||this.Page.User.Identity.Name=="")
            {
                Response.Redirect("Login.aspx");
            }
            string userName = this.Page.User.Identity.Name;
            Maticsoft.BLL.UserInfo userBLL = new Maticsoft.BLL.UserInfo();
            string strWhere = "";
            strWhere = string.Format(" Username='{0}'", userName.Replace("'", "''"));

            DataSet ds = userBLL.GetList(strWhere);

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        emails.Value = ds.Tables[0].Rows[0]["Email"].ToString();
                        if (ds.Tables[0].Rows[0]["Avatar"] == null || ds.Tables[0].Rows[0]["Avatar"].ToString() == "")
                        {
                            avatar.Visible = false;
                        }
                        else
                        {
                            avatar.Src = ds.Tables[0].Rows[0]["Avatar"].ToString();
                        }
                        username.Value = ds.Tables[0].Rows[0]["Username"].ToString();
                        hPwd.Value = ds.Tables[0].Rows[0]["Password"].ToString();
                        password.Value = ds.Tables[0].Rows[0]["Password"].ToString();
                        passwordconfirm.Value = ds.Tables[0].Rows[0]["Password"].ToString();
                        qq.Value = ds.Tables[0].Rows[0]["Qq"].ToString();
                        realname.Value = ds.Tables[0].Rows[0]["Realname"].ToString();
                        zipcode.Value = ds.Tables[0].Rows[0]["Zipcode"].ToString();
                        address.Value = ds.Tables[0].Rows[0]["Address"].ToString();
                        mobile.Value = ds.Tables[0].Rows[0]["Mobile"].ToString();

                        hID.Value = ds.Tables[0].Rows[0]["id"].ToString();
                        hfManger.Value = ds.Tables[0].Rows[0]["Manager"].ToString();

                        if (ds.Tables[0].Rows[0]["Money"] == null || ds.Tables[0].Rows[0]["Money"].ToString() == "")
                        {
                            strMoney = "0";
                        }
                        else
                        {
                            strMoney = ds.Tables[0].Rows[0]["Money"].ToString();
                        }

                        if (ds.Tables[0].Rows[0]["Gender"] == null || ds.Tables[0].Rows[0]["Gender"].ToString() == "")
                        {
                            gender.Value = "M";
                        }
                        else
                        {
                            gender.Value = ds.Tables[0].Rows[0]["Gender"].ToString();
                        }


                        if (ds.Tables[0].Rows[0]["City_id"] == null || ds.Tables[0].Rows[0]["City_id"].ToString() == "")
                        {
                            city.Value = "2";
                        }
                        else
                        {
                            city.Value = ds.Tables[0].Rows[0]["City_id"].ToString();
                        }
                    }
                }
            }

        }
        /// <summary>
        /// 取系统参数
        /// </summary>
        private void GetSystemInfo()
        {
            string currency = "";
            Maticsoft.BLL.System bll = new Maticsoft.BLL.System();
            DataSet ds = bll.GetList("");

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        currency = ds.Tables[0].Rows[0]["Currency"].ToString();
                    }
                }
            }
        }
        #endregion
        #region 提交注册

        /// <summary>
        /// 提交注册
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void submit_ServerClick(object sender, EventArgs e)
        {
            if (!this.Page.User.Identity.IsAuthenticated || this.Page.User.Identity.Name == "")
            {
                Response.Redirect("Login.aspx");
            }
            Maticsoft.Model.UserInfo umodel = userbll.GetModel(AsUser.Id);
            umodel.Username = username.Value;//网站登陆用户名
            if (upload_image.PostedFile.ContentLength > 512000)
            {
                SetError("请上传 512KB 以内的个人肖像图片!");
                Response.Redirect("settings.aspx");
            }
            string imageName = upload_image.Value;
            //shortName只是为了获取其后缀名
            string fileName = "";
            string shortName = "";
            int pos;
            if (upload_image.Value != "")
            {
                pos = imageName.LastIndexOf(@".");
                shortName = imageName.Substring(pos);
                fileName = (DateTime.Now.Ticks.ToString()) + shortName;
            }
            try
            {
                if (imageName != "")
                {
                    string folder = Server.MapPath("~/upfile/headphoto/");                    
                    if (!System.IO.Directory.Exists(folder))
                    {
                        System.IO.Directory.CreateDirectory(folder);
                    }
                    string[] limitType = {".gif",".png",".bmp",".jpg",".jpeg"};
                    foreach (string extension in limitType)
                    {
                        if (shortName == extension)
                            fileok = true;
                    }

                    if (fileok)
                    {                        
                        upload_image.PostedFile.SaveAs(folder+fileName);
                        avatar.Src = "/upfile/headphoto/" + fileName;
                    }
                }
                else
                {
                    fileok = true;
                }

            }
            catch (Exception ex)
            {
                Response.Write(ex);
            }
            if (fileok)
            {
                umodel.Avatar = avatar.Src;

                if (password.Value == "")
                {
                    umodel.Password = hPwd.Value;
                }
                else
                {
                    umodel.Password = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(password.Value + PassWordKey, "md5");
                }
                umodel.Email = emails.Value;
                #region 参数检测
                try{
                    if (mobile.Value != "") umodel.Mobile = Server.HtmlEncode(Convert.ToUInt64(mobile.Value).ToString());
                }
                catch (Exception)
                {
                    result = true;
                    SetError("您输入的手机号码格式不正确，修改失败");
                    Response.Redirect("settings.aspx");
                }
                try
                {
                    if (qq.Value != "") umodel.Qq = Server.HtmlEncode(Convert.ToUInt64(qq.Value).ToString());
                }
                catch (Exception)
                {
                    result = true; SetError("您输入的QQ号码格式不正确，修改失败");
                    Response.Redirect("settings.aspx");
                }
                try
                {
                    if (zipcode.Value != "") umodel.Zipcode = Server.HtmlEncode(Convert.ToUInt64(zipcode.Value).ToString());
                }
                catch (Exception)
                {
                    result = true;
                    SetError("您输入的邮政编码格式不正确，修改失败");
                    Response.Redirect("settings.aspx");
                }
                #endregion
                if (!result)
                {
                    
                    umodel.Realname = Server.HtmlEncode(realname.Value);
                    umodel.Address = Server.HtmlEncode(address.Value);
                    umodel.City_id = int.Parse(city.Value);
                    umodel.Gender = gender.Value;
                    umodel.Id = AsUser.Id;
                    Maticsoft.BLL.UserInfo userBLL = new Maticsoft.BLL.UserInfo();
                    userBLL.Update(umodel);
                    SetSuccess("修改成功！");
                    Response.Redirect("settings.aspx");

                }
            }
            else
            { 
                //如果读取失败就提示错误
                SetError("友情提示：上传图片类型不合法");
                Response.Redirect("settings.aspx");
            }
        }
        #endregion
    }
}
