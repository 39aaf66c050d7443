/*
 * Moves this object each frame from held keys: W and S go forward and back, A and D turn it 25
 * degrees per second about the vertical axis, and Q and E slide it sideways; held keys combine.
 */
using UnityEngine;

public class EndingView_FFE : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    // Update is called once per frame
    void Update()
    {
        //Move victory camera
        if (Input.GetKey(KeyCode.W))
        {
            // Lerping toward a point 15 local units ahead moves it 15 × deltaTime × 0.5, about 7.5
            // units per second.
            transform.position = Vector3.Lerp(transform.position, transform.TransformPoint(Vector3.forward * 15), Time.deltaTime * 0.5f);
        }

        if (Input.GetKey(KeyCode.S))
        {
            transform.position = Vector3.Lerp(transform.position, transform.TransformPoint(Vector3.forward * -15), Time.deltaTime * 0.5f);
        }
        
        if (Input.GetKey(KeyCode.A))
        {
            transform.Rotate(0, Time.deltaTime * -25, 0);
        }

        if (Input.GetKey(KeyCode.D))
        {
            transform.Rotate(0, Time.deltaTime * 25, 0);
        }

        if (Input.GetKey(KeyCode.Q))
        {
            // Factor 1 makes strafing twice as fast, about 15 units per second.
            transform.position = Vector3.Lerp(transform.position, transform.TransformPoint(Vector3.right * -15), Time.deltaTime * 1);
        }

        if (Input.GetKey(KeyCode.E))
        {
            transform.position = Vector3.Lerp(transform.position, transform.TransformPoint(Vector3.right * 15), Time.deltaTime * 1);
        }
    }
}
