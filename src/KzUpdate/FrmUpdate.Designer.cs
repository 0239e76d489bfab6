namespace KzUpdate
{
    partial class FrmUpdate
    {
        private void InitializeComponent()
        {
            this.lblCurrentVersion = new System.Windows.Forms.Label();
            this.cmbVersion = new System.Windows.Forms.ComboBox();
            this.txtDescribtion = new System.Windows.Forms.TextBox();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblPercent = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblCurrentVersion
            // 
            this.lblCurrentVersion.Location = new System.Drawing.Point(12, 15);
            this.lblCurrentVersion.Size = new System.Drawing.Size(200, 20);
            // 
            // cmbVersion
            // 
            this.cmbVersion.DisplayMember = "Title";
            this.cmbVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVersion.Location = new System.Drawing.Point(12, 40);
            this.cmbVersion.Size = new System.Drawing.Size(260, 20);
            this.cmbVersion.SelectedIndexChanged += new System.EventHandler(this.cmbVersion_SelectedIndexChanged);
            // 
            // txtDescribtion
            // 
            this.txtDescribtion.Location = new System.Drawing.Point(12, 70);
            this.txtDescribtion.Multiline = true;
            this.txtDescribtion.ReadOnly = true;
            this.txtDescribtion.Size = new System.Drawing.Size(360, 100);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(282, 38);
            this.btnUpdate.Size = new System.Drawing.Size(90, 24);
            this.btnUpdate.Text = "升级";
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 180);
            this.progressBar.Size = new System.Drawing.Size(290, 20);
            // 
            // lblPercent
            // 
            this.lblPercent.Location = new System.Drawing.Point(312, 183);
            this.lblPercent.Size = new System.Drawing.Size(60, 20);
            // 
            // FrmUpdate
            // 
            this.ClientSize = new System.Drawing.Size(384, 212);
            this.Controls.Add(this.lblCurrentVersion);
            this.Controls.Add(this.cmbVersion);
            this.Controls.Add(this.txtDescribtion);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.lblPercent);
            this.Text = "系统升级";
            this.Load += new System.EventHandler(this.FrmUpdate_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        internal System.Windows.Forms.Label lblCurrentVersion;
        internal System.Windows.Forms.ComboBox cmbVersion;
        internal System.Windows.Forms.TextBox txtDescribtion;
        internal System.Windows.Forms.Button btnUpdate;
        internal System.Windows.Forms.ProgressBar progressBar;
        internal System.Windows.Forms.Label lblPercent;
    }
}
