/*
 * Modal picker showing only folders in a multi-select tree. SetSelectedEntities preselects nodes
 * for given entities and expands their ancestors, and GetSelectedEntities maps the selected nodes
 * back to entities. The OK handler keeps the dialog open while nothing is selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RS.Admin.Code;

namespace RS.Admin.Controls
{
    public partial class DialogSelectTreeNodes : Form
    {
        public DialogSelectTreeNodes()
        {
            InitializeComponent();
            // These settings are applied before PopulateTree so the tree is built with folders
            // only.
            this.treeControl1.loadOnlyFolders = true;
            this.treeControl1.EnabledSearch(false);
            this.treeControl1.SelectionMode = CodersLab.Windows.Controls.TreeViewSelectionMode.MultiSelect;
            this.treeControl1.PopulateTree();
        }

        internal void SetSelectedEntities(List<IEntityInfo> entities)
        {
            this.treeControl1.ClearNodesSelection();
            if (entities != null && entities.Count > 0)
            {
                // When the root folder is among the entities, only the root node is selected and
                // the other entities are ignored.
                if (entities.Contains(RSLogic.Ctx.RootFolder))
                {
                    this.treeControl1.AddNodeToSelection(this.treeControl1.RootNode);
                }
                else
                {
                    int selected = 0;
                    InternalSelectEntities(this.treeControl1.RootNode.Nodes, entities, ref selected);
                }
            }
        }

        /// <summary>
        /// Depth-first walk that selects nodes whose entity is in the list, counting matches in
        /// nowSelected. Once the count equals entities.Count it returns true, and every caller
        /// breaks out on that true. For example, with two entities the walk stops right after the
        /// second match, with no further siblings or subtrees visited.
        /// </summary>
        private bool InternalSelectEntities(TreeNodeCollection nodes, List<IEntityInfo> entities, ref int nowSelected)
        {
            bool alldone = false;
            IEntityInfo entityInfo;
            foreach (TreeNode node in nodes)
            {
                entityInfo = this.treeControl1.GetEntityInfo(node);
                if (entities.Contains(entityInfo))
                {
                    this.treeControl1.AddNodeToSelection(node);
                    this.ExpandParents(node);
                    nowSelected++;
                }
                alldone = nowSelected == entities.Count;
                if (!alldone && node.Nodes.Count > 0)
                {
                    alldone = InternalSelectEntities(node.Nodes, entities, ref nowSelected);
                }
                if (alldone)
                {
                    break;
                }
            }
            return alldone;
        }

        /// <summary>
        /// Expands every ancestor up to the top, so a preselected node deep in the tree is visible.
        /// </summary>
        private void ExpandParents(TreeNode node)
        {
            TreeNode parent = node.Parent;
            while (parent != null)
            {
                parent.Expand();
                parent = parent.Parent;
            }
        }

        /// <summary>
        /// Returns the entities in the order of the tree's SelectedNodes collection.
        /// </summary>
        internal List<IEntityInfo> GetSelectedEntities()
        {
            List<IEntityInfo> entities = new List<IEntityInfo>();
            foreach (TreeNode node in this.treeControl1.Tree.SelectedNodes)
            {
                entities.Add(this.treeControl1.GetEntityInfo(node));
            }
            return entities;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (this.treeControl1.Tree.SelectedNodes.Count == 0)
            {
                MessageBox.Show("You must select any folder to continue.", "Select (sub)folder", MessageBoxButtons.OK);
                // Resetting the result to None cancels the OK button's automatic close, so the
                // user stays in the dialog.
                DialogResult = DialogResult.None;
            }
        }
    }
}
