/*
 * Builds the header data for a storefront page: the current city name and id, the navigation menu
 * HTML and the city list HTML. OnLoad reads CurrentCity, ASSystem, CurrentTeam and CityList from
 * the base control and tests the request's absolute URL against fixed paths to decide which menu
 * item gets the "dangqian" class. Items are appended to menuhtml in a fixed order, and the home
 * item is prepended last because whether it is highlighted depends on whether any other item
 * already matched. The city list is then built from CityList rows flagged for display.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Web;
using Maticsoft.BLL;
public class UserControls_CHeaderControl : BaseUserControl
{
    /// <summary>
    /// Becomes true only when a displayed city row has the same id as CurrentCity; it stays false
    /// when there is no current city or its row is hidden.
    /// </summary>
    protected bool result = false;
    protected string cityname = string.Empty;
    protected string curcityid = string.Empty;
    protected string headlogo = string.Empty;
    protected DataTable citys = new DataTable();
    protected string cityshtml = string.Empty;
    protected bool opensmssubscribe = false;

    protected string menuhtml = string.Empty;


    protected bool trsimple = false;
    protected string couponname = string.Empty;
    protected int invitecredit = 0;
    protected string abbreviation = string.Empty;
    /// <summary>
    /// Holds the total row count of CityList, hidden cities included.
    /// </summary>
    protected int count = 0;
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        if (CurrentCity != null)
        {
            cityname = CurrentCity.Name;
            curcityid = CurrentCity.Id.ToString();
        }
        else
        {
            // Without a current city the header shows the all-cities label and uses id "0".
            cityname = "全部城市";
            curcityid = "0";
        }






        // Set whenever a non-home menu item matches the URL; the home-item test near the end reads
        // it so two items are not both highlighted.
        bool otherItemCurrent = false;

        // The URL tests below are plain substring searches over the whole absolute URL, so a path
        // or query text anywhere in it can match.
        string url = Request.Url.AbsoluteUri;

        if (url.IndexOf("/team/index.aspx") < 0)
        {
            menuhtml += "<li><a href=\"/team/index.aspx\">往期团购</a></li>";
        }
        else
        {
            menuhtml += "<li class=\"dangqian\"><a href=\"/team/index.aspx\">往期团购</a></li>";
            otherItemCurrent = true;
        }
        // Every item added inside this block, including the help item, depends on ASSystem being
        // present; the Nav flags only add an item when greater than zero.
        if (ASSystem != null)
        {
            
            headlogo = ASSystem.headlogo;
            opensmssubscribe = Convert.ToBoolean(ASSystem.Smssubscribe);

            if (ASSystem.Navseconds > 0)
            {
                if (url.IndexOf("/team/seconds.aspx") < 0)
                {
                    menuhtml += "<li><a href=\"/team/seconds.aspx\">秒杀抢团</a></li>";
                }
                else
                {
                    menuhtml += "<li class=\"dangqian\"><a href=\"/team/seconds.aspx\">秒杀抢团</a></li>";
                    otherItemCurrent = true;
                }
            }
            if (ASSystem.Navgoods > 0)
            {
                if (url.IndexOf("/team/goods.aspx") < 0)
                {
                    menuhtml += "<li><a href=\"/team/goods.aspx\">热销商品</a></li>";
                }
                else
                {
                    menuhtml += "<li class=\"dangqian\"><a href=\"/team/goods.aspx\">热销商品</a></li>";
                    otherItemCurrent = true;
                }
            }

            if (ASSystem.Navpartner > 0)
            {
                if (url.IndexOf("/partner/index.aspx") < 0)
                {
                    menuhtml += "<li><a href=\"/partner/index.aspx\">品牌商户</a></li>";
                }
                else
                {
                    menuhtml += "<li class=\"dangqian\"><a href=\"/partner/index.aspx\">品牌商户</a></li>";
                    otherItemCurrent = true;
                }
            }

            // Any URL containing "/help" counts as the help section. If it also contains "link"
            // the item is not highlighted, but otherItemCurrent is still set, so the home item is
            // not highlighted either.
            if (url.IndexOf("/help") < 0)
            {
                menuhtml += "<li><a href=\"/help/tour.aspx\">团购达人</a></li>";
            }
            else
            {
                if (!url.Contains("link"))
                    menuhtml += "<li class=\"dangqian\"><a href=\"/help/tour.aspx\">团购达人</a></li>";
                else
                    menuhtml += "<li><a href=\"/help/tour.aspx\">团购达人</a></li>";
                otherItemCurrent = true;
            }

            if (ASSystem.navforum > 0)
            {
                if (url.IndexOf("/forum/index.aspx") < 0)
                {
                    menuhtml += "<li><a href=\"/forum/index.aspx\">讨论区</a></li>";
                }
                else
                {
                    menuhtml += "<li class=\"dangqian\"><a href=\"/forum/index.aspx\">讨论区</a></li>";
                    otherItemCurrent = true;
                }
            }

            if (ASSystem.Trsimple > 0)
            {
                trsimple = true;
            }

            couponname = ASSystem.Couponname;
            // The credit is floored before conversion, so 12.9 becomes 12; GetInt is given 0 as
            // its fallback value.
            invitecredit = Utils.Helper.GetInt(Math.Floor(ASSystem.Invitecredit), 0);
            abbreviation = ASSystem.abbreviation;
        }
        // ASSystem is tested again because this check sits outside the block above.
        if (ASSystem != null && ASSystem.GouwuChe > 0)
        {
            if (url.IndexOf("/shopcart/show.aspx") < 0)
            {
                menuhtml += "<li><a href=\"/shopcart/show.aspx\">购物车</a></li>";
            }
            else
            {
                menuhtml += "<li class=\"dangqian\"><a href=\"/shopcart/show.aspx\">购物车</a></li>";
                otherItemCurrent = true;
            }
        }

        if (url.IndexOf("/index.aspx") > 0 && !otherItemCurrent && (!url.Contains("coupon") && !url.Contains("credit") && !url.Contains("order"))
            ||
            (url.Contains("team.aspx")&& CurrentTeam!=null &&CurrentTeam.Team_type=="normal")
            )
        {
            // Prepending keeps the home item first in the menu whatever was appended before it.
            menuhtml = "<li class=\"dangqian\"><a href=\"/index.aspx\">今日团购</a></li>" + menuhtml;
        }
        else
        {
            menuhtml = "<li><a href=\"/index.aspx\">今日团购</a></li>" + menuhtml;
        }


        citys = CityList;
        count = citys.Rows.Count;
        for (int i = 0; i < citys.Rows.Count; i++)
        {
            // Only rows whose Display value is "Y", in any letter case, are listed; the row id is
            // converted to int to compare with the current city.
            if (citys.Rows[i]["Display"].ToString().ToUpper() == "Y")
            {
                if (CurrentCity != null && CurrentCity.Id == Convert.ToInt32(citys.Rows[i]["id"]))
                {
                    result = true;
                    cityshtml = cityshtml + "<li class=\"dangqian\"><a href=\"/city.aspx?ename=" + citys.Rows[i]["Ename"] + "\">" + citys.Rows[i]["Name"] +
                     "</a></li>";
                }
                else
                {
                    cityshtml = cityshtml + "<li><a href=\"/city.aspx?ename=" + citys.Rows[i]["ename"] + "\">" + citys.Rows[i]["Name"] +
                    "</a></li>";
                }
            }
        }
    }
}
