/*
 * Shows a level as one sprite taken from itemAbility.items instead of a row of slots, and reports
 * items.Length as its maximum.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemBar : Bar {

	[Header("ItemBar")]
	public Image image;
	public ItemAbility itemAbility;

	public Text bonusText;

	public override int Fill
	{
		get
		{
			return fill;
		}

		set
        {
            if (itemAbility.emptyAtZeroLevel)
                value -= 1;

			// Without emptyAtZeroLevel, level 0 shows items[1]; with it, level 0 shows items[0].
			// With 5 items, any result of 4 or more is clamped to index 4.
			fill = value + 1;

			if (fill >= MaxValue-1)
				fill = itemAbility.items.Length-1;

			image.sprite = itemAbility.items[fill].GetComponent<Image>().sprite;
        }
	}

	public override int MaxValue
	{
		get
		{
			return itemAbility.items.Length;
		}
	}

	public override void Initialize ()
	{
		if (!initialized)
		{
			Fill = 0;

			MaxValue = itemAbility.items.Length;

			initialized = true;
		}
	}
}
