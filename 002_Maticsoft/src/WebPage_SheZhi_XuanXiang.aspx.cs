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
        ListItem l1 = new ListItem();
        l1.Text = "是";                                         //自主合作项目
        l1.Value = "1";

        ListItem l2 = new ListItem();
        l2.Text = "否";
        l2.Value = "0";




        ListItem a1 = new ListItem();
        a1.Text = "是";
        a1.Value = "1";

        ListItem a2 = new ListItem();
        a2.Text = "否";
        a2.Value = "0";




        ListItem b1 = new ListItem();                //热卖项目
        b1.Text = "是";
        b1.Value = "1";

        ListItem b2 = new ListItem();
        b2.Text = "否";
        b2.Value = "0";



        ListItem c1 = new ListItem();
        c1.Text = "是";
        c1.Value = "1";

        ListItem c2 = new ListItem();
        c2.Text = "否";
        c2.Value = "0";



        ListItem d1 = new ListItem();
        d1.Text = "是";
        d1.Value = "1";

        ListItem d2 = new ListItem();
        d2.Text = "否";
        d2.Value = "0";




        ListItem e1 = new ListItem();

        e1.Text = "是";
        e1.Value = "1";

        ListItem e2 = new ListItem();
        e2.Text = "否";
        e2.Value = "0";

        ListItem f1 = new ListItem();
        f1.Text = "是";
        f1.Value = "1";

        ListItem f2 = new ListItem();
        f2.Text = "否";
        f2.Value = "0";



        ListItem g1 = new ListItem();
        g1.Text = "是";
        g1.Value = "1";



        ListItem g2 = new ListItem();
        g2.Text = "否";
        g2.Value = "0";

        ListItem h1 = new ListItem();
        h1.Text = "是";
        h1.Value = "1";

        ListItem h2 = new ListItem();
        h2.Text = "否";
        h2.Value = "0";

        ListItem i1 = new ListItem();
        i1.Text = "是";
        i1.Value = "1";

        ListItem i2 = new ListItem();
        i2.Text = "否";
        i2.Value = "0";

        ListItem j1 = new ListItem();
        j1.Text = "是";
        j1.Value = "1";

        ListItem j2 = new ListItem();
        j2.Text = "否";
        j2.Value = "0";

        ListItem k1 = new ListItem();
        k1.Text = "是";
        k1.Value = "1";

        ListItem k2 = new ListItem();
        k2.Text = "否";
        k2.Value = "0";

        ListItem l11 = new ListItem();
        l11.Text = "是";
        l11.Value = "1";

        ListItem l22 = new ListItem();
        l22.Text = "否";
        l22.Value = "0";


        ListItem m1 = new ListItem();
        m1.Text = "是";
        m1.Value = "1";


        ListItem m2 = new ListItem();
        m2.Text = "否";
        m2.Value = "0";

        ListItem n1 = new ListItem();
        n1.Text = "是";
        n1.Value = "1";

        ListItem n2 = new ListItem();
        n2.Text = "否";
        n2.Value = "0";

        ListItem o1 = new ListItem();
        o1.Text = "是";
        o1.Value = "1";

        ListItem o2 = new ListItem();
        o2.Text = "否";
        o2.Value = "0";

        ListItem p1 = new ListItem();
        p1.Text = "是";
        p1.Value = "1";

        ListItem p2 = new ListItem();
        p2.Text = "否";
        p2.Value = "0";

        ListItem q1 = new ListItem();
        q1.Text = "是";
        q1.Value = "1";

        ListItem q2 = new ListItem();
        q2.Text = "否";
        q2.Value = "0";


        foreach (Maticsoft.Model.System model in systems.GetModelList("Id=1"))
        {
            if (model.Navpartner == 1)
            {
                l1.Selected = true;
            }
            else
            {
                l2.Selected = true;
            }

            if (model.Navseconds == 1)
            {
                a1.Selected = true;
            }
            else
            {
                a2.Selected = true;
            }
            if (model.Navgoods == 1)
            {
                b1.Selected = true;
            }
            else
            {
                b2.Selected = true;
            }

            if (model.navforum == 1)
            {

                c1.Selected = true;
            }
            else
            {

                c2.Selected = true;
            }
            if (model.GouwuChe == 1)
            {

                d1.Selected = true;
            }
            else
            {

                d2.Selected = true;
            }
            if (model.Displayfailure == 1)
            {
                e1.Selected = true;
            }
            else
            {
                e2.Selected = true;
            }
            if (model.Teamask == 1)
            {
                f1.Selected = true;
            }
            else
            {
                f2.Selected = true;
            }
            if (model.Creditseconds == 1)
            {
                g1.Selected = true;
            }
            else
            {
                g2.Selected = true;
            }

            if (model.Smssubscribe == 1)
            {
                h1.Selected = true;
            }
            else
            {
                h2.Selected = true;
            }
            if (model.Trsimple == 1)
            {
                i1.Selected = true;
            }
            else
            {
                i2.Selected = true;
            }
            if (model.Moneysave == 1)
            {
                j1.Selected = true;
            }
            else
            {
                j2.Selected = true;
            }

            if (model.cateteam == 1)
            {
                k1.Selected = true;
            }
            else
            {

                k2.Selected = true;
            }
            if (model.Catepartner == 1)
            {

                l11.Selected = true;
            }
            else
            {

                l22.Selected = true;
            }

            if (model.Citypartner == 1)
            {


                m1.Selected = true;
            }
            else
            {

                m2.Selected = true;
            }

            if (model.Cateseconds == 1)
            {

                n1.Selected = true;
            }
            else
            {
                n2.Selected = true;
            }

            if (model.Categoods == 1)
            {
                o1.Selected = true;
            }
            else
            {
                o2.Selected = true;
            }

            if (model.Emailverify == 1)
            {
                p1.Selected = true;
            }
            else
            {
                p2.Selected = true;
            }
            if (model.Needmobile == 1)
            {
                q1.Selected = true;
            }
            else
            {
                q2.Selected = true;
            }
        }

        navpartner.Items.Add(l1);
        navpartner.Items.Add(l2);
        navseconds.Items.Add(a1);
        navseconds.Items.Add(a2);

        navgoods.Items.Add(b1);
        navgoods.Items.Add(b2);

        navforum.Items.Add(c1);
        navforum.Items.Add(c2);
        displayfailure.Items.Add(e1);
        displayfailure.Items.Add(e2);

        teamask.Items.Add(f1);
        teamask.Items.Add(f2);

        creditseconds.Items.Add(g1);
        creditseconds.Items.Add(g2);

        smssubscribe.Items.Add(h1);
        smssubscribe.Items.Add(h2);

        trsimple.Items.Add(i1);
        trsimple.Items.Add(i2);

        moneysave.Items.Add(j1);
        moneysave.Items.Add(j2);

        cateteam.Items.Add(k1);
        cateteam.Items.Add(k2);

        catepartner.Items.Add(l11);
        catepartner.Items.Add(l22);

        citypartner.Items.Add(m1);
        citypartner.Items.Add(m2);

        cateseconds.Items.Add(n1);
        cateseconds.Items.Add(n2);

        categoods.Items.Add(o1);
        categoods.Items.Add(o2);

        emailverify.Items.Add(p1);
        emailverify.Items.Add(p2);

        needmobile.Items.Add(q1);
        needmobile.Items.Add(q2);

        gouwuChe.Items.Add(d1);
        gouwuChe.Items.Add(d2);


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
    public bool result = false;


    private System.Collections.Specialized.NameValueCollection _system = null;


    public Maticsoft.Web.SystemConfig sysmodel = new Maticsoft.Web.SystemConfig();

    Maticsoft.BLL.System systems = new Maticsoft.BLL.System();

    protected void commit_Click(object sender, EventArgs e)
    {
        Maticsoft.Model.System s = new Maticsoft.Model.System();


        s = systems.GetModel(1);

        s.Navpartner = int.Parse(navpartner.SelectedItem.Value);
        s.Navseconds = int.Parse(navseconds.SelectedItem.Value);
        s.Navgoods = int.Parse(navgoods.SelectedItem.Value);
        s.navforum = int.Parse(navforum.SelectedItem.Value);
        s.Displayfailure = int.Parse(displayfailure.SelectedItem.Value);
        s.Teamask = int.Parse(teamask.SelectedItem.Value);
        s.Creditseconds = int.Parse(creditseconds.SelectedItem.Value);
        s.Smssubscribe = int.Parse(smssubscribe.SelectedItem.Value);
        s.Trsimple = int.Parse(trsimple.SelectedItem.Value);
        s.Moneysave = int.Parse(moneysave.SelectedItem.Value);
        s.cateteam = int.Parse(cateteam.SelectedItem.Value);
        s.Catepartner = int.Parse(catepartner.SelectedItem.Value);
        s.Citypartner = int.Parse(citypartner.SelectedItem.Value);
        s.Cateseconds = int.Parse(cateseconds.SelectedItem.Value);
        s.Categoods = int.Parse(categoods.SelectedItem.Value);
        s.Emailverify = int.Parse(emailverify.SelectedItem.Value);
        s.Needmobile = int.Parse(needmobile.SelectedItem.Value);

        s.GouwuChe = int.Parse(gouwuChe.SelectedItem.Value);

        try
        {


            result = true;


            s.Guowushu = int.Parse((Request["txtshu"]));

        }
        catch (Exception )
        {
            SetError("输入的购物数格式不正确，设置失败");
            Response.Redirect("~/webpage/SheZhi_XuanXiang.aspx");
        }


        if (result)
        {

            systems.Update(s);
            SetSuccess("设置成功");
            Response.Redirect("~/webpage/SheZhi_XuanXiang.aspx");
            Response.End();

        }



    }

}
