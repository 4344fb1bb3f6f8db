namespace SoltaRia.GooPatient.Domain
{
    /// <summary>
    /// Equality comparer for business entities.
    /// </summary>
    public static class EqualityComparer
    {
        /// <summary>
        /// Binary comparison.
        /// </summary>
        /// <param name="binaryValue1">Binary value.</param>
        /// <param name="binaryValue2">Binary value to compare.</param>
        /// <returns>True if binary values are equal.</returns>
        public static bool BinaryEquals(object binaryValue1, object binaryValue2)
        {
            // This also returns true when both arguments are null.
            if (ReferenceEquals(binaryValue1, binaryValue2))
            {
                return true;
            }

            var binary1 = binaryValue1 as byte[];
            var binary2 = binaryValue2 as byte[];

            // If exactly one argument is null, or either one is not a byte array, the result is
            // false. Equal contents in different array instances are compared element by element.
            if (binary1 != null && binary2 != null)
            {
                if (binary1.Length != binary2.Length)
                {
                    return false;
                }

                for (var i = 0; i < binary1.Length; i++)
                {
                    if (binary1[i] != binary2[i])
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }
    }
}
