/*
 * Level-based stat whose current value is kept within 0..maxValue, where maxValue comes from
 * perLevelStats by level. Crossing lowValue fires the low and normal hooks, and a player's stat
 * bar mirrors the fill.
 */
using UnityEngine;

public class StatAbility : PassiveAbility
{
    public StatBar statBar;

    public int[] perLevelStats;

    [SerializeField]
    private float value;
    public float lowValue = 0.25f;
    public float maxValue = 100;

    public float Value
    {
        get { return value; }
        set
        {
            // Example with max 100 and low 0.25: going from 1 to 0.1 fires OnLowValue and fills
            // the bar to 0.001. Setting 150 afterwards fires OnNormalValue and stores 100. Writes
            // made while inMenu is set are dropped.
            if (!inMenu)
            {
                if (value < lowValue && this.value >= lowValue)
                {
                    OnLowValue();
                }
                else if (value > lowValue && this.value <= lowValue)
                {
                    OnNormalValue();
                }

                if (value <= maxValue)
                {
                    if (value > 0)
                    {
                        this.value = value;
                    }
                    else
                    {
                        this.value = 0;
                    }
                }
                else
                {
                    this.value = maxValue;
                }

                if (playerAbility && statBar != null)
                {
                    statBar.FillAmount = this.value / maxValue;
                }
            }
        }
    }

    public override void AbilityAwake()
    {
        // Writes the field directly, so no hooks fire before the abilities start.
        value = maxValue;
        base.AbilityAwake();
    }

    public override void AbilityStart()
    {
        base.AbilityStart();
        Value = maxValue;
    }

    protected virtual void OnNormalValue()
    {
    }

    protected virtual void OnLowValue()
    {
    }

    public override void UpdateLevel()
    {
        base.UpdateLevel();
        // level must be a valid index into perLevelStats. UpdateToMaxValue refills the value to
        // the new maximum.
        maxValue = perLevelStats[level];
    }

    public void UpdateToMaxValue()
    {
        Value = maxValue;
    }
}
