using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loops a scrollbar from 0 to 1 over and over while rolling.
/// </summary>
public class CircularRolling : MonoBehaviour {

	public Scrollbar scrollbar;
	private float lerpTime;

	private bool isRolling;

	public ClassicSelectUI classicSleceUI;

	// Use this for initialization
	void Start () {
		scrollbar.value = 0f;
	}

	public void StartRolling()
	{
		isRolling = true;
		scrollbar.value = 0f;
		// lerpTime is the seconds per full sweep: 1 second here, 1.5 seconds after StopRolling,
		// though the bar only moves while rolling.
		lerpTime = 1f;
	}
		
	public void StopRolling()
	{
		isRolling = false;
		scrollbar.value = 0f;
		lerpTime = 1.5f;
	}

	// Update is called once per frame
	void Update () {

		if (isRolling) {
			// Once within 0.01 of the end it jumps back to 0, so the strip scrolls in a loop.
			if (Mathf.Abs (1 - scrollbar.value) < 0.01f) {
				scrollbar.value = 0f;
			}
			scrollbar.value = scrollbar.value +1 / lerpTime * Time.deltaTime;
		}
	}
}
