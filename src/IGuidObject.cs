using System;

/// <summary>
/// An object known by the id of its prefab.
/// </summary>
public interface IGuidObject
{
    Guid ItemGUID { get; }

    string ItemGUIDString { get; }
}
