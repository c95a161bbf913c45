/*
 * Holds the ribbon's TorveRio tab, one group and five buttons as internal fields of this partial
 * class; nothing here assigns them, so each is null until set.
 */
namespace TorveRio.WordPlugin
{
    public partial class TorveRioRibbon
    {
        internal Microsoft.Office.Tools.Ribbon.RibbonTab TorveRioTab;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group1;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnCreateTemplate;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnSaveToXE;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnSaveTemplate;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnFieldTags;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnSimpleSave;
    }
}
