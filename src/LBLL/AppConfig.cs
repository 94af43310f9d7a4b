/*
 * Loads an XML settings file from the program directory once and reads named child elements of its
 * root as trimmed text or integers. Each getter maps one element name; an absent element reads as
 * "" and, for the integer getters, as 0.
 */
using System;
using System.Xml.Linq;

namespace NORLERIO.LBLL
{
    /// <summary>
    /// 读取程序目录下的配置文件，如 new AppConfig("Config") 读取 Config.xml
    /// </summary>
    public class AppConfig
    {
        private readonly XElement root;

        public AppConfig(string strConfigName)
        {
            // XElement.Load throws if the file is missing or not well-formed XML, so construction
            // fails instead of yielding empty settings.
            root = XElement.Load(Utility.GetAppFilePath(strConfigName + ".xml"));
        }

        private string GetValue(string strName)
        {
            // An absent element casts to null, which becomes "", so callers never receive null.
            return ((string)root.Element(strName) ?? "").Trim();
        }

        private int GetInt(string strName)
        {
            int iValue;
            // On parse failure TryParse leaves iValue at 0, which is returned; "abc" or "" both
            // give 0.
            int.TryParse(GetValue(strName), out iValue);
            return iValue;
        }

        public string GetConnectionString()
        {
            return GetValue("ConnectionString");
        }

        public int GetCompanyID()
        {
            return GetInt("CompanyID");
        }

        public string GetUinName()
        {
            return GetValue("UinName");
        }

        public string GetBusinessSpot()
        {
            return GetValue("BusinessSpot");
        }

        public string GetTagPrintTitle()
        {
            return GetValue("TagPrintTitle");
        }

        /// <summary>
        /// 标签最多打印多少张，没有配置或不是数字时为0
        /// </summary>
        public int GetPrintTagMaxNum()
        {
            return GetInt("PrintTagMaxNum");
        }
    }
}
