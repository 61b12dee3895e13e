/*
 * Stores inspector-assigned audio clips as public fields on a MonoSingleton component; it plays
 * nothing itself.
 */
using UnityEngine;

public class Sounds : MonoSingleton<Sounds> 
{
	public AudioClip duckShow;
	public AudioClip exclamations;
	public AudioClip tapComes;
	public AudioClip moneyGUIComes;
	public AudioClip fishShow;
	public AudioClip fishHide;
	public AudioClip fishTalk;
	public AudioClip fishTouch;
	public AudioClip duckJump;
	public AudioClip lunarWalk;
	public AudioClip combnationBoxComes1;
	public AudioClip combnationBoxComes2;
	public AudioClip shopButtonComes;
	public AudioClip tutoralPassed;
	public AudioClip getBearm; 
	public AudioClip clickSound; 
}
