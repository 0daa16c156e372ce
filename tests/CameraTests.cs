/*
 * Checks camera-side components against a simulated engine: CameraAdapter registration and
 * focusing on a ProCamera2D target list, screen-size-driven orthographic sizes and GUI font size,
 * and the sorting, background-scrolling, scale-to-fit and particle self-despawn helpers. Each test
 * sets the screen size and builds its objects first, then advances simulated time with Host before
 * asserting.
 */
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using Xunit;

public class CameraTests : GameTest
{
    /// <summary>
    /// Every adapter gets influence 0.5 horizontally and 0.25 vertically, with startOnAwake on, so
    /// the first test can tell these registered values apart from the 1 and 1 that focusing sets.
    /// </summary>
    static CameraAdapter Adapter(string name) => Kit.Add<CameraAdapter>(Kit.Off(name), ("influenceX", 0.5f), ("influenceY", 0.25f), ("startOnAwake", true));

    [Fact]
    public void CameraAdapterFocusKeepsOnlyItself()
    {
        var camera = new GameObject("Camera").AddComponent<ProCamera2D>();
        var (player, boss) = (Adapter("Player"), Adapter("Boss"));
        // targets is the camera's live list, not a snapshot, so the later assertions see focusing
        // and removal without reading it again.
        var targets = camera.CameraTargets;
        Assert.Equal(new[] { (player.transform, 0.5f, 0.25f), (boss.transform, 0.5f, 0.25f) }, targets.Select(t => (t.TargetTransform, t.TargetInfluenceH, t.TargetInfluenceV)));
        boss.FocusCamera();
        Assert.Equal((boss.transform, 1f, 1f), (targets.Single().TargetTransform, targets[0].TargetInfluenceH, targets[0].TargetInfluenceV));
        boss.RemoveFromCamera();
        Assert.Empty(targets);
    }

    [Theory]
    [InlineData(1080, 1920, 9.6f, 5.69f, 36)]
    [InlineData(1920, 1080, 5.4f, 1.8f, 48)]
    public void ScalersSizeForTheScreen(int width, int height, float pixelSize, float widthSize, int fontSize)
    {
        (Screen.width, Screen.height) = (width, height);
        var pixel = new GameObject("Pixel").AddComponent<Camera>();
        pixel.gameObject.AddComponent<PixelDensityCamera>();
        var scaled = new GameObject("Scaled").AddComponent<Camera>();
        scaled.gameObject.AddComponent<ScaleWidthCamera>();
        var text = Kit.Off("Score").AddComponent<GUIText>();
        text.fontSize = 20;
        Kit.Add<UbhAutoScaleGUIText>(text.gameObject);
        // The expected pixel-density sizes equal screen height divided by 200: a height of 1920
        // gives 9.6 and a height of 1080 gives 5.4.
        Host.Frames(2);
        Assert.Equal(pixelSize, pixel.orthographicSize, 4);
        Assert.Equal(widthSize, scaled.orthographicSize, 4);
        // The font auto-scaler is also expected to set the target frame rate to 60.
        Assert.Equal((fontSize, 60), (text.fontSize, Application.targetFrameRate));
    }

    [Fact]
    public void SortingAndUbhHelpers()
    {
        (Screen.width, Screen.height) = (600, 1200);
        new GameObject("Camera").AddComponent<Camera>();
        new GameObject("Ubh").AddComponent<UbhManager>()._ScaleToFit = true;
        var sprite = new GameObject("Background").AddComponent<SpriteRenderer>();
        Kit.Add<SortingOrderHelper>(sprite.gameObject, ("renderer", sprite), ("sortingLayer", "Back"), ("sortingOrder", 3));
        Kit.Add<UbhBackground>(sprite.gameObject, ("_Speed", 0.5f));
        var trail = new GameObject("Trail").AddComponent<TrailRenderer>();
        Kit.Add<S>(trail.gameObject, ("trail", trail), ("sortingLayer", "Trails"), ("sortingOrder", -2));
        var particles = Kit.Off("Sparks").AddComponent<ParticleSystem>();
        (particles.loop, particles.duration) = (false, 2.5f);
        Kit.Add<UbhAutoDespawnParticle>(particles.gameObject);
        // The particles run for 2.5 s without looping. They must still exist at 2.9 s and be gone
        // by 3.0 s, which brackets when the despawn helper destroys them.
        Host.Seconds(2.9f);
        Assert.True(particles != null);
        Host.Seconds(0.1f);
        Assert.Equal(("Back", 3, "Trails", -2), (sprite.sortingLayerName, sprite.sortingOrder, trail.sortingLayerName, trail.sortingOrder));
        Assert.Equal((5f, 10f), (sprite.transform.localScale.x, sprite.transform.localScale.y));
        Assert.Equal(0.5f, sprite.sharedMaterial.GetTextureOffset("_MainTex").y, 3);
        Assert.True(particles == null);
    }
}
