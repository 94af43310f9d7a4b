/*
 * Fetches report data from the company server through Utility.Query. It returns either a waybill
 * with its details and goods types, or an allotment header with its waybills, optionally filtered.
 * Callers get raw tables whose column names follow the server schema.
 */
using System.Collections.Generic;
using System.Data;
using NORLERIO.LBLL;

namespace ProPrintMethods
{
    /// <summary>
    /// 打印用数据：从公司服务器取运单与调单
    /// </summary>
    public class PrintMethods
    {
        /// <summary>
        /// 运单、运单明细、运单所属公司的货物类型
        /// </summary>
        public DataTable[] GetTransReport(string strID)
        {
            // The three tables are returned in the order that Utility.ArrayTodsTrans maps to
            // tTrans, tTransDetail and tb_GoodsType.
            return new DataTable[]
            {
                Utility.Query("select * from tTrans where fTransId = @p0", strID),
                Utility.Query("select * from tTransDetail where fTransId = @p0 order by fID", strID),
                Utility.Query("select g.* from tb_GoodsType g join tTrans t on t.fCompanyID = g.fCompanyID where t.fTransId = @p0 order by g.fGoodsTypeID", strID)
            };
        }

        /// <summary>
        /// 调单表头与调单上的运单；lstStationTo(到达站ID)、listDest(发往目的地)不为空时只取到达站、目的地在其中的运单
        /// </summary>
        public DataSet GetAllotRptData(string strID, List<string> lstStationTo, List<string> listDest)
        {
            // The header table is added first and the waybill table second.
            DataSet ds = new DataSet();
            ds.Tables.Add(Utility.Query("select * from tAllot where fAllotId = @p0", strID));
            // An empty list switches its filter off through cardinality(...) = 0. Neither list may
            // be null, and every station ID must parse as an integer, or int.Parse throws before
            // the query runs.
            ds.Tables.Add(Utility.Query(
                "select d.fID, d.fAllotId, d.fGoodID, d.fTransferPrice, d.fSendPrice, d.fGetPrice, d.fOtherPrice, d.fArrearPay, t.*, t.fTotalInsurance as fInsurance " +
                "from tAllotDetail d join tTrans t on t.fTransId = d.fTransId " +
                "where d.fAllotId = @p0 and (cardinality(@p1) = 0 or t.fStationTo = any(@p1)) and (cardinality(@p2) = 0 or t.fDestPlace = any(@p2)) order by d.fID",
                strID, lstStationTo.ConvertAll(int.Parse).ToArray(), listDest.ToArray()));
            return ds;
        }
    }
}
