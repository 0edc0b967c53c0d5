/*
 * Defines a scene component whose Awake handler performs no work.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class FarsiSoomlaListenerBeginSceneSpawner: MonoBehaviour
{

    private void Awake() {
    }
}
