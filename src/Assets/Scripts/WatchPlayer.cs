/*
 * Each frame turns toward the player, then moves to the vertical axis at the player's height.
 */
using UnityEngine;

public class WatchPlayer : MonoBehaviour
{
    public Transform player;
    private void Update()
    {
        transform.LookAt(player);
        transform.position = new Vector3(0, player.position.y, 0);
    }
}
