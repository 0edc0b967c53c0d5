/*
 * Keeps a particle effect locked to a balloon's position and rotation while playing. Play starts
 * emission and snaps to the balloon at once. Stop halts both emission and the following, and does
 * nothing when already stopped. Awake draws the particles on the Player sorting layer at order 10.
 */
using UnityEngine;
using DigitalOpus.MB.Core;

public class BalloonController : MonoBehaviour
{
    bool isPlaying = false;

    public ParticleEmitter particles;
    public Vector3 angleOffset;
    public Vector3 positionOffset;
    public Transform BalloonTransform;
    public Transform _cachedTransform;

    private float timer;
    private bool isStoped = false;

	// Use this for initialization
	void Awake () {
	    _cachedTransform = transform;
        

	    particles.GetComponent<ParticleRenderer>().sortingLayerName = "Player";
	    particles.GetComponent<ParticleRenderer>().sortingOrder = 10;
	}
    public void Play()
    {
        isPlaying = true;
        Update();
        particles.emit = true;
    }

    public void Stop()
    {
        if (!isPlaying)
            return;
        isPlaying = false;
        particles.emit = false;
        
        timer = 0;
    }

    private void Update()
    {
        if (!isPlaying)
            return;
        
        _cachedTransform.position = BalloonTransform.position; 
        _cachedTransform.rotation = BalloonTransform.rotation;
    }
}
