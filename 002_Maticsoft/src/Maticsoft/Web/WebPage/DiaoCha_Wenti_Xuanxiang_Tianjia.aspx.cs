using System;

namespace Maticsoft.Web.WebPage
{
    /// <summary>
    /// 添加调查问题选项 (DiaoCha_Wenti_Xuanxiang_Tianjia.aspx?add=问题ID): 选项列表页的"添加新选项"链接指向这里
    /// </summary>
    public class DiaoCha_Wenti_Xuanxiang_Tianjia : SystemBBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_HeaderControl HeaderControl1;
        protected Maticsoft.Web.WebPage.UserControls.DiaoCha DiaoCha1;
        protected UserControls_FooterControl FooterControl1;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            HeaderControl1.Select = "diaocha";
            DiaoCha1.Select = "Wenti";
            if (Request.HttpMethod == "POST")
            {
                Maticsoft.Model.vote_options option = new Maticsoft.Model.vote_options();
                option.question_id = int.Parse(Request.QueryString["add"]);
                option.name = Request.Form["name"];
                option.is_br = int.Parse(Request.Form["is_br"]);
                option.is_input = int.Parse(Request.Form["is_input"]);
                option.is_show = int.Parse(Request.Form["is_show"]);
                option.order = int.Parse(Request.Form[BasePage.order]);
                new Maticsoft.BLL.vote_options().Add(option);
                Response.Redirect("DiaoCha_Wenti_Xuanxiang.aspx?id=" + option.question_id);
            }
        }
    }
}
