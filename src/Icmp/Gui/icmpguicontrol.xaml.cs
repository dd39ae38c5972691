namespace Icmp.Gui
{
public partial class IcmpGuiControl: System.Windows.Controls.UserControl
{
    /// <summary>
    /// InitializeComponent loads this control's XAML and must run before any named element is used.
    /// </summary>
    public IcmpGuiControl()
    {
        InitializeComponent();
    }
}
}
