using System;

/// <summary>
/// Features a save has by the game version it started with.
/// </summary>
[Flags]
public enum VersionGeneration
{
    None = 0,
    NewWearAndLocationChoise = 1
}
