/*
 * Location data extended with a generation template, a top offset, item counts and an in-ground
 * flag.
 */
using UnityEngine;
using Extensions;
using System;
using PCGeneration;

[Serializable]
public class PreCreatedLocationData : AbstractLocationData {

    public bool ingroundLocation;
    public GenerateTemplate template;

    public int TopOffset;

    public ItemCountEntry[] items;
}
