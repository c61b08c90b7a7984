// Stands for WPF's Microsoft.Win32.OpenFileDialog and OpenFolderDialog (PresentationFramework,
// the folder dialog .NET 8+ only), which Mono lacks. They hand on to the Windows Forms open-file
// and folder dialogs. ClientGuid (the key under which Windows keeps a dialog's last folder) is
// kept but has no effect here.
namespace Microsoft.Win32
{
    public sealed class OpenFileDialog
    {
        public string Filter { get; set; } = string.Empty;

        public bool CheckFileExists { get; set; } = true;

        public bool RestoreDirectory { get; set; }

        public bool Multiselect { get; set; }

        public Guid ClientGuid { get; set; }

        public string FileName { get; set; } = string.Empty;

        public bool? ShowDialog()
        {
            using var dialog = new System.Windows.Forms.OpenFileDialog
            {
                CheckFileExists = CheckFileExists,
                RestoreDirectory = RestoreDirectory,
                Multiselect = Multiselect,
                FileName = FileName,
            };
            try
            {
                dialog.Filter = Filter;
            }
            catch (ArgumentException)
            {
                // Not a valid filter string: the dialog shows all files.
            }
            if (dialog.ShowDialog() != DialogResult.OK)
                return false;
            FileName = dialog.FileName;
            return true;
        }
    }

    public sealed class OpenFolderDialog
    {
        public string Title { get; set; } = string.Empty;

        public bool Multiselect { get; set; }

        public Guid ClientGuid { get; set; }

        public string FolderName { get; set; } = string.Empty;

        public bool? ShowDialog()
        {
            using var dialog = new FolderBrowserDialog
            {
                Description = Title,
                SelectedPath = FolderName,
            };
            if (dialog.ShowDialog() != DialogResult.OK)
                return false;
            FolderName = dialog.SelectedPath;
            return true;
        }
    }
}
