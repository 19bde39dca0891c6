/*
 * Reads and writes the site's key/value settings, stored as child elements of /root/system in
 * /config/data.config. GetSystem returns them as a NameValueCollection, kept in an instance field
 * and in the ASP.NET cache under "system" with a dependency on the file. Each writer first calls
 * initSystemConfig so the folder and a skeleton file exist, then loads the XML, changes it and
 * saves it back. Every member goes through HttpContext.Current, so the class only works inside a
 * request.
 */
using System.Web;
using System.Xml;
using System.Collections.Specialized;
using System.IO;

namespace Maticsoft.Web
{
    public class SystemConfig
    {
        /// <summary>
        /// Per-instance copy; once it is set, later GetSystem calls on the same instance skip both
        /// the cache and the file, so they do not see later edits.
        /// </summary>
        private NameValueCollection _system = null;
        public NameValueCollection GetSystem()
        {
            if (_system == null)
            {
                if (HttpContext.Current.Cache["system"] == null)
                {
                    string path = HttpContext.Current.Server.MapPath(@"/config/data.config");
                    // Creates the folder and a skeleton file if they are absent, so Load below
                    // does not fail on a fresh site.
                    initSystemConfig();

                    NameValueCollection values = new NameValueCollection();
                    XmlDocument xml = new XmlDocument();
                    xml.XmlResolver = null;
                    xml.Load(path);
                    // Only the element children of system are read; each element name becomes a
                    // key and its inner text the value, e.g. <moretuan>1</moretuan> yields
                    // moretuan=1.
                    XmlNodeList nodes = xml.SelectNodes("/root/system/*");
                    if (nodes.Count > 0)
                    {
                        for (int i = 0; i < nodes.Count; i++)
                        {
                            if (nodes[i] != null) { values.Add(nodes[i].Name, nodes[i].InnerText); }
                        }
                    }
                    _system = values;
                    // The cache dependency on data.config drops this entry when the file changes,
                    // so the next new SystemConfig instance rereads it.
                    HttpContext.Current.Cache.Add("system", values, new System.Web.Caching.CacheDependency(HttpContext.Current.Server.MapPath(@"/config/data.config")), System.Web.Caching.Cache.NoAbsoluteExpiration, System.Web.Caching.Cache.NoSlidingExpiration, System.Web.Caching.CacheItemPriority.Normal, null);

                }
                else { _system = (NameValueCollection)HttpContext.Current.Cache["system"]; }
            }

            return _system;
        }

        //初始化配置文件
        private void initSystemConfig()
        {
            string _conf_path = HttpContext.Current.Server.MapPath(@"~/config/");
            if (!Directory.Exists(_conf_path)) { Directory.CreateDirectory(_conf_path); }

            string path = HttpContext.Current.Server.MapPath(@"/config/data.config");
            FileInfo fi = new FileInfo(path);
            if (!fi.Exists)
            {
                FileStream fs = fi.Create();
                fs.Close();

                StreamWriter sw = File.AppendText(path);
                // Writes a minimal document with an empty system element; every reader and writer
                // here looks up root and then system, and would fail without them.
                sw.WriteLine(@"<?xml version=""1.0""?><root><system></system></root>");
                sw.Close();
            }
        }

        //通过NameValueCollection创建系统属性
        public void CreateSystemByNameCollection(NameValueCollection nvc)
        {
            if (nvc != null)
            {
                string path = HttpContext.Current.Server.MapPath(@"/config/data.config");
                initSystemConfig();

                for (int i = 0; i < nvc.Count; i++)
                {
                    string name = nvc.Keys[i];
                    string value = nvc[name];

                    // The file is reloaded for every pair, so each key sees the changes saved for
                    // the previous one.
                    XmlDocument xml = new XmlDocument();
                    xml.XmlResolver = null;
                    xml.Load(path);
                    XmlNode root = xml.SelectSingleNode("root");
                    XmlNode addXn = root.SelectSingleNode("system");
                    // With a single system element the inner loop runs once: an existing element
                    // with this name gets its text replaced, otherwise a new element is appended
                    // to the first system element; the file is saved after each change.
                    XmlNodeList xnlist = root.SelectNodes("system");
                    for (int j = 0; j < xnlist.Count; j++)
                    {
                        XmlNode oldXn = xnlist[j].SelectSingleNode(name);

                        if (oldXn != null)
                        {
                            oldXn.InnerText = value;
                            xml.Save(path);
                        }
                        else
                        {
                            XmlElement childEle = xml.CreateElement(name);
                            childEle.InnerText = value;
                            addXn.AppendChild(childEle);
                            xml.Save(path);
                        }
                    }

                }
            }

        }


        //添加字符属性
        public void AddSystem(string strValue, string keys)
        {
            string path = HttpContext.Current.Server.MapPath(@"/config/data.config");
            initSystemConfig();

            XmlDocument xml = new XmlDocument();
            xml.XmlResolver = null;
            xml.Load(path);
            XmlNode root = xml.SelectSingleNode("root");
            XmlNode addXn = root.SelectSingleNode("system");
            XmlNodeList xnlist = root.SelectNodes("system");

            for (int i = 0; i < xnlist.Count; i++)
            {
                // Adds the key only when it is absent; an existing value is left unchanged.
                XmlNode oldXn = xnlist[i].SelectSingleNode(keys);
                if (oldXn == null)
                {
                    XmlElement childEle = xml.CreateElement(keys);
                    childEle.InnerText = strValue;
                    addXn.AppendChild(childEle);
                    xml.Save(path);
                }

            }
        }

        //修改字符属性
        public void UpdateSystem(string strValue, string keys)
        {
            string path = HttpContext.Current.Server.MapPath(@"/config/data.config");
            initSystemConfig();

            XmlDocument xml = new XmlDocument();
            xml.XmlResolver = null;
            xml.Load(path);
            XmlNode root = xml.SelectSingleNode("root");
            XmlNode addXn = root.SelectSingleNode("system");
            XmlNodeList xnlist = root.SelectNodes("system");

            for (int i = 0; i < xnlist.Count; i++)
            {
                XmlNode oldXn = xnlist[i].SelectSingleNode(keys);
                // Only existing keys are changed; a missing key is ignored, the reverse of
                // AddSystem.
                if (oldXn != null)
                {
                    oldXn.InnerText = strValue;
                    xml.Save(path);
                }

            }
        }
    }
}
