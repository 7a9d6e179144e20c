using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HitCounter : MonoBehaviour
{
    public int hits;

    void Hit()
    {
        hits++;
    }
}

public class HelperComponentsTests
{
    static GameObject Go(string n, GameObject p, Vector3 pos, params Type[] t)
    {
        GameObject go = new GameObject(n, t);
        go.transform.parent = p ? p.transform : null;
        go.transform.position = pos;
        return go;
    }

    static GameObject Go(string n, GameObject p, params Type[] t) => Go(n, p, Vector3.zero, t);

    static T F<T>(string n, int i = 0) where T : class => TestHost.Find<T>(n, i);

    static Touch T(float x, float dx) => new Touch { position = new Vector2(x, 0), deltaPosition = new Vector2(dx, 0) };

    static CharacterAction Act(string n, bool interrupt, params CharacterAction.AnimationEvent[] e) => new CharacterAction { name = n, animationName = n, interrupt = interrupt, events = e };

    // Capture time is (20 + videos * 2) * (1 - 0.06 * editing level).
    [Fact]
    public void EditingDurationFollowsVideosAndEditingLevel()
    {
        TestHost.StartGame();
        Player player = Engine.Find("Player").GetComponent<Player>();
        player.GetAbility<EditingAbility>().level = 5;
        VideoController.Instance.videos = new List<Video>(new Video[10]);
        Assert.Equal(28f, player.GetAbility<MakeVideoAbility>().EditingDuration(), 3);
        player.GetAbility<EditingAbility>().level = 0;
        VideoController.Instance.videos.Clear();
        Assert.Equal(20f, player.GetAbility<MakeVideoAbility>().EditingDuration(), 3);
    }

    // Lookup prefers the exact type, else the first castable; the map mark follows x, z and yaw.
    [Fact]
    public void AnimalFindsAbilitiesAndMovesMapMark()
    {
        TestHost.Load(() =>
        {
            GameObject o = Go("Owner", null, new Vector3(3, 0, 4), typeof(Animal));
            o.transform.eulerAngles = new Vector3(30, 90, 0);
            Go("C", o, typeof(CharismaAbility));
            Go("S", o, typeof(StatAbility));
            Go("E", o, typeof(EditingAbility));
            o.GetComponent<Animal>().mapMark = Go("Mark", null, new Vector3(0, 5, 0));
        });
        Animal a = F<Animal>("Owner");
        Ability c = F<Ability>("C"), s = F<Ability>("S"), e = F<Ability>("E");
        Assert.Same(s, a.GetAbility<StatAbility>());
        Assert.Same(c, a.GetAbility<PassiveAbility>());
        Assert.Same(e, a.GetAbility<EditingAbility>());
        Assert.Null(a.GetAbility<ItemAbility>());
        Assert.Equal(new Ability[] { c, s, e }, a.GetAbilities<StatAbility>().ToArray());
        Assert.Empty(a.GetAbilities<ItemAbility>());
        Transform mark = Engine.Find("Mark").transform;
        Assert.Equal(new Vector3(3, 5, 4), mark.position);
        Assert.Equal(new Vector3(1, 0, 0), mark.forward);
    }

    // Animator parameters are set; without one, actions broadcast, play or queue, then fall back to the default clip.
    [Fact]
    public void AnimationsHelperDrivesAnimatorOrAnimationActions()
    {
        TestHost.Load(() =>
        {
            Go("Rig", Go("Mecanim", null, typeof(AnimationsHelper)), typeof(Animator));
            GameObject legacy = Go("Legacy", null, typeof(AnimationsHelper), typeof(Animation));
            Animation anim = legacy.GetComponent<Animation>();
            foreach (string n in new[] { "idle", "wave", "kick" })
            {
                anim.clips.Add(new AnimationClip { name = n, length = 0.5f });
            }
            anim.clip = anim.clips[0];
            CharacterAction.AnimationEvent hit = new CharacterAction.AnimationEvent { go = Go("Receiver", null, typeof(HitCounter)), functionName = "Hit" };
            AnimationsHelper h = legacy.GetComponent<AnimationsHelper>();
            h.actions = new[] { Act("idle", true), Act("wave", true, hit), Act("kick", false) };
            h.currentAction = h.actions[0];
        });
        AnimationsHelper mecanim = F<AnimationsHelper>("Mecanim");
        Animator animator = F<Animator>("Rig");
        mecanim.SetBool("Run", true);
        mecanim.SetTrigger("Jump");
        Assert.True(animator.GetBool("Run") && animator.GetBool("Jump"));
        mecanim.SetBool("Run", false);
        Assert.False(animator.GetBool("Run"));

        AnimationsHelper helper = F<AnimationsHelper>("Legacy");
        Animation animation = F<Animation>("Legacy");
        helper.SetTrigger("wave");
        Assert.Equal(1, F<HitCounter>("Receiver").hits);
        Assert.True(animation.IsPlaying("wave"));
        Assert.Same(helper.actions[1], helper.currentAction);
        helper.SetBool("kick", true);
        Assert.True(animation.IsPlaying("wave"));
        Assert.Same(helper.actions[1], helper.currentAction);
        TestHost.Frames(40);
        Assert.True(animation.IsPlaying("kick"));
        Assert.Same(helper.actions[0], helper.currentAction);
    }

