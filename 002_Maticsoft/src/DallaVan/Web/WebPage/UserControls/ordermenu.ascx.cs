/*
 * Holds a numeric order-menu selection and the heading text shown for it. Assigning Menu picks a
 * fixed heading for values 1 through 9, while Title can replace that heading directly, so
 * whichever of the two is set last decides the text.
 */
using System;
using System.Web.UI.HtmlControls;
namespace DallaVan.Web.WebPage.UserControls
{
    public class ordermenu : System.Web.UI.UserControl
    {
         /// <summary>
         /// Defaults to 1 so it agrees with the default title on the next line.
         /// </summary>
         protected int menu = 1;
         protected string title = "所有订单";
           
        protected void Page_Load(object sender, System.EventArgs e)
        {

        }

       public int Menu
        {

            get { return menu; }
            set
            {
                menu = value;
                // Values outside 1–9 match no case, so title keeps its earlier text while menu
                // still stores the new number; for example, Menu = 10 after Menu = 3 leaves the
                // heading for 3.
                switch (menu)
                {
                    case 1:
                        title = "所有订单";

                        break;
                    case 2:
                        title = "所有付款订单";

                        break;

                    case 3:
                        title = "所有未付订单";

                        break;
                    case 4:
                        title = "用户取消订单";

                        break;
                    case 5:
                        title = "退款订单";
                        break;
                    case 6:
                        title = "未选择快递公司";
                        break;
                    case 7:
                        title = "未打印(注:已选快递公司未点击打印)";
                        break;
                    case 8:
                        title = "已发货(注:已选快递公司并填写快递单号)";
                        break;
                    case 9:
                        title = "未发货(注:未选择快递公司或未填写快递单号的订单)";
                        break;
                }
            }
        }
       public string Title
       {
           get { return title; }
           // Setting Title leaves menu unchanged, so the two can disagree until Menu is assigned
           // again.
           set {
               title = value;
           }
       }

        }
}
