/*
 * Counts trigger entries from OurForces-tagged colliders. On the 51st entry, and only once, it
 * stops all three gunners, plays the death action on the three soldier models, and moves its own
 * box collider far out of the way.
 */
using UnityEngine;

public class Bunker_GI : MonoBehaviour
{
    public GameObject gunnerBody1;
    public GameObject gunnerBody2;
    public GameObject gunnerBody3;
    public GameObject gunner1;
    public GameObject gunner2;
    public GameObject gunner3;

    private int count_Hit;

    private bool COT_DeadAction;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("OurForces"))
        {
            count_Hit++;

            // `COT_DeadAction` latches the shutdown, so hits after the 51st only raise the
            // counter.
            if (!COT_DeadAction && count_Hit > 50)
            {
                Hide_GunnerEffect();

                COT_DeadAction = true;
            }
        }
    }

    void Hide_GunnerEffect()
    {
        gunnerBody1.GetComponent<BunkerGunner_GI>().cease_Fire = true;
        gunnerBody2.GetComponent<BunkerGunner_GI>().cease_Fire = true;
        gunnerBody3.GetComponent<BunkerGunner_GI>().cease_Fire = true;

        gunner1.GetComponent<SoldierAnimator_GI>().DeadAction();
        gunner2.GetComponent<SoldierAnimator_GI>().DeadAction();
        gunner3.GetComponent<SoldierAnimator_GI>().DeadAction();

        // The collider stays enabled, but it is shrunk to 0.001 and centred 15000 units up, so
        // fire at the bunker no longer touches it.
        gameObject.GetComponent<BoxCollider>().size = new Vector3(0.001f, 0.001f, 0.001f);
        gameObject.GetComponent<BoxCollider>().center = new Vector3(0f, 15000f, 0f);
    }
}
