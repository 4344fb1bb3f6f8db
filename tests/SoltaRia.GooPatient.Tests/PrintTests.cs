using System;
using SoltaRia.GooPatient.Applications.Controllers;
using SoltaRia.GooPatient.Applications.ViewModels;
using SoltaRia.GooPatient.Domain;
using Xunit;

namespace SoltaRia.GooPatient.Tests
{
    public class PrintTests
    {
        [Fact]
        public void ProfilePrintShowsAgeBloodTypeAndCurrentConditions()
        {
            using (var program = new TestProgram(database: false))
            {
                var dob = DateTime.Today.AddYears(-30).AddDays(1);
                var profile = new Profile { ProfileName = "Ann", FullName = "Ann Lee", DOB = dob, BloodType = 2, Rh = false };
                profile.Conditions.Add(new Condition { Name = "Asthma" });
                profile.Conditions.Add(new Condition { Name = "Flu", Start = dob, End = dob.AddYears(1) });
                profile.Conditions.Add(new Condition { Name = "Migraine" });
                PrintViewModel print = null;
                User.Answers.Enqueue(dialog => ((ProfileViewModel)dialog).PrintProfile.Execute(null));
                User.Answers.Enqueue(dialog => ((SelectPrintProfileViewModel)dialog).Ok.Execute(null));
                User.Answers.Enqueue(dialog => print = (PrintViewModel)dialog);

                program.Get<ProfileController>().EditProfile(profile, null);

                Assert.Equal("Age: 29", print.Age);
                Assert.Equal("Blood type: AB-", print.BloodType);
                Assert.Equal("Asthma, Migraine", print.ConditionsLine);
                Assert.True(print.IsConditionsLine);
                Assert.Equal(string.Empty, new PrintViewModel(new TestPrintView(), new TestCardReportView(), new Profile { BloodType = 1 }).BloodType);
            }
        }
    }
}
