// Stand-in for PlatformerCharacter2D of the 2D standard assets: own code, written from the call that
// Platformer2DUserControl makes. Move sets the character's horizontal speed on its Rigidbody and, on
// jump from the ground, an upward speed that falls back under a plain gravity until it lands.
using UnityEngine;

public class PlatformerCharacter2D : MonoBehaviour
{
    const float maxSpeed = 10f;
    const float jumpSpeed = 8f;
    const float gravity = 20f;
    float groundY;
    bool grounded = true;
    Rigidbody body;

    void Awake()
    {
        body = GetComponent<Rigidbody>();
        groundY = transform.position.y;
    }

    void FixedUpdate()
    {
        if (grounded) return;
        body.velocity = new Vector3(body.velocity.x, body.velocity.y - gravity * Time.deltaTime, 0f);
        if (transform.position.y <= groundY && body.velocity.y < 0f)
        {
            transform.position = new Vector3(transform.position.x, groundY, transform.position.z);
            body.velocity = new Vector3(body.velocity.x, 0f, 0f);
            grounded = true;
        }
    }

    public void Move(float move, bool jump)
    {
        float up = body.velocity.y;
        if (jump && grounded)
        {
            up = jumpSpeed;
            grounded = false;
        }
        body.velocity = new Vector3(move * maxSpeed, up, 0f);
    }
}
