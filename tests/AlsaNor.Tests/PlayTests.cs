using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using Xunit;

namespace AlsaNor.Tests
{
    /// <summary>
    /// Hands of Texas Hold'em from main menu entry 0, played by the AI seats through TexasHold's
    /// own step machine: the user's seat 3 is left out of the table.
    /// </summary>
    public class PlayTests
    {
        /// <summary>Starts the game and taps the main menu entry at (x, y), as the touch panel would.</summary>
        internal static AlsaNor StartFromMenu(int x, int y)
        {
            // The game manager takes its seats from the static PlayerCount when the game is
            // created: the full table, whatever an earlier test's players screen left there.
            AlsaNor.PlayerCount = 6;
            var game = GameRun.Start();
            SoundTests.Tap(x, y);
            return game;
        }

        /// <summary>The step TexasHold runs next.</summary>
        internal static GS Step()
        {
            PokerManager poker = AlsaNor.gameManager.Poker;
            var steps = (GS[])typeof(TexasHold).GetField("steps", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(poker);
            return steps[(int)typeof(TexasHold).GetField("stepIndex", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(poker)];
        }

        private static AlsaNor StartAiTable()
        {
            var game = StartFromMenu(400, 60);
            AlsaNor.ActivePlayers[AlsaNor.humanSeat] = false;
            return game;
        }

        private static void RunTo(Game game, Func<bool> done)
        {
            for (int frame = 0; frame < 1000 && !done(); frame++)
            {
                GameRun.Frames(game, 1);
            }
            Assert.True(done());
        }

        private static int[] Stacks() => Enumerable.Range(0, 6).Select(AlsaNor.gameManager.Poker.GetChips).ToArray();

        [Fact]
        public void HandsPlayFromTheBlindsToThePotAndTheDealerMovesOn()
        {
            var game = StartAiTable();
            int table = Stacks().Sum();
            var dealers = new int[3];
            for (int hand = 1; hand <= 3; hand++)
            {
                int pot = 0;
                int[] before = null;
                for (int frame = 0; frame < 1000 && AlsaNor.History.Count < hand; frame++)
                {
                    GameRun.Frames(game, 1);
                    PokerManager poker = AlsaNor.gameManager.Poker;
                    Assert.Equal(table, Stacks().Sum() + poker.GetPot());
                    if (poker.GetPot() > 0)
                    {
                        pot = poker.GetPot();
                        before = Stacks();
                    }
                    // Flop, turn and river each start with no bet owed from the round before.
                    if (Step() == GS.DRAW_3_BLIND_VALUE_TEXT_INSIDE_POT)
                    {
                        Assert.All(Enumerable.Range(0, 6).Where(seat => AlsaNor.playerActive[seat]), seat => Assert.Equal(0, poker.GetPlayers()[seat].GetRoundBet()));
                    }
                }
                Assert.Equal(hand, AlsaNor.History.Count);
                Assert.Equal(pot.ToString(), AlsaNor.History[^1]);

                // The pot went to the seats whose hand the evaluator ranks best.
                Player[] players = AlsaNor.gameManager.Poker.GetPlayers();
                int[] seats = Enumerable.Range(0, 6).Where(seat => AlsaNor.playerActive[seat]).ToArray();
                var ranks = seats.Select(seat => new RANK_INFO()).ToArray();
                for (int i = 0; i < seats.Length; i++)
                {
                    players[seats[i]].EvaluateHand(ref ranks[i], 33u, false);
                }
                int[] after = Stacks();
                int[] winners = seats.Where(seat => after[seat] > before[seat]).ToArray();
                Assert.Equal(pot, winners.Sum(seat => after[seat] - before[seat]));
                Assert.All(winners, winner => Assert.All(ranks, rank => Assert.NotEqual(2, AlsaNor.gameManager.CompareHands(ranks[Array.IndexOf(seats, winner)], rank, true))));

                dealers[hand - 1] = AlsaNor.gameManager.GetDealerSeat();
                // Play again.
                AlsaNor.DealButton.PressAction();
            }
            // The small blind (the dealer marker) moves to the next seat at the table each hand.
            Assert.Equal(new[] { 1, 2, 4 }, dealers);

            // Quit leaves for the main menu.
            AlsaNor.gameUserComponent.b_leave.PressAction();
            Assert.IsType<MainMenuScreen>(AlsaNor.screenManager.GetScreens()[^1]);
        }

        /// <summary>
        /// Texas Hold'em (main menu entry 0) and Omaha (entry 3): the user at seat 3, after the big
        /// blind at seat 2, is asked first and raises; every seat still in has matched the raise
        /// or folded when the bets are collected for the flop.
        /// </summary>
        [Theory]
        [InlineData(400, 60)]
        [InlineData(28, 188)]
        public void BeforeTheFlopTheSeatAfterTheBigBlindActsFirstAndEverySeatStillInMatchesTheRaise(int x, int y)
        {
            var game = StartFromMenu(x, y);
            Player[] players = AlsaNor.gameManager.Poker.GetPlayers();
            RunTo(game, () => players.Take(6).Any(player => player.isTurnActive));
            Assert.Equal(20, players[2].GetRoundBet());
            Assert.True(players[AlsaNor.humanSeat].isTurnActive);

            AlsaNor.RaiseButton.PressAction();
            GameRun.Frames(game, 1);
            // A raise made after the user's is called.
            RunTo(game, () =>
            {
                if (players[AlsaNor.humanSeat].isTurnActive) AlsaNor.CallButton.PressAction();
                return Step() == GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT;
            });
            int[] seats = Enumerable.Range(0, 6).Where(seat => AlsaNor.playerActive[seat]).ToArray();
            Assert.True(AlsaNor.gameManager.Poker.GetCurrentBet() > 20);
            Assert.All(seats, seat => Assert.Equal(AlsaNor.gameManager.Poker.GetCurrentBet(), players[seat].GetRoundBet()));
        }

        /// <summary>
        /// Texas Hold'em and Omaha: the big blind at seat 2 lies after seat 0 in the walk from the
        /// user at seat 3. The user calls, and the other seats hold 20 chips, so none can raise
        /// (each calls all in or folds): the big blind is still asked before the flop.
        /// </summary>
        [Theory]
        [InlineData(400, 60)]
        [InlineData(28, 188)]
        public void BeforeTheFlopTheBigBlindIsAskedWhenNoSeatRaised(int x, int y)
        {
            var game = StartFromMenu(x, y);
            PokerManager poker = AlsaNor.gameManager.Poker;
            Player[] players = poker.GetPlayers();
            foreach (int seat in new[] { 1, 4, 5 }) poker.SetChips(seat, 20);
            RunTo(game, () => players[AlsaNor.humanSeat].isTurnActive);
            AlsaNor.CallButton.PressAction();
            RunTo(game, () => players[2].isTurnActive || Step() == GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT);
            Assert.True(players[2].isTurnActive);
        }

        /// <summary>
        /// Texas Hold'em and Omaha: at the end of a hand the user folded, Deal with the hint box
        /// open closes the box and deals the next hand.
        /// </summary>
        [Theory]
        [InlineData(400, 60)]
        [InlineData(28, 188)]
        public void DealWithTheHintBoxOpenDealsTheNextHand(int x, int y)
        {
            var game = StartFromMenu(x, y);
            PokerManager poker = AlsaNor.gameManager.Poker;
            RunTo(game, () => poker.GetPlayers()[AlsaNor.humanSeat].isTurnActive);
            AlsaNor.FoldButton.PressAction();
            RunTo(game, () => Step() == GS.PROMPT_WINNER);
            AlsaNor.gameUserComponent.b_hint.PressAction();
            Assert.True(AlsaNor.DialogShowing());

            AlsaNor.DealButton.PressAction();
            RunTo(game, () => AlsaNor.gameManager.Poker != poker && AlsaNor.gameManager.Poker.GetPot() > 0);
            Assert.False(AlsaNor.DialogShowing());
        }

        [Fact]
        public void BlindsCallsRaisesAndFoldsMoveTheChipsTheRulesSay()
        {
            var game = StartAiTable();
            PokerManager poker = AlsaNor.gameManager.Poker;
            Player[] players = poker.GetPlayers();
            // Before the pre-flop round: seat 1 posted the small blind (the small bet, 10) and
            // seat 2 the big blind, which is the bet to call.
            RunTo(game, () => poker.GetCurrentBet() > 0);
            Assert.Equal(new[] { 2400, 990, 980, 1000, 1000, 1000 }, Stacks());
            Assert.Equal(30, poker.GetPot());
            Assert.Equal(20, players[4].GetAmountToCall());

            poker.Call(4, 20);
            poker.Raise(5, 40);
            Assert.Equal(new[] { 980, 960 }, new[] { poker.GetChips(4), poker.GetChips(5) });
            Assert.Equal(90, poker.GetPot());
            Assert.Equal(20, players[4].GetAmountToCall());

            poker.Fold(1);
            Assert.False(AlsaNor.playerActive[1]);
            Assert.Equal(3, poker.GetActiveCount());
        }

        [Fact]
        public void ATieSplitsThePot()
        {
            var game = StartAiTable();
            RunTo(game, () => Step() == GS.STATE_GAME_WINNING);
            PokerManager poker = AlsaNor.gameManager.Poker;
            Player[] players = poker.GetPlayers();
            // At the showdown seats 1 and 2 hold the same hand and the others are out.
            for (int seat = 0; seat < 6; seat++)
            {
                AlsaNor.playerActive[seat] = seat == 1 || seat == 2;
            }
            players[2].handValues[0] = players[1].handValues[0];
            int pot = poker.GetPot();
            int[] before = Stacks();

            GameRun.Frames(game, 1);

            Assert.Equal(0, poker.GetPot());
            Assert.Equal(pot / 2, poker.GetChips(1) - before[1]);
            Assert.Equal(pot / 2, poker.GetChips(2) - before[2]);
        }

        [Fact]
        public void WithBlindsTheDealtSeatsFaceTheBetWhateverTheBurnCardsRule()
        {
            var game = StartAiTable();
            PokerManager poker = AlsaNor.gameManager.Poker;
            Player player = poker.GetPlayers()[4];
            AlsaNor.gameManager.SetOptions(RULES.BurnCards, false);
            Assert.IsType<TexasHoldBet>(new TexasHoldDeal(ref poker, ref player).CardDealt(2, 1).CardDealt(3, 2));
            AlsaNor.gameManager.SetOptions(RULES.BurnCards, true);
            AlsaNor.gameManager.SetOptions(RULES.Blinds, false);
            Assert.IsType<TexasHoldOpen>(new TexasHoldDeal(ref poker, ref player).CardDealt(2, 1).CardDealt(3, 2));
        }

        /// <summary>Without blinds each seat in the hand (1 to 5) antes 5 before the deal.</summary>
        [Fact]
        public void WithoutBlindsEverySeatInTheHandPaysTheAnte()
        {
            var game = StartFromMenu(400, 60);
            AlsaNor.gameManager.SetOptions(RULES.Blinds, false);
            PokerManager poker = AlsaNor.gameManager.Poker;
            RunTo(game, () => poker.GetPot() > 0);
            Assert.Equal(new[] { 995, 995, 995, 995, 995 }, Stacks().Skip(1));
            Assert.Equal(25, poker.GetPot());
        }

        /// <summary>
        /// The draw of the seats that play loose ends when no seat but seat 0 and the user's is
        /// in: the draws span more than three clock seconds, so a draw of one seat comes up.
        /// </summary>
        [Fact]
        public void TheLooseSeatsDrawEndsWhenNoSeatCanBeDrawn()
        {
            GameRun.Start();
            for (int seat = 0; seat < 6; seat++)
            {
                AlsaNor.playerActive[seat] = seat == 0 || seat == AlsaNor.humanSeat;
            }
            var draws = Task.Run(() =>
            {
                for (DateTime end = DateTime.Now.AddSeconds(3.5); DateTime.Now < end;) AlsaNor.gameManager.DrawLooseSeats(6, 2);
            });
            Assert.True(SpinWait.SpinUntil(() => draws.IsCompleted, TimeSpan.FromSeconds(10)));
        }

        [Fact]
        public void ABustTableWaitsForTheAnswerAndYesStartsOverWithTheStartingStacks()
        {
            var game = StartAiTable();
            PokerManager poker = AlsaNor.gameManager.Poker;
            // The user's stack cannot cover the small blind: the game-over dialog asks.
            poker.SetChips(AlsaNor.humanSeat, 5);
            GameRun.Frames(game, 10);
            Assert.True(AlsaNor.DialogShowing());
            Assert.Equal(0, poker.GetPot());

            AlsaNor.CloseDialog(true);
            RunTo(game, () => poker.GetPot() > 0);
            Assert.Equal(1000, poker.GetChips(AlsaNor.humanSeat));
            Assert.Equal(30, poker.GetPot());
        }
    }
}
