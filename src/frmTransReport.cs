/*
 * Builds the printable data for one waybill and hands it to one of four report viewers, each
 * loading a template read from an encrypted local file. A public print method (AllPrint,
 * SelfAllPrint, TPrint or TagPrint) first calls LoadData. LoadData takes the waybill from a
 * DataSet passed in, from the print service or from the local cache in Utility.dsUser. MangeData
 * then formats the amounts, and SetdsTrans adds label rows and company-specific fields. The
 * matching Binding method loads the template through DataBind. When a viewer finishes rendering,
 * reportViewer1_RenderingComplete prints it and closes the form. Every step shares dsTransSoure
 * and the five binding sources.
 */
using System;
using System.Data;
using System.Windows.Forms;
using NORLERIO.LBLL;
using System.Drawing.Printing;
using System.IO;
using NORLERIO.IBLL;
namespace NORLERIO
{
    public partial class frmTransReport : Form
    {	
		/// <summary>
		/// Waybill passed in by a caller. Table 0 should hold the header row and table 1 the detail
		/// rows. It starts as an empty DataSet, so a constructor that takes none leaves LoadData
		/// with no tables and sends it to the print service or the local cache. A null set through
		/// DsYD is handled the same way by the checks in LoadData.
		/// </summary>
		DataSet dsYD=new DataSet();
        /// <summary>
        /// Waybill number. It is the key for the print service, is matched as text against fTransId
        /// in the local cache, and is passed to MyPrintXML when the print count is shown.
        /// </summary>
        private string strID;
        /// <summary>
        /// true表示静态窗口(隐藏关闭按扭)，false表示动态窗口(关闭按扭显示)
        /// </summary>
        private bool IsStaticForm;
        /// <summary>
        /// 发站ID
        /// </summary>
        private int iStationFrom;
        /// <summary>
        /// 标签的报表文件名
        /// </summary>
        String strRdlcTag = "";
        /// <summary>
        /// 发送多少份，打印多少份
        /// </summary>
        private String strRdlcTransSelfAll = "";
        /// <summary>
        /// 发送方的报表文件名
        /// </summary>
        private String strRdlcTransSelfT = "";
        /// <summary>
        /// 系统的报表文件名
        /// </summary>
        private String strRdlcTransSys = "";
        /// <summary>
        /// Destination place, used by AddStationInfo only when the station id comes from the
        /// three-argument constructor. It is trimmed and compared with city names in the route
        /// tables and with station names.
        /// </summary>
        private string strDest = "";
		/// <summary>
		/// The data set that every viewer prints. LoadData replaces it on each print call with a
		/// fresh copy from AddElseTable. MangeData and SetdsTrans then edit it in place, and the
		/// five binding sources are pointed at it.
		/// </summary>
		private dsTrans dsTransSoure=new dsTrans();
        public string StrID
        {
            get { return strID; }
            set { strID = value; }
        }
        /// <summary>
        /// Setting this after construction changes which source LoadData reads on the next print
        /// call.
        /// </summary>
        public DataSet DsYD
        {
            get { return dsYD; }
            set { dsYD = value; }
        }
 
        /// <summary>
        /// Shared ReportDataSource objects, reused by DataBind for whichever viewer is being bound.
        /// Their names must match the dataset names inside the templates. Each wraps a binding
        /// source rather than a table, so the report reads whatever data set the binding sources
        /// point at when it renders.
        /// </summary>
        private Microsoft.Reporting.WinForms.ReportDataSource rds_tTrans = new Microsoft.Reporting.WinForms.ReportDataSource();
        private Microsoft.Reporting.WinForms.ReportDataSource rds_tTransDetail = new Microsoft.Reporting.WinForms.ReportDataSource();
        private Microsoft.Reporting.WinForms.ReportDataSource rds_dtElse = new Microsoft.Reporting.WinForms.ReportDataSource();
        private Microsoft.Reporting.WinForms.ReportDataSource rds_tb_GoodsType = new Microsoft.Reporting.WinForms.ReportDataSource();
        private Microsoft.Reporting.WinForms.ReportDataSource rds_tTag = new Microsoft.Reporting.WinForms.ReportDataSource();
        public frmTransReport()
        {
            InitializeComponent();
            // With no id and no DataSet, this form has only an empty id to look up, so a waybill
            // has to be supplied through DsYD before printing.
            strID = "";

        }
        public frmTransReport(string ID)
        {
            InitializeComponent();
            // Looks the waybill up by id only. LoadData then uses the service or the local cache,
            // and AddStationInfo is skipped because iStationFrom stays 0.
            strID = ID;
        }
        public frmTransReport(string ID, DataSet dsYD)
        {
            InitializeComponent();
            strID = ID;
            // If this DataSet has a header row, LoadData copies it instead of querying anything,
            // and its fStationFrom column decides whether station details are added.
            this.dsYD = dsYD;
        }

        /// <param name="IsStaticForm">true表示静态窗口(隐藏关闭按扭)，false表示动态窗口(关闭按扭显示)</param>
        public frmTransReport(string ID, DataSet dsYD, bool IsStaticForm)
        {
            InitializeComponent();
            strID = ID;
            this.dsYD = dsYD;
            // With IsStaticForm true, closing the form hides it and cancels the close, so the
            // instance survives to be shown again. Only an Application.Exit call closes it for
            // real.
            this.IsStaticForm = IsStaticForm;
        }

