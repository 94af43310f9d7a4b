/*
 * Checks the export button of the allot window. Export signs in as a company, opens the window,
 * clicks the button and answers the save dialog through Session.OtherDialog, then reads the first
 * sheet of the saved .xls with NPOI. Each test compares whole rows: row 0 is the title, row 1 the
 * header fields, row 2 the column names, rows 3 and 4 the waybills YD001 and YD002, and row 5 the
 * totals.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace NORLERIO.Tests
{
    public class ExportExcelTests
    {
        /// <summary>Opens the allot window, clicks 导出excel and saves into the temp folder; the sheet, or null when no dialog came.</summary>
        private static ISheet Export(int company, string type)
        {
            TestEnv.SignIn(company);
            string saved = null;
            using (Session session = new Session())
            {
                session.OtherDialog = dialog =>
                {
                    // The save dialog is found by its file name box, whose default name ends in
                    // .xls. Prefixing the temp folder saves the file there, and deleting any older
                    // file first keeps a file left from an earlier run from passing the test.
                    ComboBox name = dialog.Controls.OfType<ComboBox>().First(c => c.Text.EndsWith(".xls"));
                    saved = name.Text = Path.Combine(TestEnv.TempDir, name.Text);
                    File.Delete(saved);
                    ((Button)dialog.AcceptButton).PerformClick();
                };
                Form form = AllotReportTests.Open(session, "allot", "DB001", type);
                Button button = (Button)form.Controls.Find("btnOutExcel", true)[0];
                Assert.True(button.Visible);
                button.PerformClick();
                form.Close();
            }
            // saved stays null when the session met no modal dialog other than a message box,
            // print dialog or preview, which is how a report type without an export shows up.
            if (saved == null)
            {
                return null;
            }
            using (FileStream file = File.OpenRead(saved))
            {
                return new HSSFWorkbook(file).GetSheetAt(0);
            }
        }

        private static string[] Row(ISheet sheet, int row)
        {
            // Cells lists only the cells the row defines, and StringCellValue reads text cells, so
            // the expected arrays take every exported value, numbers included, as text.
            return sheet.GetRow(row).Cells.Select(c => c.StringCellValue).ToArray();
        }

        [Fact]
        public void SendListOf100746HasHeaderRowsAndTotals()
        {
            ISheet sheet = Export(100746, "SelfAllot");

            Assert.Equal("甲物流公司出货清单", Row(sheet, 0)[0]);
            Assert.Equal(new[] { "发站：广州", "到站：上海", "调单号：DB-1", "车号：粤A1", "车型：厢车", "司机：陈师傅", "司机电话：136-1", "日期：2026年12月1日", "制单：tester" }, Row(sheet, 1));
            Assert.Equal(new[] { "收货人", "货物名称", "包装", "货号", "目的地", "收货人电话", "到付", "现付", "月结", "其它费用", "回扣", "提货费", "代收货款", "中转公司", "公斤", "备注", "送货费" }, Row(sheet, 2));
            Assert.Equal(new[] { "李四", "衣服 鞋", "纸箱 袋", "", "上海", "021-2222", "", "1200", "", "", "", "", "550", "", "", "", "50" }, Row(sheet, 3));
            Assert.Equal(new[] { "赵六", "冰箱", "", "", "南京", "137-2", "300", "40", "50", "", "", "", "", "", "", "", "" }, Row(sheet, 4));
            // The totals 300, 1240 and 550 are 0 + 300, 1200 + 40 and 550 + empty from rows 3 and
            // 4.
            Assert.Equal(new[] { "合计", "", "", "", "", "", "300", "1240", "50", "0", "0", "0", "550", "", "", "", "50" }, Row(sheet, 5));
            // No row follows the totals.
            Assert.Null(sheet.GetRow(6));
        }

        [Fact]
        public void TransferListOf100746HasTheReturnColumns()
        {
            ISheet sheet = Export(100746, "SelfAllot2");

            Assert.Equal("中转站：上海", Row(sheet, 1)[1]);
            // From column 13 on, the transfer list replaces the last four columns of the send list
            // with seven of its own.
            Assert.Equal(new[] { "是否返单", "是否返单", "B1", "B2", "C1", "C2", "备注" }, Row(sheet, 2).Skip(13));
            Assert.Equal(new[] { "合计", "", "", "", "", "", "300", "1240", "50", "0", "0", "0", "550" }, Row(sheet, 5).Take(13));
        }

        [Fact]
        public void DefaultListOf100746ExportsNothing()
        {
            // This report type raises no save dialog, so Export gives null.
            Assert.Null(Export(100746, "DefaultAllot"));
        }

        [Fact]
        public void ListOf101759CarriesItsTotalsRow()
        {
            ISheet sheet = Export(101759, "SelfAllot");

            Assert.Equal("乙物流公司出货清单", Row(sheet, 0)[0]);
            Assert.Equal(new[] { "发站：广州", "调单号：DB-1", "车号：粤A1", "司机：陈师傅", "司机电话：136-1", "日期：2026年12月1日", "制单：tester" }, Row(sheet, 1));
            Assert.Equal(new[] { "运单号", "货物名称", "件数", "重量", "体积", "目的地", "收货人", "收货人电话", "服务方式", "付款方式", "回单份数", "总运费", "备注" }, Row(sheet, 2));
            Assert.Equal(new[] { "T002", "冰箱", "25", "80", "", "南京", "赵六", "137-2", "", "到付", "2", "300", "" }, Row(sheet, 4));
            // Totals of the two waybills: 28 = 3 + 25, 90 = 10 + 80, 3 = 1 + 2 and 1500 = 1200 +
            // 300, while 2票 counts them.
            Assert.Equal(new[] { "合计", "2票", "28", "90", "10.9", "", "", "", "", "", "3", "1500", "" }, Row(sheet, 5));
        }
    }
}
