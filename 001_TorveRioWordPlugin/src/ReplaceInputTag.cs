using System.Collections.Generic;
using System.Windows.Forms;
using PXEPluginClient;
using PxeServices.PxeSystem;

namespace TorveRio.WordPlugin.Classes
{
    /// <summary>
    /// Asks for a value for each input tag found in a TorveRio document (replacementValues, in the same order).
    /// Declared with the members ThisAddIn uses, so that the add-in builds; its controls come with the saving of
    /// documents and templates, which is not part of the add-in's start.
    /// </summary>
    public class ReplaceInputTag : Form
    {
        public List<string> replacementValues = new List<string>();

        public ReplaceInputTag(PXEPluginAPI pluginAPI, int entityID, List<LEInputTag> inputTags)
        {
        }
    }
}
