namespace RS.Admin.Controls
{
    partial class ControlTree
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlTree));
            this.treeImages = new System.Windows.Forms.ImageList(this.components);
            this.Tree = new CodersLab.Windows.Controls.TreeView();
            this.ctxMenuTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctxItemRefreshCurrent = new System.Windows.Forms.ToolStripMenuItem();
            this.mniRefreshAllFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mniExpandAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mniCollapseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.panelSearch = new System.Windows.Forms.Panel();
            this.btnSearch = new System.Windows.Forms.Button();
            this.edSearch = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ctxMenuTree.SuspendLayout();
            this.panelSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeImages
            // 
            this.treeImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeImages.ImageStream")));
            this.treeImages.TransparentColor = System.Drawing.Color.Fuchsia;
            this.treeImages.Images.SetKeyName(0, "cube_blue.png");
            this.treeImages.Images.SetKeyName(1, "folder_refresh.png");
            this.treeImages.Images.SetKeyName(2, "folder.png");
            this.treeImages.Images.SetKeyName(3, "folder_add.png");
            this.treeImages.Images.SetKeyName(4, "folder_closed.png");
            this.treeImages.Images.SetKeyName(5, "folder_into.png");
            this.treeImages.Images.SetKeyName(6, "folder_lock.png");
            this.treeImages.Images.SetKeyName(7, "file_locked.bmp");
            this.treeImages.Images.SetKeyName(8, "file.bmp");
            this.treeImages.Images.SetKeyName(9, "search.png");
            // 
            // Tree
            // 
            this.Tree.AllowDrop = true;
            this.Tree.BackColor = System.Drawing.SystemColors.Window;
            this.Tree.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Tree.ContextMenuStrip = this.ctxMenuTree;
            this.Tree.Cursor = System.Windows.Forms.Cursors.Default;
            this.Tree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Tree.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Tree.FullRowSelect = true;
            this.Tree.HideSelection = false;
            this.Tree.ImageIndex = 0;
            this.Tree.ImageList = this.treeImages;
            this.Tree.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(157)))), ((int)(((byte)(161)))));
            this.Tree.Location = new System.Drawing.Point(0, 27);
            this.Tree.Name = "Tree";
            this.Tree.SelectedImageIndex = 0;
            this.Tree.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.Tree.SelectionMode = CodersLab.Windows.Controls.TreeViewSelectionMode.MultiSelectSameParent;
            this.Tree.ShowNodeToolTips = true;
            this.Tree.Size = new System.Drawing.Size(346, 422);
            this.Tree.TabIndex = 4;
            this.Tree.DragLeave += new System.EventHandler(this.Tree_DragLeave);
            this.Tree.DragDrop += new System.Windows.Forms.DragEventHandler(this.Tree_DragDrop);
            this.Tree.DragEnter += new System.Windows.Forms.DragEventHandler(this.Tree_DragEnter);
            this.Tree.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.Tree_ItemDrag);
            this.Tree.DragOver += new System.Windows.Forms.DragEventHandler(this.Tree_DragOver);
            this.Tree.SelectionsChanged += new System.EventHandler(this.Tree_SelectionChanged);
            // 
            // ctxMenuTree
            // 
            this.ctxMenuTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxItemRefreshCurrent,
            this.mniRefreshAllFiles,
            this.toolStripMenuItem1,
            this.mniExpandAll,
            this.mniCollapseAll});
            this.ctxMenuTree.Name = "ctxMenuTree";
            this.ctxMenuTree.Size = new System.Drawing.Size(162, 120);
            this.ctxMenuTree.Opening += new System.ComponentModel.CancelEventHandler(this.ctxMenuTree_Opening);
            // 
            // ctxItemRefreshCurrent
            // 
            this.ctxItemRefreshCurrent.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.ctxItemRefreshCurrent.Name = "ctxItemRefreshCurrent";
            this.ctxItemRefreshCurrent.Size = new System.Drawing.Size(161, 22);
            this.ctxItemRefreshCurrent.Text = "Refresh current";
            this.ctxItemRefreshCurrent.Click += new System.EventHandler(this.ctxItemRefreshCurrent_Click);
            // 
            // mniRefreshAllFiles
            // 
            this.mniRefreshAllFiles.Name = "mniRefreshAllFiles";
            this.mniRefreshAllFiles.Size = new System.Drawing.Size(161, 22);
            this.mniRefreshAllFiles.Text = "Refresh all files";
            this.mniRefreshAllFiles.Visible = false;
            this.mniRefreshAllFiles.Click += new System.EventHandler(this.mniRefreshAllFiles_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(158, 6);
            // 
            // mniExpandAll
            // 
            this.mniExpandAll.Name = "mniExpandAll";
            this.mniExpandAll.Size = new System.Drawing.Size(161, 22);
            this.mniExpandAll.Text = "Expand all";
            this.mniExpandAll.Click += new System.EventHandler(this.mniExpandAll_Click);
            // 
            // mniCollapseAll
            // 
            this.mniCollapseAll.Name = "mniCollapseAll";
            this.mniCollapseAll.Size = new System.Drawing.Size(161, 22);
            this.mniCollapseAll.Text = "Collapse all";
            this.mniCollapseAll.Click += new System.EventHandler(this.mniCollapseAll_Click);
            // 
            // panelSearch
            // 
            this.panelSearch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelSearch.Controls.Add(this.btnSearch);
            this.panelSearch.Controls.Add(this.edSearch);
            this.panelSearch.Controls.Add(this.label1);
            this.panelSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSearch.Location = new System.Drawing.Point(0, 0);
            this.panelSearch.Name = "panelSearch";
            this.panelSearch.Size = new System.Drawing.Size(346, 27);
            this.panelSearch.TabIndex = 6;
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearch.ImageIndex = 9;
            this.btnSearch.ImageList = this.treeImages;
            this.btnSearch.Location = new System.Drawing.Point(303, 1);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(38, 23);
            this.btnSearch.TabIndex = 2;
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // edSearch
            // 
            this.edSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.edSearch.Location = new System.Drawing.Point(53, 2);
            this.edSearch.Name = "edSearch";
            this.edSearch.Size = new System.Drawing.Size(247, 20);
            this.edSearch.TabIndex = 1;
            this.edSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edSearch_KeyDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Search:";
            // 
            // ControlTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Tree);
            this.Controls.Add(this.panelSearch);
            this.Name = "ControlTree";
            this.Size = new System.Drawing.Size(346, 449);
            this.ctxMenuTree.ResumeLayout(false);
            this.panelSearch.ResumeLayout(false);
            this.panelSearch.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ImageList treeImages;
        internal CodersLab.Windows.Controls.TreeView Tree;
        private System.Windows.Forms.ContextMenuStrip ctxMenuTree;
        private System.Windows.Forms.ToolStripMenuItem ctxItemRefreshCurrent;
        private System.Windows.Forms.ToolStripMenuItem mniRefreshAllFiles;
        private System.Windows.Forms.Panel panelSearch;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.TextBox edSearch;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mniExpandAll;
        private System.Windows.Forms.ToolStripMenuItem mniCollapseAll;
    }
}
