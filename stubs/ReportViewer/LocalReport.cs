// Stand-in for the report viewer's LocalReport (Microsoft.Reporting.WinForms); it is not the real
// report engine. A render lists, for each DataSet that the loaded definition names, the rows of the
// data source of that name (field: value) and the report's parameters, as plain text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security.Policy;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    public delegate Stream CreateStreamCallback(string name, string extension, Encoding encoding, string mimeType, bool willSeek);

    public sealed class Warning
    {
    }

    public class ReportDataSource
    {
        public ReportDataSource()
        {
        }

        public ReportDataSource(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public string Value { get; private set; }
    }

    public class LocalReport
    {
        private readonly Collection<ReportDataSource> dataSources = new Collection<ReportDataSource>();
        private readonly Dictionary<string, string> parameters = new Dictionary<string, string>();
        private string definition;

        public Collection<ReportDataSource> DataSources
        {
            get { return dataSources; }
        }

        private string reportEmbeddedResource;
        private string reportPath;

        /// <summary>As in the report engine, setting this makes it the definition's source: a definition loaded before is dropped.</summary>
        public string ReportEmbeddedResource
        {
            get { return reportEmbeddedResource; }
            set { reportEmbeddedResource = value; definition = null; }
        }

        /// <summary>As in the report engine, setting this makes it the definition's source: a definition loaded before is dropped.</summary>
        public string ReportPath
        {
            get { return reportPath; }
            set { reportPath = value; definition = null; }
        }

        public void LoadReportDefinition(TextReader reader)
        {
            definition = reader.ReadToEnd();
        }

        public void ExecuteReportInCurrentAppDomain(Evidence reportEvidence)
        {
        }

        public void AddTrustedCodeModuleInCurrentAppDomain(string assemblyName)
        {
        }

        public void Refresh()
        {
        }

        public void SetParameters(ReportParameter parameter)
        {
            parameters[parameter.Name] = parameter.Value;
        }

        /// <summary>Renders the report as PNG pages of the size that deviceInfo gives (PageWidth, PageHeight in inches).</summary>
        public void Render(string format, string deviceInfo, CreateStreamCallback createStream, out Warning[] warnings)
        {
            XElement info = XElement.Parse(deviceInfo);
            int page = 1;
            foreach (Bitmap bitmap in RenderPages((int)(Inches(info, "PageWidth", 8.5) * 96), (int)(Inches(info, "PageHeight", 11) * 96)))
            {
                bitmap.Save(createStream("page" + page++, "png", null, "image/png", true), ImageFormat.Png);
                bitmap.Dispose();
            }
            warnings = new Warning[0];
        }

        /// <summary>The rendered text on white pages of this size in pixels, as many as it fills.</summary>
        internal List<Bitmap> RenderPages(int width, int height)
        {
            string[] lines = RenderText().Split('\n');
            List<Bitmap> pages = new List<Bitmap>();
            int next = 0;
            while (pages.Count == 0 || next < lines.Length)
            {
                Bitmap bitmap = new Bitmap(width, height);
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    next = DrawLines(g, new RectangleF(0, 0, width, height), lines, next);
                }
                pages.Add(bitmap);
            }
            return pages;
        }

        private static double Inches(XElement info, string name, double fallback)
        {
            string value = (string)info.Element(name);
            return value == null ? fallback : double.Parse(value.Replace("in", ""), System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>Draws lines from index next until the bounds are full; returns the index of the first line not drawn.</summary>
        private static int DrawLines(Graphics g, RectangleF bounds, string[] lines, int next)
        {
            using (Font font = new Font(FontFamily.GenericSansSerif, 9))
            {
                float y = bounds.Top;
                while (next < lines.Length)
                {
                    float height = g.MeasureString(lines[next], font, (int)bounds.Width).Height;
                    if (y + height > bounds.Bottom && y > bounds.Top)
                    {
                        break;
                    }
                    g.DrawString(lines[next++], font, Brushes.Black, new RectangleF(bounds.Left, y, bounds.Width, height));
                    y += height;
                }
            }
            return next;
        }

        internal string RenderText()
        {
            if (string.IsNullOrEmpty(definition))
            {
                return "Error: the report definition has not been specified\n";
            }
            StringBuilder text = new StringBuilder();
            foreach (XElement dataSet in XDocument.Parse(definition).Descendants().Where(e => e.Name.LocalName == "DataSet"))
            {
                string name = (string)dataSet.Attribute("Name");
                ReportDataSource source = dataSources.FirstOrDefault(s => s.Name == name);
                if (source == null)
                {
                    text.Append("Error: no data source is named ").Append(name).Append('\n');
                    continue;
                }
                text.Append('[').Append(name).Append("]\n");
                foreach (object item in Rows(source))
                {
                    List<string> fields = new List<string>();
                    foreach (PropertyDescriptor field in TypeDescriptor.GetProperties(item))
                    {
                        string value = Convert.ToString(field.GetValue(item));
                        if (value != "")
                        {
                            fields.Add(field.Name + ": " + value);
                        }
                    }
                    text.Append(string.Join("  ", fields)).Append('\n');
                }
            }
            foreach (KeyValuePair<string, string> parameter in parameters)
            {
                text.Append(parameter.Key).Append(": ").Append(parameter.Value).Append('\n');
            }
            return text.ToString();
        }

        private static IEnumerable Rows(ReportDataSource source)
        {
            object value = source.Value;
            BindingSource binding = value as BindingSource;
            if (binding != null)
            {
                // Mono clears DataMember when DataSource is set, so a whole DataSet is read by the
                // table named after the "_" of the data source's name (dsTrans_tTrans -> tTrans).
                DataSet set = binding.DataSource as DataSet;
                value = set != null ? set.Tables[source.Name.Substring(source.Name.IndexOf('_') + 1)] : (object)binding.List;
            }
            DataTable table = value as DataTable;
            if (table != null)
            {
                value = table.DefaultView;
            }
            return value as IEnumerable ?? new object[0];
        }
    }
}
