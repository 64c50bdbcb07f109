using System;
using System.IO;
using System.Windows.Forms;

namespace ZallaFen
{
    /// <summary>
    /// Decides whether files dragged onto a window may be dropped: exactly one existing PDF file
    /// can drop, anything else cannot.
    /// </summary>
    public class FileDragDropHandler
    {
        private const int KEY_SHIFT = 4;
        private const int KEY_CTRL = 8;
        private const int KEY_ALT = 32;
        private const string PDF_EXTENSION = ".pdf";
        private bool mbCanDrop = false;
        private string msFileName = "";

        public bool CanDrop
        {
            get { return mbCanDrop; }
        }

        public string FileName
        {
            get { return msFileName; }
        }

        public void Reset()
        {
            mbCanDrop = false;
            msFileName = "";
        }

        public void CheckDraggedFiles(string[] files)
        {
            if (files != null && files.Length == 1 && File.Exists(files[0])
                && string.Equals(Path.GetExtension(files[0]), PDF_EXTENSION, StringComparison.OrdinalIgnoreCase))
            {
                msFileName = files[0];
                mbCanDrop = true;
            }
        }

        /// <summary>
        /// As in Explorer: Ctrl+Shift or Alt links, Shift moves, otherwise the file is copied; an
        /// effect the source does not allow gives way to the next one it does.
        /// </summary>
        public DragDropEffects GetDragDropEffect(DragDropEffects allowed, int keyState)
        {
            DragDropEffects wanted = DragDropEffects.Copy;
            if ((keyState & (KEY_CTRL | KEY_SHIFT)) == (KEY_CTRL | KEY_SHIFT) || (keyState & KEY_ALT) != 0)
                wanted = DragDropEffects.Link;
            else if ((keyState & KEY_SHIFT) != 0)
                wanted = DragDropEffects.Move;
            foreach (DragDropEffects effect in new DragDropEffects[] { wanted, DragDropEffects.Copy, DragDropEffects.Move, DragDropEffects.Link })
            {
                if ((allowed & effect) == effect)
                    return effect;
            }
            return DragDropEffects.None;
        }
    }
}
