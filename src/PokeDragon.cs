/*
 * Plays a sound with a pitch offset when poked, then ignores further pokes until pokeFrequency
 * seconds have passed.
 */
using UnityEngine;
using System.Collections;

public class PokeDragon : MonoBehaviour
{
		public float pitchChange;
		private bool pokedRecently;
		public string soundName = "DragonPoked";
		public float pokeFrequency = 1;

		public void Poke ()
		{
				StartCoroutine (PokeCoroutine ());
		}

		IEnumerator PokeCoroutine ()
		{
				// Pokes that arrive during the wait leave their coroutine without any effect.
				if (!pokedRecently) {
						AudioObject ao = AudioController.Play (soundName);
						ao.pitch += pitchChange;
						pokedRecently = true;
				
						yield return new WaitForSeconds (pokeFrequency);

						pokedRecently = false;
				}
		}
}
