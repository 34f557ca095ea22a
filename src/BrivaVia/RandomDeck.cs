/*
 * Draws indices from 0 to DeckSize - 1 in random order without repeats, like dealing from a
 * shuffled deck. deck marks which indices are still undrawn and AvailableCards counts them; Next
 * picks a random rank among the undrawn ones and scans for it. Instances come only from
 * FromDeckSize, which returns null for a size below 1. When the deck is empty, Next either
 * reshuffles and draws again or returns -1.
 */
using UnityEngine;

namespace BrivaVia
{
    public class RandomDeck
    {
        private int deckSize;
        private bool autoReshuffle;

        private int availableCards;
        private bool[] deck;

        private RandomDeck(int size, bool autoReshuffle)
        {
            DeckSize = size;
            AutoReshuffle = autoReshuffle;
            Shuffle();
        }


        //Properties

        public int DeckSize { get { return deckSize; } private set { deckSize = value; } }
        public bool AutoReshuffle { get { return autoReshuffle; } private set { autoReshuffle = value; } }
        public int AvailableCards { get { return availableCards; } private set { availableCards = value; } }

        public static RandomDeck FromDeckSize(int size, bool autoReshuffle)
        {
            if (size <= 0)
            {
                Debug.LogError("Deck size must be at least 1");
                return null;
            }
            return new RandomDeck(size, autoReshuffle);
        }
        /** reshuffle entire 'deck' */

        public void Shuffle()
        {
            // The array is reused when its length already matches, so a reshuffle only resets the
            // flags.
            if (deck == null || deck.Length != DeckSize)
            {
                deck = new bool[deckSize];
            }
            for (int i = 0; i < deck.Length; i++)
            {
                deck[i] = true;
            }
            AvailableCards = DeckSize;
        }

        /** return index of the next drawn card. Card is not put back */
        public int Next()
        {
            // With AutoReshuffle the deck refills and the draw is retried; since the size is at
            // least 1, the retry finds a card.
            if (AvailableCards <= 0)
            {
                if (AutoReshuffle)
                {
                    Shuffle();
                    return Next();
                }
                else
                {
                    return -1;

                }
            }
            // rand is a position among undrawn cards, not an array index: with deck [true, false,
            // true] and rand 1, the scan skips index 1 and returns index 2.
            int rand = Random.Range(0, AvailableCards);

            AvailableCards--;
            for (int i = 0; i < deck.Length; i++)
            {
                if (deck[i])
                {
                    if (rand <= 0)
                    {
                        deck[i] = false;
                        return i;
                    }
                    rand--;
                }
            }
            // Reached only if AvailableCards is larger than the number of true entries.
            Debug.LogError("Deck corrupted");
            return -1;
        }

        /// <summary>
        /// Logs the given number of draws; with AutoReshuffle off, draws past the deck size log -1.
        /// </summary>
        public static void TestDeck(RandomDeck deck, int draws)
        {
            Debug.Log("Deck size: " + deck.DeckSize);
            for (int i = 0; i < draws; i++)
            {
                Debug.Log("Draw_" + i + " -> " + deck.Next());
            }
        }
    }
}
