/// <summary>
/// Serializable wrapper holding an array of Config entries, with no behavior.
/// </summary>
[System.Serializable]
public class SettingAPI  
{
    public Config[] config;
}
