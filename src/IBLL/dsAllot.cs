/*
 * Builds the DataSet that allotment reports are bound to. It holds three tables: a header table
 * tAllot, a tTrans table of the waybills on the allotment, and dtElse for extra printed values.
 * Every column comes from dsTrans.AddTable, so names ending in "Date" are DateTime and the rest
 * are strings, apart from two bool flags added afterwards.
 */
using System.Data;

namespace NORLERIO.IBLL
{
    /// <summary>
    /// 调单报表的数据集：调单表头、调单中的运单、其它信息
    /// </summary>
    public class dsAllot : DataSet
    {
        public dsAllot()
        {
            DataSetName = "dsAllot";
            // Column order follows the space-separated list; fInputDate, fStartDate, fPrintDate
            // and fSubmitDate become DateTime columns, every other one a string.
            tAllot = dsTrans.AddTable(this, "tAllot", "fAllotId fCompanyID fInputDate fAllotNum fAllotName fLineSource fLineDest fCarType fCarNumber fChauffeurName fChauffeurTel fStartDate fReceiveAddress fReceivePerson fReceivePhone fOptPerson fRemark fSendToPerson fState fTransCount fPieceNumber fWeight fVolumn fTransPrice fAllTransPrice fPrintDate fInsuranceNumber fPayPlace fInsuranceValue fInsurance fOptName fSubmitDate fTransferPrice fNowPay fReachPay fReturnPay fDriverLicense fDrivingLicense fOptRole fPayMode fStationID fCompanyName");
            tTrans = dsTrans.AddTable(this, "tTrans", "fID fAllotId fTransId fTransIdSplit fGoodID fRemark fTransTab fPieceNumber fWeight fVolumn fGetPerson fGetAddress fGoodsPack fGetPhone fReturn fTransferPrice fSendPrice fReachPay fDestPlace fTransDate fTotalTransPrice fNowPay fReturnPay fPayGoodsMoney fGetGoodsMoney fRakeoff fReachReturnPay fGetPrice fOtherPrice fInsurance fGoodsNo fMonthPay fGoodsPackage fGetMobile fServiceMode fPayMode fReturnCount fSendPerson fArrearPay fOptName fReturnNumber fReturnRemark fSendPhone fSendMobile fExpectArrivalDate fSourcePlace fSendAddress fOptRole fGetMode");
            // These two flags are appended after the AddTable columns as bool, because listing
            // them in the string would have made them string columns.
            tTrans.Columns.Add("fRakeoffBalance", typeof(bool));
            tTrans.Columns.Add("fReachReturnPayBalance", typeof(bool));
            dtElse = dsTrans.AddTable(this, "dtElse", "StationFromTel AllotTransferPrice ChineseNowPayTransferPrice ChineseCompanyArrearChauffeurMoney");
        }

        /// <summary>
        /// Each table property is set once in the constructor and refers to the table inside this
        /// DataSet.
        /// </summary>
        public DataTable tAllot { get; private set; }
        public DataTable tTrans { get; private set; }
        public DataTable dtElse { get; private set; }
    }
}
