using System;
using System.Linq;
using Xunit;

namespace AlsaNor.Tests
{
    public class ModeTests
    {
        /// <summary>
        /// Each game mode's main menu entry, tapped, deals its game: the engine's variant, the
        /// hole cards it deals to each seat the mode uses (the user at seat 3 included) and the
        /// blinds (10 and 20) in the pot.
        /// </summary>
        [Theory]
        [InlineData(400, 60, (int)Games.TexasHoldem, 2, new[] { 1, 2, 3, 4, 5 })]
        [InlineData(154, 75, (int)Games.TexasHoldem, 2, new[] { 1, 2, 3, 4, 5 })]
        [InlineData(554, 75, (int)Games.TexasHoldem, 2, new[] { 1, 3 })]
        [InlineData(28, 188, (int)Games.Omaha, 4, new[] { 1, 2, 3, 4, 5 })]
        [InlineData(644, 188, (int)Games.TexasHoldem, 2, new[] { 1, 2, 3, 4, 5 })]
        [InlineData(50, 322, (int)Games.TexasHoldem, 2, new[] { 1, 2, 3, 4, 5 })]
        [InlineData(638, 322, (int)Games.TexasHoldem, 2, new[] { 1, 2, 3, 4, 5 })]
        public void EachMenuEntryDealsItsGame(int x, int y, int variant, int holeCards, int[] seats)
        {
            var game = PlayTests.StartFromMenu(x, y);
            for (int frame = 0; frame < 100 && PlayTests.Step() != GS.SET_BLIND_COUNTERS; frame++)
            {
                GameRun.Frames(game, 1);
            }
            PokerManager poker = AlsaNor.gameManager.Poker;
            Assert.Equal((Games)variant, AlsaNor.CurrentGame);
            Assert.Equal(Enumerable.Range(0, 6).Select(seat => seats.Contains(seat) ? holeCards : 0), poker.GetPlayers().Take(6).Select(player => player.GetCardCount()));
            Assert.Equal(30, poker.GetPot());
        }

        [Fact]
        public void OmahasNextHandIsOmahaToo()
        {
            var game = PlayTests.StartFromMenu(28, 188);
            // AI seats only, so no card is selected when play again is clicked.
            AlsaNor.ActivePlayers[AlsaNor.humanSeat] = false;
            for (int frame = 0; frame < 1000 && AlsaNor.History.Count == 0; frame++)
            {
                GameRun.Frames(game, 1);
            }
            PokerManager done = AlsaNor.gameManager.Poker;
            AlsaNor.DealButton.PressAction();
            for (int frame = 0; frame < 100 && (AlsaNor.gameManager.Poker == done || PlayTests.Step() != GS.SET_BLIND_COUNTERS); frame++)
            {
                GameRun.Frames(game, 1);
            }
            Assert.Equal(GS.SET_BLIND_COUNTERS, PlayTests.Step());
            Assert.All(new[] { 1, 2, 4, 5 }, seat => Assert.Equal(4, AlsaNor.gameManager.Poker.GetPlayers()[seat].GetCardCount()));
        }
    }
}
