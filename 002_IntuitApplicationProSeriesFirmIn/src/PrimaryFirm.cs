namespace Intuit.Application.ProSeries.FirmInfo
{
    /// <summary>
    /// Represents the primary firm.
    /// </summary>
    public sealed class PrimaryFirm : Firm
    {
        public PrimaryFirm()
        {
            // Every primary firm, including one built by the XML serializer through this
            // constructor, uses the five digit primary routine.
            mHashRoutine = new PrimaryHashRoutine();
        }

        /// <summary>
        /// Initialized this instance.
        /// </summary>
        public PrimaryFirm(string name, string address, string city, string state, string zip) : this()
        {
            // A null field is refused here, but empty strings are allowed and the setters accept
            // anything.
            if (name == null || address == null || city == null || state == null || zip == null)
            {
                throw new System.ArgumentNullException();
            }
            mName = name;
            mAddress = address;
            mCity = city;
            mState = state;
            mZip = zip;
        }

        /// <summary>
        /// Calculates the hash code for this object.
        /// </summary>
        /// <returns>Returns a primary firm's hash code.</returns>
        public long GetHashCode()
        {
            // The order name, address, city, state, zip feeds the check code; since the routine
            // takes at most five characters per entry, reordering changes the result.
            string[] strList = new string[]{mName, mAddress, mCity, mState, mZip};
            return mHashRoutine.Calculate(strList);
        }
    }
}
