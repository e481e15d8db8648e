using UnityEngine;

// Runs ClassicControl's per-status step; the opening turn shows the player.
public class ClassicStateMachine : MonoBehaviour
{
    private ClassicControl classicControl;

    void Awake()
    {
        classicControl = GetComponent<ClassicControl>();
    }

    public void StateUpdate()
    {
        if (classicControl.getShootStatus() == ShootStatus.selfDrawTurn)
        {
            classicControl.ShowPlayerTurn();
        }
        else
        {
            classicControl.StateProc();
        }
    }
}
