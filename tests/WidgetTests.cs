/*
 * Unit tests for single UI widgets. Each widget is added to a fresh object with Add<T>(), and its
 * timed behaviour is driven with Engine.RunSeconds. Set and Get reach into named fields of a
 * component. The checks use worked numbers: fill rates, wrap-around, truncated text, toggle
 * pairing, key visibility, rotation direction and facing.
 */
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class WidgetTests : EngineTest
{
    [Fact]
    public void CircleSliderFillsWithTimeAndWraps()
    {
        var ring = Add<CircleSlider>();
        ring.speed = 50;
        Engine.RunSeconds(1);
        // A speed of 50 over one second gives a fill of 0.5, so the fill gains speed / 100 per
        // second. The label still reads 49%, so it is not the rounded fill.
        Assert.Equal(0.5f, ring.image.fillAmount, 2);
        Assert.Equal("49%", ring.progress.text);
        // Another 1.2 seconds would carry the fill to about 1.1. Below 0.2 means it wrapped back
        // past zero.
        Engine.RunSeconds(1.2f);
        Assert.True(ring.image.fillAmount < 0.2f);
    }

    [Fact]
    public void SliderRunTo1RunsOnlyWhileOnAndWraps()
    {
        var bar = Add<SliderRunTo1>();
        bar.speed = 50;
        Engine.RunSeconds(1);
        // With b left false the slider does not move.
        Assert.Equal(0f, bar.slider.value);
        bar.b = true;
        Engine.RunSeconds(1);
        Assert.Equal(0.5f, bar.slider.value, 2);
        Engine.RunSeconds(1.2f);
        Assert.True(bar.slider.value < 0.2f);
    }

    [Fact]
    public void SliderRunTo1ActionClearsSlideOnWrap()
    {
        var bar = Add<SliderRunTo1Action>();
        bar.b = true;
        bar.speed = 100;
        bar.animm.SetBool("Slide", true);
        // At speed 100 the value reaches 0.5 after half a second, and Slide is still set. By 1.1
        // seconds it has wrapped, and the wrap clears Slide.
        Engine.RunSeconds(0.5f);
        Assert.True(bar.animm.GetBool("Slide"));
        Engine.RunSeconds(0.6f);
        Assert.False(bar.animm.GetBool("Slide"));
    }

    [Fact]
    public void SliderValuePassShowsTheValueTruncated()
    {
        var pass = Add<SliderValuePass>();
        var text = pass.gameObject.AddComponent<Text>();
        var slider = pass.gameObject.AddComponent<Slider>();
        // The listener scales by ten, so 0.49 becomes 4.9, and the label shows the truncated "4".
        slider.onValueChanged.AddListener(value => pass.UpdateProgress(value * 10));
        Engine.Step();
        slider.value = 0.49f;
        Assert.Equal("4", text.text);
    }

    [Fact]
    public void ToggleTurnsLabelWhiteOnAndBlackOffWithPartnerOn()
    {
        var pair = Add<ToggleChangeTextColor>();
        pair.ChangeColor(true);
        Assert.Equal(Color.white, pair.label.color);
        Assert.False(pair.otherToggle.isOn);
        pair.ChangeColor(false);
        Assert.Equal(Color.black, pair.label.color);
        Assert.True(pair.otherToggle.isOn);
    }

    [Fact]
    public void KeyPanelShowsFirstKeysAndResets()
    {
        var panel = Add<KeyPanel>();
        var keys = new GameObject[5];
        for (int i = 0; i < keys.Length; i++)
        {
            keys[i] = new GameObject("key" + i);
            keys[i].AddComponent<Animator>().SetBool("keyActive" + (i + 1), true);
        }
        Set(panel, "keys", keys);
        panel.Init(2);
        Assert.Equal(new[] { true, true, false, false, false }, System.Array.ConvertAll(keys, k => k.activeSelf));
        // Nine is more than the five keys, so all of them end up active.
        panel.SetKey(9);
        Assert.All(keys, k => Assert.True(k.activeSelf));
        panel.ResetKey();
        Assert.All(keys, k => Assert.False(k.activeSelf));
        // Resetting also clears each key's animator flag, not only its active state.
        Assert.False(keys[4].GetComponent<Animator>().GetBool("keyActive5"));
    }

    [Fact]
    public void JustRotateTurnsClockwiseAtItsSpeedOnlyWhenAllowed()
    {
        var rotor = Add<JustRotate>();
        rotor.speed = 90;
        Engine.RunSeconds(1);
        Assert.Equal(0f, rotor.transform.eulerAngles.z, 1);
        rotor.canRotate = true;
        Engine.RunSeconds(1);
        // Clockwise at 90 degrees per second for one second is -90 degrees, which the euler angle
        // reports as 270.
        Assert.Equal(270f, rotor.transform.eulerAngles.z, 1);
    }

    [Fact]
    public void NameCanvasShowsNameAndFacesAwayFromCamera()
    {
        var cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.transform.position = new Vector3(0, 0, -10);
        var label = Add<NameCanvas>();
        label.transform.position = new Vector3(10, 0, -10);
        label.Init("Bob");
        Assert.Equal("Bob", Get<Text>(label, "_nameText").text);
        Engine.Step();
        // The camera is at x = 0 and the label at x = 10 with the same z. Facing away from the
        // camera therefore points the label's forward along +x.
        Assert.True(label.transform.forward == Vector3.right);
    }
}
