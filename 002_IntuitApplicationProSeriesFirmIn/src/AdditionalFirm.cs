using System;

namespace Intuit.Application.ProSeries.FirmInfo
{
    /// <summary>
    /// Represents an additional firm.
    /// </summary>
    public sealed class AdditionalFirm : Firm
    {
        public AdditionalFirm()
        {
            // Additional firms use the ten digit routine that also needs a customer number.
            mHashRoutine = new AdditionalHashRoutine();
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public AdditionalFirm(string name, string address, string city, string state, string zip) : this()
        {
            if (name == null || address == null || city == null || state == null || zip == null)
            {
                throw new System.ArgumentNullException();
            }
            // Unlike the primary firm, empty fields are also refused here.
            if (name.Length == 0) throw new System.ArgumentException("name");
            if (address.Length == 0) throw new System.ArgumentException("address");
            if (city.Length == 0) throw new System.ArgumentException("city");
            if (state.Length == 0) throw new System.ArgumentException("state");
            if (zip.Length == 0) throw new System.ArgumentException("zip");
            mName = name;
            mAddress = address;
            mCity = city;
            mState = state;
            mZip = zip;
        }

        // pads customer number with leading zeros until it is ten digits then constructs
        // a list containing that and the other addtional firm info
        // parameter - customerNumber: string, the customer number to pad with leading zeros
        // returns - string[], the list to pass to the AdditionalHasRoutine
        private string[] GetHashList(string customerNumber)
        {
            // Pads a short number with leading zeros, so "12345" becomes "0000012345"; a number
            // longer than ten is passed unchanged and the routine refuses it.
            if (customerNumber.Length < 10)
            {
                customerNumber = customerNumber.PadLeft(10, '0');
            }
            // The customer number must come first, because the routine reads it from the first
            // entry as the multiplier key.
            string[] strList = new string[]{customerNumber, mName, mAddress, mCity, mState, mZip};
            return strList;
        }

        // Calculates the hash for this object
        // parameter - customerNumber: string, the customer number to calulate the hash with
        // throws - ArgumentNullException
        // throws - ArgumentException
        // returns - long, the hash value
        public long GetHashCode(string customerNumber)
        {
            // The length check runs before padding, so an empty number never turns into
            // "0000000000".
            if (customerNumber == null) throw new System.ArgumentNullException();
            if (customerNumber.Length == 0) throw new System.ArgumentException();
            string[] strList = GetHashList(customerNumber);
            return mHashRoutine.Calculate(strList);
        }
    }
}
