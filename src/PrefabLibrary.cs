/*
 * Serializable pair linking an integer id to a prefab object.
 */
using System;
using UnityEngine;

public static class PrefabLibrary {

    [Serializable]
    public struct PrefabData {
        public int id;
        public GameObject prefabObject;
    }
}
