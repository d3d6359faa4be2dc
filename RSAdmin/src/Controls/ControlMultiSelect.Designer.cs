namespace RS.Admin.Controls {
  partial class ControlMultiSelect {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.grouper1 = new global::MRG.Controls.UI.Grouper();
      this.lbUpdateStatus = new System.Windows.Forms.Label();
      this.gbCopyMove = new System.Windows.Forms.GroupBox();
      this.btnCopyMove = new System.Windows.Forms.Button();
      this.btnDestinationFolder = new global::RS.Admin.Controls.XPLinkLabel();
      this.label3 = new System.Windows.Forms.Label();
      this.cmbCopyMoveAction = new System.Windows.Forms.ComboBox();
      this.label2 = new System.Windows.Forms.Label();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.label4 = new System.Windows.Forms.Label();
      this.linkShowSelectionList = new global::RS.Admin.Controls.XPLinkLabel();
      this.btnDelete = new System.Windows.Forms.Button();
      this.lbFolderCount = new System.Windows.Forms.Label();
      this.lbFolder = new System.Windows.Forms.Label();
      this.lbFileCount = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.gbRemoveLinks = new System.Windows.Forms.GroupBox();
      this.btnRemoveLinks = new System.Windows.Forms.Button();
      this.grouper1.SuspendLayout();
      this.gbCopyMove.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.gbRemoveLinks.SuspendLayout();
      this.SuspendLayout();
      // 
      // grouper1
      // 
      this.grouper1.BackgroundColor = System.Drawing.SystemColors.Control;
      this.grouper1.BackgroundGradientColor = System.Drawing.Color.White;
      this.grouper1.BackgroundGradientMode = global::MRG.Controls.UI.Grouper.GroupBoxGradientMode.ForwardDiagonal;
      this.grouper1.BorderColor = System.Drawing.Color.Black;
      this.grouper1.BorderThickness = 1F;
      this.grouper1.Controls.Add(this.gbRemoveLinks);
      this.grouper1.Controls.Add(this.lbUpdateStatus);
      this.grouper1.Controls.Add(this.gbCopyMove);
      this.grouper1.Controls.Add(this.groupBox1);
      this.grouper1.CustomGroupBoxColor = System.Drawing.Color.White;
      this.grouper1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.grouper1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.grouper1.GroupImage = null;
      this.grouper1.GroupTitle = "Multi selection";
      this.grouper1.Location = new System.Drawing.Point(0, 0);
      this.grouper1.Name = "grouper1";
      this.grouper1.Padding = new System.Windows.Forms.Padding(20, 30, 20, 20);
      this.grouper1.PaintGroupBox = false;
      this.grouper1.RoundCorners = 5;
      this.grouper1.ShadowColor = System.Drawing.Color.DarkGray;
      this.grouper1.ShadowControl = false;
      this.grouper1.ShadowThickness = 3;
      this.grouper1.Size = new System.Drawing.Size(357, 320);
      this.grouper1.TabIndex = 14;
      // 
      // lbUpdateStatus
      // 
      this.lbUpdateStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.lbUpdateStatus.AutoSize = true;
      this.lbUpdateStatus.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lbUpdateStatus.Location = new System.Drawing.Point(18, 301);
      this.lbUpdateStatus.Name = "lbUpdateStatus";
      this.lbUpdateStatus.Size = new System.Drawing.Size(72, 11);
      this.lbUpdateStatus.TabIndex = 26;
      this.lbUpdateStatus.Text = "action successful";
      this.lbUpdateStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.lbUpdateStatus.Visible = false;
      // 
      // gbCopyMove
      // 
      this.gbCopyMove.Controls.Add(this.btnCopyMove);
      this.gbCopyMove.Controls.Add(this.btnDestinationFolder);
      this.gbCopyMove.Controls.Add(this.label3);
      this.gbCopyMove.Controls.Add(this.cmbCopyMoveAction);
      this.gbCopyMove.Controls.Add(this.label2);
      this.gbCopyMove.Dock = System.Windows.Forms.DockStyle.Top;
      this.gbCopyMove.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.gbCopyMove.Location = new System.Drawing.Point(20, 144);
      this.gbCopyMove.Name = "gbCopyMove";
      this.gbCopyMove.Size = new System.Drawing.Size(317, 98);
      this.gbCopyMove.TabIndex = 1;
      this.gbCopyMove.TabStop = false;
      this.gbCopyMove.Text = "Copy/move files";
      this.gbCopyMove.Visible = false;
      // 
      // btnCopyMove
      // 
      this.btnCopyMove.Location = new System.Drawing.Point(143, 68);
      this.btnCopyMove.Name = "btnCopyMove";
      this.btnCopyMove.Size = new System.Drawing.Size(119, 23);
      this.btnCopyMove.TabIndex = 8;
      this.btnCopyMove.Text = "Copy selected";
      this.btnCopyMove.UseVisualStyleBackColor = true;
      this.btnCopyMove.Click += new System.EventHandler(this.btnCopyMove_Click);
      // 
      // btnDestinationFolder
      // 
      this.btnDestinationFolder.ColorHover = System.Drawing.SystemColors.ActiveCaption;
      this.btnDestinationFolder.ColorNormal = System.Drawing.SystemColors.ControlText;
      this.btnDestinationFolder.ForeColor = System.Drawing.SystemColors.ControlText;
      this.btnDestinationFolder.Location = new System.Drawing.Point(143, 51);
      this.btnDestinationFolder.Name = "linkExportSimple";
      this.btnDestinationFolder.Size = new System.Drawing.Size(168, 16);
      this.btnDestinationFolder.TabIndex = 7;
      this.btnDestinationFolder.Text = "click to select destination";
      this.btnDestinationFolder.Click += new System.EventHandler(this.btnDestinationFolder_Click);
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(20, 52);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(121, 13);
      this.label3.TabIndex = 3;
      this.label3.Text = "Destination (sub)folder:";
      // 
      // cmbCopyMoveAction
      // 
      this.cmbCopyMoveAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbCopyMoveAction.FormattingEnabled = true;
      this.cmbCopyMoveAction.Items.AddRange(new object[] {
            "- none -",
            "Copy",
            "Move"});
      this.cmbCopyMoveAction.Location = new System.Drawing.Point(143, 23);
      this.cmbCopyMoveAction.Name = "cmbCopyMoveAction";
      this.cmbCopyMoveAction.Size = new System.Drawing.Size(119, 21);
      this.cmbCopyMoveAction.TabIndex = 2;
      this.cmbCopyMoveAction.SelectedIndexChanged += new System.EventHandler(this.cmbCopyMoveAction_SelectedIndexChanged);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(96, 26);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(41, 13);
      this.label2.TabIndex = 1;
      this.label2.Text = "Action:";
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.label4);
      this.groupBox1.Controls.Add(this.linkShowSelectionList);
      this.groupBox1.Controls.Add(this.btnDelete);
      this.groupBox1.Controls.Add(this.lbFolderCount);
      this.groupBox1.Controls.Add(this.lbFolder);
      this.groupBox1.Controls.Add(this.lbFileCount);
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
      this.groupBox1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.groupBox1.Location = new System.Drawing.Point(20, 30);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(317, 114);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Delete action";
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(64, 66);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(70, 13);
      this.label4.TabIndex = 9;
      this.label4.Text = "Selection list:";
      // 
      // linkShowSelectionList
      // 
      this.linkShowSelectionList.ColorHover = System.Drawing.SystemColors.ActiveCaption;
      this.linkShowSelectionList.ColorNormal = System.Drawing.SystemColors.ControlText;
      this.linkShowSelectionList.ForeColor = System.Drawing.SystemColors.ControlText;
      this.linkShowSelectionList.Location = new System.Drawing.Point(143, 65);
      this.linkShowSelectionList.Name = "linkExportSimple";
      this.linkShowSelectionList.Size = new System.Drawing.Size(143, 16);
      this.linkShowSelectionList.TabIndex = 8;
      this.linkShowSelectionList.Text = "click to show";
      this.linkShowSelectionList.Click += new System.EventHandler(this.linkShowFileList_Click);
      // 
      // btnDelete
      // 
      this.btnDelete.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.btnDelete.Location = new System.Drawing.Point(143, 85);
      this.btnDelete.Name = "btnDelete";
      this.btnDelete.Size = new System.Drawing.Size(119, 23);
      this.btnDelete.TabIndex = 4;
      this.btnDelete.Text = "Delete selected";
      this.btnDelete.UseVisualStyleBackColor = true;
      this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
      // 
      // lbFolderCount
      // 
      this.lbFolderCount.AutoSize = true;
      this.lbFolderCount.Location = new System.Drawing.Point(140, 41);
      this.lbFolderCount.Name = "lbFolderCount";
      this.lbFolderCount.Size = new System.Drawing.Size(13, 13);
      this.lbFolderCount.TabIndex = 3;
      this.lbFolderCount.Text = "0";
      // 
      // lbFolder
      // 
      this.lbFolder.AutoSize = true;
      this.lbFolder.Location = new System.Drawing.Point(64, 41);
      this.lbFolder.Name = "lbFolder";
      this.lbFolder.Size = new System.Drawing.Size(70, 13);
      this.lbFolder.TabIndex = 2;
      this.lbFolder.Text = "(Sub)folders:";
      // 
      // lbFileCount
      // 
      this.lbFileCount.AutoSize = true;
      this.lbFileCount.Location = new System.Drawing.Point(140, 20);
      this.lbFileCount.Name = "lbFileCount";
      this.lbFileCount.Size = new System.Drawing.Size(13, 13);
      this.lbFileCount.TabIndex = 1;
      this.lbFileCount.Text = "0";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(102, 20);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(32, 13);
      this.label1.TabIndex = 0;
      this.label1.Text = "Files:";
      // 
      // gbRemoveLinks
      // 
      this.gbRemoveLinks.Controls.Add(this.btnRemoveLinks);
      this.gbRemoveLinks.Dock = System.Windows.Forms.DockStyle.Top;
      this.gbRemoveLinks.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.gbRemoveLinks.Location = new System.Drawing.Point(20, 242);
      this.gbRemoveLinks.Name = "gbRemoveLinks";
      this.gbRemoveLinks.Size = new System.Drawing.Size(317, 53);
      this.gbRemoveLinks.TabIndex = 27;
      this.gbRemoveLinks.TabStop = false;
      this.gbRemoveLinks.Text = "Remove files links";
      // 
      // btnRemoveLinks
      // 
      this.btnRemoveLinks.Location = new System.Drawing.Point(47, 20);
      this.btnRemoveLinks.Name = "btnRemoveLinks";
      this.btnRemoveLinks.Size = new System.Drawing.Size(239, 23);
      this.btnRemoveLinks.TabIndex = 0;
      this.btnRemoveLinks.Text = "Remove files links from current (sub)folder";
      this.btnRemoveLinks.UseVisualStyleBackColor = true;
      this.btnRemoveLinks.Click += new System.EventHandler(this.btnRemoveLinks_Click);
      // 
      // ControlMultiSelect
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.grouper1);
      this.Name = "ControlMultiSelect";
      this.Size = new System.Drawing.Size(357, 320);
      this.grouper1.ResumeLayout(false);
      this.grouper1.PerformLayout();
      this.gbCopyMove.ResumeLayout(false);
      this.gbCopyMove.PerformLayout();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.gbRemoveLinks.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    private global::MRG.Controls.UI.Grouper grouper1;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.Label lbFolderCount;
    private System.Windows.Forms.Label lbFolder;
    private System.Windows.Forms.Label lbFileCount;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Button btnDelete;
    private System.Windows.Forms.GroupBox gbCopyMove;
    private System.Windows.Forms.ComboBox cmbCopyMoveAction;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private XPLinkLabel btnDestinationFolder;
    private System.Windows.Forms.Button btnCopyMove;
    private System.Windows.Forms.Label lbUpdateStatus;
    private XPLinkLabel linkShowSelectionList;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.GroupBox gbRemoveLinks;
    private System.Windows.Forms.Button btnRemoveLinks;
  }
}
