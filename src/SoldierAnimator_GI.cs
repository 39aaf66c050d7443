/*
 * Drives a soldier model's Animator from the state of a parent controller. Start picks that
 * controller from the role flags and plays a starting clip chosen by init_Action. Update then maps
 * state to clips every frame: status codes for a regular soldier, a death for a flak gunner, or a
 * randomly chosen death for a background soldier. An MG42 gunner reads no controller and keeps its
 * starting clip unless DeadAction is called.
 */
using UnityEngine;

public class SoldierAnimator_GI : MonoBehaviour {

    Ctrl_Soldier_GI soldier;

    Ctrl_Flak_GI flak;

    Ctrl_BGEffectsSoldier_GI bgSoldier;

    Animator animator;
    /// <summary>
    /// -1 matches no status code, so the first AnimatorActions call always plays the clip for the
    /// current status.
    /// </summary>
    int currentAnimation = -1;

    /// <summary>
    /// Codes 0–2 and 7–14 name starting clips. Codes 3–6 and any other value play nothing here,
    /// leaving the Animator in its default state.
    /// </summary>
    public int init_Action;
    public bool isMG42Gunner;
    public bool isFlakGunner;
    public bool isBGEffectsSoldier;

    int randDead;

    void Start()
    {
        // The regular soldier controller is fetched only when none of the three role flags is set.
        if (isMG42Gunner == false && isFlakGunner == false && isBGEffectsSoldier == false) {
            soldier = gameObject.GetComponentInParent<Ctrl_Soldier_GI>();
        }

        if (isFlakGunner == true) {
            flak = gameObject.GetComponentInParent<Ctrl_Flak_GI>();
        }

        if (isBGEffectsSoldier == true) {
            bgSoldier = gameObject.GetComponentInParent<Ctrl_BGEffectsSoldier_GI>();
            // Random.Range with int arguments excludes the upper bound, so randDead is 1–4. It is
            // fixed here, so each background soldier always falls with the same clip.
            randDead = Random.Range(1, 5);
        }

        // The Animator must sit on this same object, because every Play call below uses it.
        animator = gameObject.GetComponent<Animator>();
        if (init_Action == 0) { animator.Play("Infantry_Combat_Idle"); }
        if (init_Action == 1) { animator.Play("Infantry_Crouch_Idle"); }
        if (init_Action == 2) { animator.Play("Infantry_Combat_Run"); }
        if (init_Action == 7) { animator.Play("Infantry_Guard_Idle"); }
        if (init_Action == 8) { animator.Play("Infantry_Guard_Run"); }
        if (init_Action == 9) { animator.Play("Infantry_Guard_Walk"); }
        if (init_Action == 10) { animator.Play("Infantry_Death_A"); }
        if (init_Action == 11) { animator.Play("Infantry_Death_B"); }
        if (init_Action == 12) { animator.Play("Infantry_Death_C"); }
        if (init_Action == 13) { animator.Play("Infantry_Death_D"); }
        if (init_Action == 14) { animator.Play("Infantry_Death_E"); }

    }
    /// <summary>
    /// Statuses 0–9 are live clips and 10–14 are death clips. A clip plays only when the status
    /// differs from currentAnimation, so a held status does not call Play again every frame.
    /// </summary>
    void AnimatorActions()
    {
        // isLive decides which codes are honoured. A live soldier reporting 10–14 plays nothing,
        // and so does a dead soldier reporting 0–9; the previous clip keeps running.
        if (soldier.isLive == true) {
            if (soldier.signal_SoldierStatus == 0 && currentAnimation != soldier.signal_SoldierStatus) { animator.Play("Infantry_Combat_Idle"); currentAnimation = 0; }
            if (soldier.signal_SoldierStatus == 1 && currentAnimation != soldier.signal_SoldierStatus) { animator.Play("Infantry_Combat_Run"); currentAnimation = 1; }
            if (soldier.signal_SoldierStatus == 2 && currentAnimation != soldier.signal_SoldierStatus) { animator.Play("Infantry_Combat_Shoot"); currentAnimation = 2; }
            if (soldier.signal_SoldierStatus == 3 && currentAnimation != soldier.signal_SoldierStatus) { animator.Play("Infantry_Combat_Shoot_Burst"); currentAnimation = 3; }

            if (soldier.signal_SoldierStatus == 4 && currentAnimation != soldier.signal_SoldierStatus) { animator.Play("Infantry_Crouch_Idle"); currentAnimation = 4; }
            if (soldier.signal_SoldierStatus == 5 && currentAnimation != soldier.signal_SoldierStatus) { animator.Play("Infantry_Crouch_Shoot"); currentAnimation = 5; }
            if (soldier.signal_SoldierStatus == 6 && currentAnimation != soldier.signal_SoldierStatus) { animator.Play("Infantry_Crouch_Shoot_Burst"); currentAnimation = 6; }

            if (soldier.signal_SoldierStatus == 7 && currentAnimation != soldier.signal_SoldierStatus) { animator.Play("Infantry_Guard_Idle"); currentAnimation = 7; }
            if (soldier.signal_SoldierStatus == 8 && currentAnimation != soldier.signal_SoldierStatus) { animator.Play("Infantry_Guard_Run"); currentAnimation = 8; }
            if (soldier.signal_SoldierStatus == 9 && currentAnimation != soldier.signal_SoldierStatus) { animator.Play("Infantry_Guard_Walk"); currentAnimation = 9; }
        } else {
            if (soldier.signal_SoldierStatus == 10 && currentAnimation != soldier.signal_SoldierStatus) { animator.Play("Infantry_Death_A"); currentAnimation = 10; }
            if (soldier.signal_SoldierStatus == 11 && currentAnimation != soldier.signal_SoldierStatus) { animator.Play("Infantry_Death_B"); currentAnimation = 11; }
            if (soldier.signal_SoldierStatus == 12 && currentAnimation != soldier.signal_SoldierStatus) { animator.Play("Infantry_Death_C"); currentAnimation = 12; }
            if (soldier.signal_SoldierStatus == 13 && currentAnimation != soldier.signal_SoldierStatus) { animator.Play("Infantry_Death_D"); currentAnimation = 13; }
            if (soldier.signal_SoldierStatus == 14 && currentAnimation != soldier.signal_SoldierStatus) { animator.Play("Infantry_Death_E"); currentAnimation = 14; }
        }
    }

    /// <summary>
    /// This plays Death_A outside the status mapping and does not update currentAnimation. So for a
    /// regular soldier, a later change of signal_SoldierStatus still switches the clip.
    /// </summary>
    public void DeadAction()
    {
        animator.Play("Infantry_Death_A");
    }

    void Update()
    {
        // This path serves regular soldiers only. An MG42 gunner falls through every branch in
        // Update.
        if (isMG42Gunner == false && isFlakGunner == false && isBGEffectsSoldier == false) {
            AnimatorActions();
        }
        // These branches have no currentAnimation guard, so Play is called on every frame the
        // controller reports dead.
        if (isFlakGunner == true && flak.isLive == false) {
            animator.Play("Infantry_Death_A");
        }
        if (isBGEffectsSoldier == true && bgSoldier.isLive == false) {
            // Death_E is reachable only through init_Action 14 or status 14, never through
            // randDead.
            if (randDead == 1) { animator.Play("Infantry_Death_A"); }
            if (randDead == 2) { animator.Play("Infantry_Death_B"); }
            if (randDead == 3) { animator.Play("Infantry_Death_C"); }
            if (randDead == 4) { animator.Play("Infantry_Death_D"); }
        }
    }

}
