using System.Windows.Forms;
using PXEPluginClient;

namespace TorveRio.WordPlugin.Classes
{
    /// <summary>
    /// The file name, description and document category of a document saved to TorveRio.
    /// Declared with the members ThisAddIn uses, so that the add-in builds; its controls come with the saving of
    /// documents and templates, which is not part of the add-in's start.
    /// </summary>
    public class CategoryDialog : Form
    {
        public CategoryDialog(PXEPluginAPI pluginAPI)
        {
        }

        public string FileName { get; set; }
        public string Description { get; set; }
        public int? TFCategoryID { get; set; }
    }
}
