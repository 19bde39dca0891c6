/*
 * Lets the site skin be chosen from the subfolders of /upfile/theme and stores the choice in
 * system record 1. On POST, saveTheme writes the posted theme first. showThemes then lists the
 * folders found on disk and renders them as a select element into Literal1, marking the stored
 * theme as selected. An empty-valued default option is added at the end.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Data.SqlClient;
using Utils;
using Maticsoft.DBUtility;
using Maticsoft.BLL;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// 皮肤管理
/// </summary>
public class WebPage_SheZhi_Pifu : Maticsoft.Web.SystemBBasePage
{

    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected Maticsoft.Web.WebPage.UserControls.SheZhi SheZhi1;

    protected System.Web.UI.WebControls.Literal Literal1;
    protected UserControls_FooterControl FooterControl1;
    /// <summary>
    /// Filled by showThemes with the full physical paths of the theme folders.
    /// </summary>
    private List<string> fileNames = new List<string>();
    Maticsoft.BLL.System systems = new Maticsoft.BLL.System();
    Maticsoft.Model.System system = new Maticsoft.Model.System();

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        this.HeaderControl1.Select = "shezhi";

        // The save runs before showThemes, so the list is built after the update. The newly chosen
        // theme is therefore the one marked selected.
        if (Request.HttpMethod == "POST")
        {
            saveTheme();
        }
        //加载当前皮肤
        showThemes();
    }

    private string[] filenames;
    /// <summary>
    /// 获取所有皮肤的文件夹
    /// </summary>
    /// <returns></returns>
    private string getThemeFolder()
    {
        // Maps the rooted virtual path /upfile/theme to a physical folder on the server.
        string filesPath = System.Web.HttpContext.Current.Server.MapPath("/upfile/theme");
        return filesPath;
    }

    private List<string> getSubfolders(string srcPath)
    {
        List<string> dir = new List<string>();
        // GetFileSystemEntries returns both files and folders as full paths; the Directory.Exists
        // test keeps only the folders, so loose files in the theme folder are never offered.
        string[] fileDirs = Directory.GetFileSystemEntries(srcPath);

        foreach (string fileDir in fileDirs)
        {
            if (Directory.Exists(fileDir))
            {
                dir.Add(fileDir);
            }
        }
        return dir;
    }

    private void showThemes()
    {

        fileNames = getSubfolders(getThemeFolder());
        StringBuilder sb = new StringBuilder();

        string currentTheme = string.Empty;
        if (ASSystem != null) currentTheme = ASSystem.skintheme;
        if (fileNames != null)
        {
            system = systems.GetModel(1);
            sb.Append("<select name='theme' class='f-input' style='width:200px;'>");
            for (int i = 0; i < fileNames.Count; i++)
            {
                string themePath = fileNames[i];
                // The theme name is the last segment of the full path, split on either path separator.
                string[] pathParts = themePath.Split('\\', '/');
                // This branch compares the whole folder path with the current ASSystem theme. The
                // other branch compares only the folder name with the theme stored in record 1.
                // For example, a path ending in \theme\blue gives blue, which is marked selected
                // when skintheme is blue.
                if (currentTheme == fileNames[i])
                {
                    sb.Append("<option  value='" + pathParts[pathParts.Length - 1].ToString() + " ' >"
                        + pathParts[pathParts.Length - 1].ToString() + "</option>");
                }
                else
                {
                    if(system.skintheme ==pathParts[pathParts.Length-1].ToString())
                    {
                        sb.Append("<option  value='" + pathParts[pathParts.Length - 1].ToString() + "' selected>"
                        + pathParts[pathParts.Length - 1].ToString() + "</option>");
                    }
                    else
                    {
                        sb.Append("<option  value='" + pathParts[pathParts.Length - 1].ToString() + "' >"
                        + pathParts[pathParts.Length - 1].ToString() + "</option>");
                    }
                    
                }
            }
            // The default option has an empty value. It is selected only when the stored theme is
            // exactly the empty string, so a null theme leaves nothing marked.
            if (system.skintheme == string.Empty)
                sb.Append("<option value='' selected >默认皮肤</option>");
            else
                sb.Append("<option value='' >默认皮肤</option>");
            sb.Append("</select> ");
        }

        Literal1.Text = sb.ToString();
    }

    /// <summary>
    /// 更新记录
    /// </summary>
    private void saveTheme()
    {
        // A posted -1 skips the update but still reports success. Posting the empty default value
        // stores an empty theme, which showThemes then shows as the default.
        if (Request.Form["theme"].ToString() != "-1")
        {
            system = systems.GetModel(1);
            system.skintheme = Request.Form["theme"].ToString();
            systems.Update(system);
        }

        this.SetSuccess("设置成功");
    }
}
