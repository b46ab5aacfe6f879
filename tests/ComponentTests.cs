// Helper components on objects that the host ticks, and the utilities they rest on.
using System.Collections.Generic;
using System.Linq;
using Play;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives game components through EngineHost and checks what they leave on transforms, panels,
/// layers, renderers and output lines. Objects are mostly built inactive with Build.Obj, given
/// their fields by name through Build.Add or Build.Set, and only then activated, so their start-up
/// code sees the final values. EngineHost.Run and EngineHost.Frame move time forward, and
/// EngineHost.Validate is called after a field change to rerun the component's validation. The
/// calculator, draw, string and language checks call static helpers and need no frames.
/// </summary>
public class ComponentTests : GameTest
{
    /// <summary>
    /// Compares by the length of the difference, so the two may differ by up to 0.001 in all; the
    /// message shows both values.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True((expected - actual).magnitude < 1e-3f, $"expected {expected}, got {actual}");

    /// <summary>
    /// Built inactive so the panel alpha and AnimationType are in place before the Window starts;
    /// the starting alpha then decides whether a fade window begins open.
    /// </summary>
    static Window NewWindow(Window.WindowAnimationType type, float alpha)
    {
        var go = Build.Obj(type + "Window", active: false);
        go.AddComponent<UIPanel>().alpha = alpha;
        var window = Build.Add<Window>(go, ("AnimationType", type));
        go.SetActive(true);
        return window;
    }

    [Fact]
    public void WindowOpensAndClosesByScaleAndByFade()
    {
        // A fade window whose panel starts at alpha 1 counts as open from the start.
        Assert.True(NewWindow(Window.WindowAnimationType.Fade, 1).IsOpen);
        var scale = NewWindow(Window.WindowAnimationType.Scale, 0);
        var fade = NewWindow(Window.WindowAnimationType.Fade, 0);
        var scalePanel = scale.GetComponent<UIPanel>();
        var fadePanel = fade.GetComponent<UIPanel>();
        // A closed scale window hides by scale, not alpha: its alpha goes to 1 and its scale to
        // zero.
        Assert.False(scale.IsOpen);
        Assert.Equal(1f, scalePanel.alpha);
        Assert.Equal(Vector3.zero, scale.transform.localScale);
        Assert.False(fade.IsOpen);

        scale.Open();
        fade.Open();
        // 0.2 s is enough for both animations to finish, at full scale and full alpha.
        EngineHost.Run(0.2f);
        Assert.True(scale.IsOpen && fade.IsOpen);
        Assert.Equal(Vector3.one, scale.transform.localScale);
        Assert.Equal(1f, fadePanel.alpha);

        scale.Close();
        fade.Close();
        // IsOpen turns false at Close before any frame has run; the animation back to zero scale
        // and zero alpha follows within 0.2 s.
        Assert.False(scale.IsOpen || fade.IsOpen);
        EngineHost.Run(0.2f);
        Assert.Equal(Vector3.zero, scale.transform.localScale);
        Assert.Equal(0f, fadePanel.alpha);

        scale.Open();
        fade.Open();
        EngineHost.Run(0.2f);
        // SoonClose skips the animation: zero scale and zero alpha are in place with no frame run.
        scale.SoonClose();
        fade.SoonClose();
        Assert.False(scale.IsOpen || fade.IsOpen);
        Assert.Equal(Vector3.zero, scale.transform.localScale);
        Assert.Equal(0f, fadePanel.alpha);
    }

