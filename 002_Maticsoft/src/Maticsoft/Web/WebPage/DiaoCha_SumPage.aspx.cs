/*
 * Renders the admin list of vote questions as an HTML table and lets a link in each row switch a
 * question between shown and hidden. OnLoad builds the table first and only then applies any
 * change_show/show request, so the rows drawn on that same request still show the state from
 * before the update. Each row's toggle link points back to this page with change_show set to the
 * opposite of the row's current is_show. setShow then writes the whole question record back with
 * the new flag.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Maticsoft.Web.WebPage
{
    public partial class DiaoCha_SumPage : Maticsoft.Web.SystemBBasePage
    {
        /// <summary>
        /// Shared by getSumPage and setShow. The page object is created per request, so this
        /// instance is too.
        /// </summary>
        private Maticsoft.BLL.vote_question questionBll = new Maticsoft.BLL.vote_question();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Sets which entry the header control and the section menu control show as current.
            CHeaderControl1.Select = "diaocha";
            DiaoCha1.Select = "Wenti";
            getSumPage();
            // Only change_show is checked for null. Both values must parse as integers, so a
            // missing or non-numeric show throws from int.Parse here.
            if (Request.QueryString["change_show"] != null)
            {
                setShow(int.Parse(Request.QueryString["change_show"].ToString()),int.Parse(Request.QueryString["show"].ToString()));
            }
        }

        private void getSumPage()
        {
            System.Text.StringBuilder bufHeader = new System.Text.StringBuilder();
            System.Text.StringBuilder bufRows = new System.Text.StringBuilder();
            bufHeader.Append("<tr >");
            bufHeader.Append("<td width='40'>ID</td>");
            bufHeader.Append("<td width='400'>标题</td>");
            bufHeader.Append("<td width='100'>状态</td>");
            bufHeader.Append("<td width='100'>排序</td>");
            bufHeader.Append("<td width='500'>操作</td>");
            bufHeader.Append("</tr>");

            // i counts rendered rows for striping: rows 0, 2 and 4 get class 'alt', and rows 1 and
            // 3 get a plain tr.
            int i = 0;
            // An empty filter string asks GetModelList for every question, in whatever order it
            // returns them.
            foreach (Maticsoft.Model.vote_question item in questionBll.GetModelList(""))
            {
                if (i % 2 != 0)
                {
                    bufRows.Append("<tr>");
                }
                else
                {
                    bufRows.Append("<tr class='alt'>");
                }
                bufRows.Append("<td>" + item.id + "</td>");
                bufRows.Append("<td>" + HttpUtility.HtmlEncode(item.Title) + "</td>"); 
                // Only 1 and 0 produce a status cell. Any other is_show value leaves that cell
                // out, so the later cells in the row shift one column left.
                if (item.is_show==1)
                {
                    bufRows.Append("<td>显示</td>");
                }
                else if (item.is_show ==0)
                {
                    bufRows.Append("<td> 隐藏</td>");
                }
                bufRows.Append("<td>" + item.order+ "</td>");
                bufRows.Append("<td class='op'>");

                // The link offers the opposite state: is_show 1 links change_show=0, 0 links
                // change_show=1, and any other value falls back to the hide link.
                if (item.is_show == 1)
                {
                    bufRows.Append("<a href='DiaoCha_SumPage.aspx?change_show=0&show="+item.id+"'>隐藏</a>\x0009");

                }
                else if (item.is_show == 0)
                {
                    bufRows.Append("<a href='DiaoCha_SumPage.aspx?change_show=1&show=" + item.id + "'>显示</a>\x0009");
                }
                else
                {
                    bufRows.Append("<a href='DiaoCha_SumPage.aspx?change_show=0&show=" + item.id + "'>隐藏</a>\x0009");
                }
               
                bufRows.Append("<a href='DiaoCha_Wenti_Xuanxiang.aspx?id=" + item.id + "'>选项</a>");
                bufRows.Append("<a href='DiaoCha_Wenti_Bianji.aspx?edit="+item.id+"'>编辑</a>");
                bufRows.Append("<a class=\"remove-record\" href='DiaoCha_SumPage.aspx?del="+item.id+"'>删除</a>");
                bufRows.Append("</td>");
                bufRows.Append("</tr>");
                i++;
            }
            // Literal1 receives the header row and Literal2 the body rows, so the markup must wrap
            // them in one table.
            Literal1.Text = bufHeader.ToString();
            Literal2.Text = bufRows.ToString();
        }


        /// <summary>
        /// Builds a fresh model from the row(s) matching questionId, copying id, Title, Type and
        /// order and replacing is_show. Fields not copied keep the new model's defaults when Update
        /// writes it. If several rows matched, the last one would win.
        /// </summary>
        private void setShow(int isShow,int questionId)
        {
            Maticsoft.Model.vote_question question = new Maticsoft.Model.vote_question();
            foreach (Maticsoft.Model.vote_question item in questionBll.GetModelList("id="+questionId))
            {
                question.id = item.id;
                question.Title = item.Title;
                question.Type = item.Type;
                question.order = item.order;
                question.is_show = isShow;

            }
            questionBll.Update(question);
            SetSuccess("更新成功！");
        }
        
    }
}
