namespace NORLERIO
{
    partial class frmTransReport
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Microsoft.Reporting.WinForms.ReportDataSource rdsSysTrans = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource rdsSysTransDetail = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource rdsSysElse = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource rdsSysGoodsType = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource rdsSelfTrans = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource rdsSelfTransDetail = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource rdsSelfElse = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource rdsSelfGoodsType = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource rdsSelfAllTrans = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource rdsSelfAllTransDetail = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource rdsSelfAllElse = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource rdsSelfAllGoodsType = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource rdsTagTrans = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource rdsTagTransDetail = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource rdsTagElse = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource rdsTagGoodsType = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource rdsTagTag = new Microsoft.Reporting.WinForms.ReportDataSource();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTransReport));
            this.tTransBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tTransDetailBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dtElseBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tb_GoodsTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tTagBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
            this.RVSelf = new Microsoft.Reporting.WinForms.ReportViewer();
            this.RVSelfAll = new Microsoft.Reporting.WinForms.ReportViewer();
            this.RVSelfTag = new Microsoft.Reporting.WinForms.ReportViewer();
            ((System.ComponentModel.ISupportInitialize)(this.tTransBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tTransDetailBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtElseBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tb_GoodsTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tTagBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // tTransBindingSource
            // 
            this.tTransBindingSource.DataMember = "tTrans";
            this.tTransBindingSource.DataSource = typeof(NORLERIO.IBLL.dsTrans);
            // 
            // tTransDetailBindingSource
            // 
            this.tTransDetailBindingSource.DataMember = "tTransDetail";
            this.tTransDetailBindingSource.DataSource = typeof(NORLERIO.IBLL.dsTrans);
            // 
            // dtElseBindingSource
            // 
            this.dtElseBindingSource.DataMember = "dtElse";
            this.dtElseBindingSource.DataSource = typeof(NORLERIO.IBLL.dsTrans);
            // 
            // tb_GoodsTypeBindingSource
            // 
            this.tb_GoodsTypeBindingSource.DataMember = "tb_GoodsType";
            this.tb_GoodsTypeBindingSource.DataSource = typeof(NORLERIO.IBLL.dsTrans);
            // 
            // tTagBindingSource
            // 
            this.tTagBindingSource.DataMember = "tTag";
            this.tTagBindingSource.DataSource = typeof(NORLERIO.IBLL.dsTrans);
            // 
            // reportViewer1
            // 
            this.reportViewer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            rdsSysTrans.Name = "dsTrans_tTrans";
            rdsSysTrans.Value = this.tTransBindingSource;
            rdsSysTransDetail.Name = "dsTrans_tTransDetail";
            rdsSysTransDetail.Value = this.tTransDetailBindingSource;
            rdsSysElse.Name = "dsTrans_dtElse";
            rdsSysElse.Value = this.dtElseBindingSource;
            rdsSysGoodsType.Name = "dsTrans_tb_GoodsType";
            rdsSysGoodsType.Value = this.tb_GoodsTypeBindingSource;
            this.reportViewer1.LocalReport.DataSources.Add(rdsSysTrans);
            this.reportViewer1.LocalReport.DataSources.Add(rdsSysTransDetail);
            this.reportViewer1.LocalReport.DataSources.Add(rdsSysElse);
            this.reportViewer1.LocalReport.DataSources.Add(rdsSysGoodsType);
            this.reportViewer1.LocalReport.ReportEmbeddedResource = "NORLERIO.rTrans.rdlc";
            this.reportViewer1.Location = new System.Drawing.Point(0, 0);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.ShowContextMenu = false;
            this.reportViewer1.ShowToolBar = false;
            this.reportViewer1.Size = new System.Drawing.Size(860, 488);
            this.reportViewer1.TabIndex = 4;
            this.reportViewer1.RenderingComplete += new Microsoft.Reporting.WinForms.RenderingCompleteEventHandler(this.reportViewer1_RenderingComplete);
            // 
            // RVSelf
            // 
            this.RVSelf.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            rdsSelfTrans.Name = "dsTrans_tTrans";
            rdsSelfTrans.Value = this.tTransBindingSource;
            rdsSelfTransDetail.Name = "dsTrans_tTransDetail";
            rdsSelfTransDetail.Value = this.tTransDetailBindingSource;
            rdsSelfElse.Name = "dsTrans_dtElse";
            rdsSelfElse.Value = this.dtElseBindingSource;
            rdsSelfGoodsType.Name = "dsTrans_tb_GoodsType";
            rdsSelfGoodsType.Value = this.tb_GoodsTypeBindingSource;
            this.RVSelf.LocalReport.DataSources.Add(rdsSelfTrans);
            this.RVSelf.LocalReport.DataSources.Add(rdsSelfTransDetail);
            this.RVSelf.LocalReport.DataSources.Add(rdsSelfElse);
            this.RVSelf.LocalReport.DataSources.Add(rdsSelfGoodsType);
            this.RVSelf.LocalReport.ReportEmbeddedResource = "NORLERIO.rTrans.rdlc";
            this.RVSelf.Location = new System.Drawing.Point(0, 0);
            this.RVSelf.Name = "RVSelf";
            this.RVSelf.ShowContextMenu = false;
            this.RVSelf.ShowToolBar = false;
            this.RVSelf.Size = new System.Drawing.Size(860, 488);
            this.RVSelf.TabIndex = 5;
            this.RVSelf.Visible = false;
            this.RVSelf.RenderingComplete += new Microsoft.Reporting.WinForms.RenderingCompleteEventHandler(this.reportViewer1_RenderingComplete);
            // 
            // RVSelfAll
            // 
            this.RVSelfAll.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            rdsSelfAllTrans.Name = "dsTrans_tTrans";
            rdsSelfAllTrans.Value = this.tTransBindingSource;
            rdsSelfAllTransDetail.Name = "dsTrans_tTransDetail";
            rdsSelfAllTransDetail.Value = this.tTransDetailBindingSource;
            rdsSelfAllElse.Name = "dsTrans_dtElse";
            rdsSelfAllElse.Value = this.dtElseBindingSource;
            rdsSelfAllGoodsType.Name = "dsTrans_tb_GoodsType";
            rdsSelfAllGoodsType.Value = this.tb_GoodsTypeBindingSource;
            this.RVSelfAll.LocalReport.DataSources.Add(rdsSelfAllTrans);
            this.RVSelfAll.LocalReport.DataSources.Add(rdsSelfAllTransDetail);
            this.RVSelfAll.LocalReport.DataSources.Add(rdsSelfAllElse);
            this.RVSelfAll.LocalReport.DataSources.Add(rdsSelfAllGoodsType);
            this.RVSelfAll.LocalReport.ReportEmbeddedResource = "NORLERIO.rTrans.rdlc";
            this.RVSelfAll.Location = new System.Drawing.Point(0, 0);
            this.RVSelfAll.Name = "RVSelfAll";
            this.RVSelfAll.ShowContextMenu = false;
            this.RVSelfAll.ShowToolBar = false;
            this.RVSelfAll.Size = new System.Drawing.Size(860, 488);
            this.RVSelfAll.TabIndex = 6;
            this.RVSelfAll.RenderingComplete += new Microsoft.Reporting.WinForms.RenderingCompleteEventHandler(this.reportViewer1_RenderingComplete);
            // 
            // RVSelfTag
            // 
            this.RVSelfTag.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            rdsTagTrans.Name = "dsTrans_tTrans";
            rdsTagTrans.Value = this.tTransBindingSource;
            rdsTagTransDetail.Name = "dsTrans_tTransDetail";
            rdsTagTransDetail.Value = this.tTransDetailBindingSource;
            rdsTagElse.Name = "dsTrans_dtElse";
            rdsTagElse.Value = this.dtElseBindingSource;
            rdsTagGoodsType.Name = "dsTrans_tb_GoodsType";
            rdsTagGoodsType.Value = this.tb_GoodsTypeBindingSource;
            rdsTagTag.Name = "dsTrans_tTag";
            rdsTagTag.Value = this.tTagBindingSource;
            this.RVSelfTag.LocalReport.DataSources.Add(rdsTagTrans);
            this.RVSelfTag.LocalReport.DataSources.Add(rdsTagTransDetail);
            this.RVSelfTag.LocalReport.DataSources.Add(rdsTagElse);
            this.RVSelfTag.LocalReport.DataSources.Add(rdsTagGoodsType);
            this.RVSelfTag.LocalReport.DataSources.Add(rdsTagTag);
            this.RVSelfTag.LocalReport.ReportEmbeddedResource = "NORLERIO.rTrans.rdlc";
            this.RVSelfTag.Location = new System.Drawing.Point(0, 0);
            this.RVSelfTag.Name = "RVSelfTag";
            this.RVSelfTag.ShowContextMenu = false;
            this.RVSelfTag.ShowToolBar = false;
            this.RVSelfTag.Size = new System.Drawing.Size(860, 488);
            this.RVSelfTag.TabIndex = 7;
            this.RVSelfTag.Visible = false;
            this.RVSelfTag.RenderingComplete += new Microsoft.Reporting.WinForms.RenderingCompleteEventHandler(this.reportViewer1_RenderingComplete);
            // 
            // frmTransReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(860, 549);
            this.Controls.Add(this.RVSelf);
            this.Controls.Add(this.RVSelfTag);
            this.Controls.Add(this.reportViewer1);
            this.Controls.Add(this.RVSelfAll);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "frmTransReport";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmTransReport_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.tTransBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tTransDetailBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtElseBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tb_GoodsTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tTagBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
        private System.Windows.Forms.BindingSource tTransBindingSource;
        private System.Windows.Forms.BindingSource tTransDetailBindingSource;
        private System.Windows.Forms.BindingSource dtElseBindingSource;
        private System.Windows.Forms.BindingSource tb_GoodsTypeBindingSource;
        private Microsoft.Reporting.WinForms.ReportViewer RVSelf;
        private Microsoft.Reporting.WinForms.ReportViewer RVSelfAll;
        private Microsoft.Reporting.WinForms.ReportViewer RVSelfTag;
        private System.Windows.Forms.BindingSource tTagBindingSource;
    }
}
