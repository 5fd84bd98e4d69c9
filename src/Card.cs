/*
 * Holds a card's rank, suit and color code, remapping the color at construction from global
 * AlsaNor settings. Colors stay mutable through setters, and cards compare by rank alone.
 */
using System;

namespace AlsaNor
{
	public class Card : System.IComparable
	{

		private int rank;
		private int suit;
		private int color;

		internal Card (int mySuit, int myRank, int myColor)
		{
			this.suit = mySuit;
			this.rank = myRank;
			this.color = myColor;

			// When original colors are kept, the passed color stands; otherwise, in Cowboy mode
			// with AlternateSuits, any color with bit 1 set (e.g. 1, 3, 5) becomes 4.
			if (AlsaNor.KeepOriginalColors())
				return;

			if (AlsaNor.CurrentGameMode == GameModes.Cowboy && AlsaNor.AlternateSuits && ((myColor & 1) > 0))
				this.color = 4;
		}

		/// <summary>
		/// Copies rank and suit but takes a new color, then applies the same remapping as the other
		/// constructor.
		/// </summary>
		internal Card(Card myCard, int myColor)
		{
			this.rank = myCard.rank;
			this.suit = myCard.suit;
			this.color = myColor;

			if (AlsaNor.KeepOriginalColors())
				return;

			if (AlsaNor.CurrentGameMode == GameModes.Cowboy && AlsaNor.AlternateSuits && ((myColor & 1) > 0))
				this.color = 4;
		}

		internal int GetPiqueFlag()
		{
			// Tests bit 2, so colors 2, 3, 6 and 7 give 1.
			if ((this.color & 2) > 0)
				return 1;

			return 0;
		}

		internal void SetBlack()
		{
			if (AlsaNor.AlternateSuits && AlsaNor.CurrentGameMode == GameModes.Cowboy)
				this.color = 2;     //Pique
			else
				this.color = 1;     //Trefle
		}

		internal void SetBlackUnlessRed()
		{
			if (this.color != 8)
				this.color = 2;
		}

		internal int GetRank()
		{
			return this.rank;
		}

		internal int GetSuit()
		{
			return this.suit;
		}

		internal int GetColor()
		{
			return this.color;
		}

		internal void SetColor(int myColor)
		{
			this.color = myColor;
		}

		internal void GetCardProperties(ref int rank, ref int suit, ref int myColor)
		{
			rank = this.rank;
			suit = this.suit;
			myColor = this.color;
		}

		public int CompareTo(Object obj)
		{
			// Ordering uses rank only; a non-Card argument throws InvalidCastException, and
			// null throws NullReferenceException.
			Card what = (Card)obj;
			return this.rank.CompareTo(what.rank);
		}
	}
}
