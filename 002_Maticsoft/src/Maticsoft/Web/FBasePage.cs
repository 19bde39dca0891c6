/*
 * Base page for front-end pages: OnLoad adds the editor script, records an inviting user and an
 * entry referrer, and applies city selection before the derived page runs. A valid r parameter
 * stores the inviting user's id in Session once per session. The gourl cookie is written only
 * while empty. An ename parameter naming a city saves its id in a one-year cookie and redirects so
 * the parameter is not handled again; IsUse can also trigger a redirect back to the same URL.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Utils;

namespace Maticsoft.Web
{
    public class FBasePage : Maticsoft.Web.BasePage
    {
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            this.IncludeEditorJS();
            // The invitor is recorded only if none is set yet and r resolves to an existing user;
            // a missing user or a non-positive value leaves it unset.
            if (Request["r"] != null && Session["invitor"]==null) {
                int invitor = Utils.Helper.GetInt(Request["r"],0);
                if (invitor > 0) {
                    Maticsoft.Model.UserInfo user = null;
                    Maticsoft.BLL.UserInfo userbll = new BLL.UserInfo();
                    user = userbll.GetModel(invitor);
                    if (user != null)
                        Session["invitor"] = user.Id;                    
                }
            }
            // Only the first value is kept: the referrer, or the fixed "直接输入网址" text passed as the
            // default.
            if(Utils.CookieHelper.GetCookieValue("gourl").Length == 0)
            {
                Utils.CookieHelper.SetCookie("gourl", Helper.GetString(Request.ServerVariables["HTTP_REFERER"], "直接输入网址"));
            }


            //判断是不是选择城市
            bool _issetcity = false;
            string _reurl = string.Empty;
            _issetcity = isselectcity();
            //判断是不是城市及重定向连接
            if (_issetcity) {
                // Renaming "ename=" to "n=" keeps the query string but stops isselectcity from
                // matching on the next request, so the redirect does not repeat. From the city
                // page, the user goes to the home page instead.
                _reurl = Request.Url.AbsoluteUri.Replace("ename=", "n=");
                //判断是否是城市页面
                if (_reurl.IndexOf("city.aspx") >= 0) {
                    _reurl = "~/index.aspx";
                }
            }
            //判断是否默认城市
            _issetcity = IsUse();
            //判断是否重定向
            if (_reurl.Length > 0) {
                // A city-selection redirect takes priority; the redirect to the same URL happens
                // only when there is none and IsUse returned true.
                Response.Redirect(_reurl);
                Response.End();            
            }else if (_issetcity) {
                Response.Redirect(Request.Url.AbsoluteUri);
                Response.End();
            }
        }


        /// <summary>
        /// 按页面选城市后的处理
        /// </summary>
        /// <returns></returns>
        protected bool isselectcity() {
            // Returns true only when ename names an existing row with Zone='city'; the first
            // match's id is saved in the cityid cookie for one year.
            string ename = Utils.Helper.GetString(Request["ename"], string.Empty);
            if (ename != string.Empty) {
                Maticsoft.BLL.Category bll = new BLL.Category();
                // Single quotes are doubled so the name stays inside the SQL string literal.
                System.Collections.Generic.List<Maticsoft.Model.Category> cities = bll.GetModelList("Zone='city' and ename='" + ename.Replace("'", "''") + "'");
                if (cities.Count > 0) {
                    Utils.CookieHelper.SetCookie("cityid",cities[0].Id.ToString(),System.DateTime.Now.AddYears(1));
                    //按页面选择城市返回true
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// 获取来自哪个域名
        /// </summary>
        private void getFromdomain(string url)
        {
            // With a null url the cookie is set from an empty domain, falling back to the "直接输入网址"
            // default.
            string tmpDomain = "";
            if (url != null)
            {
                string[] urlParts = url.Split(new Char[] { '/' });
                tmpDomain = urlParts[2];
            }
            Utils.CookieHelper.SetCookie("fromdomain",Helper.GetString(tmpDomain,"直接输入网址"));
        }

    }
}
