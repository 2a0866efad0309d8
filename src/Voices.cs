/*
 * One character's voice clips, kept as a serializable array.
 */
using UnityEngine;

///<summary>カレシ1人分のボイス</summary>
[System.Serializable]
public class Voices {
	public AudioClip[] voice;
}
