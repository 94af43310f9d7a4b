namespace NORLERIO
{
    partial class frmAllotReport
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
        private System.Windows.Forms.BindingSource tAllotBindingSource;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.BindingSource tTransBindingSource;
        private Microsoft.Reporting.WinForms.ReportViewer RVSelf;
        private System.Windows.Forms.Button btnOutExcel;
        private Microsoft.Reporting.WinForms.ReportViewer RVSelf1;
        private System.Windows.Forms.BindingSource dtElseBindingSource;
        private Microsoft.Reporting.WinForms.ReportViewer RVAllotContract;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource2 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource3 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource4 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource5 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource6 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource7 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource8 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource9 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource10 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource11 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource12 = new Microsoft.Reporting.WinForms.ReportDataSource();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAllotReport));
            this.tAllotBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tTransBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnOutExcel = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.RVSelf = new Microsoft.Reporting.WinForms.ReportViewer();
            this.RVSelf1 = new Microsoft.Reporting.WinForms.ReportViewer();
            this.dtElseBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.RVAllotContract = new Microsoft.Reporting.WinForms.ReportViewer();
            ((System.ComponentModel.ISupportInitialize)(this.tAllotBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tTransBindingSource)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtElseBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // tAllotBindingSource
            // 
            this.tAllotBindingSource.DataMember = "tAllot";
            this.tAllotBindingSource.DataSource = typeof(IBLL.dsAllot);
            // 
            // tTransBindingSource
            // 
            this.tTransBindingSource.DataMember = "tTrans";
            this.tTransBindingSource.DataSource = typeof(IBLL.dsAllot);
            // 
            // reportViewer1
            // 
            this.reportViewer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.reportViewer1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            reportDataSource1.Name = "dsAllot_tAllotDetail";
            reportDataSource1.Value = null;
            reportDataSource2.Name = "dsAllot_tAllot";
            reportDataSource2.Value = this.tAllotBindingSource;
            reportDataSource3.Name = "dsAllot_tTrans";
            reportDataSource3.Value = this.tTransBindingSource;
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource1);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource2);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource3);
            this.reportViewer1.LocalReport.ReportEmbeddedResource = "NORLERIO.rAllot.rdlc";
            this.reportViewer1.Location = new System.Drawing.Point(0, 0);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.ServerReport.ReportServerUrl = new System.Uri("", System.UriKind.Relative);
            this.reportViewer1.ShowContextMenu = false;
            this.reportViewer1.Size = new System.Drawing.Size(860, 473);
            this.reportViewer1.TabIndex = 5;
            this.reportViewer1.RenderingComplete += new Microsoft.Reporting.WinForms.RenderingCompleteEventHandler(this.reportViewer1_RenderingComplete);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnOutExcel);
            this.groupBox1.Controls.Add(this.btnRefresh);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.btnClose);
            this.groupBox1.Controls.Add(this.btnPrint);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox1.Location = new System.Drawing.Point(0, 473);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(860, 67);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            // 
            // btnOutExcel
            // 
            this.btnOutExcel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOutExcel.Location = new System.Drawing.Point(344, 22);
            this.btnOutExcel.Name = "btnOutExcel";
            this.btnOutExcel.Size = new System.Drawing.Size(75, 25);
            this.btnOutExcel.TabIndex = 58;
            this.btnOutExcel.Text = "导出excel";
            this.btnOutExcel.UseVisualStyleBackColor = true;
            this.btnOutExcel.Visible = false;
            this.btnOutExcel.Click += new System.EventHandler(this.btnOutExcel_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefresh.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnRefresh.Location = new System.Drawing.Point(510, 22);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(75, 25);
            this.btnRefresh.TabIndex = 57;
            this.btnRefresh.Text = "刷  新";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(679, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(175, 28);
            this.label1.TabIndex = 56;
            this.label1.Text = "提示：如果报表显示空白，\r\n请点击[刷新]按钮刷新报表";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(593, 22);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 25);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "关  闭";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrint.Location = new System.Drawing.Point(427, 22);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(75, 25);
            this.btnPrint.TabIndex = 0;
            this.btnPrint.Text = "打  印";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // RVSelf
            // 
            this.RVSelf.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.RVSelf.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            reportDataSource4.Name = "dsAllot_tAllotDetail";
            reportDataSource4.Value = null;
            reportDataSource5.Name = "dsAllot_tAllot";
            reportDataSource5.Value = this.tAllotBindingSource;
            reportDataSource6.Name = "dsAllot_tTrans";
            reportDataSource6.Value = this.tTransBindingSource;
            this.RVSelf.LocalReport.DataSources.Add(reportDataSource4);
            this.RVSelf.LocalReport.DataSources.Add(reportDataSource5);
            this.RVSelf.LocalReport.DataSources.Add(reportDataSource6);
            this.RVSelf.LocalReport.ReportEmbeddedResource = "NORLERIO.rAllot.rdlc";
            this.RVSelf.Location = new System.Drawing.Point(0, 0);
            this.RVSelf.Name = "RVSelf";
            this.RVSelf.ServerReport.ReportServerUrl = new System.Uri("", System.UriKind.Relative);
            this.RVSelf.ShowContextMenu = false;
            this.RVSelf.Size = new System.Drawing.Size(860, 473);
            this.RVSelf.TabIndex = 7;
            this.RVSelf.Visible = false;
            this.RVSelf.RenderingComplete += new Microsoft.Reporting.WinForms.RenderingCompleteEventHandler(this.reportViewer1_RenderingComplete);
            // 
            // RVSelf1
            // 
            this.RVSelf1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.RVSelf1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            reportDataSource7.Name = "dsAllot_tAllotDetail";
            reportDataSource7.Value = null;
            reportDataSource8.Name = "dsAllot_tAllot";
            reportDataSource8.Value = this.tAllotBindingSource;
            reportDataSource9.Name = "dsAllot_tTrans";
            reportDataSource9.Value = this.tTransBindingSource;
            this.RVSelf1.LocalReport.DataSources.Add(reportDataSource7);
            this.RVSelf1.LocalReport.DataSources.Add(reportDataSource8);
            this.RVSelf1.LocalReport.DataSources.Add(reportDataSource9);
            this.RVSelf1.LocalReport.ReportEmbeddedResource = "NORLERIO.rAllot.rdlc";
            this.RVSelf1.Location = new System.Drawing.Point(0, 0);
            this.RVSelf1.Name = "RVSelf1";
            this.RVSelf1.ServerReport.ReportServerUrl = new System.Uri("", System.UriKind.Relative);
            this.RVSelf1.ShowContextMenu = false;
            this.RVSelf1.Size = new System.Drawing.Size(860, 473);
            this.RVSelf1.TabIndex = 8;
            this.RVSelf1.Visible = false;
            this.RVSelf1.RenderingComplete += new Microsoft.Reporting.WinForms.RenderingCompleteEventHandler(this.reportViewer1_RenderingComplete);
            // 
            // dtElseBindingSource
            // 
            this.dtElseBindingSource.DataMember = "dtElse";
            this.dtElseBindingSource.DataSource = typeof(IBLL.dsAllot);
            // 
            // RVAllotContract
            // 
            this.RVAllotContract.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.RVAllotContract.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            reportDataSource10.Name = "dsAllot_tAllotDetail";
            reportDataSource10.Value = null;
            reportDataSource11.Name = "dsAllot_tAllot";
            reportDataSource11.Value = this.tAllotBindingSource;
            reportDataSource12.Name = "dsAllot_tTrans";
            reportDataSource12.Value = this.tTransBindingSource;
            this.RVAllotContract.LocalReport.DataSources.Add(reportDataSource10);
            this.RVAllotContract.LocalReport.DataSources.Add(reportDataSource11);
            this.RVAllotContract.LocalReport.DataSources.Add(reportDataSource12);
            this.RVAllotContract.LocalReport.ReportEmbeddedResource = "NORLERIO.rAllot.rdlc";
            this.RVAllotContract.Location = new System.Drawing.Point(0, 0);
            this.RVAllotContract.Name = "RVAllotContract";
            this.RVAllotContract.ServerReport.ReportServerUrl = new System.Uri("", System.UriKind.Relative);
            this.RVAllotContract.ShowContextMenu = false;
            this.RVAllotContract.Size = new System.Drawing.Size(860, 473);
            this.RVAllotContract.TabIndex = 9;
            this.RVAllotContract.RenderingComplete += new Microsoft.Reporting.WinForms.RenderingCompleteEventHandler(this.reportViewer1_RenderingComplete);
            // 
            // frmAllotReport
            // 
            this.ClientSize = new System.Drawing.Size(860, 540);
            this.Controls.Add(this.reportViewer1);
            this.Controls.Add(this.RVAllotContract);
            this.Controls.Add(this.RVSelf1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.RVSelf);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "frmAllotReport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmAllotReport_FormClosing);
            this.Load += new System.EventHandler(this.frmAllotReport_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tAllotBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tTransBindingSource)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtElseBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
