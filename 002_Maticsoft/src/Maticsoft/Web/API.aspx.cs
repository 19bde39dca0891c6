/*
 * Serves an XML feed of current group-buy deals, built from an HTML template file. OnLoad reads
 * the template name from the key parameter and the city filter into cityename. GetAPI loads the
 * template from ~/apitemplate and caches it until the file changes. ConvertAPI then fills the loop
 * block once per matching Team row, and afterwards fills the site-wide placeholders across the
 * whole document. The code parameter only chooses the XML declaration and the response encodings.
 */
using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Specialized;
using System.Web;
using System.Web.Caching;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Utils;
using Maticsoft.DBUtility;
using System.IO;

namespace Maticsoft.Web
{
    public class API : FBasePage
    {
        /// <summary>
        /// Filled by the query in ConvertAPI; each row produces one copy of the template's loop
        /// block.
        /// </summary>
        protected DataTable teamtable = new DataTable();
        protected string cityename = String.Empty;
        protected override void OnLoad(EventArgs e)
        {
            Response.ContentType = "text/xml";
            String name = Utils.Helper.GetString(Request["key"], String.Empty);
            String code = Utils.Helper.GetString(Request["code"], String.Empty);
            cityename = Helper.GetString(Request["city"], String.Empty);//城市过滤
            // With no key the body stays empty, but the Response.End below still runs.
            if(name!=String.Empty)
            {
                String html = GetAPI(name);
                // Only the exact lowercase value gb2312 switches the declaration and both response
                // encodings to GB2312. Any other value, including none, gets a UTF-8 declaration.
                if (code != "gb2312")
                {
                    html = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n" + html;
                }
                else
                {
                    html = "<?xml version=\"1.0\" encoding=\"GB2312\"?>\r\n" + html;
                    Response.HeaderEncoding = System.Text.Encoding.GetEncoding("GB2312");
                    Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
                }
                // The declaration is prepended before ConvertAPI runs, so its input is never empty
                // here. With a missing template, the output is just the declaration.
                Response.Write(ConvertAPI(html));
             
            }
            Response.End();
        }
        
