/*
 * Declares a class D that has no fields, methods or constructors.
 */
using UnityEngine;
using MiriZa.Utils;

public class D
{
}
