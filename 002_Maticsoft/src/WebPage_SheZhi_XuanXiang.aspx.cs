/*
 * Edits the on/off site options held in the System record with Id 1. On the first GET, viewSystem
 * builds a Yes (1) and No (0) item for each of eighteen options, selects the one that matches the
 * record's stored value, and adds both to that option's drop-down list. commit_Click reads each
 * list's selected value back into the record and parses the txtshu form value into Guowushu. It
 * saves only if that parse succeeds, and in either case sets a message and redirects back to this
 * page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Maticsoft.Web.WebPage.UserControls;
using Maticsoft.BLL;
using Maticsoft.Model;
using Maticsoft.DBUtility;
using Maticsoft.Web;


public partial class WebPage_SheZhi_XuanXiang : SystemBBasePage
{
    /// <summary>
    /// 页面初始化
    /// </summary>
    /// <param name="e"></param>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        this.HeaderControl1.Select = "shezhi";

        // Items are added only on the first request. viewSystem never clears Items, so calling it
        // again would append a second Yes/No pair to every list.
        if (!IsPostBack)
        {

            viewSystem();

        }
    }

    /// <summary>
    /// 获取说有首页设置选项
    /// </summary>
    private void viewSystem()
    {
        // Every option gets a new Yes/No pair with values 1 and 0; commit_Click parses these
        // values back into the record.
        ListItem navpartnerYes = new ListItem();
        navpartnerYes.Text = "是";                                         //自主合作项目
        navpartnerYes.Value = "1";

        ListItem navpartnerNo = new ListItem();
        navpartnerNo.Text = "否";
        navpartnerNo.Value = "0";




        ListItem navsecondsYes = new ListItem();
        navsecondsYes.Text = "是";
        navsecondsYes.Value = "1";

        ListItem navsecondsNo = new ListItem();
        navsecondsNo.Text = "否";
        navsecondsNo.Value = "0";




        ListItem navgoodsYes = new ListItem();                //热卖项目
        navgoodsYes.Text = "是";
        navgoodsYes.Value = "1";

        ListItem navgoodsNo = new ListItem();
        navgoodsNo.Text = "否";
        navgoodsNo.Value = "0";



        ListItem navforumYes = new ListItem();
        navforumYes.Text = "是";
        navforumYes.Value = "1";

        ListItem navforumNo = new ListItem();
        navforumNo.Text = "否";
        navforumNo.Value = "0";



        ListItem gouwuCheYes = new ListItem();
        gouwuCheYes.Text = "是";
        gouwuCheYes.Value = "1";

        ListItem gouwuCheNo = new ListItem();
        gouwuCheNo.Text = "否";
        gouwuCheNo.Value = "0";




        // displayfailure and the options after it follow the same Yes=1/No=0 pattern, each read
        // from the model property that matches its list name.
        ListItem displayfailureYes = new ListItem();

        displayfailureYes.Text = "是";
        displayfailureYes.Value = "1";

        ListItem displayfailureNo = new ListItem();
        displayfailureNo.Text = "否";
        displayfailureNo.Value = "0";

        ListItem teamaskYes = new ListItem();
        teamaskYes.Text = "是";
        teamaskYes.Value = "1";

        ListItem teamaskNo = new ListItem();
        teamaskNo.Text = "否";
        teamaskNo.Value = "0";



        ListItem creditsecondsYes = new ListItem();
        creditsecondsYes.Text = "是";
        creditsecondsYes.Value = "1";



        ListItem creditsecondsNo = new ListItem();
        creditsecondsNo.Text = "否";
        creditsecondsNo.Value = "0";

        ListItem smssubscribeYes = new ListItem();
        smssubscribeYes.Text = "是";
        smssubscribeYes.Value = "1";

        ListItem smssubscribeNo = new ListItem();
        smssubscribeNo.Text = "否";
        smssubscribeNo.Value = "0";

        ListItem trsimpleYes = new ListItem();
        trsimpleYes.Text = "是";
        trsimpleYes.Value = "1";

        ListItem trsimpleNo = new ListItem();
        trsimpleNo.Text = "否";
        trsimpleNo.Value = "0";

        ListItem moneysaveYes = new ListItem();
        moneysaveYes.Text = "是";
        moneysaveYes.Value = "1";

        ListItem moneysaveNo = new ListItem();
        moneysaveNo.Text = "否";
        moneysaveNo.Value = "0";

        ListItem cateteamYes = new ListItem();
        cateteamYes.Text = "是";
        cateteamYes.Value = "1";

        ListItem cateteamNo = new ListItem();
        cateteamNo.Text = "否";
        cateteamNo.Value = "0";

        ListItem catepartnerYes = new ListItem();
        catepartnerYes.Text = "是";
        catepartnerYes.Value = "1";

        ListItem catepartnerNo = new ListItem();
        catepartnerNo.Text = "否";
        catepartnerNo.Value = "0";


        ListItem citypartnerYes = new ListItem();
        citypartnerYes.Text = "是";
        citypartnerYes.Value = "1";


        ListItem citypartnerNo = new ListItem();
        citypartnerNo.Text = "否";
        citypartnerNo.Value = "0";

        ListItem catesecondsYes = new ListItem();
        catesecondsYes.Text = "是";
        catesecondsYes.Value = "1";

        ListItem catesecondsNo = new ListItem();
        catesecondsNo.Text = "否";
        catesecondsNo.Value = "0";

        ListItem categoodsYes = new ListItem();
        categoodsYes.Text = "是";
        categoodsYes.Value = "1";

        ListItem categoodsNo = new ListItem();
        categoodsNo.Text = "否";
        categoodsNo.Value = "0";

        ListItem emailverifyYes = new ListItem();
        emailverifyYes.Text = "是";
        emailverifyYes.Value = "1";

        ListItem emailverifyNo = new ListItem();
        emailverifyNo.Text = "否";
        emailverifyNo.Value = "0";

        ListItem needmobileYes = new ListItem();
        needmobileYes.Text = "是";
        needmobileYes.Value = "1";

        ListItem needmobileNo = new ListItem();
        needmobileNo.Text = "否";
        needmobileNo.Value = "0";


        // Id=1 selects the settings record. If none comes back, no item is marked selected and
        // each list shows its first item, Yes.
        foreach (Maticsoft.Model.System model in systems.GetModelList("Id=1"))
        {
            // Only a stored 1 selects Yes; 0 or any other value selects No. For example, a stored
            // 2 is shown as No and saved as 0 on the next commit.
            if (model.Navpartner == 1)
            {
                navpartnerYes.Selected = true;
            }
            else
            {
                navpartnerNo.Selected = true;
            }

            if (model.Navseconds == 1)
            {
                navsecondsYes.Selected = true;
            }
            else
            {
                navsecondsNo.Selected = true;
            }
            if (model.Navgoods == 1)
            {
                navgoodsYes.Selected = true;
            }
            else
            {
                navgoodsNo.Selected = true;
            }

            if (model.navforum == 1)
            {

                navforumYes.Selected = true;
            }
            else
            {

                navforumNo.Selected = true;
            }
            // GouwuChe follows the same rule; its list gouwuChe is filled last below, after
            // needmobile.
            if (model.GouwuChe == 1)
            {

                gouwuCheYes.Selected = true;
            }
            else
            {

                gouwuCheNo.Selected = true;
            }
            if (model.Displayfailure == 1)
            {
                displayfailureYes.Selected = true;
            }
            else
            {
                displayfailureNo.Selected = true;
            }
            if (model.Teamask == 1)
            {
                teamaskYes.Selected = true;
            }
            else
            {
                teamaskNo.Selected = true;
            }
            if (model.Creditseconds == 1)
            {
                creditsecondsYes.Selected = true;
            }
            else
            {
                creditsecondsNo.Selected = true;
            }

            if (model.Smssubscribe == 1)
            {
                smssubscribeYes.Selected = true;
            }
            else
            {
                smssubscribeNo.Selected = true;
            }
            if (model.Trsimple == 1)
            {
                trsimpleYes.Selected = true;
            }
            else
            {
                trsimpleNo.Selected = true;
            }
            if (model.Moneysave == 1)
            {
                moneysaveYes.Selected = true;
            }
            else
            {
                moneysaveNo.Selected = true;
            }

            if (model.cateteam == 1)
            {
                cateteamYes.Selected = true;
            }
            else
            {

                cateteamNo.Selected = true;
            }
            if (model.Catepartner == 1)
            {

                catepartnerYes.Selected = true;
            }
            else
            {

                catepartnerNo.Selected = true;
            }

            if (model.Citypartner == 1)
            {


                citypartnerYes.Selected = true;
            }
            else
            {

                citypartnerNo.Selected = true;
            }

            if (model.Cateseconds == 1)
            {

                catesecondsYes.Selected = true;
            }
            else
            {
                catesecondsNo.Selected = true;
            }

            if (model.Categoods == 1)
            {
                categoodsYes.Selected = true;
            }
            else
            {
                categoodsNo.Selected = true;
            }

            if (model.Emailverify == 1)
            {
                emailverifyYes.Selected = true;
            }
            else
            {
                emailverifyNo.Selected = true;
            }
            if (model.Needmobile == 1)
            {
                needmobileYes.Selected = true;
            }
            else
            {
                needmobileNo.Selected = true;
            }
        }

        // Yes is added before No, so Yes is at index 0 in every list.
        navpartner.Items.Add(navpartnerYes);
        navpartner.Items.Add(navpartnerNo);
        navseconds.Items.Add(navsecondsYes);
        navseconds.Items.Add(navsecondsNo);

        navgoods.Items.Add(navgoodsYes);
        navgoods.Items.Add(navgoodsNo);

        navforum.Items.Add(navforumYes);
        navforum.Items.Add(navforumNo);
        displayfailure.Items.Add(displayfailureYes);
        displayfailure.Items.Add(displayfailureNo);

        teamask.Items.Add(teamaskYes);
        teamask.Items.Add(teamaskNo);

        creditseconds.Items.Add(creditsecondsYes);
        creditseconds.Items.Add(creditsecondsNo);

        smssubscribe.Items.Add(smssubscribeYes);
        smssubscribe.Items.Add(smssubscribeNo);

        trsimple.Items.Add(trsimpleYes);
        trsimple.Items.Add(trsimpleNo);

        moneysave.Items.Add(moneysaveYes);
        moneysave.Items.Add(moneysaveNo);

        cateteam.Items.Add(cateteamYes);
        cateteam.Items.Add(cateteamNo);

        catepartner.Items.Add(catepartnerYes);
        catepartner.Items.Add(catepartnerNo);

        citypartner.Items.Add(citypartnerYes);
        citypartner.Items.Add(citypartnerNo);

        cateseconds.Items.Add(catesecondsYes);
        cateseconds.Items.Add(catesecondsNo);

        categoods.Items.Add(categoodsYes);
        categoods.Items.Add(categoodsNo);

        emailverify.Items.Add(emailverifyYes);
        emailverify.Items.Add(emailverifyNo);

        needmobile.Items.Add(needmobileYes);
        needmobile.Items.Add(needmobileNo);

        // Which list is filled first makes no difference; only Yes coming before No within a list
        // does.
        gouwuChe.Items.Add(gouwuCheYes);
        gouwuChe.Items.Add(gouwuCheNo);


        navpartner.DataBind();
        navseconds.DataBind();
        navgoods.DataBind();
        navforum.DataBind();
        displayfailure.DataBind();
        teamask.DataBind();
        creditseconds.DataBind();
        smssubscribe.DataBind();
        trsimple.DataBind();
        moneysave.DataBind();
        cateteam.DataBind();
        catepartner.DataBind();
        citypartner.DataBind();
        cateseconds.DataBind();
        categoods.DataBind();
        emailverify.DataBind();
        needmobile.DataBind();
        gouwuChe.DataBind();

    }
    public string check1 = "";
    public string check2 = "";
    /// <summary>
    /// Flag that commit_Click checks before saving; it is set just before the txtshu parse.
    /// </summary>
    public bool result = false;


    private System.Collections.Specialized.NameValueCollection _system = null;


    public Maticsoft.Web.SystemConfig sysmodel = new Maticsoft.Web.SystemConfig();

    /// <summary>
    /// Business object shared by viewSystem and commit_Click to read and update the settings
    /// record.
    /// </summary>
    Maticsoft.BLL.System systems = new Maticsoft.BLL.System();

    /// <summary>
    /// Button handler that copies the form into the settings record. It needs every list to hold
    /// items on postback, because SelectedItem is null for an empty list and reading .Value from it
    /// would throw.
    /// </summary>
    protected void commit_Click(object sender, EventArgs e)
    {


        // Starts from the stored record, so fields this form does not touch keep their values when
        // it is updated.
        Maticsoft.Model.System system = systems.GetModel(1);

        // Each selected value is 1 or 0 as set in viewSystem, so int.Parse turns Yes into 1 and No
        // into 0.
        system.Navpartner = int.Parse(navpartner.SelectedItem.Value);
        system.Navseconds = int.Parse(navseconds.SelectedItem.Value);
        system.Navgoods = int.Parse(navgoods.SelectedItem.Value);
        system.navforum = int.Parse(navforum.SelectedItem.Value);
        system.Displayfailure = int.Parse(displayfailure.SelectedItem.Value);
        system.Teamask = int.Parse(teamask.SelectedItem.Value);
        system.Creditseconds = int.Parse(creditseconds.SelectedItem.Value);
        system.Smssubscribe = int.Parse(smssubscribe.SelectedItem.Value);
        system.Trsimple = int.Parse(trsimple.SelectedItem.Value);
        system.Moneysave = int.Parse(moneysave.SelectedItem.Value);
        system.cateteam = int.Parse(cateteam.SelectedItem.Value);
        system.Catepartner = int.Parse(catepartner.SelectedItem.Value);
        system.Citypartner = int.Parse(citypartner.SelectedItem.Value);
        system.Cateseconds = int.Parse(cateseconds.SelectedItem.Value);
        system.Categoods = int.Parse(categoods.SelectedItem.Value);
        system.Emailverify = int.Parse(emailverify.SelectedItem.Value);
        system.Needmobile = int.Parse(needmobile.SelectedItem.Value);

        system.GouwuChe = int.Parse(gouwuChe.SelectedItem.Value);

        try
        {


            // result is set before the parse, but a failed parse lands in the catch, whose
            // Response.Redirect ends the response, so the save below never runs.
            result = true;


            // txtshu is read straight from the form, so 5 stores 5; a blank, missing or
            // non-numeric entry throws and goes to the catch.
            system.Guowushu = int.Parse((Request["txtshu"]));

        }
        catch (Exception )
        {
            SetError("输入的购物数格式不正确，设置失败");
            // Leaving here without saving keeps the stored record as it was and discards the
            // selections made on the form.
            Response.Redirect("~/webpage/SheZhi_XuanXiang.aspx");
        }


        if (result)
        {

            // Saves all eighteen flags and the count in one update. The redirect then turns the
            // POST into a GET, so the reloaded page rebuilds the lists from the saved record and a
            // refresh does not resubmit the form.
            systems.Update(system);
            SetSuccess("设置成功");
            Response.Redirect("~/webpage/SheZhi_XuanXiang.aspx");
            Response.End();

        }



    }

}
