using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Caliburn.Micro;

namespace SoltaRia.GooPatient.Domain
{
    /// <summary>
    /// A health journal record. Its stored Text writes each tag as "#" plus the tag's id; TextTag
    /// shows the tag names in their place.
    /// </summary>
    [Table("Journals")]
    public class Journal : EditableEntity
    {
        private static readonly Regex TagWord = new Regex(@"#(\w+)");

        #region ctor
        public Journal()
        {
            JournalId = Guid.NewGuid();
            Start = DateTime.Now;
            Tags = new TrackableCollection<Tag>();
            Files = new TrackableCollection<File>();
        }
        #endregion
        #region Primitive Properties

        [Key]
        public Guid JournalId { get; set; }

        public string Text { get; set; }

        public DateTime Start { get; set; }

        public Guid ProfileId { get; set; }
        #endregion

        #region Navigation Properties

        public virtual Profile Profile { get; set; }

        public virtual TrackableCollection<Tag> Tags { get; set; }

        public virtual TrackableCollection<File> Files { get; set; }

        #endregion
        #region

        /// <summary>
        /// The text as a reader sees it, with tag names in place of tag ids.
        /// </summary>
        [NotMapped]
        public string TextTag => GetRealText(Text, Tags);

        /// <summary>
        /// The search text the journal list is filtered with.
        /// </summary>
        [NotMapped]
        public string SearchText { get; set; }

        /// <summary>
        /// The distinct words written as "#word" in a text, without the "#".
        /// </summary>
        public static string[] GetTagsWords(string text)
        {
            if (string.IsNullOrEmpty(text)) return new string[0];
            return TagWord.Matches(text).Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToArray();
        }

        /// <summary>
        /// The stored text with each "#" + TagId written back as "#" + the tag's Name.
        /// </summary>
        public static string GetRealText(string storedText, IEnumerable<Tag> tags)
        {
            if (string.IsNullOrEmpty(storedText) || tags == null) return storedText;
            var sb = new StringBuilder(storedText);
            foreach (var tag in tags)
            {
                sb.Replace("#" + tag.TagId, tag.HashName);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Hidden with [NotMapped] so Entity Framework does not map this inherited switch.
        /// </summary>
        [NotMapped]
        public new bool IsNotifying
        {
            get { return base.IsNotifying; }
            set { base.IsNotifying = value; }
        }
        #endregion
    }
}
