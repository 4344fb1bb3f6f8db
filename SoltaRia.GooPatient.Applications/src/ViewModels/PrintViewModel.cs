/*
 * Supplies the values a print window binds to for a profile report. The constructor stores the
 * Profile and puts the report view into Report. The personal and medical properties read the
 * Profile again on each access, so they show its state at the moment of binding. Most sections
 * pair an Is flag, which tells whether there is anything to show, with a formatted string or a
 * collection. Unset personal details come out as empty strings. Journals and Tag are set from
 * outside and feed the journal section and its title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SoltaRia.GooPatient.Domain;
using SoltaRia.GooPatient.Applications.Views;
using SoltaRia.GooPatient.Resources;

namespace SoltaRia.GooPatient.Applications.ViewModels
{
    public class PrintViewModel : WindowViewModel<IPrintView>
    {
        private readonly Profile profile;

        private IEnumerable<Journal> journals;

        public Tag Tag { get; set; }

        public IEnumerable<Journal> Journals
        {
            get { return journals; }
            set { journals = value; }
        }

        public string JournalReportTitle
        {
            // With a Tag, the localized title embeds its HashName. Without one, the plain
            // health-journal title is used.
            get { return Tag != null ? String.Format(Strings.HealthJournalWithTag, Tag.HashName) : Strings.HealthJournal; }
        }

        public Profile Profile
        {
            get { return profile; }
        }
         
        private object report;

        public object Report
        {
            get { return report; }
            // The change notification lets a view bound to Report pick up a replacement.
            set { report = value; RaisePropertyChanged("Report"); }
        }


        public bool IsAge
        {
            get { return Profile.DOB.HasValue; }
        }

        public string Age
        {
            get
            {
                // With no date of birth the result is empty, which matches IsAge being false.
                if (Profile.DOB == null) return String.Empty;
                DateTime dob = Profile.DOB.Value;
                // The year difference is one too high until this year's birthday has passed. For
                // someone born in June thirty years back and checked in March, 30 becomes 29.
                int age = DateTime.Today.Year - dob.Year;
                if (dob.Date > DateTime.Today.AddYears(-age)) age--;
                return String.Format(Strings.AgeColon, age);
            }
        }

        public string DOB
        {
            get { return Profile.DOB != null ? String.Format(Strings.DOBColon, Profile.DOB.Value.ToShortDateString()) : String.Empty; }
        }

        public bool IsSex
        {
            get { return Profile.Sex.HasValue; }
        }

        public string Sex
        {
            // True maps to the Male label and false to the Female label.
            get { return Profile.Sex != null ? String.Format(Strings.SexColon, Profile.Sex.Value ? Strings.Male : Strings.Female) : String.Empty; }
        }

        public bool IsRace
        {
            get { return Profile.Race.HasValue; }
        }

        public string Race
        {
            get
            {
                if (Profile.Race != null)
                {
                    // Race codes 0 to 4 map to localized names. Any other code falls through to
                    // the empty string below.
                    switch (Profile.Race)
                    {
                        case 0: return String.Format(Strings.RaceColon, Strings.Asian);
                        case 1: return String.Format(Strings.RaceColon, Strings.Black);
                        case 2: return String.Format(Strings.RaceColon, Strings.Latino);
                        case 3: return String.Format(Strings.RaceColon, Strings.Indian);
                        case 4: return String.Format(Strings.RaceColon, Strings.White);
                    }
                }
                return String.Empty;   
            }
        }

        public bool IsBloodType
        {
            get { return Profile.BloodType.HasValue; }
        }

        public string BloodType
        {
            get
            {
                // Both the type code and Rh must be set. If Rh is unset the result is empty.
                if (Profile.BloodType != null && Profile.Rh != null)
                {
                    switch (Profile.BloodType)
                    {
                        // Codes 0 to 3 give A, B, AB and O. Rh true appends + and false appends -,
                        // so code 2 with Rh false gives the label followed by AB-.
                        case 0: return String.Format("{1} A{0}", Profile.Rh.Value ? "+" : "-", Strings.BloodTypeColon);
                        case 1: return String.Format("{1} B{0}",Profile.Rh.Value ? "+" : "-", Strings.BloodTypeColon);
                        case 2: return String.Format("{1} AB{0}", Profile.Rh.Value ? "+" : "-", Strings.BloodTypeColon);
                        case 3: return String.Format("{1} O{0}", Profile.Rh.Value ? "+" : "-", Strings.BloodTypeColon);
                    }
                }
                // Reached when either value is unset or the type code is outside 0 to 3.
                return String.Empty;
            }
        }

        public bool IsEmergencys
        {
            get { return Profile.Emergencys.Any(); }
        }
        public IEnumerable<Emergency> Emergencys
        {
            get { return Profile.Emergencys; }
        }

        public bool IsInsurances
        {
            // Insurances flagged IsHighLite are left out of both this flag and the list below.
            get { return Profile.Insurances.Any(i => !i.IsHighLite); }
        }
        public IEnumerable<Insurance> Insurances
        {
            get { return Profile.Insurances.Where(i => !i.IsHighLite); }
        }

        public bool IsMedication
        {
            get { return Profile.Medications.Any(); }
        }

        public IEnumerable<Medication> Medications
        {
            get { return Profile.Medications; }
        }

        public bool IsConditions
        {
            get { return Profile.Conditions.Any(); }
        }
        public IEnumerable<Condition> Conditions
        {
            get { return Profile.Conditions; }
        }

        public bool IsProcedures
        {
            get { return Profile.Procedures.Any(); }
        }


        public IEnumerable<Procedure> Procedures
        {
            get {  return Profile.Procedures; }
        }


        public IEnumerable<Allergie> Allergies
        {
            get { return Profile.Allergies; }
        }

        public bool IsImmunizations
        {
            get { return Profile.Immunizations.Any(); }
        }

        public IEnumerable<Immunization> Immunizations
        {
            get { return Profile.Immunizations; }
        }

        public PrintViewModel(IPrintView view, IReportView reportview, Profile profile)
            : base(view)
        {
            this.profile = profile;
            // The report view is stored as a plain object through the Report setter, so binding is
            // notified.
            Report = reportview;
        }

        public string ConditionsLine
        {
            get
            {
                String conditions = String.Empty;
                // Only conditions with no End value are joined. With names A and B the line reads
                // "A, B", and with no such conditions it stays empty.
                foreach (var condition in Profile.Conditions.Where(c => !c.End.HasValue))
                {
                    // The first name is taken as is, and each later one is appended after a comma
                    // and space.
                    conditions = String.IsNullOrEmpty(conditions) ? condition.Name :
                        String.Format("{0}, {1}", conditions, condition.Name);                                     
                }
                return conditions;
            }
        }

        public bool IsConditionsLine
        {
            // Uses the same no-End filter as ConditionsLine, so the flag and the line agree on
            // which conditions count.
            get { return Profile.Conditions.Any(c => !c.End.HasValue); }
        }

        public bool IsAllergies
        {
            get { return Profile.Allergies.Any(); }
        }

        public string AllergiesLine
        {
            get
            {
                String allergies = String.Empty;
                // Every allergy is joined in the collection's order, with no filter, in the same
                // comma format as ConditionsLine.
                foreach (var allergie in Profile.Allergies)
                {
                    allergies = String.IsNullOrEmpty(allergies) ? allergie.Name :
                        String.Format("{0}, {1}", allergies, allergie.Name);
                }
                return allergies;
            }
        }
    }
}
