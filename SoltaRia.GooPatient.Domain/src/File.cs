/*
 * Defines an attached file, kept as a row in the Files table that holds a path on disk and belongs
 * to a Journal. Name gives the bare file name of that path, and ImageFile turns the path into an
 * absolute Uri only when the file exists at the moment of reading and has one of the listed image
 * extensions, so callers can show a preview or fall back on null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using System.IO;
using Caliburn.Micro;

namespace SoltaRia.GooPatient.Domain
{
    [Table("Files")]
    public class File : EditableEntity
    {
        #region ctor
        public File()
        {
            // Each new instance gets its own Guid key before it is saved.
            FileId = Guid.NewGuid();
        }
        #endregion
        #region Primitive Properties

        [Key]
        public Guid FileId { get; set; }

        public string Path { get; set; }


        #endregion        
        #region Navigation Properties

        #endregion
        #region Relations

        public virtual Journal Journal { get; set; }
        #endregion

        #region

        [NotMapped]
        public string Name => string.IsNullOrEmpty(Path)? string.Empty: System.IO.Path.GetFileName(Path);


        [NotMapped]
        public Uri ImageFile
        {
            get
            {
                // The disk is checked on every read, so the result can change if the file is moved
                // or deleted; a missing file, or a null Path, gives null before the extension is
                // looked at.
                if (!System.IO.File.Exists(Path)) return null;
                Uri uri = null;

                // The extension match ignores case, so ".JPG" is shown too; any extension not
                // listed here gives null.
                switch (System.IO.Path.GetExtension(Path).ToLowerInvariant())
                {
                    case ".jpg":
                    case ".jpeg":
                        // UriKind.Absolute needs a rooted path; a relative Path that still exists
                        // relative to the working folder makes this constructor throw.
                        uri = new Uri(Path, UriKind.Absolute);
                        break;
                    case ".bmp":
                        uri = new Uri(Path, UriKind.Absolute);
                        break;
                    case ".png":
                        uri = new Uri(Path, UriKind.Absolute);
                        break;
                    case ".tif":
                    case ".tiff":
                        uri = new Uri(Path, UriKind.Absolute);
                        break;
                    case ".gif":
                        uri = new Uri(Path, UriKind.Absolute);
                        break;

                }
                return uri ;
            }
            
        }

        #endregion
    }
}