    [Fact]
    public void ObjectRotationSpinsByItselfStopsOnPressAndFollowsADrag()
    {
        var go = new GameObject("Kart");
        var rotation = go.AddComponent<ObjectRotation>();
        // From an unrotated start, 335 after one second is a spin of 25 degrees a second toward
        // smaller angles; the last argument compares to one decimal place.
        EngineHost.Run(1);
        Assert.Equal(335f, go.transform.eulerAngles.y, 1);

        // A press stops the spin, so the angle holds.
        UICamera.Notify(go, "OnPress", true);
        EngineHost.Run(1);
        Assert.Equal(335f, go.transform.eulerAngles.y, 1);

        // After a drag of (1, 0) and another second the angle is 30 degrees lower, at 305.
        UICamera.Notify(go, "OnDrag", new Vector2(1, 0));
        EngineHost.Run(1);
        Assert.Equal(305f, go.transform.eulerAngles.y, 1);

        // Init restarts the spin: another 25 degrees in one second, from 305 to 280.
        rotation.Init();
        EngineHost.Run(1);
        Assert.Equal(280f, go.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void CircleDeployerSpreadsChildrenByNameClockwiseFromTheTopAndRedeploysOnValidate()
    {
        // The root stands at (10, 5); the four children start at (3, 3, 3) and are made in the
        // order c, a, d, b, so placement by name differs from placement by creation order.
        var root = Build.Obj("Circle", x: 10, y: 5, active: false);
        foreach (var name in new[] { "c", "a", "d", "b" }) Build.Obj(name, root.transform, 3, 3, 3);
        var deployer = Build.Add<CircleDeployer>(root, ("_radius", 2f));
        root.SetActive(true);
        Transform Child(string n) => root.transform.Find(n);
        // With radius 2, a, the first name, sits at the top, then b, c and d clockwise in 90
        // degree steps, all at the root's z of 0.
        Near(new Vector3(10, 7, 0), Child("a").position);
        Near(new Vector3(12, 5, 0), Child("b").position);
        Near(new Vector3(10, 3, 0), Child("c").position);
        Near(new Vector3(8, 5, 0), Child("d").position);

        // Changing the radius moves nothing until validation lays the children out again, now 1
        // from the centre.
        Build.Set(deployer, "_radius", 1f);
        EngineHost.Validate(deployer);
        Near(new Vector3(10, 6, 0), Child("a").position);
        Near(new Vector3(9, 5, 0), Child("d").position);
    }

    [Fact]
    public void FontScalableScalesByFontScaleOverFontSizeAndTakesNoSizeAsTwelve()
    {
        var go = new GameObject("Text");
        var text = go.AddComponent<TextMesh>();
        text.fontSize = 32;
        Build.Add<FontScalable>(go, ("fontScale", 2f));
        EngineHost.Frame();
        // Scale is fontScale times 12.8 over fontSize: 2 × 12.8 / 32 = 0.8.
        Near(Vector3.one * 0.8f, go.transform.localScale);

        // A font size of 0 is taken as 12, giving 2 × 12.8 / 12 ≈ 2.13 instead of a division by
        // zero.
        text.fontSize = 0;
        EngineHost.Frame();
        Near(Vector3.one * (2 * 12.8f / 12), go.transform.localScale);
    }

    [Fact]
    public void DelayDestroyCountsScaledTimeUnlessToldToIgnoreIt()
    {
        var scaled = Build.Add<DelayDestroy>(new GameObject("Scaled"), ("_lifeTime", 0.5f)).gameObject;
        var unscaled = Build.Add<DelayDestroy>(new GameObject("Unscaled"), ("_lifeTime", 0.5f), ("_isIgnoreTimeScale", true)).gameObject;
        // With time scale 0, only the component told to ignore it ages; Unity objects compare as
        // false once destroyed.
        Time.timeScale = 0;
        EngineHost.Run(0.45f);
        Assert.True(scaled && unscaled);
        // After 0.55 s in all, the unscaled one is gone past its 0.5 s life, while the scaled one
        // has not aged.
        EngineHost.Run(0.1f);
        Assert.True(scaled);
        Assert.False(unscaled);

        // Once time runs again, the scaled one needs its full 0.5 s.
        Time.timeScale = 1;
        EngineHost.Run(0.55f);
        Assert.False(scaled);
    }

    [Fact]
    public void ActivityIndicatorSetsItsStyleOnAwakeThenShowsAndHides()
    {
        var go = Build.Obj("Indicator", active: false);
        var indicator = Build.Add<ActivityIndicator>(go, ("_androidStyle", AndroidActivityIndicatorStyle.Small));
        go.SetActive(true);
        // The style line comes from activation, before Show; Hide is static and needs no instance,
        // and the three lines keep this order.
        indicator.Show();
        ActivityIndicator.Hide();
        Assert.Equal(new[] { "[handheld] indicator style Small", "[handheld] indicator shown", "[handheld] indicator hidden" },
            Output.Where(l => l.StartsWith("[handheld]")));
    }

    [Fact]
    public void GameObjectExtensionListsDirectChildrenAndSetsTheWholeTree()
    {
        var root = new GameObject("Root");
        var a = Build.Obj("A", root.transform);
        var a1 = Build.Obj("A1", a.transform);
        var b = Build.Obj("B", root.transform);
        var renderers = new[] { root, a1, b }.Select(g => g.AddComponent<MeshRenderer>()).ToList();
        // GetChildren gives direct children only, so A1 under A is left out.
        Assert.Equal(new[] { a, b }, root.GetChildren());

        root.SetLayer(5);
        Assert.All(new[] { root, a, a1, b }, g => Assert.Equal(5, g.layer));
        // With false as the second argument only the object itself changes, and its descendants
        // keep 5.
        root.SetLayer(8, false);
        Assert.Equal(new[] { 8, 5, 5, 5 }, new[] { root, a, a1, b }.Select(g => g.layer));

        var material = new Material();
        root.SetMaterial(material);
        root.SetUseLightProbes(true);
        Assert.All(renderers, r => Assert.True(r.material == material && r.useLightProbes));
        // The light-probe flag works the same way: only A1's renderer turns false.
        a1.SetUseLightProbes(false, false);
        Assert.Equal(new[] { true, false, true }, renderers.Select(r => r.useLightProbes));
        ((GameObject)null).SetLayer(3);
    }

    [Fact]
    public void CalculatorGivesAnglesUnitDirectionsAndColourDistance()
    {
        // GetAim gives the angle in degrees of the line from the first point to the second: (0, 2)
        // is 90 and (-3, 0) is 180.
        Assert.Equal(90f, CommonCalculator.GetAim(new Vector2(1, 1), new Vector2(1, 3)), 3);
        Assert.Equal(180f, CommonCalculator.GetAim(new Vector2(1, 1), new Vector2(-2, 1)), 3);
        // GetDirection is the unit vector between the points, (3, 4, 0) / 5; equal points give NaN
        // components, not a zero vector.
        Near(new Vector3(0.6f, 0.8f, 0), CommonCalculator.GetDirection(new Vector3(1, 1, 1), new Vector3(4, 5, 1)));
        Assert.True(float.IsNaN(CommonCalculator.GetDirection(Vector3.one, Vector3.one).x));
        // Colour distance is 3 from black to white, one for each channel, and alpha does not
        // count.
        Assert.Equal(3f, CommonCalculator.GetColorDistance(Color.black, Color.white), 3);
        Assert.Equal(0f, CommonCalculator.GetColorDistance(new Color(1, 0, 0, 0), Color.red));
    }

    [Fact]
    public void DrawsFollowPercentsAndWeightsAndRandomStringsAreLowercaseLetters()
    {
        // 100 percent always hits; 0.5 percent over 20000 draws expects about 100 hits, and the
        // range 50 to 150 leaves room for chance.
        Assert.All(Enumerable.Range(0, 200), _ => Assert.True(ProbabilityCalclator.DetectFromPercent(100)));
        int hits = Enumerable.Range(0, 20000).Count(_ => ProbabilityCalclator.DetectFromPercent(0.5f));
        Assert.InRange(hits, 50, 150);

        // Keys with weight 0 are never picked.
        var weights = new Dictionary<string, int> { { "a", 0 }, { "b", 3 }, { "c", 0 } };
        Assert.All(Enumerable.Range(0, 200), _ => Assert.Equal("b", ProbabilityCalclator.DetermineFromDict(weights)));
        // With no weight at all the first key comes back and an error line is printed.
        var none = new Dictionary<string, float> { { "x", 0 }, { "y", 0 } };
        Assert.Equal("x", ProbabilityCalclator.DetermineFromDict(none));
        Assert.True(Printed("[error] 抽選ができませんでした"));

        // Random strings hold only lowercase letters, and a length of 0 gives an empty string.
        Assert.Matches("^[a-z]{12}$", StringUtils.GenerateRandomString(12));
        Assert.Equal("", StringUtils.GenerateRandomString(0));
    }

    [Fact]
    public void DebugNoCountsUpOnEachRead()
    {
        // A fresh CacheManager starts DebugNo at 1, and every read adds one.
        var cache = new GameObject("Cache").AddComponent<CacheManager>();
        Assert.Equal(1, cache.DebugNo);
        Assert.Equal(2, cache.DebugNo);
    }

    [Fact]
    public void IsJapaneseFollowsTheSystemLanguage()
    {
        // The result follows Application.systemLanguage as it is at each call.
        Application.systemLanguage = SystemLanguage.English;
        Assert.False(Config.IsJapanese());
        Application.systemLanguage = SystemLanguage.Japanese;
        Assert.True(Config.IsJapanese());
    }
}
