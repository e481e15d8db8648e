/*
 * Counts up a capped aim timer and shows the time left on a slider and as text rounded to one
 * decimal place. Update does nothing in recruit and drawPrize modes.
 */
using UnityEngine;
using UnityEngine.UI;
public class AimTimeManager : MonoBehaviour {
	public float duration;
	public Text txtAimTime;
	public bool isTiming;
	public Slider slider;
	void Awake(){
		reset ();
	}
	void Update(){
		if (GameDataManager.gameMode == GameMode.recruit || GameDataManager.gameMode == GameMode.drawPrize) {
			return;
		}
		if (isTiming) {
			duration += Time.deltaTime;
			if (duration > GameConfig.maxAimTime) {//超过接住时间
				duration = GameConfig.maxAimTime;
			}
		}
		float time = GameConfig.maxAimTime - duration;
		slider.value = time;
		// For example, a maximum of 5 with a duration of 1.26 leaves 3.74, which is shown as 3.7.
		float ftime = Mathf.Round (time * 10f) / 10f;
		txtAimTime.text = ftime.ToString();
	}
	public void reset(){
		duration = 0;
		isTiming = false;
		// The slider range is set only outside the mission, course and drawPrize modes.
		if (GameDataManager.gameMode != GameMode.mission && GameDataManager.gameMode != GameMode.course && GameDataManager.gameMode != GameMode.drawPrize) {
			slider.maxValue = GameConfig.maxAimTime;
			slider.value = GameConfig.maxAimTime;
		} 
	}
}
