// Stand-in for the report viewer control (Microsoft.Reporting.WinForms); it is not the real
// report engine. It shows the text that LocalReport renders and prints it as plain pages.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public enum DisplayMode
    {
        Normal,
        PrintLayout
    }

    public enum ZoomMode
    {
        FullPage,
        PageWidth,
        Percent
    }

    public class RenderingCompleteEventArgs : EventArgs
    {
    }

    public delegate void RenderingCompleteEventHandler(object sender, RenderingCompleteEventArgs e);

    public class ServerReport
    {
        public Uri ReportServerUrl { get; set; }
    }

    public class ReportViewer : UserControl
    {
        private readonly TextBox page = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
        private DisplayMode displayMode = DisplayMode.Normal;

        public ReportViewer()
        {
            LocalReport = new LocalReport();
            ServerReport = new ServerReport();
            Controls.Add(page);
        }

        public event RenderingCompleteEventHandler RenderingComplete;

        public LocalReport LocalReport { get; private set; }
        public ServerReport ServerReport { get; private set; }
        public bool ShowContextMenu { get; set; }
        public bool ShowToolBar { get; set; }
        /// <summary>
        /// ZoomMode and ZoomPercent are only stored in this stub, whereas the real viewer zooms the
        /// shown report by them.
        /// </summary>
        public ZoomMode ZoomMode { get; set; }
        public int ZoomPercent { get; set; }

        /// <summary>The rendered report as it stands on the control.</summary>
        public override string Text
        {
            // Text gives the stub's rendered report here, whereas in the real control it is the
            // control's ordinary text and does not hold the report.
            get { return page.Text; }
            set
            {
                page.Text = value;
                OnTextChanged(EventArgs.Empty);
            }
        }

        public void SetDisplayMode(DisplayMode mode)
        {
            if (mode != displayMode)
            {
                displayMode = mode;
                RefreshReport();
            }
        }

        /// <summary>Starts a render that finishes after the current message and then raises RenderingComplete.</summary>
        public void RefreshReport()
        {
            if (!IsHandleCreated)
            {
                CreateHandle();
            }
            BeginInvoke((MethodInvoker)delegate
            {
                Text = LocalReport.RenderText().Replace("\n", Environment.NewLine);
                if (RenderingComplete != null)
                {
                    RenderingComplete(this, new RenderingCompleteEventArgs());
                }
            });
        }

        public void Clear()
        {
            Text = "";
            displayMode = DisplayMode.Normal;
        }

        public DialogResult PrintDialog()
        {
            List<Bitmap> pages = null;
            int next = 0;
            using (PrintDocument document = new PrintDocument())
            using (System.Windows.Forms.PrintDialog dialog = new System.Windows.Forms.PrintDialog { Document = document, UseEXDialog = true })
            {
                document.BeginPrint += delegate { next = 0; };
                document.PrintPage += delegate (object sender, PrintPageEventArgs e)
                {
                    // pages of the printable area, at 96 pixels an inch
                    pages = pages ?? LocalReport.RenderPages(e.MarginBounds.Width * 96 / 100, e.MarginBounds.Height * 96 / 100);
                    e.Graphics.DrawImage(pages[next++], e.MarginBounds);
                    e.HasMorePages = next < pages.Count;
                };
                DialogResult result = dialog.ShowDialog(this);
                if (result == DialogResult.OK)
                {
                    document.Print();
                }
                if (pages != null)
                {
                    pages.ForEach(p => p.Dispose());
                }
                return result;
            }
        }
    }
}
