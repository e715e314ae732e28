// Stand-in for the Windows API Code Pack's open dialog, which no NuGet registry here serves.
// It holds only the members this program calls and hands the work on to the file and folder
// dialogs that WPF itself ships (Microsoft.Win32.OpenFileDialog and OpenFolderDialog).
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.Win32;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        Ok,
        Cancel
    }

    public class CommonFileDialogFilter
    {
        internal readonly string Filter;

        /// <summary>
        /// The extension may be given as ".zip" or "*.ogg"; both mean one extension.
        /// </summary>
        public CommonFileDialogFilter(string displayName, string extensionList)
        {
            Filter = $"{displayName}|*.{extensionList.TrimStart('*', '.')}";
        }
    }

    public class CommonOpenFileDialog
    {
        public List<CommonFileDialogFilter> Filters { get; } = [];
        public string DefaultDirectory { get; set; }
        public bool IsFolderPicker { get; set; }
        public string Title { get; set; }
        public string FileName { get; private set; }

        public CommonFileDialogResult ShowDialog()
        {
            return ShowDialog(null);
        }

        public CommonFileDialogResult ShowDialog(Window owner)
        {
            CommonItemDialog dialog = IsFolderPicker ? new OpenFolderDialog() : new OpenFileDialog
            {
                Filter = string.Join("|", Filters.Select(filter => filter.Filter))
            };
            dialog.DefaultDirectory = DefaultDirectory;
            dialog.Title = Title;
            if (dialog.ShowDialog(owner) != true)
            {
                return CommonFileDialogResult.Cancel;
            }
            FileName = dialog is OpenFolderDialog folderDialog ? folderDialog.FolderName : ((OpenFileDialog)dialog).FileName;
            return CommonFileDialogResult.Ok;
        }
    }
}
