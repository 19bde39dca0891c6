using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Utils;
using Maticsoft.Model;

namespace Maticsoft.Web.forum
{
    public partial class index : FBasePage
    {
        public List<Maticsoft.Model.topic> bbslist = new List<Maticsoft.Model.topic>();
        public string pagenum = "1";

        public string strpage;
        public int typeid;

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected Maticsoft.Web.UserControls.blocksubscribe blocksubscribe1;
        protected UserControls_CFooterControl CFooterControl1;


        #region on load
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SetTitle("讨论区");
            if (Request["pgnum"] != null)
            {
                if (Utility.IsNum(Request["pgnum"].ToString()))
                {
                    pagenum = Request["pgnum"].ToString();
                }
                else
                {
                    SetError("您输入的参数非法");
                }
            }
            Get_Bbs();
        }
        #endregion
        public string Get_name(string ename)
        {
            string name = "";
            Maticsoft.BLL.Category cb = new Maticsoft.BLL.Category();
            name = cb.Get_name(ename);
            return name;
        }
        public string Gettype(string id)
        {
            Maticsoft.BLL.Category bll = new Maticsoft.BLL.Category();
            Maticsoft.Model.Category category = new Maticsoft.Model.Category();
            string zoneLabel = "";
            if (id != "0")
            {
                category = bll.GetModel(Convert.ToInt32(id));
                if (category.Zone == "city")
                {
                    zoneLabel = "本地";
                }
                else
                {
                    zoneLabel = "公共";
                }
            }
            else
            {
                zoneLabel = "";
            }
            return zoneLabel;
        }
        public void Get_Bbs()
        {
            int totalCount = 0;
            Maticsoft.BLL.topic topic = new Maticsoft.BLL.topic();
            string ename = "";
            if (CurrentCity != null)
            {
                ename = CurrentCity.Ename;
            }
            string viewname = "(select topic.* from topic left join category on(topic.public_id=category.id)) ttt1";
            bbslist = topic.Searchtopic1(30, Convert.ToInt32(pagenum), "*", "order by Head desc,create_time desc", "Parent_id=0", out totalCount, viewname);
            if (bbslist.Count == 0)
            {
                strpage = "对不起，没有相关数据";
            }
            else
            {
                if (totalCount >= 30)
                {
                    strpage = topic.GetBBsPageStr(totalCount, Convert.ToInt32(pagenum), 30);
                }
            }
        }
    }
}
