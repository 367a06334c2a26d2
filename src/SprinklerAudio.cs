/*
 * Plays the start sound on press and starts the loop when that clip ends; on release it stops the
 * start sound and fades the loop out.
 */
using System.Collections;
using System.Collections.Generic;
using ControlFreak2;
using UnityEngine;

public class SprinklerAudio : MonoBehaviour {

public float fadeSpeed;

public AudioSource audioStart;
public AudioSource audioLoop;

// Update is called once per frame
void Update () {

if (CF2Input.GetMouseButtonDown (0)) {
audioStart.Play ();
// Cancels any running fade and restores full volume, so a quick re-press is not muted.
StopCoroutine ("FadeOut");
audioLoop.volume = 1;
audioLoop.PlayDelayed (audioStart.clip.length);
}

if (CF2Input.GetMouseButtonUp (0)) {
audioStart.Stop ();
StartCoroutine ("FadeOut");
}

}

IEnumerator FadeOut(){

while (audioLoop.volume > 0) {
audioLoop.volume -= fadeSpeed * Time.deltaTime;
yield return null;
}
}
}
