using UnityEngine;
using Xunit;

public class MenuTests
{
    public MenuTests() { World.New(); }

    [Fact]
    public void J1_TitleIconShakesSoundsAndLoadsStartOnce()
    {
        GameObject icon = null;
        Host.Scene("Title", () => icon = Level.Add("Icon", null, null, typeof(HomeIConClick)));
        Host.Frame();
        icon.SendMessage("OnClick");
        Host.Frame();
        Assert.NotEqual(0f, icon.transform.localEulerAngles.z, 1);
        icon.SendMessage("OnClick");
        Host.Run(0.7f);
        Assert.Equal("Title", Application.loadedLevelName);
        Host.Run(0.2f);
        Assert.Equal("Start", Application.loadedLevelName);
        Assert.Equal(1, World.Count("index_truck_press"));
    }
}
