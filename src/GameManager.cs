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
        protected int ge;
        protected int gf;
        protected int gh;
        internal PokerManager gi;
        internal int gj;
        private int playerCount;
        private int smallBlind;
        private int bigBlind;
        private int betLimit;
        private int minimumStack;
        private int gameSpeed;
        private int startingStack;
        private int difficulty;
        private int roundCount;
        private int tableTheme;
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
        protected internal Dictionary<string, Texture2D> hw;
        protected internal Dictionary<string, Texture2D> hx;
        protected internal Dictionary<string, Texture2D> hy;
        private static Random random;

        public Vector2 bsb { get; protected set; }

        public string bsc { get; protected set; }

        public GameTable bsd { get; protected set; }

        internal SpriteFont bse { get; set; }

        internal SpriteFont bsf { get; set; }

        internal SpriteFont bsg { get; set; }

        internal Game bsh { get; set; }

        internal GameChipComponent[] ga = new GameChipComponent[15];
        internal GameDealComponent[] gb = new GameDealComponent[15];
        internal GameBetComponent[] gc = new GameBetComponent[15];
        internal GamePlayerComponent[] gd = new GamePlayerComponent[15];
        internal int[] gg = new int[6];
        private int[] seatSelection = new int[12];

        /// <summary>
        /// gh and playerCount start equal. The texture tables are empty until ip() runs.
        /// </summary>
        internal GameManager(int numPlayers, Game _game)
        {
            this.bsh = _game;
            this.gh = (this.playerCount = numPlayers);
            this.gi = null;
            this.ge = 0;
            this.gf = 0;
            this.hw = new Dictionary<string, Texture2D>();
            this.hx = new Dictionary<string, Texture2D>();
            this.hy = new Dictionary<string, Texture2D>();
        }

        /// <summary>
        /// A failed load, or a key that is already present, is logged rather than thrown. That
        /// entry is then absent from hw. The asset path is prefixed here, unlike in ip and iq.
        /// </summary>
        internal void io(string str, string key)
        {
            try
            {
                this.hw.Add(key, this.bsh.Content.Load<Texture2D>(string.Format(v.bpr(6284), v.bpr(6303) + str, key)));
            }
            catch (Exception)
            {
                Trace.bod(EventLevel.Error, v.bpr(6310) + key);
            }
        }

        /// <summary>
        /// Same as io, but fills hx and takes the path without a prefix.
        /// </summary>
        internal void ip(string str, string key)
        {
            try
            {
                this.hx.Add(key, this.bsh.Content.Load<Texture2D>(string.Format(v.bpr(6284), str, key)));
            }
            catch (Exception)
            {
                Trace.bod(EventLevel.Error, v.bpr(6340) + key);
            }
        }

        /// <summary>
        /// Same as ip, but fills hy. The log line includes the folder as well as the key.
        /// </summary>
        internal void iq(string str, string key)
        {
            try
            {
                this.hy.Add(key, this.bsh.Content.Load<Texture2D>(string.Format(v.bpr(6284), str, key)));
            }
            catch (Exception)
            {
                Trace.bod(EventLevel.Error, v.bpr(6370) + str + v.bpr(6925) + key);
            }
        }

        /// <summary>
        /// Builds the table from the whole viewport when AlsaNor.eb is set, otherwise from
        /// AlsaNor.fm. It then creates the seat components and loads the art.
        /// </summary>
        internal void io()
        {
            bool flag = AlsaNor.eb;
            if (flag)
            {
                Viewport viewport = AlsaNor.fe.GraphicsDevice.Viewport;
                this.bsd = new GameTable(viewport.Bounds, this.bsb, this.playerCount, v.bpr(6923), AlsaNor.fe.Game);
            }
            else
            {
                this.bsd = new GameTable(AlsaNor.fm, this.bsb, this.playerCount, v.bpr(6923), AlsaNor.fe.Game);
            }
            // A large negative DrawOrder draws the table before every other component, so it sits
            // underneath them.
            this.bsd.DrawOrder = -10000;
            this.bsh.Components.Add(this.bsd);
            // Fills slots 0 to 13. Slot 14 of each 15-entry array is never created here.
            for (int i = 0; i <= 13; i++)
            {
                this.gd[i] = new GamePlayerComponent(this.bsh);
                this.gb[i] = new GameDealComponent(this.bsh);
                this.ga[i] = new GameChipComponent(this.bsh);
                this.gc[i] = new GameBetComponent(this.bsh);
            }
            this.ip();
        }

        /// <summary>
        /// Loads every matching asset from three folders into the three texture tables, then the
        /// fonts and audio. The size lookups that follow need their keys to have loaded already.
        /// </summary>
        internal void ip()
        {
            string[] array = Game.Activity.Assets.List(v.bpr(6935));
            foreach (string path in array.Where(f => Path.GetExtension(f).Contains(v.bpr(6644))))
            {
                this.io(v.bpr(6952), Path.GetFileNameWithoutExtension(path));
            }
            string[] array2 = Game.Activity.Assets.List(v.bpr(6960));
            foreach (string path2 in array2.Where(f => Path.GetExtension(f).Contains(v.bpr(6644))))
            {
                this.ip(v.bpr(6989), Path.GetFileNameWithoutExtension(path2));
            }
            string[] array3 = Game.Activity.Assets.List(v.bpr(6999));
            foreach (string path3 in array3.Where(f => Path.GetExtension(f).Contains(v.bpr(6644))))
            {
                this.iq(v.bpr(7013), Path.GetFileNameWithoutExtension(path3));
            }
            // These read the texture tables of AlsaNor.fd, not of this instance. A key that failed
            // to load throws KeyNotFoundException here.
            AlsaNor.de = AlsaNor.fd.hw[v.bpr(7008)].Width;
            AlsaNor.df = AlsaNor.fd.hw[v.bpr(7008)].Height;
            AlsaNor.dg = AlsaNor.fd.hx[v.bpr(7043)].Width;
            AlsaNor.dh = AlsaNor.fd.hx[v.bpr(7043)].Height;
            this.bsf = this.bsh.Content.Load<SpriteFont>(string.Format(v.bpr(7053)));
            this.bse = this.bsh.Content.Load<SpriteFont>(string.Format(v.bpr(7016)));
            this.bsg = this.bsh.Content.Load<SpriteFont>(string.Format(v.bpr(7076)));
            AudioManager.ay();
        }

        protected void iq()
        {
        }

        /// <summary>
        /// Starts Texas Hold'em with its state sequence. Unlike the other variant starters, it also
        /// clears AlsaNor.dt. The repeated entries in the sequence are kept as they are, because
        /// the manager is given the array in this order.
        /// </summary>
        internal void ir()
        {
            GS[] array = new GS[]
            {
        GS.Poker,
        GS.PokerHoleCards,
        GS.PokerToDraw,
        GS.PokerFlop,
        GS.PokerTurn,
        GS.PokerRiver,
        GS.PokerDeal,
        GS.PokerBet,
        GS.PokerPlayers,
        GS.PokerBetOver,
        GS.PokerWait,
        GS.PokerWait,
        GS.PokerShowdown,
        GS.PokerComplete,
        GS.PokerRank,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerRank4,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerDrawCards2,
        GS.PokerDrawCards3,
        GS.PokerDrawCards4,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerRank4,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerDrawCards2,
        GS.PokerDrawCards3,
        GS.PokerDrawCards4,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerRank4,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerDrawCards2,
        GS.PokerDrawCards3,
        GS.PokerDrawCards4,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerPlayIntro,
        GS.PokerPlayIntro2,
        GS.PokerReady,
        GS.PokerReady2,
        GS.PokerReady3,
        GS.PokerReady4,
        GS.PokerShowdown2
            };
            this.io(6, 2);
            // The new manager is built with a reference to the current one before the old instance
            // is called and replaced. Keep this order: build first, then call the old instance,
            // then assign gi.
            PokerManager texasHold = new TexasHold(ref this.gi);
            bool flag = this.gi != null;
            if (flag)
            {
                this.gi.__n1f773efd55f4a7c6092e8291();
            }
            this.gi = texasHold;
            // seatSelection holds 12 entries, so this loop indexes up to playerCount*2-1, which is
            // at most 11. playerCount must therefore stay at 6 or below. gg, which also has 6
            // entries, sets the same limit.
            for (int j = 0; j < this.playerCount * 2; j++)
            {
                this.gi.__nb29a9fc739a4e8993db3a3bd(j, this.seatSelection[j]);
            }
            AlsaNor.dt.Clear();
            AlsaNor.er = false;
            AlsaNor.es = false;
            ((TexasHold)this.gi).ms(100, AlsaNor.cd, this.gb[12]);
            // The variant, the state sequence, the dealer seat ge and the current gf are passed
            // in, and the returned value becomes the new gf.
            this.gf = this.gi.__ne2e31b1d987f9a3de785b7c9(Games.TexasHoldem, array, this.ge, this.gf);
        }

        /// <summary>
        /// Starts a second Texas Hold'em sequence. It differs from ir() in its GS list and does not
        /// clear AlsaNor.dt.
        /// </summary>
        internal void it()
        {
            GS[] array = new GS[]
            {
        GS.Poker,
        GS.PokerHoleCards,
        GS.PokerToDraw,
        GS.PokerFlop,
        GS.PokerTurn,
        GS.PokerRiver,
        GS.PokerDeal,
        GS.PokerBet,
        GS.PokerPlayers,
        GS.PokerBetOver,
        GS.PokerWait,
        GS.PokerWait,
        GS.PokerDrawCards2,
        GS.PokerDrawCards3,
        GS.PokerDrawCards4,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerRank4,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerDrawCards2,
        GS.PokerDrawCards3,
        GS.PokerDrawCards4,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerRank4,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerDrawCards2,
        GS.PokerDrawCards3,
        GS.PokerDrawCards4,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerRank4,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerDrawCards2,
        GS.PokerDrawCards3,
        GS.PokerDrawCards4,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerPlayIntro,
        GS.PokerPlayIntro2,
        GS.PokerReady,
        GS.PokerReady2,
        GS.PokerReady3,
        GS.PokerReady4,
        GS.PokerShowdown2
            };
            this.io(6, 2);
            PokerManager texasHold = new TexasHold(ref this.gi);
            bool flag = this.gi != null;
            if (flag)
            {
                this.gi.__n1f773efd55f4a7c6092e8291();
            }
            this.gi = texasHold;
            for (int j = 0; j < this.playerCount * 2; j++)
            {
                this.gi.__nb29a9fc739a4e8993db3a3bd(j, this.seatSelection[j]);
            }
            AlsaNor.es = false;
            AlsaNor.er = false;
            ((TexasHold)this.gi).ms(100, AlsaNor.cd, this.gb[12]);
            this.gf = this.gi.__ne2e31b1d987f9a3de785b7c9(Games.TexasHoldem, array, this.ge, this.gf);
        }

        /// <summary>
        /// Starts Omaha. The setup is the same as the other starters; only the GS sequence and the
        /// Games value passed at the end differ.
        /// </summary>
        internal void iu()
        {
            GS[] array = new GS[]
            {
        GS.Poker,
        GS.PokerHoleCards,
        GS.PokerToDraw,
        GS.PokerFlop,
        GS.PokerTurn,
        GS.PokerRiver,
        GS.PokerDeal,
        GS.PokerBet,
        GS.PokerPlayers,
        GS.PokerBetOver,
        GS.PokerWait,
        GS.PokerWait,
        GS.PokerWait,
        GS.PokerWait,
        GS.PokerShowdown,
        GS.PokerComplete,
        GS.PokerRank,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerRank4,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerDrawCards2,
        GS.PokerDrawCards3,
        GS.PokerDrawCards4,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerRank4,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerDrawCards2,
        GS.PokerDrawCards3,
        GS.PokerDrawCards4,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerRank4,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerDrawCards2,
        GS.PokerDrawCards3,
        GS.PokerDrawCards4,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerPlayIntro,
        GS.PokerPlayIntro2,
        GS.PokerDrawCards5,
        GS.PokerWait2,
        GS.PokerReady,
        GS.PokerReady2,
        GS.PokerReady3,
        GS.PokerReady4,
        GS.PokerShowdown2
            };
            this.io(6, 2);
            PokerManager texasHold = new TexasHold(ref this.gi);
            bool flag = this.gi != null;
            if (flag)
            {
                this.gi.__n1f773efd55f4a7c6092e8291();
            }
            this.gi = texasHold;
            for (int j = 0; j < this.playerCount * 2; j++)
            {
                this.gi.__nb29a9fc739a4e8993db3a3bd(j, this.seatSelection[j]);
            }
            AlsaNor.es = false;
            AlsaNor.er = false;
            ((TexasHold)this.gi).ms(100, AlsaNor.cd, this.gb[12]);
            this.gf = this.gi.__ne2e31b1d987f9a3de785b7c9(Games.Omaha, array, this.ge, this.gf);
        }

        /// <summary>
        /// Starts Five Card Draw with its longer sequence of draw and rank states.
        /// </summary>
        internal void iv()
        {
            GS[] array = new GS[]
            {
        GS.Poker,
        GS.PokerHoleCards,
        GS.PokerToDraw,
        GS.PokerFlop,
        GS.PokerTurn,
        GS.PokerRiver,
        GS.PokerDeal,
        GS.PokerBet,
        GS.PokerPlayers,
        GS.PokerBetOver,
        GS.PokerWait,
        GS.PokerWait,
        GS.PokerWait,
        GS.PokerWait,
        GS.PokerShowdown,
        GS.PokerComplete,
        GS.PokerRank,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerRank4,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerDrawCards2,
        GS.PokerDrawCards3,
        GS.PokerDrawCards4,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerRank4,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerDrawCards2,
        GS.PokerDrawCards3,
        GS.PokerDrawCards4,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerRank4,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerDrawCards2,
        GS.PokerDrawCards3,
        GS.PokerDrawCards4,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerRank4,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerDrawCards2,
        GS.PokerDrawCards3,
        GS.PokerDrawCards4,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerRank4,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerDrawCards2,
        GS.PokerDrawCards3,
        GS.PokerDrawCards4,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerPlayIntro,
        GS.PokerPlayIntro2,
        GS.PokerReady,
        GS.PokerReady2,
        GS.PokerReady3,
        GS.PokerReady4,
        GS.PokerShowdown2
            };
            this.io(6, 2);
            PokerManager texasHold = new TexasHold(ref this.gi);
            bool flag = this.gi != null;
            if (flag)
            {
                this.gi.__n1f773efd55f4a7c6092e8291();
            }
            this.gi = texasHold;
            for (int j = 0; j < this.playerCount * 2; j++)
            {
                this.gi.__nb29a9fc739a4e8993db3a3bd(j, this.seatSelection[j]);
            }
            AlsaNor.es = false;
            AlsaNor.er = false;
            ((TexasHold)this.gi).ms(100, AlsaNor.cd, this.gb[12]);
            this.gf = this.gi.__ne2e31b1d987f9a3de785b7c9(Games.FiveCardDraw, array, this.ge, this.gf);
        }

        /// <summary>
        /// Starts Omaha Hi-Lo.
        /// </summary>
        internal void iw()
        {
            GS[] array = new GS[]
            {
        GS.Poker,
        GS.PokerHoleCards,
        GS.PokerToDraw,
        GS.PokerFlop,
        GS.PokerTurn,
        GS.PokerRiver,
        GS.PokerDeal,
        GS.PokerBet,
        GS.PokerPlayers,
        GS.PokerBetOver,
        GS.PokerWait,
        GS.PokerWait,
        GS.PokerWait,
        GS.PokerShowdown,
        GS.PokerComplete,
        GS.PokerRank,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerDrawCards5,
        GS.PokerWait2,
        GS.PokerRank4,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerDrawCards2,
        GS.PokerDrawCards3,
        GS.PokerDrawCards4,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerRank4,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerDrawCards2,
        GS.PokerDrawCards3,
        GS.PokerDrawCards4,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerRank4,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerDrawCards2,
        GS.PokerDrawCards3,
        GS.PokerDrawCards4,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerPlayIntro,
        GS.PokerPlayIntro2,
        GS.PokerReady,
        GS.PokerReady2,
        GS.PokerReady3,
        GS.PokerReady4,
        GS.PokerShowdown2
            };
            this.io(6, 2);
            PokerManager texasHold = new TexasHold(ref this.gi);
            bool flag = this.gi != null;
            if (flag)
            {
                this.gi.__n1f773efd55f4a7c6092e8291();
            }
            this.gi = texasHold;
            for (int j = 0; j < this.playerCount * 2; j++)
            {
                this.gi.__nb29a9fc739a4e8993db3a3bd(j, this.seatSelection[j]);
            }
            AlsaNor.es = false;
            AlsaNor.er = false;
            ((TexasHold)this.gi).ms(100, AlsaNor.cd, this.gb[12]);
            this.gf = this.gi.__ne2e31b1d987f9a3de785b7c9(Games.OmahaHiLo, array, this.ge, this.gf);
        }

        /// <summary>
        /// Starts Pineapple.
        /// </summary>
        internal void ix()
        {
            GS[] array = new GS[]
            {
        GS.Poker,
        GS.PokerHoleCards,
        GS.PokerToDraw,
        GS.PokerFlop,
        GS.PokerTurn,
        GS.PokerRiver,
        GS.PokerDeal,
        GS.PokerBet,
        GS.PokerPlayers,
        GS.PokerBetOver,
        GS.PokerWait,
        GS.PokerWait,
        GS.PokerWait,
        GS.PokerShowdown,
        GS.PokerComplete,
        GS.PokerRank,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerRank4,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerDrawCards2,
        GS.PokerDrawCards3,
        GS.PokerDrawCards4,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerDrawCards5,
        GS.PokerWait2,
        GS.PokerRank4,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerDrawCards2,
        GS.PokerDrawCards3,
        GS.PokerDrawCards4,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerRank4,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerDrawCards2,
        GS.PokerDrawCards3,
        GS.PokerDrawCards4,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerPlayIntro,
        GS.PokerPlayIntro2,
        GS.PokerReady,
        GS.PokerReady2,
        GS.PokerReady3,
        GS.PokerReady4,
        GS.PokerShowdown2
            };
            this.io(6, 2);
            PokerManager texasHold = new TexasHold(ref this.gi);
            bool flag = this.gi != null;
            if (flag)
            {
                this.gi.__n1f773efd55f4a7c6092e8291();
            }
            this.gi = texasHold;
            for (int j = 0; j < this.playerCount * 2; j++)
            {
                this.gi.__nb29a9fc739a4e8993db3a3bd(j, this.seatSelection[j]);
            }
            AlsaNor.es = false;
            AlsaNor.er = false;
            ((TexasHold)this.gi).ms(100, AlsaNor.cd, this.gb[12]);
            this.gf = this.gi.__ne2e31b1d987f9a3de785b7c9(Games.Pineapple, array, this.ge, this.gf);
        }

        /// <summary>
        /// Starts Crazy Pineapple.
        /// </summary>
        internal void iy()
        {
            GS[] array = new GS[]
            {
        GS.Poker,
        GS.PokerHoleCards,
        GS.PokerToDraw,
        GS.PokerFlop,
        GS.PokerTurn,
        GS.PokerRiver,
        GS.PokerDeal,
        GS.PokerBet,
        GS.PokerPlayers,
        GS.PokerBetOver,
        GS.PokerWait,
        GS.PokerWait,
        GS.PokerWait,
        GS.PokerShowdown,
        GS.PokerComplete,
        GS.PokerRank,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerRank4,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerDrawCards2,
        GS.PokerDrawCards3,
        GS.PokerDrawCards4,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerRank4,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerDrawCards2,
        GS.PokerDrawCards3,
        GS.PokerDrawCards4,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerRank4,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerDrawCards2,
        GS.PokerDrawCards3,
        GS.PokerDrawCards4,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerPlayIntro,
        GS.PokerPlayIntro2,
        GS.PokerDrawCards5,
        GS.PokerWait2,
        GS.PokerReady,
        GS.PokerReady2,
        GS.PokerReady3,
        GS.PokerReady4,
        GS.PokerShowdown2
            };
            this.io(6, 2);
            PokerManager texasHold = new TexasHold(ref this.gi);
            bool flag = this.gi != null;
            if (flag)
            {
                this.gi.__n1f773efd55f4a7c6092e8291();
            }
            this.gi = texasHold;
            for (int j = 0; j < this.playerCount * 2; j++)
            {
                this.gi.__nb29a9fc739a4e8993db3a3bd(j, this.seatSelection[j]);
            }
            AlsaNor.es = false;
            AlsaNor.er = false;
            ((TexasHold)this.gi).ms(100, AlsaNor.cd, this.gb[12]);
            this.gf = this.gi.__ne2e31b1d987f9a3de785b7c9(Games.CrazyPineapple, array, this.ge, this.gf);
        }

        /// <summary>
        /// Starts Seven Card Stud.
        /// </summary>
        internal void iz()
        {
            GS[] array = new GS[]
            {
        GS.Poker,
        GS.PokerHoleCards,
        GS.PokerToDraw,
        GS.PokerFlop,
        GS.PokerTurn,
        GS.PokerRiver,
        GS.PokerDeal,
        GS.PokerBet,
        GS.PokerPlayers,
        GS.PokerBetOver,
        GS.PokerWait,
        GS.PokerWait,
        GS.PokerWait,
        GS.PokerShowdown,
        GS.PokerComplete,
        GS.PokerRank,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerRank4,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerDrawCards2,
        GS.PokerDrawCards3,
        GS.PokerDrawCards4,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerRank4,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerDrawCards2,
        GS.PokerDrawCards3,
        GS.PokerDrawCards4,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerRank4,
        GS.PokerRank5,
        GS.PokerDrawCards,
        GS.PokerDrawCards2,
        GS.PokerDrawCards3,
        GS.PokerDrawCards4,
        GS.PokerRank2,
        GS.PokerRank3,
        GS.PokerPlayIntro,
        GS.PokerPlayIntro2,
        GS.PokerReady,
        GS.PokerReady2,
        GS.PokerReady3,
        GS.PokerReady4,
        GS.PokerShowdown2
            };
            this.io(6, 2);
            PokerManager texasHold = new TexasHold(ref this.gi);
            bool flag = this.gi != null;
            if (flag)
            {
                this.gi.__n1f773efd55f4a7c6092e8291();
            }
            this.gi = texasHold;
            for (int j = 0; j < this.playerCount * 2; j++)
            {
                this.gi.__nb29a9fc739a4e8993db3a3bd(j, this.seatSelection[j]);
            }
            AlsaNor.es = false;
            AlsaNor.er = false;
            ((TexasHold)this.gi).ms(100, AlsaNor.cd, this.gb[12]);
            this.gf = this.gi.__ne2e31b1d987f9a3de785b7c9(Games.SevenCardStud, array, this.ge, this.gf);
        }

        /// <summary>
        /// Moves the dealer seat ge to the next eligible seat. Seat 0 is skipped on wrap-around, so
        /// ge cycles through 1 .. playerCount-1. A seat is eligible when its stack is at least
        /// minimumStack and AlsaNor.ey marks it.
        /// </summary>
        internal int bvb()
        {
            // The loop makes at most playerCount-1 steps. If no seat qualifies, ge stays on the
            // last seat it tried. The return value is always 0.
            for (int i = 1; i < this.playerCount; i++)
            {
                this.ge++;
                if (this.ge >= this.playerCount)
                {
                    this.ge = 1;
                }
                if (this.gi.lr(this.ge) >= this.minimumStack && AlsaNor.ey[this.ge])
                {
                    break;
                }
            }
            return 0;
        }

        internal int bvc()
        {
            return this.ge;
        }

        /// <summary>
        /// Sets the dealer seat and passes it to the bet, chip and deal components, so the markers
        /// follow the new seat.
        /// </summary>
        internal void io(int playerIndex)
        {
            this.ge = playerIndex;
            AlsaNor.ce.bdf(this.ge);
            AlsaNor.cc.bey(this.ge);
            AlsaNor.cd.bgg(this.ge);
        }

        internal void io(int chipStack, string name)
        {
            this.gi.__neac246d156cce3167223053c(chipStack, name);
        }

        internal int io(int chipStack, string name, string key)
        {
            return this.gi.__n5bdd0438a969c7df72f0afe0(chipStack, name, key);
        }

        internal int bvd()
        {
            return this.minimumStack;
        }

        /// <summary>
        /// Seats below this stack are skipped by bvb() when the dealer moves.
        /// </summary>
        internal void ip(int minimumStack)
        {
            this.minimumStack = minimumStack;
        }

        internal bool io(RULES rule)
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
                    return false;
            }
        }

        /// <summary>
        /// Sets one table rule. Each group of related rules is kept mutually exclusive, so
        /// switching one on clears the others in its group. SingleHand and FullyLoaded are accepted
        /// but store nothing.
        /// </summary>
        internal void io(RULES rule, bool value)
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
                    // twoPairBonusPoker is the fallback for the bonus group. Switching BonusPoker
                    // off leaves twoPairBonusPoker true and the other bonus flags as they were.
                    // Switching it on clears all the others, including the fallback.
                    this.twoPairBonusPoker = true;
                    if (this.bonusPoker)
                    {
                        this.bonus85 = this.twoPairBonusPoker = this.bonus75 = this.bonusPoker10 = false;
                    }
                    return;
                case RULES.BonusPoker10:
                    this.bonusPoker10 = value;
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
                    // Choosing TwoPairBonusPoker always clears the four other bonus variants, even
                    // when value is false. In that case no bonus flag is left set.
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
                    // The three progressive flags are exclusive. The two flags that were not
                    // chosen are cleared even when the chosen one is being switched off.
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
                    // Mini, Major and Grand are exclusive in the same way as the progressive
                    // flags.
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
                    // Plain DeucesWild clears its three variants. The variants below fall back to
                    // deucesWild = true when they are switched off.
                    this.naturalDeucesOnly = this.dw200 = this.bonus650 = false;
                    return;
                case RULES.DW200:
                    this.dw200 = value;
                    // Example: io(DW200, false) leaves dw200 false and deucesWild true. io(DW200,
                    // true) leaves only dw200 set in the deuces group.
                    this.deucesWild = true;
                    if (this.dw200)
                    {
                        this.naturalDeucesOnly = this.deucesWild = this.bonus650 = false;
                    }
                    return;
                case RULES.NaturalDeucesOnly:
                    this.naturalDeucesOnly = value;
                    this.deucesWild = true;
                    if (this.naturalDeucesOnly)
                    {
                        this.deucesWild = this.dw200 = this.bonus650 = false;
                    }
                    return;
                case RULES.Bonus650:
                    this.bonus650 = value;
                    this.deucesWild = true;
                    if (this.bonus650)
                    {
                        this.naturalDeucesOnly = this.dw200 = this.deucesWild = false;
                    }
                    return;
                case RULES.WildCards3:
                    this.wildCards3 = value;
                    this.wildCards4 = false;
                    return;
                case RULES.WildCards4:
                    this.wildCards4 = value;
                    this.wildCards3 = false;
                    return;
                case RULES.JokerDWW:
                    this.jokerDww = value;
                    this.jokerWild = false;
                    return;
                case RULES.JokerWild:
                    this.jokerWild = value;
                    this.jokerDww = false;
                    return;
                case RULES.FullyLoaded:
                    return;
                case RULES.FastBet5:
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
                    return;
            }
        }

        internal int bve()
        {
            return this.smallBlind;
        }

        internal void iq(int smallValue)
        {
            this.smallBlind = smallValue;
        }

        internal int bvf()
        {
            return this.bigBlind;
        }

        internal void ir(int bigValue)
        {
            this.bigBlind = bigValue;
        }

        internal int bvg()
        {
            return this.betLimit;
        }

        internal void it(int superValue)
        {
            this.betLimit = superValue;
        }

        internal int bvh()
        {
            return this.gameSpeed;
        }

        /// <summary>
        /// Whatever the parameter is called, this value is stored as gameSpeed.
        /// </summary>
        internal void iu(int music)
        {
            this.gameSpeed = music;
        }

        internal int bvi()
        {
            return this.gf;
        }

        /// <summary>
        /// This writes gf, the same value that is passed to and returned from each variant starter.
        /// </summary>
        internal void iv(int volume)
        {
            this.gf = volume;
        }

        /// <summary>
        /// Besides returning startingStack, this call resets gh to the current playerCount.
        /// </summary>
        internal int bvj()
        {
            this.gh = this.playerCount;
            return this.startingStack;
        }

        /// <summary>
        /// Resets every seat's saved stack to startingStack, then loads the live stacks. Seat 0
        /// gets smallBlind*2*playerCount*10 and the others take AlsaNor.dq. Example: small blind 5
        /// with 6 players gives seat 0 a stack of 600.
        /// </summary>
        internal void ja()
        {
            int num = this.playerCount;
            for (int i = 0; i < num; i++)
            {
                this.gg[i] = this.startingStack;
            }
            // If no manager exists yet, only gg is reset.
            bool flag = this.gi != null;
            if (!flag)
            {
                return;
            }
            for (int i = 0; i < num; i++)
            {
                if (i == 0)
                {
                    int blind = this.bve();
                    this.gi.bvw(i, blind * 2 * num * 10);
                }
                else
                {
                    this.gi.bvw(i, AlsaNor.dq[i]);
                }
            }
        }

        internal int bvk()
        {
            return this.startingStack;
        }

        /// <summary>
        /// The value becomes startingStack, which ja() and je() give to each seat.
        /// </summary>
        internal void iw(int ante)
        {
            this.startingStack = ante;
        }

        internal int bvl()
        {
            return this.playerCount;
        }

        internal void ix(int numPlayers)
        {
            this.playerCount = numPlayers;
        }

        internal int bvm(int playerIndex)
        {
            return this.gi.lp(playerIndex);
        }

        /// <summary>
        /// Restores the live stacks from the copies saved in gg by jc().
        /// </summary>
        internal void jb()
        {
            int num = this.playerCount;
            for (int i = 0; i < num; i++)
            {
                this.gi.bvw(i, this.gg[i]);
            }
        }

        /// <summary>
        /// Saves each live stack into gg so that jb() can put it back later.
        /// </summary>
        internal void jc()
        {
            int num = this.playerCount;
            for (int i = 0; i < num; i++)
            {
                this.gg[i] = this.gi.lr(i);
            }
        }

        /// <summary>
        /// The value is stored as difficulty.
        /// </summary>
        internal void iy(int backgroundVolume)
        {
            this.difficulty = backgroundVolume;
        }

        internal void iz(int roundCount)
        {
            this.roundCount = roundCount;
        }

        /// <summary>
        /// The value is stored as tableTheme.
        /// </summary>
        internal void ja(int ctrlTypeCount)
        {
            this.tableTheme = ctrlTypeCount;
        }

        internal void jd()
        {
            this.gi.__n0f2d42860a1380dd685b84d7();
        }

        /// <summary>
        /// Starts a fresh session: AlsaNor.dq and gg are both set to startingStack. Seat 0 gets the
        /// blind-based stack, the same as in ja(). players is read from gi before the null check,
        /// so gi must already be set when this runs.
        /// </summary>
        internal void je()
        {
            int num = this.playerCount;
            Player[] players = this.gi.bvr();
            for (int j = 0; j < num; j++)
            {
                AlsaNor.dq[j] = this.gg[j] = this.startingStack;
            }
            bool flag = this.gi != null;
            if (!flag)
            {
                return;
            }
            for (int j = 0; j < num; j++)
            {
                if (j == 0)
                {
                    int blind = this.bve();
                    this.gi.bvw(j, blind * 2 * num * 10);
                    players[0].bwl();
                }
                else
                {
                    // Seats other than 0 get startingStack and are then passed to bvu one by one.
                    this.gi.bvw(j, this.startingStack);
                    this.gi.bvu(j);
                }
            }
        }

        /// <summary>
        /// Copies AlsaNor.dq into gg and, when a manager exists, into the live stacks.
        /// </summary>
        internal void jf()
        {
            int num = this.playerCount;
            for (int i = 0; i < num; i++)
            {
                this.gg[i] = AlsaNor.dq[i];
            }
            bool flag = this.gi != null;
            if (!flag)
            {
                return;
            }
            for (int i = 0; i < num; i++)
            {
                this.gi.bvw(i, AlsaNor.dq[i]);
            }
        }

        /// <summary>
        /// Marks a random set of seats in seatSelection with 1. Seat 0 and seat AlsaNor.da are
        /// never marked. Nothing is marked when fewer than two seats in AlsaNor.ez are active.
        /// Entries below seatCount are reset to 0 first.
        /// </summary>
        internal void io(int seatCount, int maxPicks)
        {
            int activeCount = 0;
            DateTime now = DateTime.Now;
            // The generator is seeded from the current second alone. Two calls made in the same
            // clock second therefore choose the same seats.
            random = new Random(now.Second);
            for (int i = 0; i < seatCount; i++)
            {
                this.seatSelection[i] = 0;
                if (AlsaNor.ez[i])
                {
                    activeCount++;
                }
            }
            if (activeCount < 2)
            {
                return;
            }
            int upper = seatCount - 1;
            // target lies in 0 .. maxPicks-1, so a result of 0 leaves every seat unmarked.
            int target = random.Next(0, maxPicks);
            int picked = 0;
            while (picked < target)
            {
                // Candidate seats come from 1 .. seatCount-2, because the upper bound of
                // Random.Next is exclusive. The loop keeps drawing until target different seats
                // pass the check.
                int seat = random.Next(0, upper) + 1;
                if (this.seatSelection[seat] == 0 && AlsaNor.ez[seat] && seat != 0 && seat != AlsaNor.da)
                {
                    picked++;
                    this.seatSelection[seat] = 1;
                }
            }
        }

        /// <summary>
        /// Maps the bonus group to a single value by priority: BonusPoker 1, BonusPoker10 2,
        /// Bonus75 4, TwoPairBonusPoker 6. Anything else gives 8, which covers both Bonus85 and no
        /// flag set.
        /// </summary>
        internal int bvn()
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
        /// and 0 for a tie. A lower aot is the stronger class, so a hand with aot 12 beats one with
        /// aot 20 before any tie-break runs.
        /// </summary>
        internal int io(RANK_INFO first, RANK_INFO second, bool resolveTie)
        {
            // In Short Deck every comparison is a tie, whatever the two ranks are.
            if (AlsaNor.cu == Games.ShortDeck)
            {
                return 0;
            }
            if (first.aot < second.aot)
            {
                return 1;
            }
            if (first.aot > second.aot)
            {
                return 2;
            }
            int rank = first.aot;
            // Ranks 1 to 10 are settled by aot alone. Equal values here always split.
            if (rank >= 1 && rank <= 10)
            {
                return 0;
            }
            // In these ranks the single value aou decides, and a higher aou wins. Rank 14 falls
            // through every range and ends as a tie.
            if ((rank >= 11 && rank <= 13) || (rank >= 15 && rank <= 36))
            {
                if (first.aou > second.aou)
                {
                    return 1;
                }
                if (first.aou < second.aou)
                {
                    return 2;
                }
                return 0;
            }
            if (rank >= 37 && rank <= 44)
            {
                // Starts at index 1, so aox[0] never takes part in the tie-break for ranks 37 to
                // 44. Indices 1 to 4 are compared from the left, and the first difference decides.
                for (int i = 1; i < 5; i++)
                {
                    if (first.aox[i] > second.aox[i])
                    {
                        return 1;
                    }
                    if (first.aox[i] < second.aox[i])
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
                    // Kickers are the cards of the first hand that differ from its aou. The same
                    // positions in the second hand are then compared, so both aox arrays must be
                    // sorted the same way for this to be fair.
                    if (first.aox[i] != first.aou)
                    {
                        if (first.aox[i] > second.aox[i])
                        {
                            return 1;
                        }
                        if (first.aox[i] < second.aox[i])
                        {
                            return 2;
                        }
                    }
                }
                return 0;
            }
            if (rank >= 68 && rank <= 79)
            {
                // For ranks 68 to 79, aou has already matched because aot was equal. aov is the
                // next decider, and only after that do the remaining cards, excluding both aou and
                // aov, act as kickers.
                if (first.aov > second.aov)
                {
                    return 1;
                }
                if (first.aov < second.aov)
                {
                    return 2;
                }
                for (int i = 0; i < 5; i++)
                {
                    if (first.aox[i] != first.aou && first.aox[i] != first.aov)
                    {
                        if (first.aox[i] > second.aox[i])
                        {
                            return 1;
                        }
                        if (first.aox[i] < second.aox[i])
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
                // be resolved. With resolveTie set, the higher aou wins.
                if ((AlsaNor.cu == Games.Razz || AlsaNor.cu == Games.Badugi) && !resolveTie)
                {
                    return 0;
                }
                if (first.aou > second.aou)
                {
                    return 1;
                }
                if (first.aou < second.aou)
                {
                    return 2;
                }
                return 0;
            }
            // Any rank outside the handled ranges, such as 45 to 54, 93 to 100 or above 101, is a
            // tie.
            return 0;
        }

        /// <summary>
        /// Attaches the four display components of one seat (player, chip, deal and bet) to the
        /// manager. The index must be below 14, because only slots 0 to 13 are created.
        /// </summary>
        internal void jb(int playerIndex)
        {
            this.gi.lo(playerIndex, AlsaNor.cg, this.gd[playerIndex]);
            this.gi.lo(playerIndex, AlsaNor.cc, this.ga[playerIndex]);
            this.gi.lo(playerIndex, AlsaNor.cd, this.gb[playerIndex]);
            this.gi.lo(playerIndex, AlsaNor.ce, this.gc[playerIndex]);
        }

        /// <summary>
        /// Places every seat's components from the columns of AlsaNor.cj: 0-1 deal, 2-3 chip, 4-5
        /// bet, 6-7 player. Only the seat AlsaNor.da gets variant-specific offsets.
        /// </summary>
        internal void jg()
        {
            for (int i = 0; i <= 13; i++)
            {
                bool flag = i == AlsaNor.da;
                if (flag)
                {
                    Games game = AlsaNor.cu;
                    if (game == Games.Omaha || game == Games.OmahaHiLo || game == Games.Pineapple || game == Games.CrazyPineapple)
                    {
                        // For the multi-card variants, the deal and chip markers of seat da are
                        // moved left by one scaled card width plus 4 pixels. Example: with de 100
                        // and fl 0.5, the shift is 54 pixels.
                        this.gb[i].bgg(AlsaNor.cj[i, 0] - (int)(AlsaNor.de * AlsaNor.fl + 4f), AlsaNor.cj[i, 1]);
                        this.ga[i].bey(AlsaNor.cj[i, 2] - (int)(AlsaNor.de * AlsaNor.fl + 4f), AlsaNor.cj[i, 3]);
                    }
                    else if (game == Games.Razz)
                    {
                        // For Razz, the deal marker shifts by two scaled card widths less 44
                        // scaled pixels. The chip marker shifts by one scaled width less 10 and
                        // moves 20 pixels down.
                        this.gb[i].bgg(AlsaNor.cj[i, 0] - ((int)(AlsaNor.de * AlsaNor.fl * 2f) - (int)(44f * AlsaNor.fl)), AlsaNor.cj[i, 1]);
                        this.ga[i].bey(AlsaNor.cj[i, 2] - (int)(AlsaNor.de * AlsaNor.fl - 10f), AlsaNor.cj[i, 3] + 20);
                    }
                    else
                    {
                        this.gb[i].bgg(AlsaNor.cj[i, 0], AlsaNor.cj[i, 1]);
                        this.ga[i].bey(AlsaNor.cj[i, 2], AlsaNor.cj[i, 3]);
                    }
                }
                else
                {
                    this.gb[i].bgg(AlsaNor.cj[i, 0], AlsaNor.cj[i, 1]);
                    this.ga[i].bey(AlsaNor.cj[i, 2], AlsaNor.cj[i, 3]);
                }
                this.gc[i].bdf(AlsaNor.cj[i, 4], AlsaNor.cj[i, 5]);
                this.gd[i].bhd(AlsaNor.cj[i, 6], AlsaNor.cj[i, 7]);
            }
        }

        /// <summary>
        /// Leaves the game for the main menu. It resets the shared components and stacks, removes
        /// every open screen, then adds the background before the menu so the menu is drawn on top.
        /// </summary>
        internal void io(object sender, EventArgs e)
        {
            AlsaNor.cc.bey();
            AlsaNor.cg.bhd();
            AlsaNor.cd.bgg();
            AlsaNor.ce.bdf();
            AlsaNor.cf.bke();
            AlsaNor.fd.jf();
            // The screen list is taken as an array before the loop, so removing screens does not
            // disturb the loop.
            GameScreen[] screens = AlsaNor.fe.bwp();
            for (int i = 0; i < screens.Length; i++)
            {
                GameScreen screen = screens[i];
                AlsaNor.fe.boc(screen);
            }
            // These flags are cleared before the menu screens are added, so the menu starts
            // without them.
            AlsaNor.ep = false;
            AlsaNor.es = false;
            AlsaNor.eo = false;
            AlsaNor.fe.boc(new BackgroundScreen(), null);
            AlsaNor.fe.boc(new MainMenuScreen(), null);
        }
    }
}
