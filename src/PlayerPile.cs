using System;

namespace AlsaNor
{
	class PlayerPile : CardPile
	{
		
		internal PlayerPile (int size) : base (size) {	}

		internal void clear() {
			base.clear();
		}
		
		internal override void add(Card c) {
			
			if (cards.Count >= size) return;
			
			cards.Add(c);
		}
	
	/// <summary>
	/// Sorts after every add, so the hand stays ordered when isSort is always passed.
	/// </summary>
	internal override void add(Card c, bool isSort) {
		
		if (cards.Count >= size) return;
		
		cards.Add(c);
		if (cards.Count > 1 && isSort)
			cards.Sort(sortCards);
	}
	
	/// <summary>
	/// The second list has the same size limit, counted separately from the first.
	/// </summary>
	internal override void add2(Card c) {
		
		if (cards2.Count >= size) return;
		
		cards2.Add(c);
	}
}
}
