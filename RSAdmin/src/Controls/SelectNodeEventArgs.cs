using System; 
using System.Collections.Generic; 
using System.Windows.Forms; 
using System.Xml.Serialization; 
using RS.Admin.Code;

namespace RS.Admin.Controls
{
	/// <summary>
	/// Represents event args received by event ControlTree.AfterSelectNode.
	/// </summary>
	public class SelectNodeEventArgs : EventArgs
	{
		/// <summary>
		/// The selected entities, each entity can be identified by IEntityInfo.EntityType.
		/// </summary>
		private readonly List<IEntityInfo> selectedEntities; 
		private readonly TreeNode parentNode; 

		/// <summary>
		/// Initializes a new instance of the <see cref="SelectNodeEventArgs"/> class.
		/// </summary>
		/// <param name="entities">The selected entities, each entity can be identified by IEntityInfo.EntityType.</param>
		/// <param name="parentNode">Parent TreeNode of this selected node.</param>
		public SelectNodeEventArgs(List<IEntityInfo> entities, TreeNode parentNode)
		{
			// The list is stored by reference, not copied, so later changes by the raiser show
			// through SelectedEntities.
			this.selectedEntities = entities;
			// May be null when the selected node has no parent, such as a top-level node.
			this.parentNode = parentNode;
		}

		/// <summary>
		/// The selected entities.
		/// </summary>
		public List<IEntityInfo> SelectedEntities
		{
			get { return selectedEntities; } 
		}

		/// <summary>
		/// Parent TreeNode of this selected node.
		/// </summary>
		public TreeNode ParentNode
		{
			get { return parentNode; } 
		}
	}
}
