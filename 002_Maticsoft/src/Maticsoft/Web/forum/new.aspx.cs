/*
 * Lets a signed-in user start a new forum topic. Every load fills two category lists for the
 * markup: the categories matching the current city's ename, and the public ones. A form post whose
 * commit value is "成立" sends anonymous users to the login page. Otherwise AddBBs validates the
 * title and content, saves the topic and redirects to it. falg is true whenever an ASNzY parameter
 * is present.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;

namespace Maticsoft.Web.forum
{
    public class _new : FBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected Maticsoft.Web.UserControls.blocksubscribe blocksubscribe1;
        protected UserControls_CFooterControl CFooterControl1;

        /// <summary>
        /// Categorylist holds the categories whose ename equals the current city's Ename, and
        /// catelist holds those in the public zone.
        /// </summary>
        public List<Maticsoft.Model.Category> Categorylist = new List<Maticsoft.Model.Category>();

        public List<Maticsoft.Model.Category> catelist = new List<Maticsoft.Model.Category>();
        public bool falg = false;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            GetCategory();

            if (Request["ASNzY"] != null)
            {
                falg = true;
            }

            if (Request.Form["commit"] == "成立")
            {
                if (!this.Page.User.Identity.IsAuthenticated || this.Page.User.Identity.Name == "")
                {
                    Response.Redirect("/account/Login.aspx");
                }
                else
                {
                    AddBBs();
                }
            }
        }

        /// <summary>
        /// Returns whatever Category.Get_name gives for the ename, so the markup can show a
        /// category's name.
        /// </summary>
        public string Get_name(string ename)
        {
            string name = "";
            Maticsoft.BLL.Category bllCategory = new Maticsoft.BLL.Category();
            name = bllCategory.Get_name(ename);
            return name;

        }

        public void GetCategory()
        {
            Maticsoft.BLL.Category cate = new Maticsoft.BLL.Category();
            string City_name = "";
            // With no current city the filter becomes ename='', which selects categories with an
            // empty ename.
            if (CurrentCity != null)
            {
                City_name = CurrentCity.Ename;
            }
            Categorylist = cate.GetModelList("ename='" + City_name + "'");
            catelist = cate.GetModelList("Zone='public'");
        }

        public void AddBBs()
        {
            Maticsoft.BLL.UserInfo userBll = new Maticsoft.BLL.UserInfo();

            // Convert.ToInt32 returns 0 for a missing category value and throws for a non-numeric
            // one.
            int Public_id = Convert.ToInt32(Request["category"]);
            string Title = Request["title"];
            string Content = Request["content"];
            string ParentId = "0";
            string UserId = userBll.Getuserid(UserName).ToString();
            // Any < or > in the title or the content rejects the post: an error is set and the
            // user is redirected back to new.aspx. The message means "illegal parameters were
            // entered, submission failed".
            if (Title.IndexOf("<") != -1 || Title.IndexOf(">") != -1 || Content.IndexOf("<") != -1 || Content.IndexOf(">") != -1)
            {
                SetError("您输入了非法参数，提交失败"); 
                Response.Redirect("new.aspx");
            }
            else
            {
                Maticsoft.BLL.topic bll = new Maticsoft.BLL.topic();
                Maticsoft.Model.topic mod = new Maticsoft.Model.topic();

                mod.Public_id = Public_id;
                mod.Title = Title;
                mod.Content = Content;
                mod.Parent_id = Convert.ToInt32(ParentId);
                mod.User_id = Convert.ToInt32(UserId);
                // A new topic is top-level (parent 0) and starts with zero replies and views. Its
                // creation and last-activity times are both set to now.
                mod.Reply_number = 0;
                mod.View_number = 0;
                mod.create_time = System.DateTime.Now;
                mod.Last_time = System.DateTime.Now;
                if (bll.Add(mod) > 0)
                {
                    // Add's return value is used only as a success flag. The new topic's id is
                    // found again by user, title and creation time before redirecting to it.
                    Response.Redirect("topic.aspx?id=" + bll.Getbbsid(mod.User_id, mod.Title, mod.create_time));
                }
                else
                {
                    SetError("error");
                }
            }
            
        }
    }
}
