/*
 * A bottle scores once an arrow-tagged collider enters its trigger; Init must run first, since the
 * hit reports to the stored control and group.
 */
using UnityEngine;

// An arrow through it scores and frees its slot in the group.
public class BottleTarget : MonoBehaviour
{
    private GameControl gameControl;
    private BottleTargetGroup targetGroup;
    private int score = 1;
    private int posInGroup = 0;

    public void Init(GameControl control, BottleTargetGroup group, BottleTargetType type, int sc, int pos)
    {
        gameControl = control;
        targetGroup = group;
        score = sc;
        posInGroup = pos;
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Arrow")
        {
            HitProc();
        }
    }

    void HitProc()
    {
        MusicManager.PlaySound("sound/BottleBreak");
        gameControl.HitGiftTargetProc(score);
        // posInGroup, set in Init, is the slot the group frees before the bottle is destroyed.
        targetGroup.RemoveGiftAtPos(posInGroup);
        Destroy(gameObject);
    }
}
