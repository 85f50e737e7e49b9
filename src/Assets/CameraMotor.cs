/*
 * Keeps the camera at Offset from a look-at point. While transition rises toward
 * animationDuration, it blends in from Begin and oldLookAt, and after that it snaps to the final
 * pose each frame.
 */
using UnityEngine;

public class CameraMotor : MonoBehaviour {

    public Vector3 lookAt;
    public Vector3 oldLookAt;
    public Vector3 Offset;
    public Vector3 Begin;
    public Vector3 upOffset;
    public float transition;
    public float animationDuration = 2.0f;
    
	void Start () {
		transition = 1;
        lookAt = new Vector3(0, 1.0f, 0);
        Offset = new Vector3(0, 0.55f, 3.5f);
        upOffset = Vector3.zero;
	}
	
    void Update()
    {
        if (transition > animationDuration)
        {
            this.transform.position = lookAt + Offset;
            this.transform.LookAt(lookAt);
        }else
        {
            this.transform.position = Vector3.Lerp(Begin, lookAt + Offset, transition);
            // With a duration of 2, transition gains 0.5 per second, and Lerp clamps t at 1.
            transition += Time.deltaTime * 1 / animationDuration;
            this.transform.LookAt(Vector3.Lerp(oldLookAt, lookAt, transition) + upOffset);
        }
    }
}
