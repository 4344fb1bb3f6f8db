// Replaces System.Waf.Presentation.Services.FileDialogService of the WPF Application Framework
// (WAF): IFileDialogService shown as the WPF open file dialog.
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications.Services;
using System.Windows;
using Microsoft.Win32;

namespace System.Waf.Presentation.Services
{
    [Export(typeof(IFileDialogService))]
    public class FileDialogService : IFileDialogService
    {
        public FileDialogResult ShowOpenFileDialog(object owner, IEnumerable<FileType> fileTypes)
        {
            var dialog = new OpenFileDialog
            {
                Filter = string.Join("|", fileTypes.Select(t => t.Description + "|" +
                    string.Join(";", t.FileExtension.Split(';').Select(e => "*" + e))))
            };
            return dialog.ShowDialog(owner as Window) == true
                ? new FileDialogResult(dialog.FileName)
                : new FileDialogResult();
        }
    }
}
