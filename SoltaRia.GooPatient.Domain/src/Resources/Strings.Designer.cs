namespace SoltaRia.GooPatient.Resources
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The program's texts, read from Strings.resx for the current UI culture.
    /// </summary>
    public class Strings
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager => resourceManager ?? (resourceManager = new ResourceManager("SoltaRia.GooPatient.Resources.Strings", typeof(Strings).Assembly));

        public static CultureInfo Culture { get; set; }

        /// <summary>Age: {0}</summary>
        public static string AgeColon => ResourceManager.GetString("AgeColon", Culture);

        /// <summary>All records</summary>
        public static string AllRecords => ResourceManager.GetString("AllRecords", Culture);

        /// <summary>Analyses</summary>
        public static string Analyses => ResourceManager.GetString("Analyses", Culture);

        /// <summary>Asian</summary>
        public static string Asian => ResourceManager.GetString("Asian", Culture);

        /// <summary>Black</summary>
        public static string Black => ResourceManager.GetString("Black", Culture);

        /// <summary>Blood type:</summary>
        public static string BloodTypeColon => ResourceManager.GetString("BloodTypeColon", Culture);

        /// <summary>Company</summary>
        public static string Company => ResourceManager.GetString("Company", Culture);

        /// <summary>Date of birth: {0}</summary>
        public static string DOBColon => ResourceManager.GetString("DOBColon", Culture);

        /// <summary>Do you want to delete the profile '{0}' with all its records?</summary>
        public static string DeleteProfileMessage => ResourceManager.GetString("DeleteProfileMessage", Culture);

        /// <summary>Do you want to delete the selected records?</summary>
        public static string DeleteRecordMessage => ResourceManager.GetString("DeleteRecordMessage", Culture);

        /// <summary>Doctors</summary>
        public static string Doctors => ResourceManager.GetString("Doctors", Culture);

        /// <summary>{0} is not valid: {1}</summary>
        public static string EntityInvalid => ResourceManager.GetString("EntityInvalid", Culture);

        /// <summary>Expires</summary>
        public static string Expires => ResourceManager.GetString("Expires", Culture);

        /// <summary>Female</summary>
        public static string Female => ResourceManager.GetString("Female", Culture);

        /// <summary>Health journal</summary>
        public static string HealthJournal => ResourceManager.GetString("HealthJournal", Culture);

        /// <summary>Health journal {0}</summary>
        public static string HealthJournalWithTag => ResourceManager.GetString("HealthJournalWithTag", Culture);

        /// <summary>Indian</summary>
        public static string Indian => ResourceManager.GetString("Indian", Culture);

        /// <summary>Latino</summary>
        public static string Latino => ResourceManager.GetString("Latino", Culture);

        /// <summary>Some changes are not valid and cannot be saved. Close anyway and lose them?</summary>
        public static string LoseChangesQuestion => ResourceManager.GetString("LoseChangesQuestion", Culture);

        /// <summary>Male</summary>
        public static string Male => ResourceManager.GetString("Male", Culture);

        /// <summary>Medications</summary>
        public static string Medications => ResourceManager.GetString("Medications", Culture);

        /// <summary>Phone</summary>
        public static string Phone => ResourceManager.GetString("Phone", Culture);

        /// <summary>Policy ID</summary>
        public static string PolicyId => ResourceManager.GetString("PolicyId", Culture);

        /// <summary>Problems</summary>
        public static string Problems => ResourceManager.GetString("Problems", Culture);

        /// <summary>Procedures</summary>
        public static string Procedures => ResourceManager.GetString("Procedures", Culture);

        /// <summary>Race: {0}</summary>
        public static string RaceColon => ResourceManager.GetString("RaceColon", Culture);

        /// <summary>Restart the program to use the new language.</summary>
        public static string RestartProgramMessage => ResourceManager.GetString("RestartProgramMessage", Culture);

        /// <summary>Sex: {0}</summary>
        public static string SexColon => ResourceManager.GetString("SexColon", Culture);

        /// <summary>Since</summary>
        public static string Since => ResourceManager.GetString("Since", Culture);

        /// <summary>Symptoms</summary>
        public static string Symptoms => ResourceManager.GetString("Symptoms", Culture);

        /// <summary>A tag named {0} exists already. Merge this tag into it?</summary>
        public static string TagExistsMessage => ResourceManager.GetString("TagExistsMessage", Culture);

        /// <summary>The tag is used by journal records and cannot be deleted.</summary>
        public static string TagInUse => ResourceManager.GetString("TagInUse", Culture);

        /// <summary>Trackers</summary>
        public static string Trackers => ResourceManager.GetString("Trackers", Culture);

        /// <summary>Triggers</summary>
        public static string Triggers => ResourceManager.GetString("Triggers", Culture);

        /// <summary>until now</summary>
        public static string UntilNow => ResourceManager.GetString("UntilNow", Culture);

        /// <summary>White</summary>
        public static string White => ResourceManager.GetString("White", Culture);
    }
}
