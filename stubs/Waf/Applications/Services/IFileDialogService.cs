// Replaces System.Waf.Applications.Services.IFileDialogService, FileType and FileDialogResult
// of the WPF Application Framework (WAF): the open file dialog.
using System.Collections.Generic;

namespace System.Waf.Applications.Services
{
    public interface IFileDialogService
    {
        FileDialogResult ShowOpenFileDialog(object owner, IEnumerable<FileType> fileTypes);
    }

    public class FileType
    {
        public FileType(string description, string fileExtension)
        {
            Description = description;
            FileExtension = fileExtension;
        }

        public string Description { get; }

        /// <summary>One extension, or several separated by ';', each with its dot.</summary>
        public string FileExtension { get; }
    }

    public class FileDialogResult
    {
        public FileDialogResult() { }

        public FileDialogResult(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; }

        public bool IsValid => FileName != null;
    }
}
