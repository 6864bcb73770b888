/*
 * Draws a line from this helper to a stored target x and destroys it when the attack animation
 * exits.
 */
using UnityEngine;

public class SupportJos : MonoBehaviour
{
    public GameObject line;
    private float alertTargetX;
    private GameObject _line;

    public void SetAlertTargetX(float f)
    {
        alertTargetX = f;
    }

    private void AnimAttack1()
    {
        float dist = alertTargetX - transform.position.x;
        // With the helper at x 2 and the target at 7, dist is 5, so the line sits at x 7 and is 4
        // wide.
        _line = Instantiate(line, new Vector2(transform.position.x + dist, transform.position.y - 0.25f), transform.rotation);
        _line.GetComponent<SpriteRenderer>().size = new Vector2(Mathf.Abs(dist) - 1f, 0.5f);
    }

    private void AnimAttack1Exit()
    {
        Destroy(_line);
    }
}
