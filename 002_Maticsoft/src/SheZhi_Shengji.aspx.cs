/*
 * Asks a remote update service whether a release newer than 1.0 exists and prepares text for the
 * upgrade settings page. The XML reply is read with DTD processing prohibited. The children of its
 * /root element are read by position: version first, then description, then a semicolon-separated
 * list of download URLs. Any exception, whether from the network, parsing, a non-numeric version
 * or missing children, is swallowed and leaves the defaults below, which mean "already current".
 */
using System;
using System.Web.UI.HtmlControls;
using System.Xml;

public class WebPage_SheZhi_Shengji : Maticsoft.Web.SystemBBasePage
{
    protected HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected Maticsoft.Web.WebPage.UserControls.SheZhi SheZhi1;
    protected UserControls_FooterControl FooterControl1;

    /// <summary>
    /// "是" while the installed version is current; set to "否" once a newer server version is found.
    /// </summary>
    protected string newversion = "是";
    protected string down = string.Empty;
    protected string des = string.Empty;
    protected decimal serverversion = 1.0M;
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
       
        HeaderControl1.Select = "shezhi";
        try
        {
            XmlDocument xd = new XmlDocument();
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Prohibit;
            // The installed version 1.0 is sent as the "old" query value.
            using (XmlReader reader = XmlReader.Create("http://update.example/freegrade.aspx?old=" + 1.0M, settings))
            {
                xd.Load(reader);
            }
            XmlNode rootnode = xd.SelectSingleNode("/root");
            XmlNodeList childrens = rootnode.ChildNodes;
            serverversion = Convert.ToDecimal(childrens[0].InnerText);
            // Only a strictly greater version fills the download links and description; an equal
            // or lower one leaves them empty.
            if (serverversion > 1.0M)
            {
                newversion = "否";
                down = childrens[2].InnerText;
                string[] urls = down.Split(';');
                down = string.Empty;
                for (int i = 0; i < urls.Length; i++)
                {
                    // Each URL becomes a link whose text follows the last slash. For example,
                    // ".../files/setup.zip" shows "setup.zip", and a URL with no slash shows in
                    // full because LastIndexOf returns -1.
                    down += "<a href=\"" + urls[i] + "\">" + urls[i].Substring(urls[i].LastIndexOf("/") + 1) + "</a><br>";
                }
                des = childrens[1].InnerText;
            }
        }
        catch 
        {
        }
    }
}
