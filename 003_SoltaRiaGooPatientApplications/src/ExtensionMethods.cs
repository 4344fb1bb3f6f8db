namespace SoltaRia.GooPatient.Applications
{
    public static class ExtensionMethods
    {
        // Make life easier when validating string value lenght for the database
        public static string ValidateString(this string s,int maxlenght)
        {
            // Cuts the string to maxlenght characters; for example, "abcdef" with 4 gives "abcd".
            // Null and empty strings come back unchanged.
            if (!string.IsNullOrEmpty(s) && s.Length > maxlenght)
                return s.Substring(0, maxlenght);
            return s;
        }

    }
}
