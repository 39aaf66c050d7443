/*
 * Drives the gunner's turning animation through the Animator bools "right" and "left": each move
 * method sets one true, and StopMoving clears both.
 */
using UnityEngine;

public class FlaK38_Gunner : MonoBehaviour
{
    Animator myAnim;

    void Start()
    {
        myAnim = GetComponent<Animator>();
    }

    void Update()
    {

    }

    public void MoveTurretRight()
    {
        myAnim.SetBool("right", true);
    }

    public void MoveTurretLeft()
    {
        myAnim.SetBool("left", true);
    }

    public void StopMoving()
    {
        myAnim.SetBool("right", false);
        myAnim.SetBool("left", false);
    }
}
