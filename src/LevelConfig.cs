/*
 * Scene singleton holding a level's setup data. It hands out atmospherics transforms in an order
 * drawn from a random deck sized to the atmospherics array.
 */
using UnityEngine;

public class LevelConfig : MonoBehaviour
{
	private static LevelConfig instance;
	
	private BrivaVia.RandomDeck deck;
	
	public GameObject[] configs = new GameObject[10];
	public int[] deckCards = new int[10];
	public Transform[] atmospherics;
	public Texture backgroundTexture;
	
	public static LevelConfig Instance
	{
		get { return instance; }
	}
	
	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else
		{
			Debug.LogWarning("Only one instance of LevelConfig is acceptable!");
		}
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	// Use this for initialization
	void Start ()
	{
		// The deck is built here, so GetNextAtmospherics needs Start to have run before it is
		// called.
		deck = BrivaVia.RandomDeck.FromDeckSize(atmospherics.Length, true);
	}
	
	public Transform GetNextAtmospherics()
	{
		// A missing or empty array yields null instead of drawing from the deck.
		if (atmospherics == null || atmospherics.Length == 0)
		{
			return null;
		}
		
		return atmospherics[deck.Next()];
	}
}
