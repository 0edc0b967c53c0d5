/*
 * Scene marker read by BackgroundController.SpawnTopObject, which places the prefab for its type
 * here.
 */
using UnityEngine;

public class TopObjectPlace : MonoBehaviour
{
    public TopObjectTypes type;
    public GameObject linkToSomeObject;
    public Vector2 offsetButton;
}
