/*
 * Runs a survey for signed-in users. On first load, initList renders each visible question with
 * its options from the vote tables, and redirects anonymous users to the login page. On submit,
 * submit_ServerClick finds the user's id from the login name and reads the posted question ids.
 * For each question with a selected option, it stores one row per option, any free-text answer and
 * a feedback record, unless the user has already answered. The redirects leave the response open
 * until the loop ends, and only then end it.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Maticsoft.Web;
using Maticsoft.BLL;
using Utils;

namespace Maticsoft.Web.vote
{
   public class index : FBasePage
   {
       protected HtmlForm form1;
       protected UserControls_CHeaderControl CHeaderControl1;
       protected Literal ltQuesstion;
       protected HtmlInputSubmit submit;
       protected UserControls_CFooterControl CFooterControl1;
       public string strAbbreviation = string.Empty;
       /// <summary>
       /// Request-scoped flag; it is never reset within submit_ServerClick, so once one question is
       /// found already answered, every later question in that submission takes the error branch.
       /// </summary>
       private bool alreadyAnswered = false;
       protected override void OnLoad(EventArgs e) {
           base.OnLoad(e);           
           // Sets strAbbreviation from ASSystem for use by the page template.
           if (ASSystem != null)
           {
               strAbbreviation =ASSystem.abbreviation;
           }
           if (!this.Page.IsPostBack)
           {
               initList();
               
           }
       }
       private void initList()
       {
           // The redirect ends the response, so the list is never built for anonymous users.
           if (!User.Identity.IsAuthenticated)
           {
               Response.Redirect("../account/Login.aspx");
           }
           StringBuilder sb = new StringBuilder();
           vote_question q_bll = new vote_question();
           // Questions are listed in descending [order]; the displayed number is the 1-based
           // position in this list, not the question id.
           DataSet ds = q_bll.GetList(" is_show=1 order by [order] desc");
           if (ds.Tables.Count > 0)
           {
               if (ds.Tables[0].Rows.Count > 0)
               {
                   
                   for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                   {
                       DataRow dr = ds.Tables[0].Rows[i];
                       string strType=dr["Type"].ToString();
                       string strTitle = dr["Title"].ToString();
                       string strID = dr["ID"].ToString();
                       sb.Append("<li id=\"vote-list-"+(i+1).ToString()+"\">");
                       // Every question writes a hidden input named q. The browser posts all of
                       // them comma-joined, which is the list submit_ServerClick splits.
                       sb.Append("<h4 id=\"title"+strID+"\">" + (i+1).ToString() + "、" + strTitle + "<input type='hidden' id='q' name='q' value='" + strID + "'></h4>");
                       sb.Append("<div class=\"choices\">");

                       vote_options v_bll = new vote_options();
                       // Options are sorted ascending by [order]. Each option input is named op
                       // plus the question id, so one or more selected options post under that
                       // name, comma-joined.
                       DataSet vs = v_bll.GetList(" question_id=" + strID + " and is_show=1 order by [order]");
                       if (vs.Tables.Count > 0)
                       {
                           if (vs.Tables[0].Rows.Count > 0)
                           {
                               for (int j = 0; j < vs.Tables[0].Rows.Count; j++)
                               {
                                   DataRow vr = vs.Tables[0].Rows[j];

                                   string strName = vr["name"].ToString();
                                   string strIsBr = vr["is_br"].ToString();
                                   string strIsInput = vr["is_input"].ToString();
                                   string strVID = vr["ID"].ToString();

                                   // The input type is taken from the question's Type column, so a
                                   // question can allow one choice or several.
                                   sb.Append("<input type=\""+strType+"\" id=\"label-"+strID+"-"+strVID+"\" value=\""+strVID+"\"  name=\"op" + strID +"\" class=\"choice\"/>");

                                   sb.Append("<label class=\"text\" for=\"label-"+strID+"-"+strVID+"\">"+strName+"</label>");
                                   

                                   if (strIsInput == "1")
                                   {
                                       // The text box checks its option when focused and, on blur,
                                       // leaves it checked only if text was entered. It is named
                                       // txt plus the option id, which is how the submit handler
                                       // pairs text with option.
                                       sb.Append("<input type=\"text\" class=\"f-text\" name=\"txt"+strVID+"\" id=\"input"+strVID+"\" onfocus=\"document.getElementById('label-"+strID+"-"+strVID+"').checked = true;\" onblur=\"document.getElementById('label-"+strID+"-"+strVID+"').checked = this.value ? true : false;\">");
                                   }
                                   if (strIsBr == "1")
                                   {
                                       sb.Append("<br>");
                                   }
                                  
                               }
                           }
                       }
                        sb.Append("</div>");
                        sb.Append("</li>");
                   }
               }
               else
               {
                   // With no visible questions, a message replaces the list and the submit button
                   // is hidden. If the query returns no table, the list stays empty.
                   sb.Append("暂无调查！");
                   submit.Visible = false;
               }
           }

           ltQuesstion.Text=sb.ToString();
       }
       protected void submit_ServerClick(object sender, EventArgs e)
       {
       
           int iUserId = 0;
           // The user id is looked up by login name and stays 0 when no user row matches.
           string userName = this.Page.User.Identity.Name;

           UserInfo u_bll = new UserInfo();
           string where = "";
           where = string.Format(" Username='{0}'",userName.Replace("'", "''"));
           DataSet ds = u_bll.GetList(where);
           if (ds.Tables.Count > 0)
           {
               if (ds.Tables[0].Rows.Count > 0)
               {
                   iUserId = int.Parse(ds.Tables[0].Rows[0]["id"].ToString());
               }
           }
           vote_feedback_question fq_bll = new vote_feedback_question();



           // int.Parse throws on a non-numeric id, and a missing q field throws before the loop.
           string[] questionIDs = Request.Form["q"].ToString().Split(new char[] { ',' });
           foreach (string strQID in questionIDs)
           {
               int iQID = int.Parse(strQID);
               // Questions with no selected option are skipped; if none were selected, no redirect
               // is set and the page simply re-renders.
               if (Request.Form["op" + iQID] != null)
               {

                   vote_feedback_question fqsql = new vote_feedback_question();
                   // An earlier answer is any stored vote_feedback_question row with this user id
                   // and question id.
                   if (fqsql.GetModelList("feedback_id=" + iUserId + " and question_id=" + iQID).Count > 0)
                   {
                       alreadyAnswered = true;
                   }
                   if (!alreadyAnswered)
                   {
                       // A multi-select question posts several option ids; each becomes its own
                       // row.
                       string[] strOptions = Request.Form["op" + iQID].ToString().Split(new char[] { ',' });
                       for (int i = 0; i < strOptions.Length; i++)
                       {
                           Maticsoft.Model.vote_feedback_question fq_model = new Maticsoft.Model.vote_feedback_question();
                           fq_model.question_id = iQID;
                           fq_model.feedback_id = iUserId;
                           fq_model.options_id = Convert.ToInt32(strOptions[i].ToString());
                           fq_bll.Add(fq_model);

                           // A free-text value is stored only for a selected option that has a
                           // non-empty text box.
                           if (Request.Form["txt" + strOptions[i]] != null && Request.Form["txt" + strOptions[i]].ToString() != "")
                           {
                               string strValue = Request.Form["txt" + strOptions[i]].ToString();

                               vote_feedback_input fi_bll = new vote_feedback_input();
                               Maticsoft.Model.vote_feedback_input fi_model = new Maticsoft.Model.vote_feedback_input();

                               fi_model.feedback_id = iUserId;
                               fi_model.options_id = Convert.ToInt32(strOptions[i].ToString());
                               fi_model.value = strValue;

                               fi_bll.Add(fi_model);
                           }



                       }
                       // A vote_feedback record with time, user and client IP is added once for
                       // each question answered, not once per submission.
                       vote_feedback f_bll = new vote_feedback();
                       Maticsoft.Model.vote_feedback f_model = new Maticsoft.Model.vote_feedback();
                       f_model.Addtime = DateTime.Now;
                       f_model.User_id = iUserId;
                       f_model.Username = userName;
                       f_model.Ip = System.Web.HttpContext.Current.Request.UserHostAddress;
                       f_bll.Add(f_model);

                       this.SetSuccess("您的调查结果已提交！");
                       // Passing false leaves the response open, so the loop goes on to the
                       // remaining questions; a later redirect only replaces the location.
                       Response.Redirect("index.aspx", false);
                   }
                   else
                   {
                       this.SetError("您已经参与过调查!");
                       Response.Redirect("index.aspx", false);
                   }
               }
           }
           // The response is ended once, after all questions, and only if some branch set a
           // redirect.
           if (Response.RedirectLocation != null) Response.End();
       }
    }
}
