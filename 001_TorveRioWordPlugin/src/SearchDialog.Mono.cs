using System;
using System.Windows.Forms;

namespace TorveRio.WordPlugin
{
    /// <summary>
    /// Under Mono, DataGridViewRowCollection.Add(values) makes the first row added to an empty grid the current one,
    /// raising RowEnter, before it puts the values into the row, so gridResults_RowEnter would read an empty ProfileID
    /// cell. Such a RowEnter is handled once the row holds its values.
    /// </summary>
    public partial class SearchDialog
    {
        protected override void OnLoad(EventArgs e)
        {
            gridResults.RowEnter -= gridResults_RowEnter;
            gridResults.RowEnter += (sender, args) =>
            {
                if (gridResults.Rows[args.RowIndex].Cells["ProfileID"].Value != null)
                {
                    gridResults_RowEnter(sender, args);
                }
                else
                {
                    BeginInvoke(new Action(() =>
                    {
                        if (gridResults.CurrentRow != null && gridResults.CurrentRow.Index == args.RowIndex)
                        {
                            gridResults_RowEnter(sender, args);
                        }
                    }));
                }
            };
            base.OnLoad(e);
        }
    }
}
