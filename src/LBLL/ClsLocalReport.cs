/*
 * Looks up report file paths by module name in LocalReport.xml in the program directory. Each
 * module has an IsHave method, which tells whether a path is configured, and a Get method that
 * returns the path. Every call reloads and parses the file, so edits take effect without
 * restarting, and an IsHave call followed by its Get call reads the file twice.
 */
using System.Xml.Linq;

namespace NORLERIO.LBLL
{
    /// <summary>
    /// 本地报表模块：LocalReport.xml 中每个模块一个元素，内容为报表文件的绝对路径
    /// </summary>
    public static class ClsLocalReport
    {
        private static string GetReport(string strModule)
        {
            // Loading throws when LocalReport.xml is missing or malformed; nothing here catches
            // it, so the IsHave methods throw instead of returning false.
            XElement root = XElement.Load(Utility.GetAppFilePath("LocalReport.xml"));
            return ((string)root.Element(strModule) ?? "").Trim();
        }

        private static bool IsHaveReport(string strModule)
        {
            // An element that is absent, empty or only whitespace counts as no report, since
            // GetReport trims and maps null to "".
            return GetReport(strModule) != "";
        }

        /// <summary>
        /// Each pair passes the same element name to both methods, so a new module needs a matching
        /// element name in LocalReport.xml.
        /// </summary>
        public static bool IsHaveDefaultAllPrint() { return IsHaveReport("DefaultAllPrint"); }
        public static string GetDefaultAllPrint() { return GetReport("DefaultAllPrint"); }
        public static bool IsHaveSelfAllPrint() { return IsHaveReport("SelfAllPrint"); }
        public static string GetSelfAllPrint() { return GetReport("SelfAllPrint"); }
        public static bool IsHaveTPrint() { return IsHaveReport("TPrint"); }
        public static string GetTPrint() { return GetReport("TPrint"); }
        public static bool IsHaveTagPrint() { return IsHaveReport("TagPrint"); }
        public static string GetTagPrint() { return GetReport("TagPrint"); }
        public static bool IsHaveDefaultAllotPrint() { return IsHaveReport("DefaultAllotPrint"); }
        public static string GetDefaultAllotPrint() { return GetReport("DefaultAllotPrint"); }
        public static bool IsHaveSelfAllotPrint() { return IsHaveReport("SelfAllotPrint"); }
        public static string GetSelfAllotPrint() { return GetReport("SelfAllotPrint"); }
        public static bool IsHaveSelfAllotPrint1() { return IsHaveReport("SelfAllotPrint1"); }
        public static string GetSelfAllotPrint1() { return GetReport("SelfAllotPrint1"); }
        public static bool IsHaveSelfAllotPrint2() { return IsHaveReport("SelfAllotPrint2"); }
        public static string GetSelfAllotPrint2() { return GetReport("SelfAllotPrint2"); }
        public static bool IsHaveAllotContract() { return IsHaveReport("AllotContract"); }
        public static string GetAllotContract() { return GetReport("AllotContract"); }
    }
}
