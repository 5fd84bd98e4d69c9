/*
 * Holds a player's cards and silently ignores adds beyond maxCards; the sorting Add re-sorts the
 * whole hand by CompareNum after each card.
 */
using System;

namespace AlsaNor
{
	class PlayerPile : CardPile
	{
		
		internal PlayerPile (int size) : base (size) {	}

		internal void clear() {
			base.Empty();
		}
		
		internal override void Add(Card c) {
			
			if (cards.Count >= maxCards) return;
			
			cards.Add(c);
		}
	
	internal override void Add(Card c, bool isSort) {
		
		if (cards.Count >= maxCards) return;
		
		cards.Add(c);
		if (cards.Count > 1 && isSort)
			cards.Sort(CompareNum);
	}
	
	internal override void AddBack(Card c) {
		
		// The back buffer is capped by the same maxCards as the main list.
		if (buffCards.Count >= maxCards) return;
		
		buffCards.Add(c);
	}
}
}
