/*
 * Destroys its own game object ten seconds after Start, through a coroutine that runs once.
 */
using System.Collections;
using UnityEngine;

public class AutoDestroyRocket : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	    StartCoroutine(DestroyCoroutine());
	}

    private IEnumerator DestroyCoroutine()
    {
        yield return new WaitForSeconds(10);
        Destroy(gameObject);
    }
}
