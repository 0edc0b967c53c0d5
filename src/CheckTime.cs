/*
 * Has no effect: its only method, Start, is empty.
 */
using UnityEngine;

public class CheckTime : MonoBehaviour
{
    public void Start()
    {
    }
}
