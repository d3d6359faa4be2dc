/*
 * Maps each entity info to the tree nodes that display it, with each node listed at most once per
 * entity. Add and Merge create a key's list the first time it is needed and skip nodes already
 * present. GetAllNodes flattens all the lists into one without repeats.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace RS.Admin.Code
{
    public class EntityInfoTreeNodes : Dictionary<IEntityInfo, List<TreeNode>>
    {
        public bool IsEmpty { get { return Count == 0; } }

        public List<TreeNode> GetAllNodes()
        {
            var result = new List<TreeNode>();
            foreach (KeyValuePair<IEntityInfo, List<TreeNode>> pair in this)
            {
                foreach (TreeNode node in pair.Value)
                {
                    // A node shared by several entities appears once, at its first position. The
                    // Contains check is linear, so flattening grows quadratically with the number
                    // of nodes.
                    if (!result.Contains(node))
                        result.Add(node);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null rather than an empty list for an unknown entity, so callers must check for
        /// null.
        /// </summary>
        public List<TreeNode> GetNodes(IEntityInfo entityInfo)
        {
            if (ContainsKey(entityInfo))
                return this[entityInfo];
            
            return null;
        }

        public void Add(IEntityInfo entityInfo, TreeNode node)
        {
            List<TreeNode> nodes;
            if (ContainsKey(entityInfo))
                nodes = this[entityInfo];
            else
            {
                nodes = new List<TreeNode>();
                // This resolves to the dictionary's own Add, because the argument is a list rather
                // than a TreeNode.
                Add(entityInfo, nodes);
            }

            if (!nodes.Contains(node))
                nodes.Add(node);
        }

        /// <summary>
        /// Nodes are copied into this map's own lists, so the source's lists are never shared with
        /// this map or changed by it.
        /// </summary>
        public void Merge(EntityInfoTreeNodes source)
        {
            foreach (KeyValuePair<IEntityInfo, List<TreeNode>> pair in source)
            {
                IEntityInfo entityInfo = pair.Key;
                List<TreeNode> nodes = pair.Value;

                List<TreeNode> entityNodes;
                if (ContainsKey(entityInfo))
                    entityNodes = this[entityInfo];
                else
                {
                    entityNodes = new List<TreeNode>();
                    Add(entityInfo, entityNodes);
                }

                foreach (TreeNode node in nodes)
                {
                    if (!entityNodes.Contains(node))
                        entityNodes.Add(node);
                }
            }
        }
    }
}
