/*
 * Runs a command-line-driven printing program. It signs in, then opens a waybill or allotment
 * report form according to the arguments and either starts printing or shows the form. SignIn must
 * run before Start, because the forms and helpers read the UserInfo and Utility state it fills.
 * The message loop runs without a main form and stops when the started form closes or hides.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using NORLERIO.LBLL;

namespace NORLERIO
{
    internal static class Program
    {
        /// <summary>
        /// Square brackets mark optional parts, and the list arguments are comma-separated.
        /// </summary>
        internal const string Usage =
            "用法: NORLERIO.exe trans <运单号> <all|self|t|tag> [preview] [<发站ID> <目的地>]\n" +
            "      NORLERIO.exe allot <调单号> <DefaultAllot|SelfAllot|SelfAllot1|SelfAllot2|AllotContract> [print] [<到达站ID,…> [<发往目的地,…>]]";

        [STAThread]
        private static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            // Sign-in runs even when the arguments are invalid, so the config and server are
            // contacted before the usage check.
            SignIn();
            Form form = Start(args);
            if (form == null)
            {
                Console.Error.WriteLine(Usage);
                // Exit code 2 signals bad arguments; 0 is returned once the message loop ends.
                return 2;
            }
            // 窗体关闭或(静态窗体)隐藏时程序结束
            form.FormClosed += delegate { Application.ExitThread(); };
            form.VisibleChanged += delegate { if (!form.Visible) Application.ExitThread(); };
            // Run without a form keeps the loop alive until one of the handlers above calls
            // ExitThread.
            Application.Run();
            return 0;
        }

        /// <summary>
        /// 登录：读取配置中的公司与用户，连上服务器时加载公司信息与本公司的网点，再读取离线缓存dsUser.xml
        /// </summary>
        internal static void SignIn()
        {
            AppConfig cm = new AppConfig("Config");
            UserInfo.iCompanyID = cm.GetCompanyID();
            UserInfo.strUinName = cm.GetUinName();
            UserInfo.strBusinessSpot = cm.GetBusinessSpot();
            try
            {
                Utility.dsCompanyInfo = Utility.GetCompanyInfo(UserInfo.iCompanyID);
                UserInfo.dsComAllStation = Utility.GetComAllStation(UserInfo.iCompanyID);
                // This is set only after both loaders succeed. Any exception in this block,
                // including a missing column in the company row, switches to offline mode.
                UserInfo.bIsOnNet = true;
                // The query filters on a single company ID; if several rows come back, the last
                // row's values remain.
                foreach (DataRow dr in Utility.dsCompanyInfo.Tables[0].Rows)
                {
                    UserInfo.CreatEEID = Convert.ToString(dr["fCreateEE"]);
                    UserInfo.strTransitAgreement = Convert.ToString(dr["fTransitAgreement"]);
                    // Only a genuine boolean true turns on the print count; DBNull or any other
                    // type gives false.
                    UserInfo.IsTransPrintShowCount = dr["fIsTransPrintShowCount"] is bool && (bool)dr["fIsTransPrintShowCount"];
                }
            }
            catch (Exception)
            {
                UserInfo.bIsOnNet = false;
                Utility.dsCompanyInfo = new DataSet();
                // Each offline DataSet gets one empty table, so code that reads Tables[0] still
                // finds a table.
                Utility.dsCompanyInfo.Tables.Add();
                UserInfo.dsComAllStation = new DataSet();
                UserInfo.dsComAllStation.Tables.Add();
            }
            string strUserFile = Utility.GetAppFilePath("dsUser.xml");
            if (File.Exists(strUserFile))
            {
                // ReadXml loads the cached waybills into the tables already defined in dsUser.
                Utility.dsUser.ReadXml(strUserFile);
            }
        }

        /// <summary>
        /// 按命令行打开打印窗体并开始打印；参数不对时为null
        /// </summary>
        internal static Form Start(string[] args)
        {
            if (args.Length >= 3 && args[0] == "trans")
            {
                return StartTrans(args);
            }
            frmAllotReport.ReportType type;
            // Enum.TryParse also accepts numeric strings such as "9", so IsDefined rejects values
            // outside the enum. Names are matched case-sensitively.
            if (args.Length >= 3 && args[0] == "allot" && Enum.TryParse(args[2], out type) && Enum.IsDefined(typeof(frmAllotReport.ReportType), type))
            {
                int i = 3;
                // Example: "allot A1 SelfAllot print 12,15 X" sets IsPrint, moves i to 4, and
                // gives a station list of 12 and 15 and a destination list of X.
                bool IsPrint = args.Length > i && args[i] == "print";
                if (IsPrint)
                {
                    i++;
                }
                List<string> lstStationTo = SplitList(args.Length > i ? args[i] : "");
                List<string> listDest = SplitList(args.Length > i + 1 ? args[i + 1] : "");
                // More than two list arguments after the optional "print" are rejected.
                if (args.Length > i + 2)
                {
                    return null;
                }
                frmAllotReport frm = new frmAllotReport(args[1], lstStationTo, listDest, type);
                if (!IsPrint)
                {
                    frm.Show();
                    return frm;
                }
                // In print mode the form is registered as the static allotment form, and printing
                // starts at once without the form being shown first.
                frm.IsStaticForm = true;
                ClsPrintForm.StaticfrmAllotReport = frm;
                frm.AllPrint(false);
                return frm;
            }
            return null;
        }

        private static Form StartTrans(string[] args)
        {
            int i = 3;
            bool IsPreview = args.Length > i && args[i] == "preview";
            if (IsPreview)
            {
                i++;
            }
            int iStationFrom = 0;
            // Valid shapes are exactly i arguments, or i + 2 with a numeric station ID; "trans W1
            // tag preview 7 Y" has length 6, which is 4 + 2.
            if (Array.IndexOf(new[] { "all", "self", "t", "tag" }, args[2]) < 0 ||
                !(args.Length == i || (args.Length == i + 2 && int.TryParse(args[i], out iStationFrom))))
            {
                return null;
            }
            frmTransReport frm;
            if (args.Length == i + 2)
            {
                frm = new frmTransReport(args[1], iStationFrom, args[i + 1]);
            }
            else
            {
                // Without station and destination, the form is built with an empty DataSet and
                // registered as the static waybill form.
                frm = new frmTransReport(args[1], new DataSet(), true);
                ClsPrintForm.StaticfrmTransReport = frm;
            }
            switch (args[2])
            {
                case "all":
                    frm.AllPrint(IsPreview);
                    break;
                case "self":
                    frm.SelfAllPrint(IsPreview);
                    break;
                case "t":
                    frm.TPrint(IsPreview);
                    break;
                // Only "tag" can reach this branch, since every other kind was rejected above.
                default:
                    frm.TagPrint(IsPreview);
                    break;
            }
            return frm;
        }

        private static List<string> SplitList(string strList)
        {
            // Empty entries are dropped, so "" gives an empty list and "1,,2" gives two items.
            return new List<string>(strList.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
