using System;

/// <summary>
/// A named spawn parameter of a template object, e.g. a gate's "number".
/// </summary>
[Serializable]
public class KeyValuePairSer
{
    public string key;
    public string value;
}
