/*
 * Admin editor for stored help and about page texts. The first load fills DropDownList1 with a
 * placeholder and one item per Page row, labelled from a fixed set of ids plus the site
 * abbreviation. Choosing an item reveals div1 and loads that page's text into pageContent.
 * Submitting saves the text for the selected id and then rebuilds the list, which hides the editor
 * again.
 */
using System;
using System.Web.UI.WebControls;

public partial class WebPage_SheZhi_YeMian : Maticsoft.Web.SystemBBasePage
{
    private Maticsoft.BLL.Page pages = new Maticsoft.BLL.Page();

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "shezhi";
        if (!IsPostBack)
        {
            this.setPage();
        }

    }
    private void setPage()
    {
        DropDownList1.Items.Clear();
        div1.Visible = false;
        // The placeholder value -1 is the one updatePage rejects as no choice.
        ListItem placeholder = new ListItem();
        placeholder.Text = "-----";
        placeholder.Value = "-1";
        DropDownList1.Items.Add(placeholder);
        Maticsoft.BLL.System sysBll = new Maticsoft.BLL.System();
        Maticsoft.Model.System sysModel = new Maticsoft.Model.System();
        foreach (Maticsoft.Model.Page model in pages.GetModelList(""))
        {
            // System record 1 is looked up once per page row; if it is missing, the abbreviation
            // labels fall back to their bare prefixes.
            sysModel = sysBll.GetModel(1);
            // Rows whose id matches none of the cases below are still added, with no text or value
            // set.
            ListItem item = new ListItem();
            if (model.Id == "help_tour")
            {
                if (sysModel != null)
                {
                    item.Text = "玩转" + sysModel.abbreviation;
                }
                else
                {
                    item.Text = "玩转";
                }
                item.Value = model.Id;
            }
            if (model.Id == "help_faqs")
            {
                item.Value = model.Id;
                item.Text = "常见问题";
            }
            if (model.Id == "help_dallavan")
            {
                if (sysModel != null)
                {
                    item.Text = "什么是" + sysModel.abbreviation;
                }
                else
                {
                    item.Text = "什么是";
                }
                item.Value = model.Id;
            }
            if (model.Id == "help_api")
            {
                item.Value = model.Id;
                item.Text = "开发API";
            }
            if (model.Id == "about_contact")
            {
                item.Value = model.Id;
                item.Text = "联系方式";
            }
            if (model.Id == "about_job")
            {
                item.Value = model.Id;
                item.Text = "工作机会";
            }
            if (model.Id == "about_us")
            {
                if (sysModel != null)
                {
                    item.Text = "关于" + sysModel.abbreviation;
                }
                else
                {
                    item.Text = "关于";
                }
                item.Value = model.Id;
            }
            if (model.Id == "about_terms")
            {
                item.Value = model.Id;
                item.Text = "用户协议";
            }
            if (model.Id == "about_privacy")
            {
                item.Value = model.Id;
                item.Text = "隐私声明";
            }
            DropDownList1.Items.Add(item);

        }
        DropDownList1.DataBind();
    }
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        div1.Visible = true;
        // Single quotes are doubled before the id goes into the filter; each matching row
        // overwrites the text box, so the last row wins.
        foreach (Maticsoft.Model.Page page in pages.GetModelList("Id='" + DropDownList1.SelectedItem.Value.Replace("'", "''") + "'"))
        {
            pageContent.Value = page.Value;

        }
    }
    private void updatePage(string id)
    {
        if (id == "-1")
        {
            SetError("您没有选择项，请选择!");
        }
        else
        {
            Maticsoft.Model.Page pagemodel = new Maticsoft.Model.Page();
            // The id comes from the selected item again, which is the same value passed in; only
            // Id and Value are set on the model before Update.
            pagemodel.Id = DropDownList1.SelectedItem.Value;
            pagemodel.Value = pageContent.Value;
            pages.Update(pagemodel);
            SetSuccess("设置成功");
        }
    }
    protected void submit_Click1(object sender, EventArgs e)
    {
        // div1 becomes visible only after a selection change, so submitting before choosing saves
        // nothing.
        if (DropDownList1.SelectedItem != null && div1.Visible == true)
        {
            this.updatePage(DropDownList1.SelectedItem.Value);
        }
        // Runs after every submit, so the list is rebuilt and the editor is hidden even after a
        // save.
        this.setPage();
    }
}
