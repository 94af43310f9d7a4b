/*
 * Checks the allot report window end to end: each test signs in with fresh rows, starts the
 * program with allot arguments through Open or Session.Run, and reads the plain text that the stub
 * viewer renders, one line of "field: value" pairs per row. Open counts the texts the Session has
 * recorded before the start and pumps messages until one more arrives, because the viewer renders
 * from a posted BeginInvoke. The expected values come from the rows TestEnv inserts: allot DB001
 * carries waybills YD001 and YD002, and DB002 carries only YD002. The tests share the signed-in
 * user, the files beside the assembly and the database, so they run one at a time.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using ProPrintMethods;
using Xunit;

namespace NORLERIO.Tests
{
    public class AllotReportTests
    {
        /// <summary>Opens the allot window as the start does and waits until its viewer shows the report.</summary>
        internal static Form Open(Session session, params string[] args)
        {
            // Pump gives up after 10 seconds without failing, so a render that never comes shows
            // up in the later assertions, not here.
            int renders = session.Texts.Count;
            session.Watch(Program.Start(args));
            TestEnv.Pump(() => session.Texts.Count > renders, 10);
            return session.Form;
        }

        private static string TotalsLine(string text)
        {
            // Gives "" when no line starts so, as for a company whose report has no totals row,
            // and SingleOrDefault throws when two lines do.
            return text.Split('\n').SingleOrDefault(l => l.StartsWith("fAllotId: 合计fAllotId")) ?? "";
        }

        [Fact]
        public void EachReportTypeShowsTheAllotOnItsOwnViewer()
        {
            TestEnv.SignIn();
            // SelfAllot and SelfAllot1 share the RVSelf viewer, and Single also checks that
            // exactly one viewer placed directly on the form is visible.
            var viewers = new Dictionary<string, string>
            {
                { "DefaultAllot", "reportViewer1" }, { "SelfAllot", "RVSelf" }, { "SelfAllot1", "RVSelf" }, { "SelfAllot2", "RVSelf1" }, { "AllotContract", "RVAllotContract" }
            };
            foreach (var type in viewers)
            {
                using (Session session = new Session())
                {
                    Form form = Open(session, "allot", "DB001", type.Key);
                    ReportViewer shown = TestEnv.Viewers(form).Single(v => v.Visible);
                    Assert.Equal(type.Value, shown.Name);
                    Assert.Contains("fAllotId: DB001  fCompanyID: 100746", shown.Text);
                    Assert.Contains("fCompanyName: 甲物流公司", shown.Text);
                    Assert.Contains("fTransId: YD001", shown.Text);
                    Assert.Contains("fTransId: YD002", shown.Text);
                    Assert.Contains("StationFromTel: 020-1  AllotTransferPrice: 壹仟元整  ChineseNowPayTransferPrice: 贰佰元整  ChineseCompanyArrearChauffeurMoney: 负伍拾元整", shown.Text);
                    // The goods field of YD001 holds name:package pairs split by '/', so the
                    // report lists the names and the packages as two separate fields.
                    Assert.Contains("fGoodsPack: 衣服 鞋", shown.Text);
                    Assert.Contains("fGoodsPackage: 纸箱 袋", shown.Text);
                    Assert.Contains("fRakeoffBalance: True", shown.Text);
                    // Closing disposes the window, so the next report type starts in a new one.
                    form.Close();
                    Assert.True(form.IsDisposed);
                }
            }
        }

        [Fact]
        public void PrintRefreshAndEscapeButtonsOfTheWindow()
        {
            TestEnv.SignIn();
            using (Session session = new Session { PrintDialogOk = false })
            {
                // The last two arguments filter by station id and destination: YD001 goes to
                // station 2 and to that city, YD002 to neither, so only YD001 is listed.
                Form form = Open(session, "allot", "DB001", "SelfAllot2", "2", "上海");
                Assert.Contains("fLineDest: 上海", session.Text);
                Assert.Contains("fTransId: YD001", session.Text);
                Assert.DoesNotContain("YD002", session.Text);

                ((Button)form.Controls.Find("btnPrint", true)[0]).PerformClick();
                // With PrintDialogOk false the Session cancels the print dialog, and it counts the
                // dialog all the same.
                Assert.Equal(1, session.PrintDialogs);

                int renders = session.Texts.Count;
                ((Button)form.Controls.Find("btnRefresh", true)[0]).PerformClick();
                TestEnv.Pump(() => session.Texts.Count > renders, 10);
                // Exactly one render: the refresh button must not cause a second one.
                Assert.Equal(renders + 1, session.Texts.Count);

                // 0x100 is the Windows key-down message, and passing Escape through
                // PreProcessMessage handles it as the keypress would.
                Message escape = Message.Create(form.Handle, 0x100, (System.IntPtr)Keys.Escape, System.IntPtr.Zero);
                form.PreProcessMessage(ref escape);
                TestEnv.Pump(() => form.IsDisposed, 10);
                Assert.True(form.IsDisposed);
            }
        }

        [Fact]
        public void StaticFormPrintsHidesAndPrintsTheNextAllot()
        {
            TestEnv.SignIn();
            using (Session session = new Session())
            {
                int before = TestEnv.PdfCount();
                // The print argument makes the window print and then hide instead of closing, and
                // Run returns once it is hidden.
                session.Run("allot", "DB001", "SelfAllot", "print");
                Assert.Equal(1, session.PrintDialogs);
                Assert.Contains("fAllotId: DB001", session.Text);
                // The accepted print dialog sends the pages to the PDF printer, so a new file in
                // the PDF folder shows that the print went out.
                Assert.True(TestEnv.WaitForPdf(before));
                frmAllotReport form = ClsPrintForm.StaticfrmAllotReport;
                Assert.False(form.Visible);
                Assert.False(form.IsDisposed);

                // With a saved setting for rAllot, the next print goes to the PDF printer without
                // a dialog, which is why PrintDialogs stays 1 below.
                TestEnv.SavePrintSetting("rAllot");
                before = TestEnv.PdfCount();
                // The hidden window is reused for another allot by setting StrID and calling
                // AllPrint.
                form.StrID = "DB002";
                form.AllPrint(false);
                TestEnv.Pump(() => !form.Visible);
                Assert.Contains("fAllotId: DB002", session.Text);
                Assert.True(TestEnv.WaitForPdf(before));
                Assert.Equal(1, session.PrintDialogs);
            }
        }

        [Fact]
        public void AllotDataKeepsTheWaybillsOfTheGivenStationsAndDestinations()
        {
            TestEnv.SignIn();
            PrintMethods methods = new PrintMethods();
            System.Func<List<string>, List<string>, string[]> waybills = (stations, dests) =>
                methods.GetAllotRptData("DB001", stations, dests).Tables[1].Rows.Cast<DataRow>().Select(r => (string)r["fTransId"]).ToArray();

            // Table 1 holds the waybills: empty lists keep every one, a station id keeps waybills
            // bound for that station, a destination keeps those going there, and the two together
            // must both match, which no waybill here does.
            Assert.Equal(new[] { "YD001", "YD002" }, waybills(new List<string>(), new List<string>()));
            Assert.Equal(new[] { "YD001" }, waybills(new List<string> { "2" }, new List<string>()));
            Assert.Equal(new[] { "YD002" }, waybills(new List<string>(), new List<string> { "南京" }));
            Assert.Empty(waybills(new List<string> { "2" }, new List<string> { "南京" }));

            // An unknown id still gives both tables, each empty.
            DataSet unknown = methods.GetAllotRptData("DB999", new List<string>(), new List<string>());
            Assert.Equal(2, unknown.Tables.Count);
            Assert.Equal(0, unknown.Tables[0].Rows.Count + unknown.Tables[1].Rows.Count);
        }

        [Fact]
        public void TotalsRowAndNamesFollowTheCompany()
        {
            using (Session session = new Session())
            {
                // SignIn inside the session disposes the window opened before it and reseeds the
                // rows, while the Session keeps recording for the next Open.
                TestEnv.SignIn(101765);
                string line = TotalsLine(Open(session, "allot", "DB001", "SelfAllot").Controls.Find("RVSelf", true)[0].Text);
                // Traced from the rows: 28 pieces is 3 + 25, and the transfer price 1000 is 600 +
                // 400 from tAllotDetail.
                Assert.Contains("fTransTab: 合计  fPieceNumber: 28", line);
                Assert.Contains("fTransferPrice: 1000  fSendPrice: 50  fReachPay: 300", line);
                // 2票 counts the two waybills of DB001.
                Assert.Contains("fGoodsNo: 2票  fMonthPay: 30", line);
                Assert.Contains("fNowPay: 1200  fReturnPay: 20", line);
                Assert.Contains("fGetGoodsMoney: 550", line);

                TestEnv.SignIn(102371);
                line = TotalsLine(Open(session, "allot", "DB001", "SelfAllot").Controls.Find("RVSelf", true)[0].Text);
                // Weight 90 is 10 + 80, and arrear pay 40 comes from the allot detail row of
                // YD002.
                Assert.Contains("fPieceNumber: 28  fWeight: 90  fGetPerson: 2票", line);
                Assert.Contains("fReturn: 否", line);
                Assert.Contains("fDestPlace: 合计", line);
                Assert.Contains("fArrearPay: 40", line);
                // For this company fPayGoodsMoney shows no value in its totals line.
                Assert.DoesNotContain("fPayGoodsMoney", line);

                TestEnv.SignIn(101759);
                line = TotalsLine(Open(session, "allot", "DB001", "SelfAllot").Controls.Find("RVSelf", true)[0].Text);
                // Volume 10.9 is 10.90 + 0, total freight 1500 is 1200 + 300, and the return count
                // 3 is 1 + 2.
                Assert.Contains("fTransTab: 合计  fPieceNumber: 28  fWeight: 90  fVolumn: 10.9", line);
                Assert.Contains("fGoodsPack: 2票", line);
                Assert.Contains("fTotalTransPrice: 1500", line);
                Assert.Contains("fReturnCount: 3", line);

                TestEnv.SignIn(102217);
                string text = Open(session, "allot", "DB001", "SelfAllot").Controls.Find("RVSelf", true)[0].Text;
                // Company 102217 has no totals line at all.
                Assert.Equal("", TotalsLine(text));
                Assert.Contains("fSendPerson: 张三丰收 ", text);
            }
        }
    }
}
