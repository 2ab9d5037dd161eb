/*
 * Turns a list whose first entry is a ten-digit customer number into a ten-digit hash. The
 * customer number becomes a multiplier, and the letters and digits of every entry, the customer
 * number included, are summed by character code.
 */
namespace Intuit.Application.ProSeries.FirmInfo
{
    /// <summary>
    /// Hash routine used for additional firms.
    /// </summary>
    public sealed class AdditionalHashRoutine : IHashRoutine
    {
        private static readonly string INVALID_CUSTOMER_NUMBER = "invalid customer number";
        private const int KEY_LENGTH = 10;
        private const int CUSTOMER_NUMBER_LENGTH = 10;

        public AdditionalHashRoutine() {}

        /// <summary>
        /// Calculates the hash code as a 10 digit long value.
        /// </summary>
        public long Calculate(string[] strList)
        {
            if (strList == null)
            {
                throw new System.ArgumentNullException();
            }
            if (strList.Length == 0)
            {
                throw new System.ArgumentException("strList is empty");
            }
            // The first entry must be exactly ten characters. AdditionalFirm pads shorter numbers
            // with leading zeros before calling.
            if (strList[0] == null || strList[0].Length != CUSTOMER_NUMBER_LENGTH)
            {
                throw new System.ArgumentException(INVALID_CUSTOMER_NUMBER);
            }

            long key = 0;
            try
            {
                // A customer number that is not numeric is reported as an ArgumentException
                // wrapping the FormatException.
                key = long.Parse(strList[0]);
            }
            catch (System.FormatException e)
            {
                throw new System.ArgumentException(INVALID_CUSTOMER_NUMBER, e);
            }

            long hashValue = 0;

            // Joining with no separator, uppercasing and removing spaces means "a b" and "AB" add
            // the same codes to the sum.
            string str = System.String.Join("", strList).ToUpper().Replace(" ", "");
            char[] chars = str.ToCharArray();

            int i;
            for (i = 0; i != chars.Length; i++)
            {
                // Only character codes in the ASCII digit and letter ranges are added. Punctuation
                // and other characters are skipped.
                int intValue = chars[i];
                if (intValue >= 48 && intValue <= 57)
                {
                    hashValue = hashValue + intValue;
                }
                else if (intValue >= 65 && intValue <= 90)
                {
                    hashValue = hashValue + intValue;
                }
                else if (intValue >= 97 && intValue <= 122)
                {
                    hashValue = hashValue + intValue;
                }
            }

            // multiply my key thrice
            key *= 3;

            // mulitply to the hash value
            hashValue *= key;

            // The cast keeps the low 32 bits, and the decimal text is then forced to ten digits.
            // For example, a sum of 100 with customer number 0000000001 gives 100*3 = 300, which
            // is padded right to 3000000000.
            str = ((uint)hashValue).ToString();
            if (str.Length > KEY_LENGTH)
            {
                str = str.Substring(0, KEY_LENGTH);
            }
            else if (str.Length < KEY_LENGTH)
            {
                str = str.PadRight(KEY_LENGTH, '0');
            }
            return long.Parse(str);
        }
    }
}
