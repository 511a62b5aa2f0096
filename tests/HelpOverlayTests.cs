/*
 * Checks that h toggles the help overlay: inactive after the first frame, shown by the first tap
 * and still shown three frames later, hidden by the second tap, with nothing logged as an error.
 */
using UnityEngine;
using Xunit;

public class HelpOverlayTests : SceneTest
{
    [Fact]
    public void H_shows_the_overlay_and_h_in_a_later_frame_hides_it()
    {
        GameObject overlay = null;
        Host.Build(() =>
        {
            overlay = new GameObject("Help Overlay");
            Make<HelpOverlayUI>("HelpOverlayUI").helpOverlayGameObject = overlay;
        });
        Host.Step();
        Assert.False(overlay.activeSelf);

        Host.Tap("h");
        Assert.True(overlay.activeSelf);
        Host.Step(3);
        Assert.True(overlay.activeSelf);

        Host.Tap("h");
        Assert.False(overlay.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
