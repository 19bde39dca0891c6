/*
 * Saves an API template: when the form is submitted, the name and content text boxes are written
 * to an .htm file under the site's /apitemplate/ folder.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Maticsoft.Web.WebPage
{
   public class SheZhi_api : FBasePage
   {
       protected HtmlForm form1;
       protected UserControls_HeaderControl HeaderControl1;
       protected Maticsoft.Web.WebPage.UserControls.SheZhi SheZhi1;
       protected TextBox txtapi;
       protected TextBox txtcontent;
       protected UserControls_FooterControl FooterControl1;

       protected void Page_Load(object sender, EventArgs e)
       {
           // The write runs only when the posted commit value equals the submit button's text.
           if (Request["commit"] == "提交")
           {
               Addapi();
           }
       }

       public void Addapi()
       {
           string tempname = txtapi.Text;
           string content = txtcontent.Text;
           string baseDir = System.IO.Path.GetFullPath(HttpContext.Current.Server.MapPath("/apitemplate/"));
           // The trailing separator makes the prefix check below require the folder itself, so a
           // sibling such as "apitemplate2" does not match.
           baseDir = baseDir.TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
           string path = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseDir, tempname + ".htm"));
           // The combined path is normalised first; a name containing ".." or a rooted path
           // resolves outside the folder and is rejected. For example, "../x" becomes a file in
           // the parent folder and fails the check.
           if (!path.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
           {
               this.SetError("api接口名称无效");
               return;
           }
           // An existing file with the same name is overwritten in UTF-8; blank content still
           // leaves an empty file.
           using (System.IO.StreamWriter writer = new System.IO.StreamWriter(path, false, System.Text.Encoding.UTF8))
           {
               if (content.Trim() != "")
               {
                   writer.Write(content);
               }
           }
           this.SetSuccess("api接口生成成功");
       }
    }
}
