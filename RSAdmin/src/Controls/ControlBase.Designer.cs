namespace RS.Admin.Controls
{
    partial class ControlBase
    {
    }
}
