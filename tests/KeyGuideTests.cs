/*
 * Checks that key guide entries show the key bound to their function under the current keyboard
 * layout. Key builds one entry with its function, shown name and upper and lower captions. The
 * layout methods change the static key and raise a refresh flag, which the next frame acts on.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class KeyGuideTests : SceneTest
{
    static KeyGuideKey Key(string function, string name, string upper, string lower)
    {
        KeyGuideKey key = Host.Placeholders(Make<KeyGuideKey>("Key " + function));
        key.keyFunction = function;
        key.keyNameString = name;
        key.upper = upper;
        key.lower = lower;
        return key;
    }

    [Fact]
    public void The_keyboard_layout_sets_the_pay_out_key_and_the_guide_shows_it()
    {
        KeyboardInputs inputs = null;
        KeyGuideKey reelOut = null, forward = null;
        Host.Build(() =>
        {
            inputs = Make<KeyboardInputs>("Base Scripts");
            reelOut = Key("reeloutleft", "?", "Pay out", "Left cable");
            forward = Key("forward", "W", "Walk", "Swing");
        });
        Host.Step();
        // The '?' given at build is replaced by the German layout's default Y, while forward keeps
        // W at font size 40.
        Assert.Equal("Y", reelOut.keyNameText.text);
        Assert.Equal("Pay out", reelOut.upperText.text);
        Assert.Equal("Left cable", reelOut.lowerText.text);
        Assert.Equal("W", forward.keyNameText.text);
        Assert.Equal(40f, forward.keyNameText.fontSize);

        inputs.EnglishKeyBoard();
        Assert.Equal("z", KeyboardInputs.leftWindDownKey);
        Assert.True(KeyboardInputs.refreshOnscreenKeyGuideTexts);
        Host.Step();
        Assert.Equal("Z", reelOut.keyNameText.text);

        inputs.GermanKeyBoard();
        Host.Step();
        Assert.Equal("y", KeyboardInputs.leftWindDownKey);
        Assert.Equal("Y", reelOut.keyNameText.text);
    }

    [Fact]
    public void A_key_guide_with_an_unknown_function_changes_no_text()
    {
        KeyGuideKey key = null;
        Host.Build(() => key = Key("fly", "F", "Fly", "Up"));
        // The text is overwritten after build, so any later change would show.
        key.keyNameText.text = "unchanged";
        Host.Step();
        Assert.Equal("unchanged", key.keyNameText.text);
    }
}
