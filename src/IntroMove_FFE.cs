using UnityEngine;

public class IntroMove_FFE : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = Vector3.Lerp(transform.position, transform.TransformPoint(Vector3.forward * 15), Time.deltaTime * 1f);
    }
}
