using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Maticsoft.BLL;
using Maticsoft.Model;
using Maticsoft.DBUtility;

namespace Maticsoft.Web.forum
{
    public partial class topic : FBasePage
    {
        public List<Maticsoft.Model.topic> bbslist = new List<Maticsoft.Model.topic>();
        public string pagenum = "1";  //页码
        public Maticsoft.BLL.topic bbsbll = new Maticsoft.BLL.topic();
        public Maticsoft.Model.topic topicmodel = new Maticsoft.Model.topic();
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
        public Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();
        public string strpage;
        protected override void OnLoad(EventArgs e)
        {

            base.OnLoad(e);
            if (Request["pgnum"] != null)
            {
                if (Utils.Utility.IsNum(Request["pgnum"].ToString()))
                {
                    pagenum = Request["pgnum"].ToString();
                }
                else
                {
                    SetError("您输入的参数非法");
                    Response.End();
                    return;
                }
            }
            if (Request["del"] != null && IsManage && IsToken)
            {
                if (Utils.Utility.IsNum(Request["del"].ToString()))
                {
                    delete(Convert.ToInt32(Request["del"].ToString()));
                }
                else
                {
                    SetError("您输入的参数非法");
                    Response.End();
                    return;
                }
            }
            if (Request["id"] != null)
            {
                if (Utils.Utility.IsNum(Request["id"].ToString()))
                {
                    hidbbsid.Value = Request["id"].ToString();
                    topicUser();
                    ReplyUser();
                    view_update(Convert.ToInt32(Request["id"].ToString()));
                }
                else
                {
                    SetError("您输入的参数非法");
                    Response.End();
                    return;
                }
            }
            if (Request["top"] != null)
            {
                if (Utils.Utility.IsNum(Request["top"].ToString()))
                {
                    topbbs(Convert.ToInt32(Request["top"].ToString()));
                }
                else
                {
                    SetError("您输入的参数非法");
                    Response.End();
                    return;
                }
            }
            if (Request["bbsid"] != null && IsManage && IsToken)
            {
                if (Utils.Utility.IsNum(Request["bbsid"].ToString()))
                {
                    deletebbs(Convert.ToInt32( Request["bbsid"].ToString()));
                    Response.Redirect("index.aspx");
                }
                else
                {
                    SetError("您输入的参数非法");
                    Response.End();
                    return;
                }
            }

            if (Request.Form["commit"] == "发布")
            {
                if (!this.Page.User.Identity.IsAuthenticated || this.Page.User.Identity.Name == "")
                {
                    Response.Redirect("/account/Login.aspx");
                }
                else
                {
                    AddReplay();
                }
            }
        }
        /// <summary>
        /// 删除帖子
        /// </summary>
        public void deletebbs(int id)
        {
            Maticsoft.BLL.topic bll = new Maticsoft.BLL.topic();
            bll.Delete(id);
        }



        /// <summary>
        /// 获取父类名称
        /// </summary>
        public string Get_name(string ename)
        {
            string partname="";
            Maticsoft.BLL.Category cbll = new Maticsoft.BLL.Category();
            partname = cbll.Get_name(ename);
            return partname;
        }


        /// <summary>
        /// 设置话题置顶
        /// </summary>
        public void topbbs(int id)
        {
            DateTime t1 = DateTime.Parse("1990-09-13 18:47:45.043");
            TimeSpan ts_1 = new TimeSpan(t1.Ticks);
            TimeSpan ts_now = new TimeSpan(DateTime.Now.Ticks);
            TimeSpan ts_2 = ts_now.Subtract(ts_1).Duration();
            int sec = ts_2.Minutes;
            Maticsoft.BLL.topic bll = new Maticsoft.BLL.topic();
            Maticsoft.Model.topic model = bll.GetModel(id);

            if (model.Head!=0)
            {
               int mtopic=bll.deletetop(id);
               SetSuccess("取消话题置顶成功");
            }
            else if(model.Head==0)
            {
                 //置顶操作
                int mtopic = bll.updatetop(sec,id);
                SetSuccess("设置话题置顶成功");
            }



      
        }


        public string Gettime(int id)
        {
            Maticsoft.BLL.topic bll = new Maticsoft.BLL.topic();
            Maticsoft.Model.topic model = bll.GetModel(id);
            return model.create_time.ToString();
        }

        /// <summary>
        /// 删除回帖
        /// </summary>
        /// <param name="id"></param>
        public void delete(int id)
        {
            Maticsoft.BLL.topic bll = new Maticsoft.BLL.topic();
            bll.Delete(id);
        }
        /// <summary>
        /// 获取帖子
        /// </summary>
        public void topicUser()
        {
            topicmodel = bbsbll.GetModel(Convert.ToInt32(hidbbsid.Value));
        }
        /// <summary>
        /// 显示回复内容
        /// </summary>
        public void ReplyUser()
        {
            Maticsoft.BLL.topic bll = new Maticsoft.BLL.topic();
            int recordcount;
            bbslist = bll.Searchtopic(30,Convert.ToInt32(pagenum),"*","create_time"," Parent_id=" + Convert.ToInt32(hidbbsid.Value), out recordcount);
            if (bbslist.Count == 0)
            {
                strpage = "";
            }
            else
            {
                if (recordcount>=30)
                {
                    strpage=bll.GetBBsReplyPageStr(recordcount, Convert.ToInt32(pagenum) , 30, Convert.ToInt32(Request["id"].ToString()));
                }
               
            }

     
        }

        /// <summary>
        /// 更新帖子
        /// </summary>
        /// <param name="id"></param>
        public void update(int id)
        {
            Maticsoft.BLL.topic bll = new Maticsoft.BLL.topic();
            bll.update(id);
        }

        /// <summary>
        /// 浏览次数
        /// </summary>
        /// <param name="id"></param>
        public void view_update(int id)
        {
            Maticsoft.BLL.topic bll = new Maticsoft.BLL.topic();
            bll.View_update(id);
        }
        /// <summary>
        /// 添加回复
        /// </summary>
        public void AddReplay()
        {
            Maticsoft.BLL.UserInfo ubll = new Maticsoft.BLL.UserInfo();
            int  bbsid = Convert.ToInt32(hidbbsid.Value);
            string content = Request["content"];
            if (content.IndexOf("<") != -1 || content.IndexOf(">") != -1)
            {
                SetError("不允许输入非法参数，提交失败!");
                return;
            }
            int userid = ubll.Getuserid(UserName);
            Maticsoft.BLL.topic bll = new Maticsoft.BLL.topic();
            Maticsoft.Model.topic model = new Maticsoft.Model.topic();
            model.Parent_id = bbsid;
            model.Content = content;
            model.User_id = userid;
            model.Last_time = System.DateTime.Now;
            model.create_time = System.DateTime.Now;
            if (bll.Add(model) > 0)
            {
                SetSuccess("恭喜您，回复成功");
                update(bbsid);
                ReplyUser();
            }
            else
            {
                SetError("error");
            }

           
        }

    }
}
