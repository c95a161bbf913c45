using System.Windows.Forms;
using PXEPluginClient;

namespace TorveRio.WordPlugin.Classes
{
    /// <summary>
    /// Picks the owner (theNewTarget), file name, description and category of a document saved to another owner.
    /// Declared with the members ThisAddIn uses, so that the add-in builds; its controls come with the saving of
    /// documents and templates, which is not part of the add-in's start.
    /// </summary>
    public class SaveToNewClient : Form
    {
        public DocTarget theNewTarget;

        public SaveToNewClient(PXEPluginAPI pluginAPI, int entityID)
        {
        }

        public string FileName { get; set; }
        public string Description { get; set; }
        public int? TFCategoryID { get; set; }
    }
}
