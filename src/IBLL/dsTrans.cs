/*
 * Builds the DataSet for waybill reports and supplies the AddTable helper that dsAllot and
 * Utility.dsUser also use to declare tables from a space-separated column list. The constructor
 * adds five tables in a fixed order: waybill, waybill detail, extra values, goods types and tags.
 * Utility.ArrayTodsTrans fills tTrans, tTransDetail and tb_GoodsType from server query results by
 * column name.
 */
using System;
using System.Data;

namespace NORLERIO.IBLL
{
    /// <summary>
    /// 运输单报表的数据集：运单、运单明细、其它信息、货物类型、标签
    /// </summary>
    public class dsTrans : DataSet
    {
        public dsTrans()
        {
            DataSetName = "dsTrans";
            // Here fInputDate and fTransDate are DateTime, while fRakeoffBalance and
            // fReachReturnPayBalance stay strings, unlike the bool columns of the same names in
            // dsAllot.tTrans.
            tTrans = AddTable(this, "tTrans", "fTransId fTransIdSplit fCompanyID fTransTab fGoodsNo fInputDate fOptPerson fTransDate fSourcePlace fDestPlace fSendPerson fSendPhone fSendAddress fSendMobile fGetPerson fGetPhone fGetAddress fGetMobile fPayMode fReturn fServiceMode fRemark fOptName fOptRole fUpdRemark fInvalid fUpdState fState fSplitState fGoodsPack fPieceNumber fWeight fVolumn fTotalInsurance fTotalTransPrice fTotalInsuranceValue fAssured fAssuredName fAssuredPhone fAssuredMobile TransitAgreement fNowPay fReachPay fReturnPay fGetGoodsMoney fPayGoodsMoney BusinessSpot fGetMode fReturnCount fRakeoff fReachReturnPay fReturnNumber fReturnRemark fRakeoffBalance fReachReturnPayBalance fMonthPay CreateEE HallAddress fChineseNumber fCompanyName fCompanyAddress fCompanyPhone");
            tTransDetail = AddTable(this, "tTransDetail", "fTransId fTransIdSplit fGoodID fChiClass fGoodName fGoodPackage fGoodPiece fFreightPerPiece fGoodWeight fUnit fFreightPerWeight fGoodVolumn fFreightPerVolumn fFreightPrice fIsNeedInsurance fInsuranceValue fInsurancePrice fSayWorth fGetInsurancePrice fPackPrice fGetPrice fSendPrice fOtherPrice fTransferPrice");
            // The Wan, Qian, Bai, Shi and Ge suffixes match the place names accepted by
            // Utility.ConvertToChineseNum(string, string), one column per digit position of an
            // amount.
            dtElse = AddTable(this, "dtElse", "StationFromAddress StationFromTel StationFromMobile StationFromPrintName DestAddress DestTel DestMobile DestAsStationName DestAsStationAddress DestAsStationTel DestAsStationMobile StationToName StationToAddress StationToTel StationToMobile SelfOrDefinitRouteName SelfOrDefinitRouteTel SelfOrDefinitRouteMobile SelfOrDefinitRouteAddress TotalWan TotalQian TotalBai TotalShi TotalGe GetGoodsMoneyWan GetGoodsMoneyQian GetGoodsMoneyBai GetGoodsMoneyShi GetGoodsMoneyGe PayGoodsMoneyWan PayGoodsMoneyQian PayGoodsMoneyBai PayGoodsMoneyShi PayGoodsMoneyGe");
            tb_GoodsType = AddTable(this, "tb_GoodsType", "fGoodsTypeID fCompanyID fName");
            tTag = AddTable(this, "tTag", "tTagName fTagPrintName");
        }

        public DataTable tTrans { get; private set; }
        public DataTable tTransDetail { get; private set; }
        public DataTable dtElse { get; private set; }
        public DataTable tb_GoodsType { get; private set; }
        public DataTable tTag { get; private set; }

        /// <summary>
        /// 按空格分隔的列名建表：名字以Date结尾的列为日期，其余为字符串
        /// </summary>
        internal static DataTable AddTable(DataSet ds, string strName, string strColumns)
        {
            // Tables.Add throws if the DataSet already has a table with this name, so each name
            // can be added only once per DataSet.
            DataTable dt = ds.Tables.Add(strName);
            // Every name in the list must be unique, or Columns.Add throws on the repeat.
            foreach (string strColumn in strColumns.Split(' '))
            {
                // EndsWith is case-sensitive, so fExpectArrivalDate in dsAllot becomes DateTime
                // while a name such as fDateX or fInputdate would stay string.
                dt.Columns.Add(strColumn, strColumn.EndsWith("Date") ? typeof(DateTime) : typeof(string));
            }
            return dt;
        }
    }
}
