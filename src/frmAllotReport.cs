/*
 * Fetches one allot record (a header row plus its transport lines), shows it in one of four report
 * viewers, prints it, and for two company IDs exports it to Excel. Data moves in a fixed order.
 * LoadData fetches two tables through PrintMethods, ChangeTodsAllot copies them into the typed
 * dsAllot kept in dsTransSoure, and the three binding sources point at it. MangeData then
 * reformats amounts, splits goods text and adds totals, and BandingRP loads the user's encrypted
 * report template into the viewer that matches _ThisReportType. A normal form runs this from Load,
 * while a resident form (_IsStaticForm) is driven through AllPrint, prints when rendering finishes
 * and hides instead of closing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;
using Microsoft.Reporting.WinForms;
using NORLERIO.LBLL;
using NORLERIO.IBLL;
using System.Data.SqlClient;
using ProPrintMethods;

namespace NORLERIO
{
    public partial class frmAllotReport : Form
    {
        #region 自定义公共属性或变量
        /// <summary>
        /// Each value picks both the template getter in BandingRP and the viewer that ShowRP makes
        /// visible. SelfAllot and SelfAllot1 share RVSelf, SelfAllot2 uses RVSelf1, AllotContract
        /// uses RVAllotContract and DefaultAllot uses reportViewer1. A new value would get the
        /// default template and reportViewer1 in BandingRP, but ShowRP would hide every viewer for
        /// it.
        /// </summary>
        public enum ReportType
        {
            DefaultAllot,//默认打印
            SelfAllot,//一打
            SelfAllot1,//一打
            SelfAllot2,//二单
            AllotContract,//配载合同
        }

        /// <summary>
        /// Read by ShowRP, BandingRP and the Excel export. The setter only stores the value: a
        /// later AllPrint loads the matching template, but AllPrint does not call ShowRP, so
        /// visibility does not follow.
        /// </summary>
        private ReportType _ThisReportType = ReportType.DefaultAllot;//打印类型变量
        /// <summary>
        /// Passed unchanged to GetAllotRptData as the header key; nothing in this form checks it
        /// for null or empty.
        /// </summary>
        private string strID;//ID变量

        /// <summary>
        /// When true, Load does nothing, printing starts from AllPrint, RenderingComplete prints
        /// and then closes, and FormClosing turns that close into a hide unless the application is
        /// exiting.
        /// </summary>
        private bool _IsStaticForm = false;//是否为常驻窗体：为true时关闭窗体只隐藏，渲染完成后直接打印
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数默认
        /// </summary>
        public frmAllotReport(string ID,ReportType reportType)
        {
            InitializeComponent();
            // The constructor only stores arguments; nothing is fetched until Load or AllPrint
            // calls LoadData, so StrID and the lists can still be changed before the form is
            // shown.
            this.strID = ID;
            this._ThisReportType = reportType;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="lstStaionTo"></param>
        public frmAllotReport(string ID, List<string> lstStaionTo,ReportType reportType)
        {
            InitializeComponent();
            this.strID = ID;
            // The caller's list object is kept, not copied, so later changes the caller makes to
            // it reach this form. A null list makes the Count check in MangeData throw, and its
            // catch reports that in a message box.
            _lstStationTo = lstStaionTo;//站点集合
            this._ThisReportType = reportType;
        }
        /// <summary>
        /// 带表格中的“发往目的地”参数
        /// </summary>
        /// <param name="ID">表头ID</param>
        /// <param name="lstStaionTo">表头上的“到达地”站点集合</param>
        /// <param name="listDest">表格中的“发往目的地”站点集合</param>
        public frmAllotReport(string ID, List<string> lstStaionTo, List<string> listDest, ReportType reportType)
        {
            InitializeComponent();
            this.strID = ID;
            _lstStationTo = lstStaionTo;//表头上的“到达地”站点集合
            // This list is used only as an argument to GetAllotRptData in LoadData.
            this.listDest = listDest;//表格中的“发往目的地”站点集合,方便打印出“XX转发”的形式。
            this._ThisReportType = reportType;
        }

        /// <summary>
        /// 打印多个目的地
        /// </summary>
        List<string> _lstStationTo = new List<string>();

        /// <summary>
        /// 从“转发页面”输入到"发往目的地"上
        /// </summary>
        List<string> listDest = new List<string>();

        /// <summary>
        /// 不带路径的报表名字
        /// </summary>
        private string strRPNameNoBack = "";
        #endregion

        #region 访问器
        /// <summary>
        /// 打印类型
        /// </summary>
        public ReportType ThisReportType
        {
            get { return _ThisReportType; }
            set { _ThisReportType = value; }
        }

        /// <summary>
        /// 表头ID
        /// </summary>
        public string StrID
        {
            // A new key takes effect only at the next LoadData; the viewers keep showing the
            // earlier data until then.
            get { return strID; }
            set { strID = value; }
        }

        /// <summary>
        /// 是否为常驻窗体
        /// </summary>
        public bool IsStaticForm
        {
            // Load reads this once, on first show, so it must be set before the form is first
            // shown to skip the normal load path.
            get { return _IsStaticForm; }
            set { _IsStaticForm = value; }
        }

        /// <summary>
        /// 目的地类表  方便转发连续打印
        /// </summary>
        public List<string> LstStationTo
        {
            // Replacing this list between AllPrint calls lets one resident form print the same key
            // for several destinations. Each AllPrint sends the current list to the fetch, and
            // MangeData turns it into the fLineDest text.
            set { _lstStationTo = value; }
            get { return _lstStationTo; }
        }

        /// <summary>
        /// 输入到"发往目的地"上  方便转发连续打印
        /// </summary>
        public List<string> ListDest
        {
            // Read only by LoadData, so a new value applies from the next Load or AllPrint.
            get { return listDest; }
            set { listDest = value; }
        }
        #endregion

        #region 转换dataSource数据集的方法

        /// <summary>
        /// 保存调单主表与子表数据
        /// </summary>
        private dsAllot dsTransSoure = new dsAllot();//调单中申明

        /// <summary>
        /// 根据数据集转换调单数据集
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        private dsAllot ChangeTodsAllot(DataSet ds)
        {
            // A new typed dataset is built on every call, so rows from an earlier fetch never
            // carry over into the next print.
            dsAllot dsAllotTrans = new dsAllot();
            // A result without exactly two tables gives an empty typed dataset. Load and AllPrint
            // then find no tAllot row and show the import failure message.
            if (ds.Tables.Count != 2)
            {
                return dsAllotTrans;
            }

            // The break at the end of this loop copies only the first header row and ignores any
            // others. tAllot therefore holds at most one row, and every later step reads it as
            // Rows[0].
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                DataRow dr = dsAllotTrans.tAllot.NewRow();

                // Columns are copied by name. If a source column is missing the indexer throws,
                // and LoadData's catch shows the message, leaving dsTransSoure unchanged.
                dr["fAllotId"] = ds.Tables[0].Rows[i]["fAllotId"];
                dr["fCompanyID"] = ds.Tables[0].Rows[i]["fCompanyID"];
                dr["fInputDate"] = ds.Tables[0].Rows[i]["fInputDate"];
                dr["fAllotNum"] = ds.Tables[0].Rows[i]["fAllotNum"];
                dr["fAllotName"] = ds.Tables[0].Rows[i]["fAllotName"];
                dr["fLineSource"] = ds.Tables[0].Rows[i]["fLineSource"];
                dr["fLineDest"] = ds.Tables[0].Rows[i]["fLineDest"];
                dr["fCarType"] = ds.Tables[0].Rows[i]["fCarType"];
                dr["fCarNumber"] = ds.Tables[0].Rows[i]["fCarNumber"];
                dr["fChauffeurName"] = ds.Tables[0].Rows[i]["fChauffeurName"];
                dr["fChauffeurTel"] = ds.Tables[0].Rows[i]["fChauffeurTel"];
                dr["fStartDate"] = ds.Tables[0].Rows[i]["fStartDate"];
                dr["fReceiveAddress"] = ds.Tables[0].Rows[i]["fReceiveAddress"];
                dr["fReceivePerson"] = ds.Tables[0].Rows[i]["fReceivePerson"];
                dr["fReceivePhone"] = ds.Tables[0].Rows[i]["fReceivePhone"];
                dr["fOptPerson"] = ds.Tables[0].Rows[i]["fOptPerson"];
                dr["fRemark"] = ds.Tables[0].Rows[i]["fRemark"];
                dr["fSendToPerson"] = ds.Tables[0].Rows[i]["fSendToPerson"];
                dr["fState"] = ds.Tables[0].Rows[i]["fState"];
                dr["fTransCount"] = ds.Tables[0].Rows[i]["fTransCount"];
                dr["fPieceNumber"] = ds.Tables[0].Rows[i]["fPieceNumber"];
                dr["fWeight"] = ds.Tables[0].Rows[i]["fWeight"];
                dr["fVolumn"] = ds.Tables[0].Rows[i]["fVolumn"];
                dr["fTransPrice"] = ds.Tables[0].Rows[i]["fTransPrice"];
                dr["fAllTransPrice"] = ds.Tables[0].Rows[i]["fAllTransPrice"];
                dr["fPrintDate"] = ds.Tables[0].Rows[i]["fPrintDate"];
                dr["fInsuranceNumber"] = ds.Tables[0].Rows[i]["fInsuranceNumber"];
                dr["fPayPlace"] = ds.Tables[0].Rows[i]["fPayPlace"];
                dr["fInsuranceValue"] = ds.Tables[0].Rows[i]["fInsuranceValue"];
                dr["fInsurance"] = ds.Tables[0].Rows[i]["fInsurance"];
                dr["fOptName"] = ds.Tables[0].Rows[i]["fOptName"];//登记人姓名fOptPerson   fOptName     
                dr["fSubmitDate"] = ds.Tables[0].Rows[i]["fSubmitDate"];
                dr["fTransferPrice"] = ds.Tables[0].Rows[i]["fTransferPrice"];
                dr["fNowPay"] = ds.Tables[0].Rows[i]["fNowPay"];
                dr["fReachPay"] = ds.Tables[0].Rows[i]["fReachPay"];
                dr["fReturnPay"] = ds.Tables[0].Rows[i]["fReturnPay"];
                dr["fDriverLicense"] = ds.Tables[0].Rows[i]["fDriverLicense"];
                dr["fDrivingLicense"] = ds.Tables[0].Rows[i]["fDrivingLicense"];
                dr["fOptRole"] = ds.Tables[0].Rows[i]["fOptRole"];
                dr["fPayMode"] = ds.Tables[0].Rows[i]["fPayMode"];
                dr["fStationID"] = ds.Tables[0].Rows[i]["fStationID"];
                dsAllotTrans.tAllot.Rows.Add(dr);
                break;
            }

            // Every row of the second table becomes a tTrans row in the same order, with no
            // filtering or merging of duplicates.
            for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
            {
                DataRow dr = dsAllotTrans.tTrans.NewRow();

                dr["fAllotId"] = ds.Tables[1].Rows[i]["fAllotId"];
                dr["fTransId"] = ds.Tables[1].Rows[i]["fTransId"];
                dr["fTransIdSplit"] = ds.Tables[1].Rows[i]["fTransIdSplit"];
                dr["fGoodID"] = ds.Tables[1].Rows[i]["fGoodID"];
                dr["fRemark"] = ds.Tables[1].Rows[i]["fRemark"];
                dr["fTransTab"] = ds.Tables[1].Rows[i]["fTransTab"];
                dr["fPieceNumber"] = ds.Tables[1].Rows[i]["fPieceNumber"];
                dr["fWeight"] = ds.Tables[1].Rows[i]["fWeight"];
                dr["fVolumn"] = ds.Tables[1].Rows[i]["fVolumn"];
                dr["fGetPerson"] = ds.Tables[1].Rows[i]["fGetPerson"];
                dr["fGetAddress"] = ds.Tables[1].Rows[i]["fGetAddress"];
                dr["fGoodsPack"] = ds.Tables[1].Rows[i]["fGoodsPack"];
                // A DBNull landline becomes an empty string. The export tables then see length 0
                // and use fGetMobile instead.
                dr["fGetPhone"] = ds.Tables[1].Rows[i]["fGetPhone"] is DBNull ? "" : ds.Tables[1].Rows[i]["fGetPhone"];
                dr["fReturn"] = ds.Tables[1].Rows[i]["fReturn"];
                dr["fTransferPrice"] = ds.Tables[1].Rows[i]["fTransferPrice"];
                dr["fSendPrice"] = ds.Tables[1].Rows[i]["fSendPrice"];
                dr["fReachPay"] = ds.Tables[1].Rows[i]["fReachPay"];
                dr["fDestPlace"] = ds.Tables[1].Rows[i]["fDestPlace"];
                dr["fTransDate"] = ds.Tables[1].Rows[i]["fTransDate"];
                dr["fTotalTransPrice"] = ds.Tables[1].Rows[i]["fTotalTransPrice"];
                dr["fNowPay"] = ds.Tables[1].Rows[i]["fNowPay"];
                dr["fReturnPay"] = ds.Tables[1].Rows[i]["fReturnPay"];
                dr["fPayGoodsMoney"] = ds.Tables[1].Rows[i]["fPayGoodsMoney"];
                dr["fGetGoodsMoney"] = ds.Tables[1].Rows[i]["fGetGoodsMoney"];
                dr["fRakeoff"] = ds.Tables[1].Rows[i]["fRakeoff"];
                dr["fReachReturnPay"] = ds.Tables[1].Rows[i]["fReachReturnPay"];
                dr["fGetPrice"] = ds.Tables[1].Rows[i]["fGetPrice"];
                dr["fOtherPrice"] = ds.Tables[1].Rows[i]["fOtherPrice"];
                dr["fInsurance"] = ds.Tables[1].Rows[i]["fInsurance"];
                
                dr["fGoodsNo"] = ds.Tables[1].Rows[i]["fGoodsNo"];
                dr["fMonthPay"] = ds.Tables[1].Rows[i]["fMonthPay"];
                dr["fGoodsPackage"] = ds.Tables[1].Rows[i]["fGoodsPackage"];

                // The mobile number gets the same DBNull-to-empty treatment, so the phone fallback
                // in the export tables copies empty text rather than DBNull.
                dr["fGetMobile"] = ds.Tables[1].Rows[i]["fGetMobile"] is DBNull ? "" : ds.Tables[1].Rows[i]["fGetMobile"];

                dr["fServiceMode"] = ds.Tables[1].Rows[i]["fServiceMode"];
                dr["fPayMode"] = ds.Tables[1].Rows[i]["fPayMode"];
                dr["fReturnCount"] = ds.Tables[1].Rows[i]["fReturnCount"];
                dr["fSendPerson"] = ds.Tables[1].Rows[i]["fSendPerson"];
                dr["fArrearPay"] = ds.Tables[1].Rows[i]["fArrearPay"];
                dr["fOptName"] = ds.Tables[1].Rows[i]["fOptName"];

                dr["fReturnNumber"] = ds.Tables[1].Rows[i]["fReturnNumber"];
                dr["fReturnRemark"] = ds.Tables[1].Rows[i]["fReturnRemark"];

                dr["fSendPhone"] = ds.Tables[1].Rows[i]["fSendPhone"];
                dr["fSendMobile"] = ds.Tables[1].Rows[i]["fSendMobile"];
                dr["fExpectArrivalDate"] = ds.Tables[1].Rows[i]["fExpectArrivalDate"];

                // These six columns are copied only when every one of them exists in the fetched
                // table. If any is missing, none are copied and the typed row keeps its default
                // values for all six.
                if (ds.Tables[1].Columns.Contains("fSourcePlace") &&
                    ds.Tables[1].Columns.Contains("fSendAddress") &&
                    ds.Tables[1].Columns.Contains("fOptRole") &&
                    ds.Tables[1].Columns.Contains("fGetMode") &&
                    ds.Tables[1].Columns.Contains("fRakeoffBalance") &&
                    ds.Tables[1].Columns.Contains("fReachReturnPayBalance")
                    )
                {
                    dr["fSourcePlace"] = ds.Tables[1].Rows[i]["fSourcePlace"];
                    dr["fSendAddress"] = ds.Tables[1].Rows[i]["fSendAddress"];
                    dr["fOptRole"] = ds.Tables[1].Rows[i]["fOptRole"];
                    dr["fGetMode"] = ds.Tables[1].Rows[i]["fGetMode"];
                    // Text flags become booleans. After trimming, only 已付 or 已支付 give true. Any
                    // other text gives false, and so does DBNull, which Convert.ToString turns
                    // into an empty string. For example " 已付 " gives true and "未付" gives false.
                    if (Convert.ToString(ds.Tables[1].Rows[i]["fRakeoffBalance"]).Trim() == "已付"||
                        Convert.ToString(ds.Tables[1].Rows[i]["fRakeoffBalance"]).Trim() == "已支付")
                    {
                        dr["fRakeoffBalance"] = true;
                    }
                    else
                    {
                        dr["fRakeoffBalance"] = false;
                    }
                    if (Convert.ToString(ds.Tables[1].Rows[i]["fReachReturnPayBalance"]).Trim() == "已付" ||
                    Convert.ToString(ds.Tables[1].Rows[i]["fReachReturnPayBalance"]).Trim() == "已支付")
                    {
                        dr["fReachReturnPayBalance"] = true;
                    }
                    else
                    {
                        dr["fReachReturnPayBalance"] = false;
                    }
                }
                dsAllotTrans.tTrans.Rows.Add(dr);
            }

            // A result with no header row is still returned; callers decide what happens by
            // checking tAllot.Rows.Count.
            return dsAllotTrans;
        }

        /// <summary>
        /// 添加出发站的信息
        /// </summary>
        /// <param name="StationFromName">出发站名称</param>
        /// <param name="ds"></param>
        /// <returns></returns>
        private void AddStationInfo(string StationFromName, dsAllot ds)
        {
            // dtElse is used as a single summary row at index 0. It is created here if absent, and
            // SetdsAllotElse writes to the same row.
            if (ds.dtElse.Rows.Count <= 0)
            {
                DataRow drAdd = ds.dtElse.NewRow();
                ds.dtElse.Rows.Add(drAdd);
            }
            // Linear search of the company's station table by exact name. The first match sets
            // StationFromTel from its fPhone; with no match the column stays unset.
            for (int i = 0; i < UserInfo.dsComAllStation.Tables[0].Rows.Count; i++)
            {
                if (Convert.ToString(UserInfo.dsComAllStation.Tables[0].Rows[i]["fName"]) == StationFromName)
                {
                    ds.dtElse.Rows[0]["StationFromTel"] = Convert.ToString(UserInfo.dsComAllStation.Tables[0].Rows[i]["fPhone"]);
                    break;
                }
            }
        }

        /// <summary>
        /// 设置数据集中[合计]字段的数据
        /// </summary>
        private void SetdsAllotElse()
        {
            // Same guard as in AddStationInfo, because dtElse stays empty when the header had no
            // fLineSource.
            if (dsTransSoure.dtElse.Rows.Count <= 0)
            {
                DataRow drTemp = dsTransSoure.dtElse.NewRow();
                dsTransSoure.dtElse.Rows.Add(drTemp);
            }
            // This runs after MangeData has passed fTransferPrice and fNowPay through
            // ChangeDecimalToString, so the cells now hold trimmed text or DBNull. DBNull counts
            // as 0, and text such as "1000" is parsed back by Convert.ToDecimal before conversion
            // to Chinese numerals.
            dsTransSoure.dtElse.Rows[0]["AllotTransferPrice"] =
                NORLERIO.LBLL.Utility.ConvertToChineseNum
                (Convert.ToDecimal(dsTransSoure.tAllot.Rows[0]["fTransferPrice"] is DBNull ? "0" : dsTransSoure.tAllot.Rows[0]["fTransferPrice"]));//[合计]到付运费
            dsTransSoure.dtElse.Rows[0]["ChineseNowPayTransferPrice"] =
                NORLERIO.LBLL.Utility.ConvertToChineseNum
                (Convert.ToDecimal(dsTransSoure.tAllot.Rows[0]["fNowPay"] is DBNull ? "0" : dsTransSoure.tAllot.Rows[0]["fNowPay"]));//[合计]现付运费
            // Worked example: fTransferPrice 1000 and fNowPay 200, with lines whose fReachPay adds
            // to 300 and whose fGetGoodsMoney adds to 100, give 1000 - 200 - 300 - 100 = 400. The
            // 400 is then written out in Chinese numerals.
            decimal dclTheMoneyByCL = 0;//差垫资=到付运费 - 现付运费 - 到付费用和 - 签收垫款和
            decimal dclTransferPrice = Convert.ToDecimal(dsTransSoure.tAllot.Rows[0]["fTransferPrice"] is DBNull ? "0" : dsTransSoure.tAllot.Rows[0]["fTransferPrice"]);//到付运费
            decimal dclNowPay = Convert.ToDecimal(dsTransSoure.tAllot.Rows[0]["fNowPay"] is DBNull ? "0" : dsTransSoure.tAllot.Rows[0]["fNowPay"]);//现付运费
            decimal dclReachPay = 0;//到付费用和
            decimal dclGetGoodsMoney = 0;//签收垫款和
            // The sums cover only the real lines because MangeData calls MangeDataSelf, which may
            // append a totals row to tTrans, only after this method. Calling it earlier would add
            // those totals into these sums a second time.
            for (int i = 0; i < dsTransSoure.tTrans.Rows.Count; i++)
            {
                dclReachPay += Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fReachPay"] is DBNull ? "0" : dsTransSoure.tTrans.Rows[i]["fReachPay"]);
                dclGetGoodsMoney += Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fGetGoodsMoney"] is DBNull ? "0" : dsTransSoure.tTrans.Rows[i]["fGetGoodsMoney"]);
            }
            dclTheMoneyByCL = dclTransferPrice - dclNowPay - dclReachPay - dclGetGoodsMoney;
            dsTransSoure.dtElse.Rows[0]["ChineseCompanyArrearChauffeurMoney"] =
                NORLERIO.LBLL.Utility.ConvertToChineseNum(dclTheMoneyByCL);//[合计]另配费用
        }

        /// <summary>
        /// 通过于堂城市ID取得其名称的方法（可多个）
        /// </summary>
        /// <param name="lst"></param>
        /// <returns></returns>
        private string GetStationToNamesById(List<string> lst)
        {
            string strNames = "";
            // Each id is parsed with Convert.ToInt32 and compared with every station's fUID, so a
            // non-numeric id throws and MangeData catches it. Names come out in list order,
            // separated by commas. An id that is repeated, or that matches several stations, adds
            // its name each time. For example, ids "3" and "7" naming stations X and Y give "X,Y".
            for (int i = 0; i < lst.Count; i++)
            {
                for (int j = 0; j < UserInfo.dsComAllStation.Tables[0].Rows.Count; j++)
                {
                    if (Convert.ToInt32(lst[i]) == Convert.ToInt32(UserInfo.dsComAllStation.Tables[0].Rows[j]["fUID"]))
                    {
                        strNames += Convert.ToString(UserInfo.dsComAllStation.Tables[0].Rows[j]["fName"]) + ",";
                    }
                }
            }
            if (strNames.Length > 0)
            {
                // Removes the trailing comma. With no match the result is an empty string, and
                // MangeData still writes it into fLineDest.
                strNames = strNames.Substring(0, strNames.Length - 1);
            }
            return strNames;
        }
        #endregion

        #region 绑定加载数据源的方法
        /// <summary>
        /// 通过该方法选择相应格式的数据源以便在导入电脑文件打印报表时方便输入
        /// </summary>
        /// <param name="RV">ReportViewer</param>
        /// <param name="ReportEmbeddedResource">变量为：传入形参数 + 格式名</param>
        private void DataBind(ReportViewer RV, string ReportEmbeddedResource)
        {
            // Report code runs in the application's own AppDomain, and the named assembly is
            // trusted there, so expressions in the loaded template can call into it. Both calls
            // come before the definition is loaded.
            RV.LocalReport.ExecuteReportInCurrentAppDomain(AppDomain.CurrentDomain.Evidence);     
            RV.LocalReport.AddTrustedCodeModuleInCurrentAppDomain("ProReportMethods, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");


            // Only three sources are registered. The Clear below removes the dsAllot_tAllotDetail
            // entry from InitializeComponent, whose value is null. dsAllot_dtElse, which
            // InitializeComponent never registered, is added so templates can read the summary
            // row.
            ReportDataSource rds_tAllot = new ReportDataSource();//取得调单表头数据
            ReportDataSource rds_tTrans = new ReportDataSource();//取得调单表身数据
            ReportDataSource rds_tTrans_else = new ReportDataSource();//取得调单其他数据

            rds_tAllot.Name = "dsAllot_tAllot";
            rds_tAllot.Value = tAllotBindingSource;
            rds_tTrans.Name = "dsAllot_tTrans";
            rds_tTrans.Value = tTransBindingSource;
            rds_tTrans_else.Name = "dsAllot_dtElse";
            rds_tTrans_else.Value = dtElseBindingSource;

            // Clearing first keeps this viewer from holding the sources set in InitializeComponent
            // or from an earlier DataBind alongside the new ones under the same names.
            RV.LocalReport.DataSources.Clear();
            //向LocalReport加载数据            
            RV.LocalReport.DataSources.Add(rds_tAllot);
            RV.LocalReport.DataSources.Add(rds_tTrans);
            RV.LocalReport.DataSources.Add(rds_tTrans_else);

            //读取加密的报表文件并解密成字符串
            string strReportDefinition = TripleDES.DecryptWithKeyFromFile(ReportEmbeddedResource, TripleDES.strKey);
            //用StringReader读取报表定义
            StringReader sr = new StringReader(strReportDefinition);
            // Emptying the embedded resource and the path makes the viewer render the definition
            // read from the stream instead of the rAllot.rdlc set in InitializeComponent.
            RV.LocalReport.ReportEmbeddedResource = null;
            RV.LocalReport.ReportPath = "";
            RV.LocalReport.LoadReportDefinition(sr);
            RV.SetDisplayMode(DisplayMode.PrintLayout);
            RV.ZoomMode = ZoomMode.PageWidth;
            RV.ZoomPercent = 100;
            // The reader is closed only after LoadReportDefinition has consumed it. Exceptions
            // from decryption or loading are caught neither here nor in BandingRP.
            sr.Close();
        }

        /// <summary>
        /// 通过文件地址得到文件名不带路径
        /// </summary>
        /// <param name="strFileAddr">格式如：path/name.rdlc 或  path\name.rdlc</param>
        /// <returns></returns>
        private static string GetFileNameNoBackByFileAddr(string strFileAddr)
        {
            // Blank or all-whitespace input returns an empty string, which leaves strRPNameNoBack
            // empty.
            if (strFileAddr.Trim() == "")
            {
                return "";
            }
            string[] strs = null;
            string fileName;
            // A path that contains '/' is split on '/' only; otherwise it is split on the
            // backslash.
            if (strFileAddr.Contains("/"))
            {
                // Examples: "D:\rpt\allot.rdlc" gives "allot". "rpt/allot.RDLC" also gives
                // "allot", because the extension test lowercases it. "allot.v2.rdlc" gives an
                // empty string, because it splits into three parts.
                strs = strFileAddr.Split('/');
            }
            else
            {
                strs = strFileAddr.Split('\\');
            }
            if (strs.Length > 0)
            {
                fileName = strs[strs.Length - 1];
                string[] p = fileName.Split('.');//得到0是名，得到1是类型
                if (p.Length == 2 && p[1].ToLower() == "rdlc")
                {
                    return p[0].Trim();//返回匹配成功的本地报表
                }
                // Any other extension, or a file name without exactly one dot, yields an empty
                // string.
                return ""; 
            }
            else
            {
                return "";//返回空
            }
        }

        /// <summary>
        /// 加载用户设置的报表
        /// </summary>
        private void BandingRP()
        {
            // The reset comes first so that, when no template is configured this time, a resident
            // form does not reuse the previous template's name in RenderingComplete.
            strRPNameNoBack = "";
            //1：初始化文件地址
            string strFileAddr = "";
            
           
                // For each type the template is bound only when ClsLocalReport reports one and its
                // path is not blank. Otherwise the viewer keeps the rAllot.rdlc definition and the
                // sources set in InitializeComponent.
                switch (this._ThisReportType)
                {
                    case ReportType.SelfAllot:
                        if (ClsLocalReport.IsHaveSelfAllotPrint())
                        {
                            strFileAddr = ClsLocalReport.GetSelfAllotPrint();//1.1取得地址
                            if (strFileAddr.Trim() != "")//如果地址不为空
                            {
                                strRPNameNoBack = GetFileNameNoBackByFileAddr(strFileAddr);
                                DataBind(RVSelf, strFileAddr.Trim());
                            }
                        }
                        break;
                    // SelfAllot1 binds RVSelf, the same viewer as SelfAllot, so the two differ
                    // only in the template path they load.
                    case ReportType.SelfAllot1:
                        if (ClsLocalReport.IsHaveSelfAllotPrint1())
                        {
                            strFileAddr = ClsLocalReport.GetSelfAllotPrint1();//1.1取得地址
                            if (strFileAddr.Trim() != "")//如果地址不为空
                            {
                                strRPNameNoBack = GetFileNameNoBackByFileAddr(strFileAddr);
                                DataBind(RVSelf, strFileAddr.Trim());
                            }
                        }
                        break;
                    // SelfAllot2 is the only type that binds RVSelf1.
                    case ReportType.SelfAllot2:
                        if (ClsLocalReport.IsHaveSelfAllotPrint2())
                        {
                            strFileAddr = ClsLocalReport.GetSelfAllotPrint2();//1.1取得地址
                            if (strFileAddr.Trim() != "")//如果地址不为空
                            {
                                strRPNameNoBack = GetFileNameNoBackByFileAddr(strFileAddr);
                                DataBind(RVSelf1, strFileAddr.Trim());
                            }
                        }
                        break;
                    case ReportType.AllotContract:
                        if (ClsLocalReport.IsHaveAllotContract())
                        {
                            strFileAddr = ClsLocalReport.GetAllotContract();//1.1取得地址
                            if (strFileAddr.Trim() != "")//如果地址不为空
                            {
                                strRPNameNoBack = GetFileNameNoBackByFileAddr(strFileAddr);
                                DataBind(RVAllotContract, strFileAddr.Trim());
                            }
                        }
                        break;
                    // Every type not listed above, DefaultAllot included, loads the default
                    // template into reportViewer1.
                    default:
                        if (ClsLocalReport.IsHaveDefaultAllotPrint())
                        {
                            strFileAddr = ClsLocalReport.GetDefaultAllotPrint();//1.1取得地址
                            if (strFileAddr.Trim() != "")//如果地址不为空
                            {
                                strRPNameNoBack = GetFileNameNoBackByFileAddr(strFileAddr);
                                DataBind(reportViewer1, strFileAddr.Trim());
                            }
                        }
                        break;
                }
            
        }

        /// <summary>
        /// 由"A1:B1/A2:B2/A3:B3/A4:B4"格式返回输出参数
        /// </summary>
        /// <param name="strNameAndPack"></param>
        /// <param name="strName">"A1 A2 A3 A4"</param>
        /// <param name="strPack"> B1 B2 B3 B4 </param>
        private void ReturnNameAndPack(string strNameAndPack, out string strName, out string strPack)
        {
            // Each '/' segment adds its text before ':' to the name list and, when a ':' is
            // present, the text after it to the pack list. Anything after a second ':' is ignored.
            // For example "cup:box/pen:bag/ink" gives name "cup pen ink" and pack "box bag". Empty
            // input yields two empty strings.
            string strN = "";
            string strP = "";
            foreach (string str in strNameAndPack.Split('/'))
            {
                string[] temp = str.Split(':');
                strN += temp[0] + " ";
                if (temp.Length > 1)
                {
                    strP += temp[1] + " ";
                }
            }
            // Trim removes the trailing separator space, and also any spaces at the outer ends of
            // the first and last parts.
            strName = strN.Trim();
            strPack = strP.Trim();
        }

        /// <summary>
        /// 合计行必须放在绑定放上才行
        /// </summary>
        private void MangeDataSelf()
        {
            // Adjustments are chosen by the numeric iCompanyID. Any ID not listed changes nothing,
            // and the new row created here is then dropped without being added to tTrans.
            DataRow drTemp = dsTransSoure.tTrans.NewRow();
            //fTransTab, fGoodsPack, fGetAddress, fGoodsNo
            switch (NORLERIO.LBLL.UserInfo.iCompanyID)
            {
                case 101765:
                    //fAllotId, fTransId, fTransIdSplit, fGoodID,fTransTab
                    //fGoodsNo,fPieceNumber, fReachPay,fNowPay,fMonthPay,fOtherPrice,fRakeoff
                    //fGetPrice,fGetGoodsMoney,fSendPrice
                    drTemp["fID"] = DBNull.Value;
                    // Key columns get fixed placeholder text and fID is set to DBNull, so the
                    // appended totals row carries no real line's keys.
                    drTemp["fAllotId"] = "合计fAllotId";
                    drTemp["fTransId"] = "合计fTransId";
                    drTemp["fTransIdSplit"] = "合计fTransIdSplit";
                    drTemp["fGoodID"] = "合计fGoodID";
                    drTemp["fTransTab"] = "合计";
                    // The count is read before the totals row is added, so three lines give "3票".
                    drTemp["fGoodsNo"] = dsTransSoure.tTrans.Rows.Count.ToString() + "票";

                    int fPieceNumber = 0;
                    decimal fRakeoff = 0;
                    decimal fTransferPrice = 0;
                    decimal fSendPrice = 0;
                    decimal fTotalTransPrice = 0;
                    decimal fNowPay = 0;
                    decimal fReachPay = 0;
                    decimal fReturnPay = 0;

                    decimal fMonthPay = 0;

                    decimal fGetGoodsMoney = 0;
                    // This runs after MangeData's formatting pass, so most amounts are now text or
                    // DBNull. DBNull counts as 0, and text such as "12.5" is parsed back by
                    // Convert.ToDecimal or Convert.ToInt32. fPieceNumber is not touched by that
                    // pass.
                    for (int i = 0; i < dsTransSoure.tTrans.Rows.Count; i++)
                    {
                        fPieceNumber += Convert.ToInt32(dsTransSoure.tTrans.Rows[i]["fPieceNumber"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fPieceNumber"]);
                        fRakeoff += Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fRakeoff"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fRakeoff"]);
                        fTransferPrice += Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fTransferPrice"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fTransferPrice"]);
                        fSendPrice += Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fSendPrice"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fSendPrice"]);
                        fTotalTransPrice += Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fTotalTransPrice"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fTotalTransPrice"]);
                        fNowPay += Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fNowPay"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fNowPay"]);
                        fReachPay += Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fReachPay"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fReachPay"]);
                        fReturnPay += Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fReturnPay"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fReturnPay"]);
                        fMonthPay += Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fMonthPay"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fMonthPay"]);
                        fGetGoodsMoney += Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fGetGoodsMoney"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fGetGoodsMoney"]);
                    }
                    drTemp["fPieceNumber"] = fPieceNumber;
                    drTemp["fRakeoff"] = fRakeoff;
                    drTemp["fTransferPrice"] = fTransferPrice;
                    drTemp["fSendPrice"] = fSendPrice;
                    drTemp["fTotalTransPrice"] = fTotalTransPrice;
                    drTemp["fNowPay"] = fNowPay;
                    drTemp["fReachPay"] = fReachPay;
                    drTemp["fReturnPay"] = fReturnPay;
                    drTemp["fMonthPay"] = fMonthPay;
                    drTemp["fGetGoodsMoney"] = fGetGoodsMoney;
                    // Appended last, so it comes after every real line in tTrans and in any viewer
                    // bound to it.
                    dsTransSoure.tTrans.Rows.Add(drTemp);
                    break;
                case 102371:
                    //fAllotId, fTransId, fTransIdSplit, fGoodID,fDestPlace,fGetPerson,fReturn
                    //fGoodsNo,fPieceNumber, fReachPay,fNowPay,fMonthPay,fOtherPrice,fRakeoff
                    //fGetPrice,fGetGoodsMoney,fSendPrice
                    drTemp["fID"] = DBNull.Value;
                    drTemp["fAllotId"] = "合计fAllotId";
                    drTemp["fTransId"] = "合计fTransId";
                    drTemp["fTransIdSplit"] = "合计fTransIdSplit";
                    drTemp["fGoodID"] = "合计fGoodID";
                    drTemp["fDestPlace"] = "合计";
                    // For this layout the label goes into fDestPlace and the line count into
                    // fGetPerson.
                    drTemp["fGetPerson"] = dsTransSoure.tTrans.Rows.Count.ToString() + "票";
                    drTemp["fReturn"] = "否";

                    int intPieceNumber = 0;
                    decimal dblWeight = 0;
                    decimal dblGetGoodsMoney = 0;
                    decimal dblPayGoodsMoney = 0;
                    decimal dblNowPay = 0;
                    decimal dblReachPay = 0;
                    decimal dblMonthPay = 0;
                    decimal dblReturnPay = 0;
                    decimal dblArrearPay = 0;
                    for (int i = 0; i < dsTransSoure.tTrans.Rows.Count; i++)
                    {
                        intPieceNumber += Convert.ToInt32(dsTransSoure.tTrans.Rows[i]["fPieceNumber"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fPieceNumber"]);
                        dblWeight += Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fWeight"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fWeight"]);
                        dblGetGoodsMoney += Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fGetGoodsMoney"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fGetGoodsMoney"]);
                        dblPayGoodsMoney += Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fPayGoodsMoney"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fPayGoodsMoney"]);
                        dblNowPay += Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fNowPay"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fNowPay"]);
                        dblReachPay += Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fReachPay"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fReachPay"]);
                        dblMonthPay += Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fMonthPay"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fMonthPay"]);
                        dblReturnPay += Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fReturnPay"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fReturnPay"]);
                        dblArrearPay += Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fArrearPay"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fArrearPay"]);
                    }
                    drTemp["fPieceNumber"] = intPieceNumber;
                    // Totals that come to 0 are left unset, so those cells stay DBNull and print
                    // blank, in the same way ChangeDecimalToString blanks zero amounts.
                    if (dblWeight != 0)
                    {
                        drTemp["fWeight"] = dblWeight;
                    }
                    if (dblGetGoodsMoney != 0)
                    {
                        drTemp["fGetGoodsMoney"] = dblGetGoodsMoney;
                    }
                    if (dblPayGoodsMoney != 0)
                    {
                        drTemp["fPayGoodsMoney"] = dblPayGoodsMoney;
                    }
                    if (dblNowPay != 0)
                    {
                        drTemp["fNowPay"] = dblNowPay;
                    }
                    if (dblReachPay != 0)
                    {
                        drTemp["fReachPay"] = dblReachPay;
                    }
                    if (dblMonthPay != 0)
                    {
                        drTemp["fMonthPay"] = dblMonthPay;
                    }
                    if (dblReturnPay != 0)
                    {
                        drTemp["fReturnPay"] = dblReturnPay;
                    }
                    if (dblArrearPay != 0)
                    {
                        drTemp["fArrearPay"] = dblArrearPay;
                    }
                    dsTransSoure.tTrans.Rows.Add(drTemp);
                    break;
                case 101759:
                    //fAllotId, fTransId, fTransIdSplit, fGoodID,fGoodsPack
                    //fPieceNumber, fWeight,fVolumn,fReturnCount,fTotalTransPrice
                    drTemp["fID"] = DBNull.Value;
                    drTemp["fAllotId"] = "合计fAllotId";
                    drTemp["fTransId"] = "合计fTransId";
                    drTemp["fTransIdSplit"] = "合计fTransIdSplit";
                    drTemp["fGoodID"] = "合计fGoodID";
                    drTemp["fTransTab"] = "合计";
                    // Here the count goes into fGoodsPack, for example "5票" for five lines.
                    drTemp["fGoodsPack"] = dsTransSoure.tTrans.Rows.Count.ToString() + "票";

                    int intPackage = 0;
                    decimal dblsWeight = 0;
                    decimal dblVolumn = 0;
                    int intReturnCount = 0;
                    decimal dblTotalTransPrice = 0;
                    for (int i = 0; i < dsTransSoure.tTrans.Rows.Count; i++)
                    {
                        intPackage += Convert.ToInt32(dsTransSoure.tTrans.Rows[i]["fPieceNumber"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fPieceNumber"]);
                        dblsWeight += Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fWeight"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fWeight"]);
                        dblVolumn += Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fVolumn"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fVolumn"]);
                        intReturnCount += Convert.ToInt32(dsTransSoure.tTrans.Rows[i]["fReturnCount"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fReturnCount"]);
                        dblTotalTransPrice += Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fTotalTransPrice"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fTotalTransPrice"]);
                    }
                    drTemp["fPieceNumber"] = intPackage;
                    drTemp["fWeight"] = dblsWeight;
                    drTemp["fVolumn"] = dblVolumn;
                    drTemp["fReturnCount"] = intReturnCount;
                    drTemp["fTotalTransPrice"] = dblTotalTransPrice;
                    // The totals row stays in tTrans, so GetTable_XY101759 later copies it into
                    // the Excel table as its last row.
                    dsTransSoure.tTrans.Rows.Add(drTemp);
                    break;
                case 102217:
                    // This company gets no totals row. Instead each sender name longer than four
                    // characters is cut to its first four, so "ABCDEF" becomes "ABCD". A DBNull
                    // sender reads as an empty string and is left as is.
                    for (int i = 0; i < dsTransSoure.tTrans.Rows.Count; i++)
                    {
                        //发货人名字超过4个字就截成4个字
                        if (Convert.ToString(dsTransSoure.tTrans.Rows[i]["fSendPerson"]).Length > 4)
                        {
                            dsTransSoure.tTrans.Rows[i]["fSendPerson"] = Convert.ToString(dsTransSoure.tTrans.Rows[i]["fSendPerson"]).Substring(0, 4); 
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 如果数值为0则返回DBNull,否则返回去掉小数末尾0的值
        /// </summary>
        /// <param name="DataCellValue"></param>
        /// <returns></returns>
        private object ChangeDecimalToString(decimal DataCellValue)
        {
            // Zero becomes DBNull so the cell prints blank. Callers map DBNull input to 0 first,
            // so missing and zero amounts both end up blank.
            if (DataCellValue == 0)
            {
                return DBNull.Value;
            }

            //小数位全部为0的数
            if (DataCellValue == (int)DataCellValue)
            {
                // A whole value drops its fraction, for example 12.00 gives "12". The
                // decimal-to-int cast throws OverflowException outside the Int32 range, and
                // MangeData's catch reports it.
                return ((int)DataCellValue).ToString();
            }

            //取得小数点后有0的数值
            string str = Convert.ToString(DataCellValue);
            // Only values with a non-zero fraction reach this point. If the current culture writes
            // no '.', the decimal itself is returned unchanged.
            int index = str.IndexOf(".");
            if (index < 0)
            {
                return DataCellValue;
            }

            // Trailing zeros are removed one at a time. Because the fraction is non-zero, the loop
            // stops before reaching the point, so 12.5000 gives "12.5".
            while (str.Substring(str.Length - 1, 1) == "0")
            {
                str = str.Substring(0, str.Length - 1);
            }
            return str;
        }

        /// <summary>
        /// 处理数据
        /// </summary>
        private void MangeData()
        {
            // Any exception shows its message and skips the remaining steps. Load and AllPrint
            // still go on to BandingRP with whatever was changed before the failure.
            try
            {
                //如果[到达地]有值则把其与"发往目的地]中的值连接起来
                if (_lstStationTo.Count > 0)
                {
                    // The fetched destination is replaced by station names looked up from
                    // _lstStationTo, for example "X,Y". With an empty list the fetched value
                    // stays.
                    dsTransSoure.tAllot.Rows[0]["fLineDest"] = GetStationToNamesById(_lstStationTo);
                }

                //处理数字末尾多余的0
                dsTransSoure.tAllot.Rows[0]["fTransferPrice"] =
                    ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tAllot.Rows[0]["fTransferPrice"] is DBNull ? 0 : dsTransSoure.tAllot.Rows[0]["fTransferPrice"]));
                // Each header amount is replaced by ChangeDecimalToString's result. From here on
                // these cells hold text such as "12.5" or DBNull, and later steps that sum them
                // parse the text back.
                dsTransSoure.tAllot.Rows[0]["fNowPay"] =
                    ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tAllot.Rows[0]["fNowPay"] is DBNull ? 0 : dsTransSoure.tAllot.Rows[0]["fNowPay"]));
                dsTransSoure.tAllot.Rows[0]["fReachPay"] =
                    ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tAllot.Rows[0]["fReachPay"] is DBNull ? 0 : dsTransSoure.tAllot.Rows[0]["fReachPay"]));
                dsTransSoure.tAllot.Rows[0]["fReturnPay"] =
                    ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tAllot.Rows[0]["fReturnPay"] is DBNull ? 0 : dsTransSoure.tAllot.Rows[0]["fReturnPay"]));

                //处理数字末尾多余的0
                for (int i = 0; i < dsTransSoure.tTrans.Rows.Count; i++)
                {
                    // The same reformatting is applied to every line before any totals are built,
                    // so SetdsAllotElse and MangeDataSelf read the reformatted cells.
                    dsTransSoure.tTrans.Rows[i]["fTotalTransPrice"] =
                        ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fTotalTransPrice"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fTotalTransPrice"]));
                    dsTransSoure.tTrans.Rows[i]["fTransferPrice"] =
                        ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fTransferPrice"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fTransferPrice"]));
                    dsTransSoure.tTrans.Rows[i]["fReachPay"] =
                        ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fReachPay"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fReachPay"]));
                    dsTransSoure.tTrans.Rows[i]["fNowPay"] =
                        ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fNowPay"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fNowPay"]));
                    dsTransSoure.tTrans.Rows[i]["fReturnPay"] =
                        ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fReturnPay"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fReturnPay"]));
                    dsTransSoure.tTrans.Rows[i]["fMonthPay"] =
                        ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fMonthPay"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fMonthPay"]));
                    dsTransSoure.tTrans.Rows[i]["fRakeoff"] =
                        ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fRakeoff"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fRakeoff"]));
                    dsTransSoure.tTrans.Rows[i]["fArrearPay"] =
                        ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fArrearPay"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fArrearPay"]));
                    dsTransSoure.tTrans.Rows[i]["fReachReturnPay"] =
                        ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fReachReturnPay"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fReachReturnPay"]));
                    dsTransSoure.tTrans.Rows[i]["fGetGoodsMoney"] =
                        ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fGetGoodsMoney"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fGetGoodsMoney"]));
                    dsTransSoure.tTrans.Rows[i]["fPayGoodsMoney"] =
                        ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fPayGoodsMoney"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fPayGoodsMoney"]));
                    dsTransSoure.tTrans.Rows[i]["fSendPrice"] =
                        ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fSendPrice"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fSendPrice"]));
                    dsTransSoure.tTrans.Rows[i]["fOtherPrice"] =
                        ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fOtherPrice"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fOtherPrice"]));
                    dsTransSoure.tTrans.Rows[i]["fGetPrice"] =
                        ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fGetPrice"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fGetPrice"]));
                    dsTransSoure.tTrans.Rows[i]["fWeight"] =
                        ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fWeight"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fWeight"]));
                    dsTransSoure.tTrans.Rows[i]["fVolumn"] =
                        ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fVolumn"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fVolumn"]));
                    // fReturnCount goes through the same formatter, so a count of 0 becomes DBNull
                    // and prints blank.
                    dsTransSoure.tTrans.Rows[i]["fReturnCount"] =
                        ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTrans.Rows[i]["fReturnCount"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[i]["fReturnCount"]));

                    // fGoodsPack is split in place. The names stay in fGoodsPack and the packaging
                    // text overwrites whatever fGoodsPackage held from the fetch.
                    string strNameByGoodsPack = Convert.ToString(dsTransSoure.tTrans.Rows[i]["fGoodsPack"]);//分出货物名称和包装
                    string strName;
                    string strPack;
                    ReturnNameAndPack(strNameByGoodsPack, out strName, out strPack);
                    dsTransSoure.tTrans.Rows[i]["fGoodsPack"] = strName;
                    dsTransSoure.tTrans.Rows[i]["fGoodsPackage"] = strPack;
                }

                //添加[合计]数据
                SetdsAllotElse();

               
                // Company-specific changes come last, so they see the formatted amounts, the split
                // goods text and the finished dtElse row.
                MangeDataSelf();
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK);
            }
        }
        #endregion

        #region 加载数据源的方法
        /// <summary>
        /// 加载数据源的方法
        /// </summary>
        private void LoadData()
        {
            try
            {
                ProPrintMethods.PrintMethods AllotRpt = new PrintMethods();
                // Only the key and the two station lists go to the fetch. The header's destination
                // text is rewritten later, in MangeData.
                dsTransSoure = ChangeTodsAllot(AllotRpt.GetAllotRptData(strID, _lstStationTo, listDest));
                // The station phone lookup runs only when the first row of the dataset's first
                // table has a non-empty fLineSource. Otherwise dtElse stays empty until
                // SetdsAllotElse adds its row.
                if (dsTransSoure != null && dsTransSoure.Tables.Count > 0 && dsTransSoure.Tables[0].Rows.Count > 0 && Convert.ToString(dsTransSoure.Tables[0].Rows[0]["fLineSource"]) != "")
                {
                    AddStationInfo(Convert.ToString(dsTransSoure.Tables[0].Rows[0]["fLineSource"]), dsTransSoure);
                }
                if (dsTransSoure.tAllot.Rows.Count > 0)
                {
                    // The logged-in company is found by comparing the fourth column (index 3) of
                    // the company table with iCompanyID. The first match supplies fCompanyName;
                    // with no match that column stays unset.
                    for (int i = 0; i < NORLERIO.LBLL.Utility.dsCompanyInfo.Tables[0].Rows.Count; i++)
                    {
                        if (Convert.ToInt32(NORLERIO.LBLL.Utility.dsCompanyInfo.Tables[0].Rows[i][3]) == NORLERIO.LBLL.UserInfo.iCompanyID)
                        {
                            dsTransSoure.tAllot.Rows[0]["fCompanyName"] = NORLERIO.LBLL.Utility.dsCompanyInfo.Tables[0].Rows[i]["fName"];
                            break;
                        }
                    }
                }
                // InitializeComponent bound these sources to the dsAllot type with DataMember
                // tAllot, tTrans and dtElse. Assigning this instance makes each one expose its
                // table from the freshly loaded data. This also happens when the dataset has no
                // header row.
                tAllotBindingSource.DataSource = dsTransSoure;
                tTransBindingSource.DataSource = dsTransSoure;
                dtElseBindingSource.DataSource = dsTransSoure;
            }
            catch (Exception e)
            {
                // Only the exception message is shown. When the failure comes before the
                // assignments above, the binding sources keep what they held, and the caller's
                // tAllot row check decides what happens next.
                MessageBox.Show(e.Message);
            }
        }
        #endregion

        #region 自定义方法
        /// <summary>
        /// 根据“变量”显示相应列表
        /// </summary>
        private void ShowRP()
        {
            // Exactly one viewer is shown for each listed type. btnPrint_Click and
            // btnRefresh_Click act on the first visible viewer, so this has to match the viewer
            // BandingRP fills.
            if (this._ThisReportType == ReportType.DefaultAllot)
            {
                RVSelf.Visible = false;
                RVSelf1.Visible = false;
                reportViewer1.Visible = true;
                RVAllotContract.Visible = false;
            }
            else if (this._ThisReportType == ReportType.SelfAllot)
            {
                RVSelf.Visible = true;
                RVSelf1.Visible = false;
                reportViewer1.Visible = false;
                RVAllotContract.Visible = false;
            }
            else if (this._ThisReportType == ReportType.SelfAllot1)
            {
                // SelfAllot1 shows RVSelf because BandingRP binds that type there.
                RVSelf.Visible = true;
                RVSelf1.Visible = false;
                reportViewer1.Visible = false;
                RVAllotContract.Visible = false;
            }
            else if (this._ThisReportType == ReportType.SelfAllot2)
            {
                RVSelf.Visible = false;
                RVSelf1.Visible = true;
                reportViewer1.Visible = false;
                RVAllotContract.Visible = false;
            }
            else if (this._ThisReportType == ReportType.AllotContract)
            {
                RVSelf.Visible = false;
                RVSelf1.Visible = false;
                reportViewer1.Visible = false;
                RVAllotContract.Visible = true;
            }
            else
            {
                RVSelf.Visible = false;
                RVSelf1.Visible = false;
                reportViewer1.Visible = false;
                RVAllotContract.Visible = false;
            }
        }

        /// <summary>
        /// 是否显示导出excel按钮
        /// </summary>
        private void ShowExcel()
        {
            // Only these two company IDs get the export button. It is never hidden here, so for
            // other IDs it stays hidden as set in InitializeComponent.
            if (NORLERIO.LBLL.UserInfo.iCompanyID == 100746 || NORLERIO.LBLL.UserInfo.iCompanyID == 101759)
            {
                btnOutExcel.Visible = true;
            }
        }
        #endregion
        #region 事件
        /// <summary>
        /// 加载本窗体时处理的方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmAllotReport_Load(object sender, EventArgs e)
        {
            // A resident form skips all of this; it is filled and printed only through AllPrint.
            if (!_IsStaticForm)
            {
                // Viewer visibility and the export button are set before the fetch, so they stay
                // in effect even when the data later fails to load.
                ShowRP();
                ShowExcel();
                LoadData();//1.1加载数据
                // LoadData catches its own errors and leaves dsTransSoure as it was before the
                // call. A failed or empty fetch leaves the typed dataset without a header row.
                if (dsTransSoure.tAllot.Rows.Count == 0)
                {
                    MessageBox.Show("数据导入有误，显示失败！", "提示", MessageBoxButtons.OK);
                    return;
                }
                // Formatting has to finish before BandingRP, so the template renders the
                // reformatted values and totals that the binding sources now expose.
                MangeData();//1.2处理数据
                BandingRP();
            }
        }

        /// <summary>
        /// 编辑打印复杂表格
        /// </summary>
        /// <param name="dtSource"></param>
        /// <returns></returns>
        private DataTable GetTable_XY101759(DataTable dtSource)
        {
            // Builds a plain table with thirteen fixed columns for the Excel export, with one row
            // per tTrans row. For this company that includes the totals row MangeDataSelf
            // appended.
            DataTable dt = new DataTable();
            dt.Columns.Add("fTransTab", typeof(string));
            dt.Columns.Add("fGoodsPack", typeof(string));
            dt.Columns.Add("fPieceNumber", typeof(int));
            dt.Columns.Add("fWeight", typeof(decimal));
            dt.Columns.Add("fVolumn", typeof(decimal));
            dt.Columns.Add("fDestPlace", typeof(string));
            dt.Columns.Add("fGetPerson", typeof(string));
            dt.Columns.Add("fGetPhone", typeof(string));
            dt.Columns.Add("fServiceMode", typeof(string));
            dt.Columns.Add("fPayMode", typeof(string));
            dt.Columns.Add("fReturnCount", typeof(int));
            dt.Columns.Add("fTotalTransPrice", typeof(decimal));
            dt.Columns.Add("fRemark", typeof(string));

            for (int i = 0; i < dtSource.Rows.Count; i++)
            {
                DataRow dr = dt.NewRow();

                dr["fTransTab"] = dtSource.Rows[i]["fTransTab"];
                dr["fGoodsPack"] = dtSource.Rows[i]["fGoodsPack"];
                // Typed columns convert what they receive: formatted text such as "12.5" is stored
                // as a decimal or int, and DBNull stays DBNull.
                dr["fPieceNumber"] = dtSource.Rows[i]["fPieceNumber"];
                dr["fWeight"] = dtSource.Rows[i]["fWeight"];
                dr["fVolumn"] = dtSource.Rows[i]["fVolumn"];
                dr["fDestPlace"] = dtSource.Rows[i]["fDestPlace"];
                dr["fGetPerson"] = dtSource.Rows[i]["fGetPerson"];

                // A landline shorter than four characters, empty ones included, is replaced by the
                // mobile number. For example "123" gives way to fGetMobile, while "5551234" is
                // kept.
                if (Convert.ToString(dtSource.Rows[i]["fGetPhone"]).Length < 4)//如果固定电话没有值就拿手机
                {
                    dr["fGetPhone"] = dtSource.Rows[i]["fGetMobile"];
                }
                else
                {
                    dr["fGetPhone"] = dtSource.Rows[i]["fGetPhone"];
                }
                dr["fServiceMode"] = dtSource.Rows[i]["fServiceMode"];
                dr["fPayMode"] = dtSource.Rows[i]["fPayMode"];
                dr["fReturnCount"] = dtSource.Rows[i]["fReturnCount"];
                dr["fTotalTransPrice"] = dtSource.Rows[i]["fTotalTransPrice"];
                dr["fRemark"] = dtSource.Rows[i]["fRemark"];

                dt.Rows.Add(dr);
            }
            return dt;
        }

        /// <summary>
        /// 获取转入汇总或转出汇总的datatable
        /// </summary>
        /// <param name="dtSource"></param>
        /// <param name="iType">0或其他为转出</param>
        /// <returns></returns>
        private DataTable GetTable_GL100746(DataTable dtSource,int iType)
        {
            // Both branches share the first thirteen columns and the row rules, and both end with
            // a totals row. iType 0 also fills fSendPrice and two blank text columns, and totals
            // fSendPrice. Any other iType adds six blank text columns instead. The source tTrans
            // has no totals row for this company, so the one added here is the only one.
            DataTable dt = new DataTable();
            if (iType == 0)
            {
                dt.Columns.Add("fGetPerson", typeof(string));
                dt.Columns.Add("fGoodsPack", typeof(string));
                dt.Columns.Add("fGoodsPackage", typeof(string));
                dt.Columns.Add("fGoodsNo", typeof(string));
                dt.Columns.Add("fDestPlace", typeof(string));
                dt.Columns.Add("fGetPhone", typeof(string));
                dt.Columns.Add("fReachPay", typeof(decimal));
                dt.Columns.Add("fNowPay", typeof(decimal));
                dt.Columns.Add("fMonthPay", typeof(decimal));
                dt.Columns.Add("fOtherPrice", typeof(decimal));
                dt.Columns.Add("fRakeoff", typeof(decimal));
                dt.Columns.Add("fGetPrice", typeof(decimal));
                dt.Columns.Add("fGetGoodsMoney", typeof(decimal));
                dt.Columns.Add("TransitCom", typeof(string));
                dt.Columns.Add("KG", typeof(string));
                dt.Columns.Add("fRemark", typeof(string));
                dt.Columns.Add("fSendPrice", typeof(string));
                for (int i = 0; i < dtSource.Rows.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr["fGetPerson"] = dtSource.Rows[i]["fGetPerson"];
                    dr["fGoodsPack"] = dtSource.Rows[i]["fGoodsPack"];
                    dr["fGoodsPackage"] = dtSource.Rows[i]["fGoodsPackage"];
                    dr["fGoodsNo"] = dtSource.Rows[i]["fGoodsNo"];
                    dr["fDestPlace"] = dtSource.Rows[i]["fDestPlace"];

                    if (Convert.ToString(dtSource.Rows[i]["fGetPhone"]).Length < 4)//如果固定电话没有值就拿手机
                    {
                        dr["fGetPhone"] = dtSource.Rows[i]["fGetMobile"];
                    }
                    else
                    {
                        dr["fGetPhone"] = dtSource.Rows[i]["fGetPhone"];
                    }

                    dr["fReachPay"] = dtSource.Rows[i]["fReachPay"];

                    // When fNowPay is DBNull, which ChangeDecimalToString produces for a zero
                    // amount, the arrear amount is shown in its place.
                    if (dtSource.Rows[i]["fNowPay"] is DBNull)
                    {
                        dr["fNowPay"] = dtSource.Rows[i]["fArrearPay"];
                    }
                    else
                    {
                        dr["fNowPay"] = dtSource.Rows[i]["fNowPay"];
                    }
                    // Monthly and return payments are merged into one cell, for example 30 and 20
                    // give 50. A sum of 0 leaves the cell DBNull, so it prints blank.
                    decimal decMonthPay = Convert.ToDecimal(dtSource.Rows[i]["fMonthPay"] is DBNull ? 0 : dtSource.Rows[i]["fMonthPay"]) + Convert.ToDecimal(dtSource.Rows[i]["fReturnPay"] is DBNull ? 0 : dtSource.Rows[i]["fReturnPay"]);
                    if (decMonthPay != 0)
                    {
                        dr["fMonthPay"] = decMonthPay;    
                    }
                    dr["fOtherPrice"] = dtSource.Rows[i]["fOtherPrice"];
                    dr["fRakeoff"] = dtSource.Rows[i]["fRakeoff"];
                    dr["fGetPrice"] = dtSource.Rows[i]["fGetPrice"];
                    dr["fGetGoodsMoney"] = dtSource.Rows[i]["fGetGoodsMoney"];
                    // Blank text columns are written as empty strings in data rows; the totals row
                    // leaves them DBNull.
                    dr["TransitCom"] = "";
                    dr["KG"] = "";
                    dr["fRemark"] = dtSource.Rows[i]["fRemark"];
                    dr["fSendPrice"] = dtSource.Rows[i]["fSendPrice"];
                    dt.Rows.Add(dr);
                }

                // The totals row puts 合计 in fGetPerson, leaves the other text columns DBNull and
                // fills only the amount columns.
                DataRow drColumn = dt.NewRow();//添加合计列
                drColumn["fGetPerson"] = "合计";

                decimal decReachPay = 0;
                decimal decNowPay = 0;
                decimal decMonthPay1 = 0;

                decimal decReturnPay = 0;
                decimal decArrearPay = 0;

                decimal decOtherPrice = 0;
                decimal decRakeoff = 0;
                decimal decGetPrice = 0;
                decimal decGetGoodsMoney = 0;
                decimal decSendPrice = 0;
                for (int i = 0; i < dtSource.Rows.Count; i++)
                {
                    decReachPay += Convert.ToDecimal(dtSource.Rows[i]["fReachPay"] is DBNull ? 0 : dtSource.Rows[i]["fReachPay"]);
                    decNowPay += Convert.ToDecimal(dtSource.Rows[i]["fNowPay"] is DBNull ? 0 : dtSource.Rows[i]["fNowPay"]);
                    decMonthPay1 += Convert.ToDecimal(dtSource.Rows[i]["fMonthPay"] is DBNull ? 0 : dtSource.Rows[i]["fMonthPay"]);

                    decReturnPay += Convert.ToDecimal(dtSource.Rows[i]["fReturnPay"] is DBNull ? 0 : dtSource.Rows[i]["fReturnPay"]);
                    decArrearPay += Convert.ToDecimal(dtSource.Rows[i]["fArrearPay"] is DBNull || !(dtSource.Rows[i]["fNowPay"] is DBNull) ? 0 : dtSource.Rows[i]["fArrearPay"]);

                    decOtherPrice += Convert.ToDecimal(dtSource.Rows[i]["fOtherPrice"] is DBNull ? 0 : dtSource.Rows[i]["fOtherPrice"]);
                    decRakeoff += Convert.ToDecimal(dtSource.Rows[i]["fRakeoff"] is DBNull ? 0 : dtSource.Rows[i]["fRakeoff"]);
                    decGetPrice += Convert.ToDecimal(dtSource.Rows[i]["fGetPrice"] is DBNull ? 0 : dtSource.Rows[i]["fGetPrice"]);
                    decGetGoodsMoney += Convert.ToDecimal(dtSource.Rows[i]["fGetGoodsMoney"] is DBNull ? 0 : dtSource.Rows[i]["fGetGoodsMoney"]);
                    decSendPrice += Convert.ToDecimal(dtSource.Rows[i]["fSendPrice"] is DBNull ? 0 : dtSource.Rows[i]["fSendPrice"]);
                }
                drColumn["fReachPay"] = decReachPay;
                // The totals add every fNowPay, and fArrearPay only where fNowPay is blank, as the
                // rows show it. For example, rows with fNowPay 50 and blank and fArrearPay 10 and
                // 30 give 80. fMonthPay adds all monthly and return payments.
                drColumn["fNowPay"] = decNowPay + decArrearPay;
                drColumn["fMonthPay"] = decMonthPay1 + decReturnPay;

                drColumn["fOtherPrice"] = decOtherPrice;
                drColumn["fRakeoff"] = decRakeoff;
                drColumn["fGetPrice"] = decGetPrice;
                drColumn["fGetGoodsMoney"] = decGetGoodsMoney;
                drColumn["fSendPrice"] = decSendPrice;
                dt.Rows.Add(drColumn);
            }
            else
            {
                // Any iType other than 0 lands here. This layout has no fSendPrice column, so its
                // totals row has none either.
                dt.Columns.Add("fGetPerson", typeof(string));
                dt.Columns.Add("fGoodsPack", typeof(string));
                dt.Columns.Add("fGoodsPackage", typeof(string));
                dt.Columns.Add("fGoodsNo", typeof(string));
                dt.Columns.Add("fDestPlace", typeof(string));
                dt.Columns.Add("fGetPhone", typeof(string));
                dt.Columns.Add("fReachPay", typeof(decimal));
                dt.Columns.Add("fNowPay", typeof(decimal));
                dt.Columns.Add("fMonthPay", typeof(decimal));
                dt.Columns.Add("fOtherPrice", typeof(decimal));
                dt.Columns.Add("fRakeoff", typeof(decimal));
                dt.Columns.Add("fGetPrice", typeof(decimal));
                dt.Columns.Add("fGetGoodsMoney", typeof(decimal));
                dt.Columns.Add("A1", typeof(string));//是否返单
                dt.Columns.Add("A2", typeof(string));//是否返单
                dt.Columns.Add("B1", typeof(string));
                dt.Columns.Add("B2", typeof(string));
                dt.Columns.Add("C1", typeof(string));
                dt.Columns.Add("C2", typeof(string));
                dt.Columns.Add("fRemark", typeof(string));
                for (int i = 0; i < dtSource.Rows.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr["fGetPerson"] = dtSource.Rows[i]["fGetPerson"];
                    dr["fGoodsPack"] = dtSource.Rows[i]["fGoodsPack"];
                    dr["fGoodsPackage"] = dtSource.Rows[i]["fGoodsPackage"];
                    dr["fGoodsNo"] = dtSource.Rows[i]["fGoodsNo"];
                    dr["fDestPlace"] = dtSource.Rows[i]["fDestPlace"];

                    if (Convert.ToString(dtSource.Rows[i]["fGetPhone"]).Length < 4)//如果固定电话没有值就拿手机
                    {
                        dr["fGetPhone"] = dtSource.Rows[i]["fGetMobile"];
                    }
                    else
                    {
                        dr["fGetPhone"] = dtSource.Rows[i]["fGetPhone"];
                    }

                    dr["fReachPay"] = dtSource.Rows[i]["fReachPay"];

                    if (dtSource.Rows[i]["fNowPay"] is DBNull)
                    {
                        dr["fNowPay"] = dtSource.Rows[i]["fArrearPay"];
                    }
                    else
                    {
                        dr["fNowPay"] = dtSource.Rows[i]["fNowPay"];
                    }
                    decimal decMonthPay = Convert.ToDecimal(dtSource.Rows[i]["fMonthPay"] is DBNull ? 0 : dtSource.Rows[i]["fMonthPay"]) + Convert.ToDecimal(dtSource.Rows[i]["fReturnPay"] is DBNull ? 0 : dtSource.Rows[i]["fReturnPay"]);
                    if (decMonthPay != 0)
                    {
                        dr["fMonthPay"] = decMonthPay;
                    }
                    dr["fOtherPrice"] = dtSource.Rows[i]["fOtherPrice"];
                    dr["fRakeoff"] = dtSource.Rows[i]["fRakeoff"];
                    dr["fGetPrice"] = dtSource.Rows[i]["fGetPrice"];
                    dr["fGetGoodsMoney"] = dtSource.Rows[i]["fGetGoodsMoney"];
                    // These six columns are always empty text in data rows and DBNull in the
                    // totals row.
                    dr["A1"] = "";
                    dr["A2"] = "";
                    dr["B1"] = "";
                    dr["B2"] = "";
                    dr["C1"] = "";
                    dr["C2"] = "";
                    dr["fRemark"] = dtSource.Rows[i]["fRemark"];
                    dt.Rows.Add(dr);
                }

                DataRow drColumn = dt.NewRow();//添加合计列
                drColumn["fGetPerson"] = "合计";

                decimal decReachPay = 0;
                decimal decNowPay = 0;
                decimal decMonthPay1 = 0;

                decimal decReturnPay = 0;
                decimal decArrearPay = 0;

                decimal decOtherPrice = 0;
                decimal decRakeoff = 0;
                decimal decGetPrice = 0;
                decimal decGetGoodsMoney = 0;
                for (int i = 0; i < dtSource.Rows.Count; i++)
                {
                    decReachPay += Convert.ToDecimal(dtSource.Rows[i]["fReachPay"] is DBNull ? 0 : dtSource.Rows[i]["fReachPay"]);
                    decNowPay += Convert.ToDecimal(dtSource.Rows[i]["fNowPay"] is DBNull ? 0 : dtSource.Rows[i]["fNowPay"]);
                    decMonthPay1 += Convert.ToDecimal(dtSource.Rows[i]["fMonthPay"] is DBNull ? 0 : dtSource.Rows[i]["fMonthPay"]);

                    decReturnPay += Convert.ToDecimal(dtSource.Rows[i]["fReturnPay"] is DBNull ? 0 : dtSource.Rows[i]["fReturnPay"]);
                    decArrearPay += Convert.ToDecimal(dtSource.Rows[i]["fArrearPay"] is DBNull || !(dtSource.Rows[i]["fNowPay"] is DBNull) ? 0 : dtSource.Rows[i]["fArrearPay"]);

                    decOtherPrice += Convert.ToDecimal(dtSource.Rows[i]["fOtherPrice"] is DBNull ? 0 : dtSource.Rows[i]["fOtherPrice"]);
                    decRakeoff += Convert.ToDecimal(dtSource.Rows[i]["fRakeoff"] is DBNull ? 0 : dtSource.Rows[i]["fRakeoff"]);
                    decGetPrice += Convert.ToDecimal(dtSource.Rows[i]["fGetPrice"] is DBNull ? 0 : dtSource.Rows[i]["fGetPrice"]);
                    decGetGoodsMoney += Convert.ToDecimal(dtSource.Rows[i]["fGetGoodsMoney"] is DBNull ? 0 : dtSource.Rows[i]["fGetGoodsMoney"]);
                }
                drColumn["fReachPay"] = decReachPay;
                drColumn["fNowPay"] = decNowPay + decArrearPay;
                drColumn["fMonthPay"] = decMonthPay1 + decReturnPay;

                drColumn["fOtherPrice"] = decOtherPrice;
                drColumn["fRakeoff"] = decRakeoff;
                drColumn["fGetPrice"] = decGetPrice;
                drColumn["fGetGoodsMoney"] = decGetGoodsMoney;

                dt.Rows.Add(drColumn);
            }
            
            return dt;
        }

        /// <summary>
        /// excel导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOutExcel_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the two IDs that ShowExcel enables do anything here; other IDs fall through
                // the switch without any effect.
                switch (UserInfo.iCompanyID)
                {
                    case 100746://特殊处理
                        {
                            // For this company the default type exports nothing, and AllotContract
                            // matches none of the branches either, so the click has no effect for
                            // those types.
                            if (_ThisReportType == ReportType.DefaultAllot)
                            {
                                return;
                            }
                            else if (_ThisReportType == ReportType.SelfAllot1 || _ThisReportType == ReportType.SelfAllot)
                            {
                                // The send and transfer exports differ only in the iType passed to
                                // GetTable_GL100746 and in the ExportExcel method called. Both
                                // read header row 0, which must exist.
                                ExportExcel et = new ExportExcel();
                                // The start date is written as year年month月day日 without leading
                                // zeros. A DBNull fStartDate makes Convert.ToDateTime throw, which
                                // ends in the failure message.
                                et.ExportToExcelGaldalioWhenSend(GetTable_GL100746(dsTransSoure.tTrans, 0), "甲物流公司出货清单",
                                    Convert.ToString(dsTransSoure.tAllot.Rows[0]["fLineSource"]),
                                    Convert.ToString(dsTransSoure.tAllot.Rows[0]["fLineDest"]),
                                    Convert.ToString(dsTransSoure.tAllot.Rows[0]["fAllotNum"]),
                                    Convert.ToString(dsTransSoure.tAllot.Rows[0]["fCarNumber"]),
                                    Convert.ToString(dsTransSoure.tAllot.Rows[0]["fCarType"]),
                                    Convert.ToString(dsTransSoure.tAllot.Rows[0]["fChauffeurName"]),
                                    Convert.ToString(dsTransSoure.tAllot.Rows[0]["fChauffeurTel"]),
                                    Convert.ToDateTime(dsTransSoure.tAllot.Rows[0]["fStartDate"]).Year.ToString() + "年" + Convert.ToDateTime(dsTransSoure.tAllot.Rows[0]["fStartDate"]).Month.ToString() + "月" + Convert.ToDateTime(dsTransSoure.tAllot.Rows[0]["fStartDate"]).Day.ToString() + "日",
                                    UserInfo.strUinName);
                            }
                            else if (_ThisReportType == ReportType.SelfAllot2)
                            {
                                ExportExcel et = new ExportExcel();
                                et.ExportToExcelGaldalioWhenTransfer(GetTable_GL100746(dsTransSoure.tTrans, 1), "甲物流公司出货清单",
                                    Convert.ToString(dsTransSoure.tAllot.Rows[0]["fLineSource"]),
                                    Convert.ToString(dsTransSoure.tAllot.Rows[0]["fLineDest"]),
                                    Convert.ToString(dsTransSoure.tAllot.Rows[0]["fAllotNum"]),
                                    Convert.ToString(dsTransSoure.tAllot.Rows[0]["fCarNumber"]),
                                    Convert.ToString(dsTransSoure.tAllot.Rows[0]["fCarType"]),
                                    Convert.ToString(dsTransSoure.tAllot.Rows[0]["fChauffeurName"]),
                                    Convert.ToString(dsTransSoure.tAllot.Rows[0]["fChauffeurTel"]),
                                    Convert.ToDateTime(dsTransSoure.tAllot.Rows[0]["fStartDate"]).Year.ToString() + "年" + Convert.ToDateTime(dsTransSoure.tAllot.Rows[0]["fStartDate"]).Month.ToString() + "月" + Convert.ToDateTime(dsTransSoure.tAllot.Rows[0]["fStartDate"]).Day.ToString() + "日",
                                    UserInfo.strUinName);
                            }
                            break;
                        }
                    case 101759://特殊处理
                        {
                            // Unlike the other company's export, this one passes neither the
                            // destination nor the car type, and its table ends with the totals row
                            // from MangeDataSelf.
                            ExportExcel et = new ExportExcel();
                            et.ExportToExcelDradaTor(GetTable_XY101759(dsTransSoure.tTrans), "乙物流公司出货清单",
                                Convert.ToString(dsTransSoure.tAllot.Rows[0]["fLineSource"]),
                                Convert.ToString(dsTransSoure.tAllot.Rows[0]["fAllotNum"]),
                                Convert.ToString(dsTransSoure.tAllot.Rows[0]["fCarNumber"]),
                                Convert.ToString(dsTransSoure.tAllot.Rows[0]["fChauffeurName"]),
                                Convert.ToString(dsTransSoure.tAllot.Rows[0]["fChauffeurTel"]),
                                Convert.ToDateTime(dsTransSoure.tAllot.Rows[0]["fStartDate"]).Year.ToString() + "年" + Convert.ToDateTime(dsTransSoure.tAllot.Rows[0]["fStartDate"]).Month.ToString() + "月" + Convert.ToDateTime(dsTransSoure.tAllot.Rows[0]["fStartDate"]).Day.ToString() + "日",
                                UserInfo.strUinName);
                            break;
                        }
                }
            }
            catch (Exception)
            {
                // Any exception, including a missing header row after a failed load, shows one
                // generic message and the details are discarded.
                MessageBox.Show("导出excel失败！", "提示", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// 关闭窗体
        /// </summary>
        /// <param name="sender"></param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // On a resident form FormClosing turns this close into a hide.
            this.Close();
        }

        /// <summary>
        /// 打印本报表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            // The viewers are checked in a fixed order and the first visible one is printed. If
            // none is visible, the click does nothing.
            if (reportViewer1.Visible == true)
            {
                this.reportViewer1.PrintDialog();//打印报表
                return;
            }
            if (RVSelf.Visible == true)
            {
                this.RVSelf.PrintDialog();//打印报表
                return;
            }
            if (RVSelf1.Visible == true)
            {
                this.RVSelf1.PrintDialog();//打印报表
                return;
            }
            if (RVAllotContract.Visible == true)
            {
                this.RVAllotContract.PrintDialog();//打印配载合同
                return;
            }
        }

        /// <summary>
        /// 用来刷新报表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Uses the same order as printing. RefreshReport renders the visible viewer again from
            // the current binding sources, which is what the red hint label tells the user to do
            // when the report is blank.
            if (reportViewer1.Visible == true)
            {
                this.reportViewer1.RefreshReport();
                return;
            }
            if (RVSelf.Visible == true)
            {
                this.RVSelf.RefreshReport();
                return;
            }
            if (RVSelf1.Visible == true)
            {
                this.RVSelf1.RefreshReport();
                return;
            }
            if (RVAllotContract.Visible == true)
            {
                this.RVAllotContract.RefreshReport();
                return;
            }
        }

        /// <summary>
        /// 窗体关闭方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmAllotReport_FormClosing(object sender, FormClosingEventArgs e)
        {
            //清空ReportViewer控件
            this.reportViewer1.Clear();
            // All four viewers are cleared on every close, including one that only turns into a
            // hide, so a resident form starts blank before its next AllPrint.
            this.RVSelf.Clear();
            this.RVSelf1.Clear();
            this.RVAllotContract.Clear();
            // A close caused by Application.Exit still goes ahead. For any other reason a resident
            // form is hidden and the close is cancelled, which keeps the instance for the next
            // AllPrint.
            if (_IsStaticForm && e.CloseReason != CloseReason.ApplicationExitCall)
            {
                this.Visible = false;
                e.Cancel = true;
            }
        }

        #endregion

        /// <summary>
        /// One handler serves all four viewers, wired in InitializeComponent, and tells them apart
        /// by the sender's Name.
        /// </summary>
        private void reportViewer1_RenderingComplete(object sender, Microsoft.Reporting.WinForms.RenderingCompleteEventArgs e)
        {
            // On a normal form, rendering only reapplies print layout at page width and 100
            // percent zoom and refreshes the local report; nothing is printed.
            if (!_IsStaticForm)
            {
                ReportViewer rptPrint = (ReportViewer)sender;
                rptPrint.SetDisplayMode(DisplayMode.PrintLayout);
                rptPrint.ZoomMode = ZoomMode.PageWidth;
                rptPrint.ZoomPercent = 100;
                rptPrint.LocalReport.Refresh();
                return;
            }


            // On a resident form every finished rendering prints at once. When
            // MyPrintXML.IsFindReprot accepts the template name from BandingRP, ReportPrint prints
            // with the preview flag from AllPrint; otherwise the standard print dialog opens.
            ReportViewer reportViewerTmp = (ReportViewer)sender;
            if (reportViewerTmp.Name == "reportViewer1")
            {
                if (MyPrintXML.IsFindReprot(strRPNameNoBack))
                {
                    MyPrintXML.ReportPrint(reportViewer1.LocalReport, strRPNameNoBack, IsPreviewAllPrint);
                }
                else
                {
                    this.reportViewer1.PrintDialog();//打印报表
                }
            }
            else if (reportViewerTmp.Name == "RVSelf")
            {
                if (MyPrintXML.IsFindReprot(strRPNameNoBack))
                {
                    MyPrintXML.ReportPrint(RVSelf.LocalReport, strRPNameNoBack, IsPreviewAllPrint);
                }
                else
                {
                    this.RVSelf.PrintDialog();//打印报表
                }
            }
            else if (reportViewerTmp.Name == "RVSelf1") 
            {
                if (MyPrintXML.IsFindReprot(strRPNameNoBack))
                {
                    MyPrintXML.ReportPrint(RVSelf1.LocalReport, strRPNameNoBack, IsPreviewAllPrint);
                }
                else
                {
                    this.RVSelf1.PrintDialog();//打印报表
                }
            }
            else if (reportViewerTmp.Name == "RVAllotContract") //配载合同打印
            {
                if (MyPrintXML.IsFindReprot(strRPNameNoBack))
                {
                    MyPrintXML.ReportPrint(RVAllotContract.LocalReport, strRPNameNoBack, IsPreviewAllPrint);
                }
                else
                {
                    this.RVAllotContract.PrintDialog();//打印报表
                }
            }
            // After printing, closing hands control to FormClosing, which hides the resident form
            // instead of disposing of it. A sender with any other name skips printing but still
            // closes.
            this.Close();
        }
        #region 对外公开的方法
        /// <summary>
        /// 设置窗体起始的位置
        /// </summary>
        /// <param name="IsOutOfForm"></param>
        public void SetFormLocation(bool IsOutOfForm)
        {
            // Only a resident form is repositioned; a normal form keeps the CenterScreen start set
            // in InitializeComponent.
            if (_IsStaticForm)
            {
                if (IsOutOfForm == true)
                {
                    // A manual start position makes the form keep Top, and Top = -Height - 100
                    // puts it wholly above the screen's top edge. With a 540-pixel client height
                    // that is at least 640 pixels up.
                    StartPosition = FormStartPosition.Manual;
                    this.Top = -this.Height - 100;
                }
                else
                {
                    // This restores centring, which applies when the form is next shown; a form
                    // that is already visible does not move.
                    StartPosition = FormStartPosition.CenterScreen;
                }
            }
        }

        /// <summary>
        /// Set by AllPrint before BandingRP, and passed to MyPrintXML.ReportPrint in
        /// RenderingComplete. It keeps its last value between prints.
        /// </summary>
        private bool IsPreviewAllPrint;
        public void AllPrint(bool IsPreview)
        {
            // Making the form visible raises Load on the first show. For a resident form Load does
            // nothing, so the steps below are the whole print path. For a normal form Load would
            // already have run the full sequence once before these steps repeat it.
            this.Visible = true;
            LoadData();//1.1加载数据
            // A missing header row stops here, so BandingRP is never called and no template is
            // bound for this print.
            if (dsTransSoure.tAllot.Rows.Count == 0)
            {
                MessageBox.Show("数据导入有误，显示失败！", "提示", MessageBoxButtons.OK);
                return;
            }
            MangeData();//1.2处理数据
            // The flag is stored before BandingRP so that it is already in place when the viewer
            // finishes rendering and RenderingComplete reads it.
            IsPreviewAllPrint = IsPreview;
            // AllPrint never calls ShowRP, so on a resident form the viewers keep the visibility
            // from InitializeComponent: reportViewer1 and RVAllotContract shown, RVSelf and
            // RVSelf1 hidden.
            BandingRP();
        }

        /// <summary>
        /// 重新父类方法
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape is handled here before any child control gets it and closes the form;
            // returning true marks the key as used. On a resident form that close becomes a hide,
            // and every other key goes to the base class.
            if (keyData == Keys.Escape)
            {
                this.Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion
    }
}
