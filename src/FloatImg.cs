/*
 * Spawns pooled floating number popups at a position, unless the FloatImg option read once at
 * Start turns them off; each popup is activated and then shot upward.
 */
using UnityEngine;

public class FloatImg : Singleton<FloatImg>
{
    bool isOn;
    [SerializeField] SimpleObjectPooler objectPooler;
    GameObject go;

    private void Start()
    {
        isOn = ReadAllText.Options().FloatImg;
    }

    public void FloatNumber(Vector3 v2, int type, int num)
    {
        if(isOn == false)
            return;

        go = objectPooler.GetPooledGameObject();
        go.transform.position = v2;
        go.SetActive(true);
        go.GetComponent<FloatNumber>().Shoot(type, num);
    }
}
