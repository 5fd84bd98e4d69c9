/*
 * Builds and drives the human seat's on-screen controls: seven betting panels, five card-selection
 * buttons, a confirm button, and leave, hint, menu and stats buttons, all created by Prepare.
 * ShowBetDialog, ShowRaiseDialog or ShowCallDialog store the amounts and set an open flag and a
 * state number, and Draw then enables the matching panels every frame. A panel click stores a
 * choice code and marks the open dialog answered. The matching Take…Result method then hides the
 * panels, clears the flags and turns the code into a kind, passed by ref, and an amount. Card
 * buttons toggle a selection bit in the poker manager's card flags, and Confirm checks the
 * selected count before ending the wait for the player.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace AlsaNor
{
    /// <summary>
    /// The controls are Button objects added to Game.Components, not drawn by this class. Its Draw
    /// only sets their Visible, Enabled and Text each frame, and its handlers run when they raise
    /// MouseClick.
    /// </summary>
    class GameUserComponent : DrawableGameComponent
    {
        /// <summary>
        /// Created in Prepare and null until then, so HidePanels and any handler that touches them
        /// must not run before Initialize. They are internal, so other code can reach them.
        /// </summary>
        internal Button b_stats;
        internal Button b_leave;
        internal Button b_hint;
        internal Button b_menu;

        /// <summary>
        /// The game passed to the constructor; Prepare hands it to every Button it creates.
        /// </summary>
        Game game;
        /// <summary>
        /// Set in Initialize to the first InputHelper among the game's components. It stays null
        /// when there is none, and HandleMouse then returns at once.
        /// </summary>
        InputHelper input;
        /// <summary>
        /// Read once at the end of Prepare, so a later change to the rule is not seen here. Every
        /// sound this class plays is gated on it.
        /// </summary>
        bool soundOn;

        /// <summary>
        /// The card buttons' X positions as Prepare placed them. ArrangeCardButtons adds one shift
        /// to all five, so the 4-pixel gaps stay fixed wherever the row is moved.
        /// </summary>
        int cardX0;
        int cardX1;
        int cardX2;
        int cardX3;
        int cardX4;

        /// <summary>
        /// Set only through the properties below, SetValues and the constructor's zeroing; no other
        /// method in this class reads them.
        /// </summary>
        int value1;
        int value2;
        int value3;
        int value4;

        /// <summary>
        /// Maps each key string to its control: the seven betting panels, five card buttons and the
        /// confirm button, thirteen entries once Prepare has run. A lookup with any other key
        /// throws KeyNotFoundException, and a key repeated in Prepare would make Add throw.
        /// </summary>
        Dictionary<string, Button> panels = new Dictionary<string, Button>();
        Dictionary<string, Button> offscreens = new Dictionary<string, Button>();

        /// <summary>
        /// Tells Draw which dialog to build. The Show methods set 1 (raise), 3 (call), 5 (bet) or 7
        /// (the Game35 bet), and HidePanels sets 0. Draw's switch has cases only for 1, 3 and 5,
        /// and each case also checks its open flag.
        /// </summary>
        int state = 0;

        /// <summary>
        /// Set by HandleMouse while the left button or the helper's aPressed is held, and cleared
        /// as soon as neither is.
        /// </summary>
        bool pointerDown = false;
        /// <summary>
        /// A Show method sets one of these open flags, and the matching Take…Result or HidePanels
        /// clears it. While any of them is set, Draw hides the hint button. The click handlers use
        /// them to decide which answered flag to set.
        /// </summary>
        bool callDialogOpen = false;
        bool betDialogOpen = false;
        /// <summary>
        /// Set only for the forced amounts 1 and 5 in ShowBetDialog. It makes Draw drop Check and
        /// Amount3, and it lets Amount1 and Amount2 mark the bet answered.
        /// </summary>
        bool betDialogFixed = false;
        bool altBetDialogOpen = false;
        bool raiseDialogOpen = false;

        /// <summary>
        /// Internal so that code outside the class can read them. A click sets the flag of each
        /// dialog that is open at that moment, and HidePanels or the matching Take…Result clears
        /// it. A click with no dialog open sets none.
        /// </summary>
        internal bool callDialogAnswered = false;
        internal bool betDialogAnswered = false;
        internal bool altBetDialogAnswered = false;
        internal bool raiseDialogAnswered = false;

        /// <summary>
        /// The code of the last betting-panel click. Neither HidePanels nor the Take…Result methods
        /// reset it, so a Take…Result called without a fresh click decodes the previous click's
        /// code.
        /// </summary>
        int choice = 0;
        /// <summary>
        /// The amounts offered by the current dialog. Draw shows an amount panel only when its
        /// amount is above 0, so passing 0 leaves that option out.
        /// </summary>
        int amount1 = 0;
        int amount2 = 0;
        int amount3 = 0;
        /// <summary>
        /// The amount owed. ShowRaiseDialog and ShowCallDialog set it, but ShowBetDialog does not,
        /// so during a bet it keeps the last raise or call value. Draw uses it to choose between
        /// Call and Check, and the raise and call results add it to a chosen amount.
        /// </summary>
        int baseAmount = 0;

        /// <summary>
        /// Each key property makes its call again on every access. The keys are the panels
        /// dictionary keys and, for Fold, Check, Call and the card buttons, the button text as
        /// well.
        /// </summary>
        static string KeyFold { get { return v.bpr(4006); } }
        static string KeyCheck { get { return v.bpr(4012); } }
        static string KeyCall { get { return v.bpr(5493); } }
        static string KeyChoice5 { get { return v.bpr(4022); } }
        static string KeyAmount1 { get { return v.bpr(11535); } }
        static string KeyAmount2 { get { return v.bpr(11558); } }
        static string KeyAmount3 { get { return v.bpr(11536); } }
        static string KeyCard0 { get { return v.bpr(11542); } }
        static string KeyCard1 { get { return v.bpr(11547); } }
        static string KeyCard2 { get { return v.bpr(11553); } }
        static string KeyCard3 { get { return v.bpr(11525); } }
        static string KeyCard4 { get { return v.bpr(11520); } }
        static string KeyConfirm { get { return v.bpr(11541); } }

        internal int Value3
        {
            get { return value3; }
            set { value3 = value; }
        }

        internal int Value4
        {
            get { return value4; }
            set { value4 = value; }
        }

        internal int Value1
        {
            get { return value1; }
            set { value1 = value; }
        }

        internal int Value2
        {
            get { return value2; }
            set { value2 = value; }
        }

        /// <summary>
        /// Sets all four values in one call, in the order of the properties Value1 to Value4.
        /// </summary>
        internal void SetValues(int first, int second, int third, int fourth)
        {
            value1 = first;
            value2 = second;
            value3 = third;
            value4 = fourth;
        }

        /// <summary>
        /// Only stores the game and zeroes the values; no Button exists until Initialize calls
        /// Prepare.
        /// </summary>
        internal GameUserComponent(Game game)
            : base(game)
        {
            value1 = 0;
            value2 = 0;
            value3 = 0;
            value4 = 0;
            this.game = game;
        }

        /// <summary>
        /// Empties the panel dictionary before the base disposal, so any later call that indexes
        /// panels throws KeyNotFoundException.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            panels.Clear();

            base.Dispose(disposing);
        }

        /// <summary>
        /// This hides and disables every panel and side button, clears all open and answered flags,
        /// and sets state to 0, so Draw shows no dialog panels until a Show…Dialog method runs
        /// again. b_menu is hidden too, but Draw shows it again on the next in-game frame.
        /// </summary>
        internal void HidePanels()
        {
            panels[KeyCheck].Visible = false;
            panels[KeyCheck].Enabled = false;
            panels[KeyCall].Visible = false;
            panels[KeyCall].Enabled = false;
            panels[KeyAmount1].Visible = false;
            panels[KeyAmount1].Enabled = false;
            panels[KeyAmount2].Visible = false;
            panels[KeyAmount2].Enabled = false;
            panels[KeyAmount3].Visible = false;
            panels[KeyAmount3].Enabled = false;
            panels[KeyChoice5].Visible = false;
            panels[KeyChoice5].Enabled = false;
            panels[KeyFold].Visible = false;
            panels[KeyFold].Enabled = false;

            panels[KeyCard0].Visible = false;
            panels[KeyCard0].Enabled = false;
            panels[KeyCard1].Visible = false;
            panels[KeyCard1].Enabled = false;
            panels[KeyCard2].Visible = false;
            panels[KeyCard2].Enabled = false;
            panels[KeyCard3].Visible = false;
            panels[KeyCard3].Enabled = false;
            panels[KeyCard4].Visible = false;
            panels[KeyCard4].Enabled = false;
            panels[KeyConfirm].Enabled = false;
            panels[KeyConfirm].Visible = false;

            b_leave.Visible = false;
            b_leave.Enabled = false;
            b_stats.Visible = false;
            b_stats.Enabled = false;
            b_hint.Visible = false;
            b_hint.Enabled = false;

            // With these flags cleared, a panel click that arrives before the next Show call sets
            // no answered flag, though it still overwrites choice.
            altBetDialogOpen = false;
            betDialogOpen = false;
            callDialogOpen = false;
            betDialogFixed = false;
            raiseDialogOpen = false;

            altBetDialogAnswered = false;
            betDialogAnswered = false;
            callDialogAnswered = false;
            raiseDialogAnswered = false;

            b_menu.Visible = false;
            b_menu.Enabled = false;

            state = 0;
        }

        /// <summary>
        /// The input helper is looked up before Prepare, and Prepare runs before base.Initialize,
        /// so every button exists before this component's own content loading starts.
        /// </summary>
        public override void Initialize()
        {
            // Assigning the property replaces the whole set of enabled gestures, so only taps are
            // recognised from here on, whatever was enabled before.
            TouchPanel.EnabledGestures = GestureType.Tap;

            input = null;
            // Stops at the first InputHelper; any later one is ignored.
            for (int i = 0; i < Game.Components.Count; i++)
                if (Game.Components[i] is InputHelper)
                {
                    input = (InputHelper)Game.Components[i];
                    break;
                }

            Prepare();

            base.Initialize();
        }

        protected override void LoadContent()
        {
            base.LoadContent();
        }

        /// <summary>
        /// Creates every control, wires its click handler and places it from the screen bounds and
        /// scale factors. Each control is added hidden and disabled to Game.Components and, for
        /// panels and cards, to the dictionary. It must run only once per instance, since
        /// Dictionary.Add throws on a key that is already present.
        /// </summary>
        internal void Prepare()
        {
            // Parallel arrays: names[i] is the first Button argument for the panel keyed keys[i].
            // The order of keys sets both the left-to-right order and the DrawOrder of the seven
            // betting panels.
            string[] keys = { KeyCheck, KeyCall, KeyAmount1, KeyAmount2, KeyAmount3, KeyChoice5, KeyFold };
            string[] names = { v.bpr(11564), v.bpr(11564), v.bpr(11582), v.bpr(11588), v.bpr(11595), v.bpr(11615), v.bpr(11616) };

            // At scale 1 the betting panels are 112 by 45, the leave button is 230 wide, and the
            // hint, stats and menu buttons are 170 wide. The int casts truncate, so a scaled width
            // of 83.9 becomes 83.
            int offwidth = (int)(112f * AlsaNor.screenScaleFactorX);
            int offheight = (int)(45f * AlsaNor.screenScaleFactorY);
            int offwidth2 = (int)(230f * AlsaNor.screenScaleFactorX);
            int hintwidth = (int)(170f * AlsaNor.screenScaleFactorX);
            int statswidth = (int)(170f * AlsaNor.screenScaleFactorX);
            int menuwidth = (int)(170f * AlsaNor.screenScaleFactorX);

            string buttonName = v.bpr(11564);
            string frame = v.bpr(11637);

            for (int i = 0; i < keys.Length; i++)
            {
                Button offB = new Button(names[i], frame, AlsaNor.gameManager.regularFont, game);
                offB.Text = keys[i];

                // Each panel is offset by its index times offwidth along the bottom edge, so with
                // screenScaleFactorX 1 the seventh (i = 6) starts 10 + 672 px from the left.
                offB.Position = new Rectangle(AlsaNor.ScreenBounds.Left + (int)(10f * AlsaNor.screenScaleFactorX) + i * offwidth, AlsaNor.ScreenBounds.Bottom - offheight, offwidth, offheight);
                offB.Skin = AlsaNor.actionskin;

                offB.Visible = false;
                offB.Enabled = false;

                // DrawOrder runs from -251 for the first panel to -245 for the seventh. Lower
                // values draw first, so the card and confirm buttons at -1000 lie beneath all of
                // these. Only the first panel draws before the side buttons at -250.
                offB.DrawOrder = -251 + i;

                // The panel is keyed before it is registered, so the dictionary and the component
                // list hold the same object.
                panels.Add(keys[i], offB);

                Game.Components.Add(offB);
            }

            // Each betting panel gets its own handler. The handlers only record a choice and set
            // answered flags, and the game reads the result through the Take…Result methods.
            panels[KeyCheck].MouseClick += new EventHandler(Check_MouseClick);
            panels[KeyCall].MouseClick += new EventHandler(Call_MouseClick);
            panels[KeyAmount1].MouseClick += new EventHandler(Amount1_MouseClick);
            panels[KeyAmount2].MouseClick += new EventHandler(Amount2_MouseClick);
            panels[KeyAmount3].MouseClick += new EventHandler(Amount3_MouseClick);
            panels[KeyChoice5].MouseClick += new EventHandler(Choice5_MouseClick);
            panels[KeyFold].MouseClick += new EventHandler(Fold_MouseClick);

            // The same objects are also exposed through static fields, so a change made through
            // those fields, such as hiding, acts on these panels. RaiseButton is the first amount
            // panel.
            AlsaNor.FoldButton = panels[KeyFold];
            AlsaNor.CheckButton = panels[KeyCheck];
            AlsaNor.CallButton = panels[KeyCall];
            AlsaNor.RaiseButton = panels[KeyAmount1];

            // Leave sits flush with the bottom-left corner on the betting row, 230 scaled pixels
            // wide and as tall as the betting panels.
            b_leave = new Button(buttonName, frame, AlsaNor.gameManager.regularFont, game);
            b_leave.Text = v.bpr(4284);
            b_leave.Position = new Rectangle(AlsaNor.ScreenBounds.Left, AlsaNor.ScreenBounds.Bottom - offheight, offwidth2, offheight);
            b_leave.Skin = AlsaNor.menuskin;
            b_leave.Visible = false;
            b_leave.Enabled = false;

            b_leave.MouseClick += new EventHandler(Leave_MouseClick);
            b_leave.DrawOrder = -250;

            Game.Components.Add(b_leave);

            b_hint = new Button(buttonName, frame, AlsaNor.gameManager.regularFont, game);
            b_hint.Text = v.bpr(5570);
            // The hint button's 5-pixel inset is not scaled, unlike its width.
            b_hint.Position = new Rectangle(AlsaNor.ScreenBounds.Left + 5, AlsaNor.ScreenBounds.Top + 5, hintwidth, offheight);
            b_hint.Skin = AlsaNor.menuskin;
            b_hint.Visible = false;
            b_hint.Enabled = false;

            b_hint.MouseClick += new EventHandler(Hint_MouseClick);
            b_hint.DrawOrder = -250;

            Game.Components.Add(b_hint);

            b_menu = new Button(buttonName, frame, AlsaNor.gameManager.regularFont, game);
            b_menu.Text = v.bpr(11672);
            // The menu button is right-aligned 3 unscaled pixels in from the right and top edges.
            // With menuwidth 170 and a right edge at 800, its X is 627.
            b_menu.Position = new Rectangle(AlsaNor.ScreenBounds.Right - menuwidth - 3, AlsaNor.ScreenBounds.Top + 3, menuwidth, offheight);
            b_menu.Skin = AlsaNor.menuskin;
            b_menu.Visible = false;
            b_menu.Enabled = false;

            b_menu.MouseClick += new EventHandler(Menu_MouseClick);
            b_menu.DrawOrder = -250;

            Game.Components.Add(b_menu);

            b_stats = new Button(buttonName, frame, AlsaNor.gameManager.regularFont, game);
            b_stats.Text = v.bpr(11655);
            // Stats sits in the bottom-right corner, 3 pixels in from the right edge and level
            // with the leave button.
            b_stats.Position = new Rectangle(AlsaNor.ScreenBounds.Right - statswidth - 3, AlsaNor.ScreenBounds.Bottom - offheight, statswidth, offheight);
            b_stats.Skin = AlsaNor.menuskin;
            b_stats.Visible = false;
            b_stats.Enabled = false;

            b_stats.MouseClick += new EventHandler(Stats_MouseClick);
            b_stats.DrawOrder = -250;

            Game.Components.Add(b_stats);

            // From here the width and height are rescaled for the card buttons. offwidth2 keeps
            // its earlier value and is reused as the confirm button's width.
            offwidth = (int)(AlsaNor.actionwidth * AlsaNor.screenScaleFactorX);
            offheight = (int)(AlsaNor.actionheight * AlsaNor.screenScaleFactorY);

            {
                Button off = new Button(buttonName, frame, AlsaNor.gameManager.regularFont, game);
                off.Text = KeyCard0;
                // The five card buttons sit in one row with a 4-pixel gap, starting one button
                // width plus 4 left of layoutPositions[humanSeat,0]. Button n sits at
                // layoutPositions[humanSeat,0] plus (n − 1) × (width + 4).
                off.Position = new Rectangle(AlsaNor.layoutPositions[AlsaNor.humanSeat, 0] - (offwidth + 4), AlsaNor.layoutPositions[AlsaNor.humanSeat, 1], offwidth, offheight);
                off.Skin = AlsaNor.actionskin;
                off.Visible = false;
                off.Enabled = false;

                // The X values saved at creation are the base that ArrangeCardButtons shifts, so
                // the row can be moved again without the shifts piling up.
                cardX0 = off.Position.X;

                off.DrawOrder = -1000;
                panels.Add(KeyCard0, off);
                Game.Components.Add(off);
            }

            panels[KeyCard0].MouseClick += new EventHandler(Card0_MouseClick);

            {
                Button off = new Button(buttonName, frame, AlsaNor.gameManager.regularFont, game);
                off.Text = KeyCard1;
                // Worked positions with width 100 and an anchor X of 300: the five card buttons
                // start at 196, 300, 404, 508 and 612.
                off.Position = new Rectangle(AlsaNor.layoutPositions[AlsaNor.humanSeat, 0], AlsaNor.layoutPositions[AlsaNor.humanSeat, 1], offwidth, offheight);
                off.Skin = AlsaNor.actionskin;
                off.Visible = false;
                off.Enabled = false;

                cardX1 = off.Position.X;

                off.DrawOrder = -1000;
                panels.Add(KeyCard1, off);
                Game.Components.Add(off);
            }

            panels[KeyCard1].MouseClick += new EventHandler(Card1_MouseClick);

            {
                Button off = new Button(buttonName, frame, AlsaNor.gameManager.regularFont, game);
                off.Text = KeyCard2;
                off.Position = new Rectangle(AlsaNor.layoutPositions[AlsaNor.humanSeat, 0] + offwidth + 4, AlsaNor.layoutPositions[AlsaNor.humanSeat, 1], offwidth, offheight);
                off.Skin = AlsaNor.actionskin;
                off.Visible = false;
                off.Enabled = false;

                cardX2 = off.Position.X;

                off.DrawOrder = -1000;
                panels.Add(KeyCard2, off);
                Game.Components.Add(off);
            }

            panels[KeyCard2].MouseClick += new EventHandler(Card2_MouseClick);

            {
                Button off = new Button(buttonName, frame, AlsaNor.gameManager.regularFont, game);
                off.Text = KeyCard3;
                off.Position = new Rectangle(AlsaNor.layoutPositions[AlsaNor.humanSeat, 0] + offwidth * 2 + 8, AlsaNor.layoutPositions[AlsaNor.humanSeat, 1], offwidth, offheight);
                off.Skin = AlsaNor.actionskin;
                off.Visible = false;
                off.Enabled = false;

                cardX3 = off.Position.X;

                off.DrawOrder = -1000;
                panels.Add(KeyCard3, off);
                Game.Components.Add(off);
            }

            panels[KeyCard3].MouseClick += new EventHandler(Card3_MouseClick);

            {
                Button off = new Button(buttonName, frame, AlsaNor.gameManager.regularFont, game);
                off.Text = KeyCard4;
                off.Position = new Rectangle(AlsaNor.layoutPositions[AlsaNor.humanSeat, 0] + offwidth * 3 + 12, AlsaNor.layoutPositions[AlsaNor.humanSeat, 1], offwidth, offheight);
                off.Skin = AlsaNor.actionskin;
                off.Visible = false;
                off.Enabled = false;

                cardX4 = off.Position.X;

                off.DrawOrder = -1000;
                panels.Add(KeyCard4, off);
                Game.Components.Add(off);
            }

            panels[KeyCard4].MouseClick += new EventHandler(Card4_MouseClick);

            {
                // Recomputed because offheight now holds the card height; at scale 1 this is the
                // same 45 the betting row uses.
                int confirmheight = (int)(45f * AlsaNor.screenScaleFactorY);

                Button off = new Button(buttonName, frame, AlsaNor.gameManager.regularFont, game);
                off.Text = v.bpr(11658);
                // Beside the leave button, which shows with it after a hand's results.
                off.Position = new Rectangle(AlsaNor.ScreenBounds.Left + 10 + offwidth2, AlsaNor.ScreenBounds.Bottom - confirmheight, offwidth2, confirmheight);
                off.Skin = AlsaNor.actionskin;
                off.Visible = false;
                off.Enabled = false;

                off.DrawOrder = -1000;
                panels.Add(KeyConfirm, off);
                Game.Components.Add(off);
            }

            // The confirm button is also exposed as DealButton.
            panels[KeyConfirm].MouseClick += new EventHandler(Confirm_MouseClick);
            AlsaNor.DealButton = panels[KeyConfirm];

            // Makes the system mouse cursor visible over the game window.
            Game.IsMouseVisible = true;

            // The sound setting is read here, after all controls exist; nothing else in the class
            // updates it.
            soundOn = AlsaNor.gameManager.IsRuleEnabled(RULES.Rule22);

            if (!AlsaNor.DialogShowing())
                return;

            Viewport viewport = GraphicsDevice.Viewport;
            int x = (viewport.Bounds.Width - 300) / 2 + 10;
            int y = 0;

            Button dialogButton = new Button(buttonName, frame, AlsaNor.gameManager.regularFont, game);
            dialogButton.Text = "";
            dialogButton.Position = new Rectangle(x, y, 300, 50);
            dialogButton.Visible = false;
            dialogButton.Enabled = false;
        }

        /// <summary>
        /// Moves the five card buttons for the current game, starting from the X positions saved in
        /// Prepare. It also resets their Y to the anchor's Y and their size to the current
        /// actionwidth and actionheight. The range test compares enum values, so which games fall
        /// inside it follows the declaration order of Games.
        /// </summary>
        internal void ArrangeCardButtons()
        {
            // Worked case: if the seat anchor has not moved since Prepare, the first branch gives
            // a shift of 0, and only Y and size are rewritten. If the anchor moved 50 px to the
            // right, each button moves 50 px.
            int shift = 0;
            int width = (int)(AlsaNor.actionwidth * AlsaNor.screenScaleFactorX);
            int height = (int)(AlsaNor.actionheight * AlsaNor.screenScaleFactorY);
            Games current = AlsaNor.CurrentGame;

            // The shift is measured from KeyCard0's X saved in Prepare and applied to the X values
            // saved there, so a second call leaves the row where the first put it. For games outside
            // these ranges the method returns, leaving the buttons wherever they were placed last.
            if (current >= Games.Omaha && current <= Games.LAZY_PINEAPPLE)
            {
                shift = AlsaNor.layoutPositions[AlsaNor.humanSeat, 0] - (width + 4) - cardX0;
            }
            else if (current == Games.Game15 || current == Games.Game34)
            {
                // For Game15 and Game34 the row starts 2 × width minus 44 scaled units left of the
                // anchor. With width 100 and screenScaleFactorX 1, that puts KeyCard0 at layoutPositions[humanSeat,0] minus 56.
                shift = AlsaNor.layoutPositions[AlsaNor.humanSeat, 0] - (width * 2 - (int)(44f * AlsaNor.screenScaleFactorX)) - cardX0;
            }
            else
                return;

            panels[KeyCard0].Position = new Rectangle(cardX0 + shift, AlsaNor.layoutPositions[AlsaNor.humanSeat, 1], width, height);
            panels[KeyCard1].Position = new Rectangle(cardX1 + shift, AlsaNor.layoutPositions[AlsaNor.humanSeat, 1], width, height);
            panels[KeyCard2].Position = new Rectangle(cardX2 + shift, AlsaNor.layoutPositions[AlsaNor.humanSeat, 1], width, height);
            panels[KeyCard3].Position = new Rectangle(cardX3 + shift, AlsaNor.layoutPositions[AlsaNor.humanSeat, 1], width, height);
            panels[KeyCard4].Position = new Rectangle(cardX4 + shift, AlsaNor.layoutPositions[AlsaNor.humanSeat, 1], width, height);
        }

        /// <summary>
        /// Polls the mouse only when mouse input is switched on; base.Update is not called.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (AlsaNor.mouseinput)
                HandleMouse(Mouse.GetState());
        }

        /// <summary>
        /// Decides each frame which controls are visible and enabled. Nothing happens while the
        /// game is not running, the engine is busy or the pause screen is up, so the controls keep
        /// their last state. For dictionary panels this method only turns them on; turning them off
        /// is left to the click, Take…Result and HidePanels paths.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (!AlsaNor.isGameRunning || AlsaNor.busy)
                return;

            if (AlsaNor.isPauseScreenActive)
                return;

            // Shown on every frame that gets this far, which undoes the hiding done by HidePanels
            // and Menu_MouseClick.
            b_menu.Visible = true;
            b_menu.Enabled = true;

            // The hint button is hidden while any choice dialog is open. Otherwise it is shown
            // only in the game against the AI and only while the leave button is hidden.
            if (!(raiseDialogOpen || callDialogOpen || betDialogOpen || altBetDialogOpen))
            {
                if (AlsaNor.CurrentGameMode == GameModes.GAME_AI && !b_leave.Visible)
                {
                    b_hint.Visible = true;
                    b_hint.Enabled = true;
                }
            }
            else
            {
                b_hint.Visible = false;
                b_hint.Enabled = false;
            }

            // While the player must pick cards, the card buttons are enabled every frame: slots 0
            // to 2 always, slot 3 for Omaha and Game15, and slot 4 for Game15 only. A game matched
            // by neither text chain keeps whatever confirm text was set last.
            if (AlsaNor.awaitingaction)
            {
                // Any open dialog is closed with false on each frame while the wait lasts.
                if (AlsaNor.DialogShowing())
                    AlsaNor.CloseDialog(false);

                panels[KeyCard0].Enabled = true;
                panels[KeyCard1].Enabled = true;
                panels[KeyCard2].Enabled = true;

                // The inner check for Game13 can never be true inside this branch, because the
                // outer condition admits only Omaha and Game15.
                if (AlsaNor.CurrentGame == Games.Omaha || AlsaNor.CurrentGame == Games.Game15)
                {
                    panels[KeyCard3].Enabled = true;

                    if (AlsaNor.CurrentGame == Games.Omaha)
                    {
                        panels[KeyConfirm].Text = v.bpr(11685);
                    }
                    else if (AlsaNor.CurrentGame == Games.Game13)
                    {
                        panels[KeyConfirm].Text = v.bpr(11701);
                    }
                    else if (AlsaNor.CurrentGame == Games.Game15)
                    {
                        panels[KeyCard4].Enabled = true;
                        panels[KeyConfirm].Text = v.bpr(11713);
                    }
                }
                else
                {
                    if (AlsaNor.CurrentGame == Games.Pineapple || AlsaNor.CurrentGame == Games.Game10 || AlsaNor.CurrentGame == Games.CrazyPineapple)
                    {
                        panels[KeyConfirm].Text = v.bpr(11741);
                    }
                    else if (AlsaNor.CurrentGame == Games.LAZY_PINEAPPLE)
                    {
                        panels[KeyConfirm].Text = v.bpr(11756);
                    }
                }

                panels[KeyConfirm].Enabled = true;
                panels[KeyConfirm].Visible = true;

                // This comes after the dialog check above and overrides it. In the AI mode the
                // hint is shown while an action is awaited, even with a choice dialog open or the
                // leave button visible.
                if (AlsaNor.CurrentGameMode == GameModes.GAME_AI)
                {
                    b_hint.Visible = true;
                    b_hint.Enabled = true;
                }
            }

            // Each case draws only while its dialog flag is set. State stays at its value after
            // a Take…Result method clears the flag, so the case then does nothing until a
            // Show…Dialog method or HidePanels changes it.
            switch (state)
            {
                // Raise dialog. Game35 gets no Fold, and a Type6 dialog type shows only Fold.
                // Type4 shows the amount panels, plus Call carrying baseAmount when it is above 0.
                // Any other type shows Call with baseAmount, or Check when baseAmount is 0.
                // Example under Type4: baseAmount 20 and amounts 10, 0 and 30 show Fold, Call,
                // Amount1 and Amount3.
                case 1:
                    if (raiseDialogOpen)
                    {
                        if (AlsaNor.DialogShowing())
                            AlsaNor.CloseDialog(false);

                        if (AlsaNor.CurrentGame != Games.Game35)
                        {
                            panels[KeyFold].Text = KeyFold;
                            panels[KeyFold].Visible = true;
                            panels[KeyFold].Enabled = true;
                        }

                        if (AlsaNor.dialogType != DialogType.Type6)
                        {
                            if (AlsaNor.dialogType == DialogType.Type4)
                            {
                                // With a base amount, the Call panel shows it and the amount
                                // labels use format 11021. Without one, they use format 7861.
                                // Amount panels with a value of 0 or less are never shown.
                                if (baseAmount > 0)
                                {
                                    panels[KeyCall].Text = string.Format(v.bpr(11015), baseAmount);
                                    panels[KeyCall].Enabled = true;
                                    panels[KeyCall].Visible = true;

                                    panels[KeyAmount1].Text = string.Format(v.bpr(11021), amount1);
                                    panels[KeyAmount2].Text = string.Format(v.bpr(11021), amount2);
                                    panels[KeyAmount3].Text = string.Format(v.bpr(11021), amount3);
                                }
                                else
                                {
                                    panels[KeyAmount1].Text = string.Format(v.bpr(7861), amount1);
                                    panels[KeyAmount2].Text = string.Format(v.bpr(7861), amount2);
                                    panels[KeyAmount3].Text = string.Format(v.bpr(7861), amount3);
                                }

                                if (amount1 > 0)
                                {
                                    panels[KeyAmount1].Enabled = true;
                                    panels[KeyAmount1].Visible = true;
                                }
                                if (amount2 > 0)
                                {
                                    panels[KeyAmount2].Enabled = true;
                                    panels[KeyAmount2].Visible = true;
                                }
                                if (amount3 > 0)
                                {
                                    panels[KeyAmount3].Enabled = true;
                                    panels[KeyAmount3].Visible = true;
                                }
                            }
                            else
                            {
                                if (baseAmount > 0)
                                {
                                    panels[KeyCall].Text = string.Format(v.bpr(11015), baseAmount);
                                    panels[KeyCall].Enabled = true;
                                    panels[KeyCall].Visible = true;
                                }
                                else
                                {
                                    panels[KeyCheck].Text = KeyCheck;
                                    panels[KeyCheck].Enabled = true;
                                    panels[KeyCheck].Visible = true;
                                }
                            }
                        }
                    }
                    break;
                // Call dialog. Its choice of Check or Call, and of amount format, is the reverse
                // of the raise dialog's. With baseAmount 0 it shows Check and the format the raise
                // dialog uses when there is a base amount. Call's text here is its key, not the
                // amount owed. Fold is always shown.
                case 3:
                    if (callDialogOpen)
                    {
                        if (AlsaNor.DialogShowing())
                            AlsaNor.CloseDialog(false);

                        if (baseAmount == 0)
                        {
                            panels[KeyCheck].Text = KeyCheck;
                            panels[KeyCheck].Enabled = true;
                            panels[KeyCheck].Visible = true;

                            panels[KeyAmount1].Text = string.Format(v.bpr(11021), amount1);
                            panels[KeyAmount2].Text = string.Format(v.bpr(11021), amount2);
                            panels[KeyAmount3].Text = string.Format(v.bpr(11021), amount3);
                        }
                        else
                        {
                            panels[KeyCall].Text = KeyCall;
                            panels[KeyCall].Enabled = true;
                            panels[KeyCall].Visible = true;

                            panels[KeyAmount1].Text = string.Format(v.bpr(7861), amount1);
                            panels[KeyAmount2].Text = string.Format(v.bpr(7861), amount2);
                            panels[KeyAmount3].Text = string.Format(v.bpr(7861), amount3);
                        }

                        if (amount1 > 0)
                        {
                            panels[KeyAmount1].Enabled = true;
                            panels[KeyAmount1].Visible = true;
                        }
                        if (amount2 > 0)
                        {
                            panels[KeyAmount2].Enabled = true;
                            panels[KeyAmount2].Visible = true;
                        }
                        if (amount3 > 0)
                        {
                            panels[KeyAmount3].Enabled = true;
                            panels[KeyAmount3].Visible = true;
                        }

                        panels[KeyFold].Text = KeyFold;
                        panels[KeyFold].Visible = true;
                        panels[KeyFold].Enabled = true;
                    }
                    break;
                // Bet dialog. Fold always shows, and a Type6 dialog type shows nothing else. An
                // ordinary bet adds Check and, if positive, Amount3. Every bet shows Amount1 and
                // Amount2 when they are positive, so a fixed bet offers Fold, 1 and 5.
                case 5:
                    if (betDialogOpen)
                    {
                        if (AlsaNor.DialogShowing())
                            AlsaNor.CloseDialog(false);

                        panels[KeyFold].Text = KeyFold;
                        panels[KeyFold].Visible = true;
                        panels[KeyFold].Enabled = true;

                        if (AlsaNor.dialogType != DialogType.Type6)
                        {
                            if (!betDialogFixed)
                            {
                                panels[KeyCheck].Text = KeyCheck;
                                panels[KeyCheck].Enabled = true;
                                panels[KeyCheck].Visible = true;

                                panels[KeyFold].Text = KeyFold;
                                panels[KeyFold].Visible = true;
                                panels[KeyFold].Enabled = true;

                                if (amount3 > 0)
                                {
                                    panels[KeyAmount3].Text = string.Format(v.bpr(7861), amount3);
                                    panels[KeyAmount3].Enabled = true;
                                    panels[KeyAmount3].Visible = true;
                                }
                            }

                            if (amount1 > 0)
                            {
                                panels[KeyAmount1].Text = string.Format(v.bpr(7861), amount1);
                                panels[KeyAmount1].Enabled = true;
                                panels[KeyAmount1].Visible = true;
                            }

                            if (amount2 > 0)
                            {
                                panels[KeyAmount2].Text = string.Format(v.bpr(7861), amount2);
                                panels[KeyAmount2].Enabled = true;
                                panels[KeyAmount2].Visible = true;
                            }
                        }
                    }
                    break;
                default:
                    break;
            }

            // Runs the base draw after the controls are set.
            base.Draw(gameTime);
        }

        internal void Refresh(GameUserComponent owner, string text, int value)
        {
        }

        /// <summary>
        /// A press is the left mouse button or the input helper's aPressed. When neither is held,
        /// the flag is cleared and the method returns.
        /// </summary>
        private void HandleMouse(MouseState mouse)
        {
            if (input == null)
                return;

            bool down = false;

            if (mouse.LeftButton == ButtonState.Pressed)
                down = true;
            else if (input.aPressed)
                down = true;

            if (!down)
            {
                pointerDown = false;
                return;
            }

            if (!pointerDown)
                pointerDown = true;
        }

        /// <summary>
        /// The five card handlers differ only in the slot index they pass to ToggleCard.
        /// </summary>
        private void Card0_MouseClick(object sender, EventArgs e)
        {
            ToggleCard(0);
        }

        private void Card1_MouseClick(object sender, EventArgs e)
        {
            ToggleCard(1);
        }

        private void Card2_MouseClick(object sender, EventArgs e)
        {
            ToggleCard(2);
        }

        private void Card3_MouseClick(object sender, EventArgs e)
        {
            ToggleCard(3);
        }

        private void Card4_MouseClick(object sender, EventArgs e)
        {
            ToggleCard(4);
        }

        /// <summary>
        /// Toggles the selection bit of one of the human seat's cards. A change plays the
        /// accepted-click sound, and a refusal (busy, or at the game's limit) plays the
        /// refused-click sound. Example for Omaha, limit 2: with slots 0 and 1 selected, a click on
        /// slot 2 (flags 0) is refused. A click on slot 0 clears its bit and drops the count to 1.
        /// </summary>
        private void ToggleCard(int index)
        {
            int flags = 0;
            int limit = 0;

            // Games without a case here, Game10 and Game13 among them, keep a limit of 0 and are
            // never capped.
            switch (AlsaNor.CurrentGame)
            {
                case Games.Omaha:
                case Games.LAZY_PINEAPPLE:
                    limit = 2;
                    break;
                case Games.Pineapple:
                case Games.CrazyPineapple:
                    limit = 1;
                    break;
                case Games.Game15:
                    limit = 4;
                    break;
            }

            // When the engine is busy the click is refused with the error sound and the card
            // flags stay unchanged.
            if (AlsaNor.busy)
            {
                if (soundOn)
                    AudioManager.PlaySound(v.bpr(5235));
                return;
            }

            flags = AlsaNor.gameManager.Poker.GetCardFlags(AlsaNor.humanSeat, index);

            // Once the number of selected cards equals the game's limit, only a click on an
            // already selected card (bit 8 set) is allowed through, so the player can deselect
            // but never select past the limit. A limit of 0, for games not listed, means no cap.
            if (limit > 0 && AlsaNor.gameManager.Poker.CountFlaggedCards(AlsaNor.humanSeat) == limit && (flags & 8) == 0)
            {
                if (soundOn)
                    AudioManager.PlaySound(v.bpr(5235));
                return;
            }

            if (soundOn)
                AudioManager.PlaySound(v.bpr(5225));

            // Bit 8 marks a card as selected. Subtracting 8 clears it only because the branch
            // has already checked that the bit is set, and the OR sets it otherwise, so a second
            // click on the same card undoes the first.
            flags = (flags & 8) > 0 ? flags - 8 : flags | 8;

            // Example: stored flags 5 become 13 when the card is selected and 5 again on the next
            // click, so bits other than 8 survive the round trip.
            AlsaNor.gameManager.Poker.SetCardState(AlsaNor.humanSeat, index, flags);
        }

        /// <summary>
        /// Accepts the player's card choice. It refuses while busy or with no poker manager;
        /// otherwise it closes any dialog, answers Allow and then checks the selected count.
        /// CrazyPineapple and Game15 are capped by ToggleCard but have no case here, so Confirm
        /// accepts them with no card selected.
        /// </summary>
        private void Confirm_MouseClick(object sender, EventArgs e)
        {
            int required = 0;
            int count = 0;

            switch (AlsaNor.CurrentGame)
            {
                case Games.Omaha:
                    required = 2;
                    count = 4;
                    break;
                case Games.Pineapple:
                    required = 1;
                    count = 3;
                    break;
                case Games.LAZY_PINEAPPLE:
                case Games.Game10:
                case Games.Game13:
                    required = 1;
                    break;
            }

            // Refused too once the game has stopped (StopGame drops the poker manager).
            if (AlsaNor.busy || AlsaNor.gameManager.Poker == null)
            {
                if (soundOn)
                    AudioManager.PlaySound(v.bpr(5235));
                return;
            }

            // The open dialog is closed with true here, which the cancel paths elsewhere pass as
            // false. Closing it answers Yes, so it comes before the play-again answer.
            if (AlsaNor.DialogShowing())
                AlsaNor.CloseDialog(true);

            // After a hand's results this is the play-again button: the next hand is dealt,
            // whatever cards are selected.
            AlsaNor.GameResponseByPlayer = Responses.Allow;

            // Confirm is refused with the error sound until at least the game's required number of
            // cards is selected. For games not listed, required stays 0 and any count passes.
            if (AlsaNor.gameManager.Poker.CountFlaggedCards(AlsaNor.humanSeat) < required)
            {
                if (soundOn)
                    AudioManager.PlaySound(v.bpr(5235));
                return;
            }

            // Disabling the cards and the confirm button holds only because awaitingaction is
            // cleared next. While it stays true, Draw enables them again on the next frame.
            panels[KeyCard0].Enabled = false;
            panels[KeyCard1].Enabled = false;
            panels[KeyCard2].Enabled = false;
            panels[KeyCard3].Enabled = false;
            panels[KeyCard4].Enabled = false;
            panels[KeyConfirm].Enabled = false;
            panels[KeyConfirm].Visible = false;

            AlsaNor.awaitingaction = false;
            // actionchosen marks the choice as made; the selected cards stay recorded in the poker
            // manager's card flags.
            AlsaNor.actionchosen = true;

            // Only the first count card slots are scanned, and count is 0 for every game except
            // Omaha (4) and Pineapple (3), so for other games no selected card button is hidden
            // here. Slot 4 has no case in the switch below, so it is never hidden by this loop.
            for (int i = 0; i < count; i++)
            {
                // Example for Pineapple, count 3: with only slot 2 selected, the KeyCard2 button
                // is hidden and slots 0 and 1 stay visible.
                int flags = AlsaNor.gameManager.Poker.GetCardFlags(AlsaNor.humanSeat, i);

                if ((flags & 8) > 0)
                {
                    switch (i)
                    {
                        case 0:
                            panels[KeyCard0].Visible = false;
                            break;
                        case 1:
                            panels[KeyCard1].Visible = false;
                            break;
                        case 2:
                            panels[KeyCard2].Visible = false;
                            break;
                        case 3:
                            panels[KeyCard3].Visible = false;
                            break;
                    }
                }
            }

            if (soundOn)
                AudioManager.PlaySound(v.bpr(5225));
        }

        /// <summary>
        /// Leaves the table. It does nothing while busy. Otherwise it stops the game, resets the
        /// table and the deal, and clears each player's turnDone. It then either returns to the
        /// main menu with a left-table message or exits to the menu, and finally hides the side
        /// controls and disables the card and confirm buttons.
        /// </summary>
        private void Leave_MouseClick(object sender, EventArgs e)
        {
            if (AlsaNor.busy)
                return;

            // The player array is taken before StopGame, so the reset loop below does not go
            // through gameManager.Poker after the game is stopped.
            Player[] players = AlsaNor.gameManager.Poker.GetPlayers();

            // With isGameRunning false, Draw returns at once from the next frame, so it stops
            // re-showing the menu button and the panels.
            AlsaNor.isGameRunning = false;
            AlsaNor.gameManager.StopGame();
            AlsaNor.previousgame = AlsaNor.CurrentGame;
            AlsaNor.screenstate = 5;
            AlsaNor.gameManager.Table.Reset();
            AlsaNor.gameDealComponent.ClearDeal();

            // This assumes the player array covers indexes from initialPlayerIndex up to PlayerCount minus 1.
            for (int i = AlsaNor.initialPlayerIndex; i < AlsaNor.PlayerCount; i++)
                players[i].turnDone = false;

            if (soundOn)
                AudioManager.PlaySound(v.bpr(5225));

            // In phase 3 with a dialog up, the game state is cleared and the main menu is shown
            // with the left-table text. In every other case, whatever the game, ExitToMenu is
            // called.
            if (AlsaNor.gameManager.phase == 3 && AlsaNor.DialogShowing())
            {
                AlsaNor.gameManager.phase = 0;
                AlsaNor.CurrentGame = Games.None;
                AlsaNor.awaitingaction = false;
                AlsaNor.gameManager.ReturnToMainMenu(sender, e);
                AlsaNor.DialogText.Clear();

                AlsaNor.DialogText.Insert(0, CSStrings.LeftTable);
                AlsaNor.ShowDialog(DialogType.Type2);
            }
            else
            {
                switch (AlsaNor.CurrentGame)
                {
                    case Games.Omaha:
                        AlsaNor.ExitToMenu();
                        break;
                    case Games.Pineapple:
                        AlsaNor.ExitToMenu();
                        break;
                    case Games.CrazyPineapple:
                        AlsaNor.ExitToMenu();
                        break;
                    case Games.LAZY_PINEAPPLE:
                        AlsaNor.ExitToMenu();
                        break;
                    case Games.Game10:
                        AlsaNor.ExitToMenu();
                        break;
                    case Games.Game13:
                        AlsaNor.ExitToMenu();
                        break;
                    default:
                        AlsaNor.ExitToMenu();
                        break;
                }
            }

            // Only Enabled is cleared on the card and confirm buttons, so any of them that is
            // visible keeps its Visible value.
            b_leave.Enabled = false;
            b_leave.Visible = false;
            b_stats.Enabled = false;
            b_stats.Visible = false;

            panels[KeyCard0].Enabled = false;
            panels[KeyCard1].Enabled = false;
            panels[KeyCard2].Enabled = false;
            panels[KeyCard3].Enabled = false;
            panels[KeyCard4].Enabled = false;
            panels[KeyConfirm].Enabled = false;

            // Clears passed, which Fold_MouseClick sets, and quietmode, which mutes the Show
            // methods' sounds.
            AlsaNor.quietmode = AlsaNor.passed = false;

            if (AlsaNor.DialogShowing())
                AlsaNor.CloseDialog(true);
        }

        /// <summary>
        /// Shows play suggestions for the current round. It is refused while busy. Otherwise the
        /// round comes from the deal count, suggestions are generated for the games in the second
        /// switch, and a dialog is shown. The hint button is then hidden until Draw shows it again.
        /// </summary>
        private void Hint_MouseClick(object sender, EventArgs e)
        {
            int round = 0;

            if (AlsaNor.busy)
            {
                if (soundOn)
                    AudioManager.PlaySound(v.bpr(5235));
                return;
            }

            if (soundOn)
                AudioManager.PlaySound(v.bpr(5225));

            // The round offset depends on the game: none for TexasHoldem, Game15 and Game33, minus 1 for
            // Pineapple to Game10, and minus 2 for Omaha and Game13. Game15 and Game33 get a round but
            // are not in the next switch, so no hint is shown for them.
            switch (AlsaNor.CurrentGame)
            {
                case Games.TexasHoldem:
                case Games.Game15:
                case Games.Game33:
                    round = PokerManager.dealCounts[3];
                    break;
                case Games.Pineapple:
                case Games.CrazyPineapple:
                case Games.LAZY_PINEAPPLE:
                case Games.Game10:
                    round = PokerManager.dealCounts[3] - 1;
                    break;
                case Games.Omaha:
                case Games.Game13:
                    round = PokerManager.dealCounts[3] - 2;
                    break;
            }

            // ShowDialog below runs for every game, including those that got no suggestions; round
            // stays 0 for a game in neither switch.
            switch (AlsaNor.CurrentGame)
            {
                case Games.TexasHoldem:
                case Games.Omaha:
                case Games.Pineapple:
                case Games.CrazyPineapple:
                case Games.LAZY_PINEAPPLE:
                case Games.Game10:
                case Games.Game13:
                    AlsaNorStrategy.GenerateSuggestions(round);
                    break;
            }

            AlsaNor.ShowDialog(DialogType.None);

            b_hint.Visible = false;
            b_hint.Enabled = false;
        }

        /// <summary>
        /// Shows the human player's hand statistics in a two-line dialog, and refuses while busy.
        /// </summary>
        private void Stats_MouseClick(object sender, EventArgs e)
        {
            if (AlsaNor.busy)
            {
                if (soundOn)
                    AudioManager.PlaySound(v.bpr(5235));
                return;
            }

            StringBuilder text = new StringBuilder(160);
            // The array is indexed by humanSeat, so it must reach that seat.
            Player[] players = AlsaNor.gameManager.Poker.GetPlayers();
            Player player = players[AlsaNor.humanSeat];

            int played = player.handsWon + player.handsLost;
            // The win rate is a fraction from 0 to 1, and it is 0 when no hand has been played, so
            // there is no division by zero. Example: 3 won and 1 lost give 4 played and 0.75,
            // shown as 75.
            float winrate = played > 0 ? (float)player.handsWon / (float)played : 0f;

            if (soundOn)
                AudioManager.PlaySound(v.bpr(5225));

            // The list is cleared and then filled at indexes 0 and 1 in that order, so the totals
            // line comes first.
            AlsaNor.DialogText.Clear();

            text.AppendFormat(v.bpr(11771), Convert.ToString(played), Convert.ToString(player.handsWon), Convert.ToString(player.handsLost));
            AlsaNor.DialogText.Insert(0, text.ToString());

            text.Clear();
            // The percentage is not rounded before formatting, so 1 win in 3 hands prints with all
            // the digits of the float widened to double.
            text.AppendFormat(v.bpr(11331), Convert.ToString(player.bestpot), Convert.ToString(winrate * 100d), Convert.ToString(player.BestHand()));
            AlsaNor.DialogText.Insert(1, text.ToString());

            AlsaNor.ShowDialog(DialogType.Type3);
        }

        /// <summary>
        /// Hides the menu button, closes any dialog with false and pauses the game; every game,
        /// listed or not, takes the same path.
        /// </summary>
        private void Menu_MouseClick(object sender, EventArgs e)
        {
            b_menu.Visible = false;
            b_menu.Enabled = false;

            if (AlsaNor.DialogShowing())
                AlsaNor.CloseDialog(false);

            switch (AlsaNor.CurrentGame)
            {
                case Games.TexasHoldem:
                case Games.Omaha:
                case Games.Pineapple:
                case Games.CrazyPineapple:
                case Games.LAZY_PINEAPPLE:
                case Games.Game10:
                case Games.Game13:
                default:
                    GameplayScreenTH.Instance.PauseGame();
                    break;
            }
        }

        /// <summary>
        /// Seeds a new Random with the current millisecond (0 to 999) and returns true when Next
        /// yields 0 out of 0 to 4, about one call in five. Two calls within the same millisecond
        /// get the same seed and so the same answer.
        /// </summary>
        private static bool OneInFive()
        {
            return new Random(DateTime.Now.Millisecond).Next(0, 5) == 0;
        }

        /// <summary>
        /// Sets the answered flag for the call and bet dialogs only; each handler sets the raise
        /// and Game35 bet flags itself.
        /// </summary>
        private void MarkAnswered()
        {
            if (callDialogOpen)
                callDialogAnswered = true;
            if (betDialogOpen)
                betDialogAnswered = true;
        }

        /// <summary>
        /// Check stores 3, or 14 in Game35. TakeRaiseResult turns 3 into kind 3 with baseAmount.
        /// TakeBetResult and TakeCallResult have no case for 3 and give kind 3 with 0.
        /// </summary>
        private void Check_MouseClick(object sender, EventArgs e)
        {
            MarkAnswered();
            if (raiseDialogOpen)
                raiseDialogAnswered = true;
            if (altBetDialogOpen)
                altBetDialogAnswered = true;

            // Each choice handler stores a separate code for Game35, and that code is what the
            // Take…Result methods later switch on.
            choice = AlsaNor.CurrentGame == Games.Game35 ? 14 : 3;

            if (soundOn && OneInFive())
                AudioManager.PlaySound(v.bpr(5225));
        }

        /// <summary>
        /// Call stores 4, or 13 in Game35. The raise and call results return kind 4 with
        /// baseAmount. TakeBetResult passes 13 through as the kind and gives 4 kind 3 with 0.
        /// </summary>
        private void Call_MouseClick(object sender, EventArgs e)
        {
            MarkAnswered();
            if (raiseDialogOpen)
                raiseDialogAnswered = true;
            if (altBetDialogOpen)
                altBetDialogAnswered = true;

            choice = AlsaNor.CurrentGame == Games.Game35 ? 13 : 4;

            if (soundOn && OneInFive())
                AudioManager.PlaySound(v.bpr(5225));
        }

        /// <summary>
        /// Amount1 stores 26, or 15 in Game35, where no sound is played. Example: with amount1 10
        /// and baseAmount 20, TakeBetResult returns 10 as kind 2, and TakeRaiseResult and
        /// TakeCallResult return 30 as kind 5.
        /// </summary>
        private void Amount1_MouseClick(object sender, EventArgs e)
        {
            MarkAnswered();
            // In a fixed bet dialog, only Amount1 and Amount2 are offered, so only these two
            // handlers mark it answered on betDialogFixed alone.
            if (betDialogFixed)
                betDialogAnswered = true;
            if (raiseDialogOpen)
                raiseDialogAnswered = true;
            if (altBetDialogOpen)
                altBetDialogAnswered = true;

            choice = AlsaNor.CurrentGame == Games.Game35 ? 15 : 26;

            if (AlsaNor.CurrentGame != Games.Game35 && soundOn && OneInFive())
                AudioManager.PlaySound(v.bpr(5225));
        }

        /// <summary>
        /// Amount2 stores 27, or 17 in Game35. In the fixed bet dialog, TakeBetResult returns its
        /// forced amount 5 as kind 2.
        /// </summary>
        private void Amount2_MouseClick(object sender, EventArgs e)
        {
            MarkAnswered();
            if (betDialogFixed)
                betDialogAnswered = true;
            if (raiseDialogOpen)
                raiseDialogAnswered = true;
            if (altBetDialogOpen)
                altBetDialogAnswered = true;

            choice = AlsaNor.CurrentGame == Games.Game35 ? 17 : 27;

            if (AlsaNor.CurrentGame != Games.Game35 && soundOn && OneInFive())
                AudioManager.PlaySound(v.bpr(5225));
        }

        /// <summary>
        /// Amount3 stores 28, or 16 in Game35. It does not check betDialogFixed, since the fixed
        /// bet dialog never shows Amount3.
        /// </summary>
        private void Amount3_MouseClick(object sender, EventArgs e)
        {
            MarkAnswered();
            if (raiseDialogOpen)
                raiseDialogAnswered = true;
            if (altBetDialogOpen)
                altBetDialogAnswered = true;

            choice = AlsaNor.CurrentGame == Games.Game35 ? 16 : 28;

            if (AlsaNor.CurrentGame != Games.Game35 && soundOn && OneInFive())
                AudioManager.PlaySound(v.bpr(5225));
        }

        /// <summary>
        /// Stores 5, or 25 in Game35. No Take…Result has a case for either code: TakeBetResult and
        /// TakeCallResult give kind 3, and TakeRaiseResult gives kind 1, all with 0.
        /// </summary>
        private void Choice5_MouseClick(object sender, EventArgs e)
        {
            MarkAnswered();
            if (raiseDialogOpen)
                raiseDialogAnswered = true;
            if (altBetDialogOpen)
                altBetDialogAnswered = true;

            if (AlsaNor.CurrentGame != Games.Game35 && soundOn && OneInFive())
                AudioManager.PlaySound(v.bpr(5225));

            choice = AlsaNor.CurrentGame == Games.Game35 ? 25 : 5;
        }

        /// <summary>
        /// Fold stores 1, or 24 in Game35. TakeBetResult and TakeCallResult return kind 1 with 0
        /// for code 1, and TakeRaiseResult reaches kind 1 through its default. TakeBetResult gives
        /// 24 kind 3.
        /// </summary>
        private void Fold_MouseClick(object sender, EventArgs e)
        {
            MarkAnswered();
            if (raiseDialogOpen)
                raiseDialogAnswered = true;
            if (altBetDialogOpen)
                altBetDialogAnswered = true;

            if (AlsaNor.CurrentGame != Games.Game35 && soundOn && OneInFive())
                AudioManager.PlaySound(v.bpr(5225));

            // Choosing Fold also sets the global passed flag. Leave_MouseClick resets it.
            AlsaNor.passed = true;

            choice = AlsaNor.CurrentGame == Games.Game35 ? 24 : 1;
        }

        /// <summary>
        /// Opens the bet dialog with three offered amounts. Game35 takes its own path with state 7,
        /// and the fixed rounds return before the sound, so only an ordinary bet can play it. That
        /// sound is the refused-click sound, played on about one call in five unless sound is off
        /// or quietmode is set.
        /// </summary>
        internal void ShowBetDialog(int first, int second, int third)
        {
            // Panels left showing (the betting buttons the gameplay screen shows at its start)
            // are hidden, so Draw shows only this dialog's set.
            HidePanels();
            amount1 = first;
            amount2 = second;
            amount3 = third;

            if (AlsaNor.CurrentGame == Games.Game35)
            {
                altBetDialogOpen = true;
                state = 7;
                return;
            }

            // In these two game and round combinations the amounts are forced to 1 and 5 and the
            // dialog is marked fixed, which makes Draw skip Check and Amount3. The third amount
            // passed in is still stored, but it is never shown.
            if ((AlsaNor.CurrentGame == Games.Game34 && PokerManager.dealCounts[3] == 3) || (AlsaNor.CurrentGame == Games.Game33 && PokerManager.dealCounts[3] == 2))
            {
                betDialogFixed = true;
                amount1 = 1;
                amount2 = 5;
                betDialogOpen = true;
                state = 5;
                return;
            }

            betDialogOpen = true;
            state = 5;

            if (soundOn && !AlsaNor.quietmode && OneInFive())
                AudioManager.PlaySound(v.bpr(5235));
        }

        /// <summary>
        /// Closes the bet dialog and decodes choice. Fold is kind 1 with 0, and an amount is kind 2
        /// with that amount alone, with no baseAmount. Codes 13 to 17 pass through as the kind with
        /// 0, and anything else is kind 3 with 0. Example: amounts 10, 20 and 40 and a click on
        /// Amount2 give kind 2 and 20.
        /// </summary>
        internal int TakeBetResult(ref int kind)
        {
            // Any open dialog is closed with true first, as in the other Take…Result methods.
            if (AlsaNor.DialogShowing())
                AlsaNor.CloseDialog(true);

            if (AlsaNor.CurrentGame == Games.Game35)
            {
                offscreens[v.bpr(7696)].Enabled = false;
                offscreens[v.bpr(7696)].Visible = false;
                offscreens[v.bpr(4016)].Enabled = false;
                offscreens[v.bpr(4016)].Visible = false;
                offscreens[v.bpr(4028)].Enabled = false;
                offscreens[v.bpr(4028)].Visible = false;
                offscreens[v.bpr(5062)].Enabled = false;
                offscreens[v.bpr(5062)].Visible = false;
                offscreens[v.bpr(4039)].Enabled = false;
                offscreens[v.bpr(4039)].Visible = false;
            }
            else
            {
                panels[KeyCall].Enabled = false;
                panels[KeyCall].Visible = false;
                panels[KeyAmount1].Enabled = false;
                panels[KeyAmount1].Visible = false;
                panels[KeyAmount2].Enabled = false;
                panels[KeyAmount2].Visible = false;
                panels[KeyAmount3].Enabled = false;
                panels[KeyAmount3].Visible = false;
                panels[KeyFold].Visible = false;
                panels[KeyFold].Enabled = false;
                panels[KeyCheck].Enabled = false;
                panels[KeyCheck].Visible = false;
            }

            // All bet-related flags are cleared, including the fixed mark, so the next
            // ShowBetDialog starts unfixed.
            betDialogOpen = false;
            betDialogAnswered = false;
            altBetDialogOpen = false;
            altBetDialogAnswered = false;
            betDialogFixed = false;

            switch (choice)
            {
                case 1:
                    kind = 1;
                    return 0;
                case 26:
                    kind = 2;
                    return amount1;
                case 27:
                    kind = 2;
                    return amount2;
                case 28:
                    kind = 2;
                    return amount3;
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                    kind = choice;
                    return 0;
                default:
                    kind = 3;
                    return 0;
            }
        }

        /// <summary>
        /// Opens the raise dialog. Game35 returns before the chance of a sound but still sets state
        /// 1, and Draw omits Fold for it there.
        /// </summary>
        internal void ShowRaiseDialog(int baseValue, int first, int second, int third)
        {
            HidePanels();
            amount1 = first;
            amount2 = second;
            amount3 = third;
            // The base amount is kept for TakeRaiseResult, which adds it to any chosen amount.
            baseAmount = baseValue;
            raiseDialogOpen = true;
            state = 1;

            if (AlsaNor.CurrentGame == Games.Game35)
                return;

            if (soundOn && !AlsaNor.quietmode && OneInFive())
                AudioManager.PlaySound(v.bpr(5235));
        }

        internal int TakeRaiseResult(ref int kind)
        {
            if (AlsaNor.DialogShowing())
                AlsaNor.CloseDialog(true);

            panels[KeyCall].Enabled = false;
            panels[KeyCall].Visible = false;
            panels[KeyCheck].Enabled = false;
            panels[KeyCheck].Visible = false;
            panels[KeyAmount1].Enabled = false;
            panels[KeyAmount1].Visible = false;
            panels[KeyAmount2].Enabled = false;
            panels[KeyAmount2].Visible = false;
            panels[KeyAmount3].Enabled = false;
            panels[KeyAmount3].Visible = false;
            panels[KeyFold].Visible = false;
            panels[KeyFold].Enabled = false;

            // Only the raise flags are cleared; the call and bet flags are left as they were.
            raiseDialogOpen = false;
            raiseDialogAnswered = false;

            // The same choice codes map differently here than in TakeBetResult: an amount pick
            // returns baseAmount plus that amount as kind 5, so with baseAmount 20 and amount2 40
            // a choice of 27 returns 60. Choice codes 15 to 17 come back as kinds 26, 28 and 27,
            // and note that 16 maps to amount3 and 17 to amount2.
            switch (choice)
            {
                case 3:
                    kind = 3;
                    return baseAmount;
                case 4:
                    kind = 4;
                    return baseAmount;
                case 15:
                    kind = 26;
                    return amount1;
                case 16:
                    kind = 28;
                    return amount3;
                case 17:
                    kind = 27;
                    return amount2;
                case 26:
                    kind = 5;
                    return baseAmount + amount1;
                case 27:
                    kind = 5;
                    return baseAmount + amount2;
                case 28:
                    kind = 5;
                    return baseAmount + amount3;
                // Fold (1), Game35's Fold and Check (24, 14), Game35's Call (13) and Choice5's
                // codes all land here as kind 1 with 0.
                default:
                    kind = 1;
                    return 0;
            }
        }

        /// <summary>
        /// Opens the call dialog. A first amount of 0 returns before anything changes, so the
        /// previous dialog's panels, flags, state and stored amounts stay as they were. The base
        /// amount is the last argument here but the first in ShowRaiseDialog.
        /// </summary>
        internal void ShowCallDialog(int first, int second, int third, int baseValue)
        {
            if (first == 0)
                return;

            HidePanels();
            amount1 = first;
            amount2 = second;
            amount3 = third;
            baseAmount = baseValue;
            callDialogOpen = true;
            state = 3;

            if (soundOn && !AlsaNor.quietmode && OneInFive())
                AudioManager.PlaySound(v.bpr(5235));
        }

        /// <summary>
        /// Closes the call dialog and decodes choice. Example: baseAmount 20 and amount1 10 with
        /// Amount1 clicked give kind 5 and 30, Call gives kind 4 and 20, and Fold gives kind 1 and
        /// 0.
        /// </summary>
        internal int TakeCallResult(ref int kind)
        {
            if (AlsaNor.DialogShowing())
                AlsaNor.CloseDialog(true);

            panels[KeyCall].Enabled = false;
            panels[KeyCall].Visible = false;
            panels[KeyCheck].Enabled = false;
            panels[KeyCheck].Visible = false;
            panels[KeyAmount1].Enabled = false;
            panels[KeyAmount1].Visible = false;
            panels[KeyAmount2].Enabled = false;
            panels[KeyAmount2].Visible = false;
            panels[KeyAmount3].Enabled = false;
            panels[KeyAmount3].Visible = false;
            panels[KeyFold].Visible = false;
            panels[KeyFold].Enabled = false;

            // Only the call flags are cleared here; the raise and bet flags are untouched.
            callDialogOpen = false;
            callDialogAnswered = false;

            // An amount pick returns, as in TakeRaiseResult, the amount owed (baseAmount) plus the
            // raise as kind 5: the whole stake, as the computer players' raises are. An unmatched
            // choice, including 3, falls to kind 3 with 0.
            switch (choice)
            {
                case 1:
                    kind = 1;
                    return 0;
                case 4:
                    kind = 4;
                    return baseAmount;
                case 26:
                    kind = 5;
                    return baseAmount + amount1;
                case 27:
                    kind = 5;
                    return baseAmount + amount2;
                case 28:
                    kind = 5;
                    return baseAmount + amount3;
                default:
                    kind = 3;
                    return 0;
            }
        }

        internal int Evaluate(ref PlayerPile pile)
        {
            return 0;
        }
    }
}
