/*
 * Hashes a firm's name and address fields into a five-digit value. It sums the character codes of
 * the first five letters and digits kept from each field, then scales the sum by a fixed key.
 */
using System;
using System.Text.RegularExpressions;

namespace Intuit.Application.ProSeries.FirmInfo
{
    /// <summary>
    /// Hash routine used for the primary firm.
    /// </summary>
    public sealed class PrimaryHashRoutine : IHashRoutine
    {
        private static readonly string JUNK_CHAR_CLASS = "[\\W_]";

        private const int CHARLIMIT = 5;
        private const int KEY = 2003;

        public PrimaryHashRoutine() {}

        /// <summary>
        /// Calculates a hash value as a 5 digit long value.
        /// </summary>
        public long Calculate(string[] strList)
        {
            if (strList == null) throw new System.ArgumentNullException();

            Regex regex = new Regex(JUNK_CHAR_CLASS);
            System.Text.StringBuilder builder = new System.Text.StringBuilder(25);
            long hashValue = 0;

            for(int i = 0;i < strList.Length; i++)
            {
                if(strList[i] == null) continue;
                // Strips non-word characters and underscores, then lowercases. The cleaned value
                // overwrites the caller's array entry.
                strList[i] = regex.Replace(strList[i],"").ToLower();

                if(strList[i].Length > CHARLIMIT)
                    strList[i] = strList[i].Substring(0,CHARLIMIT);

                builder.Append(strList[i]);
            }

            char[] chrs = builder.ToString().ToCharArray();
            for(int i = 0;i < chrs.Length; i++)
                hashValue = hashValue + chrs[i];

            // For example, a sum of 500 gives 500*2003*2003 = 2006004500, and taking it mod 99999
            // gives 24560.
            hashValue = hashValue*KEY*KEY;
            hashValue = hashValue%99999;

            // A nonzero result below 10000 is multiplied by ten until it has five digits, so 42
            // becomes 42000. A zero result stays zero.
            if(hashValue != 0)
                while(hashValue < 10000)
                    hashValue = hashValue*10;

            return hashValue;
        }
    }
}
