/*
 * Declares an empty component with no fields or methods.
 */
using UnityEngine;
using ExEvent;
using DG.Tweening;

public class ChestItemsController : MonoBehaviour
{
}
