/*
 * Runs the data-backup admin page. On every load it highlights its menu entries, clears the backup
 * flag when a backup.bk file is in the application base directory, and loads the database's user
 * tables into a picker list. When the request's "buttontype" is "开始备份", it backs up every table if
 * "bfzl" is "all", or else only the table named by "tablename". It then reports success, or an
 * error when no table was chosen, through the base page.
 */
using System;
using System.Data;
using System.Text;
using System.Web.UI.HtmlControls;
using Maticsoft.DBUtility;
using Maticsoft.Common;

/// <summary>
/// 数据备份页面
/// </summary>
public class WebPage_Index_ShujuBeifen : Maticsoft.Web.SystemBBasePage
{
    protected HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected Maticsoft.Web.WebPage.UserControls.Index Index1;
    protected UserControls_FooterControl FooterControl1;

    /// <summary>
    /// Options for the table picker: one row per user table, with a placeholder row first whose
    /// value is empty.
    /// </summary>
    protected DataTable selectoptions = new DataTable();
    /// <summary>
    /// Starts true and becomes false only when backup.bk is found during load.
    /// </summary>
    protected bool backup=true;
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "index";
        Index1.Select = "Index_ShujuBeifen";
        if (System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory+"backup.bk"))
        {
            this.backup = false;
        }
        // The query two lines down replaces this table, and its aliases "text" and "value" match
        // these column names, so the placeholder row added afterwards still fits.
        this.selectoptions.Columns.Add(new DataColumn("text",System.Type.GetType("System.String")));
        this.selectoptions.Columns.Add(new DataColumn("value", System.Type.GetType("System.String")));
        // In SQL Server, sysobjects rows with xtype 'U' are user tables; the table name fills both
        // the shown text and the posted value.
        this.selectoptions = DbHelperSQL.Query("select name as text,name as value from sysobjects where xtype='U' order by text").Tables[0];
        DataRow dr = this.selectoptions.NewRow();
        dr["text"] = "请选择数据表";dr["value"] = "";
        // Index 0 puts the placeholder at the top; choosing it posts an empty tablename, which the
        // length check below turns into an error.
        this.selectoptions.Rows.InsertAt(dr, 0);
        if (Request["buttontype"] == "开始备份")
        {
            string backupScope = Utils.Helper.GetString(Request["bfzl"], string.Empty);
            if (backupScope == "all")
            {
                Utils.WebSiteHelper.BackUpAll();
                SetSuccess("备份成功");
            }
            else
            {
                string tablename = Utils.Helper.GetString(Request["tablename"], string.Empty);
                if (tablename.Length > 0)
                {
                    Utils.WebSiteHelper.BackUpSingle(tablename);
                    SetSuccess("备份成功");
                }
                else
                    SetError("数据表选择错误");
            }
        }
    }
}
