using System;
using System.Windows.Forms;

namespace TorveRio.PluginUtility.NextGen.Utils
{
    /// <summary>
    /// Shows a cursor until disposed, then puts the one before it back.
    /// </summary>
    public class CursorKeeper : IDisposable
    {
        private readonly Cursor previous = Cursor.Current;

        public CursorKeeper(Cursor cursor)
        {
            Cursor.Current = cursor;
        }

        public void Dispose()
        {
            Cursor.Current = previous;
        }
    }
}
