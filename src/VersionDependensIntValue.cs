using System;

/// <summary>
/// An int that changed with a game version: Value is newValue for saves started at fromVersion or
/// later, oldValue for older ones.
/// </summary>
[Serializable]
public class VersionDependensIntValue
{
    public int oldValue;
    public int newValue;
    public int fromVersion;

    public int Value
    {
        get { return Singleton<DBController>.Instance.GetGameVersion() >= fromVersion ? newValue : oldValue; }
    }
}
