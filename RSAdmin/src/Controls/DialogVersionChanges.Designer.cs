namespace RS.Admin.Controls
{
    partial class DialogVersionChanges
    {
    }
}
