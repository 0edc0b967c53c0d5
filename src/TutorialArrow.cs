/*
 * On enable, waits 0.01 seconds, then calls the visible or invisible handler according to the
 * sprite's visibility.
 */
using UnityEngine;

public class TutorialArrow : MonoBehaviour
{

	public SpriteRenderer image;

	private void OnEnable () {
			Invoke("CheckSideArrow" , 0.01f);

	}

	private void CheckSideArrow () {

		if (image.isVisible)
		{
			OnBecameVisible();
		}
		else
		{
			OnBecameInvisible();
		}
	}
	public void OnBecameInvisible () {
	}

	public void OnBecameVisible () {
	}
}
