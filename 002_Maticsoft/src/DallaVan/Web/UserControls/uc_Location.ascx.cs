using System;
using System.Collections.Generic;
using System.Text;

namespace DallaVan.Web.UserControls
{
    /// <summary>
    /// 首页广告位 (Location.location=1): 显示当天有效的广告内容
    /// </summary>
    public class uc_Location : System.Web.UI.UserControl
    {
        protected string html = string.Empty;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            List<Maticsoft.Model.Location> list = new Maticsoft.BLL.Location().GetModelList("location=1 and visibility=1 and convert(varchar(10),begintime,120)<='" + today + "' and convert(varchar(10),endtime,120)>='" + today + "' order by height desc");
            StringBuilder sb = new StringBuilder();
            foreach (Maticsoft.Model.Location model in list)
            {
                sb.Append("<div class=\"location\">" + model.locationname + "</div>");
            }
            html = sb.ToString();
        }
    }
}
