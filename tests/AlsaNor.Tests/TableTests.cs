using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace AlsaNor.Tests
{
    /// <summary>
    /// The table on screen and the user's controls: the gameplay screen, the user's panels
    /// (GameUserComponent) and the shared drawers, with the user at seat 3.
    /// </summary>
    public class TableTests
    {
        [Theory]
        [InlineData("fold")]
        [InlineData("call")]
        [InlineData("raise")]
        public void AtTheUsersTurnTheControlsShowAndAClickReachesTheEngine(string control)
        {
            var game = StartAtTheUsersTurn();
            PokerManager poker = AlsaNor.gameManager.Poker;
            Player user = poker.GetPlayers()[AlsaNor.humanSeat];
            int owed = user.GetAmountToCall();
            int chips = user.GetChips();
            int pot = poker.GetPot();
            // First to act after the blinds, the user owes the big blind: fold, call and raise
            // show, and check does not.
            Assert.True(owed > 0);
            Assert.True(AlsaNor.FoldButton.Visible && AlsaNor.CallButton.Visible && AlsaNor.RaiseButton.Visible);
            Assert.False(AlsaNor.CheckButton.Visible);

            Button button = control == "fold" ? AlsaNor.FoldButton : control == "call" ? AlsaNor.CallButton : AlsaNor.RaiseButton;
            button.PressAction();
            GameRun.Frames(game, 1);

            int spent = chips - user.GetChips();
            Assert.False(user.isTurnActive);
            Assert.Equal(pot + spent, poker.GetPot());
            switch (control)
            {
                case "fold":
                    Assert.True(user.folded);
                    Assert.False(AlsaNor.playerActive[AlsaNor.humanSeat]);
                    break;
                case "call":
                    Assert.Equal(owed, spent);
                    break;
                case "raise":
                    // The stake is what is owed plus the raise.
                    Assert.True(spent > owed);
                    break;
            }
        }

        [Fact]
        public void EachDialogMapsItsPanelsToTheActionsTheBettingStatesApply()
        {
            var game = GameRun.Start();
            var poker = new TexasHold(AlsaNor.gameManager, AlsaNor.screenManager);
            poker.SetUserInput(AlsaNor.gameUserComponent);
            int kind = 0;

            // Owing 20: nothing is read before a click; a raise of 10 stakes 30 (kind 5).
            poker.ShowChoiceInput(10, 20, 40, 20);
            Assert.Equal(-1, poker.ReadChoiceInput(ref kind));
            AlsaNor.RaiseButton.PressAction();
            Assert.Equal(30, poker.ReadChoiceInput(ref kind));
            Assert.Equal(5, kind);

            // Owing nothing: the same panel bets its amount (kind 2), and check checks (kind 3).
            poker.ShowAmountInput(10, 20, 40);
            AlsaNor.RaiseButton.PressAction();
            Assert.Equal(10, poker.ReadAmountInput(ref kind));
            Assert.Equal(2, kind);
            poker.ShowAmountInput(10, 20, 40);
            AlsaNor.CheckButton.PressAction();
            Assert.Equal(0, poker.ReadAmountInput(ref kind));
            Assert.Equal(3, kind);
        }

        [Fact]
        public void DuringAHandTheDrawersDrawTheDealtCardsAndUnderThePauseScreenNothing()
        {
            var game = StartAtTheUsersTurn();
            try
            {
                // The user's cards face up, under the keys their faces were loaded by.
                for (int index = 0; index < 2; index++)
                {
                    int rank = 0, suit = 0, flags = 0;
                    AlsaNor.gameManager.Poker.GetCard(AlsaNor.humanSeat, index).GetCardProperties(ref rank, ref suit, ref flags);
                    Assert.True(AlsaNor.gameManager.cardTextures.ContainsKey(GameDealComponent.CardTextureKey(suit, rank)));
                }
                DrawableGameComponent[] drawers = { AlsaNor.gameChipComponent, AlsaNor.gameDealComponent, AlsaNor.gamePlayerComponent };
                Assert.All(drawers, drawer => Assert.True(SpritesDrawnBy(game, drawer) > 0));

                // The menu button opens the pause screen.
                AlsaNor.gameUserComponent.b_menu.PressAction();
                Assert.True(AlsaNor.isPauseScreenActive);
                Assert.All(drawers, drawer => Assert.Equal(0, SpritesDrawnBy(game, drawer)));
            }
            finally
            {
                // The flag is static: the next game must not start paused.
                AlsaNor.isPauseScreenActive = false;
            }
        }

        [Fact]
        public void AfterAFoldTheHintButtonOpensTheBoxWithTheTipsAndTheAdvice()
        {
            var game = StartAtTheUsersTurn();
            AlsaNor.FoldButton.PressAction();
            // Half a second for the user to reach the button while the other seats play on.
            GameRun.Frames(game, 30);
            Button hint = AlsaNor.gameUserComponent.b_hint;
            Assert.True(hint.Visible);

            hint.PressAction();
            GameRun.Frames(game, 1);
            // The box's lines: the user's hand's general tips, then the advice (a stage tip may follow).
            Assert.IsType<MessageBoxScreenYes>(AlsaNor.screenManager.GetScreens()[^1]);
            Assert.NotEmpty(AlsaNor.GeneralTips);
            Assert.Equal(AlsaNor.GeneralTips.Append(AlsaNor.adviceText), AlsaNor.DialogText.Take(AlsaNor.GeneralTips.Count + 1));
        }

        [Fact]
        public void WithPlayerTextsShownEachSeatsQuoteDrawsThoughTheShownSeatHasNone()
        {
            var game = StartAtTheUsersTurn();
            Player[] players = AlsaNor.gameManager.Poker.GetPlayers();
            int other = Enumerable.Range(0, 6).First(seat => seat != AlsaNor.humanSeat && AlsaNor.ActivePlayers[seat] && AlsaNor.playerActive[seat]);
            AlsaNor.gameBetComponent.SetPlayer(AlsaNor.humanSeat);
            AlsaNor.gameBetComponent.SetQuote(players[AlsaNor.humanSeat], AlsaNor.gameBetComponent, "");
            try
            {
                AlsaNor.showPlayerTexts = true;
                AlsaNor.gameBetComponent.SetQuote(players[other], AlsaNor.gameBetComponent, "");
                long without = SpritesDrawnBy(game, AlsaNor.gameBetComponent);
                AlsaNor.gameBetComponent.SetQuote(players[other], AlsaNor.gameBetComponent, "s1");
                Assert.True(SpritesDrawnBy(game, AlsaNor.gameBetComponent) > without);
            }
            finally
            {
                AlsaNor.showPlayerTexts = false;
            }
        }

        [Fact]
        public void TheDealDrawsEverySeatWhateverOrderTheSeatsAreAttachedIn()
        {
            var game = StartAtTheUsersTurn();
            Player[] players = AlsaNor.gameManager.Poker.GetPlayers();
            long DrawnAfter(params int[] seats)
            {
                AlsaNor.gameDealComponent.ClearDeal();
                AlsaNor.gameDealComponent.ShiftFocus(0);
                foreach (int seat in seats)
                {
                    players[seat].ShowCards();
                }
                return SpritesDrawnBy(game, AlsaNor.gameDealComponent);
            }
            // Seat 0 comes first to the empty lists; seat 3 then comes past their end.
            Assert.Equal(DrawnAfter(0, 1, 2, 3), DrawnAfter(0, 3, 1, 2));
        }

        [Fact]
        public void TheTableGivesEachSeatThePlaceItsCardsAreDealtTo()
        {
            var game = GameRun.Start();
            var table = new GameTable(new Rectangle(10, 20, 800, 480), Vector2.Zero, 6, "", game);
            Assert.Equal(6, Enumerable.Range(0, 6).Select(seat => table[seat]).Distinct().Count());
            Assert.Equal(new Vector2(10 + AlsaNor.layoutPositions[3, 0], 20 + AlsaNor.layoutPositions[3, 1]), table[3]);
        }

        [Fact]
        public void ArrangingTheActionRowAgainLeavesItWhereTheFirstCallPutIt()
        {
            var game = GameRun.Start();
            AlsaNor.CurrentGame = Games.Game15;
            // Cards wider than the placeholder art's, so the row moves from where it was made.
            AlsaNor.actionwidth += 20;
            Button first = game.Components.OfType<Button>().Single(button => button.Text == v.bpr(11542));
            int made = first.Position.X;
            AlsaNor.gameUserComponent.ArrangeCardButtons();
            int arranged = first.Position.X;
            AlsaNor.gameUserComponent.ArrangeCardButtons();
            Assert.NotEqual(made, arranged);
            Assert.Equal(arranged, first.Position.X);
        }

        /// <summary>
        /// Starts the game, takes the main menu's first entry (Texas Hold'em) and plays until the
        /// user's turn has shown its controls.
        /// </summary>
        private static AlsaNor StartAtTheUsersTurn()
        {
            var game = GameRun.Start();
            ((MainMenuScreen)AlsaNor.screenManager.GetScreens()[^1]).PlayGameMenuEntrySelected(null, EventArgs.Empty);
            for (int frame = 0; frame < 600 && !AlsaNor.gameManager.Poker.GetPlayers()[AlsaNor.humanSeat].isTurnActive; frame++)
            {
                GameRun.Frames(game, 1);
            }
            return game;
        }

        private static long SpritesDrawnBy(Game game, DrawableGameComponent drawer)
        {
            var batch = (SpriteBatch)game.Services.GetService(typeof(SpriteBatch));
            long before = game.GraphicsDevice.Metrics.SpriteCount;
            batch.Begin();
            drawer.Draw(new GameTime());
            batch.End();
            return game.GraphicsDevice.Metrics.SpriteCount - before;
        }
    }
}
