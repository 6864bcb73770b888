/*
 * Shows one skill entry. SetNode fills in the icon, cost and description. SetState picks one of
 * three looks. State 0 hides the cost and the purchase button and shows the unlocked marker. State
 * 1 shows the cost with a disabled button, and state 2 shows the cost with an enabled button. Any
 * other value changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;

//技能节点
public class SkillNode : MonoBehaviour
{
    [SerializeField] private Image nodeIcon;
    [SerializeField] private GameObject bgCost;
    [SerializeField] private Text nodeCost;
    [SerializeField] private Text nodeDescription;
    [SerializeField] private Button purchase;
    [SerializeField] private GameObject unlock;

    //设置技能
    public void SetNode(Sprite icon, int cost, string description)
    {
        nodeIcon.sprite = icon;
        nodeCost.text = cost + "";

        nodeDescription.text = description;
    }
    //设置节点状态
    public void SetState(int state)
    {
        if (state == 0)
        {
            bgCost.SetActive(false);
            // The button is hidden in this state, so being interactable only matters once state 1
            // or 2 shows it again.
            purchase.interactable = true;
            purchase.gameObject.SetActive(false);
            unlock.SetActive(true);
            return;
        }

        if (state == 1)
        {
            bgCost.SetActive(true);
            purchase.interactable = false;
            purchase.gameObject.SetActive(true);
            unlock.SetActive(false);
            return;
        }

        if (state == 2)
        {
            bgCost.SetActive(true);
            purchase.interactable = true;
            purchase.gameObject.SetActive(true);
            unlock.SetActive(false);
            return;
        }
    }
}
