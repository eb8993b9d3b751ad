/*
 * Node that plays a chosen sound file when triggered and then passes control on, either at once or
 * when playback stops. Start fills the dropdown from the text entries under the prefab browser's
 * Sounds object and selects the saved name. That selection goes to OnDropdownChanged, which points
 * the player at the matching file. Triggered plays the audio, and the player's SoundStopped event
 * marks the node red and, when the toggle is on, fires the output. The selection and toggle
 * survive through GetObjectData and the serialization constructor.
 */
using GILES;
using GILES.Interface;
using System;
using System.IO;
using System.Runtime.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class SoundAction : ActionObject, ISerializable {
    /// <summary>
    /// Re-armed by each Triggered and cleared on the first stop event, so one playback causes at
    /// most one reaction in Player_SoundStopped.
    /// </summary>
    private bool once = true;

    public Dropdown selector;

    public NAudioPlayer player;

    internal string selectedSound;

    internal bool triggerNextOnSoundEnd;

    private bool deactivated;

    public override void Start() {
        base.Start();
        player.SoundStopped += Player_SoundStopped;
        FillDropdown();
        selector.onValueChanged.AddListener(OnDropdownChanged);
        // Shows the deserialized setting on the child toggle so the UI matches the stored field.
        if (triggerNextOnSoundEnd) {
            GetComponentInChildren<Toggle>().isOn = true;
        }
    }

    private void Player_SoundStopped(object sender, EventArgs e) {
        if (!once) {
            return;
        }

        once = false;
        statusImg.color = Color.red;
        if (triggerNextOnSoundEnd) {
            TriggerNow();
        }
    }

    public void PlayStopPreview() {
        if (player.isPlaying) {
            player.StopAudio();
        } else {
            player.PlayAudio();
        }
    }

    private void FillDropdown() {
        selector.ClearOptions();
        pb_PrefabBrowser pbPF = FindObjectOfType<pb_PrefabBrowser>();

        foreach(Text t in pbPF.Sounds.transform.GetComponentsInChildren<Text>()) {
            selector.options.Add(new Dropdown.OptionData(t.text));
        }
        // A saved name that matches no option returns early, leaving the dropdown and the player's
        // path untouched. With no saved name, the first option is used.
        if(!String.IsNullOrEmpty(selectedSound)) {
            for(int i = 0; i < selector.options.Count; i++) {
                if(selector.options[i].text == selectedSound) {
                    selector.value = i;
                    OnDropdownChanged(i);
                    return;
                }
            }
            return;
        }
        OnDropdownChanged(0);

    }

    public void OnDropdownChanged(int value) {
        player.StopAudio();
        selectedSound = selector.options[value].text;
        // The option text is used as the search pattern across every subfolder of StreamingAssets.
        // Only exactly one match sets the path; otherwise the previous path stays.
        string[] files = Directory.GetFiles(Application.streamingAssetsPath, selector.options[value].text, SearchOption.AllDirectories);
        if(files.Length == 1) {
            player.SetFilePath(files[0]);
        } else {
            Debug.LogError("More than one sound file found with the same name! (or zero)");
        }
    }

    public override void Deactivate() {
        base.Deactivate();
        deactivated = true;
    }

    public override void Triggered(string id) {
        // Once Deactivate has run, every later trigger is ignored.
        if(deactivated) {
            return;
        }
        once = true;
        base.Triggered(id);
        player.PlayAudio();
        if(!triggerNextOnSoundEnd) {
            TriggerNow();
        }
    }

    public void OnToggleChanged(bool value) {
        triggerNextOnSoundEnd = value;
    }

    public void TriggerNow() {
        TriggerOutput(outPuts[0].name);
        statusImg.color = Color.green;
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context) {
        base.GetObjectData(info, context);
        info.AddValue("selectedSound", selectedSound, typeof(string));
        info.AddValue("triggerNextOnSoundEnd", triggerNextOnSoundEnd, typeof(bool));
    }

    public SoundAction(SerializationInfo info, StreamingContext context) : base(info, context) {
        selectedSound = (string)info.GetValue("selectedSound", typeof(string));
        try {
            // GetBoolean throws when the key is absent, so data without it leaves the field false.
            triggerNextOnSoundEnd = info.GetBoolean("triggerNextOnSoundEnd");
        } catch (Exception) {

        }
    }
}
