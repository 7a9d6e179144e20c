/*
 * Ability that, once activated, runs Act repeatedly from a coroutine chosen by RefreshType: every
 * frame, every physics step, or every refreshTime seconds; None starts nothing. Deactivation stops
 * the coroutine, and each loop also ends once active turns false. A positive delay postpones the
 * next Act once and is then used up.
 */
using UnityEngine;
using System.Collections;

public class PassiveAbility : Ability
{
    public enum RefreshType
    {
        Update,
        FixedUpdate,
        TimedDelay,
        None
    }

    [Header("Passive")]
    public RefreshType type;
    public float refreshTime;
    [ColorBackground(ColorBackground.ColorType.DebugOnly)]
    public float delay;

    /// <summary>
    /// Held so that OnDeactivate can stop exactly the coroutine OnActivate started.
    /// </summary>
    private Coroutine mainCoroutine;

    protected override void OnActivate()
    {
        base.OnActivate();
        switch (type)
        {
            case RefreshType.Update:
                mainCoroutine = StartCoroutine(UpdateCoroutine());
                break;
            case RefreshType.FixedUpdate:
                mainCoroutine = StartCoroutine(FixedUpdateCoroutine());
                break;
            case RefreshType.TimedDelay:
                mainCoroutine = StartCoroutine(TimedCoroutine());
                break;
        }
    }

    protected override void OnDeactivate()
    {
        base.OnDeactivate();
        if (mainCoroutine != null)
        {
            StopCoroutine(mainCoroutine);
            mainCoroutine = null;
        }
    }

    private IEnumerator UpdateCoroutine()
    {
        while (active)
        {
            yield return 0;
            if (delay != 0)
            {
                yield return Delay();
            }
            // In per-frame mode, refreshTime is overwritten with the frame time, so Act can read
            // it as the elapsed step.
            refreshTime = Time.deltaTime;
            Act();
        }
    }

    private IEnumerator FixedUpdateCoroutine()
    {
        while (active)
        {
            yield return new WaitForFixedUpdate();
            if (delay != 0)
            {
                yield return Delay();
            }
            refreshTime = Time.fixedDeltaTime;
            Act();
        }
    }

    private IEnumerator TimedCoroutine()
    {
        while (active)
        {
            yield return new WaitForSeconds(refreshTime);
            if (delay != 0)
            {
                yield return Delay();
            }
            Act();
        }
    }

    /// <summary>
    /// Waits for the delay seen at the start, then subtracts only that amount. A 2 s delay that
    /// grows to 3 during the wait leaves 1 for the next cycle. A negative delay is reset to 0
    /// without waiting.
    /// </summary>
    private IEnumerator Delay()
    {
        if (delay > 0)
        {
            float tempDelay = delay;
            yield return new WaitForSeconds(tempDelay);
            delay -= tempDelay;
        }
        else if (delay < 0)
        {
            delay = 0;
        }
    }
}
