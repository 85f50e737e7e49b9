using UnityEngine;

public class DesTroyShadeBall : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Destroy(this.gameObject,0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
