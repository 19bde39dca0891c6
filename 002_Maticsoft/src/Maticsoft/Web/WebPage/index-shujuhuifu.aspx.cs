/*
 * Lists the database backup files kept in ~/backup and lets an administrator restore or delete one
 * of them. A form post with buttontype equal to 恢复 restores the file named by filename. A del
 * value deletes the named file, but only when IsToken is true. Both actions cut the name down with
 * Path.GetFileName before mapping it under ~/backup, then set a message and redirect back to this
 * page. Any request that is not redirected ends by loading files for display.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Utils;
using System.Data;

namespace Maticsoft.Web.WebPage
{
    /// <summary>
    ///Index_ShuJuHuiFu 的摘要说明
    /// </summary>
    public partial class Index_ShuJuHuiFu : SystemBBasePage
    {

        /// <summary>
        /// 备份文件列表    
        /// </summary>
        protected DataRow[] files = null;
        protected bool backup = true;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            HeaderControl1.Select = "index";
            Index1.Select = "Index_ShujuBeifen";

            if (Request["buttontype"] == "恢复")
            {
                string file = Utils.Helper.GetString(Request["filename"], string.Empty);
                file = Server.MapPath("~/backup/" + System.IO.Path.GetFileName(file));
                // An empty filename maps to the backup folder itself, which File.Exists reports as
                // false, so a missing choice lands in the error branch.
                if (file == string.Empty || !System.IO.File.Exists(file))
                {
                    SetError("请选择您要恢复的数据库文件");
                }
                else
                {
                    Utils.WebSiteHelper.Restore(file);

                    SetSuccess("恢复成功！");
                    // Redirecting after the restore means a browser refresh reloads the list
                    // instead of sending the restore request again.
                    Response.Redirect("~/webpage/index-shujuhuifu.aspx");
                    Response.End();
                }
            }
            string del = Utils.Helper.GetString(Request["del"], string.Empty);
            if (del != string.Empty && IsToken)
            {
                string file = Server.MapPath("~/backup/" + System.IO.Path.GetFileName(del));
                if (System.IO.File.Exists(file))
                {
                    System.IO.File.Delete(file);
                    SetSuccess("删除备份文件:" + del + "成功");
                    Response.Redirect("~/webpage/index-shujuhuifu.aspx");
                    Response.End();
                    return;
                }
            }
            files = Utils.FileHelper.GetFilesByTime(Server.MapPath("~/backup"));
        }
    }
}