        private String GetAPI(String name)//缓存模板
        {
            String html = String.Empty;
            if (name == String.Empty)
                return html;
            // The cache key is the raw template name. The entry carries a CacheDependency on the
            // file, so editing the file evicts it. A missing file caches nothing and yields an
            // empty string.
            Object obj = HttpContext.Current.Cache[name];
            if (obj == null)
            {
                String path = Server.MapPath("~/apitemplate/" + name + ".htm");
                if (File.Exists(path))
                {
                    html = File.ReadAllText(path);
                    HttpContext.Current.Cache.Add(name, html, new CacheDependency(path), System.Web.Caching.Cache.NoAbsoluteExpiration, System.Web.Caching.Cache.NoSlidingExpiration, System.Web.Caching.CacheItemPriority.Normal, null);
                }

            }
            else
                html = obj.ToString();
            return html;
        }
        private String ConvertAPI(String api)//替换模板
        {
            // Site-wide placeholders, applied after loop expansion to the whole document. The site
            // name is wrapped in CDATA.
            NameValueCollection sourceValues = new NameValueCollection();
            sourceValues.Add("网站名称", "<![CDATA["+ASSystem.sitename+"]]>");
            sourceValues.Add("网站地址", WWWprefix);
            sourceValues.Add("当前日期", DateTime.Now.ToString("yyyy-MM-dd"));
            sourceValues.Add("版本号", 1.0m.ToString());
            if (api == String.Empty)
                return String.Empty;
        
            // Captures the text between <!--loop--> and <!--end--> lazily, so it stops at the
            // first end marker. It also consumes one optional newline on each side, so the marker
            // lines leave no blank lines behind.
            Regex r = new Regex(@"\r?\n?<!--loop-->((.|\s)+?)<!--end-->\r?\n?");
            Match m = r.Match(api);
            // Only the first block's inner text is used as the row template. With no block,
            // regionStr is empty, every row appends nothing, and the later Replace changes
            // nothing.
            String regionStr = r.Replace(m.Value, "$1");
            StringBuilder sb = new StringBuilder();

            // Selects teams whose begin-end range contains the current time, whose type is normal,
            // and that are either unlimited (Max_number 0) or below Max_number. Each row is joined
            // with its city name, group name and partner details. The whole query is wrapped as
            // derived table t3 for SelectByFilter.
            String strSql = "(select t2.*,title,homepage,Contact,Phone,Address,location from (select t1.*,Category.Name as groupname from(select Team.Id as teamid,Category.Name as cityname,Team.Product as productname,Team.Image,team.Partner_id,Team.Begin_time,Team.End_time,Team.Market_price,Team.Team_price,Team.Now_number,Per_number,Min_number,Team.Summary,Team.Detail,Team.Group_id from Team left join Category on(Team.City_id=Category.Id) where Team.Begin_time<='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'<=Team.End_time and Team.Team_type='normal' and ((Team.Max_number>0 and Team.Now_number<Team.Max_number)or(Team.Max_number=0)))  t1 left join Category on(t1.Group_id=Category.Id)) as t2 left join partner on t2.Partner_id=partner.id) t3";
            // Adds a city filter unless the parameter is empty or equals quanguo in any letter
            // case. Quotes are doubled before the value is embedded.
            if (cityename != String.Empty && cityename.ToLower() != "quanguo")
            {
                strSql = "(select t2.*,title,homepage,Contact,Phone,Address,location from (select t1.*,Category.Name as groupname from(select Team.Id as teamid,Category.Name as cityname,Team.Product as productname,Team.Image,team.Partner_id,Team.Begin_time,Team.End_time,Team.Market_price,Team.Team_price,Team.Now_number,Per_number,Min_number,Team.Summary,Team.Detail,Team.Group_id from Team left join Category on(Team.City_id=Category.Id) where Category.ename='" + cityename.Replace("'", "''") + "' and Team.Begin_time<='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'<=Team.End_time and Team.Team_type='normal' and ((Team.Max_number>0 and Team.Now_number<Team.Max_number)or(Team.Max_number=0)))  t1 left join Category on(t1.Group_id=Category.Id)) as t2 left join partner on t2.Partner_id=partner.id) t3";
            }
            // Rows come back newest Begin_time first, which is the order the loop output follows.
            teamtable = DbHelperSQL.SelectByFilter("*", String.Empty, "Begin_time desc", strSql);

            for (int i = 0; i < teamtable.Rows.Count; i++)
            {
                DataRow dr = teamtable.Rows[i];

                // Per-row placeholder values. Free-text fields are wrapped in CDATA so markup
                // inside them does not break the XML.
                NameValueCollection destValues = new NameValueCollection();
                destValues.Add("分类", dr["groupname"].ToString());
                destValues.Add("最小成团人数", dr["Min_number"].ToString());
                destValues.Add("限购数量", dr["Per_number"].ToString());
                destValues.Add("已购人数", dr["now_number"].ToString());
                destValues.Add("商品描述", "<![CDATA["+dr["Detail"].ToString()+"]]>");
                destValues.Add("商品简介", "<![CDATA[" + dr["Summary"].ToString() + "]]>");
                // GetDiscount's result is computed from market and team price, with the character
                // 折 stripped.
                destValues.Add("折扣", WebSiteHelper.GetDiscount(Convert.ToDecimal(dr["Market_price"]), Convert.ToDecimal(dr["Team_price"])).Replace("折", ""));
                destValues.Add("团购价", dr["Team_price"].ToString());
                destValues.Add("市场价", dr["Market_price"].ToString());
                destValues.Add("结束时间年月日时分秒", Convert.ToDateTime(dr["End_time"]).ToString("yyyyMMddHHmmss"));
                destValues.Add("开始时间年月日时分秒", Convert.ToDateTime(dr["Begin_time"]).ToString("yyyyMMddHHmmss"));
                destValues.Add("开始时间戳", Helper.GetTimeFix(Convert.ToDateTime(dr["Begin_time"])).ToString());
                destValues.Add("结束时间戳", Helper.GetTimeFix(Convert.ToDateTime(dr["End_time"])).ToString());
                destValues.Add("结束时间年-月-日 时:分:秒", Convert.ToDateTime(dr["End_time"]).ToString("yyyy-MM-dd HH:mm:ss"));
                destValues.Add("开始时间年-月-日 时:分:秒", Convert.ToDateTime(dr["Begin_time"]).ToString("yyyy-MM-dd HH:mm:ss"));
                destValues.Add("项目ID", dr["teamid"].ToString());
                String img = dr["image"].ToString();
                // Drops the first character of the stored image path before prefixing the site
                // address. For example, "/img/a.jpg" becomes WWWprefix + "img/a.jpg".
                if (img.Length > 0) img = img.Substring(1);
                destValues.Add("商品图片", WWWprefix + img);
                destValues.Add("商品名称", "<![CDATA["+dr["productname"].ToString()+"]]>");
                String city = dr["cityname"].ToString();
                // A row whose city is 全国 gets an empty 城市. 城市必 always gets a name, falling back to
                // 全国.
                if(city=="全国")city=String.Empty;
                destValues.Add("城市", city);
                if(city==String.Empty)destValues.Add("城市必","全国"); else destValues.Add("城市必", city);
                destValues.Add("项目地址", WWWprefix + "team.aspx?id=" + dr["teamid"]);
                destValues.Add("商户名称", "<![CDATA["+dr["title"].ToString()+"]]>");
                destValues.Add("商户网站", "<![CDATA[" + dr["homepage"].ToString() + "]]>");
                destValues.Add("商户联系人", "<![CDATA["+dr["contact"].ToString()+"]]>");
                destValues.Add("商户联系电话", "<![CDATA["+dr["phone"].ToString()+"]]>");
                destValues.Add("商户联系地址", "<![CDATA["+dr["address"].ToString()+"]]>");
                // Each row starts from a fresh copy of the block template, so replacements never
                // carry over between rows.
                String region = regionStr;
                for (int j = 0; j < destValues.Keys.Count; j++)
                {
                    String key = destValues.Keys[j];
                    // Matches {key} or {key,N}, with group 3 holding N. The key is inserted into
                    // the pattern as-is.
                    Regex reg = new Regex(@"{(" + key + ")}|{(" + key + "),(\\d+)}");
                    MatchCollection mc = reg.Matches(region);
                    for (int ci = 0; ci < mc.Count; ci++)
                    {
                        String value = Helper.GetString(destValues[key], String.Empty);
                        // Replacing the match with $3 leaves just N, or an empty string for plain
                        // {key}. For example, {商品名称,10} gives "10", so Helper.SubString is called
                        // with 20.
                        String lengthText = reg.Replace(mc[ci].Value, "$3");
                        bool replaced = false;
                        if (lengthText != String.Empty)
                        {
                            int length = Helper.GetInt(lengthText, 0);
                            if (length > 0)
                            {
                                // CDATA markers are removed before truncation and added back
                                // afterwards. A truncated value therefore always ends up in one
                                // CDATA section, even a numeric field.
                                region = region.Replace(mc[ci].Value, "<![CDATA["+Helper.SubString(value.Replace("<![CDATA[","").Replace("]]>","") , (length * 2))+"]]>");
                                replaced = true;
                            }
                        }
                        // A zero or non-numeric N falls back to the full value.
                        if (!replaced) region = region.Replace(mc[ci].Value, value);
                    }
                }
                sb.Append(region);
            }

            regionStr = sb.ToString();

            // Every loop block in the document is replaced by the same concatenated rows.
            api = r.Replace(api, regionStr);

            // Runs on the whole expanded document, so site-wide placeholders work inside and
            // outside the loop. Unlike the row pattern, the braces here are escaped.
            for (int i = 0; i < sourceValues.Keys.Count; i++)
            {
                String key = sourceValues.Keys[i];
                Regex reg = new Regex(@"\{(" + key + ")\\}|\\{(" + key + "),(\\d+)\\}");
                MatchCollection mc = reg.Matches(api);
                String value = Helper.GetString(sourceValues[key], String.Empty);
                for (int ci = 0; ci < mc.Count; ci++)
                {
                    String lengthText = reg.Replace(mc[ci].Value, "$3");
                    bool replaced = false;
                    if (lengthText != String.Empty)
                    {
                        int length = Helper.GetInt(lengthText, 0);
                        if (length > 0)
                        {
                            api = api.Replace(mc[ci].Value, Helper.SubString(value, (length * 2)));
                            replaced = true;
                        }
                    }
                    if (!replaced) api = api.Replace(mc[ci].Value, value);
                }
            }
            // Any {城市必} left outside the loop becomes 全国.
            api = api.Replace("{城市必}", "全国");
            Regex sequencereg = new Regex(@"\{(" + "编号" + ")\\}");
            MatchCollection seqM = sequencereg.Matches(api);
            for (int ci = 0; ci < seqM.Count; ci++)
            {
                // Each pass replaces only the first remaining {编号}, which numbers the occurrences
                // 1, 2, 3 in document order.
                api = sequencereg.Replace(api, (ci + 1).ToString(), 1);
            }

            return api;
        }
    }
}
