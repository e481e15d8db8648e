/*
 * Forwards collisions on this collider to the assigned BridleManager's handler.
 */
using UnityEngine;

public class BridleFaceCollision : MonoBehaviour {

    public BridleManager bridleManager;

    public void OnCollisionEnter(Collision col)
    {
        bridleManager.OnCollisionEnter(col);
    }
}
