/*
 * Makes a Rigidbody2D follow this object's transform: each physics step, if the transform has
 * moved since the last step, MovePosition carries the body to it.
 */
using UnityEngine;

public class HangerGhost : MonoBehaviour {
    private Transform _transform = null;
    private Vector3 position = Vector3.zero;
    public Rigidbody2D Rigidbody2D = null;

    private void OnEnable() {
        this._transform = this.transform;
        // Starting from the current position means no move is issued until the transform actually
        // changes.
        this.position = this.transform.position;
    }

    private void FixedUpdate() {
        if (_transform.position != position) {
            Rigidbody2D.MovePosition(this._transform.position);
            position = _transform.position;
        }
    }
}
