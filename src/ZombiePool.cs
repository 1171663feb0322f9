/*
 * Holds shared zombie effect prefabs set in the inspector and plays zombie sounds. Other scripts
 * fetch the prefabs through the getters, and GetDead picks one of the death variants at random.
 */
using UnityEngine;
using System.Collections;

public class ZombiePool : MonoBehaviour
{

		public GameObject Hurt;
		public GameObject[] Deads;
		public GameObject GoldEffect;
		public GameObject FallGold;
		public GameObject FatZombieDead;
		public GameObject Dizzy;

		private AudioClip AudioDead;
		private AudioClip AudioHurt;
		private AudioClip FatDead;

		void Start ()
		{
		AudioDead = Resources.Load<AudioClip> ("Sound/zombie_dead");
		AudioHurt = Resources.Load<AudioClip> ("Sound/zombie_hit");

				

		}

		void Update ()
		{

		}


		public IEnumerator PlayAudioZombie (string type)
		{

				// Waits one frame, then plays the clip for "Dead" or "Hurt" if sound is on; any
				// other type plays nothing.
				yield return 1;
		

				if (DSetting.SoundOpen) {
						if (AudioDead != null && type == "Dead") {
								AudioSource.PlayClipAtPoint (AudioDead, new Vector3 (0, 0, -7));
						}
						if (AudioHurt != null && type == "Hurt") {
								AudioSource.PlayClipAtPoint (AudioHurt, new Vector3 (0, 0, -5));
						}


				}


		


		}

		public GameObject GetDizzy ()
		{
				return Dizzy;
		}

		public GameObject GetHurt ()
		{
				return Hurt;
		}

		public GameObject GetDead ()
		{
				// The integer Random.Range excludes its upper bound, so every index from 0 to
				// Deads.Length - 1 can be chosen.
				int index = Random.Range(0,Deads.Length);
				return Deads [index];
		}

		public GameObject GetGoldEffect ()
		{
				return GoldEffect;
		}

		public GameObject GetFallGold ()
		{
				return FallGold;
		}
}
