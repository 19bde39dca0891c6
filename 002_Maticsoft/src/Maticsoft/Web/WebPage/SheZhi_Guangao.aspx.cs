using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Maticsoft.BLL;
using Maticsoft.Common;
namespace Maticsoft.Web.WebPage
{
    public class SheZhi_Guangao : FBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_HeaderControl HeaderControl1;
        protected Maticsoft.Web.WebPage.UserControls.SheZhi SheZhi1;
        protected System.Web.UI.WebControls.TextBox txttitle;
        protected System.Web.UI.HtmlControls.HtmlTextArea locationname;
        protected System.Web.UI.WebControls.TextBox txtstart;
        protected System.Web.UI.WebControls.TextBox txtend;
        protected System.Web.UI.WebControls.DropDownList ddllocation;
        protected System.Web.UI.WebControls.TextBox txtheight;
        protected System.Web.UI.WebControls.DropDownList ddldisplay;
        protected System.Web.UI.WebControls.Button Button2;
        protected UserControls_FooterControl FooterControl1;

        public string pageurl;
        public string pic;
        public string swf;
        public string width;
        public string height;
        public string vis;
        public string hid;
        public string strEndTime;
        public string strStartTime;
        public SheZhi_Guangao()
        {
            swf = "none";
            width = "";
            height = "";
            vis = "";
            hid = "";
            DateTime nowTime = DateTime.Now;
            nowTime = nowTime.AddDays(6);
            strEndTime = nowTime.ToString("yyyy-MM-dd");
            nowTime = DateTime.Now;
            strStartTime = nowTime.ToString("yyyy-MM-dd");
            start = new DateTime();
            end = new DateTime();


        }
        public DateTime start;
        public DateTime end;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            HeaderControl1.Select = "shezhi";
            SheZhi1.Select = "Go";
            if (!IsPostBack)
            {
                if (Request["id"] != null)
                {
                    if (Utils.Utility.IsNum(Request["id"].ToString()))
                    {
                        Getlocation(int.Parse(Request["id"].ToString()));
                    }
                    else
                    {

                        SetError("您输入的参数非法");
                    }
                }
            }



        }
        public void Getlocation(int id)
        {
            Maticsoft.BLL.Location bll = new Maticsoft.BLL.Location();
            Maticsoft.Model.Location model = bll.GetModel(id);

            locationname.Value = model.locationname;
            pageurl = model.pageurl;
            txttitle.Text = model.width;
            ddllocation.SelectedValue = model.location.ToString();
            ddldisplay.SelectedValue = model.visibility.ToString();
            txtheight.Text = model.height;
            DateTime beginTime = model.Begintime;
            if (beginTime.ToString() == "" || beginTime.ToString() == "0001-1-1 0:00:00")
            {

                DateTime nowTime = DateTime.Now;
                strStartTime = nowTime.ToString("yyyy-MM-dd");


            }
            else
            {
                strStartTime = model.Begintime.ToString("yyyy-MM-dd");
            }
            DateTime endTime = model.Endtime;
            if (endTime.ToString() == "" || endTime.ToString() == "0001-1-1 0:00:00")
            {

                DateTime nowTime = DateTime.Now;
                strEndTime = nowTime.ToString("yyyy-MM-dd");


            }
            else
            {
                strEndTime = model.Endtime.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// 确定提交
        /// </summary>
        public void LocationButton()
        {
            string height = txtheight.Text;
            string url = "SheZhi_Guangao.aspx";
            if (Request["id"] != null)
            {
                url = url + "?id=" + Request["id"].ToString();
            }
            if (!Utils.Utility.IsNum(height))
            {
                SetError("请输入数字！");
                Response.Redirect(url);
            }
            else
            {
                if (Request["id"] != null)
                {
                    Update(int.Parse(Request["id"].ToString()));
                }
                else
                {
                    AddLocation();
                }
            }



        }
        public void Update(int id)
        {
            Maticsoft.BLL.Location bll = new Maticsoft.BLL.Location();
            Maticsoft.Model.Location model = bll.GetModel(id);

            string locationname = Request["locationname"];
            string pageurl = "";
            int location = int.Parse(ddllocation.SelectedValue);
            int type = 0;
            DateTime createdate = DateTime.Now;
            int visibility = int.Parse(ddldisplay.SelectedValue);
            string height = txtheight.Text;
            model.id = id;
            model.locationname = locationname;
            model.pageurl = pageurl;
            model.location = location;
            model.type = type;
            model.createdate = createdate;
            model.visibility = visibility;
            model.width = txttitle.Text;
            model.height = height;
            model.Begintime = DateTime.Parse(Request.Form["txtstart"]);
            model.Endtime = DateTime.Parse(Request.Form["txtend"]);
            bll.Update(model);
            Response.Redirect("SheZhi_GongGaoList.aspx");

        }
        public void AddLocation()
        {
            string locationname = Request["locationname"];
            int location = int.Parse(ddllocation.SelectedValue);
            int type = 0;
            DateTime createdate = DateTime.Now;
            int visibility = int.Parse(ddldisplay.SelectedValue);
            string height = txtheight.Text;

            Maticsoft.Model.Location model = new Maticsoft.Model.Location();
            Maticsoft.BLL.Location bll = new Maticsoft.BLL.Location();

            model.locationname = locationname;
            model.pageurl = pageurl;
            model.location = location;
            model.type = type;
            model.createdate = createdate;
            model.visibility = visibility;
            model.Begintime = DateTime.Parse(txtstart.Text);
            model.Endtime = DateTime.Parse(txtend.Text);

            model.width = txttitle.Text;
            model.height = height;
            if (bll.Add(model) > 0)
            {
                Response.Redirect("SheZhi_GongGaoList.aspx");
            }
            else
            {
                SetSuccess("设置失败");
            }


        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            LocationButton();
        }
    }
}
