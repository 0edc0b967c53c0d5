/*
 * Gives portal part items their own ItemBehaviour subtype with no added members.
 */
using UnityEngine;

public class PortalPartItem : ItemBehaviour
{

}
