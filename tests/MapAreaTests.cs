/*
 * Checks that opening an area lowers the blocker from y 1000 to 0 and grows the info display from
 * the area to the screen centre over about two seconds. It also checks that Hide shrinks the
 * display back to the area, even when called mid-grow.
 */
using UnityEngine;
using Xunit;

public class MapAreaTests : GameTest
{
    [Fact]
    public void OpenAreaGrowsTheInfoDisplayToTheScreenCentreAndHideShrinksItBackEvenMidShow()
    {
        Screen.width = 1080;
        Screen.height = 1920;
        var camera = new GameObject("UICamera").AddComponent<Camera>();
        var blocker = new GameObject("Blocker");
        var info = new GameObject("Info").AddComponent<InfoDisplay>();
        info.blocker = blocker;
        var area = new GameObject("Area").AddComponent<Lantevia.Area>();
        area.transform.position = new Vector3(3, -2, 0);
        var map = new GameObject("Map").AddComponent<MapController>();
        map.uiCam = camera;
        map.infoObject = info;
        map.blocker = blocker;
        Host.Frame();
        Assert.Equal(1000f, blocker.transform.localPosition.y);

        map.OpenArea(area);
        Assert.Equal(0f, blocker.transform.localPosition.y);
        Host.Seconds(1f);
        Assert.InRange(info.transform.localScale.x, 0.4f, 0.6f);
        Host.Seconds(1.1f);
        // On the 1080 by 1920 screen the centre is pixel (540, 960), converted through the UI
        // camera.
        Assert.Equal(camera.ScreenToWorldPoint(new Vector3(540, 960, 0)), info.transform.position);
        Assert.Equal(Vector3.one, info.transform.localScale);
        map.CloseArea();
        Assert.Equal(1000f, blocker.transform.localPosition.y);

        info.Hide();
        Host.Seconds(1.1f);
        Assert.Equal(area.transform.position, info.transform.position);
        Assert.Equal(1000f, blocker.transform.localPosition.y);

        // Hiding one second into the grow must still end near (3, -2) with a scale of about zero.
        map.OpenArea(area);
        Host.Seconds(1f);
        info.Hide();
        Host.Seconds(1.1f);
        Kit.Near(3, -2, info);
        Assert.InRange(info.transform.localScale.x, 0f, 0.01f);
    }
}
