/*
 * Writes a DataTable of allotment waybills into a new .xls workbook at a path chosen through a
 * save dialog. The three public methods differ only in which labelled header strings they build;
 * all of them end in Export. Export lays out a title row, a header-info row and a column-caption
 * row, then one row per data row. Captions are looked up by column name in dicCaption, falling
 * back to the raw column name.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace NORLERIO.LBLL
{
    /// <summary>
    /// 调单导出为excel(.xls)：标题、表头信息、列名、数据行
    /// </summary>
    public class ExportExcel
    {
        /// <summary>
        /// Maps DataTable column names to the captions shown in the caption row; a column absent
        /// here keeps its own name, and A1 and A2 share one caption.
        /// </summary>
        private static readonly Dictionary<string, string> dicCaption = new Dictionary<string, string>
        {
            { "fGetPerson", "收货人" }, { "fGoodsPack", "货物名称" }, { "fGoodsPackage", "包装" }, { "fGoodsNo", "货号" },
            { "fDestPlace", "目的地" }, { "fGetPhone", "收货人电话" }, { "fReachPay", "到付" }, { "fNowPay", "现付" },
            { "fMonthPay", "月结" }, { "fOtherPrice", "其它费用" }, { "fRakeoff", "回扣" }, { "fGetPrice", "提货费" },
            { "fGetGoodsMoney", "代收货款" }, { "TransitCom", "中转公司" }, { "KG", "公斤" }, { "fRemark", "备注" },
            { "fSendPrice", "送货费" }, { "A1", "是否返单" }, { "A2", "是否返单" }, { "fTransTab", "运单号" },
            { "fPieceNumber", "件数" }, { "fWeight", "重量" }, { "fVolumn", "体积" }, { "fServiceMode", "服务方式" },
            { "fPayMode", "付款方式" }, { "fReturnCount", "回单份数" }, { "fTotalTransPrice", "总运费" }
        };

        /// <summary>
        /// 发货清单
        /// </summary>
        public void ExportToExcelGaldalioWhenSend(DataTable dt, string strTitle, string strLineSource, string strLineDest, string strAllotNum, string strCarNumber, string strCarType, string strChauffeurName, string strChauffeurTel, string strDate, string strUinName)
        {
            // Passes nine labelled header cells: source, destination, allotment number, car
            // number, car type, driver, driver phone, date and preparer. The title and allotment
            // number also name the sheet and the default file.
            Export(dt, strTitle, strAllotNum, "发站：" + strLineSource, "到站：" + strLineDest, "调单号：" + strAllotNum, "车号：" + strCarNumber, "车型：" + strCarType,
                "司机：" + strChauffeurName, "司机电话：" + strChauffeurTel, "日期：" + strDate, "制单：" + strUinName);
        }

        /// <summary>
        /// 中转清单
        /// </summary>
        public void ExportToExcelGaldalioWhenTransfer(DataTable dt, string strTitle, string strLineSource, string strLineDest, string strAllotNum, string strCarNumber, string strCarType, string strChauffeurName, string strChauffeurTel, string strDate, string strUinName)
        {
            // Identical to the send list except that the second header labels the destination as
            // the transfer station.
            Export(dt, strTitle, strAllotNum, "发站：" + strLineSource, "中转站：" + strLineDest, "调单号：" + strAllotNum, "车号：" + strCarNumber, "车型：" + strCarType,
                "司机：" + strChauffeurName, "司机电话：" + strChauffeurTel, "日期：" + strDate, "制单：" + strUinName);
        }

        public void ExportToExcelDradaTor(DataTable dt, string strTitle, string strLineSource, string strAllotNum, string strCarNumber, string strChauffeurName, string strChauffeurTel, string strDate, string strUinName)
        {
            // Passes seven header cells, with no destination or car type, so the header row is
            // shorter than in the other two exports.
            Export(dt, strTitle, strAllotNum, "发站：" + strLineSource, "调单号：" + strAllotNum, "车号：" + strCarNumber,
                "司机：" + strChauffeurName, "司机电话：" + strChauffeurTel, "日期：" + strDate, "制单：" + strUinName);
        }

        private void Export(DataTable dt, string strTitle, string strAllotNum, params string[] strHeaders)
        {
            // The suggested file name joins title and allotment number; title "List" and number
            // "A12" give "ListA12.xls".
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Excel文件(*.xls)|*.xls", FileName = strTitle + strAllotNum + ".xls" })
            {
                // Cancelling the dialog returns before any workbook is built, so nothing is
                // written.
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                HSSFWorkbook workbook = new HSSFWorkbook();
                ISheet sheet = workbook.CreateSheet(strTitle);
                sheet.CreateRow(0).CreateCell(0).SetCellValue(strTitle);
                IRow row = sheet.CreateRow(1);
                for (int i = 0; i < strHeaders.Length; i++)
                {
                    // Header strings fill row 1 from column 0, one per cell, independent of how
                    // many data columns there are.
                    row.CreateCell(i).SetCellValue(strHeaders[i]);
                }
                row = sheet.CreateRow(2);
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    string strCaption;
                    // Row 2 holds the captions in DataTable column order, so column i of every
                    // data row lines up with caption i.
                    row.CreateCell(i).SetCellValue(dicCaption.TryGetValue(dt.Columns[i].ColumnName, out strCaption) ? strCaption : dt.Columns[i].ColumnName);
                }
                for (int r = 0; r < dt.Rows.Count; r++)
                {
                    // Data starts at sheet row 3: DataTable row r goes to sheet row r + 3.
                    row = sheet.CreateRow(r + 3);
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        // Every value is written as text through ToString, so numbers and dates
                        // lose their cell types and DBNull becomes an empty cell.
                        row.CreateCell(i).SetCellValue(dt.Rows[r][i].ToString());
                    }
                }
                // FileMode.Create overwrites an existing file at the chosen path, and the workbook
                // is written only after all rows are built.
                using (FileStream fs = new FileStream(dialog.FileName, FileMode.Create))
                {
                    workbook.Write(fs);
                }
            }
        }
    }
}
