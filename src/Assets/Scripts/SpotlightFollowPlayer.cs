/*
 * Aims this light at a smoothed point trailing the player, widening the cone with distance and
 * dimming it as the cone widens; Start caches the player and Light that Update uses.
 */
using UnityEngine;

public class SpotlightFollowPlayer : MonoBehaviour
{
    GameObject targetPlayer;
    Vector3 targetPosition;
    Light followLight;

    public float yOffset;
    public float followSpeed;

    public float distanceAngleScale;
    public float distanceAngleOffset;
    public float angleIntensityScale;
    public float angleIntensityOffset;

    // Start is called before the first frame update
    void Start()
    {
        targetPlayer = GameObject.FindGameObjectWithTag("Player");
        targetPosition = targetPlayer.transform.position;
        followLight = GetComponent<Light>();
    }

    // Update is called once per frame
    void Update()
    {
        // X and Z ease toward the player at a frame-time-scaled rate, so fast moves lag; Y snaps
        // to player height plus yOffset.
        targetPosition.x = Mathf.Lerp(targetPosition.x, targetPlayer.transform.position.x, Time.deltaTime*followSpeed);
        targetPosition.z = Mathf.Lerp(targetPosition.z, targetPlayer.transform.position.z, Time.deltaTime*followSpeed);
        targetPosition.y = targetPlayer.transform.position.y + yOffset;

        transform.LookAt(targetPosition);

        // Example: distance 10, scale 3, offset 5 gives a 25 degree cone.
        followLight.spotAngle = (targetPosition - transform.position).magnitude*distanceAngleScale;
        followLight.spotAngle -= distanceAngleOffset;


        // Intensity falls as the angle grows: 25 degrees, scale 50, offset 0 gives 2.
        followLight.intensity= 1/followLight.spotAngle*angleIntensityScale;
        followLight.intensity -= angleIntensityOffset;
    }
}
