using System;


namespace SoltaRia.Controls
{
    /// <summary>
    /// Handles verification of parameters to ensure that parameter
    /// values are meeting the command's requirements.
    /// </summary>
    internal static class ArgumentVerificationExtensions
    {
        /// <summary>
        /// Verifies that a parameter is not an empty string, and if it
        /// is then an exception is thrown.
        /// </summary>
        /// <param name="parameter">The string to verify.</param>
        /// <param name="parameterName">The string containing the parameter name.</param>
        public static void TestNotEmptyString(this string parameter, string parameterName)
        {
            // Null also fails here, and it raises ArgumentException, not ArgumentNullException.
            if (string.IsNullOrEmpty(parameter))
            {
                throw new ArgumentException(
                    string.Format("The parameter '{0}' should not be empty string.", parameterName),
                    parameterName);
            }
        }
        /// <summary>
        /// Verifies that a parameter is not null, and if it is
        /// then an exception is thrown.
        /// </summary>
        /// <param name="parameter">The object to verify.</param>
        /// <param name="parameterName">The string containing the parameter name.</param>
        public static void TestNotNull(this object parameter, string parameterName)
        {
            // Only null fails; an empty string passes, so strings need TestNotEmptyString as well.
            if (null == parameter)
            {
                throw new ArgumentNullException(parameterName);
            }            
        }
    }
}
