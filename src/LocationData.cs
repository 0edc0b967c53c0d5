/*
 * Location data with no members beyond those of AbstractLocationData.
 */
using UnityEngine;
using System;

[Serializable]
public class LocationData : AbstractLocationData {
}
