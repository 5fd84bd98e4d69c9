using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace AlsaNor.Tests
{
    public class CardTests : IDisposable
    {
        private readonly Games game = AlsaNor.CurrentGame;
        private readonly int playerCount = AlsaNor.PlayerCount;

        public CardTests()
        {
            AlsaNor.CurrentGame = Games.TexasHoldem;
            AlsaNor.PlayerCount = 6;
        }

        public void Dispose()
        {
            AlsaNor.CurrentGame = game;
            AlsaNor.PlayerCount = playerCount;
        }

        // "Ah Kd": rank A=1 .. K=13 as the deck holds it, suit c=1 d=2 h=3 s=4. Hole cards come as
        // dealerPile.Draw(1) gives them, board cards as Draw(2).
        private static IEnumerable<Card> Cards(string text, int color) =>
            text.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(c =>
                new Card(" cdhs".IndexOf(c[1]), " A23456789TJQK".IndexOf(c[0]), color));

        // Fills the evaluator as Player.AddHoleCard and AddCommunityCard do, then ranks as EvaluateHand.
        private static RANK_INFO Rank(string hole, string board, HandValue hand = null, int stage = 4)
        {
            hand ??= new HandValue();
            hand.Clear();
            int rank = 0, suit = 0, flags = 0;
            foreach (Card card in Cards(hole, 1))
            {
                card.GetCardProperties(ref rank, ref suit, ref flags);
                hand.PlaceCard(rank, suit);
                hand.ReleaseCard(rank, suit, card.GetPiqueFlag());
            }
            foreach (Card card in Cards(board, 2))
            {
                card.GetCardProperties(ref rank, ref suit, ref flags);
                hand.AddBoardCard(rank, suit);
                hand.ReleaseCard(rank, suit, card.GetPiqueFlag());
            }
            var info = new RANK_INFO();
            hand.RankHand(ref info, stage, 33u);
            return info;
        }

        [Fact]
        public void TheDeckDealsFiftyTwoDistinctCards()
        {
            var deck = new DeckPile(52);
            deck.FillDeck(ref deck, 1);
            var dealer = new DealerPile(52);
            deck.deal(dealer, 52);

            var seen = new HashSet<(int, int)>();
            for (Card card = dealer.Draw(1); card != null; card = dealer.Draw(1))
            {
                Assert.InRange(card.GetRank(), 1, 13);
                Assert.InRange(card.GetSuit(), 1, 4);
                Assert.True(seen.Add((card.GetRank(), card.GetSuit())));
            }
            Assert.Equal(52, seen.Count);
        }

        [Fact]
        public void FetchingTwiceFromTheFirstCardTakesTheNextCard()
        {
            var pile = new CardPile(3);
            pile.Add(new Card(1, 5, 1));
            pile.Add(new Card(2, 9, 1));
            Assert.Equal(5, pile.Fetch().GetRank());
            Assert.Equal(9, pile.Fetch().GetRank());
            Assert.Null(pile.Fetch());
        }

        [Fact]
        public void SevenCardHandsRankInPokerOrder()
        {
            // Strongest first: each hand's category value, and the showdown comparator says it beats the next.
            var hands = new (string hole, string board, int value)[]
            {
                ("Ah Kh", "Qh Jh Th 2c 3d", 1),      // royal flush
                ("9s 8s", "7s 6s 5s Ad Ac", 6),      // straight flush, nine high
                ("Qc Qd", "Qh Qs 5c 9d 2h", 13),     // four queens
                ("Kc Kd", "Kh Qs Qc Qd 2h", 25),     // two sets of three: kings full of queens
                ("Jc Jd", "Jh 4s 4c 9d 2h", 27),     // jacks full
                ("Ad 3d", "Kd 8d 6d 2c 2h", 37),     // ace-high flush
                ("Ac 2d", "3h 4s 5c Kd Kh", 54),     // five-high straight, the ace low
                ("7c 7d", "7h Ks 2c 9d 4h", 62),     // trip sevens
                ("Ac Kd", "Ah Ks 2c 9d 4h", 68),     // aces up
                ("Tc Td", "Ah Ks 2c 9d 4h", 84),     // a pair of tens
                ("Ac Qd", "Jh 8s 6c 4d 2h", 101),    // ace high
            };
            var manager = new GameManager(6, null);
            RANK_INFO previous = null;
            foreach (var (hole, board, value) in hands)
            {
                RANK_INFO info = Rank(hole, board);
                Assert.Equal(value, info.handValue);
                if (previous != null)
                {
                    Assert.Equal(1, manager.CompareHands(previous, info, true));
                }
                previous = info;
            }
        }

        [Theory]
        [InlineData("Ac 9d 6h 4s 2c", "Ah Kd", "As Qd", 1)]   // pair: the first kicker
        [InlineData("Kc Kd 7h 7s 2c", "Ah 3d", "Qh 3s", 1)]   // two pair: the fifth card
        [InlineData("9c 9d 9h 5s 2c", "Ah 3d", "Kh 3s", 1)]   // trips
        [InlineData("Kc Kd Kh 7s 2c", "Qh Qd", "Jh Jd", 1)]   // full house: the pair
        [InlineData("Ah 9h 5h 2h Kc", "Qh 3d", "Jh Kd", 1)]   // flush: only cards of its suit count
        [InlineData("Js 6h 4h 7d Kh", "9s Ad", "5d As", 1)]   // high card: the same ace, then the next card
        [InlineData("5c 5d Ah Ks Qc", "Jh 2d", "Th 3s", 0)]   // both play the board's pair and kickers: split
        [InlineData("7c 7d 7h 7s Kc", "Qh 2d", "Jh 3s", 0)]   // both play four sevens and the king: split
        public void KickersBreakTiesAsTheShowdownComparesThem(string board, string first, string second, int result)
        {
            var manager = new GameManager(6, null);
            RANK_INFO a = Rank(first, board), b = Rank(second, board);
            Assert.Equal(a.handValue, b.handValue);
            Assert.Equal(result, manager.CompareHands(a, b, true));
            Assert.Equal(result == 0 ? 0 : 3 - result, manager.CompareHands(b, a, true));
        }

        [Fact]
        public void AfterTheFlopTheDeuceFillsTheBestFive()
        {
            Assert.Equal(new[] { 14, 13, 9, 5, 2 }, Rank("Ac Kd", "9h 5s 2c").bestRanks);
        }

        [Fact]
        public void AnOmahaHandWithThreeSuitedHoleCardsMakesItsFlush()
        {
            // Two of the three hearts in the hand and three on the board: an ace-high flush.
            AlsaNor.CurrentGame = Games.Omaha;
            Assert.Equal(37, Rank("Ah Kh Qh 2c", "9h 5h 3h 8d 7c").handValue);
        }

        [Theory]
        [InlineData("Kh Ah", "Th Jh Qh 2h 3c", 1)]    // the royal flush takes three of the four board hearts
        [InlineData("5h 6h", "7h 8h 9h Th 2c", 6)]    // the ten-high run needs four board cards: the nine-high one
        [InlineData("5c 6d", "7h 8s 9c Td 2c", 50)]   // the same for a straight
        public void AnOmahaRunWithTwoHoleCardsCountsWhateverTheBoardHolds(string hole, string board, int value)
        {
            AlsaNor.CurrentGame = Games.Omaha;
            Assert.Equal(value, Rank(hole, board).handValue);
        }

        [Fact]
        public void HandingOverOneOfTwoDeucesKeepsTheOtherAndItsRank()
        {
            var hand = new HandValue();
            hand.Clear();
            hand.PlaceCard(2, 1);
            hand.PlaceCard(2, 2);
            hand.DiscardLowest(1);
            Assert.Equal(1u, hand.HasRank(2));
            // Row 0 of column 0 counts the distinct ranks held.
            Assert.Equal(1u, hand.HasRank(0));
        }

        [Fact]
        public void FourHeldCardsOfASuitLeaveNineFlushOuts()
        {
            var hand = new HandValue();
            hand.Clear();
            foreach (int rank in new[] { 2, 5, 9, 13 })
            {
                hand.PlaceCard(rank, 3);
            }
            int outs = 0;
            Assert.Equal(9.0 / 52, hand.FlushOdds(ref outs));
            Assert.Equal(9, outs);
        }

        [Fact]
        public void PocketAcesGetTheBestStartingHandValue()
        {
            // Preflop (stage 0) with six seats the expected value comes from the five-opponent table, row 0 for aces.
            double aces = Rank("Ac Ad", "", stage: 0).expectedValue;
            Assert.Equal(EVTables.fiveOpponents[0, 0], aces);
            Assert.True(aces > Rank("Ac Kd", "", stage: 0).expectedValue);
        }

        [Fact]
        public void ClearStartsTheNextHandAfresh()
        {
            // Player.StartHand clears the same evaluator every hand.
            var hand = new HandValue();
            Rank("Ac Ad", "Kh Ks 2c", hand, 0);
            RANK_INFO second = Rank("7c 2d", "", hand, 0);
            Assert.Equal(Rank("7c 2d", "", stage: 0).expectedValue, second.expectedValue);
            Assert.Equal(7, hand.GetHoleCard(0).GetRank());
            Assert.Equal(2, hand.GetHoleCard(1).GetRank());
        }

        [Fact]
        public void TheChanceOfHittingTheOutsWeighsTheCardsStillToCome()
        {
            // Player reads row outs - 1; column 0 after the flop (two to come), 1 after the turn, 2 after the river.
            double[,] chance = new HandValue().valueTable;
            Assert.Equal(0.35, chance[8, 0], 2);
            Assert.Equal(0.196, chance[8, 1], 3);
            Assert.Equal(0.165, chance[3, 0], 3);
            Assert.Equal(0.087, chance[3, 1], 3);
            Assert.Equal(0, chance[8, 2]);
        }

        [Fact]
        public void GetHoleCardGivesEachOfFourHoleCards()
        {
            // Omaha's four hole cards, read back by PokerManager.SetCardState.
            var hand = new HandValue();
            hand.Clear();
            for (int rank = 2; rank <= 5; rank++)
            {
                hand.PlaceCard(rank, 1);
            }
            Assert.Equal(new[] { 2, 3, 4, 5 }, Enumerable.Range(0, 4).Select(i => hand.GetHoleCard(i).GetRank()));
        }
    }
}
