using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;

namespace RS.Admin.Controls {
  public partial class DialogSelectionList : Form {
    public DialogSelectionList() {
      InitializeComponent();
    }

    /// <summary>
    /// Writes one address per line, each followed by a line break, so the last line also ends in
    /// one; an empty list leaves the box empty.
    /// </summary>
    internal void SetSelectionList(List<string> selectionList) {
      StringBuilder sb = new StringBuilder();
      foreach (string url in selectionList) {
        sb.Append(url);
        sb.AppendLine();
      }
      edSelectionList.Text = sb.ToString();
    }

    /// <summary>
    /// Static method to show the form with this control
    /// </summary>
    /// <param name="selectionList">The list of urls to show</param>
    public static void ShowForm(List<string> selectionList) {
      // The using block disposes the form once the modal dialog closes.
      using(DialogSelectionList form = new DialogSelectionList()) {
        form.SetSelectionList(selectionList);
        form.ShowDialog();
      }
    }
  }
}
