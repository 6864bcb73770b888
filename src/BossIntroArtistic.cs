/*
 * Plays a one-time scene before the duel. The first Player-tagged entry sets the animator's Fire
 * trigger. Animation events then call AnimFire with indices 0 to 5, and each call spawns that
 * bullet prefab at shootPoint with its own speed. AnimDestroy removes the spawned bullets and then
 * this object. The go array holds the instances between these calls so AnimDestroy can find them.
 */
using UnityEngine;

//决斗前的剧情
public class BossIntroArtistic : MonoBehaviour
{
    [SerializeField] private Animator animator;
    [SerializeField] private Transform shootPoint;
    [SerializeField] private GameObject[] bulletVelocities;
    /// <summary>
    /// Slot i holds the instance spawned by AnimFire(i), so AnimDestroy can remove all six.
    /// </summary>
    private GameObject[] go = new GameObject[6];

    private bool alreadyTriggered;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag != "Player") { return; }
        // Set on the first Player entry, so Fire is sent only once even if the player leaves and
        // comes back.
        if (alreadyTriggered) { return; }
        alreadyTriggered = true;
        animator.SetTrigger("Fire");
    }

    //动画关键帧
    //弹幕初速度

    #region AnimShoot
    private void AnimFire(int i)
    {
        // Indices outside 0 to 5 match no case and spawn nothing; each prefab used must carry a
        // BulletVelocity component.
        switch (i)
        {
            case 0: go[0] = Instantiate(bulletVelocities[0], shootPoint.position, Quaternion.identity); go[0].GetComponent<BulletVelocity>().SetVelocity(60, true); break;
            case 1: go[1] = Instantiate(bulletVelocities[1], shootPoint.position, Quaternion.identity); go[1].GetComponent<BulletVelocity>().SetVelocity(50, true); break;
            case 2: go[2] = Instantiate(bulletVelocities[2], shootPoint.position, Quaternion.identity); go[2].GetComponent<BulletVelocity>().SetVelocity(55, true); break;
            case 3: go[3] = Instantiate(bulletVelocities[3], shootPoint.position, Quaternion.identity); go[3].GetComponent<BulletVelocity>().SetVelocity(50, true); break;
            case 4: go[4] = Instantiate(bulletVelocities[4], shootPoint.position, Quaternion.identity); go[4].GetComponent<BulletVelocity>().SetVelocity(45, true); break;
            case 5: go[5] = Instantiate(bulletVelocities[5], shootPoint.position, Quaternion.identity); go[5].GetComponent<BulletVelocity>().SetVelocity(40, true); break;
        }
    }
    #endregion

    //关键帧删除
    private void AnimDestroy()
    {
        for (int i = 0; i < 6; i++)
        {
            Destroy(go[i]);
        }
        Destroy(gameObject);
    }

}
