/*
 * Each frame copies the parent Ctrl_Zombie_GI's status into the Animator: while isLive,
 * signal_ZombieStatus 0 plays walk, 1 run, and 2 or 3 attack; when not live, only 10 plays death.
 * A clip plays only when the status differs from the last one played, so it is not restarted each
 * frame. Any other value leaves the current clip running.
 */
using UnityEngine;

public class ZombieAnimator_GI : MonoBehaviour {

    Ctrl_Zombie_GI zombie;

    Animator animator;
    /// <summary>
    /// Starts at -1, which matches no status, so the first frame always plays a clip.
    /// </summary>
    int currentAnimation = -1;

    int randDead;

    void Start()
    {
        zombie = gameObject.GetComponentInParent<Ctrl_Zombie_GI>();

        animator = gameObject.GetComponent<Animator>();
    }
    void AnimatorActions()
    {
        if (zombie.isLive == true) {
            if (zombie.signal_ZombieStatus == 0 && currentAnimation != zombie.signal_ZombieStatus) { animator.Play("TZ_calm-A_walk"); currentAnimation = 0; }

            if (zombie.signal_ZombieStatus == 1 && currentAnimation != zombie.signal_ZombieStatus) { animator.Play("TZ_aggresive_run_A"); currentAnimation = 1; }

            if (zombie.signal_ZombieStatus == 2 && currentAnimation != zombie.signal_ZombieStatus) { animator.Play("TZ_aggresive_attack_A"); currentAnimation = 2; }

            if (zombie.signal_ZombieStatus == 3 && currentAnimation != zombie.signal_ZombieStatus) { animator.Play("TZ_aggresive_attack_A"); currentAnimation = 3; }
        } else {
            if (zombie.signal_ZombieStatus == 10 && currentAnimation != zombie.signal_ZombieStatus) { animator.Play("TZ_death_A"); currentAnimation = 10; }
        }
    }
    void Update()
    {
        AnimatorActions();
    }

}
