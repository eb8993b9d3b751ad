/*
 * Builds each device feature's scene by hand and drives it through Host: the sound node and the
 * LED it triggers, the success-sound manager, LED selection and saving, a polled network switch,
 * and new-course creation. Every test resets Host first; the sound tests do so inside Sound, which
 * also writes audio files into a fresh temporary streaming-assets folder. Playback and replies
 * from the local SwitchServer and CourseServer are awaited with Wait, and LEDs are read back
 * through the materials that Leds installs.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using GILES.Interface;
using NAudio.Wave;
using Stubs;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class DeviceTests
{
    /// <summary>
    /// Polls up to 400 times, with a Host.Step and a 5 ms sleep between polls, which gives about 2
    /// s of wall time. The last done() call lets a condition met on the final step still pass.
    /// Wait(() =&gt; false) serves as a fixed pause of all 400 rounds.
    /// </summary>
    static bool Wait(Func<bool> done)
    {
        for (int i = 0; i < 400 && !done(); i++)
        {
            Host.Step();
            Thread.Sleep(5);
        }
        return done();
    }

    /// <summary>
    /// Installs n new LED renderers, each with its own material, as TorvonoLedManager's LEDs, and
    /// returns the materials whose colour the tests read.
    /// </summary>
    static Material[] Leds(int n)
    {
        var leds = new Renderer[n];
        for (int i = 0; i < n; i++)
            (leds[i] = new GameObject("LED" + i).AddComponent<MeshRenderer>()).sharedMaterial = new Material((Shader)null);
        TorvonoLedManager.instance.leds = leds;
        return leds.Select(r => r.material).ToArray();
    }

    // Sounds a.wav, c.mp3, d.wav (twice), e.wav (no file); the node's output lights LED 0.
    static SoundAction Sound(string saved)
    {
        Host.Reset();
        string dir = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(dir + "/x");
        Host.streamingAssetsPath = dir;
        // 1600 bytes of one-byte mono samples at 8000 a second make 0.2 s of sound.
        using (var w = new WaveFileWriter(dir + "/x/a.wav", new WaveFormat(8000, 8, 1)))
            w.Write(new byte[1600], 0, 1600);
        // d.wav lies both at the root and under x, so that name matches two files.
        File.Copy(dir + "/x/a.wav", dir + "/d.wav");
        File.Copy(dir + "/x/a.wav", dir + "/x/d.wav");
        var mp3 = new byte[104 * 8]; // 8 silent MP3 frames
        for (int i = 0; i < mp3.Length; i += 104)
            new byte[] { 0xFF, 0xFB, 0x10, 0xC4 }.CopyTo(mp3, i);
        File.WriteAllBytes(dir + "/c.mp3", mp3);
        // The children keep this order, and the tests expect dropdown indices to follow it: c.mp3
        // is 1 and d.wav is 2.
        var list = new GameObject("Sounds");
        foreach (string n in new[] { "a.wav", "c.mp3", "d.wav", "e.wav" })
            new GameObject(n, typeof(Text)).transform.SetParent(list.transform);
        foreach (Text t in list.GetComponentsInChildren<Text>())
            t.text = t.name;
        new GameObject("Browser").AddComponent<pb_PrefabBrowser>().Sounds = list;
        SoundAction s = Program.Node<SoundAction>("Sound", new[] { "sound-in" }, new[] { "sound-out" });
        s.player = s.gameObject.AddComponent<NAudioPlayer>();
        s.selector = new GameObject("Dropdown").AddComponent<Dropdown>();
        var toggle = new GameObject("Toggle").AddComponent<Toggle>();
        s.selector.transform.SetParent(s.transform);
        toggle.transform.SetParent(s.transform);
        toggle.onValueChanged.AddListener(s.OnToggleChanged);
        s.selectedSound = saved;
        Program.Node<LedAction>("Led", new[] { "led-in" }, new string[0]).ledIndex = 1;
        Controller.Instance.connections.Add(new Connection("sound-out", "led-in"));
        Host.Step();
        return s;
    }

    [Fact]
    public void SoundNodeWithToggleFiresOnceWhenItsSoundEnds()
    {
        SoundAction s = Sound(null);
        Material led = Leds(1)[0];
        // With the toggle on, the LED stays dark while the sound plays and turns green only after
        // it ends.
        s.GetComponentInChildren<Toggle>().isOn = true;
        s.Triggered("sound-in");
        Assert.True(s.player.isPlaying);
        Assert.Equal(default, led.color);
        Assert.True(Wait(() => led.color == Color.green));
        Assert.False(s.player.isPlaying);
        led.color = default;
        // A preview plays but fires no output, so three frames after it ends the LED is still
        // dark. The two calls that follow start playback and then stop it.
        s.PlayStopPreview();
        Assert.True(s.player.isPlaying);
        Assert.True(Wait(() => !s.player.isPlaying));
        Host.Frames(3);
        Assert.Equal(default, led.color);
        s.PlayStopPreview();
        s.PlayStopPreview();
        Assert.False(s.player.isPlaying);
        s.player.PlayAudio();
        s.player.PlayAudio();
        Host.Frames(2);
        Assert.True(s.player.isPlaying);
        s.player.StopAudio();
        // Destroying the node right after a trigger must neither light the LED nor log any error.
        s.Triggered("sound-in");
        UnityEngine.Object.Destroy(s.gameObject);
        Host.Frames(3);
        Assert.Equal(default, led.color);
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error"));
    }

    [Fact]
    public void SoundNodePlaysSavedMp3FiresAtOnceAndIgnoresTriggersAfterDeactivate()
    {
        SoundAction s = Sound("c.mp3");
        Assert.Equal(1, s.selector.value);
        // Starts non-null, so Assert.Null below proves that SoundStopped ran and carried no
        // exception.
        Exception error = new Exception("not stopped");
        s.player.SoundStopped += (o, e) => error = ((StoppedEventArgs)e).Exception;
        Material led = Leds(1)[0];
        s.Triggered("sound-in");
        // Without the toggle, the LED lights on the trigger itself. After Deactivate, a trigger
        // does nothing.
        Assert.Equal(Color.green, led.color);
        Assert.True(s.player.isPlaying);
        Assert.True(Wait(() => !s.player.isPlaying));
        Assert.Null(error);
        led.color = default;
        s.Deactivate();
        s.Triggered("sound-in");
        Assert.False(s.player.isPlaying);
        Assert.Equal(default, led.color);
    }

    [Fact]
    public void SoundNameMustMatchExactlyOneFile()
    {
        // e.wav has no file. Index 2 picks d.wav, which matches two files, so two errors are
        // expected, and a trigger then plays nothing.
        SoundAction s = Sound("e.wav");
        s.selector.value = 2;
        Assert.Equal(2, Host.Log.Count(l => l.StartsWith("Error: More than one")));
        s.Triggered("sound-in");
        Assert.False(s.player.isPlaying);
    }

    [Fact]
    public void SuccessSoundRestartsAndFirstManagerStays()
    {
        Host.Reset();
        var first = new GameObject("Sounds", typeof(AudioSource)).AddComponent<SoundManager>();
        // 44100 samples at 44100 Hz make a one-second clip, which is set into the private success
        // field by reflection.
        var clip = AudioClip.Create("success", 44100, 1, 44100, false);
        typeof(SoundManager).GetField("success", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(first, clip);
        Host.Step();
        var other = new GameObject("Other", typeof(AudioSource));
        var second = other.AddComponent<SoundManager>();
        Host.Step();
        Assert.Same(first, SoundManager.instance);
        Assert.True(second == null && other);
        AudioSource source = first.GetComponent<AudioSource>();
        first.PlaySuccessSound();
        // The clip plays at 0 s and again at 0.6 s. It is still playing at 1.5 s only because the
        // replay restarted it, and it is over by 1.7 s.
        Host.Run(0.6f);
        first.PlaySuccessSound();
        Host.Run(0.9f);
        Assert.Same(clip, source.clip);
        Assert.True(source.isPlaying);
        Host.Run(0.2f);
        Assert.False(source.isPlaying);
    }

    [Fact]
    public void LedNodeLightsChosenLedMinusOneAndSavesIt()
    {
        Host.Reset();
        LedAction led = Program.Node<LedAction>("Led", new[] { "led-in" }, new string[0]);
        led.drop = led.gameObject.AddComponent<Dropdown>();
        // The options are 0 to 3. Value 3 must light only LED index 2, and the saved ledIndex is
        // still 3.
        led.drop.options.AddRange("0123".Select(c => new Dropdown.OptionData(c + "")));
        led.drop.onValueChanged.AddListener(led.OnSelectionChanged);
        Host.Step();
        Material[] leds = Leds(4);
        led.drop.value = 3;
        led.Triggered("led-in");
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 4).Where(i => leds[i].color == Color.green));
        var info = new SerializationInfo(typeof(LedAction), new FormatterConverter());
        ((ISerializable)led).GetObjectData(info, default);
        Assert.Equal(3, new LedAction(info, default).ledIndex);
    }

    [Fact]
    public void SwitchCommandsReachDeviceAndPollingFollowsItUntilCleared()
    {
        Host.Reset();
        using var device = new SwitchServer();
        // This server is disposed at once, so its URL goes unanswered and the Dead switch logs the
        // errors awaited below.
        var gone = new SwitchServer();
        gone.Dispose();
        var ns = new GameObject("Switch").AddComponent<NetworkSwitch>();
        new GameObject("Dead").AddComponent<NetworkSwitch>().ipAddress = gone.Url;
        ns.ipAddress = device.Url;
        ns.PollingInterval = 0.1f;
        (ns.On, ns.Off) = (new UnityEvent(), new UnityEvent());
        string last = null;
        ns.On.AddListener(() => last = "on");
        ns.Off.AddListener(() => last = "off");
        Assert.True(Wait(() => last == "off"));
        // SwitchOn fires On at once. The device turns on later, and a later poll reports on again.
        ns.SwitchOn();
        Assert.Equal("on", last);
        Assert.True(Wait(() => device.IsOn));
        last = null;
        Assert.True(Wait(() => last == "on"));
        device.IsOn = false;
        Assert.True(Wait(() => last == "off"));
        device.IsOn = true;
        ns.SwitchOff();
        Assert.Equal("off", last);
        Assert.True(Wait(() => !device.IsOn));
        Assert.True(Wait(() => Host.Log.Count(l => l.StartsWith("Error")) > 1));
        // With polling off, two full Wait pauses pass with no event, even though the device turned
        // on between them.
        ns.Polling = false;
        Wait(() => false);
        last = null;
        device.IsOn = true;
        Wait(() => false);
        Assert.Null(last);
    }

    [Fact]
    public void NewCourseIsQualityOnlyForExactCookieAndLoadsSceneOnAnswer()
    {
        using var server = new CourseServer();
        // Runs once with the cookie true and once with True. Only the exact value makes the user
        // quality, and the description carries the cookie so the server's records can be told
        // apart.
        foreach (string cookie in new[] { "true", "True" })
        {
            Host.Reset();
            HttpCookie.SetCookie("isQuality", cookie);
            NetworkManager.instance.serverUrl = server.Url;
            var h = new GameObject("NewCourse", typeof(CanvasGroup)).AddComponent<NewCourseHelper>();
            h.coureName = new GameObject("Name").AddComponent<InputField>();
            h.courseDesc = new GameObject("Description").AddComponent<InputField>();
            h.ok = new GameObject("OK").AddComponent<Button>();
            h.cg = h.GetComponent<CanvasGroup>();
            h.ok.onClick.AddListener(h.OkClicked);
            (h.coureName.text, h.courseDesc.text) = ("Wing", cookie);
            Host.Step();
            h.ok.onClick.Invoke();
            // Right after the click, the form is locked and emptied. The scene stays at 0 until
            // the server answers, and then scene 1 loads.
            Assert.False(h.ok.enabled || h.cg.interactable);
            Assert.Equal("", h.coureName.text + h.courseDesc.text);
            Assert.Equal(0, Host.SceneIndex);
            Assert.True(Wait(() => Host.SceneIndex == 1));
            Assert.Equal(cookie == "true", SavedUser.instance.isQuality);
        }
        Assert.Equal("Wing true Wing True", string.Join(" ", server.Courses.Select(c => c["name"] + " " + c["description"])));
        Assert.Equal(new[] { true, false }, server.Courses.Select(c => (bool)c["isQuality"]));
    }
}