    // Finite bools reset after 0.1 s or the given delay; events broadcast after their delay.
    [Fact]
    public void MecanimHelperResetsBoolsAndFiresEventsLater()
    {
        TestHost.Load(() =>
        {
            Go("MecanimHelper", null, typeof(MecanimHelper));
            Go("Rig", null, typeof(Animator), typeof(HitCounter));
        });
        Animator animator = F<Animator>("Rig");
        MecanimHelper.SetFinitAnimation(animator, "Hit");
        MecanimHelper.SetFinitAnimation(animator, "Open", true, 0.5f);
        MecanimHelper.SetAnimationEvent(new CharacterAction.AnimationEvent { go = animator.gameObject, functionName = "Hit", delay = 0.2f });
        TestHost.Frames(5);
        Assert.True(animator.GetBool("Hit"));
        Assert.Equal(0, F<HitCounter>("Rig").hits);
        TestHost.Frames(2);
        Assert.False(animator.GetBool("Hit"));
        TestHost.Frames(6);
        Assert.Equal(1, F<HitCounter>("Rig").hits);
        Assert.True(animator.GetBool("Open"));
        TestHost.Frames(18);
        Assert.False(animator.GetBool("Open"));
    }

    // Bodies start frozen and TurnOn releases and pushes them; the loader swaps in a posed ragdoll and pushes it.
    [Fact]
    public void RagdollFreezesReleasesAndReplacesModel()
    {
        TestHost.Load(() =>
        {
            Go("Hips", Go("Body", null), Vector3.up, typeof(Rigidbody), typeof(CharacterJoint));
            GameObject prefab = Go("Ragdoll", null);
            Go("Spine", Go("mixamorig:Hips", prefab, typeof(Rigidbody)), typeof(Rigidbody));
            Engine.MakePrefab(prefab);
            for (int x = 0; x < 30; x += 10)
            {
                GameObject model = Go("Model", Go("World", null), new Vector3(x, 0, 0), typeof(RagdollLoader));
                Go("Spine", Go("Hips", model, new Vector3(x, 1, 0)), new Vector3(x, 2, 0));
                model.GetComponent<RagdollLoader>().ragdoll = prefab;
            }
        });
        Rigidbody rb = F<Rigidbody>("Hips");
        RagdollHelper ragdoll = new RagdollHelper(Engine.Find("Body"));
        Assert.True(rb.isKinematic && !rb.useGravity && rb.constraints == RigidbodyConstraints.FreezeAll);
        Assert.Single(ragdoll.joints);
        rb.velocity = new Vector3(5, 0, 0);
        ragdoll.TurnOn(10);
        Assert.True(!rb.isKinematic && rb.useGravity && rb.constraints == RigidbodyConstraints.None);
        Assert.Equal(new Vector3(0, 9.9f, 0), rb.velocity);

        RagdollLoader a = F<RagdollLoader>("Model"), b = F<RagdollLoader>("Model", 1), c = F<RagdollLoader>("Model", 2);
        Transform hips = a.Load();
        Assert.Equal("mixamorig:Hips", hips.name);
        Assert.Same(a.newModel.transform, hips.parent);
        Assert.Equal(Vector3.up, hips.position);
        Assert.Equal(new Vector3(0, 2, 0), hips.GetChild(0).position);
        Assert.Same(a.transform.parent, a.newModel.transform.parent);
        Assert.False(a.gameObject.activeSelf);
        b.ExplosionLoad(new Vector3(10, 0, 0), 10);
        foreach (Rigidbody r in b.newModel.GetComponentsInChildren<Rigidbody>())
        {
            Assert.True(r.velocity.y > 0 && r.velocity.x == 0);
        }
        c.PunchLoad(new Vector3(19, 1, 0), 5);
        Assert.Equal(new Vector3(5, 0, 0), c.newModel.GetComponentInChildren<Rigidbody>().velocity);
    }

