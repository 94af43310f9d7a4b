/*
 * Holds process-wide session state as static fields. Program.SignIn fills them from Config.xml and
 * the server before any form is opened; fields it leaves unset keep their initial values.
 */
using System.Data;

namespace NORLERIO.LBLL
{
    /// <summary>
    /// 当前登录用户的信息，登录时填入
    /// </summary>
    public static class UserInfo
    {
        /// <summary>本公司的所有网点(tb_Station)</summary>
        public static DataSet dsComAllStation = new DataSet();
        /// <summary>
        /// Set from the CompanyID element; 0 when that element is missing or not numeric.
        /// </summary>
        public static int iCompanyID;
        /// <summary>创表代码</summary>
        public static string CreatEEID = "";
        /// <summary>能否连上服务器</summary>
        public static bool bIsOnNet;
        /// <summary>运输单打印时是否显示已打印次数</summary>
        public static bool IsTransPrintShowCount;
        public static string strUinName = "";
        /// <summary>运输协议</summary>
        public static string strTransitAgreement = "";
        /// <summary>营业网点</summary>
        public static string strBusinessSpot = "";
    }
}
