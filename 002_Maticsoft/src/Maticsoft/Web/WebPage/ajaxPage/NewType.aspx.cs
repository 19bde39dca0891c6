/*
 * Shows a category form for one zone and saves it. On a GET, the page titles the form from the
 * zone, or prefills it from an existing category when update carries an id. On a POST made with
 * the confirm button, it inserts a new category when no id was sent, or updates the category with
 * that id. It then redirects back to the referring page. cid and zone carry the record id and zone
 * between the GET and the POST.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Maticsoft.Common;
using Maticsoft.Model;
using System.Web.UI.HtmlControls;
using Utils;

namespace Maticsoft.Web.WebPage.ajaxPage
{
    public class NewType : System.Web.UI.Page
    {
        /// <summary>
        /// Zone code of the category; set from the request, setMing or the loaded record, and
        /// written into the saved model.
        /// </summary>
        protected string zone = string.Empty;
        /// <summary>
        /// An empty value means a new category; otherwise it holds the Id to update.
        /// </summary>
        protected string cid = string.Empty;
        protected HtmlGenericControl bian;
        protected HtmlGenericControl xin;
        protected HtmlGenericControl mingcheng;
        protected HtmlInputText name;
        protected HtmlInputText ename;
        protected HtmlInputText letter;
        protected HtmlInputText czone;
        protected HtmlInputText display;
        protected HtmlInputText sort_order;
        public string message = "";
        private Maticsoft.BLL.Category category = new Maticsoft.BLL.Category();

        protected override void OnLoad(EventArgs e)
        {
            // Both values fall back to an empty string when the request does not carry them.
            cid = Helper.GetString(Request["id"], string.Empty);
            zone = Helper.GetString(Request["zone"], string.Empty);

            if (Request.HttpMethod != "POST")
            {
                // A zone name means a new-category form: the bian element is hidden and the
                // heading comes from the zone.
                if (Request["Zone"] != null)
                {
                    bian.Visible = false;
                    mingcheng.InnerText = setMing(Request["Zone"].ToString());
                }

                // update carries the Id to edit; int.Parse throws if it is not an integer. The xin
                // element is hidden and the inputs are prefilled.
                if (Request["update"] != null)
                {
                    xin.Visible = false;
                    setValue(int.Parse(Request["update"].ToString()));
                }
            }
            else
            {
                // Only a post made with the confirm button saves; other posts fall through and
                // just re-render the page.
                if (Request.Form["buttontype"] == "确定")
                {
                    if (cid == "")
                    {
                        insertValue();
                    }
                    else
                    {
                        updateValue();
                    }
                    // Redirects to the referring page; this needs a Referer header, since
                    // UrlReferrer is dereferenced directly.
                    Response.Redirect(Request.UrlReferrer.AbsoluteUri);

                    Response.End();
                }

            }

        }


        /// <summary>
        /// Maps a known zone code to its heading; an unknown code gives an empty heading but is
        /// still stored in zone.
        /// </summary>
        private string setMing(string zoneName)
        {
            string title = "";
            if (zoneName == "public")
            {
                title = "讨论区分类";
            }
            else if (zoneName == "city")
            {
                title = "城市分类";
            }
            else if (zoneName == "express")
            {
                title = "快递公司分类";
            }
            else if (zoneName == "partner")
            {
                title = "商户分类";
            }
            else if (zoneName == "group")
            {
                title = "项目分类";
            }
            else if (zoneName == "grade")
            {
                title = "用户等级分类";
            }

            zone = zoneName;
            return title;
        }

        /// <summary>
        /// If no category has this Id, the inputs stay empty and cid and zone keep their request
        /// values.
        /// </summary>
        private void setValue(int id)
        {
            IList<Category> list = category.GetModelList("Id=" + id + "");
            foreach (Category model in list)
            {
                name.Value = model.Name;
                ename.Value = model.Ename;
                letter.Value = model.Letter;
                // Display is normalized to exactly "N" or "Y": any stored value other than "N"
                // shows as "Y".
                if (model.Display == "N")
                {
                    display.Value = "";
                    display.Value = "N";
                }
                else
                {
                    display.Value = "";
                    display.Value = "Y";
                }
                sort_order.Value = model.Sort_order.ToString();
                cid = model.Id.ToString();
                czone.Value = model.Czone;
                zone = model.Zone;
            }
        }

        /// <summary>
        /// Needs cid to be an integer; int.Parse throws otherwise and nothing is saved.
        /// </summary>
        private void updateValue()
        {
            Category model = new Category();
            model.Id = int.Parse(cid);
            model.Name = name.Value;
            model.Ename = ename.Value;
            // The letter is stored uppercased, and an empty input is stored as "N".
            if (letter.Value != string.Empty)
                model.Letter = letter.Value.ToUpper();
            else model.Letter = "N";
            model.Czone = czone.Value;
            model.Zone = zone;
            model.Display = display.Value.ToUpper();
            // A sort order that is not a number falls back to 0.
            model.Sort_order = Helper.GetInt(sort_order.Value, 0);
            category.Update(model);
        }

        private void insertValue()
        {
            Category model = new Category();
            model.Name = name.Value;
            model.Ename = ename.Value;
            if (letter.Value != string.Empty)
                model.Letter = letter.Value.ToUpper();
            else model.Letter = "N";
            model.Czone = czone.Value;
            model.Zone = zone;
            model.Display = display.Value.ToUpper();
            model.Sort_order = Helper.GetInt(sort_order.Value, 0);

            // The result of Add is checked, but nothing happens on either outcome.
            if (category.Add(model) > 0)
            {
            }
        }

    }
}
