namespace WindowsApplication1
{
    partial class OldPollutantCheck
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OldPollutantCheck));
            this.MenuStrip1 = new System.Windows.Forms.MenuStrip();
            this.UpdatePollutantIDsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CancelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DataGridView1 = new System.Windows.Forms.DataGridView();
            this.StatusStrip1 = new System.Windows.Forms.StatusStrip();
            this.StatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.ProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.TabControl1 = new System.Windows.Forms.TabControl();
            this.TabPage1 = new System.Windows.Forms.TabPage();
            this.TabPage2 = new System.Windows.Forms.TabPage();
            this.DataGridView2 = new System.Windows.Forms.DataGridView();
            this.TabPage3 = new System.Windows.Forms.TabPage();
            this.DataGridView3 = new System.Windows.Forms.DataGridView();
            this.TabPage4 = new System.Windows.Forms.TabPage();
            this.DataGridView4 = new System.Windows.Forms.DataGridView();
            this.MenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridView1)).BeginInit();
            this.StatusStrip1.SuspendLayout();
            this.TabControl1.SuspendLayout();
            this.TabPage1.SuspendLayout();
            this.TabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridView2)).BeginInit();
            this.TabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridView3)).BeginInit();
            this.TabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridView4)).BeginInit();
            this.SuspendLayout();
            //
            // MenuStrip1
            //
            this.MenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.UpdatePollutantIDsToolStripMenuItem,
            this.CancelToolStripMenuItem});
            this.MenuStrip1.Location = new System.Drawing.Point(0, 0);
            this.MenuStrip1.Name = "MenuStrip1";
            this.MenuStrip1.Size = new System.Drawing.Size(549, 24);
            this.MenuStrip1.TabIndex = 0;
            this.MenuStrip1.Text = "MenuStrip1";
            //
            // UpdatePollutantIDsToolStripMenuItem
            //
            this.UpdatePollutantIDsToolStripMenuItem.Name = "UpdatePollutantIDsToolStripMenuItem";
            this.UpdatePollutantIDsToolStripMenuItem.Size = new System.Drawing.Size(170, 20);
            this.UpdatePollutantIDsToolStripMenuItem.Text = "Click to Update Pollutant IDs";
            this.UpdatePollutantIDsToolStripMenuItem.Click += new System.EventHandler(this.UpdatePollutantIDsToolStripMenuItem_Click);
            //
            // CancelToolStripMenuItem
            //
            this.CancelToolStripMenuItem.Name = "CancelToolStripMenuItem";
            this.CancelToolStripMenuItem.Size = new System.Drawing.Size(55, 20);
            this.CancelToolStripMenuItem.Text = "&Cancel";
            this.CancelToolStripMenuItem.Click += new System.EventHandler(this.CancelToolStripMenuItem_Click);
            //
            // DataGridView1
            //
            this.DataGridView1.AllowUserToAddRows = false;
            this.DataGridView1.AllowUserToDeleteRows = false;
            this.DataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataGridView1.Location = new System.Drawing.Point(3, 3);
            this.DataGridView1.Name = "DataGridView1";
            this.DataGridView1.ReadOnly = true;
            this.DataGridView1.Size = new System.Drawing.Size(535, 214);
            this.DataGridView1.TabIndex = 1;
            //
            // StatusStrip1
            //
            this.StatusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusLabel1,
            this.ProgressBar1});
            this.StatusStrip1.Location = new System.Drawing.Point(0, 270);
            this.StatusStrip1.Name = "StatusStrip1";
            this.StatusStrip1.Size = new System.Drawing.Size(549, 22);
            this.StatusStrip1.TabIndex = 2;
            this.StatusStrip1.Text = "StatusStrip1";
            //
            // StatusLabel1
            //
            this.StatusLabel1.Name = "StatusLabel1";
            this.StatusLabel1.Size = new System.Drawing.Size(0, 17);
            //
            // ProgressBar1
            //
            this.ProgressBar1.Name = "ProgressBar1";
            this.ProgressBar1.Size = new System.Drawing.Size(100, 16);
            //
            // TabControl1
            //
            this.TabControl1.Controls.Add(this.TabPage1);
            this.TabControl1.Controls.Add(this.TabPage2);
            this.TabControl1.Controls.Add(this.TabPage3);
            this.TabControl1.Controls.Add(this.TabPage4);
            this.TabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl1.Location = new System.Drawing.Point(0, 24);
            this.TabControl1.Name = "TabControl1";
            this.TabControl1.SelectedIndex = 0;
            this.TabControl1.Size = new System.Drawing.Size(549, 246);
            this.TabControl1.TabIndex = 3;
            //
            // TabPage1
            //
            this.TabPage1.Controls.Add(this.DataGridView1);
            this.TabPage1.Location = new System.Drawing.Point(4, 22);
            this.TabPage1.Name = "TabPage1";
            this.TabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.TabPage1.Size = new System.Drawing.Size(541, 220);
            this.TabPage1.TabIndex = 0;
            this.TabPage1.Text = "Emission Records";
            this.TabPage1.UseVisualStyleBackColor = true;
            //
            // TabPage2
            //
            this.TabPage2.Controls.Add(this.DataGridView2);
            this.TabPage2.Location = new System.Drawing.Point(4, 22);
            this.TabPage2.Name = "TabPage2";
            this.TabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.TabPage2.Size = new System.Drawing.Size(541, 220);
            this.TabPage2.TabIndex = 1;
            this.TabPage2.Text = "Excess Records";
            this.TabPage2.UseVisualStyleBackColor = true;
            //
            // DataGridView2
            //
            this.DataGridView2.AllowUserToAddRows = false;
            this.DataGridView2.AllowUserToDeleteRows = false;
            this.DataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DataGridView2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataGridView2.Location = new System.Drawing.Point(3, 3);
            this.DataGridView2.Name = "DataGridView2";
            this.DataGridView2.ReadOnly = true;
            this.DataGridView2.Size = new System.Drawing.Size(535, 214);
            this.DataGridView2.TabIndex = 2;
            //
            // TabPage3
            //
            this.TabPage3.Controls.Add(this.DataGridView3);
            this.TabPage3.Location = new System.Drawing.Point(4, 22);
            this.TabPage3.Name = "TabPage3";
            this.TabPage3.Size = new System.Drawing.Size(541, 220);
            this.TabPage3.TabIndex = 2;
            this.TabPage3.Text = "Supplemental Records";
            this.TabPage3.UseVisualStyleBackColor = true;
            //
            // DataGridView3
            //
            this.DataGridView3.AllowUserToAddRows = false;
            this.DataGridView3.AllowUserToDeleteRows = false;
            this.DataGridView3.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DataGridView3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataGridView3.Location = new System.Drawing.Point(0, 0);
            this.DataGridView3.Name = "DataGridView3";
            this.DataGridView3.ReadOnly = true;
            this.DataGridView3.Size = new System.Drawing.Size(541, 220);
            this.DataGridView3.TabIndex = 3;
            //
            // TabPage4
            //
            this.TabPage4.Controls.Add(this.DataGridView4);
            this.TabPage4.Location = new System.Drawing.Point(4, 22);
            this.TabPage4.Name = "TabPage4";
            this.TabPage4.Size = new System.Drawing.Size(541, 220);
            this.TabPage4.TabIndex = 3;
            this.TabPage4.Text = "Unknown Pollutants to be Deleted";
            this.TabPage4.UseVisualStyleBackColor = true;
            //
            // DataGridView4
            //
            this.DataGridView4.AllowUserToAddRows = false;
            this.DataGridView4.AllowUserToDeleteRows = false;
            this.DataGridView4.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DataGridView4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataGridView4.Location = new System.Drawing.Point(0, 0);
            this.DataGridView4.Name = "DataGridView4";
            this.DataGridView4.ReadOnly = true;
            this.DataGridView4.Size = new System.Drawing.Size(541, 220);
            this.DataGridView4.TabIndex = 2;
            //
            // OldPollutantCheck
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(549, 292);
            this.Controls.Add(this.TabControl1);
            this.Controls.Add(this.MenuStrip1);
            this.Controls.Add(this.StatusStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.MenuStrip1;
            this.Name = "OldPollutantCheck";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Fix Obsolete Pollutant IDs";
            this.MenuStrip1.ResumeLayout(false);
            this.MenuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridView1)).EndInit();
            this.StatusStrip1.ResumeLayout(false);
            this.StatusStrip1.PerformLayout();
            this.TabControl1.ResumeLayout(false);
            this.TabPage1.ResumeLayout(false);
            this.TabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DataGridView2)).EndInit();
            this.TabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DataGridView3)).EndInit();
            this.TabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DataGridView4)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        internal System.Windows.Forms.MenuStrip MenuStrip1;
        internal System.Windows.Forms.DataGridView DataGridView1;
        internal System.Windows.Forms.StatusStrip StatusStrip1;
        internal System.Windows.Forms.ToolStripStatusLabel StatusLabel1;
        internal System.Windows.Forms.ToolStripMenuItem UpdatePollutantIDsToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem CancelToolStripMenuItem;
        internal System.Windows.Forms.ToolStripProgressBar ProgressBar1;
        internal System.Windows.Forms.TabControl TabControl1;
        internal System.Windows.Forms.TabPage TabPage1;
        internal System.Windows.Forms.TabPage TabPage2;
        internal System.Windows.Forms.TabPage TabPage3;
        internal System.Windows.Forms.DataGridView DataGridView2;
        internal System.Windows.Forms.DataGridView DataGridView3;
        internal System.Windows.Forms.TabPage TabPage4;
        internal System.Windows.Forms.DataGridView DataGridView4;
    }
}
