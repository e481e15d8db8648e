/*
 * Button handlers for a dialog: three forward to the GameSDKManager instance, and close hides the
 * dialog object.
 */
using UnityEngine;

public class GoogleDialog : MonoBehaviour {
    public void LikeBtnCallback() {
        GameSDKManager.s_instance.GoogleLike();
    }
    public void ShareBtnCallback() {
        GameSDKManager.s_instance.GoogleShare();
    }
    public void RankBtnCallback() {
        GameSDKManager.s_instance.ShowGoogleLB(0);
    }
    public void CloseBtnCallback() {
        gameObject.SetActive(false);
    }
}
