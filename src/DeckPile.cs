/*
 * Deals the first n cards of the deck into another pile as color-1 copies, in one of three fixed
 * orders in test mode and in random order otherwise, with the used flags marking the indexes
 * already taken.
 */
using System;

namespace AlsaNor
{
	class DeckPile : CardPile
	{
		protected int [] used;
		private static Random gen;

		internal DeckPile (int size) : base (size) {
			DateTime d = DateTime.Now;
			used = new int [size];
			// Seeds with the millisecond, 0 to 999, and replaces the shared generator on every
			// construction.
			gen = new Random (d.Millisecond);
		}

		internal void clear() {
			used = null;
			base.Empty();
		}

		internal void deal (CardPile p, int n) {
			int i;

			for (i = 0; i < maxCards; i++)
				used[i] = 0;

			if (AlsaNor.isTestMode()) {
				switch (gen.Next (3)) {
				case 0:
					for (i = 0; i < n && i < maxCards; i++)
						p.Add(new Card(cards[i], 1));
					break;
				case 1:
					for (i = n - 1; i >= 0; i--)
						p.Add(new Card(cards[i], 1));
					break;
				case 2:
					// Alternates ends, e.g. n=6 gives cards 0,5,1,4,2,3; an odd n ends on the middle card.
					int half = n >> 1;
					for (i = 0; i < half; i++) {
						p.Add(new Card(cards[i], 1));
						p.Add(new Card(cards[n - i - 1], 1));
					}
					if ((n & 1) != 0)
						p.Add(new Card(cards[half], 1));
					break;
				}
				return;
			}

			int j = 0;
			while (j < n && j < maxCards) {
				// Picks are redrawn until an untaken index turns up, so each of the first n cards
				// is dealt once.
				int pick = gen.Next (0, n);
				if (used[pick] == 0) {
					p.Add(new Card(cards[pick], 1));
					j++;
					used[pick] = 1;
				}
			}
			return;
		}
		
	}
}
