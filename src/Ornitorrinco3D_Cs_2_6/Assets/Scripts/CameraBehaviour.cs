/*
 * Follows Target each frame, easing the camera so the target settles at the horizontal center and
 * 40% of the way up the view.
 */
using UnityEngine;

public class CameraBehaviour : MonoBehaviour
{
    public Transform Target;
    public float DampTime;
    private Vector3 _velocity = Vector3.zero;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () {

        Vector3 point = camera.WorldToViewportPoint(Target.position);
        // Gives the world-space offset from that viewport spot to the target, measured at the
        // target's depth.
        Vector3 delta = Target.position - camera.ViewportToWorldPoint(new Vector3(0.5f, 0.4f, point.z));
        Vector3 destination = transform.position + delta;
        transform.position = Vector3.SmoothDamp(transform.position, destination, ref _velocity, DampTime);
     }
 }
