/*
 * Plays clips through a pool of child AudioSources that survives scene loads. Play reuses an idle
 * source in round-robin order and adds a source only when all of them are busy. On and Off set
 * every source's volume to 1 or 0 and remember the choice, so later sources match. A stored
 * musicOffOn of 1 mutes the sources at startup.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioPlayer : MonoSingleton<AudioPlayer> {

	int currPlayer = 0;
	List<AudioSource> players = new List<AudioSource>();
	bool isOn = true;

	// Use this for initialization
	void Start () {
	}

	protected override void Init () {
		base.Init();

		AddPlayer();
		currPlayer = 0;
		DontDestroyOnLoad(gameObject);

		if (PlayerPrefs.GetInt("musicOffOn", 0) == 1) Off();
	}
	
	void AddPlayer () {
		GameObject go = new GameObject("Player0");
		go.transform.SetParent(transform);
		AudioSource newPlayer = go.AddComponent<AudioSource>();
		players.Add(newPlayer);
		if (isOn) {
			newPlayer.volume = 1;
		} else {
			newPlayer.volume = 0;
		}
	}

	public void Play (AudioClip clip, bool repeat = false, bool samePlayer = false, float pitch = 1) {
		// Restarts the first source already holding this clip at the new pitch, keeping that
		// source's old loop setting.
		if (samePlayer) {
			for (int i = 0; i < players.Count; i ++) {
				if (players[i].clip == clip) {
					players[i].Stop();
					players[i].pitch = pitch;
					players[i].Play();
					return;
				}
			}
		}

		// Scanning starts at the last used source. With two busy sources and currPlayer 0, the
		// scan wraps back to 0, so a third source is added and used.
		int next = currPlayer;
		while (players[next].isPlaying) {
			next ++;
			next = next%players.Count;
			if (next == currPlayer) {
				AddPlayer();
				next = players.Count-1;
				break;
			}
		}
		currPlayer = next;

		players[currPlayer].loop = repeat;
		players[currPlayer].clip = clip;
		players[currPlayer].pitch = pitch;
		players[currPlayer].Play();
	}

	public void Stop (AudioClip clip) {
		for (int i = 0; i < players.Count; i ++) {
			// A destroyed source compares equal to null and is removed from the pool.
			if (players[i] == null) {
				players.RemoveAt(i);
				i --;
				continue;
			}
			
			if (players[i].clip == clip) {
				players[i].Stop();
			}
		}
	}

	public void Off () {
		isOn = false;
		for (int i = 0; i < players.Count; i ++) {
			players[i].volume = 0;
		}
	}

	public void On () {
		isOn = true;
		for (int i = 0; i < players.Count; i ++) {
			players[i].volume = 1;
		}
	}
}
