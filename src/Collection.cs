using System;

/// <summary>
/// A set of a location's items shown together in the collection window.
/// </summary>
[Serializable]
public class Collection
{
}
