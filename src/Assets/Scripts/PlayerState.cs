/*
 * Player modes: jumping, walking or paused; the enum defines no others.
 */
using UnityEngine;

public enum PlayerState
{
    jump,
    walk,
    paused
}
