namespace Intuit.Jalrato.Map.Features.Reporter
{
    /// <summary>
    /// Registry roots under which the keys of this application may be found.
    /// </summary>
    public enum RootKey
    {
        /// <summary>
        /// Current configuration root.
        /// </summary>
        CurrentConfig = 0,

        /// <summary>
        /// Current user root.
        /// </summary>
        CurrentUser = 1,

        /// <summary>
        /// Users root.
        /// </summary>
        Users = 2,

        /// <summary>
        /// Local machine root.
        /// </summary>
        LocalMachine = 3
    }
}
