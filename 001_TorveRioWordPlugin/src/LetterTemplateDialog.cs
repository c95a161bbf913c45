using System.Windows.Forms;
using PXEPluginClient;

namespace TorveRio.WordPlugin.Classes
{
    /// <summary>
    /// The name and the letter category of a new letter template.
    /// Declared with the members ThisAddIn uses, so that the add-in builds; its controls come with the saving of
    /// documents and templates, which is not part of the add-in's start.
    /// </summary>
    public class LetterTemplateDialog : Form
    {
        public LetterTemplateDialog(PXEPluginAPI pluginAPI)
        {
        }

        public string LetterTemplateName { get; set; }
        public int LetterTemplateCategory { get; set; }
    }
}
