/*
 * Passes a row's claim tap to AchieveUi by index, and isReceiving blocks repeat taps until that
 * row is redrawn or rebuilt.
 */
using UnityEngine;

public class AchieveItem : MonoBehaviour {
	public int index;
	public bool isReceiving;
	public AchieveUi achieveUi;
	public void ClickBtnReceive(){
		if (isReceiving) {
			return;
		}
		MusicManager.PlaySoundWithEvent (SoundEvent.compeleteOnmeMission, -1);
		isReceiving = true;
		achieveUi.ClickBtnReceive (index);
	}
}
