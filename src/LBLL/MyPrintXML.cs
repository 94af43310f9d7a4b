/*
 * Prints a LocalReport using printer, paper and margin settings stored per report name in
 * MyPrint.xml, and can keep a per-waybill print counter in the same file. Both public print paths
 * find the Report element by name and hand it to Print. Print renders the report to PNG page
 * images sized to the printable area. It then draws one image per printed page, either to the
 * printer or into a preview dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Reporting.WinForms;

namespace NORLERIO.LBLL
{
    /// <summary>
    /// 自定义打印设置(MyPrint.xml)：每个报表名一个 Report 元素(打印机、纸张宽高与边距为百分之一英寸、是否横向)，
    /// 每张运单每种打印一个 PrintCount 元素(已打印次数)
    /// </summary>
    public static class MyPrintXML
    {
        /// <summary>
        /// Every method reloads the file through this path, so settings and counts are read from
        /// disk at call time.
        /// </summary>
        private static string FilePath
        {
            get { return Utility.GetAppFilePath("MyPrint.xml"); }
        }

        private static XElement FindReport(XDocument doc, string strReportName)
        {
            // Returns the first Report element whose Name attribute equals the given name, or null
            // when none matches.
            return doc.Root.Elements("Report").FirstOrDefault(e => (string)e.Attribute("Name") == strReportName);
        }

        /// <summary>
        /// 该报表名是否有保存的打印设置
        /// </summary>
        public static bool IsFindReprot(string strReportName)
        {
            // An empty name returns false without opening the file.
            return strReportName != "" && FindReport(XDocument.Load(FilePath), strReportName) != null;
        }

        /// <summary>
        /// 按保存的打印设置打印报表，IsPreview时只预览
        /// </summary>
        public static void ReportPrint(LocalReport report, string strReportName, bool IsPreview)
        {
            // The setting must exist, because Print reads its attributes without a null check; an
            // unknown report name fails there.
            Print(report, FindReport(XDocument.Load(FilePath), strReportName), strReportName, IsPreview);
        }

        /// <summary>
        /// 先将该运单的已打印次数加1，作为报表参数PrintCount传入并写入打印任务名，再打印
        /// </summary>
        public static void ReportPrint(LocalReport report, string strReportName, bool IsPreview, bool IsShowCount, string strID, int iType)
        {
            string strDocumentName = strReportName;
            if (IsShowCount)
            {
                XDocument doc = XDocument.Load(FilePath);
                // Counters are keyed by the pair of ID and Type, so one waybill keeps a separate
                // count for each print type.
                XElement count = doc.Root.Elements("PrintCount").FirstOrDefault(e => (string)e.Attribute("ID") == strID && (int)e.Attribute("Type") == iType);
                if (count == null)
                {
                    count = new XElement("PrintCount", new XAttribute("ID", strID), new XAttribute("Type", iType), new XAttribute("Count", 0));
                    doc.Root.Add(count);
                }
                int iCount = (int)count.Attribute("Count") + 1;
                count.SetAttributeValue("Count", iCount);
                // The new count is saved before printing starts, so it rises even when the job is
                // only previewed or printing later fails.
                doc.Save(FilePath);
                report.SetParameters(new ReportParameter("PrintCount", iCount.ToString()));
                // For example, report "TPrint", ID "W1" and a third print give the job name
                // "TPrint-W1-3".
                strDocumentName = strReportName + "-" + strID + "-" + iCount;
            }
            // The file is loaded again here, after the save, to read the Report setting.
            Print(report, FindReport(XDocument.Load(FilePath), strReportName), strDocumentName, IsPreview);
        }

        private static void Print(LocalReport report, XElement setting, string strDocumentName, bool IsPreview)
        {
            // Width, Height and the margins are in hundredths of an inch, the unit that PaperSize
            // and Margins use.
            int iWidth = (int)setting.Attribute("Width");
            int iHeight = (int)setting.Attribute("Height");
            bool IsLandscape = (bool?)setting.Attribute("Landscape") ?? false;
            Margins margins = new Margins((int)setting.Attribute("Left"), (int)setting.Attribute("Right"), (int)setting.Attribute("Top"), (int)setting.Attribute("Bottom"));
            // 报表按纸张去掉边距后的大小分页
            double dWidth = (IsLandscape ? iHeight : iWidth) - margins.Left - margins.Right;
            // Worked example: Width 850, Height 1100 and all margins 25 in portrait give 800 by
            // 1050, that is 8in by 10.5in. In landscape the sides are swapped first, giving 1050
            // by 800.
            double dHeight = (IsLandscape ? iWidth : iHeight) - margins.Top - margins.Bottom;
            // InvariantCulture keeps the decimal point a dot, producing "10.5in" and not a comma
            // under other cultures.
            string strDeviceInfo = string.Format(CultureInfo.InvariantCulture,
                "<DeviceInfo><OutputFormat>PNG</OutputFormat><PageWidth>{0}in</PageWidth><PageHeight>{1}in</PageHeight></DeviceInfo>", dWidth / 100, dHeight / 100);
            List<Stream> streams = new List<Stream>();
            Warning[] warnings;
            // The "Image" renderer requests one stream per page through this callback, so streams
            // ends up holding the pages in order.
            report.Render("Image", strDeviceInfo, delegate (string name, string extension, System.Text.Encoding encoding, string mimeType, bool willSeek)
            {
                Stream stream = new MemoryStream();
                streams.Add(stream);
                return stream;
            }, out warnings);
            // Each stream is rewound before decoding because rendering leaves its position at the
            // end.
            List<Image> pages = streams.Select(s => { s.Position = 0; return Image.FromStream(s); }).ToList();

            int iPage = 0;
            using (PrintDocument document = new PrintDocument())
            {
                document.DocumentName = strDocumentName;
                document.PrinterSettings.PrinterName = (string)setting.Attribute("Printer");
                // PaperSize gets the unswapped width and height; the Landscape setting then
                // rotates the page.
                document.DefaultPageSettings.PaperSize = new PaperSize((string)setting.Attribute("Name"), iWidth, iHeight);
                document.DefaultPageSettings.Margins = margins;
                document.DefaultPageSettings.Landscape = IsLandscape;
                // Resetting the page index on BeginPrint restarts at the first page each time the
                // document is printed, for example when the user prints from the preview dialog
                // after previewing.
                document.BeginPrint += delegate { iPage = 0; };
                document.PrintPage += delegate (object sender, PrintPageEventArgs e)
                {
                    // Each page image is stretched into the margin bounds, which match the area
                    // the page was rendered for.
                    e.Graphics.DrawImage(pages[iPage++], e.MarginBounds);
                    e.HasMorePages = iPage < pages.Count;
                };
                if (IsPreview)
                {
                    using (PrintPreviewDialog dialog = new PrintPreviewDialog { Document = document })
                    {
                        dialog.ShowDialog();
                    }
                }
                else
                {
                    document.Print();
                }
            }
            // The images are disposed only after printing or the preview dialog has returned,
            // because the PrintPage handler draws from them until then.
            pages.ForEach(p => p.Dispose());
        }
    }
}
