/*
 * Maps linear volume levels to decibels on three exposed parameters of one audio mixer.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioVolume : MonoBehaviour
{
    public AudioMixer masterMixer;

    public void SetMasterVolume(float masterVolume) 
	{
		// A value of 1 gives 0 dB and 0.5 about -12 dB; zero or below becomes 0.001, which is -120
		// dB, because Log10(0) is negative infinity.
		masterMixer.SetFloat("masterVolume", Mathf.Log10(masterVolume <= 0  ? 0.001f : masterVolume) * 40);
	}

	public void SetMusicVolume(float musicVolume) 
	{
		masterMixer.SetFloat("musicVolume", Mathf.Log10(musicVolume <= 0  ? 0.001f : musicVolume) * 40);
	}

	public void SetSfxVolume(float sfxVolume) 
	{
		masterMixer.SetFloat("sfxVolume", Mathf.Log10(sfxVolume <= 0  ? 0.001f : sfxVolume) * 40);
	}
}
