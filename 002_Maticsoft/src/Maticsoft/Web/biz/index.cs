/*
 * Lists the logged-in partner's teams one page at a time, as HTML table rows placed in a Literal.
 * initPro reads the partner id from a cookie and fetches one page of Team rows plus the total
 * count. It converts those rows to models for the state checks, then writes one row per team with
 * title link, city, dates, counts, prices and actions. The pager's PageChanged handler calls
 * initPro again for the newly chosen page.
 */
using System;
using System.Data;
using System.Web;
using Maticsoft.Common;
using System.Collections.Generic;
using Maticsoft.Model;
using System.Text;
using Utils;
using Maticsoft.DBUtility;
namespace Maticsoft.Web.biz
{
	public class index : FBasePage
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected Maticsoft.Web.UserControls.bizhead bizhead1;
		protected System.Web.UI.WebControls.Literal ltTeam;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected UserControls_CFooterControl CFooterControl1;

		protected override void OnLoad ( EventArgs e )
		{
			base.OnLoad ( e );
			 if ( ! Page .IsPostBack )
			{
				initPro ();
			}
		}
		
		void initPro()
		{
			int totalCount=0;
			// Without a partner cookie the caller is redirected to login, which ends the request.
			if ( GetCookie("partnerid")==null|| GetCookie("partnerid")=="" )
			{
				Response.Redirect ( "login.aspx" );
			}
			
			StringBuilder strHtml=new StringBuilder();
			//获取当前商户id
			string pid=GetCookie ( "partnerid" ).ToString ();
			int partnerId;
			// A non-numeric cookie value leaves partnerId at 0, and that 0 is used in the filter.
			int.TryParse ( pid , out partnerId );
			// Fetches PageSize rows for pager.CurrentPageIndex from Team, filtered by partner.
			// totalCount receives the number of all matching rows for the pager.
			DataSet ds=DbHelperSQL.Page ( PageSize , pager .CurrentPageIndex ,"Team", " Partner_id="+partnerId,"","*",out  totalCount );
			
			Maticsoft.BLL.Team bll = new Maticsoft.BLL.Team ();
			// teamlist follows the row order, so teamlist[i] is the model for row i when GetState
			// runs below.
			List<Maticsoft.Model.Team> teamlist=bll .DataTableToList ( ds.Tables [0] );
			if ( ds.Tables .Count >0)
			{
				if ( ds.Tables [0].Rows .Count >0)
				{
					for ( int i=0;i<ds.Tables [0].Rows.Count ;i++)
					{
							DataRow dr=ds .Tables [0].Rows [i];
							// Rows at even indices (0, 2, …) get class "alt" and odd ones get
							// none, which produces alternating row styles.
							if ( i % 2 != 0)
							{
								strHtml.Append("<tr  id='team-list-id-" + dr["id"]+"'>");
							}
							else
							{
								strHtml.Append( "<tr class=\"alt\""+" id='team-list-id-"+ dr["id"]+"'>");
							}
							//标题
							strHtml.Append ( "<td style=\"text-align:left;\"><a class=\"deal-title\" href=\"/team.aspx?id=" + dr["ID"].ToString () + "\" target=\"_blank\">" + dr["Title"].ToString() + "</a></td>" );
							Maticsoft.BLL.Category bllCategory = new Maticsoft.BLL.Category( );
							//城市
							Maticsoft.Model.Category  modelCategory=bllCategory .GetModel ( int .Parse (  dr ["City_id"].ToString () ));
							// The city name comes from the Category table. City_id 0, or an id
							// with no category, shows the all-cities label.
							if (int .Parse(  dr ["City_id"].ToString ())!=0   &&  modelCategory != null)
							{
							    strHtml .Append ( "<td>"+modelCategory.Name +"</td>");
							}
							else
							{
									strHtml.Append ( "<td>"+"全部城市"+"</td>");
							}
							//开始结束时间
							strHtml .Append ( "<td>"+DateTime.Parse ( dr ["Begin_time"].ToString ()).ToString ("yyyy-MM-dd")+"<br/>" +DateTime.Parse ( dr ["End_time"].ToString ()).ToString ("yyyy-MM-dd")+"</td>" );
							//已消费/最少消费

							strHtml .Append ( "<td>"+dr["Now_number"].ToString ()+"/"+ dr["Min_number"]+"</td>");
							//金额
							string strUnit="";
							// The currency unit comes from the system settings and stays empty
							// when they are missing.
							if (ASSystem!=null)
							{
								strUnit=ASSystem .Currency ;
							}
								
							strHtml.Append ( "<td><span class=\"money\">"+strUnit+"</span>"+dr["Team_price"].ToString ()+"<br/><span class=\"money\">"+strUnit+"</span>"+dr["Market_price"].ToString ()+"</td>");
							//操作状态
							strHtml .Append ( "<td class=\"op\" nowrap><a href=\"/ajax/partner.aspx?action=teamdetail&id="+dr["id"].ToString ()+
							                "\" class=\"ajaxlink\">详情</a>" );
							//除未开始 未满，未结束 导出按钮都出
							//1 获取该团购状态
							  TeamState state= GetState ( teamlist [i] );
							  // The download link to the order export appears only for the three
							  // success states.
							  if (state== TeamState .successnobuy ||state== TeamState.successtimeover ||state== TeamState.successbuy )
							  {
							  strHtml .Append ("｜<a href=\"/biz/down.aspx?id="+dr["id"].ToString ()+"\" target=\"_blank\">下载</a></td>" );
							  }
							  strHtml.Append("</tr>");
					}
				}
				else
				{
					// The no-data message spans six columns, one for each data column written
					// above.
					strHtml.Append("<tr><td colspan=\"6\">暂无数据！</td></tr>");
				}
			
			}
			ltTeam.Text =strHtml .ToString ();
			// Giving the pager the total count lets it work out how many pages to show.
			pager.RecordCount =totalCount ;
		}

		
		protected void pager_PageChanged ( object sender , EventArgs e )
		{
			// Rebuilds the list for the page the pager now points to.
			initPro ();
		}
	}
}