        /// <param name="strDest">发往地</param>
        public frmTransReport(string ID, int iStationFrom, string strDest)
        {
            InitializeComponent();
            strID = ID;
            // A station id above 0 makes LoadData call AddStationInfo with this id and strDest
            // whenever dsYD supplies no fStationFrom.
            this.iStationFrom = iStationFrom;
            this.strDest = strDest;
        }
		/// <summary>
        /// 增加发站与落站信息将数据添加到dsTransSoure.dtElse对应的字段中
        /// </summary>
        private void AddStationInfo(int StationId, string strDest, dsTrans ds)
        {
            // Fills the single dtElse row in four steps: the sending station, the destination from
            // self routes and then Definit routes, the destination as a station when its name
            // matches one, and the transfer station. Row 0 is created here if missing because
            // every write below goes to it. An existing row is reused, not replaced.
            if (ds.dtElse.Rows.Count <= 0)
            {
                DataRow dr = ds.dtElse.NewRow();
                ds.dtElse.Rows.Add(dr);
            }

            // Finds the sending station by fUID in table 0 of UserInfo.dsComAllStation, and the
            // first match wins. With no match, the four StationFrom fields keep whatever they
            // held.
            for (int i = 0; i < UserInfo.dsComAllStation.Tables[0].Rows.Count; i++)
            {
                if (Convert.ToInt32(UserInfo.dsComAllStation.Tables[0].Rows[i]["fUID"]) == StationId)
                {
                    ds.dtElse.Rows[0]["StationFromAddress"] = Convert.ToString(UserInfo.dsComAllStation.Tables[0].Rows[i]["fAddress"]);
                    ds.dtElse.Rows[0]["StationFromTel"] = Convert.ToString(UserInfo.dsComAllStation.Tables[0].Rows[i]["fPhone"]);
                    ds.dtElse.Rows[0]["StationFromMobile"] = Convert.ToString(UserInfo.dsComAllStation.Tables[0].Rows[i]["fMobile"]);
                    ds.dtElse.Rows[0]["StationFromPrintName"] = Convert.ToString(UserInfo.dsComAllStation.Tables[0].Rows[i]["fPrintName"]);
                    break;
                }
            }

            // Each route set is expected to hold two tables: table 0 lists lines keyed by fLineID,
            // and table 1 lists cities with their line id. A null result, or any other number of
            // tables, is skipped by the checks below.
            DataSet dsRouteAndCitySelf = Utility.GetAllSelfRouteAndCityByStationID(StationId);//获取自有线路
            DataSet dsRouteAndCityDefinit = Utility.GetAllDefinitRouteAndCityByStationID(StationId);//获取外包线路

            // IsSelfOK and IsDefinitOK record which route set supplied the destination. iLineId
            // carries that city's line to the final lookup of the route's own contact details.
            bool IsSelfOK = false;
            bool IsDefinitOK = false;
            int iLineId = 0;
            if (dsRouteAndCitySelf != null && dsRouteAndCitySelf.Tables.Count == 2)
            {
                for (int i = 0; i < dsRouteAndCitySelf.Tables[1].Rows.Count; i++)
                {
                    // City names are compared after Trim on both sides, so "X " matches "X". The
                    // comparison stays exact in case and character form, and the first matching
                    // city wins.
                    if (Convert.ToString(dsRouteAndCitySelf.Tables[1].Rows[i]["fCityName"]).Trim() == strDest.Trim())
                    {
                        ds.dtElse.Rows[0]["DestAddress"] = Convert.ToString(dsRouteAndCitySelf.Tables[1].Rows[i]["fAddress"]).Trim();
                        ds.dtElse.Rows[0]["DestTel"] = Convert.ToString(dsRouteAndCitySelf.Tables[1].Rows[i]["fPhone"]).Trim();
                        ds.dtElse.Rows[0]["DestMobile"] = Convert.ToString(dsRouteAndCitySelf.Tables[1].Rows[i]["fMobile"]).Trim();
                        iLineId = Convert.ToInt32(dsRouteAndCitySelf.Tables[1].Rows[i]["fLineID"]);
                        IsSelfOK = true;
                        break;
                    }
                }
            }
            // Definit routes are searched only when no self route city matched. A city listed in
            // both sets therefore always takes its address and line from the self set.
            if (!IsSelfOK)//自有线路中没找到，去找外包
            {
                if (dsRouteAndCityDefinit != null && dsRouteAndCityDefinit.Tables.Count == 2)
                {
                    for (int i = 0; i < dsRouteAndCityDefinit.Tables[1].Rows.Count; i++)
                    {
                        if (Convert.ToString(dsRouteAndCityDefinit.Tables[1].Rows[i]["fCityName"]).Trim() == strDest.Trim())
                        {
                            ds.dtElse.Rows[0]["DestAddress"] = Convert.ToString(dsRouteAndCityDefinit.Tables[1].Rows[i]["fAddress"]).Trim();
                            ds.dtElse.Rows[0]["DestTel"] = Convert.ToString(dsRouteAndCityDefinit.Tables[1].Rows[i]["fPhone"]).Trim();
                            ds.dtElse.Rows[0]["DestMobile"] = Convert.ToString(dsRouteAndCityDefinit.Tables[1].Rows[i]["fMobile"]).Trim();
                            iLineId = Convert.ToInt32(dsRouteAndCityDefinit.Tables[1].Rows[i]["fLineID"]);
                            IsDefinitOK = true;
                            break;
                        }
                    }
                }
            }

            // This lookup does not depend on the route search. A destination that equals, after
            // Trim, the name of a station in dsComAllStation also fills the DestAsStation fields.
            // The stored name is the station's own untrimmed name.
            for (int i = 0; i < UserInfo.dsComAllStation.Tables[0].Rows.Count; i++)
            {
                if (Convert.ToString(UserInfo.dsComAllStation.Tables[0].Rows[i]["fName"]).Trim() == strDest.Trim())//是自有网点，需求网点信息
                {
                    ds.dtElse.Rows[0]["DestAsStationName"] = Convert.ToString(UserInfo.dsComAllStation.Tables[0].Rows[i]["fName"]);
                    ds.dtElse.Rows[0]["DestAsStationAddress"] = Convert.ToString(UserInfo.dsComAllStation.Tables[0].Rows[i]["fAddress"]);
                    ds.dtElse.Rows[0]["DestAsStationTel"] = Convert.ToString(UserInfo.dsComAllStation.Tables[0].Rows[i]["fPhone"]);
                    ds.dtElse.Rows[0]["DestAsStationMobile"] = Convert.ToString(UserInfo.dsComAllStation.Tables[0].Rows[i]["fMobile"]);
                    break;
                }
            }
            #region 加载本转点的信息

            // The transfer station id comes from Utility.GetStationIDByDestPlace. If that id
            // matches no fUID, the StationTo fields are left untouched.
            int iStationIDTo = Utility.GetStationIDByDestPlace(StationId, strDest);
            for (int i = 0; i < UserInfo.dsComAllStation.Tables[0].Rows.Count; i++)
            {
                if (iStationIDTo == Convert.ToInt32(UserInfo.dsComAllStation.Tables[0].Rows[i]["fUID"]))
                {
                    ds.dtElse.Rows[0]["StationToName"] = Convert.ToString(UserInfo.dsComAllStation.Tables[0].Rows[i]["fName"]);
                    ds.dtElse.Rows[0]["StationToAddress"] = Convert.ToString(UserInfo.dsComAllStation.Tables[0].Rows[i]["fAddress"]);
                    ds.dtElse.Rows[0]["StationToTel"] = Convert.ToString(UserInfo.dsComAllStation.Tables[0].Rows[i]["fPhone"]);
                    ds.dtElse.Rows[0]["StationToMobile"] = Convert.ToString(UserInfo.dsComAllStation.Tables[0].Rows[i]["fMobile"]);
                    break;
                }
            }
            #endregion

            // Route contact fields are looked up by iLineId in table 0 of the set that matched.
            // The early return stops the Definit block from running after a self match. With
            // neither flag set, the SelfOrDefinitRoute fields are not written.
            if (IsSelfOK)
            {
                if (dsRouteAndCitySelf != null && dsRouteAndCitySelf.Tables.Count == 2)
                {
                    for (int i = 0; i < dsRouteAndCitySelf.Tables[0].Rows.Count; i++)
                    {
                        if (Convert.ToInt32(dsRouteAndCitySelf.Tables[0].Rows[i]["fLineID"]) == iLineId)
                        {
                            ds.dtElse.Rows[0]["SelfOrDefinitRouteName"] = Convert.ToString(dsRouteAndCitySelf.Tables[0].Rows[i]["fName"]).Trim();
                            ds.dtElse.Rows[0]["SelfOrDefinitRouteTel"] = Convert.ToString(dsRouteAndCitySelf.Tables[0].Rows[i]["fPhone"]).Trim();
                            ds.dtElse.Rows[0]["SelfOrDefinitRouteMobile"] = Convert.ToString(dsRouteAndCitySelf.Tables[0].Rows[i]["fMobile"]).Trim();
                            ds.dtElse.Rows[0]["SelfOrDefinitRouteAddress"] = Convert.ToString(dsRouteAndCitySelf.Tables[0].Rows[i]["fAddress"]).Trim();
                            break;
                        }
                    }
                }
                return;
            }
            if (IsDefinitOK)
            {
                if (dsRouteAndCityDefinit != null && dsRouteAndCityDefinit.Tables.Count == 2)
                {
                    for (int i = 0; i < dsRouteAndCityDefinit.Tables[0].Rows.Count; i++)
                    {
                        if (Convert.ToInt32(dsRouteAndCityDefinit.Tables[0].Rows[i]["fLineID"]) == iLineId)
                        {
                            ds.dtElse.Rows[0]["SelfOrDefinitRouteName"] = Convert.ToString(dsRouteAndCityDefinit.Tables[0].Rows[i]["fName"]).Trim();
                            ds.dtElse.Rows[0]["SelfOrDefinitRouteTel"] = Convert.ToString(dsRouteAndCityDefinit.Tables[0].Rows[i]["fPhone"]).Trim();
                            ds.dtElse.Rows[0]["SelfOrDefinitRouteMobile"] = Convert.ToString(dsRouteAndCityDefinit.Tables[0].Rows[i]["fMobile"]).Trim();
                            ds.dtElse.Rows[0]["SelfOrDefinitRouteAddress"] = Convert.ToString(dsRouteAndCityDefinit.Tables[0].Rows[i]["fAddress"]).Trim();
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 增加一个标签打印的标题
        /// </summary>
        /// <param name="ds"></param>
        private void AddTagPrintTitle(dsTrans ds)
        {
            // Reads the title once from the Config settings and writes the same text into
            // fTagPrintName of every tTag row. It must therefore run after SetdsTrans has built
            // the tag rows. With no tag rows it changes nothing.
            AppConfig cm = new AppConfig("Config");

            if (ds.tTag != null)
            {
                for (int i = 0; i < ds.tTag.Rows.Count; i++)
                {
                    ds.tTag.Rows[i]["fTagPrintName"] = cm.GetTagPrintTitle();
                }
            }
        }

        private dsTrans GetdsTransByds()
        {
            // Copies the caller's waybill into a new dsTrans. Only row 0 of dsYD table 0 becomes
            // the tTrans row, and every row of table 1 becomes a tTransDetail row. Columns are
            // read by name, so a column absent from dsYD throws before anything is returned.
            dsTrans dsTransSoure = new dsTrans();
            DataRow dr = dsTransSoure.tTrans.NewRow();
            dr["fTransId"] = dsYD.Tables[0].Rows[0]["fTransId"];
            dr["fTransIdSplit"] = dsYD.Tables[0].Rows[0]["fTransIdSplit"];
            dr["fCompanyID"] = dsYD.Tables[0].Rows[0]["fCompanyID"];
            dr["fTransTab"] = dsYD.Tables[0].Rows[0]["fTransTab"];
            dr["fGoodsNo"] = dsYD.Tables[0].Rows[0]["fGoodsNo"];
            dr["fInputDate"] = dsYD.Tables[0].Rows[0]["fInputDate"];
            dr["fOptPerson"] = dsYD.Tables[0].Rows[0]["fOptPerson"];
            dr["fTransDate"] = dsYD.Tables[0].Rows[0]["fTransDate"];
            dr["fSourcePlace"] = dsYD.Tables[0].Rows[0]["fSourcePlace"];
            dr["fDestPlace"] = dsYD.Tables[0].Rows[0]["fDestPlace"];
            dr["fSendPerson"] = dsYD.Tables[0].Rows[0]["fSendPerson"];
            dr["fSendPhone"] = dsYD.Tables[0].Rows[0]["fSendPhone"];
            dr["fSendAddress"] = dsYD.Tables[0].Rows[0]["fSendAddress"];
            dr["fSendMobile"] = dsYD.Tables[0].Rows[0]["fSendMobile"];
            dr["fGetPerson"] = dsYD.Tables[0].Rows[0]["fGetPerson"];
            dr["fGetPhone"] = dsYD.Tables[0].Rows[0]["fGetPhone"];
            dr["fGetAddress"] = dsYD.Tables[0].Rows[0]["fGetAddress"];
            dr["fGetMobile"] = dsYD.Tables[0].Rows[0]["fGetMobile"];
            dr["fPayMode"] = dsYD.Tables[0].Rows[0]["fPayMode"];
            dr["fReturn"] = dsYD.Tables[0].Rows[0]["fReturn"];
            dr["fServiceMode"] = dsYD.Tables[0].Rows[0]["fServiceMode"];
            dr["fRemark"] = dsYD.Tables[0].Rows[0]["fRemark"];
            dr["fOptName"] = dsYD.Tables[0].Rows[0]["fOptName"];
            dr["fOptRole"] = dsYD.Tables[0].Rows[0]["fOptRole"];
            dr["fUpdRemark"] = dsYD.Tables[0].Rows[0]["fUpdRemark"];
            dr["fInvalid"] = dsYD.Tables[0].Rows[0]["fInvalid"];
            dr["fUpdState"] = dsYD.Tables[0].Rows[0]["fUpdState"];
            dr["fState"] = dsYD.Tables[0].Rows[0]["fState"];
            dr["fSplitState"] = dsYD.Tables[0].Rows[0]["fSplitState"];
            dr["fGoodsPack"] = dsYD.Tables[0].Rows[0]["fGoodsPack"];
            dr["fPieceNumber"] = dsYD.Tables[0].Rows[0]["fPieceNumber"];
            dr["fWeight"] = dsYD.Tables[0].Rows[0]["fWeight"];
            dr["fVolumn"] = dsYD.Tables[0].Rows[0]["fVolumn"];
            dr["fTotalInsurance"] = dsYD.Tables[0].Rows[0]["fTotalInsurance"];
            dr["fTotalTransPrice"] = dsYD.Tables[0].Rows[0]["fTotalTransPrice"];
            dr["fTotalInsuranceValue"] = dsYD.Tables[0].Rows[0]["fTotalInsuranceValue"];
            dr["fAssured"] = dsYD.Tables[0].Rows[0]["fAssured"];
            dr["fAssuredName"] = dsYD.Tables[0].Rows[0]["fAssuredName"];
            dr["fAssuredPhone"] = dsYD.Tables[0].Rows[0]["fAssuredPhone"];
            dr["fAssuredMobile"] = dsYD.Tables[0].Rows[0]["fAssuredMobile"];
            // TransitAgreement and BusinessSpot come from the logged-in user, not from dsYD.
            // LoadData may later replace TransitAgreement with the company's own text when the
            // company is found in Utility.dsCompanyInfo.
            dr["TransitAgreement"] = UserInfo.strTransitAgreement;
            dr["fNowPay"] = dsYD.Tables[0].Rows[0]["fNowPay"];
            dr["fReachPay"] = dsYD.Tables[0].Rows[0]["fReachPay"];
            dr["fReturnPay"] = dsYD.Tables[0].Rows[0]["fReturnPay"];
            dr["fGetGoodsMoney"] = dsYD.Tables[0].Rows[0]["fGetGoodsMoney"];
            dr["fPayGoodsMoney"] = dsYD.Tables[0].Rows[0]["fPayGoodsMoney"];
            dr["BusinessSpot"] = UserInfo.strBusinessSpot;
            dr["fGetMode"] = dsYD.Tables[0].Rows[0]["fGetMode"];
            dr["fReturnCount"] = dsYD.Tables[0].Rows[0]["fReturnCount"];
            dr["fGoodsNo"] = dsYD.Tables[0].Rows[0]["fGoodsNo"];
            dr["fRakeoff"] = dsYD.Tables[0].Rows[0]["fRakeoff"];
            dr["fReachReturnPay"] = dsYD.Tables[0].Rows[0]["fReachReturnPay"];
            dr["fReturnNumber"] = dsYD.Tables[0].Rows[0]["fReturnNumber"];
            dr["fReturnRemark"] = dsYD.Tables[0].Rows[0]["fReturnRemark"];
            dr["fRakeoffBalance"] = dsYD.Tables[0].Rows[0]["fRakeoffBalance"];
            dr["fReachReturnPayBalance"] = dsYD.Tables[0].Rows[0]["fReachReturnPayBalance"];
            dr["fMonthPay"] = dsYD.Tables[0].Rows[0]["fMonthPay"];

            // The header row is added before the details. Table 1 of dsYD is read without checking
            // the table count, so the passed DataSet must contain it.
            dsTransSoure.tTrans.Rows.Add(dr);
            for (int j = 0; j < dsYD.Tables[1].Rows.Count; j++)
            {
                dr = dsTransSoure.tTransDetail.NewRow();
                dr["fTransId"] = dsYD.Tables[1].Rows[j]["fTransId"];
                dr["fTransIdSplit"] = dsYD.Tables[1].Rows[j]["fTransIdSplit"];
                // A DBNull goods id becomes the text "0". Every other detail column is copied as
                // it stands, DBNull included.
                dr["fGoodId"] = dsYD.Tables[1].Rows[j]["fGoodId"] is System.DBNull ? "0" : dsYD.Tables[1].Rows[j]["fGoodId"];
                dr["fChiClass"] = dsYD.Tables[1].Rows[j]["fChiClass"];
                dr["fGoodName"] = dsYD.Tables[1].Rows[j]["fGoodName"];
                dr["fGoodPackage"] = dsYD.Tables[1].Rows[j]["fGoodPackage"];
                dr["fGoodPiece"] = dsYD.Tables[1].Rows[j]["fGoodPiece"];
                dr["fFreightPerPiece"] = dsYD.Tables[1].Rows[j]["fFreightPerPiece"];
                dr["fGoodWeight"] = dsYD.Tables[1].Rows[j]["fGoodWeight"];
                dr["fUnit"] = dsYD.Tables[1].Rows[j]["fUnit"];
                dr["fFreightPerWeight"] = dsYD.Tables[1].Rows[j]["fFreightPerWeight"];
                dr["fGoodVolumn"] = dsYD.Tables[1].Rows[j]["fGoodVolumn"];
                dr["fFreightPerVolumn"] = dsYD.Tables[1].Rows[j]["fFreightPerVolumn"];
                dr["fFreightPrice"] = dsYD.Tables[1].Rows[j]["fFreightPrice"];
                dr["fIsNeedInsurance"] = dsYD.Tables[1].Rows[j]["fIsNeedInsurance"];
                dr["fInsuranceValue"] = dsYD.Tables[1].Rows[j]["fInsuranceValue"];
                dr["fInsurancePrice"] = dsYD.Tables[1].Rows[j]["fInsurancePrice"];
                dr["fSayWorth"] = dsYD.Tables[1].Rows[j]["fSayWorth"];
                dr["fGetInsurancePrice"] = dsYD.Tables[1].Rows[j]["fGetInsurancePrice"];
                dr["fPackPrice"] = dsYD.Tables[1].Rows[j]["fPackPrice"];
                dr["fGetPrice"] = dsYD.Tables[1].Rows[j]["fGetPrice"];
                dr["fSendPrice"] = dsYD.Tables[1].Rows[j]["fSendPrice"];
                dr["fOtherPrice"] = dsYD.Tables[1].Rows[j]["fOtherPrice"];
                dr["fTransferPrice"] = dsYD.Tables[1].Rows[j]["fTransferPrice"];
                dsTransSoure.tTransDetail.Rows.Add(dr);
            }
            return dsTransSoure;
 
        }

        /// <summary>
        /// 由本地的dstransLocal转换运输单的ds结构
        /// </summary>
        /// <returns></returns>
        private dsTrans GetLocaldsTrans()
        {
            // Rebuilds the waybill from the local cache Utility.dsUser for the offline case.
            // Header rows from table 0 and detail rows from table 1 are kept when their fTransId
            // text equals strID exactly. Only some columns are copied, so fields such as fWeight,
            // fNowPay or fGetGoodsMoney stay DBNull; MangeData treats those as 0 and writes DBNull
            // back.
            dsTrans dsTransSoure = new dsTrans();
            for (int i = 0; i < Utility.dsUser.Tables[0].Rows.Count; i++)
            {
                if (strID == Utility.dsUser.Tables[0].Rows[i]["fTransId"].ToString())
                {
                    DataRow dr = dsTransSoure.tTrans.NewRow();
                    dr["fTransId"] = Utility.dsUser.Tables[0].Rows[i]["fTransId"];
                    dr["fTransIdSplit"] = Utility.dsUser.Tables[0].Rows[i]["fTransIdSplit"];
                    dr["fCompanyID"] = Utility.dsUser.Tables[0].Rows[i]["fCompanyID"];
                    dr["fTransTab"] = Utility.dsUser.Tables[0].Rows[i]["fTransTab"];
                    dr["fInputDate"] = Utility.dsUser.Tables[0].Rows[i]["fInputDate"];
                    dr["fOptPerson"] = Utility.dsUser.Tables[0].Rows[i]["fOptPerson"];
                    dr["fTransDate"] = Utility.dsUser.Tables[0].Rows[i]["fTransDate"];
                    dr["fSourcePlace"] = Utility.dsUser.Tables[0].Rows[i]["fSourcePlace"];
                    dr["fSendPerson"] = Utility.dsUser.Tables[0].Rows[i]["fSendPerson"];
                    dr["fSendPhone"] = Utility.dsUser.Tables[0].Rows[i]["fSendPhone"];
                    dr["fSendAddress"] = Utility.dsUser.Tables[0].Rows[i]["fSendAddress"];
                    dr["fSendMobile"] = Utility.dsUser.Tables[0].Rows[i]["fSendMobile"];
                    dr["fGetPerson"] = Utility.dsUser.Tables[0].Rows[i]["fGetPerson"];
                    dr["fGetPhone"] = Utility.dsUser.Tables[0].Rows[i]["fGetPhone"];
                    dr["fGetAddress"] = Utility.dsUser.Tables[0].Rows[i]["fGetAddress"];
                    dr["fGetMobile"] = Utility.dsUser.Tables[0].Rows[i]["fGetMobile"];
                    dr["fPayMode"] = Utility.dsUser.Tables[0].Rows[i]["fPayMode"];
                    dr["fReturn"] = Utility.dsUser.Tables[0].Rows[i]["fReturn"];
                    dr["fServiceMode"] = Utility.dsUser.Tables[0].Rows[i]["fServiceMode"];
                    dr["fRemark"] = Utility.dsUser.Tables[0].Rows[i]["fRemark"];
                    dr["fPieceNumber"] = Utility.dsUser.Tables[0].Rows[i]["fPieceNumber"];
                    dr["fTotalTransPrice"] = Utility.dsUser.Tables[0].Rows[i]["fTotalTransPrice"];
                    // Every matching header row is added, so duplicate cache entries give several
                    // tTrans rows. LoadData fills company details only when there is exactly one
                    // row, and all later steps read row 0.
                    dsTransSoure.tTrans.Rows.Add(dr);
                }
            }
            for (int i = 0; i < Utility.dsUser.Tables[1].Rows.Count; i++)
            {
                if (strID == Utility.dsUser.Tables[1].Rows[i]["fTransId"].ToString())
                {
                    DataRow dr = dsTransSoure.tTransDetail.NewRow();
                    dr["fTransId"] = Utility.dsUser.Tables[1].Rows[i]["fTransId"];
                    dr["fTransIdSplit"] = Utility.dsUser.Tables[1].Rows[i]["fTransIdSplit"];
                    // As in GetdsTransByds, a DBNull goods id becomes "0" so the detail line still
                    // carries an id.
                    dr["fGoodID"] = Utility.dsUser.Tables[1].Rows[i]["fGoodID"] is System.DBNull ? "0" : Utility.dsUser.Tables[1].Rows[i]["fGoodID"];
                    dr["fChiClass"] = Utility.dsUser.Tables[1].Rows[i]["fChiClass"];
                    dr["fGoodName"] = Utility.dsUser.Tables[1].Rows[i]["fGoodName"];
                    dr["fGoodPackage"] = Utility.dsUser.Tables[1].Rows[i]["fGoodPackage"];
                    dr["fGoodPiece"] = Utility.dsUser.Tables[1].Rows[i]["fGoodPiece"];
                    dr["fGoodWeight"] = Utility.dsUser.Tables[1].Rows[i]["fGoodWeight"];
                    dr["fGoodVolumn"] = Utility.dsUser.Tables[1].Rows[i]["fGoodVolumn"];
                    dr["fFreightPrice"] = Utility.dsUser.Tables[1].Rows[i]["fFreightPrice"];
                    dr["fIsNeedInsurance"] = Utility.dsUser.Tables[1].Rows[i]["fIsNeedInsurance"];
                    dr["fInsuranceValue"] = Utility.dsUser.Tables[1].Rows[i]["fInsuranceValue"];
                    dr["fInsurancePrice"] = Utility.dsUser.Tables[1].Rows[i]["fInsurancePrice"];
                    dr["fSayWorth"] = Utility.dsUser.Tables[1].Rows[i]["fSayWorth"];
                    dr["fPackPrice"] = Utility.dsUser.Tables[1].Rows[i]["fPackPrice"];
                    dr["fGetPrice"] = Utility.dsUser.Tables[1].Rows[i]["fGetPrice"];
                    dr["fOtherPrice"] = Utility.dsUser.Tables[1].Rows[i]["fOtherPrice"];
                    dsTransSoure.tTransDetail.Rows.Add(dr);
                }
            }
            // An id found in neither cache table returns empty tables, which each print method
            // reports as missing waybill data and then stops.
            return dsTransSoure;
        }

        private dsTrans SetdsTrans()
        {
            // Ensures dtElse has a row, because the company cases below write to its last row.
            // After AddStationInfo there is exactly one row, so both write to the same row. A
            // dtElse holding several imported rows would get station data on row 0 and these
            // fields on the last.
            if (dsTransSoure.dtElse.Rows.Count <= 0)
            {
                DataRow dr = dsTransSoure.dtElse.NewRow();
                dsTransSoure.dtElse.Rows.Add(dr);
            }

            //“标签打印”最多打印多少标签的控制
            if (ClsLocalReport.IsHaveTagPrint())
            {
                // The label limit is read from the Config settings each time, and zero or a
                // negative value falls back to 20 below.
                AppConfig cm = new AppConfig("Config");
                int iPrintTagMaxNum = cm.GetPrintTagMaxNum();

                //标签一定是打印的运输单中，货物件数对应的标签数，比如货物件数为10，则打印10张标签，当货物件数超配置中多少件数时，则按配置中的件数打印，比如配置中的标签打印件数为20，则只打印20个件数的标签

                if (iPrintTagMaxNum <= 0)//无合法的打印件数，使用默认20
                {
                    iPrintTagMaxNum = 20;
                }

                // Tag rows copied in by AddElseTable are dropped first, so the label count always
                // comes from the loop below and never adds to an earlier set.
                dsTransSoure.tTag.Rows.Clear();
                // The label count is the smaller of fPieceNumber and the configured maximum. For
                // example, 10 pieces with a maximum of 20 gives 10 labels, and 35 pieces gives 20
                // labels. A blank fPieceNumber gives no labels, and tTrans must have a row 0.
                for (int i = 0; i < Convert.ToInt32(dsTransSoure.tTrans.Rows[0]["fPieceNumber"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[0]["fPieceNumber"]) && i <= iPrintTagMaxNum - 1; i++)
                {
                    DataRow dr = dsTransSoure.tTag.NewRow();
                    dr["tTagName"] = "s";//要增加一行字段
                    // The number of tTag rows is the number of labels the tag report receives, and
                    // every row carries the same tTagName text.
                    dsTransSoure.tTag.Rows.Add(dr);
                }
            }

            // Runs whether or not the tag module is present. Without the module, no new label rows
            // are built, and any tTag rows already in the set keep their count and still receive
            // the title.
            AddTagPrintTitle(dsTransSoure);

            // For the company ids listed below, tTrans amounts also go through
            // Utility.ConvertToChineseNum once per place field (Wan, Qian, Bai, Shi and Ge), and
            // each result is written to the last dtElse row. MangeData runs first, so the input is
            // formatted text: 120.50 arrives as "120.5", and a zero amount arrives as the empty
            // text of DBNull. Ids not listed get none of these fields.
            switch (UserInfo.iCompanyID)
            {
                // This id and 101610 fill the Total fields from fTotalTransPrice and the
                // GetGoodsMoney fields from fGetGoodsMoney, but not the PayGoodsMoney fields.
                case 100746:
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalWan"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Wan");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalQian"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Qian");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalBai"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Bai");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalShi"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Shi");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalGe"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Ge");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["GetGoodsMoneyWan"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fGetGoodsMoney"].ToString(), "Wan");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["GetGoodsMoneyQian"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fGetGoodsMoney"].ToString(), "Qian");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["GetGoodsMoneyBai"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fGetGoodsMoney"].ToString(), "Bai");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["GetGoodsMoneyShi"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fGetGoodsMoney"].ToString(), "Shi");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["GetGoodsMoneyGe"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fGetGoodsMoney"].ToString(), "Ge");
                    break;

                // This id, along with 101809, 102004, 102147, 101765, 101547, 102189, 102371,
                // 102802 and 102561, fills only the five Total fields from fTotalTransPrice.
                case 102132:
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalWan"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Wan");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalQian"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Qian");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalBai"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Bai");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalShi"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Shi");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalGe"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Ge");
                    break;
                case 101809:
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalWan"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Wan");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalQian"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Qian");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalBai"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Bai");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalShi"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Shi");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalGe"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Ge");
                    break;

                case 102004:
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalWan"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Wan");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalQian"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Qian");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalBai"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Bai");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalShi"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Shi");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalGe"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Ge");
                    break;
                case 102147:
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalWan"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Wan");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalQian"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Qian");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalBai"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Bai");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalShi"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Shi");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalGe"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Ge");
                    break;
                case 101610:
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalWan"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Wan");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalQian"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Qian");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalBai"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Bai");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalShi"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Shi");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalGe"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Ge");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["GetGoodsMoneyWan"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fGetGoodsMoney"].ToString(), "Wan");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["GetGoodsMoneyQian"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fGetGoodsMoney"].ToString(), "Qian");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["GetGoodsMoneyBai"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fGetGoodsMoney"].ToString(), "Bai");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["GetGoodsMoneyShi"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fGetGoodsMoney"].ToString(), "Shi");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["GetGoodsMoneyGe"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fGetGoodsMoney"].ToString(), "Ge");
                    break;
                case 101765:
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalWan"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Wan");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalQian"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Qian");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalBai"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Bai");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalShi"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Shi");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalGe"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Ge");
                    break;
                // These two ids share the only branch that fills all three groups: Total,
                // GetGoodsMoney and PayGoodsMoney.
                case 102181:
                case 102185:
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalWan"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Wan");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalQian"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Qian");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalBai"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Bai");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalShi"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Shi");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalGe"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Ge");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["GetGoodsMoneyWan"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fGetGoodsMoney"].ToString(), "Wan");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["GetGoodsMoneyQian"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fGetGoodsMoney"].ToString(), "Qian");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["GetGoodsMoneyBai"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fGetGoodsMoney"].ToString(), "Bai");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["GetGoodsMoneyShi"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fGetGoodsMoney"].ToString(), "Shi");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["GetGoodsMoneyGe"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fGetGoodsMoney"].ToString(), "Ge");
                     dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["PayGoodsMoneyWan"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fPayGoodsMoney"].ToString(), "Wan");
                     dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["PayGoodsMoneyQian"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fPayGoodsMoney"].ToString(), "Qian");
                     dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["PayGoodsMoneyBai"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fPayGoodsMoney"].ToString(), "Bai");
                     dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["PayGoodsMoneyShi"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fPayGoodsMoney"].ToString(), "Shi");
                     dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["PayGoodsMoneyGe"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fPayGoodsMoney"].ToString(), "Ge");
                    break;
                case 101547:
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalWan"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Wan");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalQian"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Qian");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalBai"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Bai");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalShi"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Shi");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalGe"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Ge");
                    break;
                case 102189:
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalWan"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Wan");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalQian"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Qian");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalBai"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Bai");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalShi"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Shi");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalGe"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Ge");
                    break;
                case 102371:
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalWan"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Wan");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalQian"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Qian");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalBai"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Bai");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalShi"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Shi");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalGe"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Ge");
                    break;
                case 102217:
                    // This id fills the GetGoodsMoney and PayGoodsMoney fields but leaves the
                    // Total fields unset.
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["GetGoodsMoneyWan"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fGetGoodsMoney"].ToString(), "Wan");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["GetGoodsMoneyQian"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fGetGoodsMoney"].ToString(), "Qian");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["GetGoodsMoneyBai"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fGetGoodsMoney"].ToString(), "Bai");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["GetGoodsMoneyShi"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fGetGoodsMoney"].ToString(), "Shi");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["GetGoodsMoneyGe"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fGetGoodsMoney"].ToString(), "Ge");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["PayGoodsMoneyWan"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fPayGoodsMoney"].ToString(), "Wan");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["PayGoodsMoneyQian"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fPayGoodsMoney"].ToString(), "Qian");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["PayGoodsMoneyBai"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fPayGoodsMoney"].ToString(), "Bai");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["PayGoodsMoneyShi"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fPayGoodsMoney"].ToString(), "Shi");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["PayGoodsMoneyGe"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fPayGoodsMoney"].ToString(), "Ge");
                    break;
                case 102802:
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalWan"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Wan");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalQian"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Qian");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalBai"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Bai");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalShi"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Shi");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalGe"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Ge");
                    break;
                case 102561:
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalWan"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Wan");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalQian"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Qian");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalBai"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Bai");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalShi"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Shi");
                    dsTransSoure.dtElse.Rows[dsTransSoure.dtElse.Rows.Count - 1]["TotalGe"] = Utility.ConvertToChineseNum(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"].ToString(), "Ge");
                    break;
            }
            // Returns the same dsTransSoure instance it edited. MangeData ignores the return value
            // and relies on the in-place changes.
            return dsTransSoure;
        }

        /// <summary>
        /// 根据文件名，得到没有.rdlc后缀的文件名
        /// </summary>
        /// <param name="strFileAddr">报表文件路径或报表文件名称</param>
        /// <returns></returns>
        private static string GetFileNameNoBackByFileAddr(string strFileAddr)
        {
            // Reduces a template path to its bare name, which the rendering handler uses as the
            // key for MyPrintXML. A blank or all-space path returns an empty name, and a null path
            // throws at Trim.
            if (strFileAddr.Trim() == "")
            {
                return "";
            }
            string[] strArr = null;
            // Split on '/' when the path has one, otherwise on the backslash.
            if (strFileAddr.Contains("/"))
            {
                strArr = strFileAddr.Split('/');
            }
            else
            {
                strArr = strFileAddr.Split('\\');
            }
           
            if (strArr.Length > 0)
            {
                // Only a name with exactly one dot and an rdlc extension, in any letter case, is
                // accepted. For example, e:\0Report\rTrans.rdlc gives rTrans and a.RDLC gives a,
                // while rTrans.v2.rdlc and rTrans.xml both give an empty name.
                string strFileName = strArr[strArr.Length - 1];

                string[] ss = strFileName.Split('.');
                if (ss.Length == 2 && ss[1].ToLower() == "rdlc")
                {
                    return ss[0].Trim();
                }
                return "";
            }
            return "";
        }
        #region 打印绑定

        /// <summary>
        /// 绑定标签打印模块
        /// </summary>
        private void BindingSelfTag()
        {
            // Runs only when ClsLocalReport reports a tag module, and does nothing, with no
            // message, otherwise. The bare name is stored before the file check, so strRdlcTag is
            // set even when the file is absent. In that case a message is shown and DataBind is
            // not called for RVSelfTag.
            if (ClsLocalReport.IsHaveTagPrint())//有标签模块
            {
                string strFilePath;//本地所有盘符支持ansi版rdlc的绝对路径名称，比如：e:\0Report\rTrans.rdlc等
                strFilePath = ClsLocalReport.GetTagPrint();

                strRdlcTag = GetFileNameNoBackByFileAddr(strFilePath);
                if (!System.IO.File.Exists(strFilePath))
                {
                    MessageBox.Show("标签的报表缺失！", "提示", MessageBoxButtons.OK);
                    return;
                }
                else
                {
                    DataBind(RVSelfTag, strFilePath);
                }
            }
        }

        /// <summary>
        /// 绑定（用户打打份数）打印报表
        /// </summary>
        private void BindingSelfAll()
        {
            // Same pattern for the user waybill module. The path from GetSelfAllPrint becomes
            // strRdlcTransSelfAll for the rendering handler, and the template is bound into
            // RVSelfAll only if the file exists.
            if (ClsLocalReport.IsHaveSelfAllPrint())//有用户托运单模块
            {
                string strFilePath;//本地所有盘符支持ansi版rdlc的绝对路径名称，比如：e:\0Report\rTrans.rdlc等
                strFilePath = ClsLocalReport.GetSelfAllPrint();

                strRdlcTransSelfAll = GetFileNameNoBackByFileAddr(strFilePath);
                if (!System.IO.File.Exists(strFilePath))
                {
                    MessageBox.Show("用户托运单的报表缺失！", "提示", MessageBoxButtons.OK);
                    return;
                }
                else
                {
                    DataBind(RVSelfAll, strFilePath);
                }
            }
        }

        /// <summary>
        /// 绑定自定义模块的托运单，即“发送方”的打印报表
        /// </summary>
        private void BindingSelfT()
        {
            // Same pattern for RVSelf. The name is stored in strRdlcTransSelfT, which the RVSelf
            // branch of the rendering handler passes to MyPrintXML.
            if (ClsLocalReport.IsHaveTPrint())//有套打模块
            {
                string strFilePath;//本地所有盘符支持ansi版rdlc的绝对路径名称，比如：e:\0Report\rTrans.rdlc等
                strFilePath = ClsLocalReport.GetTPrint();

                strRdlcTransSelfT = GetFileNameNoBackByFileAddr(strFilePath);
                if (!System.IO.File.Exists(strFilePath))
                {
                    MessageBox.Show("套打的报表缺失！", "提示", MessageBoxButtons.OK);
                    return;
                }
                else
                {
                    DataBind(RVSelf, strFilePath);
                }
            }
        }

        /// <summary>
        /// 绑定默认模块的托运单，即“收方”的打印报表
        /// </summary>
        private void BindingTransSys()
        {
            // Same pattern for the default template in reportViewer1. A missing file leaves
            // reportViewer1 holding whatever definition it had before.
            if (ClsLocalReport.IsHaveDefaultAllPrint())//有默认托运单的报表
            {
                string strFilePath;//本地所有盘符支持ansi版rdlc的绝对路径名称，比如：e:\0Report\rTrans.rdlc等
                strFilePath = ClsLocalReport.GetDefaultAllPrint();
                strRdlcTransSys = GetFileNameNoBackByFileAddr(strFilePath);
                if (!System.IO.File.Exists(strFilePath))
                {
                    MessageBox.Show("默认托运单的报表缺失！", "提示", MessageBoxButtons.OK);
                    return;
                }
                else
                {
                    DataBind(reportViewer1, strFilePath);
                }
            }
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        /// <param name="RV"></param>
        /// <param name="ReportEmbeddedResource"></param>
        private void DataBind(Microsoft.Reporting.WinForms.ReportViewer RV, string ReportEmbeddedResource)
        {

            RV.LocalReport.ExecuteReportInCurrentAppDomain(System.AppDomain.CurrentDomain.Evidence);//必须调用，否则找不到添加的程序集
            // Lets report expressions call into the ProReportMethods assembly. The trust applies
            // only when this full name, including version and token, matches that assembly.
            RV.LocalReport.AddTrustedCodeModuleInCurrentAppDomain("ProReportMethods, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
            // The same five source objects serve all four viewers. Each viewer receives all five,
            // including dsTrans_tTag, whatever tables its template uses, and the names follow the
            // dsTrans_table pattern the templates refer to.
            rds_tTrans.Name = "dsTrans_tTrans";
            rds_tTrans.Value = tTransBindingSource;

            rds_tTransDetail.Name = "dsTrans_tTransDetail";
            rds_tTransDetail.Value = tTransDetailBindingSource;

            rds_dtElse.Name = "dsTrans_dtElse";
            rds_dtElse.Value = dtElseBindingSource;

            rds_tb_GoodsType.Name = "dsTrans_tb_GoodsType";
            rds_tb_GoodsType.Value = tb_GoodsTypeBindingSource;

            rds_tTag.Name = "dsTrans_tTag";
            rds_tTag.Value = tTagBindingSource;

            // Clearing first drops the sources added in InitializeComponent, so each name appears
            // only once in the viewer's collection.
            RV.LocalReport.DataSources.Clear();
            RV.LocalReport.DataSources.Add(rds_tTrans);
            RV.LocalReport.DataSources.Add(rds_tTransDetail);
            RV.LocalReport.DataSources.Add(rds_dtElse);
            RV.LocalReport.DataSources.Add(rds_tb_GoodsType);
            RV.LocalReport.DataSources.Add(rds_tTag);

            string strReportDefinition;

            // The template file is stored encrypted. Its text is decrypted with TripleDES using
            // TripleDES.strKey and passed to the viewer through a StringReader, so the viewer
            // never loads the file path itself.
            strReportDefinition = TripleDES.DecryptWithKeyFromFile(ReportEmbeddedResource, TripleDES.strKey);
            System.IO.StringReader sr = new System.IO.StringReader(strReportDefinition);
            // The designer points every viewer at the embedded resource named in
            // InitializeComponent. Both that and ReportPath are cleared before the decrypted
            // definition is loaded, because setting either one afterwards would drop it.
            RV.LocalReport.ReportEmbeddedResource = null;
            RV.LocalReport.ReportPath = "";
            RV.LocalReport.LoadReportDefinition(sr);

            // Shows the page in print layout at actual size.
            RV.SetDisplayMode(Microsoft.Reporting.WinForms.DisplayMode.PrintLayout);
            RV.ZoomMode = Microsoft.Reporting.WinForms.ZoomMode.Percent;
            RV.ZoomPercent = 100;
            sr.Close();
        }
        #endregion

        #region 处理数据
        /// <summary>
        /// 将打印机上不需要打印出来的小数就不打印出来，只打印整数
        /// 如果DataCellValue=10.009，则返回字符串10.009
        /// 如果DataCellValue=10.00，则返回string类型的10
        /// 如果DataCellValue=10.90，则返回string类型的10.9        
        /// 如果DataCellValue=0，则返回System.DBNull.Value
        /// </summary>
        /// <param name="DataCellValue"></param>
        /// <returns></returns>
        private object ChangeDecimalToString(decimal DataCellValue)
        {
            // Turns an amount into what the templates receive. Zero becomes DBNull, whole numbers
            // lose their decimals, and other values lose trailing zeros. The result can be DBNull,
            // a string or, in one case, the decimal itself.
            if (DataCellValue == 0)
            {
                return System.DBNull.Value;
            }
            // The cast to int truncates toward zero, so only whole values compare equal: 10.00
            // gives 10 and returns "10", while 10.9 gives 10, compares unequal and moves on. A
            // value outside the int range makes the cast throw OverflowException.
            if (DataCellValue == (int)DataCellValue)
            {
                return ((int)DataCellValue).ToString();
            }

            // Convert.ToString keeps the decimal's stored scale and uses the current culture, so
            // 10.90 becomes "10.90". Where the culture's separator is not a dot, IndexOf finds
            // nothing and the decimal itself is returned unchanged.
            string s = Convert.ToString(DataCellValue);
            int index = s.IndexOf(".");
            if (index < 0)
            {
                return DataCellValue;
            }
            // Trailing zeros are removed one at a time: "10.90" becomes "10.9", while "10.009" is
            // left as it is. The loop never reaches the dot, because a value with only zeros after
            // the dot is whole and was returned above.
            while (s.Substring(s.Length - 1, 1) == "0")
            {
                s = s.Substring(0, s.Length - 1);
            }
            return s;
        }

        /// <summary>
        /// 查询用户单位（创表代码），公司ID（由创表代码转换过来，主要判断重载问题），域名(由创表代码拼凑成网址)
        /// </summary>
        private void MangeData()
        {
            // Works on row 0 of tTrans, so LoadData must have produced at least one row, which
            // each print method checks first. UserInfo.CreatEEID must not be null because Trim
            // runs before the emptiness test. A code that is blank after Trim gives empty CreateEE
            // and HallAddress, and otherwise HallAddress is built from the trimmed code.
            dsTransSoure.tTrans.Rows[0]["CreateEE"] = string.IsNullOrEmpty(UserInfo.CreatEEID.Trim()) ? "" : UserInfo.CreatEEID;//创表代码

            dsTransSoure.tTrans.Rows[0]["HallAddress"] = string.IsNullOrEmpty(UserInfo.CreatEEID.Trim()) ? "" : "www." + UserInfo.CreatEEID.Trim() + ".portal.example";//二维码网址：根据串表代码得到，

            // Each amount is read as 0 when DBNull, converted with Convert.ToDecimal and replaced
            // by whatever ChangeDecimalToString returns. A zero amount therefore ends up as
            // DBNull, and a non-numeric value makes Convert.ToDecimal throw.
            dsTransSoure.tTrans.Rows[0]["fWeight"] = ChangeDecimalToString((Convert.ToDecimal(dsTransSoure.tTrans.Rows[0]["fWeight"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[0]["fWeight"])));  //货物总重Total weight
            dsTransSoure.tTrans.Rows[0]["fVolumn"] = ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTrans.Rows[0]["fVolumn"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[0]["fVolumn"]));  //货物总体积Total volume
            dsTransSoure.tTrans.Rows[0]["fTotalInsurance"] = ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTrans.Rows[0]["fTotalInsurance"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[0]["fTotalInsurance"]));  //总保价费Total insured amount
            dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"] = ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[0]["fTotalTransPrice"]));	//总运费Total freight
            dsTransSoure.tTrans.Rows[0]["fTotalInsuranceValue"] = ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTrans.Rows[0]["fTotalInsuranceValue"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[0]["fTotalInsuranceValue"]));  //总保价声明总价值Total declare Total value
            dsTransSoure.tTrans.Rows[0]["fNowPay"] = ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTrans.Rows[0]["fNowPay"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[0]["fNowPay"])); //现付Balance now
            dsTransSoure.tTrans.Rows[0]["fReturnPay"] = ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTrans.Rows[0]["fReturnPay"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[0]["fReturnPay"])); //回付Balance payment
            dsTransSoure.tTrans.Rows[0]["fReachPay"] = ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTrans.Rows[0]["fReachPay"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[0]["fReachPay"])); //还付Balance back
            dsTransSoure.tTrans.Rows[0]["fGetGoodsMoney"] = ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTrans.Rows[0]["fGetGoodsMoney"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[0]["fGetGoodsMoney"]));  //代收货款Goods receive
            dsTransSoure.tTrans.Rows[0]["fPayGoodsMoney"] = ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTrans.Rows[0]["fPayGoodsMoney"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[0]["fPayGoodsMoney"]));  //代付货款Goods pay
            dsTransSoure.tTrans.Rows[0]["fRakeoff"] = ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTrans.Rows[0]["fRakeoff"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[0]["fRakeoff"]));  //提成 Commission
            dsTransSoure.tTrans.Rows[0]["fReachReturnPay"] = ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTrans.Rows[0]["fReachReturnPay"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[0]["fReachReturnPay"])); //到付返款Payment arrival refund
            dsTransSoure.tTrans.Rows[0]["fMonthPay"] = ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTrans.Rows[0]["fMonthPay"] is DBNull ? 0 : dsTransSoure.tTrans.Rows[0]["fMonthPay"]));  //月结Balance end of month




            for (int i = 0; i < dsTransSoure.tTransDetail.Rows.Count; i++)
            {
                // Detail lines entered in tons are shown in kilograms. The unit text is replaced
                // and the weight multiplied by 1000, so 1.25 becomes 1250.00 and then, after the
                // formatting line below, "1250".
                if (Convert.ToString(dsTransSoure.tTransDetail.Rows[i]["fUnit"]) == "吨")
                {
                    dsTransSoure.tTransDetail.Rows[i]["fUnit"] = "公斤";
                    dsTransSoure.tTransDetail.Rows[i]["fGoodWeight"] = Convert.ToDecimal(dsTransSoure.tTransDetail.Rows[i]["fGoodWeight"]) * 1000;
                }

                dsTransSoure.tTransDetail.Rows[i]["fGoodWeight"] = ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTransDetail.Rows[i]["fGoodWeight"] is DBNull ? 0 : dsTransSoure.tTransDetail.Rows[i]["fGoodWeight"]));
                dsTransSoure.tTransDetail.Rows[i]["fGoodVolumn"] = ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTransDetail.Rows[i]["fGoodVolumn"] is DBNull ? 0 : dsTransSoure.tTransDetail.Rows[i]["fGoodVolumn"]));
                dsTransSoure.tTransDetail.Rows[i]["fFreightPrice"] = ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTransDetail.Rows[i]["fFreightPrice"] is DBNull ? 0 : dsTransSoure.tTransDetail.Rows[i]["fFreightPrice"]));
                dsTransSoure.tTransDetail.Rows[i]["fInsuranceValue"] = ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTransDetail.Rows[i]["fInsuranceValue"] is DBNull ? 0 : dsTransSoure.tTransDetail.Rows[i]["fInsuranceValue"]));
                dsTransSoure.tTransDetail.Rows[i]["fInsurancePrice"] = ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTransDetail.Rows[i]["fInsurancePrice"] is DBNull ? 0 : dsTransSoure.tTransDetail.Rows[i]["fInsurancePrice"]));
                dsTransSoure.tTransDetail.Rows[i]["fSayWorth"] = ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTransDetail.Rows[i]["fSayWorth"] is DBNull ? 0 : dsTransSoure.tTransDetail.Rows[i]["fSayWorth"]));
                dsTransSoure.tTransDetail.Rows[i]["fGetInsurancePrice"] = ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTransDetail.Rows[i]["fGetInsurancePrice"] is DBNull ? 0 : dsTransSoure.tTransDetail.Rows[i]["fGetInsurancePrice"]));
                dsTransSoure.tTransDetail.Rows[i]["fPackPrice"] = ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTransDetail.Rows[i]["fPackPrice"] is DBNull ? 0 : dsTransSoure.tTransDetail.Rows[i]["fPackPrice"]));
                dsTransSoure.tTransDetail.Rows[i]["fGetPrice"] = ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTransDetail.Rows[i]["fGetPrice"] is DBNull ? 0 : dsTransSoure.tTransDetail.Rows[i]["fGetPrice"]));
                dsTransSoure.tTransDetail.Rows[i]["fSendPrice"] = ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTransDetail.Rows[i]["fSendPrice"] is DBNull ? 0 : dsTransSoure.tTransDetail.Rows[i]["fSendPrice"]));
                dsTransSoure.tTransDetail.Rows[i]["fOtherPrice"] = ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTransDetail.Rows[i]["fOtherPrice"] is DBNull ? 0 : dsTransSoure.tTransDetail.Rows[i]["fOtherPrice"]));
                dsTransSoure.tTransDetail.Rows[i]["fTransferPrice"] = ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTransDetail.Rows[i]["fTransferPrice"] is DBNull ? 0 : dsTransSoure.tTransDetail.Rows[i]["fTransferPrice"]));

                dsTransSoure.tTransDetail.Rows[i]["fFreightPerPiece"] = ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTransDetail.Rows[i]["fFreightPerPiece"] is DBNull ? 0 : dsTransSoure.tTransDetail.Rows[i]["fFreightPerPiece"]));
                dsTransSoure.tTransDetail.Rows[i]["fFreightPerWeight"] = ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTransDetail.Rows[i]["fFreightPerWeight"] is DBNull ? 0 : dsTransSoure.tTransDetail.Rows[i]["fFreightPerWeight"]));
                dsTransSoure.tTransDetail.Rows[i]["fFreightPerVolumn"] = ChangeDecimalToString(Convert.ToDecimal(dsTransSoure.tTransDetail.Rows[i]["fFreightPerVolumn"] is DBNull ? 0 : dsTransSoure.tTransDetail.Rows[i]["fFreightPerVolumn"]));
            }
            // SetdsTrans runs last, so its label rows and place fields are built from the values
            // already formatted above.
            SetdsTrans();    //根据需要补充运输单需要显示出来的其它信息
        }

        /// <summary>
        /// 将dsSoure里的表赋值到新表
        /// </summary>
        /// <param name="dsSoure"></param>
        /// <returns></returns>
        private dsTrans AddElseTable(dsTrans dsSoure)
        {
            // Copies every table of the source set into a fresh dsTrans with ImportRow, which
            // keeps each row's values and row state. LoadData uses this copy as dsTransSoure, so
            // later edits by AddStationInfo and MangeData do not touch the set built by
            // GetdsTransByds, GetLocaldsTrans or the service.
            dsTrans dsNew = new dsTrans();
            if (dsSoure.tTrans != null)
            {
                for (int i = 0; i < dsSoure.tTrans.Rows.Count; i++)
                {
                    dsNew.tTrans.ImportRow(dsSoure.tTrans.Rows[i]);
                }
            }
            if (dsSoure.tTransDetail != null)
            {
                for (int i = 0; i < dsSoure.tTransDetail.Rows.Count; i++)
                {
                    dsNew.tTransDetail.ImportRow(dsSoure.tTransDetail.Rows[i]);
                }
            }
            if (dsSoure.tb_GoodsType != null)
            {
                for (int i = 0; i < dsSoure.tb_GoodsType.Rows.Count; i++)
                {
                    dsNew.tb_GoodsType.ImportRow(dsSoure.tb_GoodsType.Rows[i]);
                }
            }
            if (dsSoure.dtElse != null)
            {
                for (int i = 0; i < dsSoure.dtElse.Rows.Count; i++)
                {
                    dsNew.dtElse.ImportRow(dsSoure.dtElse.Rows[i]);

                }
            }

            if (dsSoure.tTag != null)
            {
                for (int i = 0; i < dsSoure.tTag.Rows.Count; i++)
                {
                    dsNew.tTag.ImportRow(dsSoure.tTag.Rows[i]);

                }
            }
            return dsNew;
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        private void LoadData()
        {
            // Chooses the waybill source in this order: a dsYD with a header row, then the print
            // service when UserInfo.bIsOnNet is true, then the local cache. The service path also
            // falls back to the cache when it returns no header row.
            dsTrans dsTransLocal = new dsTrans();//和Utility.dsTransLocal运输单结构相似的，本地的
            if (dsYD != null && dsYD.Tables.Count > 0 && dsYD.Tables[0].Rows.Count > 0)
            {
                dsTransLocal = GetdsTransByds();
            }
            else if (UserInfo.bIsOnNet)//用户可以上网，获取在线的数据
            {
                try
                {
                    ProPrintMethods.PrintMethods objProMethods = new ProPrintMethods.PrintMethods();
                    // The service reply is converted into a dsTrans by Utility.ArrayTodsTrans, and
                    // a new service object is created on each call.
                    dsTransLocal = Utility.ArrayTodsTrans(objProMethods.GetTransReport(strID));
                    if (dsTransLocal.tTrans.Rows.Count == 0)//没有传回数据，改为使用离线的
                    {
                        dsTransLocal = GetLocaldsTrans();
                    }
                }
                catch (Exception)
                {
                    // A failed service call, such as a lost connection, falls back to the offline
                    // cache as well.
                    dsTransLocal = GetLocaldsTrans();
                }
            }
            else
            {
                dsTransLocal = GetLocaldsTrans();   //还没有同步到服务器也没有上传到服务器的运单,即运输单离线模式
            }

            // Company details and fChineseNumber are filled only when there is exactly one header
            // row. fChineseNumber is computed from the raw total here, before MangeData reformats
            // fTotalTransPrice.
            if (dsTransLocal.tTrans.Rows.Count == 1)
            {
                dsTransLocal.tTrans.Rows[0]["fChineseNumber"] = Utility.ConvertToChineseNum(dsTransLocal.tTrans.Rows[0]["fTotalTransPrice"].ToString()); //货款大写
                /*
                 * 注意：打印页面上的公司名称和公司地址、电话都是所选择的运输单所在的公司
                 * 与当前创问的公司有关，如果查的不是本公司的运输单，没有本公司的配置文件
                 */
                try
                {
                    // The company row is found by comparing the fourth column of
                    // Utility.dsCompanyInfo table 0 with UserInfo.iCompanyID. The first match
                    // supplies name, address, phone and transit agreement. Any exception in this
                    // lookup is swallowed, and these fields keep their earlier values.
                    for (int i = 0; i < Utility.dsCompanyInfo.Tables[0].Rows.Count; i++)
                    {
                        if (Convert.ToInt32(Utility.dsCompanyInfo.Tables[0].Rows[i][3]) == UserInfo.iCompanyID)
                        {
                            dsTransLocal.tTrans.Rows[0]["fCompanyName"] = Utility.dsCompanyInfo.Tables[0].Rows[i]["fName"];
                            dsTransLocal.tTrans.Rows[0]["fCompanyAddress"] = Utility.dsCompanyInfo.Tables[0].Rows[i]["fAddress"];
                            dsTransLocal.tTrans.Rows[0]["fCompanyPhone"] = Utility.dsCompanyInfo.Tables[0].Rows[i]["fPhone"];
                            dsTransLocal.tTrans.Rows[0]["TransitAgreement"] = Utility.dsCompanyInfo.Tables[0].Rows[i]["fTransitAgreement"];
                            break;
                        }
                    }
                }
                catch
                {
                }
            }
            // From here on dsTransSoure is a fresh copy, so the binding sources are pointed at it
            // again below.
            dsTransSoure = AddElseTable(dsTransLocal);

            // Station details use dsYD's fStationFrom when it is present and not DBNull, with the
            // destination taken from the copied fDestPlace. Otherwise they use the constructor's
            // station id if it is above 0. With neither, the station fields in dtElse stay empty.
            if (dsYD != null && dsYD.Tables.Count > 0 && dsYD.Tables[0].Rows.Count > 0 && !(dsYD.Tables[0].Rows[0]["fStationFrom"] is System.DBNull))
            {
               AddStationInfo(Convert.ToInt32(dsYD.Tables[0].Rows[0]["fStationFrom"]), Convert.ToString(dsTransLocal.tTrans.Rows[0]["fDestPlace"]), dsTransSoure);//增加发站与落站信息
            }
            else if (iStationFrom > 0)
            {
                AddStationInfo(iStationFrom, strDest, dsTransSoure);//增加发站与落站信息
            }

            // All five binding sources take the whole data set. Each one picks its table through
            // the DataMember set in InitializeComponent, so it stays on its table while the set
            // behind it changes.
            tTransBindingSource.DataSource = dsTransSoure;
            tTransDetailBindingSource.DataSource = dsTransSoure;
            dtElseBindingSource.DataSource = dsTransSoure;
            tb_GoodsTypeBindingSource.DataSource = dsTransSoure;
            tTagBindingSource.DataSource = dsTransSoure;
        }
        #endregion


        private void frmTransReport_FormClosing(object sender, FormClosingEventArgs e)
        {
            // All four viewers are cleared on every close, including the hide-only close of a
            // static form. A static form shown again therefore starts with empty viewers until the
            // next print call binds one.
            reportViewer1.Clear();
            RVSelfAll.Clear();

            RVSelf.Clear();
            RVSelfTag.Clear();

            if (IsStaticForm && e.CloseReason != CloseReason.ApplicationExitCall)//静态窗口，点击X时
            {
                this.Visible = false;
                e.Cancel = true;
            }
        }

        private void reportViewer1_RenderingComplete(object sender, Microsoft.Reporting.WinForms.RenderingCompleteEventArgs e)
        {
            // Handles RenderingComplete for all four viewers, which InitializeComponent wires to
            // this one method. The sender's Name picks the branch, so those Name strings must stay
            // equal to the ones tested here.
            Microsoft.Reporting.WinForms.ReportViewer reportViewerTmp = (Microsoft.Reporting.WinForms.ReportViewer)sender;

            if (reportViewerTmp.Name == "reportViewer1")  //默认
            {
                // When MyPrintXML finds the template by its bare name, it prints with the preview
                // flag that AllPrint stored. Otherwise the viewer's own print dialog opens. With
                // UserInfo.IsTransPrintShowCount true, the call also passes strID and 0.
                if (MyPrintXML.IsFindReprot(strRdlcTransSys))  //自定义
                {
                    if (UserInfo.IsTransPrintShowCount)
                    {
                        MyPrintXML.ReportPrint(this.reportViewer1.LocalReport, strRdlcTransSys, IsPreviewAllPrint, UserInfo.IsTransPrintShowCount, strID, 0);
                    }
                    else
                    {
                        MyPrintXML.ReportPrint(this.reportViewer1.LocalReport, strRdlcTransSys, IsPreviewAllPrint);
                    }
                }
                else
                {
                    this.reportViewer1.PrintDialog(); //默认
                }
            }
            else if (reportViewerTmp.Name == "RVSelfAll")  //“用户托运单”模块
            {
                // Same choice for the user waybill viewer, using strRdlcTransSelfAll and the flag
                // stored by SelfAllPrint.
                if (MyPrintXML.IsFindReprot(strRdlcTransSelfAll))  //自定义
                {
                    if (UserInfo.IsTransPrintShowCount)
                    {
                        MyPrintXML.ReportPrint(this.RVSelfAll.LocalReport, strRdlcTransSelfAll, IsSelfPreviewAllPrint, UserInfo.IsTransPrintShowCount, strID, 0);
                    }
                    else
                    {
                        MyPrintXML.ReportPrint(this.RVSelfAll.LocalReport, strRdlcTransSelfAll, IsSelfPreviewAllPrint);
                    }
                }
                else
                {
                    this.RVSelfAll.PrintDialog(); //默认
                }
            }

            else if (reportViewerTmp.Name == "RVSelf")  //套打
            {
                // Same choice for RVSelf, using strRdlcTransSelfT and the flag stored by TPrint.
                if (MyPrintXML.IsFindReprot(strRdlcTransSelfT))  //自定义
                {
                    if (UserInfo.IsTransPrintShowCount)  //从程序中显示“已打印个数+1”到打印机与报表上
                    {
                        MyPrintXML.ReportPrint(this.RVSelf.LocalReport, strRdlcTransSelfT, IsTPreviewAllPrint, UserInfo.IsTransPrintShowCount, strID, 0);
                    }
                    else
                    {
                        MyPrintXML.ReportPrint(this.RVSelf.LocalReport, strRdlcTransSelfT, IsTPreviewAllPrint);
                    }
                }
                else
                {
                    this.RVSelf.PrintDialog(); //默认
                }
            }
            else if (reportViewerTmp.Name == "RVSelfTag")  //标签
            {
                // The tag branch never passes the print count, whatever
                // UserInfo.IsTransPrintShowCount says.
                if (MyPrintXML.IsFindReprot(strRdlcTag))  //自定义
                {
                    MyPrintXML.ReportPrint(this.RVSelfTag.LocalReport, strRdlcTag, IsTagPreviewAllPrint);
                }
                else
                {
                    this.RVSelfTag.PrintDialog(); //默认
                }
            }

            // Every print ends by closing the form. For a static form, the FormClosing handler
            // turns this into hiding it, and all viewers are cleared either way.
            this.Close();
        }
        /// <param name="IsOutOfForm">为true，则窗体处于屏幕之外，一般用于套打过程</param>
        public void SetFormLocation(bool IsOutOfForm)
        {
            // Moving the form above the screen keeps it out of view while a viewer renders and
            // prints; a form 600 pixels high gets Top -700. StartPosition Manual keeps this
            // position when the form is first shown, instead of centring it.
            if (IsOutOfForm)//在屏幕之外，避免套打对其它窗体的干扰，区域比较清晰
            {
                this.StartPosition = FormStartPosition.Manual;
                this.Top = -this.Height - 100;
            }
            else//默认都是这种方式
            {
                // Only the start position is reset and Top is not restored, so this takes effect
                // only if the form has not yet been shown.
                this.StartPosition = FormStartPosition.CenterScreen;
                return;
            }
        }

        /// <summary>
        /// One preview flag per viewer. Each print method stores its flag before binding, and
        /// reportViewer1_RenderingComplete reads it. All default to false.
        /// </summary>
        bool IsPreviewAllPrint;//默认打印：是否预览报表
        bool IsSelfPreviewAllPrint;//用户打印：是否预览报表
        bool IsTPreviewAllPrint;//发送方：是否预览报表
        bool IsTagPreviewAllPrint;//标签打印：是否预览报表
        /// <summary>
        /// 默认托运单打印
        /// </summary>
        /// <param name="IsPreview">是否预览报表</param>
        public void AllPrint(bool IsPreview)
        {
            // The form and viewer are made visible before loading, so the form is already on
            // screen when a missing waybill is reported.
            this.Visible = true;
            reportViewer1.Visible = true;
            // The order matters. LoadData builds dsTransSoure, MangeData formats it and adds the
            // extra fields, and only then is the template bound. The preview flag must be set
            // before the viewer renders, because the RenderingComplete handler reads it. A waybill
            // found nowhere stops here with a message, and the window stays open.
            LoadData();  //加载本地数据到dsTransSoure数据集中
            if (dsTransSoure.tTrans.Rows.Count == 0)
            {
                MessageBox.Show("找不到运单数据，打印失败！", "提示", MessageBoxButtons.OK);
                return;
            }
            MangeData();  //显示用，根据上面加载的数据进行加工或补充到dsTransSoure数据集中
            IsPreviewAllPrint = IsPreview;

            // Binds reportViewer1 only when ClsLocalReport reports a default template. Otherwise
            // nothing is bound and the form stays visible.
            BindingTransSys();  //绑定默认报表模块  
        }
        /// <summary>
        /// “用户托运单”，如果直接传打印份数，打印几份就打出几份，因为报表本身即一份
        /// </summary>
        /// <param name="IsPreview">是否预览报表</param>
        public void SelfAllPrint(bool IsPreview)
        {
            // Same sequence as AllPrint, for the user waybill template in RVSelfAll and its own
            // preview flag.
            this.Visible = true;
            RVSelfAll.Visible = true;
            LoadData();  //加载本地数据到dsTransSoure数据集中
            // An empty tTrans means no source had the waybill. Stopping here keeps MangeData from
            // reading a row 0 that does not exist.
            if (dsTransSoure.tTrans.Rows.Count == 0)
            {
                MessageBox.Show("找不到运单数据，打印失败！", "提示", MessageBoxButtons.OK);
                return;
            }
            MangeData();  //显示用，根据上面加载的数据进行加工或补充到dsTransSoure数据集中
            IsSelfPreviewAllPrint = IsPreview;

            BindingSelfAll();  //绑定用户打印报表模块，不要再绑定默认模块  

        }

        public void TPrint(bool IsPreview)
        {
            // Same sequence as AllPrint, for the RVSelf template and IsTPreviewAllPrint.
            this.Visible = true;
            RVSelf.Visible = true;
            LoadData();  //加载本地数据到dsTransSoure数据集中
            if (dsTransSoure.tTrans.Rows.Count == 0)
            {
                MessageBox.Show("找不到运单数据，打印失败！", "提示", MessageBoxButtons.OK);
                return;
            }
            MangeData();  //显示用，根据上面加载的数据进行加工或补充到dsTransSoure数据集中
            IsTPreviewAllPrint = IsPreview;
            BindingSelfT();  //绑定自定义报表模块，不要再绑定默认模块  
        }
        /// <summary>
        /// 设置标签打印时的绑定，可以是多张打印
        /// </summary>
        /// <param name="IsPreview">是否预览报表</param>
        public void TagPrint(bool IsPreview)
        {
            // Same sequence for labels. The rows that reach RVSelfTag are built inside MangeData
            // through SetdsTrans, capped by the configured maximum.
            this.Visible = true;
            RVSelfTag.Visible = true;
            LoadData();  //加载本地数据到dsTransSoure数据集中
            if (dsTransSoure.tTrans.Rows.Count == 0)
            {
                MessageBox.Show("找不到运单数据，打印失败！", "提示", MessageBoxButtons.OK);
                return;
            }
            MangeData();  //显示用，根据上面加载的数据进行加工或补充到dsTransSoure数据集中

            IsTagPreviewAllPrint = IsPreview;

            // Binds RVSelfTag only when the tag module exists and its file is found, as checked in
            // BindingSelfTag.
            BindingSelfTag();
        }

    }
}
