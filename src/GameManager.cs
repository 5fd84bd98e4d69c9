/*
 * Holds the settings, seat components and poker manager for a session, and starts each hand.
 * SetupTable builds the GameTable, creates seat component slots 0 to 13 and calls LoadAssets.
 * LoadAssets fills three texture tables, reads card and layout sizes into AlsaNor statics, and
 * loads fonts and sounds. Each variant starter marks random seats with DrawLooseSeats, replaces
 * Poker with a new TexasHold built from the old one, passes seatSelection in as play styles, and
 * hands Decide a fixed GS list. Stack helpers copy chips between startingStack, savedStacks,
 * AlsaNor.playerMoney and Poker, and most of them need Poker set. SetOptions and IsRuleEnabled
 * keep the rule flags, and CompareHands ranks two hands.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.IO;
using System.Linq;

namespace AlsaNor
{
    internal class GameManager
    {
        /// <summary>
        /// Seat the deal starts from. MoveDealerSeat advances it with wrap-around to 1.
        /// SetDealerSeat sets it directly and forwards it to the shared bet, chip and deal
        /// components. Every starter passes it to Decide.
        /// </summary>
        protected int dealerSeat;
        /// <summary>
        /// Passed through Decide: each starter hands in the current value and stores what Decide
        /// returns, so one hand's result seeds the next. SetTablePosition can overwrite it between
        /// hands.
        /// </summary>
        protected int tablePosition;
        /// <summary>
        /// Copied from playerCount by the constructor and again by each GetStartingStack() call.
        /// </summary>
        protected int lastPlayerCount;
        /// <summary>
        /// Null until the first variant starter runs, and null again after StopGame(). Each starter
        /// calls Release on the previous instance before replacing it.
        /// </summary>
        internal PokerManager Poker;
        internal int handsPlayed;
        // The table phase that GameUserComponent's leave button tests; nothing sets it.
        internal int phase;
        /// <summary>
        /// Seats in play. SetupTable passes it to the GameTable, and every per-seat loop in this
        /// class runs from 0 to playerCount-1.
        /// </summary>
        private int playerCount;
        /// <summary>
        /// Plain stored amounts with getter and setter pairs below. bigBet also sizes seat 0's
        /// stack in ResetPlayers and NewGame, at bigBet*2*playerCount*10.
        /// </summary>
        private int bigBet;
        private int bigBlind;
        private int smallBet;
        private int ante;
        private int tableLimit;
        private int startingStack;
        private int difficulty;
        private int roundCount;
        private int tableTheme;
        /// <summary>
        /// Flags that IsRuleEnabled answers from directly. SetOptions ties some into groups where
        /// changing one clears its partners: the five bonus flags, the four deuces flags, the three
        /// progressive flags, mini/major/grand, wildCards3/4 and the two joker flags.
        /// </summary>
        private bool superSix;
        private bool jacksOrBetter;
        private bool fastBet5;
        private bool bonusPoker46;
        private bool bonusPoker6;
        private bool bonusPoker56;
        private bool bonusPoker34;
        private bool wildCards3;
        private bool wildCards4;
        private bool jokerDww;
        private bool jokerWild;
        private bool deucesWild;
        private bool dw200;
        private bool naturalDeucesOnly;
        private bool bonus650;
        private bool progressiveJackpot;
        private bool progressive800;
        private bool progressive1000;
        private bool bonusPoker;
        private bool bonusPoker10;
        private bool bonus75;
        private bool twoPairBonusPoker;
        private bool bonus85;
        private bool mini;
        private bool major;
        private bool grand;
        // The rules that have no field of their own, on by default where the game needs them to
        // play with sound, music, voices and blinds.
        private HashSet<RULES> rulesOn = new HashSet<RULES>
        {
            RULES.SOUNDON, RULES.MSC, RULES.SoundEffects, RULES.SoundWarnings, RULES.DEAL_SOUNDS, RULES.Rule22,
            RULES.DealerVoice, RULES.PlayerVoices, RULES.Blinds, RULES.BurnCards, RULES.GroupPlay
        };
        /// <summary>
        /// Keyed by asset file name without extension and filled by LoadCardTexture. LoadAssets
        /// then reads one fixed key from it for the card size, so that entry must load.
        /// </summary>
        protected internal Dictionary<string, Texture2D> cardTextures;
        /// <summary>
        /// Filled by LoadLayoutTexture. LoadAssets reads one fixed key from it for the layout size,
        /// so that entry must load too.
        /// </summary>
        protected internal Dictionary<string, Texture2D> layoutTextures;
        /// <summary>
        /// Filled by LoadScreenTexture with the same keying. LoadAssets reads no fixed key from it.
        /// </summary>
        protected internal Dictionary<string, Texture2D> screenTextures;
        /// <summary>
        /// Shared by every instance. DrawLooseSeats replaces it with a freshly seeded generator on
        /// each call.
        /// </summary>
        private static Random random;

        /// <summary>
        /// The setter is protected, and this class passes the value to GameTable without assigning
        /// it. It therefore holds whatever a subclass set, or Vector2.Zero.
        /// </summary>
        public Vector2 TableCenter { get; protected set; }

        public string bsc { get; protected set; }

        /// <summary>
        /// Created by SetupTable and then added to Game.Components. Null before SetupTable runs.
        /// </summary>
        public GameTable Table { get; protected set; }

        internal SpriteFont bse { get; set; }

        /// <summary>
        /// Like bse and bsg, set only by LoadAssets() from content, and null until then.
        /// </summary>
        internal SpriteFont regularFont { get; set; }

        internal SpriteFont bsg { get; set; }

        /// <summary>
        /// Set by the constructor. It supplies Content for every load and Components for the table.
        /// </summary>
        internal Game Game { get; set; }

        /// <summary>
        /// Fifteen slots per kind, but SetupTable and PlaceSeatComponents only touch indices 0 to
        /// 13, so slot 14 stays null. Slot 12 of dealComponents is also handed to each TexasHold by
        /// the starters.
        /// </summary>
        internal GameChipComponent[] chipComponents = new GameChipComponent[15];
        internal GameDealComponent[] dealComponents = new GameDealComponent[15];
        internal GameBetComponent[] betComponents = new GameBetComponent[15];
        internal GamePlayerComponent[] playerComponents = new GamePlayerComponent[15];
        /// <summary>
        /// Per-seat stack snapshot. SaveGame fills it from Poker and RestoreGame writes it back.
        /// ResetPlayers, NewGame and RestorePlayerMoney overwrite it from startingStack or
        /// AlsaNor.playerMoney.
        /// </summary>
        internal int[] savedStacks = new int[6];
        /// <summary>
        /// One 0 or 1 flag per index. DrawLooseSeats writes it for indices below its seatCount, and
        /// the starters pass each entry to Poker.SetPlayStyle.
        /// </summary>
        private int[] seatSelection = new int[12];

        /// <summary>
        /// lastPlayerCount and playerCount start equal. The texture tables are empty until LoadAssets() runs.
        /// </summary>
        internal GameManager(int numPlayers, Game _game)
        {
            this.Game = _game;
            this.lastPlayerCount = (this.playerCount = numPlayers);
            // Methods that call Poker without a null check, such as MoveDealerSeat, SaveGame,
            // RestoreGame and NewGame, throw NullReferenceException until a starter has run.
            this.Poker = null;
            this.dealerSeat = 0;
            this.tablePosition = 0;
            this.cardTextures = new Dictionary<string, Texture2D>();
            this.layoutTextures = new Dictionary<string, Texture2D>();
            this.screenTextures = new Dictionary<string, Texture2D>();
        }

        /// <summary>
        /// A failed load, or a key that is already present, is logged rather than thrown. That
        /// entry is then absent from cardTextures. The asset path is prefixed here, unlike in
        /// LoadLayoutTexture and LoadScreenTexture.
        /// </summary>
        internal void LoadCardTexture(string folder, string key)
        {
            try
            {
                // Content.Load runs before Add. On a duplicate key the texture is still loaded,
                // then Add throws ArgumentException and the first entry for that key stays.
                this.cardTextures.Add(key, this.Game.Content.Load<Texture2D>(string.Format(v.bpr(6284), v.bpr(6303) + folder, key)));
            }
            catch (Exception)
            {
                // Every exception is caught, so a missing card asset only surfaces later, when
                // LoadAssets indexes its fixed card key.
                Trace.WriteLine(EventLevel.Error, v.bpr(6310) + key);
            }
        }

        /// <summary>
        /// Same as LoadCardTexture, but fills layoutTextures and takes the path without a prefix.
        /// </summary>
        internal void LoadLayoutTexture(string folder, string key)
        {
            try
            {
                // The folder goes into the format string unchanged. Callers must pass the full
                // content folder.
                this.layoutTextures.Add(key, this.Game.Content.Load<Texture2D>(string.Format(v.bpr(6284), folder, key)));
            }
            catch (Exception)
            {
                // The error is logged with the key only. Execution continues with the next file in
                // LoadAssets.
                Trace.WriteLine(EventLevel.Error, v.bpr(6340) + key);
            }
        }

        /// <summary>
        /// Same as LoadLayoutTexture, but fills screenTextures. The log line includes the folder as well as the key.
        /// </summary>
        internal void LoadScreenTexture(string folder, string key)
        {
            try
            {
                // Same pattern as the layout loader: Load first, then Add, with either failure
                // caught below.
                this.screenTextures.Add(key, this.Game.Content.Load<Texture2D>(string.Format(v.bpr(6284), folder, key)));
            }
            catch (Exception)
            {
                // Logging the folder as well tells apart failures from different screen folders
                // that share a file name.
                Trace.WriteLine(EventLevel.Error, v.bpr(6370) + folder + v.bpr(6925) + key);
            }
        }

        /// <summary>
        /// Builds the table from the whole viewport when AlsaNor.FullScreen is set, otherwise from
        /// AlsaNor.ScreenBounds. It then creates the seat components and loads the art.
        /// </summary>
        internal void SetupTable()
        {
            if (AlsaNor.FullScreen)
            {
                // Full screen uses the graphics device viewport bounds, so the table spans the
                // whole drawing area rather than the stored window bounds.
                Viewport viewport = AlsaNor.screenManager.GraphicsDevice.Viewport;
                this.Table = new GameTable(viewport.Bounds, this.TableCenter, this.playerCount, v.bpr(6923), AlsaNor.screenManager.Game);
            }
            else
            {
                this.Table = new GameTable(AlsaNor.ScreenBounds, this.TableCenter, this.playerCount, v.bpr(6923), AlsaNor.screenManager.Game);
            }
            // In XNA, drawable components draw in ascending DrawOrder. -10000 places the table
            // beneath components with the default or a higher order.
            this.Table.DrawOrder = -10000;
            // Creates slots 0 to 13 of all four arrays. They are not added to Game.Components
            // here. AttachSeatComponents hands them to Poker, and PlaceSeatComponents positions
            // them.
            for (int i = 0; i <= 13; i++)
            {
                this.playerComponents[i] = new GamePlayerComponent(this.Game);
                this.dealComponents[i] = new GameDealComponent(this.Game);
                this.chipComponents[i] = new GameChipComponent(this.Game);
                this.betComponents[i] = new GameBetComponent(this.Game);
            }
            // LoadAssets throws KeyNotFoundException if a fixed card or layout key failed to load.
            // In that case the table is never added to the components.
            this.LoadAssets();
            // Added after LoadAssets(): once the game is initialized, adding the table runs its
            // LoadContent at once, and that reads the textures LoadAssets() loads.
            this.Game.Components.Add(this.Table);
        }

        internal void LoadAssets()
        {
            // Lists the file names in one asset folder. Each name that passes the extension filter
            // is loaded under its name without extension, so the dictionary key matches the
            // content name.
            string[] array = Game.Activity.Assets.List(v.bpr(6935));
            // The filter uses Contains, not equality, so any extension that includes the filter
            // text passes. Path.GetExtension keeps the leading dot.
            foreach (string path in array.Where(f => Path.GetExtension(f).Contains(v.bpr(6644))))
            {
                // The folder passed for loading is a separate string from the one listed above,
                // and LoadCardTexture adds its own prefix to it.
                this.LoadCardTexture(v.bpr(6952), Path.GetFileNameWithoutExtension(path));
            }
            string[] array2 = Game.Activity.Assets.List(v.bpr(6960));
            foreach (string path2 in array2.Where(f => Path.GetExtension(f).Contains(v.bpr(6644))))
            {
                // Layout files are loaded from their own folder string, with no prefix added by
                // the loader.
                this.LoadLayoutTexture(v.bpr(6989), Path.GetFileNameWithoutExtension(path2));
            }
            string[] array3 = Game.Activity.Assets.List(v.bpr(6999));
            foreach (string path3 in array3.Where(f => Path.GetExtension(f).Contains(v.bpr(6644))))
            {
                // Screen textures load last of the three groups. None of the fixed lookups below
                // depend on them.
                this.LoadScreenTexture(v.bpr(7013), Path.GetFileNameWithoutExtension(path3));
            }
            // A key that failed to load throws KeyNotFoundException here.
            AlsaNor.cardWidth = this.cardTextures[v.bpr(7008)].Width;
            AlsaNor.cardHeight = this.cardTextures[v.bpr(7008)].Height;
            AlsaNor.dg = this.layoutTextures[v.bpr(7043)].Width;
            AlsaNor.dh = this.layoutTextures[v.bpr(7043)].Height;
            // Fonts are loaded outside any try block, so a missing font throws out of LoadAssets
            // and SetupTable, unlike the texture loaders.
            this.regularFont = this.Game.Content.Load<SpriteFont>(string.Format(v.bpr(7053)));
            this.bse = this.Game.Content.Load<SpriteFont>(string.Format(v.bpr(7016)));
            this.bsg = this.Game.Content.Load<SpriteFont>(string.Format(v.bpr(7076)));
            // Sounds load once for each LoadAssets call, after every texture and font.
            AudioManager.LoadAllSounds();
        }

        protected void iq()
        {
        }

        /// <summary>
        /// Starts Texas Hold'em with its state sequence. Unlike the other variant starters, it also
        /// clears AlsaNor.GeneralTips. The repeated entries in the sequence are kept as they are, because
        /// the manager is given the array in this order.
        /// </summary>
        internal void StartNewHand()
        {
            // Order of the list: table positions, shuffle, betting controls, two DEAL_FIRST_CARD
            // steps, the blind block, a three-card board step after one BURN_CARD, then two
            // single-card steps each after a BURN_CARD, and finally RESET_TURN through
            // PROMPT_WINNER.
            GS[] array = new GS[]
            {
        GS.SELECT_TABLE_POSITIONS,
        GS.SHUFFLE_CARDS,
        GS.CONTROL_BETTING,
        GS.TRANSFER_ALL_CARDS_IN1,
        GS.BET_ACTIONS,
        GS.TRANSFER_ALL_CARDS_IN2,
        GS.CONTROL_BETTING_AMOUNT,
        GS.TRANSFER_ALL_CARDS_IN3,
        GS.CONTROL_BETTING_NO_RAISE,
        GS.RESET_BETS,
        GS.DEAL_FIRST_CARD,
        GS.DEAL_FIRST_CARD,
        GS.SET_BLIND_COUNTERS,
        GS.POST_BLINDS,
        GS.BLIND_DECISIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.BURN_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DRAW_3_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.SKIP_BLIND_ANIMATIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.BURN_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DRAW_3_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.SKIP_BLIND_ANIMATIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.BURN_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DRAW_3_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.SKIP_BLIND_ANIMATIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.RESET_TURN,
        GS.ARM_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.STATE_GAME_WINNING,
        GS.STATE_GAME_TIE,
        GS.STATE_GAME_END,
        GS.SHOW_RESULTS,
        GS.PROMPT_WINNER
            };
            // Runs before the manager swap so that seatSelection is fresh when the loop below
            // reads it. With maxPicks 2, at most one seat gets marked.
            this.DrawLooseSeats(6, 2);
            // The new manager is built with a reference to the current one before the old instance
            // is called and replaced. Keep this order: build first, then call the old instance,
            // then assign Poker.
            PokerManager texasHold = new TexasHold(ref this.Poker);
            if (this.Poker != null)
            {
                this.Poker.Release();
            }
            this.Poker = texasHold;
            // seatSelection holds 12 entries, so this loop indexes up to playerCount*2-1, which is
            // at most 11. playerCount must therefore stay at 6 or below. savedStacks, which also has 6
            // entries, sets the same limit.
            for (int j = 0; j < this.playerCount * 2; j++)
            {
                // This class never writes entries 6 to 11 of seatSelection, so for j of 6 or more
                // the play style passed is 0.
                this.Poker.SetPlayStyle(j, this.seatSelection[j]);
            }
            AlsaNor.GeneralTips.Clear();
            AlsaNor.er = false;
            AlsaNor.es = false;
            ((TexasHold)this.Poker).AttachDealComponents(100, AlsaNor.gameDealComponent, this.dealComponents[12]);
            // The variant, the state sequence, dealerSeat and the current tablePosition are passed
            // in, and the returned value becomes the new tablePosition.
            this.tablePosition = this.Poker.Decide(Games.TexasHoldem, array, this.dealerSeat, this.tablePosition);
        }

        /// <summary>
        /// Starts a second Texas Hold'em sequence. It differs from StartNewHand() in its GS list and does not
        /// clear AlsaNor.GeneralTips.
        /// </summary>
        internal void StartHandWithoutBlinds()
        {
            // Matches StartNewHand's list except that SET_BLIND_COUNTERS, POST_BLINDS and
            // BLIND_DECISIONS are absent. Instead, the block after the two hole-card steps starts
            // with DRAW_3_BLIND_VALUE_TEXT_INSIDE_POT and SKIP_BLIND_ANIMATIONS.
            GS[] array = new GS[]
            {
        GS.SELECT_TABLE_POSITIONS,
        GS.SHUFFLE_CARDS,
        GS.CONTROL_BETTING,
        GS.TRANSFER_ALL_CARDS_IN1,
        GS.BET_ACTIONS,
        GS.TRANSFER_ALL_CARDS_IN2,
        GS.CONTROL_BETTING_AMOUNT,
        GS.TRANSFER_ALL_CARDS_IN3,
        GS.CONTROL_BETTING_NO_RAISE,
        GS.RESET_BETS,
        GS.DEAL_FIRST_CARD,
        GS.DEAL_FIRST_CARD,
        GS.DRAW_3_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.SKIP_BLIND_ANIMATIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.BURN_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DRAW_3_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.SKIP_BLIND_ANIMATIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.BURN_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DRAW_3_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.SKIP_BLIND_ANIMATIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.BURN_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DRAW_3_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.SKIP_BLIND_ANIMATIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.RESET_TURN,
        GS.ARM_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.STATE_GAME_WINNING,
        GS.STATE_GAME_TIE,
        GS.STATE_GAME_END,
        GS.SHOW_RESULTS,
        GS.PROMPT_WINNER
            };
            this.DrawLooseSeats(6, 2);
            // Same swap as in StartNewHand: construct from the old reference, release the old
            // instance, then assign.
            PokerManager texasHold = new TexasHold(ref this.Poker);
            if (this.Poker != null)
            {
                this.Poker.Release();
            }
            this.Poker = texasHold;
            // Same bounds as in StartNewHand. seatSelection must hold at least playerCount*2
            // entries.
            for (int j = 0; j < this.playerCount * 2; j++)
            {
                this.Poker.SetPlayStyle(j, this.seatSelection[j]);
            }
            AlsaNor.es = false;
            AlsaNor.er = false;
            ((TexasHold)this.Poker).AttachDealComponents(100, AlsaNor.gameDealComponent, this.dealComponents[12]);
            // Passes Games.TexasHoldem, as StartNewHand does, so the two differ only in their GS
            // lists and in GeneralTips.
            this.tablePosition = this.Poker.Decide(Games.TexasHoldem, array, this.dealerSeat, this.tablePosition);
        }

        /// <summary>
        /// Starts an Omaha hand. The list matches StartNewHand's except for four DEAL_FIRST_CARD
        /// steps instead of two, and a WAIT_FOR_USER_SETUP, WAIT_FOR_USER pair between
        /// ARM_BLIND_VALUE_TEXT_INSIDE_POT and STATE_GAME_WINNING. It builds a TexasHold like every
        /// other starter and passes Games.Omaha to Decide.
        /// </summary>
        internal void StartOmahaHand()
        {
            GS[] array = new GS[]
            {
        GS.SELECT_TABLE_POSITIONS,
        GS.SHUFFLE_CARDS,
        GS.CONTROL_BETTING,
        GS.TRANSFER_ALL_CARDS_IN1,
        GS.BET_ACTIONS,
        GS.TRANSFER_ALL_CARDS_IN2,
        GS.CONTROL_BETTING_AMOUNT,
        GS.TRANSFER_ALL_CARDS_IN3,
        GS.CONTROL_BETTING_NO_RAISE,
        GS.RESET_BETS,
        GS.DEAL_FIRST_CARD,
        GS.DEAL_FIRST_CARD,
        GS.DEAL_FIRST_CARD,
        GS.DEAL_FIRST_CARD,
        GS.SET_BLIND_COUNTERS,
        GS.POST_BLINDS,
        GS.BLIND_DECISIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.BURN_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DRAW_3_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.SKIP_BLIND_ANIMATIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.BURN_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DRAW_3_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.SKIP_BLIND_ANIMATIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.BURN_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DRAW_3_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.SKIP_BLIND_ANIMATIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.RESET_TURN,
        GS.ARM_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.WAIT_FOR_USER_SETUP,
        GS.WAIT_FOR_USER,
        GS.STATE_GAME_WINNING,
        GS.STATE_GAME_TIE,
        GS.STATE_GAME_END,
        GS.SHOW_RESULTS,
        GS.PROMPT_WINNER
            };
            // Called with (6, 2) as in every starter, whatever playerCount is.
            this.DrawLooseSeats(6, 2);
            PokerManager texasHold = new TexasHold(ref this.Poker);
            if (this.Poker != null)
            {
                this.Poker.Release();
            }
            this.Poker = texasHold;
            for (int j = 0; j < this.playerCount * 2; j++)
            {
                this.Poker.SetPlayStyle(j, this.seatSelection[j]);
            }
            AlsaNor.es = false;
            AlsaNor.er = false;
            ((TexasHold)this.Poker).AttachDealComponents(100, AlsaNor.gameDealComponent, this.dealComponents[12]);
            // The returned position replaces tablePosition, just as in the Hold'em starters.
            this.tablePosition = this.Poker.Decide(Games.Omaha, array, this.dealerSeat, this.tablePosition);
        }

        /// <summary>
        /// Starts a five-card draw hand. It uses four DEAL_FIRST_CARD steps and the blind block,
        /// but the board comes as five single BURN_CARD, DEALER_DRAW_TABLE_CARD, SHOW_TABLE_CARD
        /// rounds, each followed by the betting block, with no wait pair. It builds a TexasHold and
        /// passes Games.FiveCardDraw to Decide.
        /// </summary>
        internal void StartFiveCardDrawHand()
        {
            GS[] array = new GS[]
            {
        GS.SELECT_TABLE_POSITIONS,
        GS.SHUFFLE_CARDS,
        GS.CONTROL_BETTING,
        GS.TRANSFER_ALL_CARDS_IN1,
        GS.BET_ACTIONS,
        GS.TRANSFER_ALL_CARDS_IN2,
        GS.CONTROL_BETTING_AMOUNT,
        GS.TRANSFER_ALL_CARDS_IN3,
        GS.CONTROL_BETTING_NO_RAISE,
        GS.RESET_BETS,
        GS.DEAL_FIRST_CARD,
        GS.DEAL_FIRST_CARD,
        GS.DEAL_FIRST_CARD,
        GS.DEAL_FIRST_CARD,
        GS.SET_BLIND_COUNTERS,
        GS.POST_BLINDS,
        GS.BLIND_DECISIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.BURN_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DRAW_3_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.SKIP_BLIND_ANIMATIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.BURN_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DRAW_3_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.SKIP_BLIND_ANIMATIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.BURN_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DRAW_3_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.SKIP_BLIND_ANIMATIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.BURN_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DRAW_3_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.SKIP_BLIND_ANIMATIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.BURN_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DRAW_3_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.SKIP_BLIND_ANIMATIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.RESET_TURN,
        GS.ARM_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.STATE_GAME_WINNING,
        GS.STATE_GAME_TIE,
        GS.STATE_GAME_END,
        GS.SHOW_RESULTS,
        GS.PROMPT_WINNER
            };
            this.DrawLooseSeats(6, 2);
            PokerManager texasHold = new TexasHold(ref this.Poker);
            if (this.Poker != null)
            {
                this.Poker.Release();
            }
            this.Poker = texasHold;
            // Marks from DrawLooseSeats become play style 1 for their index, and every other index
            // gets 0.
            for (int j = 0; j < this.playerCount * 2; j++)
            {
                this.Poker.SetPlayStyle(j, this.seatSelection[j]);
            }
            AlsaNor.es = false;
            AlsaNor.er = false;
            ((TexasHold)this.Poker).AttachDealComponents(100, AlsaNor.gameDealComponent, this.dealComponents[12]);
            // Games.FiveCardDraw is the only thing besides the GS list that tells Decide which
            // variant this is.
            this.tablePosition = this.Poker.Decide(Games.FiveCardDraw, array, this.dealerSeat, this.tablePosition);
        }

        /// <summary>
        /// Starts an Omaha hi-lo hand. The list has three DEAL_FIRST_CARD steps, and its
        /// WAIT_FOR_USER_SETUP, WAIT_FOR_USER pair sits right after the blind block, before the
        /// first BURN_CARD. It builds a TexasHold and passes Games.OmahaHiLo to Decide.
        /// </summary>
        internal void StartOmahaHiLoHand()
        {
            GS[] array = new GS[]
            {
        GS.SELECT_TABLE_POSITIONS,
        GS.SHUFFLE_CARDS,
        GS.CONTROL_BETTING,
        GS.TRANSFER_ALL_CARDS_IN1,
        GS.BET_ACTIONS,
        GS.TRANSFER_ALL_CARDS_IN2,
        GS.CONTROL_BETTING_AMOUNT,
        GS.TRANSFER_ALL_CARDS_IN3,
        GS.CONTROL_BETTING_NO_RAISE,
        GS.RESET_BETS,
        GS.DEAL_FIRST_CARD,
        GS.DEAL_FIRST_CARD,
        GS.DEAL_FIRST_CARD,
        GS.SET_BLIND_COUNTERS,
        GS.POST_BLINDS,
        GS.BLIND_DECISIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.WAIT_FOR_USER_SETUP,
        GS.WAIT_FOR_USER,
        GS.BURN_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DRAW_3_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.SKIP_BLIND_ANIMATIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.BURN_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DRAW_3_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.SKIP_BLIND_ANIMATIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.BURN_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DRAW_3_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.SKIP_BLIND_ANIMATIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.RESET_TURN,
        GS.ARM_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.STATE_GAME_WINNING,
        GS.STATE_GAME_TIE,
        GS.STATE_GAME_END,
        GS.SHOW_RESULTS,
        GS.PROMPT_WINNER
            };
            this.DrawLooseSeats(6, 2);
            // The new TexasHold receives the old manager by ref before Release is called on it.
            PokerManager texasHold = new TexasHold(ref this.Poker);
            if (this.Poker != null)
            {
                this.Poker.Release();
            }
            this.Poker = texasHold;
            for (int j = 0; j < this.playerCount * 2; j++)
            {
                this.Poker.SetPlayStyle(j, this.seatSelection[j]);
            }
            AlsaNor.es = false;
            AlsaNor.er = false;
            ((TexasHold)this.Poker).AttachDealComponents(100, AlsaNor.gameDealComponent, this.dealComponents[12]);
            // The stored tablePosition is the one the next starter will pass in.
            this.tablePosition = this.Poker.Decide(Games.OmahaHiLo, array, this.dealerSeat, this.tablePosition);
        }

        /// <summary>
        /// Starts a Pineapple hand. The list has three DEAL_FIRST_CARD steps, and its wait pair
        /// comes after the three-card board block, before the BURN_CARD for the fourth card. It
        /// builds a TexasHold and passes Games.Pineapple to Decide.
        /// </summary>
        internal void StartPineappleHand()
        {
            GS[] array = new GS[]
            {
        GS.SELECT_TABLE_POSITIONS,
        GS.SHUFFLE_CARDS,
        GS.CONTROL_BETTING,
        GS.TRANSFER_ALL_CARDS_IN1,
        GS.BET_ACTIONS,
        GS.TRANSFER_ALL_CARDS_IN2,
        GS.CONTROL_BETTING_AMOUNT,
        GS.TRANSFER_ALL_CARDS_IN3,
        GS.CONTROL_BETTING_NO_RAISE,
        GS.RESET_BETS,
        GS.DEAL_FIRST_CARD,
        GS.DEAL_FIRST_CARD,
        GS.DEAL_FIRST_CARD,
        GS.SET_BLIND_COUNTERS,
        GS.POST_BLINDS,
        GS.BLIND_DECISIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.BURN_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DRAW_3_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.SKIP_BLIND_ANIMATIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.WAIT_FOR_USER_SETUP,
        GS.WAIT_FOR_USER,
        GS.BURN_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DRAW_3_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.SKIP_BLIND_ANIMATIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.BURN_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DRAW_3_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.SKIP_BLIND_ANIMATIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.RESET_TURN,
        GS.ARM_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.STATE_GAME_WINNING,
        GS.STATE_GAME_TIE,
        GS.STATE_GAME_END,
        GS.SHOW_RESULTS,
        GS.PROMPT_WINNER
            };
            this.DrawLooseSeats(6, 2);
            PokerManager texasHold = new TexasHold(ref this.Poker);
            if (this.Poker != null)
            {
                this.Poker.Release();
            }
            this.Poker = texasHold;
            // Index j runs to playerCount*2-1, reading two seatSelection entries per seat.
            for (int j = 0; j < this.playerCount * 2; j++)
            {
                this.Poker.SetPlayStyle(j, this.seatSelection[j]);
            }
            AlsaNor.es = false;
            AlsaNor.er = false;
            ((TexasHold)this.Poker).AttachDealComponents(100, AlsaNor.gameDealComponent, this.dealComponents[12]);
            // Same call shape as every other starter; only the Games value and the GS list change.
            this.tablePosition = this.Poker.Decide(Games.Pineapple, array, this.dealerSeat, this.tablePosition);
        }

        /// <summary>
        /// Starts a Crazy Pineapple hand. The list matches Pineapple's except that the wait pair
        /// moves to after ARM_BLIND_VALUE_TEXT_INSIDE_POT, as in Omaha. It builds a TexasHold and
        /// passes Games.CrazyPineapple to Decide.
        /// </summary>
        internal void StartCrazyPineappleHand()
        {
            GS[] array = new GS[]
            {
        GS.SELECT_TABLE_POSITIONS,
        GS.SHUFFLE_CARDS,
        GS.CONTROL_BETTING,
        GS.TRANSFER_ALL_CARDS_IN1,
        GS.BET_ACTIONS,
        GS.TRANSFER_ALL_CARDS_IN2,
        GS.CONTROL_BETTING_AMOUNT,
        GS.TRANSFER_ALL_CARDS_IN3,
        GS.CONTROL_BETTING_NO_RAISE,
        GS.RESET_BETS,
        GS.DEAL_FIRST_CARD,
        GS.DEAL_FIRST_CARD,
        GS.DEAL_FIRST_CARD,
        GS.SET_BLIND_COUNTERS,
        GS.POST_BLINDS,
        GS.BLIND_DECISIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.BURN_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DRAW_3_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.SKIP_BLIND_ANIMATIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.BURN_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DRAW_3_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.SKIP_BLIND_ANIMATIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.BURN_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DRAW_3_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.SKIP_BLIND_ANIMATIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.RESET_TURN,
        GS.ARM_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.WAIT_FOR_USER_SETUP,
        GS.WAIT_FOR_USER,
        GS.STATE_GAME_WINNING,
        GS.STATE_GAME_TIE,
        GS.STATE_GAME_END,
        GS.SHOW_RESULTS,
        GS.PROMPT_WINNER
            };
            this.DrawLooseSeats(6, 2);
            PokerManager texasHold = new TexasHold(ref this.Poker);
            if (this.Poker != null)
            {
                this.Poker.Release();
            }
            this.Poker = texasHold;
            for (int j = 0; j < this.playerCount * 2; j++)
            {
                this.Poker.SetPlayStyle(j, this.seatSelection[j]);
            }
            AlsaNor.es = false;
            AlsaNor.er = false;
            ((TexasHold)this.Poker).AttachDealComponents(100, AlsaNor.gameDealComponent, this.dealComponents[12]);
            // Decide sees the wait pair only at the end of the list, after the board is complete.
            this.tablePosition = this.Poker.Decide(Games.CrazyPineapple, array, this.dealerSeat, this.tablePosition);
        }

        /// <summary>
        /// Starts a seven-card stud hand. The list is StartNewHand's with three DEAL_FIRST_CARD
        /// steps instead of two and no wait pair. It builds a TexasHold and passes
        /// Games.SevenCardStud to Decide.
        /// </summary>
        internal void StartSevenCardStudHand()
        {
            GS[] array = new GS[]
            {
        GS.SELECT_TABLE_POSITIONS,
        GS.SHUFFLE_CARDS,
        GS.CONTROL_BETTING,
        GS.TRANSFER_ALL_CARDS_IN1,
        GS.BET_ACTIONS,
        GS.TRANSFER_ALL_CARDS_IN2,
        GS.CONTROL_BETTING_AMOUNT,
        GS.TRANSFER_ALL_CARDS_IN3,
        GS.CONTROL_BETTING_NO_RAISE,
        GS.RESET_BETS,
        GS.DEAL_FIRST_CARD,
        GS.DEAL_FIRST_CARD,
        GS.DEAL_FIRST_CARD,
        GS.SET_BLIND_COUNTERS,
        GS.POST_BLINDS,
        GS.BLIND_DECISIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.BURN_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DRAW_3_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.SKIP_BLIND_ANIMATIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.BURN_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DRAW_3_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.SKIP_BLIND_ANIMATIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.BURN_CARD,
        GS.DEALER_DRAW_TABLE_CARD,
        GS.SHOW_TABLE_CARD,
        GS.DRAW_3_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.SKIP_BLIND_ANIMATIONS,
        GS.DEALER_GIVE_DEFAULT_BLIND_VALUES,
        GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.HIDE_BASIC_GRAPHICS_COMPONENT,
        GS.RESET_TURN,
        GS.ARM_BLIND_VALUE_TEXT_INSIDE_POT,
        GS.STATE_GAME_WINNING,
        GS.STATE_GAME_TIE,
        GS.STATE_GAME_END,
        GS.SHOW_RESULTS,
        GS.PROMPT_WINNER
            };
            this.DrawLooseSeats(6, 2);
            PokerManager texasHold = new TexasHold(ref this.Poker);
            if (this.Poker != null)
            {
                this.Poker.Release();
            }
            this.Poker = texasHold;
            for (int j = 0; j < this.playerCount * 2; j++)
            {
                this.Poker.SetPlayStyle(j, this.seatSelection[j]);
            }
            AlsaNor.es = false;
            AlsaNor.er = false;
            ((TexasHold)this.Poker).AttachDealComponents(100, AlsaNor.gameDealComponent, this.dealComponents[12]);
            // As with every starter, the cast to TexasHold above relies on Poker having just been
            // assigned a TexasHold.
            this.tablePosition = this.Poker.Decide(Games.SevenCardStud, array, this.dealerSeat, this.tablePosition);
        }

        /// <summary>
        /// Moves dealerSeat to the next eligible seat. Seat 0 is skipped on wrap-around, so
        /// dealerSeat cycles through 1 .. playerCount-1. A seat is eligible when its stack is at least
        /// ante and AlsaNor.ActivePlayers marks it. TexasHold calls it between hands, so the next
        /// hand is dealt from the next seat.
        /// </summary>
        internal int MoveDealerSeat()
        {
            // The loop makes at most playerCount-1 steps. If no seat qualifies, dealerSeat stays on the
            // last seat it tried. The return value is always 0.
            for (int i = 1; i < this.playerCount; i++)
            {
                // Example with playerCount 4 and dealerSeat 3: the first step gives 4, which wraps
                // to 1. If seat 1 has fewer chips than ante, the next step tries 2, and the loop
                // stops after three tries.
                this.dealerSeat++;
                if (this.dealerSeat >= this.playerCount)
                {
                    this.dealerSeat = 1;
                }
                // GetChips needs Poker set. AlsaNor.ActivePlayers must have an entry for each seat
                // from 1 to playerCount-1.
                if (this.Poker.GetChips(this.dealerSeat) >= this.ante && AlsaNor.ActivePlayers[this.dealerSeat])
                {
                    break;
                }
            }
            return 0;
        }

        internal int GetDealerSeat()
        {
            return this.dealerSeat;
        }

        /// <summary>
        /// The index is stored and forwarded unchecked. Callers must pass a seat the three shared
        /// components can handle.
        /// </summary>
        internal void SetDealerSeat(int playerIndex)
        {
            this.dealerSeat = playerIndex;
            AlsaNor.gameBetComponent.SetPlayer(this.dealerSeat);
            AlsaNor.gameChipComponent.SetDealer(this.dealerSeat);
            AlsaNor.gameDealComponent.ShiftFocus(this.dealerSeat);
        }

        internal void SetPlayerName(int seat, string name)
        {
            // Forwards to Poker and throws NullReferenceException while Poker is null.
            this.Poker.SetPlayerName(seat, name);
        }

        internal int GetDisplayedAction(int seat, string action, string amount)
        {
            // Returns whatever Poker computes for this seat, action and amount, with no change
            // made here.
            return this.Poker.GetDisplayedAction(seat, action, amount);
        }

        internal int GetAnte()
        {
            return this.ante;
        }

        /// <summary>
        /// Seats below this stack are skipped by MoveDealerSeat() when the dealer moves.
        /// </summary>
        internal void SetAnte(int ante)
        {
            this.ante = ante;
        }

        /// <summary>
        /// Flag-backed rules answer from their fields. Any other rule is looked up in rulesOn, so
        /// it reads false unless it is in the starting set or SetOptions added it.
        /// </summary>
        internal bool IsRuleEnabled(RULES rule)
        {
            switch (rule)
            {
                case RULES.BonusPoker:
                    return this.bonusPoker;
                case RULES.BonusPoker10:
                    return this.bonusPoker10;
                case RULES.Bonus75:
                    return this.bonus75;
                case RULES.TwoPairBonusPoker:
                    return this.twoPairBonusPoker;
                case RULES.Bonus85:
                    return this.bonus85;
                case RULES.ProgressiveJackpot:
                    return this.progressiveJackpot;
                case RULES.Progressive800:
                    return this.progressive800;
                case RULES.Progressive1000:
                    return this.progressive1000;
                case RULES.Mini:
                    return this.mini;
                case RULES.Major:
                    return this.major;
                case RULES.Grand:
                    return this.grand;
                case RULES.DeucesWild:
                    return this.deucesWild;
                case RULES.DW200:
                    return this.dw200;
                case RULES.NaturalDeucesOnly:
                    return this.naturalDeucesOnly;
                case RULES.Bonus650:
                    return this.bonus650;
                case RULES.WildCards3:
                    return this.wildCards3;
                case RULES.WildCards4:
                    return this.wildCards4;
                case RULES.JokerDWW:
                    return this.jokerDww;
                case RULES.JokerWild:
                    return this.jokerWild;
                case RULES.FastBet5:
                    return this.fastBet5;
                case RULES.BonusPoker56:
                    return this.bonusPoker56;
                case RULES.BonusPoker46:
                    return this.bonusPoker46;
                case RULES.BonusPoker6:
                    return this.bonusPoker6;
                case RULES.BonusPoker34:
                    return this.bonusPoker34;
                case RULES.Super6:
                    return this.superSix;
                case RULES.JacksOrBetter:
                    return this.jacksOrBetter;
                default:
                    // SetOptions ignores SingleHand and FullyLoaded without touching rulesOn, and
                    // rulesOn's initializer does not list them, so they read as false here.
                    return this.rulesOn.Contains(rule);
            }
        }

        /// <summary>
        /// Stores one rule. Rules with their own field are written there, and several groups clear
        /// their partners when one is changed. SingleHand and FullyLoaded are ignored. Any other
        /// rule is added to or removed from rulesOn.
        /// </summary>
        internal void SetOptions(RULES rule, bool value)
        {
            switch (rule)
            {
                case RULES.SingleHand:
                    return;
                case RULES.Super6:
                    this.superSix = value;
                    return;
                case RULES.JacksOrBetter:
                    this.jacksOrBetter = value;
                    return;
                case RULES.BonusPoker:
                    this.bonusPoker = value;
                    // Example: SetOptions(BonusPoker, true) ends with only bonusPoker on in this
                    // group. SetOptions(BonusPoker, false) ends with twoPairBonusPoker on and
                    // bonus85, bonus75 and bonusPoker10 unchanged.
                    this.twoPairBonusPoker = true;
                    if (this.bonusPoker)
                    {
                        this.bonus85 = this.twoPairBonusPoker = this.bonus75 = this.bonusPoker10 = false;
                    }
                    return;
                case RULES.BonusPoker10:
                    this.bonusPoker10 = value;
                    // Same pattern as BonusPoker: twoPairBonusPoker is forced on, then cleared
                    // along with the rest only when value is true.
                    this.twoPairBonusPoker = true;
                    if (this.bonusPoker10)
                    {
                        this.bonus85 = this.twoPairBonusPoker = this.bonus75 = this.bonusPoker = false;
                    }
                    return;
                case RULES.Bonus75:
                    this.bonus75 = value;
                    this.twoPairBonusPoker = true;
                    if (this.bonus75)
                    {
                        this.bonus85 = this.twoPairBonusPoker = this.bonusPoker10 = this.bonusPoker = false;
                    }
                    return;
                case RULES.TwoPairBonusPoker:
                    this.twoPairBonusPoker = value;
                    // Clears the other four whatever the value is. SetOptions(TwoPairBonusPoker,
                    // false) therefore leaves the whole group off, and GetDeckCount returns 8.
                    this.bonus85 = this.bonusPoker = this.bonus75 = this.bonusPoker10 = false;
                    return;
                case RULES.Bonus85:
                    this.bonus85 = value;
                    this.twoPairBonusPoker = true;
                    if (this.bonus85)
                    {
                        this.bonusPoker10 = this.twoPairBonusPoker = this.bonus75 = this.bonusPoker = false;
                    }
                    return;
                case RULES.ProgressiveJackpot:
                    this.progressiveJackpot = value;
                    // In the progressive trio, the chosen flag takes the value and the other two
                    // are cleared whether value is true or false.
                    this.progressive1000 = this.progressive800 = false;
                    return;
                case RULES.Progressive800:
                    this.progressive800 = value;
                    this.progressive1000 = this.progressiveJackpot = false;
                    return;
                case RULES.Progressive1000:
                    this.progressive1000 = value;
                    this.progressive800 = this.progressiveJackpot = false;
                    return;
                case RULES.Mini:
                    this.mini = value;
                    // mini, major and grand follow the same rule: at most one of them is on after
                    // any of these three calls.
                    this.major = this.grand = false;
                    return;
                case RULES.Major:
                    this.major = value;
                    this.mini = this.grand = false;
                    return;
                case RULES.Grand:
                    this.grand = value;
                    this.mini = this.major = false;
                    return;
                case RULES.DeucesWild:
                    this.deucesWild = value;
                    // DeucesWild clears the other three deuces flags whether value is true or
                    // false, unlike the three cases below.
                    this.naturalDeucesOnly = this.dw200 = this.bonus650 = false;
                    return;
                case RULES.DW200:
                    this.dw200 = value;
                    // Example: SetOptions(DW200, false) leaves dw200 false and deucesWild true.
                    // SetOptions(DW200, true) leaves only dw200 set in the deuces group.
                    this.deucesWild = true;
                    if (this.dw200)
                    {
                        this.naturalDeucesOnly = this.deucesWild = this.bonus650 = false;
                    }
                    return;
                case RULES.NaturalDeucesOnly:
                    this.naturalDeucesOnly = value;
                    // As with DW200, deucesWild is switched on first and cleared only when value
                    // is true.
                    this.deucesWild = true;
                    if (this.naturalDeucesOnly)
                    {
                        this.deucesWild = this.dw200 = this.bonus650 = false;
                    }
                    return;
                case RULES.Bonus650:
                    this.bonus650 = value;
                    // SetOptions(Bonus650, false) leaves bonus650 off and deucesWild on, without
                    // changing dw200 or naturalDeucesOnly.
                    this.deucesWild = true;
                    if (this.bonus650)
                    {
                        this.naturalDeucesOnly = this.dw200 = this.deucesWild = false;
                    }
                    return;
                case RULES.WildCards3:
                    this.wildCards3 = value;
                    // wildCards3 and wildCards4 exclude each other. Setting either one clears the
                    // other, even when value is false.
                    this.wildCards4 = false;
                    return;
                case RULES.WildCards4:
                    this.wildCards4 = value;
                    this.wildCards3 = false;
                    return;
                case RULES.JokerDWW:
                    this.jokerDww = value;
                    // The two joker flags behave the same way: the other is always cleared.
                    this.jokerWild = false;
                    return;
                case RULES.JokerWild:
                    this.jokerWild = value;
                    this.jokerDww = false;
                    return;
                case RULES.FullyLoaded:
                    return;
                case RULES.FastBet5:
                    // FastBet5 and the BonusPoker56, 46, 6 and 34 flags stand alone. Setting one
                    // touches no other flag.
                    this.fastBet5 = value;
                    return;
                case RULES.BonusPoker56:
                    this.bonusPoker56 = value;
                    return;
                case RULES.BonusPoker46:
                    this.bonusPoker46 = value;
                    return;
                case RULES.BonusPoker6:
                    this.bonusPoker6 = value;
                    return;
                case RULES.BonusPoker34:
                    this.bonusPoker34 = value;
                    return;
                default:
                    // A HashSet makes a repeated Add harmless, and Remove of an absent rule does
                    // nothing.
                    if (value)
                    {
                        this.rulesOn.Add(rule);
                    }
                    else
                    {
                        this.rulesOn.Remove(rule);
                    }
                    return;
            }
        }

        internal int GetBigBet()
        {
            return this.bigBet;
        }

        internal void SetBigBet(int bigBet)
        {
            this.bigBet = bigBet;
        }

        internal int GetBigBlind()
        {
            return this.bigBlind;
        }

        internal void SetBigBlind(int bigBlind)
        {
            this.bigBlind = bigBlind;
        }

        internal int GetSmallBet()
        {
            return this.smallBet;
        }

        internal void SetSmallBet(int smallBet)
        {
            this.smallBet = smallBet;
        }

        internal int GetTableLimit()
        {
            return this.tableLimit;
        }

        internal void SetTableLimit(int tableLimit)
        {
            this.tableLimit = tableLimit;
        }

        internal int GetTablePosition()
        {
            return this.tablePosition;
        }

        /// <summary>
        /// This writes tablePosition, the same value that is passed to and returned from each variant starter.
        /// </summary>
        internal void SetTablePosition(int position)
        {
            this.tablePosition = position;
        }

        /// <summary>
        /// Besides returning startingStack, this call resets lastPlayerCount to the current playerCount.
        /// </summary>
        internal int GetStartingStack()
        {
            this.lastPlayerCount = this.playerCount;
            return this.startingStack;
        }

        /// <summary>
        /// Resets every seat's saved stack to startingStack, then loads the live stacks. Seat 0
        /// gets bigBet*2*playerCount*10 and the others take AlsaNor.playerMoney. Example: big bet 5
        /// with 6 players gives seat 0 a stack of 600.
        /// </summary>
        internal void ResetPlayers()
        {
            for (int i = 0; i < this.playerCount; i++)
            {
                this.savedStacks[i] = this.startingStack;
            }
            // If no manager exists yet, only savedStacks is reset.
            if (this.Poker == null)
            {
                return;
            }
            for (int i = 0; i < this.playerCount; i++)
            {
                if (i == 0)
                {
                    this.Poker.SetChips(i, this.GetBigBet() * 2 * this.playerCount * 10);
                }
                else
                {
                    // Seats other than 0 take AlsaNor.playerMoney, not startingStack, so
                    // savedStacks and the live stacks can differ after this call.
                    this.Poker.SetChips(i, AlsaNor.playerMoney[i]);
                }
            }
        }

        internal int GetBankroll()
        {
            // Returns the same value as GetStartingStack but leaves lastPlayerCount untouched.
            return this.startingStack;
        }

        /// <summary>
        /// Nothing persists in this program: the settings live in these fields and the AlsaNor
        /// statics for the session, so there is nothing more to write.
        /// </summary>
        internal void SaveSettings()
        {
        }

        /// <summary>
        /// The value becomes startingStack, which ResetPlayers() and NewGame() give to each seat.
        /// </summary>
        internal void SetStartingStack(int startingStack)
        {
            this.startingStack = startingStack;
        }

        internal int numberOfPlayers()
        {
            return this.playerCount;
        }

        internal void SetNumberOfPlayers(int numPlayers)
        {
            // Only the field changes. The GameTable built in SetupTable keeps the count it was
            // given, and the per-seat loops use the new value on their next run.
            this.playerCount = numPlayers;
        }

        internal int GetProfit(int playerIndex)
        {
            // Forwards to Poker and needs it set.
            return this.Poker.GetProfit(playerIndex);
        }

        /// <summary>
        /// Restores the live stacks from the copies saved in savedStacks by SaveGame().
        /// </summary>
        internal void RestoreGame()
        {
            // Needs Poker set. If SaveGame has not run, savedStacks holds what ResetPlayers,
            // NewGame or RestorePlayerMoney last wrote, or 0.
            for (int i = 0; i < this.playerCount; i++)
            {
                this.Poker.SetChips(i, this.savedStacks[i]);
            }
        }

        /// <summary>
        /// Saves each live stack into savedStacks so that RestoreGame() can put it back later.
        /// </summary>
        internal void SaveGame()
        {
            for (int i = 0; i < this.playerCount; i++)
            {
                // GetChips is read per seat, so a later SetChips on Poker does not change the
                // saved copy.
                this.savedStacks[i] = this.Poker.GetChips(i);
            }
        }

        /// <summary>
        /// Keeps the hand's result, the pot that was won, in the game's history.
        /// </summary>
        internal void ShowResults(int pot)
        {
            // Each call appends one entry, written in the current culture's integer format.
            AlsaNor.History.Add(pot.ToString());
        }

        internal void SetDifficulty(int difficulty)
        {
            this.difficulty = difficulty;
        }

        internal void SetRoundCount(int roundCount)
        {
            this.roundCount = roundCount;
        }

        internal void SetTableTheme(int tableTheme)
        {
            this.tableTheme = tableTheme;
        }

        internal void RefreshPlayers()
        {
            // Calls Poker's own ResetPlayers, which is a different method from ResetPlayers() in
            // this class.
            this.Poker.ResetPlayers();
        }

        /// <summary>
        /// Starts a fresh session: AlsaNor.playerMoney and savedStacks are both set to startingStack. Seat 0 gets the
        /// blind-based stack, the same as in ResetPlayers(). players is read from Poker before the null check,
        /// so Poker must already be set when this runs.
        /// </summary>
        internal void NewGame()
        {
            Player[] players = this.Poker.GetPlayers();
            for (int j = 0; j < this.playerCount; j++)
            {
                // Chained assignment: savedStacks[j] gets startingStack, and that value is stored
                // in playerMoney[j]. With startingStack 500 and 6 players, all six entries of both
                // become 500.
                AlsaNor.playerMoney[j] = this.savedStacks[j] = this.startingStack;
            }
            if (this.Poker == null)
            {
                return;
            }
            for (int j = 0; j < this.playerCount; j++)
            {
                if (j == 0)
                {
                    this.Poker.SetChips(j, this.GetBigBet() * 2 * this.playerCount * 10);
                    // ShowChips is called on the first element of the array read at the start,
                    // after seat 0's stack has been set.
                    players[0].ShowChips();
                }
                else
                {
                    // Seats other than 0 get startingStack and are then passed to ClearPlayerStats one by one.
                    this.Poker.SetChips(j, this.startingStack);
                    this.Poker.ClearPlayerStats(j);
                }
            }
        }

        /// <summary>
        /// Copies AlsaNor.playerMoney into savedStacks and, when a manager exists, into the live stacks.
        /// </summary>
        internal void RestorePlayerMoney()
        {
            for (int i = 0; i < this.playerCount; i++)
            {
                // Unlike ResetPlayers, seat 0 takes playerMoney[0] here rather than the
                // bigBet-based stack.
                this.savedStacks[i] = AlsaNor.playerMoney[i];
            }
            if (this.Poker == null)
            {
                return;
            }
            for (int i = 0; i < this.playerCount; i++)
            {
                // Live stacks now equal savedStacks seat by seat.
                this.Poker.SetChips(i, AlsaNor.playerMoney[i]);
            }
        }

        /// <summary>
        /// Marks a random set of seats in seatSelection with 1. Seat 0 and seat AlsaNor.humanSeat are
        /// never marked. Nothing is marked when fewer than two seats in AlsaNor.playerActive are active.
        /// Entries below seatCount are reset to 0 first.
        /// </summary>
        internal void DrawLooseSeats(int seatCount, int maxPicks)
        {
            int activeCount = 0;
            int eligibleCount = 0;
            // The seed is the current second, 0 to 59, so there are at most 60 sequences, and two
            // calls within the same second draw the same picks.
            random = new Random(DateTime.Now.Second);
            for (int i = 0; i < seatCount; i++)
            {
                this.seatSelection[i] = 0;
                if (AlsaNor.playerActive[i])
                {
                    activeCount++;
                    // eligibleCount counts the active seats other than 0 and humanSeat. It bounds
                    // target below, so the while loop can always find enough seats.
                    if (i != 0 && i != AlsaNor.humanSeat) eligibleCount++;
                }
            }
            if (activeCount < 2)
            {
                // Returning here leaves every entry below seatCount at 0.
                return;
            }
            int upper = seatCount - 1;
            // target lies in 0 .. maxPicks-1, and no higher than the seats that can be marked, so
            // a result of 0 leaves every seat unmarked.
            int target = Math.Min(random.Next(0, maxPicks), eligibleCount);
            int picked = 0;
            while (picked < target)
            {
                // Candidate seats come from 1 .. seatCount-1, because the upper bound of
                // Random.Next is exclusive. The loop keeps drawing until target different seats
                // pass the check.
                int seat = random.Next(0, upper) + 1;
                if (this.seatSelection[seat] == 0 && AlsaNor.playerActive[seat] && seat != 0 && seat != AlsaNor.humanSeat)
                {
                    picked++;
                    // Example: seatCount 6, humanSeat 2, seats 0 to 3 active. eligibleCount is 2
                    // (seats 1 and 3). If target is 1, draws repeat until 1 or 3 comes up, and
                    // that seat is set to 1.
                    this.seatSelection[seat] = 1;
                }
            }
        }

        /// <summary>
        /// The first set flag in this order picks the count. Example: after SetOptions(Bonus75,
        /// true) it returns 4. A later SetOptions(BonusPoker, false) also turns on
        /// twoPairBonusPoker but leaves bonus75 set, so 4 is still returned, because bonus75 is
        /// checked first.
        /// </summary>
        internal int GetDeckCount()
        {
            if (this.bonusPoker)
            {
                return 1;
            }
            if (this.bonusPoker10)
            {
                return 2;
            }
            if (this.bonus75)
            {
                return 4;
            }
            if (this.twoPairBonusPoker)
            {
                return 6;
            }
            return 8;
        }

        /// <summary>
        /// Compares two ranked hands. It returns 1 when the first hand wins, 2 when the second wins
        /// and 0 for a tie. A lower handValue is the stronger class, so a hand with handValue 12 beats one with
        /// handValue 20 before any tie-break runs.
        /// </summary>
        internal int CompareHands(RANK_INFO first, RANK_INFO second, bool resolveTie)
        {
            if (first.handValue < second.handValue)
            {
                return 1;
            }
            if (first.handValue > second.handValue)
            {
                return 2;
            }
            // resolveTie is only read in the rank 101 branch. Every other branch ignores it.
            int rank = first.handValue;
            // Ranks 1 to 10 are settled by handValue alone. Equal values here always split.
            if (rank >= 1 && rank <= 10)
            {
                return 0;
            }
            // In these ranks the single value topRank decides, and a higher topRank wins. Rank 14 (four
            // jacks) is one of them, like the other ranks of four.
            if (rank >= 11 && rank <= 36)
            {
                // Example: two hands at handValue 20 with topRank 9 and 12. The second has the
                // higher topRank, so the result is 2.
                if (first.topRank > second.topRank)
                {
                    return 1;
                }
                if (first.topRank < second.topRank)
                {
                    return 2;
                }
                return 0;
            }
            if (rank >= 37 && rank <= 44)
            {
                // Starts at index 1, so bestRanks[0] never takes part in the tie-break for ranks 37 to
                // 44. Indices 1 to 4 are compared from the left, and the first difference decides.
                for (int i = 1; i < 5; i++)
                {
                    // Example: bestRanks [14,13,9,5,3] against [14,13,9,4,3] first differ at index
                    // 3, so the first hand wins and returns 1. A difference only at index 0 would
                    // return 0.
                    if (first.bestRanks[i] > second.bestRanks[i])
                    {
                        return 1;
                    }
                    if (first.bestRanks[i] < second.bestRanks[i])
                    {
                        return 2;
                    }
                }
                return 0;
            }
            if ((rank >= 55 && rank <= 67) || (rank >= 80 && rank <= 92))
            {
                for (int i = 0; i < 5; i++)
                {
                    // Kickers are the cards of the first hand that differ from its topRank. The same
                    // positions in the second hand are then compared, so both bestRanks arrays must be
                    // sorted the same way for this to be fair.
                    if (first.bestRanks[i] != first.topRank)
                    {
                        // Example at rank 60: first bestRanks [9,9,13,7,4] with topRank 9, second
                        // [9,9,13,6,5]. Indices 0 and 1 are skipped, index 2 ties at 13, and at
                        // index 3 7 beats 6, returning 1.
                        if (first.bestRanks[i] > second.bestRanks[i])
                        {
                            return 1;
                        }
                        if (first.bestRanks[i] < second.bestRanks[i])
                        {
                            return 2;
                        }
                    }
                }
                return 0;
            }
            if (rank >= 68 && rank <= 79)
            {
                // For ranks 68 to 79, topRank has already matched because handValue was equal. bottomRank is the
                // next decider, and only after that do the remaining cards, excluding both topRank and
                // bottomRank, act as kickers.
                if (first.bottomRank > second.bottomRank)
                {
                    return 1;
                }
                if (first.bottomRank < second.bottomRank)
                {
                    return 2;
                }
                for (int i = 0; i < 5; i++)
                {
                    if (first.bestRanks[i] != first.topRank && first.bestRanks[i] != first.bottomRank)
                    {
                        // Example at rank 70: both hands have topRank 10 and bottomRank 4, first
                        // bestRanks [10,10,4,4,12] and second [10,10,4,4,11]. Only index 4 is
                        // compared, and 12 beats 11, returning 1.
                        if (first.bestRanks[i] > second.bestRanks[i])
                        {
                            return 1;
                        }
                        if (first.bestRanks[i] < second.bestRanks[i])
                        {
                            return 2;
                        }
                    }
                }
                return 0;
            }
            if (rank == 101)
            {
                // Razz and Badugi treat a rank 101 match as a tie unless the caller asks for it to
                // be resolved. Otherwise the higher topRank wins, then the next of the five best cards.
                if ((AlsaNor.CurrentGame == Games.Razz || AlsaNor.CurrentGame == Games.Badugi) && !resolveTie)
                {
                    return 0;
                }
                // Outside those two games, or when resolveTie is true, topRank decides first, as
                // in ranks 11 to 36.
                if (first.topRank > second.topRank)
                {
                    return 1;
                }
                if (first.topRank < second.topRank)
                {
                    return 2;
                }
                // As in ranks 37 to 44, index 0 is skipped and indices 1 to 4 decide from the
                // left.
                for (int i = 1; i < 5; i++)
                {
                    if (first.bestRanks[i] > second.bestRanks[i])
                    {
                        return 1;
                    }
                    if (first.bestRanks[i] < second.bestRanks[i])
                    {
                        return 2;
                    }
                }
                return 0;
            }
            // Hand values not covered above, such as 45 to 54, 93 to 100 or anything above 101,
            // tie whenever their handValue matches.
            return 0;
        }

        internal void AttachSeatComponents(int playerIndex)
        {
            // Pairs each per-seat slot with its shared AlsaNor component inside Poker. Needs Poker
            // set and SetupTable run, and playerIndex from 0 to 13 so that every slot exists.
            this.Poker.AttachComponents(playerIndex, AlsaNor.gamePlayerComponent, this.playerComponents[playerIndex]);
            this.Poker.AttachComponents(playerIndex, AlsaNor.gameChipComponent, this.chipComponents[playerIndex]);
            this.Poker.AttachComponents(playerIndex, AlsaNor.gameDealComponent, this.dealComponents[playerIndex]);
            this.Poker.AttachComponents(playerIndex, AlsaNor.gameBetComponent, this.betComponents[playerIndex]);
        }

        /// <summary>
        /// Places every seat's components from the columns of AlsaNor.layoutPositions: 0-1 deal, 2-3 chip, 4-5
        /// bet, 6-7 player. Only the seat AlsaNor.humanSeat gets variant-specific offsets.
        /// </summary>
        internal void PlaceSeatComponents()
        {
            // Runs over all 14 created slots, not just playerCount seats, so layoutPositions needs
            // rows 0 to 13 with eight columns each.
            for (int i = 0; i <= 13; i++)
            {
                if (i == AlsaNor.humanSeat)
                {
                    Games game = AlsaNor.CurrentGame;
                    if (game == Games.Omaha || game == Games.OmahaHiLo || game == Games.Pineapple || game == Games.CrazyPineapple)
                    {
                        // For the multi-card variants, the deal and chip markers of the user's seat
                        // are moved left by one scaled card width plus 4 pixels. Example: with
                        // cardWidth 100 and screenScaleFactorX 0.5, the shift is 54 pixels.
                        this.dealComponents[i].SetPlace(AlsaNor.layoutPositions[i, 0] - (int)(AlsaNor.cardWidth * AlsaNor.screenScaleFactorX + 4f), AlsaNor.layoutPositions[i, 1]);
                        this.chipComponents[i].SetPlace(AlsaNor.layoutPositions[i, 2] - (int)(AlsaNor.cardWidth * AlsaNor.screenScaleFactorX + 4f), AlsaNor.layoutPositions[i, 3]);
                    }
                    else if (game == Games.Razz)
                    {
                        // Example with cardWidth 100 and screenScaleFactorX 0.5: the deal marker
                        // moves left by 100 - 22 = 78 pixels. The chip marker moves left by
                        // (int)(50 - 10) = 40 pixels and down by 20.
                        this.dealComponents[i].SetPlace(AlsaNor.layoutPositions[i, 0] - ((int)(AlsaNor.cardWidth * AlsaNor.screenScaleFactorX * 2f) - (int)(44f * AlsaNor.screenScaleFactorX)), AlsaNor.layoutPositions[i, 1]);
                        this.chipComponents[i].SetPlace(AlsaNor.layoutPositions[i, 2] - (int)(AlsaNor.cardWidth * AlsaNor.screenScaleFactorX - 10f), AlsaNor.layoutPositions[i, 3] + 20);
                    }
                    else
                    {
                        // Any other variant places the user's seat from the table alone, like
                        // every other seat.
                        this.dealComponents[i].SetPlace(AlsaNor.layoutPositions[i, 0], AlsaNor.layoutPositions[i, 1]);
                        this.chipComponents[i].SetPlace(AlsaNor.layoutPositions[i, 2], AlsaNor.layoutPositions[i, 3]);
                    }
                }
                else
                {
                    this.dealComponents[i].SetPlace(AlsaNor.layoutPositions[i, 0], AlsaNor.layoutPositions[i, 1]);
                    this.chipComponents[i].SetPlace(AlsaNor.layoutPositions[i, 2], AlsaNor.layoutPositions[i, 3]);
                }
                // Bet and player components use the same columns for every seat and every variant.
                this.betComponents[i].SetCoors(AlsaNor.layoutPositions[i, 4], AlsaNor.layoutPositions[i, 5]);
                this.playerComponents[i].Setup(AlsaNor.layoutPositions[i, 6], AlsaNor.layoutPositions[i, 7]);
            }
        }

        /// <summary>
        /// Stops the running game: the poker manager is dropped, so the gameplay screen stops
        /// updating it and RestorePlayerMoney leaves the live stacks alone (both test for a null Poker).
        /// </summary>
        internal void StopGame()
        {
            this.Poker = null;
        }

        /// <summary>
        /// The (object, EventArgs) signature matches EventHandler, so it can be attached directly
        /// to a UI event.
        /// </summary>
        internal void ReturnToMainMenu(object sender, EventArgs e)
        {
            AlsaNor.gameChipComponent.ClearPot();
            AlsaNor.gamePlayerComponent.Hide();
            AlsaNor.gameDealComponent.ClearDeal();
            AlsaNor.gameBetComponent.ClearTexts();
            AlsaNor.gameUserComponent.HidePanels();
            // Runs before the screens are removed, so the stacks in savedStacks, and in Poker when
            // it exists, are reset from AlsaNor.playerMoney first.
            this.RestorePlayerMoney();
            GameScreen[] screens = AlsaNor.screenManager.GetScreens();
            // The loop walks the array it got back, whose length does not change as screens are
            // removed.
            for (int i = 0; i < screens.Length; i++)
            {
                GameScreen screen = screens[i];
                AlsaNor.screenManager.RemoveScreen(screen);
            }
            AlsaNor.ep = false;
            AlsaNor.es = false;
            AlsaNor.isPauseScreenActive = false;
            // The background is added before the main menu, so the menu is the newer of the two
            // screens.
            AlsaNor.screenManager.AddScreen(new BackgroundScreen(), null);
            AlsaNor.screenManager.AddScreen(new MainMenuScreen(), null);
        }
    }
}
