/// <summary>
/// Lists the two language values, Default and Chinese.
/// </summary>
public enum MyLanguage {Default, Chinese}
