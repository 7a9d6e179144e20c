/*
 * Moves a horizontal scroll view in steps of itemsPerScroll items. Each call shifts a target
 * normalized position by itemsPerScroll / totalItems, clamped to 0..1, and restarts a single
 * easing coroutine toward it. Quick repeated calls therefore accumulate the target instead of
 * running several animations at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScrollViewHelper : MonoBehaviour
{
	public int itemsPerScroll = 3;

	public ScrollRect scrollRect;

	public int totalItems;

	public bool contentIsChild = true;

	float scrollTarget;

	void Start()
	{
		if (scrollRect == null)
			scrollRect = GetComponent<ScrollRect>();

		scrollTarget = scrollRect.horizontalNormalizedPosition;
    }

	public void ScrollRight()
	{
		// With 3 items per scroll and 12 items the step is 0.25, so the target goes 0, 0.25, 0.5
		// and stops at 1.
		scrollTarget += (float)itemsPerScroll / totalItems;
		if (scrollTarget > 1f)
			scrollTarget = 1f;
		MoveScroll ();
	}

	public void ScrollLeft()
	{
		scrollTarget -= (float)itemsPerScroll / totalItems;
		if (scrollTarget < 0f)
			scrollTarget = 0f;
		MoveScroll ();
	}

	Coroutine moveScrollCoroutine;

	void MoveScroll()
	{
		if (moveScrollCoroutine != null)
			StopCoroutine (moveScrollCoroutine);

		moveScrollCoroutine = StartCoroutine (MoveScrollCoroutine());
	}

	IEnumerator MoveScrollCoroutine()
	{
		float distance = Mathf.Infinity;

		// Each frame closes a deltaTime * 4 fraction of the gap, and the loop stops once within
		// 0.01, leaving that last small gap unclosed.
		while (scrollRect.horizontalNormalizedPosition != scrollTarget && distance > 0.01f)
		{
			scrollRect.horizontalNormalizedPosition = Mathf.Lerp (scrollRect.horizontalNormalizedPosition, scrollTarget, Time.deltaTime*4);
			distance = Mathf.Abs (scrollTarget - scrollRect.horizontalNormalizedPosition);
			yield return 0;
		}
	}
}
