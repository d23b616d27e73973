namespace EARfit5.Database
{
  /// <summary>
  /// The translations of the user interface texts. The keys are the English texts, and only
  /// English ships, so a key is its own value.
  /// </summary>
  public sealed class LanguageDB
  {
    public static LanguageDB Instance { get; } = new LanguageDB();

    private LanguageDB()
    {
    }

    public string GetValue(string key)
    {
      return key;
    }
  }
}
