/*
 * Computes video numbers for its animal. Editing time grows with the video count and shrinks with
 * the Editing level, and prestige sums item levels. AbilityStart fetches the Editing, Charisma and
 * Advertisment abilities, and EditingDuration needs the Editing one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MakeVideoAbility : PassiveAbility
{
    private MakeVideoAbility makeVideo;

    private EditingAbility editing;
    private CharismaAbility charisma;
    private AdvertismentAbility advertisment;
    private ThemeAbility themeAbility;

    public float startCaptureTime = 20;
    public float totalVideosCoefficient = 2;
    public float editingCoefficient = 0.06f;

    public override void AbilityStart()
    {
        base.AbilityStart();
        editing = GetAbility<EditingAbility>();
        charisma = GetAbility<CharismaAbility>();
        advertisment = GetAbility<AdvertismentAbility>();
    }

    public float EditingDuration()
    {
        // With a 20 s base, 5 videos at 2 each, and Editing level 5 at 0.06, the result is (20 +
        // 10) * (1 - 0.3) = 21.
        return (startCaptureTime + VideoController.Instance.videos.Count * totalVideosCoefficient) * (1 - editingCoefficient * editing.level);
    }

    void CreateVideo()
    {
    }

    float ThemeTrending(VideoTheme theme)
    {
        if (theme == VideoTheme.Shock)
        {
            return 5;
        }
        else
        {
            return VideoController.trendThemes.Contains(theme) ?
                1 : 0;
        }
    }

    public float CalculatePrestige()
    {
        List<ItemAbility> abilities = GetAbilities<ItemAbility>();
        float prestige = 0;
        foreach (ItemAbility item in abilities)
        {
            // Each item counts as level + 1, so three items at level 0 give 3.
            prestige += item.level + 1;
        }
        return prestige;
    }

    float CalculateThemePercentage()
    {
        return 1;
    }
}
