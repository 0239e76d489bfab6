/*
 * Updates the program folder from a remote source. IsUpdate reads the local version from
 * KzVersion.txt and loads the version list from the XML at the UpdateXmlUrl app setting. It
 * returns a leading "全部" entry plus the entries listed before the current version. StartUpdate
 * takes one such XmlNodeItem and fetches the file list from config.txt under its Url. It downloads
 * each file to a .tmp beside its target and then swaps it in, updating a progress bar and label.
 * GetLocalFilePath keeps every target inside the current directory.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace KzUpdate
{
    public class CommonMethod
    {
        internal static void SetConfigElement(string parentNodeName, string NodeName, string Text)
        {
           
        }

        public List<XmlNodeItem> IsUpdate(out string currentVersion)
        {
            //当前版本
            string filepath = Directory.GetCurrentDirectory() + "\\KzVersion.txt";
            // FileMode.Open throws when KzVersion.txt is absent from the current directory.
            FileStream fileStream = new FileStream(filepath, FileMode.Open);
            string line;
            using (StreamReader sr = new StreamReader(fileStream))
            {
                line = sr.ReadLine();
                // Keeps text from the last "V" on, so "Kz V1.2.3" gives "V1.2.3". A line without
                // "V" makes LastIndexOf return -1 and Substring throw, and an empty file leaves
                // line null.
                currentVersion = line.Substring(line.LastIndexOf("V"));
            }
            fileStream.Close();

            List<XmlNodeItem> updateList = new List<XmlNodeItem>();
            List<XmlNodeItem> allList = new List<XmlNodeItem>();
            // A placeholder entry with an empty Url always sits first in the result.
            XmlNodeItem item = new XmlNodeItem();
            item.Describtion = "全部";
            item.Title = "全部";
            item.Url = "";
            updateList.Add(item);

            
            allList = XmlReader(System.Configuration.ConfigurationManager.AppSettings["UpdateXmlUrl"]);
            foreach (var xmlItem in allList)
            {
                // Only entries before the first Title equal to currentVersion are added. For
                // titles V3, V2, V1 and current V2, the result is 全部, V3. If nothing matches,
                // every entry is added.
                if (currentVersion != xmlItem.Title)
                    updateList.Add(xmlItem);
                else
                    break;
            }
            return updateList;
        }

        public void StartUpdate(XmlNodeItem versionItem, ProgressBar prog, Label lb)
        {
            var list = GetDirectoryContents(versionItem.Url);
            // The bar maximum is the file count. With an empty list, the loop never runs and the
            // label is untouched.
            prog.Maximum = list.Count;
            prog.Value = 0;

            foreach (string path in list)
            {
                var downloadUri = versionItem.Url + "/" + path;

                // Throws before any download when the listed path resolves outside the program
                // folder.
                var currentFilePath = GetLocalFilePath(Directory.GetCurrentDirectory(), path);

                // Everything before the last separator is the target's folder, created when
                // missing.
                var folder = currentFilePath.Remove(currentFilePath.LastIndexOf(Path.DirectorySeparatorChar));
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);
                // Writing to .tmp first means a failed request or copy leaves the existing file in
                // place.
                var tempFilePath = currentFilePath + ".tmp";
                WebRequest downloadReq = WebRequest.Create(downloadUri);
                using (WebResponse serverResponse = downloadReq.GetResponse())
                using (Stream receiveStream = serverResponse.GetResponseStream())
                using (Stream fileStream = new FileStream(tempFilePath, FileMode.Create))
                {
                    byte[] byteBuffer = new byte[1024];
                    int byteRead = receiveStream.Read(byteBuffer, 0, byteBuffer.Length);
                    // Read returns 0 only at end of stream, ending the copy.
                    while (byteRead > 0)
                    {
                        fileStream.Write(byteBuffer,0, byteRead);
                        byteRead = receiveStream.Read(byteBuffer, 0, byteBuffer.Length);
                    }
                }
                //下载完成后再删除文件
                if (File.Exists(currentFilePath))
                {
                    File.Delete(currentFilePath);
                }
                // The old file is deleted first because File.Move fails when the destination
                // exists.
                File.Move(tempFilePath, currentFilePath);
                prog.Value += 1;
                // The cast to double avoids integer division. For example, 3 of 8 files gives
                // 37.50%.
                lb.Text = ((prog.Value / (double)prog.Maximum) * 100).ToString("0.00") + "%";
            }
        }



        /// <summary>
        /// Resolves relativePath against baseDirectory and returns the full path. Appending a
        /// separator to root stops a sibling such as "C:\app2" from passing the prefix check for
        /// "C:\app". "..\x.dll" or an empty path resolves outside or to root itself and throws
        /// InvalidDataException.
        /// </summary>
        private static string GetLocalFilePath(string baseDirectory, string relativePath)
        {
            string root = Path.GetFullPath(baseDirectory);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(root + relativePath);
            if (!fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase) || fullPath.Length == root.Length)
                throw new InvalidDataException("File path is outside the program folder: " + relativePath);
            return fullPath;
        }

        /// <summary>
        /// Returns one relative path per line of config.txt with NUL characters stripped. Reading
        /// stops at the first empty line or at end of stream, so a blank line ends the list.
        /// </summary>
        private List<string> GetDirectoryContents(string remotePath)
        {
            List<string> fileList = new List<string>();
            string serverFile = remotePath + "/config.txt";
            WebRequest webRequest = WebRequest.Create(serverFile);
            using (WebResponse webResponse = webRequest.GetResponse())
            {
                Stream stream = webResponse.GetResponseStream();
                StreamReader streamReader = new StreamReader(stream, System.Text.Encoding.UTF8);
                string line = streamReader.ReadLine();
                while (!string.IsNullOrEmpty(line))
                {
                    fileList.Add(line.Replace("\0",""));
                    line = streamReader.ReadLine();
                }

                stream.Close();
                streamReader.Close();
            }

            return fileList;
        }



        /// <summary>
        /// Loads the XML with DTD processing prohibited and no resolver, and makes one XmlNodeItem
        /// per item element under the root, in document order.
        /// </summary>
        private List<XmlNodeItem> XmlReader(string url)
        {
            List<XmlNodeItem> xmlList = new List<XmlNodeItem>();
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;

            //获取文件路径  
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Prohibit;
            using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(url, settings))
            {
                doc.Load(reader);
            }


            //读取单个节点元素  
            XmlElement rootElem = doc.DocumentElement;
            XmlNodeList rootNodeList = rootElem.GetElementsByTagName("item");
            foreach (XmlNode node in rootNodeList)
            {
                XmlNodeItem item = new XmlNodeItem();
                XmlNodeList childList = ((XmlElement)node).GetElementsByTagName("title");
                XmlNodeList dateList = ((XmlElement)node).GetElementsByTagName("date");
                XmlNodeList pathList = ((XmlElement)node).GetElementsByTagName("url");
                XmlNodeList isCopyConfigList = ((XmlElement)node).GetElementsByTagName("iscopyconfig");
                XmlNodeList descList = ((XmlElement)node).GetElementsByTagName("describtion");

                // A field is set only when exactly one such element exists under the item. Zero or
                // several matches leave it at its default.
                if (childList.Count == 1)
                    item.Title = childList[0].InnerText;
                if (dateList.Count == 1)
                    item.Date = dateList[0].InnerText;
                if (pathList.Count == 1)
                    item.Url = pathList[0].InnerText;
                if (isCopyConfigList.Count == 1)
                    item.IsCopyConfig = isCopyConfigList[0].InnerText;
                if (descList.Count == 1)
                    item.Describtion = descList[0].InnerText;
                xmlList.Add(item);
            }

            return xmlList;
        }
        /// <summary>
        /// Returns 0 only when both arrays are non-null, equal in length and equal byte by byte.
        /// Otherwise it returns -1, including when both are null.
        /// </summary>
        private int CompareBytes(byte[] b1, byte[] b2)
        {
            if (b1 == null || b2 == null) return -1;
            if (b1.Length != b2.Length) return -1;
            for (int i = 0; i < b1.Length; i++)
            {
                if (b1[i] != b2[i]) return -1;
            }
            return 0;
        }
    }
}
