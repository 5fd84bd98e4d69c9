/*
 * Keeps the dealer's cards as a stack topped at offset: DealTo and Draw hand out recolored copies
 * from the top down, lowering offset, while DealCardAt copies by index and leaves offset alone.
 */
namespace AlsaNor
{
	class DealerPile : CardPile
	{
		
		protected int offset;

		internal DealerPile (int size) : base (size) {
			offset = 0;
		}

		internal void clear() {
			base.Empty();
		}
		
		internal override void Add(Card c) {
			
			if (cards.Count >= maxCards) return;
			
			// Offset moves to the newest card, so dealing starts from the last card added.
			offset = cards.Count;
			cards.Add(c);
			c.SetBlack();
		}

        internal void DealTo(ref CardPile p, int n, int color)
        {
            // Stops after n cards or once offset drops below zero, so a short pile deals fewer.
            while (n > 0 && offset >= 0)
            {
                p.Add(new Card(cards[offset], color));
                offset--;
                n--;
            }
        }
        /// <summary>
        /// Hands cards to a player and gives back the rank and suit of the last card handed.
        /// </summary>
        internal void DealTo(ref Player p, int n, int color, ref int rank, ref int suit) {
			int cardColor = 0;
			while (n > 0 && offset >= 0) {
				Card c = new Card(cards[offset], color);
				p.ReceiveCard(c);
				// Rank and suit are overwritten on every pass; if no card is dealt they keep the
				// caller's values.
				c.GetCardProperties(ref rank, ref suit, ref cardColor);
				offset--;
				n--;
			}
		}
		
		internal void DealCardAt (ref Player p, int n, int color) {
			Card c = new Card(cards[n], color);
			p.ReceiveCard(c);
			return;
		}

		internal Card Draw (int color) {

			// Returns null once every card has been dealt.
			if (offset < 0) return null;

			Card c = new Card(cards[offset], color);
			offset--;
			return c;
		}
		
		internal int getOffset() {
			return offset;
		}
	}
}
