/*
 * Upload calls UploadProcess directly, which passes null to the inherited InternalUpload; nothing
 * else is prepared or stored first.
 */
using System.Windows.Forms;

using RS.Admin.Controls;

namespace RS.Admin.Code {
  public class FileUploadSimple : FileUpload {
    /// <summary>
    /// Start the upload procedure
    /// </summary>
    public override void Upload() {
      UploadProcess();
    }

    internal override void UploadProcess() {
      InternalUpload(null);
    }
  }
}
