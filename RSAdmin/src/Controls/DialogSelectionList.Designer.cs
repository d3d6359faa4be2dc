namespace RS.Admin.Controls {
  partial class DialogSelectionList {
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
      this.btnClose = new System.Windows.Forms.Button();
      this.edSelectionList = new System.Windows.Forms.TextBox();
      this.grouper1.SuspendLayout();
      this.SuspendLayout();
      // 
      // grouper1
      // 
      this.grouper1.BackgroundColor = System.Drawing.SystemColors.Control;
      this.grouper1.BackgroundGradientColor = System.Drawing.Color.White;
      this.grouper1.BackgroundGradientMode = global::MRG.Controls.UI.Grouper.GroupBoxGradientMode.ForwardDiagonal;
      this.grouper1.BorderColor = System.Drawing.Color.Black;
      this.grouper1.BorderThickness = 1F;
      this.grouper1.Controls.Add(this.btnClose);
      this.grouper1.Controls.Add(this.edSelectionList);
      this.grouper1.CustomGroupBoxColor = System.Drawing.Color.White;
      this.grouper1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.grouper1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.grouper1.GroupImage = null;
      this.grouper1.GroupTitle = "Selection list";
      this.grouper1.Location = new System.Drawing.Point(0, 0);
      this.grouper1.Name = "grouper1";
      this.grouper1.Padding = new System.Windows.Forms.Padding(20, 30, 20, 20);
      this.grouper1.PaintGroupBox = false;
      this.grouper1.RoundCorners = 5;
      this.grouper1.ShadowColor = System.Drawing.Color.DarkGray;
      this.grouper1.ShadowControl = false;
      this.grouper1.ShadowThickness = 3;
      this.grouper1.Size = new System.Drawing.Size(588, 281);
      this.grouper1.TabIndex = 14;
      // 
      // btnClose
      // 
      this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnClose.Location = new System.Drawing.Point(503, 253);
      this.btnClose.Name = "btnClose";
      this.btnClose.Size = new System.Drawing.Size(75, 23);
      this.btnClose.TabIndex = 8;
      this.btnClose.Text = "&Close";
      this.btnClose.UseVisualStyleBackColor = true;
      // 
      // edSelectionList
      // 
      this.edSelectionList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.edSelectionList.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.edSelectionList.Location = new System.Drawing.Point(14, 33);
      this.edSelectionList.Multiline = true;
      this.edSelectionList.Name = "edSelectionList";
      this.edSelectionList.ReadOnly = true;
      this.edSelectionList.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.edSelectionList.Size = new System.Drawing.Size(562, 214);
      this.edSelectionList.TabIndex = 7;
      // 
      // DialogSelectionList
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnClose;
      this.ClientSize = new System.Drawing.Size(588, 281);
      this.Controls.Add(this.grouper1);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "DialogSelectionList";
      this.ShowIcon = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Rapidshare admin selection list";
      this.grouper1.ResumeLayout(false);
      this.grouper1.PerformLayout();
      this.ResumeLayout(false);
    }

    #endregion

    private global::MRG.Controls.UI.Grouper grouper1;
    private System.Windows.Forms.Button btnClose;
    private System.Windows.Forms.TextBox edSelectionList;
  }
}
