/*
 * Every frame, moves the object to a random x between xMin and xMax, keeping y; z becomes 0.
 */
using UnityEngine;

public class RandomPositionSetter : MonoBehaviour
{
	public float xMin;
	public float xMax;
	
	Transform _transform;

	void Start ()
	{
		_transform = transform;
	}
	
	void Update ()
	{
		_transform.position = new Vector3(Random.Range(xMin, xMax), _transform.position.y);
	}
}
