/*
 * Admin page for the site's basic settings. These are stored in the system row with Id 1, plus two
 * switches, moretuan and shanhu, kept through SystemConfig. On the first GET, getSystem copies the
 * row into the inputs, builds the yes/no choices of ddlmore and sets the check strings for the two
 * switches. save_Click reads the inputs back into the row, saves the two switches, stores each
 * chosen logo file under /upfile/logo/ with a generated name, and then updates the row. Any failed
 * upload check returns before Update, so none of the row's changes are saved; on success the page
 * redirects to itself.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Model;
using Maticsoft.BLL;
using Utils;

public partial class WebPage_SheZhi_Jiben : Maticsoft.Web.SystemBBasePage
{
    /// <summary>
    /// 页面初始化加载
    /// </summary>
    /// <param name="e"></param>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "shezhi";
        if (!IsPostBack)
        {
            // Filling only on the first load keeps posted values from being overwritten before
            // save_Click reads them, and keeps ddlmore from gaining its two items again.
            getSystem();
        }
    }


    /// <summary>
    /// 修改
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void save_Click(object sender, EventArgs e)
    {
        // A fresh collection holds only the two switch values posted by the form.
        _system = new System.Collections.Specialized.NameValueCollection();
        Maticsoft.Model.System model = systems.GetModel(1);

        model.sitename = sitename.Value;
        model.sitetitle = sitetitle.Value;
        model.abbreviation = abbreviation.Value;
        model.Couponname = couponname.Value;
        model.Currency = currency.Value;
        model.Currencyname = currencyname.Value;
        // Non-numeric text makes Convert.ToDecimal or Convert.ToInt32 throw, which ends the
        // handler before anything is saved.
        model.Invitecredit = Convert.ToDecimal(invitecredit.Value);
        model.Sideteam =Convert.ToInt32(sideteam.Value);
        model.Title = title.Value;
        model.KeyWord = keyword.Value;
        model.Description = description.Value;
        // ddlmore holds the values 1 and 0 added by getSystem.
        model.Needmoretuan = int.Parse(ddlmore.SelectedItem.Value);
        string more = Request["more"];
        string shanhu = Request["shanhu"];
        _system.Add("moretuan", Request["more"]);
        _system.Add("shanhu", Request["shanhu"]);
        // The switches are handed to SystemConfig, the store getSystem reads them from. This
        // happens before the upload checks, so the call runs even when a later check returns
        // early.
        sysmodel.CreateSystemByNameCollection(_system);

        //文件上传路径
        Random random = new Random();
        // All four logos share this site-relative folder and draw their names from the same
        // Random.
        string filePath = "/upfile/logo/";
        //文件名

        if (headlogo.FileName != "")
        {
            // The limit is 512000 bytes; for example a 600000-byte file is refused and nothing is
            // saved.
            if (headlogo.PostedFile.ContentLength > (512000))
            {
                SetError("请上传 512KB 以内的图片!");
                return;
            }
            // The extension is compared in lower case, so logo.PNG passes as .png. By contrast,
            // logo.gif.exe gives .exe and a name without a dot gives an empty string, and both are
            // refused.
            if (Array.IndexOf(imageTypes, System.IO.Path.GetExtension(headlogo.FileName).ToLower()) < 0)
            {
                SetError("上传图片类型不合法!");
                return;
            }

            string fileName = headlogo.FileName; //取得文件名
            string newFileName = "";//重命名文件名新名字
            if (headlogo.FileName != "")  //如果上传文件路径名不为空
            {
                int dotIndex = fileName.LastIndexOf(".");
                string extension = fileName.Substring(dotIndex);
                // The new name joins the current tick count, a random number and the original
                // extension with no separator. For example, ticks 638000000000000000, random 12345
                // and .jpg give 63800000000000000012345.jpg.
                newFileName = DateTime.Now.Ticks.ToString() + random.Next() + extension;
            }
            try
            {
                if (fileName != "")
                {
                    string path = Server.MapPath(filePath);
                    // The folder is created on first use.
                    if (!System.IO.Directory.Exists(path))
                    {
                        System.IO.Directory.CreateDirectory(path);
                    }
                    headlogo.PostedFile.SaveAs(path + newFileName);
                }
            }
            catch (Exception ex)
            {
                // Any failure creating the folder or saving the file stops the save before Update.
                SetError("上传图片失败!");
                return;
            }
            // The stored value is the site-relative path; with no file chosen, the row keeps its
            // current header logo.
            model.headlogo = filePath + newFileName;
        }
        // The footer logo goes through the same size, type and naming steps and is stored in
        // Footlogo.
        if (footlogo.FileName != "")
        {
            if (footlogo.PostedFile.ContentLength > (512000))
            {
                SetError("请上传 512KB 以内的个人肖像图片!");
                return;
            }
            if (Array.IndexOf(imageTypes, System.IO.Path.GetExtension(footlogo.FileName).ToLower()) < 0)
            {
                SetError("上传图片类型不合法!");
                return;
            }

            string fileName = footlogo.FileName; //取得文件名
            string newFileName = "";//重命名文件名新名字
            if (footlogo.FileName != "")  //如果上传文件路径名不为空
            {
                int dotIndex = fileName.LastIndexOf(".");
                string extension = fileName.Substring(dotIndex);
                newFileName = DateTime.Now.Ticks.ToString() + random.Next() + extension;
            }
            try
            {
                if (fileName != "")
                {
                    string path = Server.MapPath(filePath);
                    if (!System.IO.Directory.Exists(path))
                    {
                        System.IO.Directory.CreateDirectory(path);
                    }
                    footlogo.PostedFile.SaveAs(path + newFileName);
                }
            }
            catch (Exception ex)
            {
                SetError("上传图片失败!");
                return;
            }
            model.Footlogo = filePath + newFileName;
        }
        // Same steps for the print logo, stored in Printlogo.
        if (printlogo.FileName != "")
        {
            if (printlogo.PostedFile.ContentLength > (512000))
            {
                SetError("请上传 512KB 以内的图片!");
                return;
            }
            if (Array.IndexOf(imageTypes, System.IO.Path.GetExtension(printlogo.FileName).ToLower()) < 0)
            {
                SetError("上传图片类型不合法!");
                return;
            }

            string fileName = printlogo.FileName; //取得文件名
            string newFileName = "";//重命名文件名新名字
            if (printlogo.FileName != "")  //如果上传文件路径名不为空
            {
                int dotIndex = fileName.LastIndexOf(".");
                string extension = fileName.Substring(dotIndex);
                newFileName = DateTime.Now.Ticks.ToString() + random.Next() + extension;
            }
            try
            {
                if (fileName != "")
                {
                    string path = Server.MapPath(filePath);
                    if (!System.IO.Directory.Exists(path))
                    {
                        System.IO.Directory.CreateDirectory(path);
                    }
                    printlogo.PostedFile.SaveAs(path + newFileName);
                }
            }
            catch (Exception ex)
            {
                SetError("上传图片失败!");
                return;
            }
            model.Printlogo = filePath + newFileName;
        }
        // Same steps for the email logo, stored in Emaillogo.
        if (emaillogo.FileName != "")
        {
            if (emaillogo.PostedFile.ContentLength > (512000))
            {
                SetError("请上传 512KB 以内的图片!");
                return;
            }
            if (Array.IndexOf(imageTypes, System.IO.Path.GetExtension(emaillogo.FileName).ToLower()) < 0)
            {
                SetError("上传图片类型不合法!");
                return;
            }

            string fileName = emaillogo.FileName; //取得文件名
            string newFileName = "";//重命名文件名新名字
            if (emaillogo.FileName != "")  //如果上传文件路径名不为空
            {
                int dotIndex = fileName.LastIndexOf(".");
                string extension = fileName.Substring(dotIndex);
                newFileName = DateTime.Now.Ticks.ToString() + random.Next() + extension;
            }
            try
            {
                if (fileName != "")
                {
                    string path = Server.MapPath(filePath);
                    if (!System.IO.Directory.Exists(path))
                    {
                        System.IO.Directory.CreateDirectory(path);
                    }
                    emaillogo.PostedFile.SaveAs(path + newFileName);
                }
            }
            catch (Exception ex)
            {
                SetError("上传图片失败!");
                return;
            }
            model.Emaillogo = filePath + newFileName;
        }


        model.Jobtime = jobtime.Value;
        // int.Parse throws on empty or non-numeric text, again before Update runs.
        model.conduser = int.Parse(conduser.Value);
        model.partnerdown = int.Parse(partnerdown.Value);
        model.kefuqq = kefuqq.Value;
        model.Kefumsn = kefumsn.Value;
        model.Icp = icp.Value;
        model.Statcode = statcode.Value;
        model.Sinablog = sinajiwai.Value;
        model.Qqblog = tencentjiwai.Value;

        // Update saves the edited row; the redirect then reloads the page through the first-load
        // path.
        systems.Update(model);
        SetSuccess("设置成功");
        Response.Redirect("~/webpage/shezhi_jiben.aspx");
        Response.End();
    }




    /// <summary>
    /// check1 and check2 hold the checked attribute for moretuan 0 and 1, and check3 and check4 do
    /// the same for shanhu; getSystem fills them.
    /// </summary>
    public string check1 = "";
    public string check2 = "";
    public string strcheck3 = "";
    public string strcheck4 = "";
    public string check3 = "";
    public string check4 = "";
    /// <summary>
    /// 系统信息字段的定义
    /// </summary>
    private System.Collections.Specialized.NameValueCollection _system = null;
    /// <summary>
    /// The same SystemConfig instance is used to read the switches in getSystem and to save them in
    /// save_Click.
    /// </summary>
    public Maticsoft.Web.SystemConfig sysmodel = new Maticsoft.Web.SystemConfig();
    Maticsoft.BLL.System systems = new Maticsoft.BLL.System();
    /// <summary>
    /// Entries are lower case to match the lower-cased extension in save_Click.
    /// </summary>
    string[] imageTypes = { ".gif", ".png", ".bmp", ".jpg", ".jpeg" };
    /// <summary>
    /// 获取系统信息
    /// </summary>
    private void getSystem()
    {

        // 查询基本设置表
        foreach (Maticsoft.Model.System model in systems.GetModelList("Id=1"))
        {

            // The loop body runs for each row returned for Id=1; with no such row, the inputs, the
            // check strings and ddlmore stay empty.
            _system = sysmodel.GetSystem();

            // A value other than 0 or 1, or a missing one, leaves both strings empty, so neither
            // choice is checked.
            if (_system["moretuan"] == "0")
            {
                check1 = "checked=checked";
                check2 = "";
            }
            else if (_system["moretuan"] == "1")
            {
                check1 = "";
                check2 = "checked=checked";
            }


            if (_system["shanhu"] == "0")
            {
                check3 = "checked=checked";
                check4 = "";
            }
            else if (_system["shanhu"] == "1")
            {
                check3 = "";
                check4 = "checked=checked";
            }


            System.Web.UI.WebControls.ListItem yesItem = new System.Web.UI.WebControls.ListItem();
            yesItem.Text = "是";
            yesItem.Value = "1";

            System.Web.UI.WebControls.ListItem noItem = new System.Web.UI.WebControls.ListItem();
            noItem.Text = "否";
            noItem.Value = "0";

            // Needmoretuan 1 preselects yes; any other number preselects no.
            if (model.Needmoretuan == 1)
            {
                yesItem.Selected = true;
            }
            else
            {
                noItem.Selected = true;
            }

            ddlmore.Items.Add(yesItem);
            ddlmore.Items.Add(noItem);
            ddlmore.DataBind();

            sitename.Value = model.sitename;
            sitetitle.Value = model.sitetitle;
            abbreviation.Value = model.abbreviation;
            couponname.Value = model.Couponname;
            currency.Value = model.Currency;
            currencyname.Value = model.Currencyname;
            // Convert.ToInt32 rounds the decimal to the nearest integer, ties to even, so 2.7
            // shows as 3 and 2.5 as 2, and saving writes the shown whole number back.
            invitecredit.Value = Convert.ToInt32(model.Invitecredit).ToString();
            sideteam.Value = model.Sideteam.ToString();
            // The hidden fields hold the current logo paths next to each upload control.
            headlogodef.Value =model.headlogo;
            footlogodef.Value = model.Footlogo;
            printlogodef.Value = model.Printlogo;
            emaillogodef.Value = model.Emaillogo;
            conduser.Value = model.conduser.ToString();
            partnerdown.Value = model.partnerdown.ToString();
            kefuqq.Value = model.kefuqq;
            kefumsn.Value = model.Kefumsn;
            icp.Value = model.Icp;
            statcode.Value = model.Statcode;
            sinajiwai.Value = model.Sinablog;
            tencentjiwai.Value = model.Qqblog;
            title.Value = model.Title;
            keyword.Value = model.KeyWord;
            description.Value = model.Description;
            jobtime.Value = model.Jobtime;
        }
    }

}
