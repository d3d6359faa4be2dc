namespace RS.Admin
{
    partial class MainForm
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
            this.panelHeader = new SELDANOR.Admin.Controls.GradientPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbAccountType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.edUser = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.edPassword = new System.Windows.Forms.TextBox();
            this.btnLogin = new System.Windows.Forms.Button();
            this.chAutologon = new System.Windows.Forms.CheckBox();
            this.chAutoRefresh = new System.Windows.Forms.CheckBox();
            this.lbLoggedAs = new System.Windows.Forms.Label();
            this.tabMain = new System.Windows.Forms.TabControl();
            this.tabTree = new System.Windows.Forms.TabPage();
            this.splitTree = new System.Windows.Forms.SplitContainer();
            this.controlTree = new RS.Admin.Controls.ControlTree();
            this.controlFileInfo = new RS.Admin.Controls.ControlFileInfo();
            this.controlMultiSelect = new RS.Admin.Controls.ControlMultiSelect();
            this.gbAccount = new System.Windows.Forms.GroupBox();
            this.lbAccountInfo = new System.Windows.Forms.Label();
            this.tabSearch = new System.Windows.Forms.TabPage();
            this.controlSearch = new RS.Admin.Controls.ControlSearch();
            this.tabUpload = new System.Windows.Forms.TabPage();
            this.controlFilesUpload = new RS.Admin.Controls.ControlFilesUpload();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.lbStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.lbUploadsStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.panelHeader.SuspendLayout();
            this.tabMain.SuspendLayout();
            this.tabTree.SuspendLayout();
            this.splitTree.Panel1.SuspendLayout();
            this.splitTree.Panel2.SuspendLayout();
            this.splitTree.SuspendLayout();
            this.gbAccount.SuspendLayout();
            this.tabSearch.SuspendLayout();
            this.tabUpload.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.BackgroundMode = SELDANOR.Admin.Controls.FillMode.ThemeGradient;
            this.panelHeader.Controls.Add(this.label1);
            this.panelHeader.Controls.Add(this.cmbAccountType);
            this.panelHeader.Controls.Add(this.label2);
            this.panelHeader.Controls.Add(this.edUser);
            this.panelHeader.Controls.Add(this.label3);
            this.panelHeader.Controls.Add(this.edPassword);
            this.panelHeader.Controls.Add(this.btnLogin);
            this.panelHeader.Controls.Add(this.chAutologon);
            this.panelHeader.Controls.Add(this.chAutoRefresh);
            this.panelHeader.Controls.Add(this.lbLoggedAs);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(984, 62);
            this.panelHeader.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(8, 11);
            this.label1.Name = "label1";
            this.label1.Text = "Account:";
            // 
            // cmbAccountType
            // 
            this.cmbAccountType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAccountType.Items.AddRange(new object[] {
            "Premium",
            "Collector's"});
            this.cmbAccountType.Location = new System.Drawing.Point(66, 7);
            this.cmbAccountType.Name = "cmbAccountType";
            this.cmbAccountType.Size = new System.Drawing.Size(100, 21);
            this.cmbAccountType.TabIndex = 1;
            this.cmbAccountType.SelectedIndexChanged += new System.EventHandler(this.cmbAccountType_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(176, 11);
            this.label2.Name = "label2";
            this.label2.Text = "User:";
            // 
            // edUser
            // 
            this.edUser.Location = new System.Drawing.Point(214, 7);
            this.edUser.Name = "edUser";
            this.edUser.Size = new System.Drawing.Size(120, 20);
            this.edUser.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(344, 11);
            this.label3.Name = "label3";
            this.label3.Text = "Password:";
            // 
            // edPassword
            // 
            this.edPassword.Location = new System.Drawing.Point(404, 7);
            this.edPassword.Name = "edPassword";
            this.edPassword.PasswordChar = '*';
            this.edPassword.Size = new System.Drawing.Size(120, 20);
            this.edPassword.TabIndex = 3;
            // 
            // btnLogin
            // 
            this.btnLogin.Location = new System.Drawing.Point(534, 5);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(75, 23);
            this.btnLogin.TabIndex = 4;
            this.btnLogin.Text = "&Login";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // chAutologon
            // 
            this.chAutologon.AutoSize = true;
            this.chAutologon.BackColor = System.Drawing.Color.Transparent;
            this.chAutologon.Location = new System.Drawing.Point(66, 36);
            this.chAutologon.Name = "chAutologon";
            this.chAutologon.TabIndex = 5;
            this.chAutologon.Text = "Log in automatically";
            // 
            // chAutoRefresh
            // 
            this.chAutoRefresh.AutoSize = true;
            this.chAutoRefresh.BackColor = System.Drawing.Color.Transparent;
            this.chAutoRefresh.Location = new System.Drawing.Point(214, 36);
            this.chAutoRefresh.Name = "chAutoRefresh";
            this.chAutoRefresh.TabIndex = 6;
            this.chAutoRefresh.Text = "Refresh the tree online at login";
            // 
            // lbLoggedAs
            // 
            this.lbLoggedAs.AutoSize = true;
            this.lbLoggedAs.BackColor = System.Drawing.Color.Transparent;
            this.lbLoggedAs.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lbLoggedAs.Location = new System.Drawing.Point(620, 11);
            this.lbLoggedAs.Name = "lbLoggedAs";
            this.lbLoggedAs.Text = "Not logged in";
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.tabTree);
            this.tabMain.Controls.Add(this.tabSearch);
            this.tabMain.Controls.Add(this.tabUpload);
            this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.TabIndex = 1;
            // 
            // tabTree
            // 
            this.tabTree.Controls.Add(this.splitTree);
            this.tabTree.Name = "tabTree";
            this.tabTree.Padding = new System.Windows.Forms.Padding(3);
            this.tabTree.Text = "Tree";
            this.tabTree.UseVisualStyleBackColor = true;
            // 
            // splitTree
            // 
            this.splitTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitTree.Name = "splitTree";
            this.splitTree.Panel1.Controls.Add(this.controlTree);
            this.splitTree.Panel2.Controls.Add(this.controlFileInfo);
            this.splitTree.Panel2.Controls.Add(this.controlMultiSelect);
            this.splitTree.Panel2.Controls.Add(this.gbAccount);
            this.splitTree.Size = new System.Drawing.Size(970, 560);
            this.splitTree.SplitterDistance = 480;
            this.splitTree.TabIndex = 0;
            // 
            // controlTree
            // 
            this.controlTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlTree.Name = "controlTree";
            this.controlTree.TabIndex = 0;
            // 
            // controlFileInfo
            // 
            this.controlFileInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlFileInfo.Name = "controlFileInfo";
            this.controlFileInfo.TabIndex = 0;
            this.controlFileInfo.Visible = false;
            // 
            // controlMultiSelect
            // 
            this.controlMultiSelect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlMultiSelect.Name = "controlMultiSelect";
            this.controlMultiSelect.TabIndex = 1;
            this.controlMultiSelect.Visible = false;
            // 
            // gbAccount
            // 
            this.gbAccount.Controls.Add(this.lbAccountInfo);
            this.gbAccount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbAccount.Name = "gbAccount";
            this.gbAccount.TabIndex = 2;
            this.gbAccount.TabStop = false;
            this.gbAccount.Text = "Account";
            this.gbAccount.Visible = false;
            // 
            // lbAccountInfo
            // 
            this.lbAccountInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbAccountInfo.Name = "lbAccountInfo";
            this.lbAccountInfo.Padding = new System.Windows.Forms.Padding(6);
            // 
            // tabSearch
            // 
            this.tabSearch.Controls.Add(this.controlSearch);
            this.tabSearch.Name = "tabSearch";
            this.tabSearch.Padding = new System.Windows.Forms.Padding(3);
            this.tabSearch.Text = "Unused files";
            this.tabSearch.UseVisualStyleBackColor = true;
            // 
            // controlSearch
            // 
            this.controlSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlSearch.Name = "controlSearch";
            this.controlSearch.TabIndex = 0;
            // 
            // tabUpload
            // 
            this.tabUpload.Controls.Add(this.controlFilesUpload);
            this.tabUpload.Name = "tabUpload";
            this.tabUpload.Padding = new System.Windows.Forms.Padding(3);
            this.tabUpload.Text = "Upload";
            this.tabUpload.UseVisualStyleBackColor = true;
            // 
            // controlFilesUpload
            // 
            this.controlFilesUpload.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlFilesUpload.Name = "controlFilesUpload";
            this.controlFilesUpload.TabIndex = 0;
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lbStatus,
            this.lbUploadsStatus});
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.TabIndex = 2;
            // 
            // lbStatus
            // 
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Spring = true;
            this.lbStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbUploadsStatus
            // 
            this.lbUploadsStatus.Name = "lbUploadsStatus";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 661);
            this.Controls.Add(this.tabMain);
            this.Controls.Add(this.panelHeader);
            this.Controls.Add(this.statusStrip);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Rapidshare admin";
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            this.tabMain.ResumeLayout(false);
            this.tabTree.ResumeLayout(false);
            this.splitTree.Panel1.ResumeLayout(false);
            this.splitTree.Panel2.ResumeLayout(false);
            this.splitTree.ResumeLayout(false);
            this.gbAccount.ResumeLayout(false);
            this.tabSearch.ResumeLayout(false);
            this.tabUpload.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private SELDANOR.Admin.Controls.GradientPanel panelHeader;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbAccountType;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox edUser;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox edPassword;
        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.CheckBox chAutologon;
        private System.Windows.Forms.CheckBox chAutoRefresh;
        private System.Windows.Forms.Label lbLoggedAs;
        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.TabPage tabTree;
        private System.Windows.Forms.SplitContainer splitTree;
        private RS.Admin.Controls.ControlTree controlTree;
        private RS.Admin.Controls.ControlFileInfo controlFileInfo;
        private RS.Admin.Controls.ControlMultiSelect controlMultiSelect;
        private System.Windows.Forms.GroupBox gbAccount;
        private System.Windows.Forms.Label lbAccountInfo;
        private System.Windows.Forms.TabPage tabSearch;
        private RS.Admin.Controls.ControlSearch controlSearch;
        private System.Windows.Forms.TabPage tabUpload;
        private RS.Admin.Controls.ControlFilesUpload controlFilesUpload;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel lbStatus;
        private System.Windows.Forms.ToolStripStatusLabel lbUploadsStatus;
    }
}
