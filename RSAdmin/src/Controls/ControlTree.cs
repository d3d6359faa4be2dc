/*
 * Shows the profile loaded through RSLogic as a tree: one root node, then folders, their
 * subfolders and file nodes, with each node's Tag holding its IEntityInfo. RefreshTree and
 * RefreshAllFiles reload data through RSLogic and rebuild every node with PopulateTree, which
 * descends folder by folder and ends each node in AddTreeNode and PopulateNode. The lookup methods
 * map entities back to nodes by comparing Tags, and selection changes go out through
 * AfterSelectNode. Drag and drop moves or copies file nodes onto folder nodes, changes the links
 * through RSLogic and patches the affected nodes instead of rebuilding the tree. The
 * loadOnlyFolders flag is read at every populate step and leaves file nodes out.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using RS.Admin.Code;
using CodersLab.Windows.Controls;

namespace RS.Admin.Controls
{
    public partial class ControlTree : UserControl
    {
        /// <summary>
        /// Data format key for a drag started in Tree_ItemDrag, whose payload is the tree's
        /// NodesCollection of selected nodes; DragOver and DragDrop ignore any other payload.
        /// </summary>
        private static readonly Type type_nodecoll = typeof(NodesCollection);
        //INTERNAL MEMBERS===================================================
        internal bool loadOnlyFolders = false;
        /// <summary>
        /// Bounds of the node painted as the current drop target, or Rectangle.Empty when nothing
        /// has been painted since DragEnter; DragOver repaints only when the target's bounds differ
        /// from this.
        /// </summary>
        private Rectangle highLightedRect;

        //EVENT HANDLERS=====================================================
        internal EventHandler<SelectNodeEventArgs> AfterSelectNode;
        /// <summary>
        /// Raised through FireAfterRefresh after every RefreshTree and RefreshAllFiles call,
        /// whether or not the reload succeeded.
        /// </summary>
        internal EventHandler AfterRefresh;

        //PUBLIC INTERFACE==================================================
        public ControlTree()
        {
            // Creates the tree, context menu and search panel; every other member uses Tree, so
            // nothing may run before this.
            InitializeComponent();
        }

        //INTERNAL INTERFACE==================================================
        internal void EnabledSearch(bool enable)
        {
            // Tree is docked Fill, so hiding the top-docked search panel lets the tree take its
            // height.
            panelSearch.Visible = enable;
        }

        internal void RefreshTree(bool offlineTree)
        {
            try
            {
                // The flag picks the offline or online profile; a failure here skips repopulating
                // but AfterRefresh is still raised below.
                RSLogic.LoadProfile(offlineTree);
                PopulateTree();
                // RootNode is safe here because PopulateTree always adds the root node first.
                SetSingleSelectedNode(RootNode);
            }
            finally
            {
                // In finally, so listeners hear of the refresh even when loading throws; the
                // exception itself still reaches the caller.
                FireAfterRefresh();
            }
        }

        private void FireAfterRefresh()
        {
            // Handler exceptions are logged and swallowed, so a failing listener cannot replace an
            // exception from the refresh or stop RefreshAllFiles from re-enabling the UI after
            // this call.
            if (AfterRefresh != null)
                try
                {
                    AfterRefresh(this, null);
                }
                catch (Exception ex)
                {
                    Util.DebugWrite("Control.RefreshTree", ex);
                }
        }

        /// <summary>
        /// Unlike RefreshTree it does not reselect the root node afterwards; the UI stays disabled
        /// for the whole reload and is enabled again even if it throws.
        /// </summary>
        public void RefreshAllFiles()
        {
            UIContext.DisableUI();
            try
            {
                RSLogic.RefreshAllFiles();
                PopulateTree();
            }
            finally
            {
                FireAfterRefresh();
                UIContext.ClearStatusText();
                UIContext.EnableUI();
            }
        }

        internal TreeNode RootNode
        {
            get
            {
                // Throws on an empty tree, for example after ClearAll, until PopulateTree runs
                // again.
                return Tree.Nodes[0];
            }
        }

        internal TreeViewSelectionMode SelectionMode
        {
            // Passes through to the tree, which the designer sets to MultiSelectSameParent.
            get { return Tree.SelectionMode; }
            set { Tree.SelectionMode = value; }
        }

        internal void PopulateTree()
        {
            // Old nodes are cleared before BeginUpdate; only the rebuild runs inside the update
            // block.
            Tree.Nodes.Clear();
            Tree.BeginUpdate();
            try
            {
                RootFolder RootFolder = RSLogic.Ctx.RootFolder;

                // Only the root node is created expanded; folder nodes below it start collapsed.
                TreeNode nodeRoot = AddTreeNode(RootFolder, null, true);

                PopulateFolders(RootFolder.Folders.Values, nodeRoot, false);

                // A root file is listed here only when HaveFileOwner finds no owning folder; a
                // file linked into folders appears under those folders instead, so each file shows
                // either under the root or under its owners.
                if (!loadOnlyFolders)
                {
                    List<string> orphanFilesUrl = new List<string>();
                    foreach (string fileUrl in RootFolder.Files.Keys)
                    {
                        if (!RSLogic.Ctx.HaveFileOwner(fileUrl))
                        {
                            orphanFilesUrl.Add(fileUrl);
                        }
                    }
                    PopulateFiles(orphanFilesUrl, nodeRoot, false);
                }

            }
            finally
            {
                // EndUpdate sits in finally so the tree is redrawn even when a lookup in the
                // populate steps throws.
                Tree.EndUpdate();
            }
        }

        /// <summary>
        /// Each folder node is added before its children are built, so PopulateFolder always gets a
        /// node that is already in the tree.
        /// </summary>
        private void PopulateFolders(ICollection<FolderInfo> folders, TreeNode parentNode, bool expand)
        {
            TreeNode treeNode;
            foreach (FolderInfo folderInfo in folders)
            {
                treeNode = AddTreeNode(folderInfo, parentNode, expand);

                PopulateFolder(treeNode, folderInfo, expand);
            }
        }

        /// <summary>
        /// Removes the node's children first, so it can rebuild an existing node in place, as the
        /// Refresh menu item does after reparsing a folder. Subfolders go in before files, so
        /// subfolder nodes always come first under a folder.
        /// </summary>
        internal void PopulateFolder(TreeNode folderNode, FolderInfo folderInfo, bool expand)
        {
            folderNode.Nodes.Clear();
            if (folderInfo.Subfolders.Count > 0)
            {
                PopulateSubFolders(folderInfo.Subfolders.Values, folderNode, expand);
            }

            if (!loadOnlyFolders)
            {
                if (folderInfo.Files.Count > 0)
                {
                    // Files is a list of file URLs that PopulateFiles resolves against the root's
                    // file dictionary.
                    PopulateFiles(folderInfo.Files, folderNode, expand);
                }
            }

        }

        private void PopulateSubFolders(ICollection<SubFolderInfo> subfolders, TreeNode parentNode, bool expand)
        {
            TreeNode treeNode;
            foreach (SubFolderInfo subfolderInfo in subfolders)
            {
                treeNode = AddTreeNode(subfolderInfo, parentNode, expand);
                PopulateSubFolder(treeNode, subfolderInfo, expand);
            }
        }

        /// <summary>
        /// Subfolder nodes only hold files; no level is built below a subfolder. Existing children
        /// are cleared so the node can be rebuilt in place.
        /// </summary>
        internal void PopulateSubFolder(TreeNode subFolderNode, SubFolderInfo subfolder, bool expand)
        {
            subFolderNode.Nodes.Clear();

            if (subfolder.Files.Count > 0 && !loadOnlyFolders)
            {
                PopulateFiles(subfolder.Files, subFolderNode, expand);
            }
        }

        /// <summary>
        /// Every URL must be a key of RootFolder.Files, otherwise the indexer throws
        /// KeyNotFoundException. A file listed under several folders gets one node per folder, each
        /// tagged with the same FileInfo object from the dictionary.
        /// </summary>
        private void PopulateFiles(List<string> filesUrl, TreeNode parentNode, bool expand)
        {
            Dictionary<string, FileInfo> files = RSLogic.Ctx.RootFolder.Files;
            FileInfo fileInfo;
            foreach (string fileUrl in filesUrl)
            {
                fileInfo = files[fileUrl];
                AddTreeNode(fileInfo, parentNode, expand);
            }
        }

        internal TreeNode AddTreeNode(IEntityInfo entityInfo, TreeNode parentNode, bool expand)
        {
            TreeNodeCollection nodes;
            // A null parent adds the node at the top level, which only PopulateTree does, for the
            // root.
            if (parentNode != null)
                nodes = parentNode.Nodes;
            else
                nodes = Tree.Nodes;

            TreeNode treeNode = nodes.Add(entityInfo.Name);
            // The text given to Add is set again by PopulateNode, which also sets the icon and the
            // Tag every later lookup relies on.
            PopulateNode(treeNode, entityInfo, expand);
            return treeNode;
        }

        /// <summary>
        /// Also called by RefreshNode on an existing node to redraw its text and icon from its
        /// entity without touching its children.
        /// </summary>
        internal void PopulateNode(TreeNode TreeNode, IEntityInfo entityInfo, bool expand)
        {
            TreeNode.Text = entityInfo.Name;
            TreeNode.ImageIndex = GetImageIndex(entityInfo);
            // The selected icon is the same as the normal one, so selecting a node does not change
            // its picture.
            TreeNode.SelectedImageIndex = TreeNode.ImageIndex;
            TreeNode.Tag = entityInfo;

            if (expand)
                TreeNode.Expand();
        }

        /// <summary>
        /// Indexes into treeImages as keyed in the designer: 8 is file.bmp, 4 folder_closed.png, 6
        /// folder_lock.png and 0 cube_blue.png for any other type, such as the root.
        /// </summary>
        private int GetImageIndex(IEntityInfo entityInfo)
        {
            switch (entityInfo.EntityType)
            {
                case EntityInfoType.File: return 8;

                case EntityInfoType.Folder:
                    FolderInfo folder = entityInfo as FolderInfo;
                    // A null or empty password both count as no password; for example Password ""
                    // gives 4 and "x" gives 6.
                    if (folder.Password == null || folder.Password.Length <= 0)
                        return 4;
                    else
                        return 6;

                case EntityInfoType.Subfolder:
                    SubFolderInfo subf = entityInfo as SubFolderInfo;
                    if (subf.Password == null || subf.Password.Length <= 0)
                        return 4;
                    else
                        return 6;

                default:
                    return 0;
            }
        }

        internal TreeNode GetFocusedNode()
        {
            // Returns null unless exactly one node is selected.
            return GetSingleSelectedNode();
        }

        internal IEntityInfo GetEntityInfo(TreeNode TreeNode)
        {
            // Also yields null for a node whose Tag is not an IEntityInfo.
            if (TreeNode == null) return null;
            return TreeNode.Tag as IEntityInfo;
        }

        internal EntityInfoTreeNodes FindEntities(List<IEntityInfo> entities, bool expandParents)
        {
            // Searches the whole tree without changing the selection.
            return FindAndSelectEntityInfo(entities, false, expandParents);
        }

        internal TreeNode FindAndSelectSingleEntityInfo(IEntityInfo entityInfo, bool select, bool expandParents)
        {
            return FindAndSelectSingleEntityInfo(Tree.Nodes, entityInfo, select, expandParents);
        }

        /// <summary>
        /// Returns a node only when the entity matches exactly one node; a file linked into two
        /// folders has two nodes and gives null.
        /// </summary>
        internal TreeNode FindAndSelectSingleEntityInfo(TreeNodeCollection nodes, IEntityInfo entityInfo, bool select, bool expandParents)
        {
            List<TreeNode> foundNodes = FindAndSelectEntityInfo(nodes, entityInfo, select, expandParents);
            if (foundNodes.Count == 1)
            {
                return foundNodes[0];
            }
            return null;
        }

        internal List<TreeNode> FindAndSelectEntityInfo(TreeNodeCollection nodes, IEntityInfo entityInfo, bool select, bool expandParents)
        {
            // Wraps the single entity in a list; an entity with no node gives an empty list rather
            // than null.
            EntityInfoTreeNodes result = FindAndSelectEntityInfo(nodes, new List<IEntityInfo>(new IEntityInfo[] { entityInfo }), select, expandParents);
            if (result.ContainsKey(entityInfo))
            {
                return result[entityInfo];
            }
            else
            {
                return new List<TreeNode>();
            }
        }

        internal EntityInfoTreeNodes FindAndSelectEntityInfo(List<IEntityInfo> entities, bool select, bool expandParents)
        {
            return FindAndSelectEntityInfo(Tree.Nodes, entities, select, expandParents);
        }

        /// <summary>
        /// Checks every node at one level before descending into the nodes that have children, one
        /// level at a time. When select is true each match calls SetSingleSelectedNode, which
        /// clears the selection first, so only the last match visited stays selected: with matches
        /// at the top level and one level down, the deeper one wins.
        /// </summary>
        internal EntityInfoTreeNodes FindAndSelectEntityInfo(TreeNodeCollection nodes, List<IEntityInfo> entities, bool select, bool expandParents)
        {
            EntityInfoTreeNodes foundNodes = new EntityInfoTreeNodes();

            List<TreeNode> scanNodes = new List<TreeNode>();

            foreach (TreeNode n in nodes)
            {
                IEntityInfo entityInfo = n.Tag as IEntityInfo;
                // Matches through the list's Contains, which uses the entity's Equals; a node with
                // no entity Tag gives null here.
                if (entities.Contains(entityInfo))
                {
                    // Found searched item
                    if (select)
                    {
                        SetSingleSelectedNode(n);
                    }
                    foundNodes.Add(entityInfo, n);
                }

                if (n.Nodes.Count > 0)
                {
                    scanNodes.Add(n);
                }
            }

            if (scanNodes.Count > 0)
            {
                EntityInfoTreeNodes subNodes;
                foreach (TreeNode n in scanNodes)
                {
                    // Recursive calls pass expandParents false, so ancestors are expanded once
                    // below, for all matches gathered from every level.
                    subNodes = FindAndSelectEntityInfo(n.Nodes, entities, select, false);
                    foundNodes.Merge(subNodes);
                }
            }

            if (foundNodes.Count > 0)
            {
                if (expandParents)
                {
                    foreach (TreeNode n in foundNodes.GetAllNodes())
                    {
                        // Walks from each match to the top, expanding every ancestor so the match
                        // can be shown.
                        for (TreeNode parent = n.Parent; parent != null; parent = parent.Parent)
                        {
                            parent.Expand();
                        }
                    }
                }
            }

            return foundNodes;
        }

        public void SelectRootNode(bool expand)
        {
            // Throws when the tree is empty, as after ClearAll.
            TreeNode nodeRoot = Tree.Nodes[0];
            SetSingleSelectedNode(nodeRoot);
            if (expand)
            {
                // The collapse and expand pair leaves the root expanded and scrolled into view.
                nodeRoot.Collapse();
                nodeRoot.Expand();
                nodeRoot.EnsureVisible();
            }
        }

        internal void RefreshNode(TreeNode TreeNode)
        {
            // A null node is ignored; otherwise its text and icon are rebuilt from its current
            // Tag, for example switching between the plain and locked folder icon after a password
            // change.
            if (TreeNode == null) return;
            IEntityInfo entityInfo = GetEntityInfo(TreeNode);
            PopulateNode(TreeNode, entityInfo, false);
        }

        internal TreeNode GetSingleSelectedNode()
        {
            // Null for both an empty selection and a multiple one.
            return Tree.SelectedNodes.Count == 1 ? Tree.SelectedNodes[0] : null;
        }

        internal List<IEntityInfo> GetSelectedEntities()
        {
            List<TreeNode> selTreeNodes = new List<TreeNode>();
            foreach (TreeNode selNode in Tree.SelectedNodes)
            {
                selTreeNodes.Add(selNode);
            }

            // Index is the position among the node's siblings, so this sort gives tree order only
            // when all selected nodes share one parent; for indices 3, 0, 2 the result is 0, 2, 3.
            selTreeNodes.Sort(delegate(TreeNode x, TreeNode y) { return x.Index - y.Index; });

            List<IEntityInfo> selEntities = new List<IEntityInfo>();
            foreach (TreeNode treeNode in selTreeNodes)
            {
                selEntities.Add(GetEntityInfo(treeNode));
            }

            return selEntities;
        }

        internal void SetSingleSelectedNode(TreeNode node)
        {
            // Clearing first makes the node the only selection; node must not be null, since
            // EnsureVisible is called on it.
            Tree.SelectedNodes.Clear();
            Tree.SelectedNodes.Add(node);
            node.EnsureVisible();
        }

        void Tree_SelectionChanged(object sender, EventArgs e)
        {
            // Nothing is computed when no handler is attached.
            if (AfterSelectNode != null)
            {
                TreeNode parentNode = null;
                if (Tree.SelectedNodes.Count > 0)
                {
                    // The parent of the first selected node, or null when nothing is selected or
                    // the root itself is selected.
                    parentNode = Tree.SelectedNodes[0].Parent;
                }
                AfterSelectNode(sender, new SelectNodeEventArgs(GetSelectedEntities(), parentNode));
            }
        }

        #region DragEvents
        void Tree_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The tree passes all selected nodes as one NodesCollection, which becomes the drag
            // payload unchanged.
            NodesCollection item = e.Item as NodesCollection;
            bool folderNodesSelected = false;
            foreach (TreeNode selNode in item)
            {
                // A single folder, subfolder or root node among the selected nodes cancels the
                // whole drag, so only file nodes are ever dragged.
                if (GetEntityInfo(selNode).EntityType != EntityInfoType.File)
                {
                    folderNodesSelected = true;
                    break;
                }
            }
            if (!folderNodesSelected)
                this.DoDragDrop(e.Item, DragDropEffects.Move | DragDropEffects.Copy);
        }
        void Tree_DragEnter(object sender, DragEventArgs e)
        {
            // Both effects are offered here; DragOver narrows them for each target.
            e.Effect = DragDropEffects.Move | DragDropEffects.Copy;
            // Forces the first DragOver to paint a highlight, since any node's bounds then differ
            // from the stored rectangle.
            highLightedRect = Rectangle.Empty;
        }
        void Tree_DragDrop(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(type_nodecoll)) return;

            // Event coordinates are screen coordinates and must be converted before GetNodeAt.
            Point pt = Tree.PointToClient(new Point(e.X, e.Y));
            TreeNode destinationNode = Tree.GetNodeAt(pt);
            if (destinationNode == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            IEntityInfo destinationEntityInfo = GetEntityInfo(destinationNode);
            EntityInfoType destinationType = destinationEntityInfo.EntityType;

            if (destinationType == EntityInfoType.File)
            {
                e.Effect = DragDropEffects.None;
            }
            else
            {
                NodesCollection nodeItems = (NodesCollection)e.Data.GetData(type_nodecoll);
                // The same checks as DragOver are run again, so a drop on a file node or on a
                // folder that already owns a dragged file changes nothing.
                if (!CheckDraggedNodes(nodeItems, destinationNode))
                {
                    e.Effect = DragDropEffects.None;
                }
                else
                {
                    bool dragCopy = (e.KeyState & 8) == 8; // CTRL
                    // When the dialog is shown, its answer decides: cancelling drops nothing, and
                    // after confirming the copy flag comes from Config.Instance.DragDefaultCopy
                    // instead of the Ctrl key, which only counts when the dialog is suppressed.
                    if (!Config.Instance.DragConfirmDontAsk)
                    {
                        if (!DialogDragConfirm.ShowDialog(dragCopy))
                        {
                            e.Effect = DragDropEffects.None;
                            ClearDragHighlight();
                            return;
                        }
                        dragCopy = Config.Instance.DragDefaultCopy;
                    }

                    UIContext.DisableUI();
                    try
                    {

                        // Dragged nodes may be removed below, so the old selection is cleared
                        // before they change.
                        Tree.SelectedNodes.Clear();
                        foreach (TreeNode draggedTreeNode in nodeItems)
                        {
                            if (destinationNode.Equals(draggedTreeNode)) continue;

                            FileInfo fileInfo = GetEntityInfo(draggedTreeNode) as FileInfo;
                            // A file with owner folders, dropped without copy, is unlinked from
                            // the folder it was dragged from; a copy keeps that link and only adds
                            // the new one.
                            bool wasLinkedToOtherFolder = fileInfo.OwnerFolders.Count > 0;
                            TreeNode parentTreeNode = draggedTreeNode.Parent;
                            bool removeDraggedNode = false;
                            IEntityInfo parentEntityInfo = GetEntityInfo(parentTreeNode);

                            if (wasLinkedToOtherFolder && !dragCopy) //from other folder, drag move
                            {
                                removeDraggedNode = RSLogic.RemoveChildEntities(parentEntityInfo, fileInfo);
                            }

                            // The destination node gets a new file node only when RSLogic reports
                            // the link was created.
                            bool created = RSLogic.CreateFileLink(fileInfo, destinationEntityInfo);

                            if (created)
                            {
                                AddTreeNode(fileInfo, destinationNode, false);
                            }

                            // A file dragged from the root always leaves the root node, in line
                            // with PopulateTree, which lists only files without owner folders
                            // there.
                            if (removeDraggedNode || parentEntityInfo.EntityType == EntityInfoType.Root)
                                draggedTreeNode.Remove();
                        }
                        // Collapsing and expanding again leaves the destination open, showing the
                        // file nodes just added.
                        destinationNode.Collapse();
                        destinationNode.Expand();
                    }
                    finally
                    {
                        // In finally, so the UI is enabled again even when an RSLogic call throws
                        // part way through the loop.
                        UIContext.ClearStatusText();
                        UIContext.EnableUI();
                    }
                }
            }

        }

        /// <summary>
        /// A file target is never valid. For the root target every dragged file must already belong
        /// to some folder, so a file already listed under the root cannot be dropped there again. A
        /// folder target is keyed by Id and a subfolder by FullPath, and no dragged file may
        /// already list that key as an owner. The first failing file rejects the whole set:
        /// dragging two files to folder X when the second is already in X gives false.
        /// </summary>
        bool CheckDraggedNodes(NodesCollection nodes, TreeNode destinationNode)
        {
            IEntityInfo destinationEntity = GetEntityInfo(destinationNode);
            bool valid = !(destinationEntity is FileInfo);

            bool rootDestination = destinationEntity is RootFolder;
            string destinationFolderId = null;
            if (destinationEntity is FolderInfo)
            {
                destinationFolderId = ((FolderInfo)destinationEntity).Id;
            }
            else if (destinationEntity is SubFolderInfo)
            {
                destinationFolderId = ((SubFolderInfo)destinationEntity).FullPath;
            }

            if (valid)
            {
                FileInfo file;
                foreach (TreeNode compTreeNode in nodes)
                {
                    file = GetEntityInfo(compTreeNode) as FileInfo;
                    if (rootDestination)
                    {
                        //Not verify file is valid if is to mode to Root
                        valid = file.OwnerFolders.Count > 0;
                    }
                    else
                    {
                        //Check not allow drop to same folder
                        valid = file.FindOwnerFolderIndex(destinationFolderId) == -1;
                    }
                    if (!valid)
                        break;
                }
            }
            return valid;
        }

        /// <summary>
        /// Runs on every pointer move, so it repaints only when the node under the pointer changes.
        /// </summary>
        void Tree_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(type_nodecoll))
            {
                Point pt = Tree.PointToClient(new Point(e.X, e.Y));
                TreeNode destinationNode = Tree.GetNodeAt(pt);
                if (destinationNode == null)
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }
                IEntityInfo destinationEntityInfo = GetEntityInfo(destinationNode);

                if (destinationEntityInfo.EntityType == EntityInfoType.File)
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }
                else
                {
                    NodesCollection nodeItems = (NodesCollection)e.Data.GetData(type_nodecoll);
                    if (!CheckDraggedNodes(nodeItems, destinationNode))
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }
                }

                // KeyState bit 8 is Ctrl: copy needs Ctrl and a source that allows copy; otherwise
                // move, if the source allows it.
                if ((e.KeyState & 8) == 8 && (e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
                {
                    e.Effect = DragDropEffects.Move;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }

                Graphics g;
                // The translucent fill with alpha 64 is drawn straight onto the tree window,
                // outside its normal painting, and stays until ClearDragHighlight invalidates that
                // area.
                if (highLightedRect != destinationNode.Bounds)
                {
                    ClearDragHighlight();
                    highLightedRect = destinationNode.Bounds;
                    g = Graphics.FromHwnd(Tree.Handle);
                    using (SolidBrush highlightBrush = new SolidBrush(Color.FromArgb(64, Color.FromKnownColor(KnownColor.Highlight))))
                    {
                        g.FillRectangle(highlightBrush, highLightedRect);
                    }
                    g.Dispose();
                }

                // Distance from the pointer to the tree's bottom edge: with Height 422 and Y 300
                // it is 122, below half of 211, so the next visible node is scrolled into view;
                // with Y 100 it is 322, so the previous one is. At exactly half neither branch
                // runs.
                int distToBottom = Tree.Height - pt.Y;
                if (distToBottom < Tree.Height / 2 && distToBottom > 0)
                {
                    //Attempt to scroll down
                    TreeNode underNode = Tree.GetNodeAt(pt.X, pt.Y);
                    // The node under the point is the destination checked above, so it is not null
                    // here.
                    if (underNode.NextVisibleNode != null)
                        underNode.NextVisibleNode.EnsureVisible();
                }
                if (distToBottom > Tree.Height / 2 && distToBottom < Tree.Height)
                {
                    //Attempt to scroll up
                    TreeNode underNode = Tree.GetNodeAt(pt.X, pt.Y);
                    if (underNode.PrevVisibleNode != null)
                        underNode.PrevVisibleNode.EnsureVisible();
                }
            }
            else
            {
                // Any foreign payload is refused and an earlier highlight removed.
                e.Effect = DragDropEffects.None;
                ClearDragHighlight();
            }
        }

        private void ClearDragHighlight()
        {
            // Invalidating makes the tree redraw that area without the overlay; the field keeps
            // its old value until DragEnter or the next DragOver replaces it.
            if (highLightedRect != Rectangle.Empty)
            {
                Tree.Invalidate(highLightedRect);
            }
        }

        private void Tree_DragLeave(object sender, EventArgs e)
        {
            // Removes the overlay when the pointer leaves the tree during a drag.
            ClearDragHighlight();
        }

        #endregion

        private void ctxItemRefreshCurrent_Click(object sender, EventArgs e)
        {
            // Works only on a single selection, the same condition under which the context menu
            // opens.
            if (Tree.SelectedNodes.Count != 1) return;

            UIContext.DisableUI();
            try
            {
                TreeNode TreeNode = this.GetFocusedNode();
                IEntityInfo entityInfo = GetEntityInfo(TreeNode);
                switch (entityInfo.EntityType)
                {
                    case EntityInfoType.Folder:
                        FolderInfo folderInfo = entityInfo as FolderInfo;
                        // The folder's subfolder and file collections are emptied before
                        // reparsing, so the parse fills them anew, and the node is then rebuilt
                        // expanded.
                        folderInfo.Subfolders.Clear();
                        folderInfo.Files.Clear();

                        RSLogic.ParseFolderDetail(folderInfo);

                        PopulateFolder(TreeNode, folderInfo, true);
                        break;
                    case EntityInfoType.Subfolder:
                        SubFolderInfo subFolderInfo = entityInfo as SubFolderInfo;
                        // A subfolder holds only files, so only its file list is emptied and
                        // reparsed.
                        subFolderInfo.Files.Clear();
                        RSLogic.ParseSubFolderDetail(subFolderInfo);
                        PopulateSubFolder(TreeNode, subFolderInfo, true);
                        break;
                    case EntityInfoType.Root:
                        // The root is refreshed by a full online reload, which rebuilds every
                        // node, reselects the root and raises AfterRefresh.
                        RefreshTree(false);
                        break;
                }
            }
            finally
            {
                UIContext.ClearStatusText();
                UIContext.EnableUI();
            }
        }

        private void ctxMenuTree_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The menu is cancelled unless exactly one node is selected and it is not a file node.
            bool menuVisible = Tree.SelectedNodes.Count == 1;
            e.Cancel = !menuVisible;
            if (menuVisible)
            {
                IEntityInfo entityInfo = GetEntityInfo(GetFocusedNode());
                e.Cancel = entityInfo.EntityType == EntityInfoType.File;
                // The refresh item's text is built from the selected node's type name.
                ctxItemRefreshCurrent.Text = string.Format("Refresh {0}", Util.GetEntityTypeName(entityInfo.EntityType));
                // Refreshing all files is offered only for the root node.
                mniRefreshAllFiles.Visible = entityInfo.EntityType == EntityInfoType.Root;
            }
        }

        //PUBLIC INTERFACE=======================================================
        public void ClearAll()
        {
            // Afterwards RootNode and SelectRootNode throw until the tree is populated again.
            Tree.SelectedNodes.Clear();
            Tree.Nodes.Clear();
        }

        public void ClearNodesSelection()
        {
            Tree.SelectedNodes.Clear();
        }

        public void AddNodeToSelection(TreeNode node)
        {
            // Skips nodes already selected, so a node is never added twice; the existing selection
            // is kept.
            if (!Tree.SelectedNodes.Contains(node))
            {
                Tree.SelectedNodes.Add(node);
            }
        }

        private void mniRefreshAllFiles_Click(object sender, EventArgs e)
        {
            RefreshAllFiles();
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            SearchInTree();
        }

        private void SearchInTree()
        {
            // An empty search text or an empty selection does nothing.
            if (this.edSearch.Text == string.Empty)
                return;

            if (Tree.SelectedNodes.Count == 0)
                return;

            // The search starts after the first selected node; its own match is not checked, so
            // searching again from a found node moves on to the next match.
            TreeNode beginNode = Tree.SelectedNodes[0];

            TreeNode foundNode = InternalSearchInTree(beginNode, this.edSearch.Text);
            if (foundNode != null)
            {
                SetSingleSelectedNode(foundNode);
                for (TreeNode parent = foundNode.Parent; parent != null; parent = parent.Parent)
                {
                    parent.Expand();
                }
                foundNode.EnsureVisible();
            }
        }

        /// <summary>
        /// Searches the nodes below beginNode depth first, then moves to beginNode's next sibling,
        /// testing that sibling and, on the next pass, its descendants. It never climbs to the
        /// parent's siblings. With folder A holding a1 and a2, followed by siblings B and C, the
        /// order is a1 with its children, a2, B, B's children, C, C's children. Whatever
        /// SearchIdentity accepts counts as a match; null means nothing matched.
        /// </summary>
        private TreeNode InternalSearchInTree(TreeNode beginNode, string searchText)
        {
            TreeNode foundNode = null;
            IEntityInfo beginNodeEntityInfo;
            do
            {
                foreach (TreeNode n in beginNode.Nodes)
                {
                    IEntityInfo entityInfo = GetEntityInfo(n);
                    if (entityInfo.SearchIdentity(searchText))
                    {
                        foundNode = n;
                    }
                    if (foundNode == null)
                    {
                        if (n.Nodes.Count > 0)
                        {
                            foundNode = InternalSearchInTree(n, searchText);
                        }
                    }
                    if (foundNode != null) break;
                }
                if (foundNode == null)
                {
                    // With no next sibling beginNode becomes null and the loop ends without a
                    // match.
                    beginNode = beginNode.NextNode;
                    if (beginNode != null)
                    {
                        beginNodeEntityInfo = GetEntityInfo(beginNode);
                        if (beginNodeEntityInfo.SearchIdentity(searchText))
                        {
                            foundNode = beginNode;
                        }
                    }
                }
            } while (foundNode == null && beginNode != null);
            return foundNode;
        }

        private void edSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the search box runs the same search as the button.
            if (e.KeyCode == Keys.Enter)
            {
                SearchInTree();
            }
        }

        private void mniExpandAll_Click(object sender, EventArgs e)
        {
            TreeNode node = GetSingleSelectedNode();
            // Expands the whole subtree; the menu opens only for a single selection, so node is
            // set when the item is shown.
            node.ExpandAll();
        }

        private void mniCollapseAll_Click(object sender, EventArgs e)
        {
            TreeNode node = GetSingleSelectedNode();
            // Passing false collapses the node and all its descendants, not only the node itself.
            node.Collapse(false);
        }

    }
}
