/// <summary>
/// One entry of SettingAPI's config array; nothing reads a member of it.
/// </summary>
[System.Serializable]
public class Config
{
}
