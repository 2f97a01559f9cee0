/*
 * On start, asks the SoundManager singleton to fade out the music.
 */
using UnityEngine;

public class FadeOutMusic : MonoBehaviour {
	void Start () {
		Singleton<SoundManager>.Instance.FadeOutMusic();
	}
}
