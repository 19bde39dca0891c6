using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using LTP.Common;

namespace Maticsoft.Web.upLoad
{
    public partial class Upload : BasePage
    {
        string[] filenames;
        string[] names;


        private List<string> fileNames = new List<string>();

        private string getPhysicalPath(string url)
        {
            string path = HttpContext.Current.Server.MapPath(url);
            return path;
        }

        /// <summary>
        /// 读文件夹下的文件夹列表
        /// </summary>
        /// <param name="srcPath"></param>
        /// <returns></returns>
        private List<string> getSubfolders(string srcPath)
        {
            List<string> nodesInTree = new List<string>();
            string[] fileNames = Directory.GetFileSystemEntries(srcPath);
            foreach (string fileName in fileNames)
            {
                if (Directory.Exists(fileName))
                    nodesInTree.Add(fileName);
            }
            return (nodesInTree);
        }
        public string setUpload()
        {
            String refurl = "/upfile/team/";//src
            string savePath = Server.MapPath("~/upfile/team/");

            if (!Directory.Exists(savePath))
            {
                Directory.CreateDirectory(savePath);
            }
            refurl += DateTime.Now.Year + "/";
            savePath += DateTime.Now.Year + "/";

            if (!Directory.Exists(savePath))
                Directory.CreateDirectory(savePath);

            savePath += DateTime.Now.ToString("MMdd");

            if (!Directory.Exists(savePath))
                Directory.CreateDirectory(savePath);

            refurl = refurl + DateTime.Now.ToString("MMdd") + "/";
            return refurl;
        }


    }
}
