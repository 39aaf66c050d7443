/*
 * Scrolls the belt's main texture horizontally between ScrollAmmo and StopAmmo calls. The offset
 * follows Time.time, so on restart it jumps to the current time position rather than resuming
 * where it stopped.
 */
using UnityEngine;

public class AmmoBeltScroll : MonoBehaviour
{
    public float scrollSpeed = -2f;

    Renderer rend;

    bool isFiring = false;

    void Start()
    {
        rend = GetComponent<Renderer>();
    }

    void Update()
    {
        if (isFiring == true)
        {
            float offset = Time.time * scrollSpeed;

            rend.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
        }
    }

    public void ScrollAmmo()
    {
        isFiring = true;
    }

    public void StopAmmo()
    {
        isFiring = false;
    }
}
