using UnityEngine;

//移动平台接收器
public class PlatformCatcher : OverlapArea2D
{
    private bool unCatcher = true;
    public override void DoSomething()
    {
        //接住
        if (unCatcher)
        {
            // Only the first overlap result is carried; other overlapping objects are left
            // unparented.
            if (hitCount >= 1)
            {
                m_LastHit = m_OverlapResults[0];
                // Parenting lets the caught object move with this platform.
                m_LastHit.gameObject.transform.parent = gameObject.transform;
                unCatcher = false;
            }
        }
        //脱离
        else
        {
            if (System.Array.IndexOf(m_OverlapResults, m_LastHit, 0, hitCount) < 0)
            {
                // m_LastHit is the object caught earlier, released once it no longer overlaps.
                m_LastHit.gameObject.transform.parent = null;
                unCatcher = true;
            }
        }
    }
}
