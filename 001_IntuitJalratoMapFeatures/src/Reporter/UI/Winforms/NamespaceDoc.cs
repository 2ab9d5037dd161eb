namespace Intuit.Jalrato.Map.Features.Reporter.UI.Winforms
{
    /// <summary>
    /// Holds the documentation for this namespace.
    /// </summary>
    internal class NamespaceDoc
    {
        /// <summary>
        /// Public constructor.
        /// </summary>
        public NamespaceDoc()
        {
        }
    }
}
