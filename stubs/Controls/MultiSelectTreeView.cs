// Stand-in for CodersLab.Windows.Controls (multi-select TreeView), written from the callers in
// RSAdmin (ControlTree, DialogSelectTreeNodes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CodersLab.Windows.Controls
{
    /// <summary>
    /// How many nodes the tree lets the user select: one, any, or any under one parent.
    /// </summary>
    public enum TreeViewSelectionMode
    {
        SingleSelect,
        MultiSelect,
        MultiSelectSameParent
    }

    /// <summary>
    /// A list of nodes; as a TreeView's SelectedNodes, each change repaints the nodes and raises
    /// SelectionsChanged.
    /// </summary>
    public class NodesCollection : IEnumerable
    {
        private readonly List<TreeNode> nodes = new List<TreeNode>();
        internal TreeView owner; // set only on a TreeView's SelectedNodes

        public int Count { get { return nodes.Count; } }
        public TreeNode this[int index] { get { return nodes[index]; } }
        public bool Contains(TreeNode node) { return nodes.Contains(node); }
        public IEnumerator GetEnumerator() { return nodes.GetEnumerator(); }
        internal TreeNode[] ToArray() { return nodes.ToArray(); }

        public void Add(TreeNode node)
        {
            if (node == null || nodes.Contains(node)) return;
            nodes.Add(node);
            if (owner != null) owner.NodesChanged(new TreeNode[] { node }, true);
        }

        public void Remove(TreeNode node)
        {
            if (nodes.Remove(node) && owner != null) owner.NodesChanged(new TreeNode[] { node }, false);
        }

        public void Clear()
        {
            if (nodes.Count == 0) return;
            TreeNode[] old = nodes.ToArray();
            nodes.Clear();
            if (owner != null) owner.NodesChanged(old, false);
        }
    }

    /// <summary>
    /// Click selects one node, Ctrl+click toggles one, Shift+click/Shift+arrow selects the visible
    /// run from the anchor. The base selection is always cancelled (no second highlight), so the
    /// arrow keys are handled here.
    /// </summary>
    public class TreeView : System.Windows.Forms.TreeView
    {
        private readonly NodesCollection selectedNodes = new NodesCollection();
        private TreeNode anchorNode;   // start of Shift ranges
        private TreeNode focusNode;    // last node chosen; arrow keys move from here
        private TreeNode pendingNode;  // pressed inside the selection; chosen alone on mouse up unless dragged
        private bool batching;
        private bool batchChanged;

        /// <summary>
        /// Raised once for each change of SelectedNodes.
        /// </summary>
        public event EventHandler SelectionsChanged;

        public TreeView()
        {
            selectedNodes.owner = this;
        }

        public TreeViewSelectionMode SelectionMode { get; set; }

        public NodesCollection SelectedNodes { get { return selectedNodes; } }

        /// <summary>
        /// Back colour given to nodes as they are selected (the designer sets it first).
        /// </summary>
        public Color SelectionBackColor { get; set; }

        private void OnSelectionsChanged()
        {
            if (SelectionsChanged != null) SelectionsChanged(this, EventArgs.Empty);
        }

        // Called by SelectedNodes after a change. Deselected nodes get the tree's colours back
        // (Color.Empty): the callers never colour nodes.
        internal void NodesChanged(TreeNode[] nodes, bool selected)
        {
            foreach (TreeNode node in nodes)
            {
                node.BackColor = selected ? SelectionBackColor : Color.Empty;
                node.ForeColor = selected ? SystemColors.HighlightText : Color.Empty;
            }
            if (selected && !batching) anchorNode = focusNode = nodes[0]; // a node added from code
            if (batching) batchChanged = true;
            else OnSelectionsChanged();
        }

        // Makes the selection exactly these nodes, with one SelectionsChanged (none if unchanged).
        private void SetSelection(ICollection<TreeNode> nodes)
        {
            batching = true;
            foreach (TreeNode node in selectedNodes.ToArray())
            {
                if (!nodes.Contains(node)) selectedNodes.Remove(node);
            }
            foreach (TreeNode node in nodes) selectedNodes.Add(node);
            batching = false;
            if (batchChanged)
            {
                batchChanged = false;
                OnSelectionsChanged();
            }
        }

        // A click or arrow move onto node. With MultiSelectSameParent a node under another parent
        // starts a new selection.
        private void ChooseNode(TreeNode node, Keys modifiers)
        {
            bool multi = SelectionMode != TreeViewSelectionMode.SingleSelect;
            bool sameParent = SelectionMode == TreeViewSelectionMode.MultiSelectSameParent;
            focusNode = node;
            if (multi && (modifiers & Keys.Shift) != 0 && anchorNode != null && anchorNode.TreeView == this
                && (!sameParent || anchorNode.Parent == node.Parent))
            {
                List<TreeNode> run = VisibleRun(anchorNode, node, true) ?? VisibleRun(anchorNode, node, false);
                if (run != null)
                {
                    if (sameParent) run.RemoveAll(delegate(TreeNode n) { return n.Parent != node.Parent; });
                    SetSelection(run);
                    return;
                }
            }
            anchorNode = node;
            if (multi && (modifiers & Keys.Control) != 0
                && (!sameParent || selectedNodes.Count == 0 || selectedNodes[0].Parent == node.Parent))
            {
                if (selectedNodes.Contains(node)) selectedNodes.Remove(node);
                else selectedNodes.Add(node);
            }
            else
            {
                SetSelection(new TreeNode[] { node });
            }
        }

        private static List<TreeNode> VisibleRun(TreeNode from, TreeNode to, bool down)
        {
            List<TreeNode> run = new List<TreeNode>();
            for (TreeNode n = from; n != null; n = down ? n.NextVisibleNode : n.PrevVisibleNode)
            {
                run.Add(n);
                if (n == to) return run;
            }
            return null;
        }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            e.Cancel = true;
            base.OnBeforeSelect(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            pendingNode = null;
            TreeViewHitTestInfo hit = HitTest(e.Location);
            TreeNode node = hit.Node;
            Keys modifiers = ModifierKeys & (Keys.Control | Keys.Shift);
            if (node != null && hit.Location != TreeViewHitTestLocations.PlusMinus)
            {
                if (e.Button == MouseButtons.Left && modifiers == Keys.None && selectedNodes.Contains(node))
                {
                    // Keeps a multi-selection so it can be dragged; OnMouseUp narrows it.
                    pendingNode = anchorNode = focusNode = node;
                }
                else if (e.Button == MouseButtons.Left || !selectedNodes.Contains(node))
                {
                    ChooseNode(node, e.Button == MouseButtons.Left ? modifiers : Keys.None);
                }
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (pendingNode != null && HitTest(e.Location).Node == pendingNode) ChooseNode(pendingNode, Keys.None);
            pendingNode = null;
            base.OnMouseUp(e);
        }

        // The dragged item is a copy of SelectedNodes, so a drop handler may clear the selection
        // and still walk the dragged nodes.
        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            pendingNode = null;
            TreeNode node = e.Item as TreeNode;
            if (node != null && !selectedNodes.Contains(node)) ChooseNode(node, Keys.None);
            NodesCollection dragged = new NodesCollection();
            foreach (TreeNode selected in selectedNodes) dragged.Add(selected);
            base.OnItemDrag(new ItemDragEventArgs(e.Button, dragged));
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            Keys key = e.KeyCode;
            TreeNode node = focusNode != null && focusNode.TreeView == this ? focusNode : Nodes.Count > 0 ? Nodes[0] : null;
            if (node == null || key < Keys.Left || key > Keys.Down)
            {
                base.OnKeyDown(e);
                return;
            }
            // Left collapses or goes to the parent, Right expands or goes to the first child.
            bool open = node.Nodes.Count > 0 && node.IsExpanded;
            if (key == Keys.Left && open) node.Collapse();
            else if (key == Keys.Right && !open && node.Nodes.Count > 0) node.Expand();
            else
            {
                TreeNode target = key == Keys.Up ? node.PrevVisibleNode : key == Keys.Down ? node.NextVisibleNode
                    : key == Keys.Left ? node.Parent : node.FirstNode;
                ChooseNode(target ?? node, e.Modifiers & Keys.Shift);
                (target ?? node).EnsureVisible();
            }
            e.Handled = true;
        }
    }
}
