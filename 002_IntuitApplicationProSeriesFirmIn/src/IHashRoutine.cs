namespace Intuit.Application.ProSeries.FirmInfo
{

  /// <summary>
  /// Implement classes for this interface to provide functionality to the firms hash valuies.
  /// </summary>
  public interface IHashRoutine
  {
    /// <summary>
    /// Calulates a hash value from an array of strings.
    /// </summary>
    long Calculate(string[] strList);
  }
}
