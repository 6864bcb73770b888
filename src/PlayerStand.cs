/*
 * Drives a companion figure's Animator in step with the player: each SetTrigger method records the
 * facing direction the player passes in and fires the matching animator trigger. It also offers a
 * reusable cooldown, Spell0CD, which clears spell0CD for as long as the WaitForSecondsSpell0CD
 * that a subclass assigns.
 */
using System.Collections;
using UnityEngine;

public class PlayerStand : MonoBehaviour
{
    /// <summary>
    /// Facing at the time of the latest trigger, kept for subclasses to read when the animation
    /// acts.
    /// </summary>
    protected bool IsFacingRight;
    protected Animator animator;

    protected WaitForSeconds WaitForSecondsSpell0CD;
    protected bool spell0CD = true;

    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    protected IEnumerator Spell0CD()
    {
        spell0CD = false;
        yield return WaitForSecondsSpell0CD;
        spell0CD = true;
    }

    public void SetTriggerAttack(bool isFacingRight)
    {
        IsFacingRight = isFacingRight;
        animator.SetTrigger("Attack");
    }

    public void SetTriggerMoveAttack(bool isFacingRight)
    {
        IsFacingRight = isFacingRight;
        animator.SetTrigger("MoveAttack");
    }

    public void SetTriggerJumpAttack(bool isFacingRight)
    {
        IsFacingRight = isFacingRight;
        animator.SetTrigger("JumpAttack");
    }

    public void SetTriggerJumpJump(bool isFacingRight)
    {
        IsFacingRight = isFacingRight;
        animator.SetTrigger("JumpJump");
    }

    public void SetTriggerSpell(bool isFacingRight)
    {
        IsFacingRight = isFacingRight;
        animator.SetTrigger("Spell");
    }

    public void SetTriggerSpell1(bool isFacingRight)
    {
        IsFacingRight = isFacingRight;
        animator.SetTrigger("Spell1");
    }
}
