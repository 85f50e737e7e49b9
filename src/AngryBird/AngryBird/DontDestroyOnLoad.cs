using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{   
    void Awake(){
        DontDestroyOnLoad(transform.gameObject);
    }
    // Start is called before the first frame update
    void Start()
    {   
        
    }

    // Update is called once per frame
    void Update()
    {

    }
}
