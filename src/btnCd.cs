/*
 * Shows a cooldown on the parent Button: SetTimer sets an end time, and LateUpdate keeps the
 * button disabled until then while shrinking this Image's fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class btnCd : MonoBehaviour
{
	public float timer, duration, startTimer;
	Button button;
	public int water, energy;
	public float CD_multiplier=1;
	// Use this for initialization
	void Start ()
	{
		button = transform.parent.GetComponent<Button> ();
	}

	// Update is called once per frame
	void LateUpdate ()
	{
		if (timer > Time.time) {
			GetComponent<Image> ().enabled = true;
			button.interactable = false;
		} else {
			button.interactable = true;
		}
		// Fill falls from 1 to 0: with duration 4 and 1 second elapsed it is 0.75.
		GetComponent<Image> ().fillAmount = (timer - Time.time) / duration;
	}
	public void SetTimer(float xTime){
		// CD_multiplier scales every cooldown: with 1.5, SetTimer(2) lasts 3 seconds.
		duration = xTime * CD_multiplier;
		startTimer = Time.time;
		timer = Time.time + duration;
	}
}
