/*
 * Plays a single MP3 or WAV file through NAudio and reports when its playback stops. PlayAudio
 * disposes any previous output, reader and stream before opening new ones, so there is at most one
 * playback at a time. When playback stops, SoundStopped is raised and then StopAudio releases
 * everything.
 */
using System;
using System.IO;
using NAudio.Wave;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.UI;

public class NAudioPlayer : MonoBehaviour
{
    private string filePath = "";

    private FileStream fs;
    private WaveStream fileReader;
    private WaveOutEvent waveOut;
    public bool isPlaying = false;

    public event EventHandler SoundStopped;
    protected virtual void OnSoundStopped(EventArgs e)
    {
        SoundStopped?.Invoke(this, e);
    }

    public string GetFileName()
    {
        // Keeps the text after the last backslash, so "C:\sounds\a.mp3" gives "a.mp3". With no
        // backslash, LastIndexOf returns -1 and the whole path is returned.
        if (filePath == "")
            return "";
        else
            return filePath.Substring((filePath.LastIndexOf('\\') + 1));
    }

    public void SetFilePath (string path)
    {
        filePath = path;
    }

    [Button]
    public void PlayAudio()
    {
        if (filePath == "")
        {
            return;
        }
        if (waveOut != null)
        {
            // Unsubscribed first, so the old output's stop does not tear down the new playback.
            waveOut.PlaybackStopped -= WaveOut_PlaybackStopped;
            waveOut.Dispose();
        }
        if (fileReader != null) fileReader.Dispose();
        if (fs != null) fs.Dispose();
        fs = File.OpenRead(filePath);
        // Matches case-insensitively on the trailing "mp3" only. Any other path is opened as WAV.
        if (filePath.ToLower().EndsWith("mp3"))
        {
            fileReader = new Mp3FileReader(fs);
        }
        else
        {
            fileReader = new WaveFileReader(fs);
        }
        waveOut = new WaveOutEvent();
        waveOut.Init(fileReader);
        waveOut.Play();
        waveOut.PlaybackStopped += WaveOut_PlaybackStopped;

        isPlaying = true;
    }

    /// <summary>
    /// Subscribers are told before cleanup. StopAudio then unsubscribes this handler and disposes
    /// the output that raised it.
    /// </summary>
    private void WaveOut_PlaybackStopped(object sender, StoppedEventArgs e)
    {
        OnSoundStopped(e);
        isPlaying = false;
        StopAudio();
    }
    [Button]
    public void StopAudio()
    {
        try
        {
            if (waveOut != null)
            {
                waveOut.PlaybackStopped -= WaveOut_PlaybackStopped;
            }
        }
        catch (Exception)
        { }
        waveOut?.Stop();
        waveOut?.Dispose();
        fileReader?.Dispose();
        fs?.Close();
        fs?.Dispose();
        isPlaying = false;
    }

    private void OnDestroy()
    {
        // A stop at destroy is no end of the sound, so it raises no SoundStopped.
        if (waveOut != null) waveOut.PlaybackStopped -= WaveOut_PlaybackStopped;
        waveOut?.Stop();
        waveOut?.Dispose();
        fileReader?.Dispose();
        fs?.Close();
        fs?.Dispose();
    }
}
