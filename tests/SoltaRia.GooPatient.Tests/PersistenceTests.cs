using System.Data.Entity;
using System.Linq;
using SoltaRia.GooPatient.Applications.Controllers;
using SoltaRia.GooPatient.Applications.Services;
using SoltaRia.GooPatient.Domain;
using Xunit;

namespace SoltaRia.GooPatient.Tests
{
    /// <summary>
    /// The trait lets a run leave out these tests, which use a database file.
    /// </summary>
    [Trait("Category", "Database")]
    public class PersistenceTests
    {
        [Fact]
        public void SavedProfileAndJournalComeBackFromANewContext()
        {
            using (var program = new TestProgram())
            {
                var entities = program.Get<IEntityService>();
                var profile = new Profile { ProfileName = "Ann", FullName = "Ann Lee", Image = new byte[] { 1, 2, 3 } };
                profile.Conditions.Add(new Condition { Name = "Asthma" });
                entities.Profiles.Add(profile);
                // Tags are tied to the profile by ProfileId only, not through a profile list.
                var flu = new Tag { Name = "flu", ProfileId = profile.ProfileId };
                var fever = new Tag { Name = "fever", ProfileId = profile.ProfileId };
                entities.Tags.Add(flu);
                entities.Tags.Add(fever);
                // Stored text holds the tag ids. Read back, TextTag must give "#flu #fever".
                var journal = new Journal { ProfileId = profile.ProfileId, Text = "#" + flu.TagId + " #" + fever.TagId };
                journal.Tags.Add(flu);
                journal.Tags.Add(fever);
                journal.Files.Add(new File { Path = "/tmp/scan.png" });
                profile.Journals.Add(journal);

                Assert.True(program.Get<IEntityController>().Save());

                // Stored reads through another context, so values come from the database and not
                // from this context's cache.
                using (var stored = program.Stored())
                {
                    var back = stored.Profiles.Include("Conditions").Include("Journals.Tags").Single();
                    // Include covers only Conditions and Journals.Tags. Loading the files lets the
                    // context fill record.Files.
                    stored.Files.Load();
                    Assert.Equal(new byte[] { 1, 2, 3 }, back.Image);
                    Assert.Equal("Asthma", back.Conditions.Single().Name);
                    var record = back.Journals.Single();
                    Assert.Equal("#flu #fever", record.TextTag);
                    // Sorted, because the order of the stored tags is not fixed.
                    Assert.Equal(new[] { "fever", "flu" }, record.Tags.Select(t => t.Name).OrderBy(n => n));
                    // Name is the file part of Path, so "/tmp/scan.png" gives "scan.png".
                    Assert.Equal("scan.png", record.Files.Single().Name);
                }
            }
        }

        [Fact]
        public void ProfileWithoutNameIsRefusedAndNothingIsWritten()
        {
            using (var program = new TestProgram())
            {
                program.Get<IEntityService>().Profiles.Add(new Profile { FullName = "No Name" });

                // A validation failure returns false instead of throwing.
                Assert.False(program.Get<IEntityController>().Save());

                // The message begins with the entity's type name and lists the failing field.
                Assert.Contains(program.Messages.Messages, m => m.StartsWith("Profile is not valid") && m.Contains("ProfileName"));
                using (var stored = program.Stored())
                {
                    // A refused save writes nothing at all.
                    Assert.Empty(stored.Profiles);
                }
            }
        }

        [Fact]
        public void ClosingSavesValidChangesAndAsksBeforeLosingChangesThatCannotBeSaved()
        {
            using (var program = new TestProgram())
            {
                var shellView = (TestShellView)program.Shell.View;
                program.Get<IEntityService>().Profiles.Add(new Profile { ProfileName = "Ann" });
                // With only valid changes, exit saves them and closes the view.
                program.Shell.ExitCommand.Execute(null);

                Assert.False(shellView.IsVisible);
                using (var stored = program.Stored())
                {
                    Assert.Equal("Ann", stored.Profiles.Single().ProfileName);
                }

                shellView.Show();
                // A profile without a name cannot be saved, so exit has to ask.
                program.Get<IEntityService>().Profiles.Add(new Profile());
                // Answering no to losing the changes keeps the window open.
                program.Messages.Answer = false;
                program.Shell.ExitCommand.Execute(null);

                Assert.True(shellView.IsVisible);
                Assert.Contains(Resources.Strings.LoseChangesQuestion, program.Messages.Messages);
            }
        }
    }
}
