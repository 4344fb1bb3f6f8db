using System;
using System.Linq;
using SoltaRia.GooPatient.Applications;
using SoltaRia.GooPatient.Domain;
using Xunit;

namespace SoltaRia.GooPatient.Tests
{
    public class DomainTests
    {
        [Fact]
        public void TagIdsInStoredTextReadBackAsNames()
        {
            var flu = new Tag { Name = "flu" };
            var fever = new Tag { Name = "fever" };
            // The stored text holds "#" plus each tag's id. TextTag puts each tag's name in place
            // of its id.
            var journal = new Journal { Text = "#" + flu.TagId + " since monday, #" + fever.TagId };
            journal.Tags.Add(flu);
            journal.Tags.Add(fever);

            Assert.Equal("#flu since monday, #fever", journal.TextTag);
            // Tag words come back in the order they appear in the text.
            Assert.Equal(new[] { "flu", "fever" }, Journal.GetTagsWords(journal.TextTag));
            // GetRealText does the same replacement from the stored text and a given tag list.
            Assert.Equal(journal.TextTag, Journal.GetRealText(journal.Text, new[] { flu, fever }));
        }

        [Fact]
        public void AttachedImageShowsWhateverTheCaseOfItsExtension()
        {
            // The extension is upper case. The GUID keeps file names from clashing between runs.
            var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".JPG");
            System.IO.File.WriteAllBytes(path, new byte[] { 1 });
            try
            {
                Assert.Equal(new Uri(path), new File { Path = path }.ImageFile);
            }
            finally
            {
                // Deleted in finally, so the file goes even when the assertion fails.
                System.IO.File.Delete(path);
            }
        }

        [Fact]
        public void PasswordVerifiesOnlyTheRightText()
        {
            var made = new Password("secret".ToCharArray());
            // Built from the salt and hash alone, as a password loaded from storage would be.
            var stored = new Password(made.Salt, made.Hash);

            Assert.True(stored.Verify("secret".ToCharArray()));
            // The check is case-sensitive.
            Assert.False(stored.Verify("Secret".ToCharArray()));
            // The same text made again gives another hash, so the hash depends on more than the
            // text.
            Assert.NotEqual(made.Hash, new Password("secret".ToCharArray()).Hash);
        }

        [Fact]
        public void CancelEditBringsBackValuesAndListMembers()
        {
            var profile = new Profile { ProfileName = "Ann" };
            var asthma = new Condition { Name = "Asthma" };
            profile.Conditions.Add(asthma);

            profile.BeginEdit();
            profile.ProfileName = "Bob";
            // Both the removal and the addition inside the edit must be undone.
            profile.Conditions.Remove(asthma);
            profile.Conditions.Add(new Condition { Name = "Flu" });
            profile.CancelEdit();

            Assert.Equal("Ann", profile.ProfileName);
            // Single shows the added Flu is gone. Same shows that the very same Asthma object is
            // back.
            Assert.Same(asthma, profile.Conditions.Single());
        }

        [Fact]
        public void EndEditKeepsTheEdit()
        {
            var tag = new Tag { Name = "flu" };
            tag.BeginEdit();
            tag.Name = "cold";
            tag.EndEdit();
            // A CancelEdit after EndEdit has no edit left to undo.
            tag.CancelEdit();

            Assert.Equal("cold", tag.Name);
        }

        [Fact]
        public void RequiredAndLengthRulesFailValidation()
        {
            // An empty name fails Required, and 51 characters pass the 50 limit.
            Assert.False(new Tag { Name = "" }.TryValidate());
            Assert.False(new Tag { Name = new string('a', 51) }.TryValidate());
            // A new Profile fails because ProfileName is null.
            Assert.False(new Profile().TryValidate());
            Assert.True(new Tag { Name = "flu" }.TryValidate());
        }
    }
}