    // SmoothFollow closes damping * dt of the gap, height at 30 %; Billboard faces the camera, scaled by depth.
    [Fact]
    public void FollowAndBillboardTrackTheirTargets()
    {
        TestHost.Load(() =>
        {
            Go("Camera", null, typeof(Camera));
            Go("Sign", null, new Vector3(0, 0, 10), typeof(Billboard));
            SmoothFollow follow = Go("Follower", null, typeof(SmoothFollow)).GetComponent<SmoothFollow>();
            follow.target = Go("Target", null, new Vector3(10, 10, 0)).transform;
            typeof(SmoothFollow).GetField("positionDamping", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(follow, 6f);
        });
        Transform follower = Engine.Find("Follower").transform, sign = Engine.Find("Sign").transform;
        Assert.Equal(new Vector3(1, 0.3f, 0), follower.position);
        TestHost.Frames(1);
        Assert.Equal(new Vector3(1.9f, 0.591f, 0), follower.position);
        float scale = 10 / (Mathf.Sqrt(1080f * 1080 + 1920f * 1920) * Mathf.Tan(60 * Mathf.Deg2Rad)) * 100;
        Assert.Equal(new Vector3(0, 0, -1), sign.forward);
        Assert.Equal(Vector3.one * scale, sign.localScale);
        sign.position = new Vector3(5, 0, 20);
        TestHost.Frames(1);
        Assert.Equal(new Vector3(-5, 0, -20).normalized, sign.forward);
        Assert.Equal(Vector3.one * scale * 2, sign.localScale);
    }

    // A pinch scales within bounds and stops scrolling; scroll steps are itemsPerScroll/totalItems, clamped.
    [Fact]
    public void PinchZoomAndScrollHelperMoveWithinBounds()
    {
        TestHost.Load(() =>
        {
            PinchZoom zoom = Go("Content", null, typeof(PinchZoom)).GetComponent<PinchZoom>();
            GameObject scroll = Go("Scroll", null, typeof(ScrollRect), typeof(ScrollViewHelper));
            zoom.scrollRect = scroll.GetComponent<ScrollRect>();
            zoom.minZoom = 0.5f;
            zoom.maxZoom = 2;
            ((RectTransform)zoom.transform).anchoredPosition = new Vector2(100, 0);
            scroll.GetComponent<ScrollViewHelper>().totalItems = 12;
        });
        RectTransform content = (RectTransform)Engine.Find("Content").transform;
        ScrollRect rect = F<ScrollRect>("Scroll");
        try
        {
            Input.touches = new[] { T(0, 0), T(516, 216) };
            TestHost.Frames(1);
            Assert.Equal(Vector3.one * 1.1f, content.localScale);
            Assert.Equal(110f, content.anchoredPosition.x, 3);
            Assert.False(rect.enabled);
            Input.touches = new[] { T(0, 0), T(5516, 5000) };
            TestHost.Frames(1);
            Assert.Equal(Vector3.one * 2, content.localScale);
            Input.touches = new[] { T(0, 0), T(10, -5000) };
            TestHost.Frames(1);
            Assert.Equal(Vector3.one * 0.5f, content.localScale);
        }
        finally
        {
            Input.touches = new Touch[0];
        }
        TestHost.Frames(1);
        Assert.True(rect.enabled);

        ScrollViewHelper helper = F<ScrollViewHelper>("Scroll");
        foreach (int steps in new[] { 1, 5, -9 })
        {
            for (int i = 0; i < Math.Abs(steps); i++)
            {
                if (steps > 0)
                {
                    helper.ScrollRight();
                }
                else
                {
                    helper.ScrollLeft();
                }
            }
            TestHost.Frames(120);
            float target = steps == 1 ? 0.25f : (steps > 0 ? 1 : 0);
            Assert.InRange(rect.horizontalNormalizedPosition, target - 0.01f, target + 0.01f);
        }
    }

    // The cooldown lasts duration * multiplier while its fill runs down.
    [Fact]
    public void ButtonCooldownBlocksButtonUntilFillEmpties()
    {
        TestHost.Load(() => Go("Cd", Go("Button", null, typeof(Button)), typeof(Image), typeof(btnCd)).GetComponent<btnCd>().CD_multiplier = 0.5f);
        F<btnCd>("Cd").SetTimer(4);
        TestHost.Frames(60);
        Assert.False(F<Button>("Button").interactable);
        Assert.Equal(0.5f, F<Image>("Cd").fillAmount, 2);
        TestHost.Frames(61);
        Assert.True(F<Button>("Button").interactable);
        Assert.True(F<Image>("Cd").fillAmount <= 0);
    }

    // WorldInit spawns persistent prefabs once per run, the rest each load, then goes; helpers act on wake or click.
    [Fact]
    public void SceneHelpersSpawnActivateBatchAndBroadcast()
    {
        GameObject[] p = null;
        Action build = () =>
        {
            if (p == null)
            {
                p = new[] { Go("Keep", null), Go("Each", null), Go("R1", null), Go("R2", null) };
                Array.ForEach(p, Engine.MakePrefab);
            }
            WorldInit init = Go("Init", null, typeof(WorldInit)).GetComponent<WorldInit>();
            init.dontDestroyOnLoadPrefabs = new[] { p[0] };
            init.prefabs = new[] { p[1], null };
            init.randomSpawn = new[] { p[2], p[3] };
            GameObject ad = Go("Ad", null);
            ad.SetActive(false);
            Go("Ads", null, typeof(AdsActivator)).GetComponent<AdsActivator>().ads = new[] { null, ad };
            Go("Skin", null, typeof(Renderer), typeof(RandomTexture)).GetComponent<RandomTexture>().materials = new[] { new Material { name = "A" }, new Material { name = "B" } };
            Go("Leaf", Go("Batch", null, typeof(AwakeBatch), typeof(Renderer)), typeof(Renderer));
            Go("Loose", null, typeof(Renderer));
            ClickBehaviour click = Go("Click", null, typeof(ClickBehaviour)).GetComponent<ClickBehaviour>();
            click.clickObject = Go("Root", null);
            Go("Child", click.clickObject, typeof(HitCounter));
            click.clickFunction = "Hit";
        };
        TestHost.Load(build);
        TestHost.Load(build);
        Assert.NotNull(Engine.Find("Keep(Clone)"));
        Assert.Null(Engine.Find("Keep(Clone)", 1));
        Assert.NotNull(Engine.Find("Each(Clone)"));
        Assert.Null(Engine.Find("Each(Clone)", 1));
        Assert.True(Engine.Find("R1(Clone)") == null ^ Engine.Find("R2(Clone)") == null);
        Assert.NotNull(Engine.Find("Init"));
        Assert.Null(F<WorldInit>("Init"));
        Assert.True(Engine.Find("Ad").activeSelf);
        Assert.Contains(F<Renderer>("Skin").material.name, new[] { "A", "B" });
        Assert.Same(F<Renderer>("Skin").material, F<RandomTexture>("Skin").appliedMaterial);
        Assert.True(F<Renderer>("Batch").isPartOfStaticBatch && F<Renderer>("Leaf").isPartOfStaticBatch);
        Assert.False(F<Renderer>("Loose").isPartOfStaticBatch);
        F<ClickBehaviour>("Click").PerformClick();
        Assert.Equal(1, F<HitCounter>("Child").hits);
    }

    // Random picks reach every item, unique when fewer are asked; Contains skips nulls; y-only rotations; saved totals.
    [Fact]
    public void ExtensionsPickAndLookUpItems()
    {
        TestHost.Load(() =>
        {
            GameObject p = Go("Parent", null);
            Go("Grand", Go("A", p));
            Go("B", p);
        });
        string[] items = { "a", "b", "c", "d" };
        HashSet<string> seen = new HashSet<string>();
        bool repeated = false;
        for (int i = 0; i < 200; i++)
        {
            seen.Add(items.RandomItem());
            Assert.Equal(3, new HashSet<string>(items.RandomArray(3)).Count);
            Assert.Equal(3, new HashSet<string>(items.RandomArray(3, false)).Count);
            repeated |= new HashSet<string>(items.RandomArray(3, true)).Count < 3;
            Assert.Subset(new HashSet<string> { "a", "b" }, new HashSet<string>(new[] { "a", "b" }.RandomArray(5)));
        }
        Assert.Equal(4, seen.Count);
        Assert.True(repeated);
        Assert.True(new[] { null, "a" }.Contains("a"));
        Assert.False(new[] { null, "a" }.Contains(null));
        Assert.Equal(new[] { Engine.Find("A").transform, Engine.Find("B").transform }, Engine.Find("Parent").transform.Childs());
        Assert.Equal(3, new List<int> { 1, 2, 3 }.LastItem());
        Quaternion q = QuaternionExtensions.RandomYRotation();
        Assert.Equal(Vector3.up, q * Vector3.up);
        Assert.NotEqual(q, QuaternionExtensions.RandomYRotation());
        PlayerPrefs.DeleteAll();
        Assert.Equal(0, PlayerStats.TotalVideos);
        PlayerStats.TotalVideos = 5;
        Assert.Equal(5, PlayerStats.TotalVideos);
        PlayerStats.TotalVideos = -3;
        Assert.Equal(0, PlayerStats.TotalVideos);
    }
}
