/*
 * Edits one group-buy project (a Team record) for a logged-in admin. A first GET with an id loads
 * the matching record into the dropdowns and inputs, or a blank record with today's dates when
 * none matches, and sets protected fields for the markup. A GET with del, image and a valid token
 * clears one stored image and reloads the page. A POST runs updateContent, which reads every field
 * back and saves up to three uploaded images. It then recomputes Now_number and State from either
 * a manual count or the paid orders, adds the record when its id is 0, updates it and redirects to
 * the edit page. The record id travels between the load and the save in HiddenField1.
 */
using System;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Maticsoft.Model;
using Utils;
using System.Data.SqlClient;
using Maticsoft.DBUtility;
using Maticsoft.Web.upLoad;
using Maticsoft.BLL;
using Maticsoft.Web.PageValue;

namespace Maticsoft.Web.WebPage
{
    /// <summary>
    /// 修改项目页
    /// </summary>
    public partial class Project_BianjiXiangmu : TeamBBasePage
    {
        /// <summary>
        /// True only when the loaded project's type is "goods".
        /// </summary>
        protected bool hidden = false;
        /// <summary>
        /// youhuiquan and kuaidi hold inline display styles for the coupon and express blocks, and
        /// youhuiquan1 and kuaidi1 hold the checked attribute for their radios. getContent makes
        /// exactly one of each pair active.
        /// </summary>
        protected string youhuiquan = "";
        protected string kuaidi = "";
        protected string youhuiquan1 = "";
        protected string kuaidi1 = "";
        /// <summary>
        /// headYes is the checked attribute when Manualupdate is 1; headSum holds Now_number in
        /// either case.
        /// </summary>
        protected string headYes = "";
        protected int headSum = 0;
        /// <summary>
        /// begin and end hold only the time of day, with a leading space.
        /// </summary>
        protected string end = "";
        protected string begin = "";
        /// <summary>
        /// Set to "datetime" for seconds-type projects and "date" otherwise, matching the format
        /// written into begintime and endtime.
        /// </summary>
        protected string endCss;
        protected string beginCss;
        Maticsoft.BLL.Team teamBll = new Maticsoft.BLL.Team();
        Maticsoft.BLL.Coupon couponbll = new Maticsoft.BLL.Coupon();
        /// <summary>
        /// Reused for each project type item that getContent builds.
        /// </summary>
        ListItem teamType = null;
        /// <summary>
        /// Allowed upload extensions, all lowercase because the posted extension is lowercased
        /// before the lookup.
        /// </summary>
        string[] imageTypes = { ".gif", ".png", ".bmp", ".jpg", ".jpeg" };

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            HeaderControl1.Select = "program";
            if (!IsPostBack)
            {
                // getContent adds dropdown items and fills inputs, so it runs only on the first
                // GET. On a postback it would add the items again and overwrite the posted values
                // before updateContent reads them.
                if (Request.QueryString["id"] != null)
                {
                    getContent();
                }
                // image is the slot number from the links built in getContent, either 1 or 2. A
                // missing team is ignored, and non-numeric values make int.Parse throw.
                if (Request.QueryString["del"] != null && Request.QueryString["image"] != null && IsToken)
                {
                    Maticsoft.Model.Team team = teamBll.GetModel(int.Parse(Request.QueryString["del"].ToString()));
                    int image = int.Parse(Request.QueryString["image"].ToString());
                    if (team != null)
                    {
                        teamBll.UpdateImg(team.Id, image);
                        SetSuccess("删除成功!");
                        // The redirect reloads the edit page so that getContent shows the emptied
                        // slot.
                        Response.Redirect("Project_BianjiXiangmu.aspx?id=" + team.Id);
                    }
                }
            }
            if (Request.HttpMethod == "POST")
            {
                // Any non-empty admin cookie allows the save, and updateContent stores its value
                // as User_id.
                if (GetCookie(admin) != string.Empty)
                {
                    updateContent();

                }
                else
                {
                    SetError("您没有登录，请登录");
                    // Passing true for endResponse stops the page here.
                    Response.Redirect("~/account/Login.aspx", true);
                }
            }
        }

