/*
 * Four compass directions the player can face, listed in clockwise order.
 */
using UnityEngine;

public enum PlayerFacingRotation
{
    north,
    east,
    south,
    west
}
