/*
 * Shows a 0..1 value on an image bar that eases toward the target each frame, and blinks a fader
 * image while the value is below 0.25. Setting FillAmount stores the target and rechecks the
 * blink. A filled image has its fillAmount eased, while any other image type has its width eased
 * toward fillAmount times originSize.x. FillRaw sets the width at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class StatBar : MonoBehaviour
{
	public Image bar;
	public Image fader;
	public Vector2 originSize;

	/// <summary>
	/// Writing this field directly changes the target without starting or stopping the blink; the
	/// FillAmount property does both.
	/// </summary>
	public float fillAmount = 1f;

	public float FillAmount
	{
		get
		{
			return fillAmount;
		}

		set
		{
			fillAmount = value;

			CheckState ();
		}
	}

	void Awake()
	{
		// A size set beforehand is kept; only a zero component makes the current size the full
		// width.
		if (originSize.x == 0 || originSize.y == 0)
			originSize = bar.rectTransform.sizeDelta;
	}

	void Update()
	{
        if (bar.type == Image.Type.Filled)
        {
		    float value = bar.fillAmount;

		    // Uses unscaled time, so the bar keeps easing while Time.timeScale is 0.
		    value = Mathf.Lerp (value, fillAmount, Time.unscaledDeltaTime * 2);

		    bar.fillAmount = value;
        }
        else
        {
            Vector2 size = bar.rectTransform.sizeDelta;

            size.x = Mathf.Lerp(size.x, fillAmount * originSize.x, Time.unscaledDeltaTime * 8);

            bar.rectTransform.sizeDelta = size;
        }
	}

	public void FillRaw(float fillValue)
	{
        // FillRaw can run before Awake, so it captures originSize itself.
        if (originSize.x == 0 || originSize.y == 0)
            originSize = bar.rectTransform.sizeDelta;

		Vector2 size = bar.rectTransform.sizeDelta;

		size.x = fillValue * originSize.x;

		bar.rectTransform.sizeDelta = size;
	}

	Coroutine faderCoroutine;

	/// <summary>
	/// Deactivating the bar stops the blink; reactivating it starts it again.
	/// </summary>
	void OnEnable()
	{
		CheckState ();
	}

	void OnDisable()
	{
		// Unity stops coroutines when the object is deactivated, so the handle is cleared to let
		// CheckState start a new blink.
		faderCoroutine = null;
	}

	void CheckState()
	{
		// StartCoroutine cannot run on an inactive object, so an inactive bar waits for OnEnable
		// to start the blink.
		if (fader != null && gameObject.activeInHierarchy)
		{
            if (fillAmount < 0.25f)
            {
                if (faderCoroutine == null)
                {
                    faderCoroutine = StartCoroutine(FaderCoroutine(Color.white));
                }
            }
            else
            {
                fader.color = Color.white;
            }
		}
	}

	IEnumerator FaderCoroutine(Color fadeColor)
	{
		var color = fadeColor;
		color.a = 0;

		// Alpha starts at 0 and rises to 1, then alternates down and up at 8 per second, about an
		// eighth of a second each way. Once fillAmount reaches 0.25, the fader ends opaque and the
		// handle is cleared.
		while (fillAmount < 0.25f)
		{
			while (fillAmount < 0.25f && color.a > 0)
			{
				color.a -= Time.deltaTime * 8;
				fader.color = color;
				yield return 0;
			}

			while (fillAmount < 0.25f && color.a < 1f)
            {
				color.a += Time.deltaTime * 8;
				fader.color = color;
				yield return 0;
			}

			color.a = 1f;
			fader.color = color;
		}


		color.a = 1f;
		fader.color = color;
		faderCoroutine = null;
	}
}
