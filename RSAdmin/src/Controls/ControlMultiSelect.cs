/*
 * Provides a panel that acts on a multi-selection of tree entities: delete, remove file links from
 * the current container, and pick a copy/move destination. SetupSelection must run before any
 * handler, because it stores the main form, the parent node and entity, and the selection. It also
 * sorts the selection into the files, subFolders and folders lists that the delete and
 * remove-links handlers work on. After each operation the affected TreeView nodes are removed, and
 * the parent entity is then selected again through mainForm.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using RS.Admin.Code;

namespace RS.Admin.Controls {
  public partial class ControlMultiSelect : UserControl {
    /// <summary>
    /// Holds the FileInfo entities of the current selection; the delete and remove-links handlers
    /// both read it.
    /// </summary>
    private readonly List<FileInfo> files = new List<FileInfo>();
    /// <summary>
    /// Subfolders are kept as IEntityInfo so the list can be passed straight to
    /// RSLogic.RemoveChildEntities.
    /// </summary>
    private readonly List<IEntityInfo> subFolders = new List<IEntityInfo>();
    /// <summary>
    /// Gets every entity that is neither a FileInfo nor a SubFolderInfo, cast with "as", so a
    /// non-FolderInfo entity would be added as null.
    /// </summary>
    private readonly List<FolderInfo> folders = new List<FolderInfo>();

    /// <summary>
    /// These four fields are set only by SetupSelection; the handlers use them without null checks.
    /// </summary>
    private MainForm mainForm;
    private IEntityInfo parentEntity;
    private TreeNode parentNode;
    private List<IEntityInfo> selection;

    public ControlMultiSelect() {
      InitializeComponent();
    }

    /// <summary>
    /// Setup selection with MainForm, parent node and new selection
    /// </summary>
    /// <param name="mainForm"></param>
    /// <param name="parentNode"></param>
    /// <param name="selection"></param>
    public void SetupSelection(MainForm mainForm, TreeNode parentNode, List<IEntityInfo> selection) {
      this.mainForm = mainForm;
      this.parentNode = parentNode;
      this.selection = selection;
      // The parent entity is used for the root check, for removing subfolders and links, and for
      // reselecting the node afterwards.
      parentEntity = mainForm.GetEntityInfo(parentNode);

      // Resets the action to "- none -"; if the index changes, SelectedIndexChanged runs and
      // recomputes the copy/move button.
      cmbCopyMoveAction.SelectedIndex = 0;
      btnCopyMove.Enabled = false;

      // Examine selection
      int fileCount = 0, folderCount = 0;
      // Clears the lists first, so entities from an earlier selection are not acted on again.
      files.Clear();
      folders.Clear();
      subFolders.Clear();
      foreach (IEntityInfo entity in selection) {
        // Example: two files and one SubFolderInfo give files=2, subFolders=1, folders=0, and the
        // labels read "2" and "1".
        if (entity is FileInfo) {
          fileCount++;
          files.Add((entity as FileInfo));
        } else {
          folderCount++;
          if (entity is SubFolderInfo) {
            subFolders.Add(entity);
          } else {
            folders.Add((entity as FolderInfo));
          }
        }
      }
      lbFileCount.Text = fileCount.ToString();
      lbFolderCount.Text = folderCount.ToString();

      btnCopyMove.Enabled = false;
      // Forgets any earlier destination, so copy/move stays disabled until a new destination is
      // picked.
      btnDestinationFolder.Tag = null;

      // Cannot remove links from <root> container
      gbRemoveLinks.Visible = ((fileCount > 0) && (parentEntity.EntityType != EntityInfoType.Root));
    }

    /// <summary>
    /// Copy or move
    /// </summary>
    private void cmbCopyMoveAction_SelectedIndexChanged(object sender, EventArgs e) {
      int selectedIndex = cmbCopyMoveAction.SelectedIndex;
      // Enabled only when Copy or Move is chosen (index 1 or 2) and a destination list is stored
      // in the Tag.
      btnCopyMove.Enabled = ((selectedIndex > 0) && (btnDestinationFolder.Tag != null));
      if(selectedIndex > 0) {
        // Index 1 shows the copy text and index 2 the move text; at index 0 the text is left
        // unchanged.
        btnCopyMove.Text = ((selectedIndex == 1) ? Resources.TEXT_COPY : Resources.TEXT_MOVE);
      }
    }

    /// <summary>
    /// Mass delete
    /// </summary>
    private void btnDelete_Click(object sender, EventArgs e) {
      // Confirm delete action
      lbUpdateStatus.Visible = false;
      // The default button is No, and the counts come from the labels that SetupSelection filled.
      if(MessageBox.Show(string.Format(Resources.CONFIRM_DELETE_SELECTION, lbFileCount.Text, lbFolderCount.Text),
                                       Resources.CAPTION_DELETE_SELECTION,
                                       MessageBoxButtons.YesNo,
                                       MessageBoxIcon.Question,
                                       MessageBoxDefaultButton.Button2) == DialogResult.No)
        return;

      // The finally block re-enables the UI even if a delete throws.
      UIContext.DisableUI();
      try {
        // Delete files
        if(files.Count > 0) {
          // Tree nodes are pruned only when the delete reports success, by comparing against the
          // root folder's file keys.
          bool success = RSLogic.DeleteFiles(files);
          
          // Update treeview: recursively delete selected files from root or (sub)folder container
          if (success) {
            RefreshFilesInTree(true);
          }
        }

        // Remove subfolder o Delete my folder
        if(subFolders.Count > 0) {
          // Because of the else-if below, top-level folders are deleted only when the selection
          // holds no subfolders.
          bool success = RSLogic.RemoveChildEntities(parentEntity, subFolders);
          if(success) {
            FolderInfo folder = parentEntity as FolderInfo;
            foreach(IEntityInfo entityInfo in subFolders) {
              // A node is removed only if the parent no longer contains the subfolder, so a
              // partial failure leaves the remaining nodes in place.
              if(!folder.ContainSubFolder(entityInfo as SubFolderInfo)) {
                // Deletion successful: remove from TreeView
                TreeNode subFolderNode = mainForm.FindAndSelectEntityInfo(parentNode.Nodes, entityInfo, false, false);
                subFolderNode.Remove();
              }
            }
          }

        } else if(folders.Count > 0) {
          // Top-level folder nodes are children of the root node, not of parentNode.
          TreeNodeCollection foldersNodeParent = mainForm.RootNode.Nodes;
          RootFolder rootFolder = RSLogic.Ctx.RootFolder;
          foreach(FolderInfo folder in folders) {
            bool success = RSLogic.DeleteFolder(folder);
            // Each folder is deleted separately, and its node is removed only if the root folder
            // no longer lists it.
            if(success && (!rootFolder.ContainFolder(folder))) {
              // Deletion successful: remove from TreeView
              TreeNode folderNode = mainForm.FindAndSelectEntityInfo(foldersNodeParent, folder, false, false);
              folderNode.Remove();
            }
          }
        }

        // Refresh (selected) node
        mainForm.FindAndSelectEntityInfo(parentEntity, true, true);
      } finally {
        UIContext.ClearStatusText();
        UIContext.EnableUI();
      }
    }

    /// <summary>
    /// Remove selected set of file nodes from (sub)folders or rootfolder
    /// </summary>
    /// <param name="useRootFiles"></param>
    private void RefreshFilesInTree(bool useRootFiles) {
      // Any selected file whose Url is missing from folderFiles loses its node under parentNode.
      // Example: if a and b are selected and b remains, only a's node is removed. If no list
      // applies, nothing is removed.
      List<string> folderFiles = null;
      if (useRootFiles) {
        // Copies the root folder's file keys, which are compared against each FileInfo.Url.
        folderFiles = new List<string>(RSLogic.Ctx.RootFolder.Files.Keys);
      } else if (parentEntity.EntityType == EntityInfoType.Folder || parentEntity.EntityType == EntityInfoType.Subfolder) {
        IFolderInfo folder = (parentEntity as IFolderInfo);
        folderFiles = folder.Files;
      }

      if (folderFiles != null) {
        foreach (FileInfo fileInfo in files) {
          if (!folderFiles.Contains(fileInfo.Url)) {
            TreeNode fileNode = mainForm.FindAndSelectEntityInfo(parentNode.Nodes, fileInfo, false, false);
            fileNode.Remove();
          }
        }
      }
    }

    private void btnDestinationFolder_Click(object sender, EventArgs e) {
      using(DialogSelectTreeNodes form = new DialogSelectTreeNodes()) {
        // Preselects the destination chosen earlier, if there is one.
        form.SetSelectedEntities(btnDestinationFolder.Tag as List<IEntityInfo>);
        if(form.ShowDialog() == DialogResult.OK) {
          List<IEntityInfo> selectedEntities = form.GetSelectedEntities();
          // On cancel or an empty selection, the previous destination is kept.
          if(selectedEntities.Count > 0) {
            btnDestinationFolder.Tag = selectedEntities;
            int folderCount = 0, subFolderCount = 0;
            // Any entity that is not a FolderInfo is counted as a subfolder.
            selectedEntities.ForEach(obj => {
                                       if(obj is FolderInfo) {
                                         folderCount++;
                                       } else {
                                         subFolderCount++;
                                       }
                                     }
            );
            btnDestinationFolder.Text = string.Format("{0} {1}, {2} {3}", folderCount, Resources.TEXT_FOLDERS, subFolderCount, Resources.TEXT_SUBFOLDERS);
          }
        }
        // Runs after the dialog whatever its result, so the button matches the stored Tag.
        int selectedIndex = cmbCopyMoveAction.SelectedIndex;
        btnCopyMove.Enabled = ((selectedIndex > 0) && (btnDestinationFolder.Tag != null));
      }
    }

    private void btnCopyMove_Click(object sender, EventArgs e) {
    }

    /// <summary>
    /// Show list of URLs
    /// </summary>
    private void linkShowFileList_Click(object sender, EventArgs e) {
      // Lists the URLs of every selected entity, folders included, not just the files.
      List<string> fileList = selection.ConvertAll(input => input.Url);
      DialogSelectionList.ShowForm(fileList);
    }

    /// <summary>
    /// Remove file links from current container
    /// </summary>
    private void btnRemoveLinks_Click(object sender, EventArgs e) {
      // Confirm delete action
      lbUpdateStatus.Visible = false;
      if(MessageBox.Show(string.Format(Resources.CONFIRM_REMOVE_LINKS,  lbFileCount.Text, parentEntity.Name),
                                               Resources.CAPTION_REMOVE_LINKS,
                                               MessageBoxButtons.YesNo,
                                               MessageBoxIcon.Question,
                                               MessageBoxDefaultButton.Button2) == DialogResult.No)
        return;
      
      UIContext.DisableUI();
      try {
        // Converts the files to IEntityInfo to match the signature of RemoveChildEntities.
        List<IEntityInfo> entities = files.ConvertAll<IEntityInfo>(input => input);

        // Remove child entities (from containers)
        bool success = RSLogic.RemoveChildEntities(parentEntity, entities);

        // Update treeview: recursively delete selected files from root or (sub)folder container
        if (success) {
          // Passing false compares against the parent container's own file list instead of the
          // root folder's.
          RefreshFilesInTree(false);
        }
      } finally {
        // Refresh root node (with invisible root node)
        mainForm.PopulateTree();
        // Refresh selection
        mainForm.FindAndSelectEntityInfo(parentEntity, true, true);
        
        // PopulateTree and the reselect in this finally block run even if the removal fails.
        UIContext.ClearStatusText();
        UIContext.EnableUI();
      }
    }
  }
}
