/*
 * Keeps a small settings file in the user's Personal folder recording whether the emulation value
 * was written for a given exe name, along with IE version, bit size, OS version and the written
 * value. The constructor tries to load it and sets newFile, updateReg and bitSize for the form to
 * act on. When the form redoes the registry step it calls CreateXmlFile, which rebuilds and saves
 * the whole document.
 */
using System;
namespace IEPelbetor
{
    using System.Xml;
    class XmlTool
    {

        public bool newFile { get; set; }
        public bool updateReg { get; set; }
        public int bitSize { get; set; }

        private XmlDocument xmlDoc;
        private string filePath = "C:\\iecarpp.xml";
        private int ieVersion = 7;
        private string osVersion;
        private string regKey;
        private string regValue;
        private XmlNode xn;
        private string appName;
        public XmlTool(string appName)
        {
            this.appName = appName;
            // This path replaces the initial field value, so the file is per user.
            filePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\iecarpp.xml";
            xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.LoadXml(System.IO.File.ReadAllText(filePath));
                xn = xmlDoc.SelectSingleNode("iecarpp"); //读取根节点
                newFile = false;
                Load();
            }
            catch (Exception e)
            {
                // Any read or parse failure, such as a missing file or malformed XML, counts as a
                // first run.
                newFile = true;
            }


        }

        private void Load()
        {
            try
            {
                XmlNode updateRegXml = xn.SelectSingleNode("updateReg");

                string update = updateRegXml.InnerText;

                XmlNode regKeyXml = xn.SelectSingleNode("regKey");

                string regKey = regKeyXml.InnerText;


                XmlNode bitSizeXml = xn.SelectSingleNode("bitSize");


                bitSize = Convert.ToInt16(bitSizeXml.InnerText);

                // updateReg is true only when the stored regKey equals the current exe name
                // ignoring case and the stored updateReg text is not "false". Example: after the
                // exe is renamed the names differ, updateReg is false, and the form redoes the
                // registry step.
                if (!appName.Equals(regKey, StringComparison.InvariantCultureIgnoreCase) || update.ToLower().Equals("false"))
                {
                    updateReg = false;
                }
                else
                {
                    updateReg = true;
                }

                return;
            }
            catch (Exception ex)
            {
                // A missing root or child element ends up here as a null access; updateReg keeps
                // its default false, so the form rewrites the file.
                Console.WriteLine(ex.Message);
                return;
            }
        }

        /// <summary>
        /// 创建配置文件
        /// </summary>
        public void CreateXmlFile(bool updateReg, int ieVer, int bitSize, string osVer, string key, string value)
        {
            this.updateReg = updateReg;
            this.ieVersion = ieVer;
            this.bitSize = bitSize;
            this.regKey = key;
            this.regValue = value;
            osVersion = osVer;
            // RemoveAll discards anything loaded in the constructor, so the saved file holds only
            // the six elements built below; a failed save is only logged.
            xmlDoc.RemoveAll();
            XmlNode xmldecl;
            xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", "");
            xmlDoc.AppendChild(xmldecl);
            XmlNode root = xmlDoc.CreateElement("iecarpp"); //创建一个根节点
            xmlDoc.AppendChild(root);
            CreateNode(xmlDoc, root, "updateReg", updateReg.ToString());
            CreateNode(xmlDoc, root, "ieVersion", ieVer.ToString());
            CreateNode(xmlDoc, root, "bitSize", bitSize.ToString());
            CreateNode(xmlDoc, root, "osVersion", osVersion);
            CreateNode(xmlDoc, root, "regKey", key);
            CreateNode(xmlDoc, root, "regValue", value);

            try
            {
                xmlDoc.Save(filePath);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        public void CreateNode(XmlDocument xmlDoc, XmlNode parentNode, string name, string value)
        {
            XmlNode node = xmlDoc.CreateNode(XmlNodeType.Element, name, null);
            node.InnerText = value;
            parentNode.AppendChild(node);
        }
    }
}
