namespace Intuit.Application.ProSeries.FirmInfo
{
    /// <summary>
    /// Base class for a firm's name and address details.
    /// </summary>
    public abstract class Firm
    {
        #region Instance Fields

        /// <summary>
        /// Plain fields exposed through public get and set properties, which is what the XML
        /// serializer reads and writes; a loaded firm gets its values through the setters, not the
        /// checking constructors.
        /// </summary>
        protected string mName;
        protected string mAddress;
        protected string mCity;
        protected string mState;
        protected string mZip;
        /// <summary>
        /// Set only by the subclass constructors, so it decides which check code routine a firm
        /// uses; it is not a public property, so it is not written to XML.
        /// </summary>
        protected IHashRoutine mHashRoutine;

        #endregion

        #region Public Properties

        /// <summary>
        /// Name of the firm.
        /// </summary>
        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        /// <summary>
        /// Street address of the firm.
        /// </summary>
        public string Address
        {
            get { return mAddress; }
            set { mAddress = value; }
        }

        /// <summary>
        /// City of the firm.
        /// </summary>
        public string City
        {
            get { return mCity; }
            set { mCity = value; }
        }

        /// <summary>
        /// State associated with the city.
        /// </summary>
        public string State
        {
            get { return mState; }
            set { mState = value; }
        }

        /// <summary>
        /// Zip code associated with the city.
        /// </summary>
        public string Zip
        {
            get { return mZip; }
            set { mZip = value; }
        }

        #endregion
    }
}
