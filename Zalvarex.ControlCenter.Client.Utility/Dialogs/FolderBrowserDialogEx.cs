/*
 * Wraps the shell's SHBrowseForFolderW in a Windows Forms CommonDialog so it can be shown with
 * ShowDialog. RunDialog builds a BROWSEINFO from the public properties, runs the dialog, turns the
 * returned item id list into a path and frees the list. While the dialog is open, the shell calls
 * OnBrowseEvent. That callback preselects SelectedPath at start and, when asked, writes the full
 * path of each new selection into the edit box.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Zalvarex.ControlCenter.Client.Utility.Dialogs
{
    /// <summary>
    /// The shell's folder dialog with the options that the framework's FolderBrowserDialog does not
    /// offer: an edit box, which can show the full path of the selected folder, and the old style.
    /// </summary>
    public class FolderBrowserDialogEx : CommonDialog
    {
        /// <summary>
        /// These are bits of BROWSEINFO.ulFlags, combined in RunDialog; the BFFM values are
        /// messages passed between the shell and the callback.
        /// </summary>
        private const uint BIF_RETURNONLYFSDIRS = 0x0001;
        private const uint BIF_EDITBOX = 0x0010;
        private const uint BIF_NEWDIALOGSTYLE = 0x0040;
        private const uint BIF_NONEWFOLDERBUTTON = 0x0200;
        private const uint BFFM_INITIALIZED = 1;
        private const uint BFFM_SELCHANGED = 2;
        /// <summary>
        /// Sent with wParam 1 so that the shell reads lParam as a path string rather than as an
        /// item id list.
        /// </summary>
        private const uint BFFM_SETSELECTIONW = 0x0400 + 103;
        private const int MAX_PATH = 260;

        private delegate int BrowseCallbackProc(IntPtr hwnd, uint msg, IntPtr lParam, IntPtr data);

        /// <summary>
        /// The field order and sizes must match the shell's structure, since it is passed by
        /// reference to native code.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct BROWSEINFO
        {
            public IntPtr hwndOwner;
            public IntPtr pidlRoot;
            public IntPtr pszDisplayName;
            public string lpszTitle;
            public uint ulFlags;
            public BrowseCallbackProc lpfn;
            public IntPtr lParam;
            public int iImage;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SHBrowseForFolderW(ref BROWSEINFO bi);

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern bool SHGetPathFromIDListW(IntPtr pidl, StringBuilder path);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessageW(IntPtr hwnd, uint msg, IntPtr wParam, string lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindowExW(IntPtr parent, IntPtr childAfter, string className, string windowName);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern bool SetWindowTextW(IntPtr hwnd, string text);

        /// <summary>
        /// Reset sets the defaults, so a new dialog and a reset one start out the same.
        /// </summary>
        public FolderBrowserDialogEx()
        {
            Reset();
        }

        public string Description { get; set; }
        public string SelectedPath { get; set; }
        public bool ShowNewFolderButton { get; set; }
        public bool ShowEditBox { get; set; }
        public bool ShowFullPathInEditBox { get; set; }
        public bool NewStyle { get; set; }

        public override void Reset()
        {
            Description = string.Empty;
            SelectedPath = string.Empty;
            ShowNewFolderButton = true;
            ShowEditBox = false;
            ShowFullPathInEditBox = false;
            NewStyle = true;
        }

        protected override bool RunDialog(IntPtr hwndOwner)
        {
            BROWSEINFO bi = new BROWSEINFO();
            bi.hwndOwner = hwndOwner;
            bi.lpszTitle = Description;
            // The defaults give 0x0001 | 0x0040 = 0x41; an edit box without the new folder button
            // gives 0x0001 | 0x0010 | 0x0040 | 0x0200 = 0x251.
            bi.ulFlags = BIF_RETURNONLYFSDIRS | (ShowEditBox ? BIF_EDITBOX : 0) | (NewStyle ? BIF_NEWDIALOGSTYLE : 0)
                | (ShowNewFolderButton ? 0 : BIF_NONEWFOLDERBUTTON);
            bi.lpfn = OnBrowseEvent;

            // Zero means the user cancelled, and SelectedPath keeps its old value.
            IntPtr pidl = SHBrowseForFolderW(ref bi);
            if (pidl == IntPtr.Zero)
                return false;
            try
            {
                string path = GetPath(pidl);
                // A chosen item with no file system path also counts as cancelled.
                if (path == null)
                    return false;
                SelectedPath = path;
                return true;
            }
            finally
            {
                // The shell allocates the id list with the COM task allocator, so it is freed here
                // on every way out of the try block.
                Marshal.FreeCoTaskMem(pidl);
            }
        }

        private int OnBrowseEvent(IntPtr hwnd, uint msg, IntPtr lParam, IntPtr data)
        {
            if (msg == BFFM_INITIALIZED && !string.IsNullOrEmpty(SelectedPath))
            {
                SendMessageW(hwnd, BFFM_SETSELECTIONW, (IntPtr)1, SelectedPath);
            }
            else if (msg == BFFM_SELCHANGED && ShowEditBox && ShowFullPathInEditBox)
            {
                // For a selection change, lParam is the id list of the newly selected item.
                string path = GetPath(lParam);
                if (path != null)
                    SetWindowTextW(FindWindowExW(hwnd, IntPtr.Zero, "Edit", null), path);
            }
            return 0;
        }

        private static string GetPath(IntPtr pidl)
        {
            StringBuilder path = new StringBuilder(MAX_PATH);
            return SHGetPathFromIDListW(pidl, path) ? path.ToString() : null;
        }
    }
}
