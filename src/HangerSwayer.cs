/*
 * Component with empty Start and Update methods, so it has no runtime effect.
 */
using UnityEngine;

public class HangerSwayer : MonoBehaviour {
    void Start() {

    }

    void Update() {

    }
}
