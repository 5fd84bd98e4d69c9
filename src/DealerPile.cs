namespace AlsaNor
{
	class DealerPile : CardPile
	{
		
		protected int offset;

		internal DealerPile (int size) : base (size) {
			offset = 0;
		}

		internal void clear() {
			base.Draw();
		}
		
		internal override void Add(Card c) {
			
			if (cards.Count >= maxCards) return;
			
			// Points offset at the newest card so removals take the top first.
			offset = cards.Count;
			cards.Add(c);
			c.SetBlack();
		}

        /// <summary>
        /// Hands up to n cards from the top downward, stopping once offset passes below zero.
        /// </summary>
        internal void add(ref CardPile p, int n, int d)
        {
            while (n > 0 && offset >= 0)
            {
                p.Add(new Card(cards[offset], d));
                offset--;
                n--;
            }
        }
        /// <summary>
        /// Hands cards to a player and lets each card update the running l and r positions.
        /// </summary>
        internal void add(ref Player p, int n, int d, ref int l, ref int r) {
			int k = 0;
			while (n > 0 && offset >= 0) {
				Card c = new Card(cards[offset], d);
				p.ReceiveCard(c);
				c.GetCardProperties(ref l, ref r, ref k);
				offset--;
				n--;
			}
		}
		
		/// <summary>
		/// Takes the card at index n without moving offset, so the top stays where it was.
		/// </summary>
		internal void add (ref Player p, int n, int d) {
			Card c = new Card(cards[n], d);
			p.ReceiveCard(c);
			return;
		}

		internal Card Draw (int d) {

			// A negative offset means the pile is used up.
			if (offset < 0) return null;

			Card c = new Card(cards[offset], d);
			offset--;
			return c;
		}
		
		internal int getOffset() {
			return offset;
		}
	}
}
