// Stands in for DockContent2 of the older DockPanelSuite the code was written for (absent from 3.1.1).
namespace WeifenLuo.WinFormsUI.Docking
{
    public class DockContent2 : DockContent
    {
    }
}
