/*
 * Tests for gameplay helper components. Each test builds a scene through TestHost.Load, or starts
 * the real game, then steps frames of 1/60 s and asserts the resulting state. The static helpers
 * keep scene setup and lookups short. HitCounter gives event, message and click paths a receiver
 * that can be observed. Times in the tests are counted in frames, so a frame count divided by 60
 * gives seconds.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using AnimationEvent = CharacterAction.AnimationEvent;

/// <summary>
/// Receiver whose private Hit method is reached only by name, through the functionName and
/// clickFunction strings the tests set.
/// </summary>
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
    /// <summary>
    /// Parents first and then sets the world position, so pos is world space even under a parent. A
    /// null parent leaves the object at the root.
    /// </summary>
    static GameObject Go(string name, GameObject parent, Vector3 pos, params Type[] types)
    {
        var go = new GameObject(name, types);
        go.transform.parent = parent?.transform;
        go.transform.position = pos;
        return go;
    }

    static GameObject Go(string name, GameObject parent, params Type[] types) => Go(name, parent, Vector3.zero, types);

    static GameObject Go(string name, params Type[] types) => Go(name, null, Vector3.zero, types);

    /// <summary>
    /// Creates a root object holding just T and returns that component.
    /// </summary>
    static T Add<T>(string name) where T : Component => Go(name, typeof(T)).GetComponent<T>();

    /// <summary>
    /// Index picks among objects sharing the name, in the order Engine.Find reports them. The
    /// ragdoll test uses this for its three "Model" objects.
    /// </summary>
    static T Find<T>(string name, int index = 0) where T : class => TestHost.Find<T>(name, index);

    static Transform TransformOf(string name) => Engine.Find(name).transform;

    static Vector3 Vector(float x, float y, float z) => new Vector3(x, y, z);

    /// <summary>
    /// Each frame advances 1/60 s, so 60 frames is one second.
    /// </summary>
    static void Run(int frames) => TestHost.Frames(frames);

    /// <summary>
    /// The first touch sits at the origin and never moves. The second is at (x, 0) after moving dx,
    /// so the finger gap is x now and x - dx one frame earlier.
    /// </summary>
    static Touch[] Pinch(float x, float dx) => new[] { new Touch(), new Touch { position = new Vector2(x, 0), deltaPosition = new Vector2(dx, 0) } };

    /// <summary>
    /// The action name is also its clip name. cut becomes the interrupt flag.
    /// </summary>
    static CharacterAction Act(string n, bool cut, params AnimationEvent[] e) => new CharacterAction { name = n, animationName = n, interrupt = cut, events = e };

    // (20 + videos * 2) * (1 - 0.06 * level).
    [Fact]
    public void EditingDurationFollowsVideosAndEditingLevel()
    {
        TestHost.StartGame();
        var player = Find<Player>("Player");
        var make = player.GetAbility<MakeVideoAbility>();
        player.GetAbility<EditingAbility>().level = 5;
        // Ten null entries only supply a count. With level 5: (20 + 10 * 2) * (1 - 0.3) = 28. With
        // level 0 the factor is 1, giving 40.
        VideoController.Instance.videos = new List<Video>(new Video[10]);
        Assert.Equal(28f, make.EditingDuration(), 3);
        player.GetAbility<EditingAbility>().level = 0;
        Assert.Equal(40f, make.EditingDuration(), 3);
    }

    // Typed lookups; map mark follows the owner.
    [Fact]
    public void AnimalFindsAbilitiesAndMovesMapMark()
    {
        TestHost.Load(() =>
        {
            // Owner has yaw 90 and pitch 30. The mark asserts below show that only the yaw carries
            // over.
            var o = Go("Owner", null, Vector(3, 0, 4), typeof(Animal));
            o.transform.eulerAngles = Vector(30, 90, 0);
            Go("C", o, typeof(CharismaAbility));
            Go("S", o, typeof(StatAbility));
            Go("E", o, typeof(EditingAbility));
            o.GetComponent<Animal>().mapMark = Go("Mark", null, Vector(0, 5, 0));
        });
        var a = Find<Animal>("Owner");
        Ability c = Find<Ability>("C"), s = Find<Ability>("S"), e = Find<Ability>("E");
        Assert.Same(s, a.GetAbility<StatAbility>());
        // The CharismaAbility child answers the PassiveAbility query, so a lookup by base type
        // returns a subclass match.
        Assert.Same(c, a.GetAbility<PassiveAbility>());
        Assert.Same(e, a.GetAbility<EditingAbility>());
        // All three children come back in child order, since each counts as a StatAbility.
        Assert.Equal(new[] { c, s, e }, a.GetAbilities<StatAbility>());
        // The mark takes the owner's x and z and keeps its own height of 5. Its forward is the
        // owner's yaw-90 direction without the 30 degree pitch.
        Assert.Equal(Vector(3, 5, 4), TransformOf("Mark").position);
        Assert.Equal(Vector(1, 0, 0), TransformOf("Mark").forward);
    }

    // Animator parameters, else legacy actions.
    [Fact]
    public void AnimationsHelperDrivesAnimatorOrAnimationActions()
    {
        TestHost.Load(() =>
        {
            // Animator sits on a child of the helper, so the helper must reach into its children.
            Go("Rig", Go("Mecanim", typeof(AnimationsHelper)), typeof(Animator));
            var anim = Go("Clips", Go("Legacy", typeof(AnimationsHelper)), typeof(Animation), typeof(HitCounter)).GetComponent<Animation>();
            anim.clips.AddRange(Array.ConvertAll(new[] { "idle", "wave", "kick" }, n => new AnimationClip { name = n, length = 0.5f }));
            anim.clip = anim.clips[0];
            // This event targets another object. The kick event below has no go, and its Hit lands
            // on Clips itself.
            var hit = new AnimationEvent { go = Go("Receiver", typeof(HitCounter)), functionName = "Hit" };
            var h = anim.transform.parent.GetComponent<AnimationsHelper>();
            h.actions = new[] { Act("idle", true), Act("wave", true, hit), Act("kick", false, new AnimationEvent { functionName = "Hit" }) };
            h.currentAction = h.actions[0];
        });
        var m = Find<AnimationsHelper>("Mecanim");
        m.SetBool("Run", true);
        m.SetBool("Hide", false);
        m.SetTrigger("Jump");
        var rig = Find<Animator>("Rig");
        // The trigger reads back true through GetBool on this Animator.
        Assert.True(rig.GetBool("Run") && !rig.GetBool("Hide") && rig.GetBool("Jump"));
        var h = Find<AnimationsHelper>("Legacy");
        var clips = Find<Animation>("Clips");
        // On the legacy side the name selects an action. Wave interrupts idle and fires its event
        // on Receiver at once.
        h.SetTrigger("wave");
        Assert.Equal(1, Find<HitCounter>("Receiver").hits);
        h.SetBool("kick", true);
        // Kick does not interrupt, so wave keeps playing and stays the current action. Kick's
        // target-less event has still fired once on Clips.
        Assert.True(clips.IsPlaying("wave") && Find<HitCounter>("Clips").hits == 1 && Find<HitCounter>("Receiver").hits == 1);
        Assert.Same(h.actions[1], h.currentAction);
        // 40 frames is about 0.67 s, past wave's 0.5 s clip. By then the queued kick is playing
        // and currentAction is back to idle.
        Run(40);
        Assert.True(clips.IsPlaying("kick"));
        Assert.Same(h.actions[0], h.currentAction);
    }

    // Bools flip back, events fire, after delays.
    [Fact]
    public void MecanimHelperResetsBoolsAndFiresEventsLater()
    {
        TestHost.Load(() =>
        {
            Add<MecanimHelper>("MecanimHelper");
            Go("Rig", typeof(Animator), typeof(HitCounter));
        });
        var an = Find<Animator>("Rig");
        // Frame counts below are from these calls. After 5 frames (0.083 s) Hit is still set and
        // the 0.2 s event has not fired. By 7 frames (0.117 s) Hit is cleared.
        MecanimHelper.SetFinitAnimation(an, "Hit");
        MecanimHelper.SetFinitAnimation(an, "Open", true, 0.5f);
        MecanimHelper.SetAnimationEvent(new AnimationEvent { go = an.gameObject, functionName = "Hit", delay = 0.2f });
        Run(5);
        Assert.True(an.GetBool("Hit") && Find<HitCounter>("Rig").hits == 0);
        Run(2);
        Assert.False(an.GetBool("Hit"));
        Run(6);
        // At 13 frames (0.217 s) the 0.2 s event has fired. Open, given 0.5 s, is still set. At 31
        // frames (0.517 s) it is cleared.
        Assert.True(an.GetBool("Open") && Find<HitCounter>("Rig").hits == 1);
        Run(18);
        Assert.False(an.GetBool("Open"));
    }

    // Bodies frozen, then freed and pushed.
    [Fact]
    public void RagdollFreezesReleasesAndReplacesModel()
    {
        TestHost.Load(() =>
        {
            Go("Hips", Go("Body"), Vector3.up, typeof(Rigidbody));
            var prefab = Go("Ragdoll");
            // The ragdoll prefab's bones carry Rigidbodies. Its hips are named "mixamorig:Hips"
            // while the models use "Hips".
            Go("Spine", Go("mixamorig:Hips", prefab, typeof(Rigidbody)), typeof(Rigidbody));
            Engine.MakePrefab(prefab);
            // Three models at x = 0, 10 and 20 are found later as indexes 0, 1 and 2.
            for (int x = 0; x < 30; x += 10)
            {
                var model = Go("Model", null, Vector(x, 0, 0), typeof(RagdollLoader));
                Go("Spine", Go("Hips", model, Vector(x, 1, 0)), Vector(x, 2, 0));
                model.GetComponent<RagdollLoader>().ragdoll = prefab;
            }
        });
        var rb = Find<Rigidbody>("Hips");
        // Only constructing the helper freezes the bodies under Body. The next assert checks them
        // before TurnOn.
        var body = new RagdollHelper(Engine.Find("Body"));
        Assert.True(rb.isKinematic && !rb.useGravity && rb.constraints == RigidbodyConstraints.FreezeAll);
        body.TurnOn(10);
        Assert.True(!rb.isKinematic && rb.useGravity && rb.constraints == RigidbodyConstraints.None);
        Assert.Equal(Vector(0, 9.9f, 0), rb.velocity);
        RagdollLoader a = Find<RagdollLoader>("Model"), b = Find<RagdollLoader>("Model", 1), c = Find<RagdollLoader>("Model", 2);
        // The loaded copy's Spine lands at the model's spine position (0, 2, 0), so the pose
        // transfers by bone despite the hips name differing. The original model is deactivated.
        Transform hips = a.Load();
        Assert.Equal("mixamorig:Hips", hips.name);
        Assert.Equal(Vector(0, 2, 0), hips.GetChild(0).position);
        Assert.False(a.gameObject.activeSelf);
        // The blast sits at model b's own x, and b ends with the same upward (0, 9.9, 0) that
        // TurnOn(10) gave.
        b.ExplosionLoad(Vector(10, 0, 0), 10);
        Assert.Equal(Vector(0, 9.9f, 0), b.newModel.GetComponentInChildren<Rigidbody>().velocity);
        // The punch comes from (19, 1, 0), one unit left of c's hips at (20, 1, 0). Force 5
        // therefore gives velocity (5, 0, 0) along that direction.
        c.PunchLoad(Vector(19, 1, 0), 5);
        Assert.Equal(Vector(5, 0, 0), c.newModel.GetComponentInChildren<Rigidbody>().velocity);
    }

    // Follow eases; billboard faces the camera.
    [Fact]
    public void FollowAndBillboardTrackTheirTargets()
    {
        TestHost.Load(() =>
        {
            Add<Camera>("Camera");
            Go("Sign", null, Vector(0, 0, 10), typeof(Billboard));
            var follow = Add<SmoothFollow>("Follower");
            follow.transform.eulerAngles = Vector(30, 0, 0);
            follow.target = Go("Target", null, Vector(10, 10, 0)).transform;
            // positionDamping is a non-public instance field, so it is set by reflection.
            typeof(SmoothFollow).GetField("positionDamping", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(follow, 6f);
        });
        var follower = TransformOf("Follower");
        Assert.Equal(Vector3.zero, follower.position);
        TransformOf("Target").position = Vector(20, 10, 0);
        Run(1);
        // The follower starts at the origin and keeps its offset from the target. One frame with
        // damping 6 moves it 6/60 = 0.1 of the target's 10 unit step, and its rotation is
        // untouched.
        Assert.True(follower.position == Vector(1, 0, 0) && follower.eulerAngles == Vector(30, 0, 0));
        // Expected scale for a sign at depth 10 from a camera at the origin, using a 1080x1920
        // screen diagonal and tan of 60 degrees.
        float scale = 10 / (Mathf.Sqrt(1080f * 1080 + 1920f * 1920) * Mathf.Tan(60 * Mathf.Deg2Rad)) * 100;
        var sign = TransformOf("Sign");
        Assert.Equal(Vector(0, 0, -1), sign.forward);
        Assert.Equal(Vector3.one * scale, sign.localScale);
        // Depth along the camera's view goes from 10 to 20, so the scale doubles even though the
        // straight-line distance is about 20.6.
        sign.position = Vector(5, 0, 20);
        Run(1);
        Assert.Equal(Vector3.one * scale * 2, sign.localScale);
    }

    // Pinch zoom and scroll steps, clamped.
    [Fact]
    public void PinchZoomAndScrollHelperMoveWithinBounds()
    {
        TestHost.Load(() =>
        {
            var zoom = Add<PinchZoom>("Content");
            zoom.scrollRect = Go("Scroll", typeof(ScrollRect), typeof(ScrollViewHelper)).GetComponent<ScrollRect>();
            zoom.scrollRect.GetComponent<ScrollViewHelper>().totalItems = 12;
        });
        var content = TransformOf("Content");
        var rect = Find<ScrollRect>("Scroll");
        // The gap grows from 300 to 516. Scale becomes 1.1 and scrolling is disabled during the
        // pinch.
        Input.touches = Pinch(516, 216);
        Run(1);
        Assert.True(content.localScale == Vector3.one * 1.1f && !rect.enabled);
        // Very large and very negative pinches clamp the scale to 7 and to 1.
        Input.touches = Pinch(20516, 20000);
        Run(1);
        Assert.Equal(Vector3.one * 7, content.localScale);
        Input.touches = Pinch(10, -20000);
        Run(1);
        Assert.Equal(Vector3.one, content.localScale);
        // With no touches the ScrollRect is enabled again.
        Input.touches = new Touch[0];
        Run(1);
        Assert.True(rect.enabled);
        var h = Find<ScrollViewHelper>("Scroll");
        h.ScrollRight();
        // 120 frames is two seconds for the scroll to ease. The range allows for it stopping just
        // short.
        Run(120);
        Assert.InRange(rect.horizontalNormalizedPosition, 0.24f, 0.25f);
        // A step of 15 exceeds the 12 items, so scrolling right clamps at the end and scrolling
        // left clamps at the start.
        h.itemsPerScroll = 15;
        h.ScrollRight();
        Run(120);
        Assert.InRange(rect.horizontalNormalizedPosition, 0.99f, 1f);
        h.ScrollLeft();
        Run(120);
        Assert.InRange(rect.horizontalNormalizedPosition, 0f, 0.01f);
    }

    // Cooldown of duration * multiplier.
    [Fact]
    public void ButtonCooldownBlocksButtonUntilFillEmpties()
    {
        // Cd is a child of Button. The multiplier of 0.5 turns SetTimer(4) into a 2 second
        // cooldown.
        TestHost.Load(() => Go("Cd", Go("Button", typeof(Button)), typeof(Image), typeof(btnCd)).GetComponent<btnCd>().CD_multiplier = 0.5f);
        Find<btnCd>("Cd").SetTimer(4);
        // After 60 frames (1 s) half the cooldown remains, so fill is 0.5 and the button stays
        // blocked.
        Run(60);
        Assert.False(Find<Button>("Button").interactable);
        Assert.Equal(0.5f, Find<Image>("Cd").fillAmount, 2);
        // After 121 frames the 2 seconds have passed, so fill is empty and the button works again.
        Run(61);
        Assert.True(Find<Button>("Button").interactable && Find<Image>("Cd").fillAmount <= 0);
    }

    // Scene setup helpers and click.
    [Fact]
    public void SceneHelpersSpawnActivateBatchAndBroadcast()
    {
        // These prefabs are made outside any scene build, so the same ones are reused by both
        // loads.
        GameObject[] p = { Go("Keep"), Go("Each"), Go("R1"), Go("R2") };
        Array.ForEach(p, Engine.MakePrefab);
        Action build = () =>
        {
            var init = Add<WorldInit>("Init");
            init.dontDestroyOnLoadPrefabs = new[] { p[0] };
            init.prefabs = new[] { p[1], null };
            init.randomSpawn = new[] { p[2], p[3] };
            var ad = Go("Ad");
            ad.SetActive(false);
            Add<AdsActivator>("Ads").ads = new[] { null, ad };
            Go("Skin", typeof(Renderer), typeof(RandomTexture)).GetComponent<RandomTexture>().materials = new[] { new Material(), new Material() };
            Go("Leaf", Add<AwakeBatch>("Batch").gameObject, typeof(Renderer));
            Add<Renderer>("Loose");
            var click = Add<ClickBehaviour>("Click");
            Go("Child", click.clickObject = Go("Root"), typeof(HitCounter));
            click.clickFunction = "Hit";
        };
        TestHost.Load(build);
        // The second load checks that the kept prefab is not duplicated, that per-scene prefabs
        // appear once, and that a null entry is skipped.
        TestHost.Load(build);
        Assert.True(Engine.Find("Keep(Clone)") && !Engine.Find("Keep(Clone)", 1));
        Assert.True(Engine.Find("Each(Clone)") && !Engine.Find("Each(Clone)", 1));
        // Exactly one of the two random spawn prefabs is instantiated.
        Assert.True(Engine.Find("R1(Clone)") ^ Engine.Find("R2(Clone)"));
        // No WorldInit is found after the loads.
        Assert.Null(Find<WorldInit>("Init"));
        Assert.True(Engine.Find("Ad").activeSelf);
        Assert.Contains(Find<Renderer>("Skin").material, Find<RandomTexture>("Skin").materials);
        // Only renderers under the AwakeBatch object are batched.
        Assert.True(Find<Renderer>("Leaf").isPartOfStaticBatch && !Find<Renderer>("Loose").isPartOfStaticBatch);
        Find<ClickBehaviour>("Click").PerformClick();
        // The click target is Root, but the Hit lands on its child, so the call reaches children.
        Assert.Equal(1, Find<HitCounter>("Child").hits);
    }

    // Array, rotation and save helpers.
    [Fact]
    public void ExtensionsPickAndLookUpItems()
    {
        // Go("Parent") runs first. B becomes its child, A is then parented to B's parent, and
        // Grand goes under A, so Parent's direct children are B then A.
        TestHost.Load(() => Go("Grand", Go("A", Go("B", Go("Parent")).transform.parent.gameObject)));
        string[] items = { "a", "b", "c", "d" };
        var seen = new HashSet<string>();
        var picked = new HashSet<int>();
        // Across 200 tries every item shows up and 0 is picked at least once. Each RandomArray of
        // 3 from four distinct items has no repeats, whatever the flag.
        for (int i = 0; i < 200; i++)
        {
            seen.Add(items.RandomItem());
            picked.UnionWith(new[] { 0, 1, 2 }.RandomArray(2, false));
            Assert.Equal(3, new HashSet<string>(items.RandomArray(3)).Count);
            Assert.Equal(3, new HashSet<string>(items.RandomArray(3, false)).Count);
        }
        Assert.Equal(4, seen.Count);
        Assert.Contains(0, picked);
        // Only two distinct values exist for three slots. Running on a task with a 5 second wait
        // turns a hang into a failure instead of a stuck run.
        Assert.True(System.Threading.Tasks.Task.Run(() => new[] { 1, 1, 1, 2 }.RandomArray(3)).Wait(5000));
        // A null entry is never reported as contained, even when null is searched for.
        Assert.True(new[] { null, "a" }.Contains("a") && !new[] { null, "a" }.Contains(null));
        // Childs lists only direct children in order, so Grand is left out.
        Assert.Equal(new[] { TransformOf("B"), TransformOf("A") }, TransformOf("Parent").Childs());
        Assert.Equal(3, new List<int> { 1, 2, 3 }.LastItem());
        var q = QuaternionExtensions.RandomYRotation();
        // A rotation about Y leaves the up vector unchanged.
        Assert.Equal(Vector3.up, q * Vector3.up);
        Assert.NotEqual(q, QuaternionExtensions.RandomYRotation());
        PlayerStats.TotalVideos = 5;
        Assert.Equal(5, PlayerStats.TotalVideos);
        // A negative total is stored as 0.
        PlayerStats.TotalVideos = -3;
        Assert.Equal(0, PlayerStats.TotalVideos);
    }
}
