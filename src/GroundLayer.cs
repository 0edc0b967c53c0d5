using System;

/// <summary>
/// A band of a location's ground.
/// </summary>
[Serializable]
public class GroundLayer
{
}
