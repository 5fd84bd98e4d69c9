using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;

namespace AlsaNor
{
    class CardPile
    {
        protected int maxCards;
        protected int pos = 0;
        protected List<Card> cards = new List<Card>();
        protected List<Card> buffCards = new List<Card>();

        internal CardPile(int size)
        {
            maxCards = size;
        }

        internal virtual void Shuffle()
        {
            Empty();
        }

        internal virtual int Count()
        {
            return cards.Count;
        }

        internal virtual void Add(Card c) 
        {
            if ( cards.Count >= maxCards )
            {
                return;
            }

            cards.Add(c);
        }

        internal virtual void Add(Card c, bool isSort)
        {
            if ( cards.Count >= maxCards )
            {
                return;
            }

            cards.Add(c);
            if ( cards.Count > 1 )
            {
                if ( isSort == true )
                {
                    cards.Sort(CompareNum);
                }
            }
        }

        internal virtual void AddBack(Card c)
        {
            if ( buffCards.Count >= maxCards )
            {
                return;
            }

            buffCards.Add(c);
        }

        internal virtual void FillDeck(ref DeckPile deck, int deckCount)
        {
            for ( int d = 1; d <= deckCount; d++ )
            {
                for ( int suit = 1; suit <= 4; suit++ )
                {
                    for ( int number = 1; number <= 13; number++ )
                    {
                        deck.Add(new Card(suit, number, 1));
                    }
                }
            }
        }

        internal void Empty()
        {
            buffCards.Clear();
            cards.Clear();
        }

        internal void SortCards()
        {
            cards.Sort(CompareNum);
            for ( int index = 0; index < cards.Count; index++ )
            {
                if ( (cards[index].GetColor() & 8L) == 0L )
                {
                    cards[index].SetBlackUnlessRed();
                }
            }
        }

        internal Card GetCard(int index)
        {
            return cards[index];
        }

        internal void SetCard(int index, int color)
        {
            cards[index].SetColor(color);
        }

        internal int BuffStackCount()
        {
            return buffCards.Count;
        }

        internal void ActiveCardReset()
        {
            for(int index = 0; index < cards.Count; index++ )
            {
                cards[index].SetBlack();
            }
        }

        internal int UpdateFirst(ref int rank, ref int suit, ref int color)
        {
            if ( cards.Count == 0 )
            {
                return 0;
            }

            pos = 0;
            cards[0].GetCardProperties(ref rank, ref suit, ref color);
            return cards.Count;
        }

        internal int UpdateNext(ref int rank, ref int suit, ref int color)
        {
            if ( pos < cards.Count - 1 )
            {
                pos++;
                cards[pos].GetCardProperties(ref rank, ref suit, ref color);
                return 1;
            }

            return 0;
        }

        internal int UpdateLast(ref int rank, ref int suit, ref int color)
        {
            if ( cards.Count == 0 )
            {
                return 0;
            }

            cards[cards.Count -1].GetCardProperties(ref rank, ref suit, ref color);
            return cards.Count;
        }

        internal Card Fetch()
        {
            Card c = null;

            if ( cards.Count > 0 )
            {
                // Fetching the first card leaves pos at -1 for UpdateNext; a second fetch takes the
                // new first card.
                if ( pos < 0 )
                {
                    pos = 0;
                }
                c = cards[pos];
                cards.RemoveAt(pos);
                pos--;
            }

            return c;
        }

        protected int CompareNum(Card x, Card y)
        {
            return x.GetRank().CompareTo(y.GetRank());
        }
    }
}
