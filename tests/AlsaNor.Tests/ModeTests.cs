using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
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

        /// <summary>
        /// At the river of an Omaha hand a tap on the centre of each of the user's four cards, as
        /// the deal drawer places and sizes it, picks that card (and a second tap lets it go); two
        /// picked cards are confirmed.
        /// </summary>
        [Fact]
        public void AtOmahasRiverATapOnEachOfTheUsersCardsPicksThatCard()
        {
            var game = PlayTests.StartFromMenu(28, 188);
            Player user = AlsaNor.gameManager.Poker.GetPlayers()[AlsaNor.humanSeat];
            for (int frame = 0; frame < 1000 && !(PlayTests.Step() == GS.WAIT_FOR_USER && AlsaNor.awaitingaction); frame++)
            {
                // The user's betting turns: call what is owed, or check.
                if (user.isTurnActive)
                {
                    (AlsaNor.CallButton.Visible ? AlsaNor.CallButton : AlsaNor.CheckButton).PressAction();
                }
                GameRun.Frames(game, 1);
            }
            Assert.Equal(GS.WAIT_FOR_USER, PlayTests.Step());
            Assert.True(AlsaNor.awaitingaction);

            PokerManager poker = AlsaNor.gameManager.Poker;
            float scale = (float)GameDealComponent.cardScales[AlsaNor.humanSeat];
            var centres = new Vector2[4];
            for (int card = 0; card < 4; card++)
            {
                int x = AlsaNor.gameManager.dealComponents[AlsaNor.humanSeat].BufferX, y = AlsaNor.gameManager.dealComponents[AlsaNor.humanSeat].BufferY;
                float rotation = 0f;
                GameDealComponent.PlaceCard(AlsaNor.humanSeat, card, ref x, ref y, ref rotation);
                int rank = 0, suit = 0, flags = 0;
                poker.GetCard(AlsaNor.humanSeat, card).GetCardProperties(ref rank, ref suit, ref flags);
                var face = AlsaNor.gameManager.cardTextures[GameDealComponent.CardTextureKey(suit, rank)];
                centres[card] = new Vector2(x + face.Width * scale / 2, y + face.Height * scale / 2);

                Tap(game, centres[card]);
                Assert.Equal(1, poker.CountFlaggedCards(AlsaNor.humanSeat));
                Assert.True((poker.GetCardFlags(AlsaNor.humanSeat, card) & 8) > 0);
                Tap(game, centres[card]);
                Assert.Equal(0, poker.CountFlaggedCards(AlsaNor.humanSeat));
            }

            Tap(game, centres[1]);
            Tap(game, centres[3]);
            AlsaNor.DealButton.PressAction();
            Assert.False(AlsaNor.awaitingaction);
        }

        /// <summary>A tap at this point, as the buttons read it from the screen manager's input.</summary>
        private static void Tap(Game game, Vector2 point)
        {
            AlsaNor.screenManager.input.Gestures.Clear();
            AlsaNor.screenManager.input.Gestures.Add(new GestureSample(GestureType.Tap, TimeSpan.Zero, point, Vector2.Zero, Vector2.Zero, Vector2.Zero));
            foreach (Button button in game.Components.OfType<Button>().Where(button => button.Enabled).ToList())
            {
                button.Update(new GameTime());
            }
        }
    }
}