        /// <summary>
        /// 取值
        /// </summary>
        private void getContent()
        {
            // A missing id yields a blank model with today as the begin date and tomorrow as the
            // end and expiry dates. As a result, the code below always has a model and a non-null
            // Summary.
            Maticsoft.Model.Team model = teamBll.GetModel(Convert.ToInt32(Request.QueryString["id"].ToString())) ?? new Maticsoft.Model.Team { Summary = "", Begin_time = DateTime.Today, End_time = DateTime.Today.AddDays(1), Expire_time = DateTime.Today.AddDays(1) };//id=0: 新建项目
            if (model != null)
            {
                this.Literal1.Text = model.Title;
                // Only the checkbox differs between the two branches; headSum is Now_number in
                // both.
                if (model.Manualupdate == 1)
                {
                    headYes = "checked=\"checked\"";

                    headSum = model.Now_number;
                }
                else
                {
                    headYes = "";

                    headSum = model.Now_number;
                }
            }
            //处理项目类型
            this.teamType = new ListItem();
            this.teamType.Text = "团购项目";
            this.teamType.Value = "normal";
            // Each type item is selected when its value equals Team_type. An unknown type leaves
            // none of them selected.
            if (model.Team_type == "normal")
            {
                this.teamType.Selected = true;
            }
            projectType.Items.Add(this.teamType);

            this.teamType = new ListItem();
            this.teamType.Text = "秒杀项目";
            this.teamType.Value = "seconds";
            if (model.Team_type == "seconds")
            {
                this.teamType.Selected = true;
            }
            projectType.Items.Add(this.teamType);

            this.teamType = new ListItem();
            this.teamType.Text = "热销商品";
            this.teamType.Value = "goods";
            if (model.Team_type == "goods")
            {
                hidden = true;
                this.teamType.Selected = true;
            }
            projectType.Items.Add(this.teamType);
            projectType.DataBind();

            //处理城市下拉框
            Maticsoft.BLL.Category cbll = new Maticsoft.BLL.Category();
            //处理城市下拉框Start

            ListItem first = new ListItem();
            // "0" means all cities. updateContent accepts any value above -1, so choosing this
            // item saves City_id 0.
            first.Text = "全部城市";
            first.Value = "0";
            this.city.Items.Add(first);
            foreach (Maticsoft.Model.Category city in cbll.GetModelList("Zone='city'"))
            {
                //放到下拉框里
                ListItem cityItem = new ListItem();
                cityItem.Text = city.Name;
                cityItem.Value = city.Id.ToString();
                // The city that is finally shown is set later through city.SelectedValue, which
                // replaces this selection.
                if (model != null && city.Id == model.City_id)
                {
                    first.Selected = true;
                }
                this.city.Items.Add(cityItem);
            }
            this.city.DataBind();//下拉框数据绑定
            //处理城市下拉框End
            ListItem firstgroup = new ListItem();
            // -1 is the "choose" placeholder. When it is posted, updateContent leaves the stored
            // Group_id unchanged.
            firstgroup.Text = "====请选择分类=====";
            firstgroup.Value = "-1";
            groupType.Items.Add(firstgroup);
            foreach (Maticsoft.Model.Category group in cbll.GetModelList("Zone='group'"))
            {
                ListItem groupItem = new ListItem();
                groupItem.Text = group.Name;
                groupItem.Value = group.Id.ToString();
                if (group.Id == model.Group_id)
                {
                    groupItem.Selected = true;
                }
                groupType.Items.Add(groupItem);
            }
            groupType.DataBind();
            Maticsoft.BLL.Partner partnerBll = new Maticsoft.BLL.Partner();
            ListItem firstshanghu = new ListItem();
            // The same -1 placeholder rule applies to Partner_id.
            firstshanghu.Text = "===========请选择商户============";
            firstshanghu.Value = "-1";
            shanghu.Items.Add(firstshanghu);
            foreach (Maticsoft.Model.Partner partner in partnerBll.GetModelList(""))
            {
                ListItem partnerItem = new ListItem();
                partnerItem.Text = partner.Username;
                partnerItem.Value = partner.Id.ToString();
                if (model != null && partner.Id == model.Partner_id)
                {
                    partnerItem.Selected = true;
                }
                shanghu.Items.Add(partnerItem);
            }

            // "Y" makes updateContent count paid orders and "N" makes it sum their quantities. Any
            // Conduser other than "Y" selects the quantity item.
            ListItem byBuyersItem = new ListItem();
            byBuyersItem.Text = "以购买成功人数成团";
            byBuyersItem.Value = "Y";
            ListItem byQuantityItem = new ListItem();
            byQuantityItem.Text = "以产品购买数量成团";
            byQuantityItem.Value = "N";
            if (model.Conduser == "Y")
            {
                byBuyersItem.Selected = true;
            }
            else
            {
                byQuantityItem.Selected = true;
            }
            Conduse.Items.Add(byBuyersItem);
            Conduse.Items.Add(byQuantityItem);
            Conduse.DataBind();


            // Any Buyonce other than "Y" selects the "can buy several times" item.
            ListItem onceItem = new ListItem();
            onceItem.Text = "仅购买一次";
            onceItem.Value = "Y";
            ListItem repeatItem = new ListItem();
            repeatItem.Text = "可购买多次";
            repeatItem.Value = "N";
            if (model.Buyonce == "Y")
            {
                onceItem.Selected = true;
            }
            else
            {
                repeatItem.Selected = true;
            }
            Buyonce.Items.Add(onceItem);
            Buyonce.Items.Add(repeatItem);
            Buyonce.DataBind();
            shanghu.DataBind();
            // Carries the id into the postback. An id of 0 makes updateContent add a new record
            // instead of only updating.
            HiddenField1.Value = Request.QueryString["id"].ToString();

            //绑定数据
            if (model != null)
            {
                title.Value = model.Title;
                market_price.Value = model.Market_price + "";
                teamPrice.Value = model.Team_price + "";
                minnumber.Value = model.Min_number + "";
                maxnumber.Value = model.Max_number + "";
                pernumber.Value = model.Per_number + "";
                // Seconds projects edit the full date and time; other types show the date alone.
                if (model.Team_type == "seconds")
                {
                    begintime.Value = model.Begin_time.ToString("yyyy-MM-dd HH:mm:ss");
                    beginCss = "datetime";

                    endtime.Value = model.End_time.ToString("yyyy-MM-dd HH:mm:ss");
                    endCss = "datetime";
                }
                else
                {
                    begintime.Value = model.Begin_time.ToString("yyyy-MM-dd");
                    beginCss = "date";

                    endtime.Value = model.End_time.ToString("yyyy-MM-dd");
                    endCss = "date";
                }
                begin = model.Begin_time.ToString(" HH:mm:ss");
                end = model.End_time.ToString(" HH:mm:ss");
                // Only the date is shown; updateContent appends 23:59:59 when saving.
                this.expiretime.Value = model.Expire_time.ToString("yyyy-MM-dd");
                this.createsummary.Value = model.Summary.ToString();
                this.creatnotice.Value = model.Notice;
                this.createsort_order.Value = model.Sort_order.ToString();
                this.createcard.Value = model.Card.ToString();//卡片显示数量
                this.createbonus.Value = model.Bonus.ToString();
                this.createproduct.Value = model.Product;
                this.ImageSet.InnerText = model.Image;
                // hfimg1 and hfimg2 keep the stored paths, so a save without a new file retains
                // them. The delete link sends the slot number and the token back to OnLoad.
                if (model.Image1 != "")
                {
                    this.hfimg1.Value = model.Image1;

                    this.lblImg1.InnerHtml = "" + model.Image1 + "<span>&nbsp;&nbsp;</span><a href='Project_BianjiXiangmu.aspx?del=" + model.Id + "&image=1&token=" + Token + "'>删除</a>";
                }
                // When Image2 is empty its label is cleared, whereas lblImg1 keeps whatever it
                // already held.
                if (model.Image2 != "")
                {
                    this.hfimg2.Value = model.Image2;

                    this.lblImg2.InnerHtml = "" + model.Image2 + "<span>&nbsp;&nbsp;</span><a href=' Project_BianjiXiangmu.aspx?del=" + model.Id + "&image=2&token=" + Token + "'>删除</a>";
                }
                else
                {
                    this.lblImg2.InnerHtml = "";
                }
                this.createflv.Value = model.Flv;
                this.createdetail.Value = model.Detail;
                this.createuserreview.Value = model.Userreview;
                this.creatsystemreview.Value = model.Systemreview;
                this.createcredit.Value = model.Credit.ToString();//返利消费额
                this.createmobile.Value = model.Mobile;
                this.createaddress.Value = model.Address;
                this.createfare.Value = model.Fare.ToString();
                this.createfarefree.Value = model.Farefree.ToString();
                this.createexpress.Value = model.Express;
                // Setting SelectedValue here overrides the selections made while the lists were
                // being filled.
                this.city.SelectedValue = model.City_id.ToString();
                this.groupType.SelectedValue = model.Group_id.ToString();
                this.Reach_time.Value = model.Reach_time.ToString();
            }
            ListItem youhuiquan = new ListItem();
            youhuiquan.Text = "优惠券";
            youhuiquan.Value = "coupon";
            ListItem kuaidi = new ListItem();
            kuaidi.Text = "快递";
            kuaidi.Value = "express";
            // Any delivery value other than "coupon", including that of a new project, shows the
            // express block and checks its radio.
            if (model != null && model.Delivery == "coupon")
            {
                this.youhuiquan1 = "checked=\"checked\"";
                this.kuaidi1 = "";
                this.youhuiquan = " display:block;";
                this.kuaidi = " display:none;";
            }
            else
            {
                this.kuaidi1 = "checked=\"checked\"";
                this.youhuiquan1 = "";
                this.kuaidi = " display:block;";
                this.youhuiquan = " display:none;";
            }
        }
        /// <summary>
        /// 编辑项目
        /// </summary>
        private void updateContent()
        {
            Maticsoft.Web.upLoad.Upload up = new Maticsoft.Web.upLoad.Upload();
            string strUploadPath = "";
            // Starting from the stored record keeps fields this form does not post, such as State,
            // which is compared further down. An unknown id gives a new Team that carries that id.
            Maticsoft.Model.Team item = teamBll.GetModel(Convert.ToInt32(HiddenField1.Value)) ?? new Maticsoft.Model.Team();
            item.Id = int.Parse(HiddenField1.Value);
            // The admin cookie must hold a numeric user id; anything else makes Convert.ToInt32
            // throw.
            item.User_id = Convert.ToInt32(GetCookie(admin).ToString());
            if (projectType.SelectedItem.Value != "")
            {
                item.Team_type = projectType.SelectedItem.Value;
            }
            // The -1 placeholders leave the stored City_id and Group_id unchanged.
            if (int.Parse(city.SelectedItem.Value) > -1)
            {
                item.City_id = int.Parse(city.SelectedItem.Value);
            }
            if (int.Parse(groupType.SelectedItem.Value) > -1)
            {
                item.Group_id = int.Parse(groupType.SelectedItem.Value);
            }
            item.Conduser = Conduse.SelectedItem.Value;
            item.Buyonce = Buyonce.SelectedItem.Value;
            item.Title = title.Value;
            item.Market_price = Convert.ToDecimal(market_price.Value);
            item.Team_price = Convert.ToDecimal(teamPrice.Value);
            // Blank or non-numeric counts make int.Parse throw before anything is saved.
            item.Min_number = int.Parse(minnumber.Value);
            item.Max_number = int.Parse(maxnumber.Value);
            item.Per_number = int.Parse(pernumber.Value);
            // Both dates go through Helper.GetDateTime with DateTime.MinValue as the default. The
            // coupon expiry is therefore touched only when both fields read as dates.
            DateTime parsedBegin = Helper.GetDateTime(begintime.Value, DateTime.MinValue);
            DateTime parsedEnd = Helper.GetDateTime(endtime.Value, DateTime.MinValue);
            if (parsedBegin == DateTime.MinValue)
            {
            }
            else if (parsedEnd == DateTime.MinValue)
            {
            }
            else
            {
                TimeSpan duration = parsedEnd - parsedBegin;
                if (expiretime.Value != "")
                {

                    item.Expire_time = Convert.ToDateTime(expiretime.Value.ToString() + " 23:59:59");

                    // couponbll.updatetime receives the team id and the new expiry. When the
                    // expiry input is empty, the end time is sent instead.
                    couponbll.updatetime(item.Id, item.Expire_time);
                }
                else
                {
                    item.Expire_time = Convert.ToDateTime(endtime.Value);
                    couponbll.updatetime(item.Id, Convert.ToDateTime(endtime.Value));
                }
            }

            item.System = "N";
            // Convert.ToDateTime throws on text it cannot read, so an unreadable date stops the
            // save here.
            item.Begin_time = Convert.ToDateTime(begintime.Value);
            item.End_time = Convert.ToDateTime(endtime.Value.ToString());
            // This replaces the expiry set above. An empty input now means the end of tomorrow,
            // not the end time that was sent to the coupons.
            if (expiretime.Value != "")
            {
                item.Expire_time = Convert.ToDateTime(expiretime.Value + " 23:59:59");
            }
            else
            {
                item.Expire_time = Convert.ToDateTime(System.DateTime.Now.AddDays(1).ToString("yyyy-MM-dd") + " 23:59:59");
            }
            item.Summary = createsummary.Value;
            item.Notice = creatnotice.Value;
            item.Sort_order = int.Parse(createsort_order.Value);
            if (int.Parse(shanghu.SelectedItem.Value) > -1)
            {
                item.Partner_id = int.Parse(shanghu.SelectedItem.Value);
            }
            item.Card = int.Parse(createcard.Value);
            item.Bonus = int.Parse(createbonus.Value);
            item.Product = createproduct.Value;

            // Gets the target folder from the Upload helper before any file is checked.
            if (Image.FileName != null || Image1.FileName != null || Image2.FileName != null)
            {
                strUploadPath = up.setUpload();
            }
            if (Image.FileName != null && Image.FileName.ToString() != "")
            {
                string path = "";

                //限制上传的体积大小
                if (Image.PostedFile.ContentLength > 512000)
                {
                    // The limit is 512000 bytes (500 KiB). This return, like each one below,
                    // leaves the record unsaved and discards every field read so far.
                    SetError("请上传 512KB 以内的个人肖像图片!");//您当前的图片太大
                    return;
                }
                if (Array.IndexOf(imageTypes, System.IO.Path.GetExtension(Image.FileName).ToLower()) < 0)
                {
                    SetError("上传图片类型不合法!");
                    return;
                }
                string filename = Image.FileName;
                string savedFileName = "";
                // The extension check guarantees a dot, so LastIndexOf finds one and the saved
                // name keeps the original extension.
                int dotIndex = filename.LastIndexOf(".");
                string strPostFix = filename.Substring(dotIndex);
                // The tick count gives each save its own name. The second and third slots append
                // the digit 1 or 2, so if the ticks were 12345 the names would be 12345.jpg,
                // 123451.jpg and 123452.jpg.
                savedFileName = DateTime.Now.Ticks.ToString() + strPostFix;
                try
                {
                    if (filename != "")
                    {
                        path = Server.MapPath(strUploadPath);

                        // A failed write sets an error and returns without updating the record.
                        Image.PostedFile.SaveAs(path + savedFileName);
                    }
                }
                catch (Exception e2)
                {
                    SetError("上传图片失败!");
                    return;
                }

                // Removes "~" so the stored path is site-relative, while MapPath above used the ~
                // form; for example, "~/up/" becomes "/up/".
                strUploadPath = strUploadPath.Replace("~", "");
                item.Image = strUploadPath + savedFileName;
            }
            else
            {

                // With no new file, the path held in ImageSet is kept.
                item.Image = this.ImageSet.InnerText;
            }

            //第2
            if (Image1.FileName != null && Image1.FileName.ToString() != "")
            {


                //限制上传的体积大小
                if (Image1.PostedFile.ContentLength > 512000)
                {
                    SetError("请上传 512KB 以内的个人肖像图片!");//您当前的图片太大
                    return;
                }
                if (Array.IndexOf(imageTypes, System.IO.Path.GetExtension(Image1.FileName).ToLower()) < 0)
                {
                    SetError("上传图片类型不合法!");
                    return;
                }
                string filename = Image1.FileName;
                string savedFileName = "";
                int dotIndex = filename.LastIndexOf(".");
                string strPostFix = filename.Substring(dotIndex);
                // Adding the int 1 to the tick string appends the digit, which keeps this name
                // distinct from the first image's name.
                savedFileName = DateTime.Now.Ticks.ToString() + 1 + strPostFix;
                try
                {
                    if (filename != "")
                    {
                        string path = Server.MapPath(strUploadPath);

                        Image1.PostedFile.SaveAs(path + savedFileName);
                    }
                }
                catch (Exception e2)
                {
                    SetError("上传图片失败!");
                    return;
                }

                strUploadPath = strUploadPath.Replace("~", "");
                item.Image1 = strUploadPath + savedFileName;
            }
            else
            {

                // hfimg1 holds the path set by getContent, so an unchanged slot keeps its image.
                item.Image1 = this.hfimg1.Value;
            }
            if (Image2.FileName != null && Image2.FileName.ToString() != "")
            {


                //限制上传的体积大小
                if (Image2.PostedFile.ContentLength > 512000)
                {
                    SetError("请上传 512KB 以内的个人肖像图片!");//您当前的图片太大
                    return;
                }
                if (Array.IndexOf(imageTypes, System.IO.Path.GetExtension(Image2.FileName).ToLower()) < 0)
                {
                    SetError("上传图片类型不合法!");
                    return;
                }
                string filename = Image2.FileName;
                string savedFileName = "";
                int dotIndex = filename.LastIndexOf(".");
                string strPostFix = filename.Substring(dotIndex);
                savedFileName = DateTime.Now.Ticks.ToString() + 2 + strPostFix;
                try
                {
                    if (filename != "")
                    {
                        string path = Server.MapPath(strUploadPath);

                        Image2.PostedFile.SaveAs(path + savedFileName);
                    }
                }
                catch (Exception e2)
                {
                    SetError("上传图片失败!");
                    return;
                }

                strUploadPath = strUploadPath.Replace("~", "");
                item.Image2 = strUploadPath + savedFileName;
            }
            else
            {

                item.Image2 = this.hfimg2.Value;
            }


            // An empty arrival time keeps the stored Reach_time.
            if (Reach_time.Value != null && Reach_time.Value != "")
            {
                item.Reach_time = Convert.ToDateTime(Reach_time.Value);
            }
            item.Flv = createflv.Value;
            item.Detail = createdetail.Value;
            item.Userreview = createuserreview.Value;
            item.Systemreview = creatsystemreview.Value;
            // "coupon" forces Fare to 0; any other posted value parses createfare instead.
            item.Delivery = Request.Form["radio"].ToString();
            if (item.Delivery == "coupon")
            {
                item.Fare = 0;
            }
            else
            {
                try
                {
                    item.Fare = Convert.ToInt32(createfare.Value);
                }
                catch (Exception ex)
                {
                    // The error is shown but the save continues with the previous Fare. Credit and
                    // Farefree below behave the same way.
                    SetError("您输入的快递费用格式不正确,请重新输入");
                }
            }
            try
            {
                item.Credit = Convert.ToInt32(createcredit.Value);
            }
            catch (Exception ex)
            {
                SetError("您输入的消费返利格式不正确,请重新输入");
            }
            try
            {
                item.Farefree = Convert.ToInt32(createfarefree.Value);
            }
            catch (Exception ex)
            {
                SetError("您输入的名单数量不正确,请重新输入");
            }
            item.Mobile = createmobile.Value;
            item.Address = createaddress.Value;


            item.Express = createexpress.Value;
            // A non-empty manualupdate value means the posted now_number replaces the count
            // computed from orders.
            if (Request.Form["manualupdate"] != null && Request.Form["manualupdate"].ToString() != "")
            {
                item.Manualupdate = 1;
                item.Now_number = Convert.ToInt32(Request.Form["now_number"].ToString());
                int nowNum = 0;
                if (Request.Form["now_number"] != null && Request.Form["now_number"].ToString() != "")
                {
                    nowNum = Convert.ToInt32(Request.Form["now_number"].ToString());
                }
                else
                {
                    nowNum = 0;
                }
                // After the end time, success needs strictly more than Min_number and a state
                // other than soldout; for example, Min 10 with 10 buyers fails and 11 succeeds.
                // Before the end time, more than a non-zero Max_number means soldout, and a Max of
                // 0 never sells out. The computed branches below use the same rules.
                if (System.DateTime.Now > Convert.ToDateTime(endtime.Value))
                {
                    if (nowNum > item.Min_number && item.State != "soldout")
                    {
                        item.State = "success";
                    }
                    else
                    {
                        item.State = "failure";
                    }
                }
                else
                {
                    if (nowNum > item.Max_number && item.Max_number != 0)
                    {
                        item.State = "soldout";
                    }
                    else
                    {
                        item.State = "none";
                    }
                }
            }
            else
            {
                item.Manualupdate = 0;
                // Without manual input, Now_number is the number of paid orders for this team.
                Maticsoft.BLL.Order odrBLL = new Maticsoft.BLL.Order();
                int paidOrderCount = odrBLL.GetModelList("State='pay' and Team_id=" + item.Id).Count;
                item.Now_number = paidOrderCount;

                // The else further down belongs to this Conduser check, because the nested if/else
                // forms a single statement.
                if (item.Conduser == "Y")
                    if (System.DateTime.Now > Convert.ToDateTime(endtime.Value))
                    {
                        if (paidOrderCount > item.Min_number && item.State != "soldout")
                        {
                            item.State = "success";
                        }
                        else
                        {
                            item.State = "failure";
                        }
                    }
                    else
                    {
                        if (paidOrderCount > item.Max_number && item.Max_number != 0)
                        {
                            item.State = "soldout";
                        }
                        else
                        {
                            item.State = "none";
                        }
                    }
                else
                {
                    // Quantity mode sums the quantities of paid orders, so orders of 2 and 3 give
                    // Now_number 5 rather than 2. The same thresholds then set State.
                    int paidQuantity = 0;
                    foreach (Maticsoft.Model.Order paidOrder in odrBLL.GetModelList("State='pay' and Team_id=" + item.Id))
                    {

                        paidQuantity += paidOrder.Quantity;
                    }
                    item.Now_number = paidQuantity;
                    if (System.DateTime.Now > Convert.ToDateTime(endtime.Value))
                    {

                        if (paidQuantity > item.Min_number && item.State != "soldout")
                        {
                            item.State = "success";
                        }
                        else
                        {
                            item.State = "failure";
                        }
                    }
                    else
                    {
                        if (paidQuantity > item.Max_number && item.Max_number != 0)
                        {
                            item.State = "soldout";
                        }
                        else
                        {
                            item.State = "none";
                        }
                    }
                }
            }
            // Id 0 means a new project: Add returns the new id, and Update then writes the full
            // record under that id before the redirect.
            if (item.Id == 0) item.Id = teamBll.Add(item);
            teamBll.Update(item);
            SetSuccess("更新成功");
            Response.Redirect("Project_BianjiXiangmu.aspx?id=" + item.Id);

        }


    }
}
