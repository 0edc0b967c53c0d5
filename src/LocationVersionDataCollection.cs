/*
 * Serializable records that map a location to per-platform version numbers. CurrentVesion reads
 * the GOOGLE_PLAY entry and returns Int32.MaxValue when there is no such entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Object = UnityEngine.Object;

[Serializable]
public class LocationVersionEntry
{
	public AbstractLocationData     location;
	public List<PlatformVersionEntry> version;
	
	public int CurrentVesion
	{
		get
		{
			PlatformVersionEntry entry = version.FirstOrDefault(e => e.platform == Platforms.GOOGLE_PLAY);
			return entry != null ? entry.version : Int32.MaxValue;
		}
	}
}

[Serializable]
public class PlatformVersionEntry
{
	public Platforms platform;
	public int version;
}
