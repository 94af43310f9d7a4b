/*
 * Prepares each test and stands in for the user. SignIn disposes the forms left open, reloads the
 * test rows into PostgreSQL, writes Config.xml, LocalReport.xml and MyPrint.xml beside the test
 * assembly with encrypted templates in the temp folder, and then runs the program's sign-in. A
 * Session answers each modal form once from a Windows Forms timer, which ticks whenever a message
 * loop runs, including a modal dialog's own, and it records each non-empty text the window's
 * viewers show. Pump runs the message loop from the test thread until a condition holds or time
 * runs out. All of this is shared static state, so the assembly turns off parallel tests.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Reporting.WinForms;
using Npgsql;
using NORLERIO.LBLL;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NORLERIO.Tests
{
    /// <summary>
    /// Settings beside the test assembly, the test rows on the PostgreSQL server that .ci/run starts,
    /// and running the program's start with its modal dialogs answered from a timer.
    /// </summary>
    internal static class TestEnv
    {
        internal const string Online = "Host=localhost;Port=5432;Database=norlerio;Username=norlerio;Password=norlerio;Timeout=3";
        /// <summary>
        /// Port 1 has no server, so a connection fails within the 3 second timeout and the program
        /// signs in offline.
        /// </summary>
        internal const string Offline = "Host=localhost;Port=1;Database=norlerio;Username=norlerio;Password=norlerio;Timeout=3";
        internal static readonly string TempDir = Path.Combine(Path.GetTempPath(), "norlerio-tests");
        /// <summary>
        /// Falls back to /root when HOME is unset, and PdfCount counts the *.pdf files here.
        /// </summary>
        internal static readonly string PdfDir = Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? "/root", "PDF");

        private const string Rows = @"
truncate tb_Company, tb_Station, tb_Line, tb_LineCity, tb_GoodsType, tTrans, tTransDetail, tAllot, tAllotDetail restart identity;
insert into tb_Company (fName, fAddress, fCompanyID, fPhone, fTransitAgreement, fCreateEE, fIsTransPrintShowCount) values
  ('甲物流公司', '广州市白云区1号', 100746, '020-1234567', '协议A', 'jwl', false);
insert into tb_Station (fCompanyID, fName, fAddress, fPhone, fMobile, fPrintName) values
  (100746, '广州', '广州地址', '020-1', '138-1', '广州站'), (100746, '上海', '上海地址', '021-2', '138-2', '上海站'),
  (100746, '南京', '南京地址', '025-3', '138-3', '南京站');
insert into tb_Line (fStationID, fIsSelf, fName, fPhone, fMobile, fAddress) values
  (1, true, '自有专线', 'L1-tel', 'L1-mob', 'L1-addr'), (1, false, '外包专线', 'L2-tel', 'L2-mob', 'L2-addr');
insert into tb_LineCity (fLineID, fCityName, fAddress, fPhone, fMobile, fStationID) values
  (1, '上海', '自有上海地址', 'C1-tel', 'C1-mob', 2), (2, '上海', '外包上海地址', 'C2-tel', 'C2-mob', 3),
  (2, '苏州', '外包苏州地址', 'C3-tel', 'C3-mob', 3);
insert into tb_GoodsType (fCompanyID, fName) values (100746, '服装'), (100746, '电器');
insert into tTrans (fTransId, fCompanyID, fStationFrom, fStationTo, fTransTab, fSourcePlace, fDestPlace, fSendPerson, fGetPerson,
  fGetPhone, fGetMobile, fPayMode, fGoodsPack, fPieceNumber, fWeight, fVolumn, fTotalTransPrice, fNowPay, fReachPay, fReturnPay,
  fMonthPay, fGetGoodsMoney, fPayGoodsMoney, fReturnCount, fRakeoffBalance) values
  ('YD001', 100746, 1, 2, 'T001', '广州', '上海', '张三丰收货', '李四', '021-2222', '137-1', '现付', '衣服:纸箱/鞋:袋', 3, 10.00, 10.90,
   1200.00, 1200.00, 0, 0, 0, 550.00, 0, 1, '已付'),
  ('YD002', 100746, 1, 3, 'T002', '广州', '南京', '王五', '赵六', '', '137-2', '到付', '冰箱', 25, 80.00, 0, 300.00, 0, 300.00, 20.00,
   30.00, 0, 0, 2, '未付');
insert into tTransDetail (fTransId, fGoodName, fGoodPackage, fGoodPiece, fGoodWeight, fUnit, fFreightPrice) values
  ('YD001', '衣服', '纸箱', 2, 1.5, '吨', 1000.00), ('YD001', '鞋', '袋', 1, 20.50, '公斤', 200.00);
insert into tAllot (fAllotId, fCompanyID, fAllotNum, fLineSource, fLineDest, fCarType, fCarNumber, fChauffeurName, fChauffeurTel,
  fStartDate, fTransferPrice, fNowPay) values
  ('DB001', 100746, 'DB-1', '广州', '上海', '厢车', '粤A1', '陈师傅', '136-1', '2026-12-01', 1000.00, 200.00),
  ('DB002', 100746, 'DB-2', '广州', '南京', '厢车', '粤A2', '林师傅', '136-2', '2026-12-02', 0, 0);
insert into tAllotDetail (fAllotId, fTransId, fTransferPrice, fSendPrice, fArrearPay) values
  ('DB001', 'YD001', 600.00, 50.00, 0), ('DB001', 'YD002', 400.00, 0, 40.00), ('DB002', 'YD002', 0, 0, 0);";

        private static string AppFile(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
        }

        /// <summary>
        /// Fresh test rows and settings (every module has a template, no saved print setting), then the start's sign-in.
        /// </summary>
        internal static void SignIn(int companyId = 100746, bool online = true, string tagMax = "")
        {
            // OpenForms is copied first because disposing a form takes it out of that collection;
            // this also drops windows that an earlier test left open or hidden.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                form.Dispose();
            }
            Sql(Rows);
            new XElement("Config", new XElement("ConnectionString", online ? Online : Offline), new XElement("CompanyID", companyId),
                new XElement("UinName", "tester"), new XElement("BusinessSpot", "白云营业部"), new XElement("TagPrintTitle", "甲物流"),
                new XElement("PrintTagMaxNum", tagMax)).Save(AppFile("Config.xml"));
            // The data set names take the form prefix_table. The stub LocalReport matches each one
            // to the data source of the same name, and for a BindingSource over a whole DataSet it
            // reads the table named after the underscore.
            string trans = Template("rTrans", "dsTrans_tTrans", "dsTrans_tTransDetail", "dsTrans_dtElse", "dsTrans_tb_GoodsType");
            string tag = Template("rTag", "dsTrans_tTrans", "dsTrans_tTag");
            string allot = Template("rAllot", "dsAllot_tAllot", "dsAllot_tTrans", "dsAllot_dtElse");
            // Each print module maps to one template path: the three waybill modules share one
            // template, and the five allot report types share another.
            new XElement("LocalReport", new XElement("DefaultAllPrint", trans), new XElement("SelfAllPrint", trans), new XElement("TPrint", trans),
                new XElement("TagPrint", tag), new XElement("DefaultAllotPrint", allot), new XElement("SelfAllotPrint", allot),
                new XElement("SelfAllotPrint1", allot), new XElement("SelfAllotPrint2", allot), new XElement("AllotContract", allot)).Save(AppFile("LocalReport.xml"));
            // An empty MyPrint.xml holds no saved print setting, and the tests expect the first
            // print to show a dialog.
            new XElement("MyPrint").Save(AppFile("MyPrint.xml"));
            // The file and the in-memory Utility.dsUser are both cleared, so nothing of an earlier
            // user is left when Program.SignIn runs.
            File.Delete(AppFile("dsUser.xml"));
            Utility.dsUser.Clear();
            Program.SignIn();
        }

        internal static void Sql(string sql, params object[] values)
        {
            using (NpgsqlConnection conn = new NpgsqlConnection(Online))
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn))
            {
                for (int i = 0; i < values.Length; i++)
                {
                    // The values bind by position to the parameters p0, p1 and so on named in the
                    // SQL.
                    cmd.Parameters.AddWithValue("p" + i, values[i]);
                }
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>An encrypted template naming these data sets, stored as the program reads it.</summary>
        internal static string Template(string name, params string[] dataSets)
        {
            // The definition holds only the DataSet names, which is all the stub LocalReport reads
            // from it.
            string rdlc = new XElement("Report", new XElement("DataSets", dataSets.Select(d => new XElement("DataSet", new XAttribute("Name", d))))).ToString();
            // The UTF-8 bytes of strKey are the 3DES key and their first 8 bytes are the IV; a key
            // that is not 16 or 24 bytes long makes CreateEncryptor throw.
            byte[] key = Encoding.UTF8.GetBytes(NORLERIO.LBLL.TripleDES.strKey);
            using (TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider())
            using (ICryptoTransform encryptor = des.CreateEncryptor(key, key.Take(8).ToArray()))
            {
                byte[] data = Encoding.UTF8.GetBytes(rdlc);
                Directory.CreateDirectory(TempDir);
                string path = Path.Combine(TempDir, name + ".rdlc");
                // Writes the ciphertext as Base64, made in the provider's default CBC mode with
                // PKCS7 padding, and overwrites the file on each call.
                File.WriteAllText(path, Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length)));
                return path;
            }
        }

        internal static void SetModule(string module, string path)
        {
            XElement root = XElement.Load(AppFile("LocalReport.xml"));
            // SetElementValue adds the module element when it is missing and removes it when path
            // is null.
            root.SetElementValue(module, path);
            root.Save(AppFile("LocalReport.xml"));
        }

        /// <summary>A saved print setting for the template to the CUPS-PDF printer.</summary>
        internal static void SavePrintSetting(string name)
        {
            XElement root = XElement.Load(AppFile("MyPrint.xml"));
            // Sets margins of 40 on each side for the printer named PDF; the allot test saves this
            // for rAllot so that the next print skips the dialog.
            root.Add(new XElement("Report", new XAttribute("Name", name), new XAttribute("Printer", "PDF"), new XAttribute("Width", 827),
                new XAttribute("Height", 1169), new XAttribute("Left", 40), new XAttribute("Right", 40), new XAttribute("Top", 40), new XAttribute("Bottom", 40)));
            root.Save(AppFile("MyPrint.xml"));
        }

        internal static void Pump(Func<bool> until, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            // Returns on timeout without failing, so callers check the condition again. Each pass
            // handles pending messages, BeginInvoke calls and timer ticks included, then sleeps 20
            // ms.
            while (!until() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        internal static int PdfCount()
        {
            // Gives 0 while the folder does not exist yet.
            return Directory.Exists(PdfDir) ? Directory.GetFiles(PdfDir, "*.pdf").Length : 0;
        }

        /// <summary>Waits for CUPS-PDF to write the next PDF; true when it did.</summary>
        internal static bool WaitForPdf(int before)
        {
            Pump(() => PdfCount() > before, 40);
            // Counts again after the wait, so a timeout gives false.
            return PdfCount() > before;
        }

        internal static IEnumerable<ReportViewer> Viewers(Control control)
        {
            // Only direct children are returned, so a viewer inside a panel is not found; the
            // other lookups use Controls.Find instead.
            foreach (Control child in control.Controls)
            {
                if (child is ReportViewer)
                {
                    yield return (ReportViewer)child;
                }
            }
        }
    }

    /// <summary>
    /// Records what the windows' viewers show and answers the modal dialogs: a message box is read
    /// and confirmed, a print dialog is confirmed (or cancelled), a print preview is closed.
    /// </summary>
    internal sealed class Session : IDisposable
    {
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread whenever a message loop runs, so it can
        /// answer a modal dialog while the test thread is inside ShowDialog.
        /// </summary>
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 150 };
        /// <summary>
        /// Holds the forms already answered: Add returns false for these, so each modal form is
        /// handled once even if it stays open across several ticks.
        /// </summary>
        private readonly HashSet<Form> answered = new HashSet<Form>();
        internal readonly List<string> Messages = new List<string>();
        internal readonly List<string> Texts = new List<string>();
        internal int PrintDialogs;
        internal int Previews;
        internal bool PrintDialogOk = true;
        internal Action<Form> OtherDialog;
        internal Form Form;

        internal Session()
        {
            timer.Tick += delegate
            {
                // ToList finishes the scan before any answer, since closing a dialog changes
                // OpenForms.
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && answered.Add(f)).ToList())
                {
                    Answer(dialog);
                }
            };
            timer.Start();
        }

        private void Answer(Form dialog)
        {
            // A form with a private msgbox_text field is taken as a message box, so its text is
            // recorded and its accept button clicked.
            FieldInfo message = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            if (message != null)
            {
                Messages.Add((string)message.GetValue(dialog));
                ((Button)dialog.AcceptButton).PerformClick();
            }
            else if (dialog is PrintPreviewDialog)
            {
                Previews++;
                dialog.Close();
            }
            else if (dialog.Text == "Print")
            {
                // The print dialog is known by its title, and it is counted whether it is
                // confirmed or cancelled.
                PrintDialogs++;
                ((Button)(PrintDialogOk ? dialog.AcceptButton : dialog.CancelButton)).PerformClick();
            }
            else
            {
                // Any other modal form, such as a save dialog, goes to OtherDialog, which must
                // then be set.
                OtherDialog(dialog);
            }
        }

        /// <summary>The last text a viewer of the window showed.</summary>
        internal string Text
        {
            get { return Texts.LastOrDefault() ?? ""; }
        }

        internal void Watch(Form form)
        {
            Form = form;
            foreach (ReportViewer viewer in TestEnv.Viewers(form))
            {
                ReportViewer v = viewer;
                // Empty texts are skipped, so a cleared viewer adds nothing and Texts.Count counts
                // renders.
                v.TextChanged += delegate { if (v.Text != "") Texts.Add(v.Text); };
            }
        }

        /// <summary>Starts the program as the command line would and pumps until its window hides or closes.</summary>
        internal Session Run(params string[] args)
        {
            Watch(Program.Start(args));
            // Waits up to 30 seconds for a window that either closes or hides after printing.
            TestEnv.Pump(() => Form.IsDisposed || !Form.Visible);
            return this;
        }

        public void Dispose()
        {
            // Only the timer is disposed here; the windows stay until the next SignIn disposes
            // them.
            timer.Dispose();
        }
    }
}
