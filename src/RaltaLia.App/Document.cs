using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.App
{
    /// <summary>
    /// A dockable document that translates itself when its form does.
    /// </summary>
    public class Document : DockContent
    {
        public virtual void Translate()
        {
            Localizer.ApplyResources(this, typeof(Document));
            Localizer.TranslateChildren(this);
        }
    }
}
