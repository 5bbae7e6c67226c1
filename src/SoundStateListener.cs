using UnityEngine;

/// <summary>
/// Follows the settings' Sound switch: off silences all the game's audio through the audio
/// library's global volume, on brings it back and resumes the music as the music setting allows.
/// </summary>
public class SoundStateListener : MonoBehaviour
{
    void Awake()
    {
        UISettingsMenu.onSoundStateChange += OnSoundStateChange;
    }

    void OnSoundStateChange(bool sound)
    {
        AudioController.SetGlobalVolume(sound ? 1f : 0f);
        if (sound)
        {
            GameManager.Instance.PlayMusic();
        }
    }
}
