/*
 * Exercises waybill printing end to end through Session, which runs the program with argument
 * lists ("trans", a waybill id, a print kind, and optional extra values) and exposes the rendered
 * report text, dialog and preview counters, and shown messages. Each test signs in through TestEnv
 * first, and some then write the offline XML cache. The tests assert on field lines in the text
 * and on the MyPrint.xml count file. WriteCache must follow TestEnv.SignIn, because it saves
 * dsUser.xml, clears Utility.dsUser and then calls Program.SignIn again.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using NORLERIO.LBLL;
using Xunit;

namespace NORLERIO.Tests
{
    public class TransPrintTests
    {
        /// <summary>The offline cache: YDL01 with a piece count and a detail row, YDL02 without either.</summary>
        private static void WriteCache()
        {
            // The cache is saved as dsUser.xml beside the test binaries, where the first two tests
            // look for YDL01 and YDL02.
            new XElement("dsUser",
                new XElement("tTrans", new XElement("fTransId", "YDL01"), new XElement("fSendPerson", "离线发货人"), new XElement("fPieceNumber", "6"),
                    new XElement("fTotalTransPrice", "88.50")),
                new XElement("tTransDetail", new XElement("fTransId", "YDL01"), new XElement("fGoodName", "手机")),
                new XElement("tTrans", new XElement("fTransId", "YDL02"), new XElement("fSendPerson", "别的运单")))
                .Save(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dsUser.xml"));
            // Clearing the in-memory dataset before signing in again keeps rows left by an earlier
            // test from mixing with the file just written.
            Utility.dsUser.Clear();
            Program.SignIn();
        }

        private static string Print(params string[] args)
        {
            // Each call gets its own session, disposed after the run, so counters and text never
            // carry over between prints; the text still comes back even though PrintDialogOk is
            // false.
            using (Session session = new Session { PrintDialogOk = false })
            {
                return session.Run(args).Text;
            }
        }

        [Fact]
        public void OfflineWaybillIsFoundInCacheAndPrinted()
        {
            TestEnv.SignIn(online: false, tagMax: "3");
            WriteCache();

            string text = Print("trans", "YDL01", "all");

            Assert.Contains("fTransId: YDL01", text);
            Assert.Contains("fSendPerson: 离线发货人", text);
            Assert.Contains("fGoodName: 手机", text);
            // The cached fTotalTransPrice 88.50 must come out as the uppercase amount 捌拾捌元伍角.
            Assert.Contains("fChineseNumber: 捌拾捌元伍角", text);
            // YDL02 sits in the same cache, but only the requested waybill's rows may reach the
            // report.
            Assert.DoesNotContain("YDL02", text);
            Assert.Equal(3, Regex.Matches(Print("trans", "YDL01", "tag"), "tTagName: s  fTagPrintName: 甲物流").Count);
            Assert.Contains("fSendPerson: 别的运单", Print("trans", "YDL02", "all"));
        }

        [Fact]
        public void OnlineWaybillPrintsWithDetailsGoodsTypesAndTrimmedAmounts()
        {
            TestEnv.SignIn();
            WriteCache();

            string text = Print("trans", "YD001", "all");

            Assert.Contains("fTransId: YD001", text);
            Assert.Contains("fGoodName: 衣服", text);
            Assert.Contains("fName: 服装", text);
            Assert.Contains("fName: 电器", text);
            Assert.Contains("fCompanyName: 甲物流公司", text);
            Assert.Contains("CreateEE: jwl  HallAddress: www.jwl.portal.example", text);
            Assert.Contains("fChineseNumber: 壹仟贰佰元整", text);
            // Expected numbers carry no trailing zeros (10, 10.9, 20.5), and fReachPay must not
            // appear at all.
            Assert.Contains("fWeight: 10  fVolumn: 10.9", text);
            Assert.DoesNotContain("fReachPay", text);
            Assert.Contains("fGoodWeight: 1500  fUnit: 公斤", text);
            Assert.Contains("fGoodWeight: 20.5  fUnit: 公斤", text);

            Assert.Contains("fTransId: YDL01", Print("trans", "YDL01", "all"));

            // the server stops answering after the sign-in
            string config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config.xml");
            XElement settings = XElement.Load(config);
            settings.SetElementValue("ConnectionString", TestEnv.Offline);
            settings.Save(config);
            Assert.Contains("fSendPerson: 离线发货人", Print("trans", "YDL01", "all"));
        }

        [Fact]
        public void StationAndRouteContactsFollowTheDestination()
        {
            TestEnv.SignIn();

            // The extra arguments "1" and a destination city choose the destination; 上海, 苏州 and 北京
            // give the own, outsourced and no-match cases the variables are named after.
            string own = Print("trans", "YD001", "all", "1", "上海");
            Assert.Contains("StationFromAddress: 广州地址  StationFromTel: 020-1  StationFromMobile: 138-1  StationFromPrintName: 广州站", own);
            Assert.Contains("DestAddress: 自有上海地址  DestTel: C1-tel  DestMobile: C1-mob", own);
            Assert.Contains("DestAsStationName: 上海  DestAsStationAddress: 上海地址", own);
            Assert.Contains("StationToName: 上海  StationToAddress: 上海地址  StationToTel: 021-2", own);
            Assert.Contains("SelfOrDefinitRouteName: 自有专线  SelfOrDefinitRouteTel: L1-tel  SelfOrDefinitRouteMobile: L1-mob  SelfOrDefinitRouteAddress: L1-addr", own);

            string outsourced = Print("trans", "YD001", "all", "1", "苏州");
            Assert.Contains("DestAddress: 外包苏州地址  DestTel: C3-tel", outsourced);
            Assert.Contains("StationToName: 南京", outsourced);
            Assert.Contains("SelfOrDefinitRouteName: 外包专线", outsourced);
            Assert.DoesNotContain("DestAsStation", outsourced);

            string none = Print("trans", "YD001", "all", "1", "北京");
            Assert.Contains("StationFromAddress: 广州地址", none);
            // Only the text from the [dsTrans_dtElse] marker onward is searched, so "Dest"
            // appearing in earlier sections does not count.
            Assert.DoesNotContain("Dest", none.Substring(none.IndexOf("[dsTrans_dtElse]")));
            Assert.DoesNotContain("StationTo", none);
            Assert.DoesNotContain("SelfOrDefinitRoute", none);
        }

        [Fact]
        public void SavedSettingPrintsAndCountsEachWaybill()
        {
            TestEnv.SignIn();
            // The company flag is set before Program.SignIn runs, and a saved rTrans setting lets
            // the runs below print without a dialog.
            TestEnv.Sql("update tb_Company set fIsTransPrintShowCount = true");
            Program.SignIn();
            TestEnv.SavePrintSetting("rTrans");

            using (Session session = new Session())
            {
                int before = TestEnv.PdfCount();
                session.Run("trans", "YD001", "all");
                // WaitForPdf compares against the PDF count taken just before the first run.
                Assert.True(TestEnv.WaitForPdf(before));
                session.Run("trans", "YD001", "all");
                session.Run("trans", "YD002", "self");
                Assert.Equal(0, session.PrintDialogs);
            }
            XElement counts = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MyPrint.xml"));
            // YD001 printed twice with "all" gives Count 2, and YD002 printed once with "self"
            // gives Count 1; both carry Type 0.
            Assert.Equal(new[] { "YD001:0:2", "YD002:0:1" }, counts.Elements("PrintCount").Select(e => e.Attribute("ID").Value + ":" + e.Attribute("Type").Value + ":" + e.Attribute("Count").Value));
        }

        [Fact]
        public void PreviewShowsThePagesInsteadOfPrinting()
        {
            TestEnv.SignIn();
            TestEnv.SavePrintSetting("rTrans");

            using (Session session = new Session())
            {
                Assert.Contains("fTransId: YD001", session.Run("trans", "YD001", "self", "preview").Text);
                Assert.Equal(1, session.Previews);
                // A preview shows the waybill but must not add a PrintCount entry.
                Assert.DoesNotContain("PrintCount", session.Text);
            }
        }

        [Fact]
        public void WithoutSavedSettingThePrintDialogPrints()
        {
            TestEnv.SignIn();

            using (Session session = new Session())
            {
                int before = TestEnv.PdfCount();
                session.Run("trans", "YD001", "t");
                // With no saved setting, the dialog opens exactly once and printing still produces
                // a PDF.
                Assert.Equal(1, session.PrintDialogs);
                Assert.True(TestEnv.WaitForPdf(before));
                Assert.Contains("fTransId: YD001", session.Text);
            }
        }

        [Fact]
        public void TagPrintGivesOneLabelPerPieceUpToTheMaximum()
        {
            TestEnv.SignIn();
            Func<string, int> labels = text => Regex.Matches(text, "tTagName: s  fTagPrintName: 甲物流").Count;

            Assert.Equal(3, labels(Print("trans", "YD001", "tag")));
            Assert.Equal(20, labels(Print("trans", "YD002", "tag")));

            TestEnv.SignIn(tagMax: "2");
            Assert.Equal(2, labels(Print("trans", "YD001", "tag")));
        }

        [Fact]
        public void MissingTemplateFileOrWaybillShowsMessageAndPrintsNothing()
        {
            TestEnv.SignIn();
            // The template path for DefaultAllPrint is pointed at a file that does not exist.
            TestEnv.SetModule("DefaultAllPrint", "/nonexistent/rTrans.rdlc");

            using (Session session = new Session())
            {
                session.Watch(Program.Start(new[] { "trans", "YD001", "all" }));
                // The predicate is never true, so pumping runs until its limit of 2 and lets the
                // started run finish before the asserts.
                TestEnv.Pump(() => false, 2);
                Assert.Equal(new[] { "默认托运单的报表缺失！" }, session.Messages);
                Assert.True(session.Form.Visible);
                Assert.Empty(session.Texts);

                // YD999 has no data, so the tag print must fail with the missing-waybill message,
                // and the form stays visible.
                session.Watch(Program.Start(new[] { "trans", "YD999", "tag" }));
                TestEnv.Pump(() => false, 2);
                Assert.Equal("找不到运单数据，打印失败！", session.Messages.Last());
                Assert.True(session.Form.Visible);
                Assert.Empty(session.Texts);
            }
        }

        [Fact]
        public void StaticFormHidesAndPrintsTheNextWaybillOrThePassedInOne()
        {
            TestEnv.SignIn();

            using (Session session = new Session { PrintDialogOk = false })
            {
                session.Run("trans", "YD001", "all");
                // After a run, the static report form is kept hidden rather than disposed, so it
                // can be reused.
                frmTransReport form = ClsPrintForm.StaticfrmTransReport;
                Assert.False(form.IsDisposed);
                Assert.False(form.Visible);

                form.StrID = "YD002";
                form.AllPrint(false);
                // Each AllPrint(false) call is followed by pumping until the form hides again,
                // before its text is checked.
                TestEnv.Pump(() => !form.Visible);
                Assert.Contains("fTransId: YD002", session.Text);

                form.StrID = "YD001";
                // A DsYD holding one empty table still leads to YD001 being printed from StrID.
                form.DsYD = new DataSet();
                form.DsYD.Tables.Add();
                form.AllPrint(false);
                TestEnv.Pump(() => !form.Visible);
                Assert.Contains("fTransId: YD001", session.Text);

                DataSet passedIn = new DataSet();
                // Data passed in through DsYD is printed as given, shown by the changed sender,
                // while station fields such as StationToName still appear.
                passedIn.Tables.AddRange(new ProPrintMethods.PrintMethods().GetTransReport("YD001"));
                passedIn.Tables[0].Rows[0]["fSendPerson"] = "传入的发货人";
                form.DsYD = passedIn;
                form.AllPrint(false);
                TestEnv.Pump(() => !form.Visible);
                Assert.Contains("fSendPerson: 传入的发货人", session.Text);
                Assert.Contains("StationToName: 上海", session.Text);
            }
        }

        [Fact]
        public void PerPlaceAmountsOnlyForListedCompanies()
        {
            TestEnv.SignIn();
            string listed = Print("trans", "YD001", "all");
            // A total of 1200 splits into places 零 壹 贰 零 零 (wan to ge), and the goods-collection
            // amount 550 splits into 零 零 伍 伍 零.
            Assert.Contains("TotalWan: 零  TotalQian: 壹  TotalBai: 贰  TotalShi: 零  TotalGe: 零", listed);
            Assert.Contains("GetGoodsMoneyWan: 零  GetGoodsMoneyQian: 零  GetGoodsMoneyBai: 伍  GetGoodsMoneyShi: 伍  GetGoodsMoneyGe: 零", listed);

            // Company 102217 gets only the goods-collection place fields, with no Total or
            // PayGoodsMoney fields, and company 100001 gets none.
            TestEnv.SignIn(102217);
            string goodsOnly = Print("trans", "YD001", "all");
            Assert.DoesNotContain("Total", goodsOnly.Substring(goodsOnly.IndexOf("[dsTrans_dtElse]")));
            Assert.Contains("GetGoodsMoneyBai: 伍", goodsOnly);
            Assert.DoesNotContain("PayGoodsMoneyWan", goodsOnly);

            TestEnv.SignIn(100001);
            string other = Print("trans", "YD001", "all");
            Assert.DoesNotContain("TotalQian", other);
            Assert.DoesNotContain("GetGoodsMoneyBai", other);
        }
    }
}
