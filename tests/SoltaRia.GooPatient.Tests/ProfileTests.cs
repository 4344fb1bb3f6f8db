using System.Collections;
using System.Linq;
using System.Waf.Applications;
using SoltaRia.GooPatient.Applications.Controllers;
using SoltaRia.GooPatient.Applications.Services;
using SoltaRia.GooPatient.Applications.ViewModels;
using SoltaRia.GooPatient.Domain;
using Xunit;

namespace SoltaRia.GooPatient.Tests
{
    [Trait("Category", "Database")]
    public class ProfileTests
    {
        private static Profile StoreProfile(TestProgram program, string name)
        {
            var profile = new Profile { ProfileName = name };
            program.Get<IEntityService>().Profiles.Add(profile);
            Assert.True(program.Get<IEntityController>().Save());
            return profile;
        }

        [Fact]
        public void CreateWithAProfileStoredShowsBuyNowAndAddsNothing()
        {
            using (var program = new TestProgram())
            {
                StoreProfile(program, "Ann");

                program.Shell.CreateProfile.Execute(null);

                Assert.IsType<BuyNowViewModel>(User.Shown.Single());
                Assert.Single(program.Shell.Profiles);
                using (var stored = program.Stored())
                {
                    Assert.Single(stored.Profiles);
                }
            }
        }

        [Fact]
        public void DeleteAsksAndNoKeepsTheProfile()
        {
            using (var program = new TestProgram())
            {
                program.Shell.SelectedProfile = StoreProfile(program, "Ann");

                program.Messages.Answer = false;
                program.Shell.DeleteProfile.Execute(null);
                Assert.Single(program.Shell.Profiles);

                program.Messages.Answer = true;
                program.Shell.DeleteProfile.Execute(null);
                Assert.Empty(program.Shell.Profiles);
                using (var stored = program.Stored())
                {
                    Assert.Empty(stored.Profiles);
                }
            }
        }

        [Theory]
        [InlineData("Conditions", "ConditionsView", "Name")]
        [InlineData("Medications", "MedicationsView", "Name")]
        [InlineData("Procedures", "ProceduresView", "Name")]
        [InlineData("Immunizations", "ImmunizationsView", "Name")]
        [InlineData("Allergies", "AllergiesView", "Name")]
        [InlineData("Insurances", "InsurencesView", "Type")]
        [InlineData("Emergencys", "EmergencysView", "Name")]
        public void ListAddsEditsCancelsAndDeletes(string list, string view, string nameProperty)
        {
            using (var program = new TestProgram())
            {
                var profile = StoreProfile(program, "Ann");
                var profileController = program.Get<ProfileController>();
                profileController.Profile = profile;
                profileController.Initialize();
                var profileDialog = TestProfileView.Last.DataContext;
                dynamic items = ((IView)profileDialog.GetType().GetProperty(view).GetValue(profileDialog)).DataContext;
                foreach (var name in new[] { "First", "Second" })
                {
                    User.Answers.Enqueue(dialog =>
                    {
                        var ok = ((dynamic)dialog).Ok;
                        Assert.False(ok.CanExecute(null));
                        dialog.GetType().GetProperty(nameProperty).SetValue(dialog, name);
                        ok.Execute(null);
                    });
                    items.Add.Execute(null);
                }
                Assert.True(program.Get<IEntityController>().Save());
                var first = ((IEnumerable)items.Items).Cast<object>().First();

                items.SelectedItem = (dynamic)first;
                User.Answers.Enqueue(dialog =>
                {
                    dialog.GetType().GetProperty(nameProperty).SetValue(dialog, "Changed");
                    Assert.True(program.Get<IEntityController>().HasChanges);
                });
                items.Edit.Execute(null);
                Assert.Equal("First", first.GetType().GetProperty(nameProperty).GetValue(first));
                Assert.False(program.Get<IEntityController>().HasChanges);

                items.SelectedItems.Add((dynamic)first);
                items.Delete.Execute(null);
                Assert.True(program.Get<IEntityController>().Save());

                using (var stored = program.Stored())
                {
                    var back = stored.Profiles.Include(list).Single();
                    var left = ((IEnumerable)typeof(Profile).GetProperty(list).GetValue(back)).Cast<object>().Single();
                    Assert.Equal("Second", left.GetType().GetProperty(nameProperty).GetValue(left));
                }
            }
        }

        [Fact]
        public void CancelledProfileDialogLeavesListsAndDatabaseAsBefore()
        {
            using (var program = new TestProgram())
            {
                var profile = new Profile { ProfileName = "Ann" };
                var asthma = new Condition { Name = "Asthma" };
                profile.Conditions.Add(asthma);
                program.Get<IEntityService>().Profiles.Add(profile);
                Assert.True(program.Get<IEntityController>().Save());
                User.Answers.Enqueue(dialog =>
                {
                    var conditions = (ConditionsViewModel)((IView)((ProfileViewModel)dialog).ConditionsView).DataContext;
                    User.Answers.Enqueue(condition => { ((ConditionViewModel)condition).Name = "Flu"; ((ConditionViewModel)condition).Ok.Execute(null); });
                    conditions.Add.Execute(null);
                    conditions.SelectedItem = asthma;
                    conditions.SelectedItems.Add(asthma);
                    conditions.Delete.Execute(null);
                    ((ProfileViewModel)dialog).ProfileName = "Bob";
                });

                program.Get<ProfileController>().EditProfile(profile, null);

                Assert.Equal("Ann", profile.ProfileName);
                Assert.Same(asthma, profile.Conditions.Single());
                Assert.False(program.Get<IEntityController>().HasChanges);
                Assert.True(program.Get<IEntityController>().Save());
                using (var stored = program.Stored())
                {
                    Assert.Equal("Asthma", stored.Profiles.Include("Conditions").Single().Conditions.Single().Name);
                }
            }
        }
    }
}
