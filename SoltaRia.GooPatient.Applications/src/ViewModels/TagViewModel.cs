/*
 * Backs the modal tag dialog, which edits one tag and, on OK, resolves name clashes against the
 * given tags. OK is enabled only while the tag validates, and Validate lets the view request that
 * check again. If the cleaned name matches another tag and the user agrees, the tag is merged into
 * the existing one and the entity controller saves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Waf.Applications.Services;
using SoltaRia.GooPatient.Applications.Controllers;
using SoltaRia.GooPatient.Applications.Services;
using SoltaRia.GooPatient.Applications.Views;
using SoltaRia.GooPatient.Domain;
using SoltaRia.GooPatient.Resources;

namespace SoltaRia.GooPatient.Applications.ViewModels
{
    public class TagViewModel : WindowViewModel<ITagView>
    {
        /// <summary>
        /// Tags searched for a name clash; the edited tag itself is skipped by the Equals check.
        /// </summary>
        private IEnumerable<Domain.Tag> tags;
        public TagViewModel(ITagView view, Domain.Tag tag, IEnumerable<Domain.Tag> tags)
            : base(view)
        {
            Tag = tag;
            this.tags = tags;
        }

        public Domain.Tag Tag { get; set; }

        private bool isValid;
        public bool IsValid
        {
            get { return isValid; }
            set
            {
                isValid = value;
                RaisePropertyChanged("IsValid");
            }
        }


        public override void OkHandler()
        {
            DialogResult = true;
            ViewCore.Close();
            // Spaces become underscores before the comparison, and case is ignored, so "my tag"
            // clashes with an existing "My_Tag".
            Tag.Name = Tag.Name.Replace(" ", "_").ValidateString(50);
            var sameNameTag = tags.FirstOrDefault(t => String.Compare(t.Name, Tag.Name, StringComparison.OrdinalIgnoreCase) == 0 && (!t.Equals(Tag)));
            if (sameNameTag != null)
            {
                var answer = ModuleController.Container.GetExportedValue<IMessageService>().ShowQuestion(View, String.Format(Strings.TagExistsMessage, Tag.Name));
                if (answer.HasValue && answer.Value)
                {
                    // Each journal of the merged tag has the old TagId in its text replaced by the
                    // existing tag's id and gains the existing tag.
                    foreach (var journal in Tag.Journals)
                    {
                        journal.Text = journal.Text.Replace(Tag.TagId.ToString(), sameNameTag.TagId.ToString());
                        journal.Tags.Add(sameNameTag);
                    }
                    if (ModuleController.Container.GetExportedValue<EntityService>().Tags.Contains(Tag))
                        ModuleController.Container.GetExportedValue<EntityService>().Tags.Remove(Tag);
                    ModuleController.Container.GetExportedValue<IEntityController>().Save();
                }
            }
        }
        public override bool CanOk()
        {
            return Tag.TryValidate();
        }

        public void Validate()
        {
            Ok.RaiseCanExecuteChanged();
        }
    }
}
