namespace RS.Admin.Controls
{
    partial class ControlSearch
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlSearch));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.lbFileCount = new System.Windows.Forms.Label();
            this.lvFoundItems = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader(1);
            this.label5 = new System.Windows.Forms.Label();
            this.btnNavigateFile = new System.Windows.Forms.Button();
            this.edNavigateFile = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnFilter = new System.Windows.Forms.Button();
            this.chAllFiles = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbRefreshList = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnTouchFiles = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.edLastDays = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.PanelBase.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edLastDays)).BeginInit();
            this.SuspendLayout();
            // 
            // PanelBase
            // 
            this.PanelBase.Controls.Add(this.lbFileCount);
            this.PanelBase.Controls.Add(this.lvFoundItems);
            this.PanelBase.Controls.Add(this.label5);
            this.PanelBase.Controls.Add(this.btnNavigateFile);
            this.PanelBase.Controls.Add(this.edNavigateFile);
            this.PanelBase.Controls.Add(this.label4);
            this.PanelBase.Controls.Add(this.btnFilter);
            this.PanelBase.Controls.Add(this.chAllFiles);
            this.PanelBase.Controls.Add(this.panel1);
            this.PanelBase.Controls.Add(this.label2);
            this.PanelBase.Controls.Add(this.edLastDays);
            this.PanelBase.Controls.Add(this.label1);
            this.PanelBase.Size = new System.Drawing.Size(745, 451);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "arrow_up_green.png");
            this.imageList1.Images.SetKeyName(1, "arrow_down_green.png");
            this.imageList1.Images.SetKeyName(2, "page_white.png");
            // 
            // lbFileCount
            // 
            this.lbFileCount.AutoSize = true;
            this.lbFileCount.Location = new System.Drawing.Point(539, 8);
            this.lbFileCount.Name = "lbFileCount";
            this.lbFileCount.Size = new System.Drawing.Size(82, 13);
            this.lbFileCount.TabIndex = 21;
            this.lbFileCount.Text = "Filtered files: {0}";
            // 
            // lvFoundItems
            // 
            this.lvFoundItems.Alignment = System.Windows.Forms.ListViewAlignment.SnapToGrid;
            this.lvFoundItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvFoundItems.AutoArrange = false;
            this.lvFoundItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.lvFoundItems.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lvFoundItems.FullRowSelect = true;
            this.lvFoundItems.HideSelection = false;
            this.lvFoundItems.Location = new System.Drawing.Point(9, 54);
            this.lvFoundItems.Name = "lvFoundItems";
            this.lvFoundItems.ShowGroups = false;
            this.lvFoundItems.ShowItemToolTips = true;
            this.lvFoundItems.Size = new System.Drawing.Size(719, 339);
            this.lvFoundItems.SmallImageList = this.imageList1;
            this.lvFoundItems.TabIndex = 5;
            this.lvFoundItems.UseCompatibleStateImageBehavior = false;
            this.lvFoundItems.View = System.Windows.Forms.View.Details;
            this.lvFoundItems.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvFoundItems_MouseDoubleClick);
            this.lvFoundItems.SelectedIndexChanged += new System.EventHandler(this.lvFoundItems_SelectedIndexChanged);
            this.lvFoundItems.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvFoundItems_ColumnClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "File";
            this.columnHeader1.Width = 455;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Last download";
            this.columnHeader2.Width = 130;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Days";
            this.columnHeader3.Width = 80;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(364, 35);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(255, 13);
            this.label5.TabIndex = 19;
            this.label5.Text = "Date with * means upload time (no download till now)";
            // 
            // btnNavigateFile
            // 
            this.btnNavigateFile.Location = new System.Drawing.Point(285, 25);
            this.btnNavigateFile.Name = "btnNavigateFile";
            this.btnNavigateFile.Size = new System.Drawing.Size(63, 23);
            this.btnNavigateFile.TabIndex = 4;
            this.btnNavigateFile.Text = "Navigate";
            this.btnNavigateFile.UseVisualStyleBackColor = true;
            this.btnNavigateFile.Click += new System.EventHandler(this.btnNavigateFile_Click);
            // 
            // edNavigateFile
            // 
            this.edNavigateFile.Location = new System.Drawing.Point(138, 28);
            this.edNavigateFile.Name = "edNavigateFile";
            this.edNavigateFile.Size = new System.Drawing.Size(141, 20);
            this.edNavigateFile.TabIndex = 3;
            this.edNavigateFile.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edNavigateFile_KeyDown);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 31);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(126, 13);
            this.label4.TabIndex = 18;
            this.label4.Text = "Navigate to file within list:";
            // 
            // btnFilter
            // 
            this.btnFilter.Location = new System.Drawing.Point(458, 3);
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Size = new System.Drawing.Size(75, 23);
            this.btnFilter.TabIndex = 2;
            this.btnFilter.Text = "Filter";
            this.btnFilter.UseVisualStyleBackColor = true;
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // chAllFiles
            // 
            this.chAllFiles.AutoSize = true;
            this.chAllFiles.Checked = true;
            this.chAllFiles.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chAllFiles.Location = new System.Drawing.Point(367, 7);
            this.chAllFiles.Name = "chAllFiles";
            this.chAllFiles.Size = new System.Drawing.Size(85, 17);
            this.chAllFiles.TabIndex = 1;
            this.chAllFiles.Text = "show all files";
            this.chAllFiles.UseVisualStyleBackColor = true;
            this.chAllFiles.CheckedChanged += new System.EventHandler(this.chAllFiles_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lbRefreshList);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.btnTouchFiles);
            this.panel1.Controls.Add(this.btnRefresh);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 399);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(745, 52);
            this.panel1.TabIndex = 17;
            // 
            // lbRefreshList
            // 
            this.lbRefreshList.AutoSize = true;
            this.lbRefreshList.Location = new System.Drawing.Point(131, 31);
            this.lbRefreshList.Name = "lbRefreshList";
            this.lbRefreshList.Size = new System.Drawing.Size(332, 13);
            this.lbRefreshList.TabIndex = 4;
            this.lbRefreshList.Text = "Current files list could be out-dated, use refresh files to update files list";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(131, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(495, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Touch file means that only 1 byte is downloaded from file to prevent Rapidshare to delete untouched file";
            // 
            // btnTouchFiles
            // 
            this.btnTouchFiles.Location = new System.Drawing.Point(6, 3);
            this.btnTouchFiles.Name = "btnTouchFiles";
            this.btnTouchFiles.Size = new System.Drawing.Size(119, 23);
            this.btnTouchFiles.TabIndex = 0;
            this.btnTouchFiles.Text = "Touch selected files";
            this.btnTouchFiles.UseVisualStyleBackColor = true;
            this.btnTouchFiles.Click += new System.EventHandler(this.btnTouchFiles_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(6, 26);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(119, 23);
            this.btnRefresh.TabIndex = 1;
            this.btnRefresh.Text = "Refresh files";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(285, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "and more days";
            // 
            // edLastDays
            // 
            this.edLastDays.Location = new System.Drawing.Point(230, 6);
            this.edLastDays.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.edLastDays.Name = "edLastDays";
            this.edLastDays.Size = new System.Drawing.Size(49, 20);
            this.edLastDays.TabIndex = 0;
            this.edLastDays.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.edLastDays.ValueChanged += new System.EventHandler(this.edLastDays_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(213, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Filter files that were not downloaded for last ";
            // 
            // ControlSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ControlSearch";
            this.Size = new System.Drawing.Size(745, 451);
            this.PanelBase.ResumeLayout(false);
            this.PanelBase.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edLastDays)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label lbFileCount;
        private System.Windows.Forms.ListView lvFoundItems;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnNavigateFile;
        private System.Windows.Forms.TextBox edNavigateFile;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnFilter;
        private System.Windows.Forms.CheckBox chAllFiles;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lbRefreshList;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnTouchFiles;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown edLastDays;
        private System.Windows.Forms.Label label1;
    }
}
