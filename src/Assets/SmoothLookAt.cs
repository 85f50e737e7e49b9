/*
 * Exposes a target, damping, smoothing and minimum-distance settings as public fields that Unity's
 * inspector can edit, and stores this object's Transform when it wakes.
 */
using UnityEngine;
[AddComponentMenu("Camera-Control/Smooth Look At CS")]
public class SmoothLookAt : MonoBehaviour
{
	public Transform target;
    Color color;
    Transform _myTransform;
    public float damping = 6.0f;

    public bool smooth= true;
 
    public float minDistance = 10.0f;
    public string property = string.Empty;

    // default for the alpha of the transparent object
    private float alpha = 1.0f;
 
    void Awake ()
    {
        // Awake runs before Start and Update, so the cached Transform is ready for them without
        // reading the transform property again.
        _myTransform = transform;
	}
        
	void Start () 
    {
	}
    
    void Update () 
    {
	}
}
