/*
 * A base class for menu screens that keeps a list of entries and a selected index, and turns
 * gamepad, keyboard and touch input into entry selections. HandleInput wraps the index on up and
 * down, and selects with Enter or Space at a zero position. It also hit-tests gestures against
 * each entry's Layout and builds a position that depends on the gesture type. OnSelectEntry may
 * play a sound and then hands control to the chosen entry. Update and Draw pass each entry a
 * selected flag that is true only while the screen is active.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using System;
using System.Collections.Generic;

namespace AlsaNor
{
    abstract class MenuScreen : GameScreen
    {
        const int entryPadding = 35;
        /// <summary>
        /// Subclasses fill the list through this property, and list order sets both keyboard
        /// navigation order and the indexes used by touch hit-testing.
        /// </summary>
        protected IList<MenuEntry> MenuEntries { get { return menuEntries; } }
        List<MenuEntry> menuEntries = new List<MenuEntry>();
        /// <summary>
        /// Index into menuEntries, wrapped in HandleInput and compared in Update and Draw to decide
        /// which entry is highlighted.
        /// </summary>
        int selectedEntry = 0;
        internal MenuScreen(string menuTitle)
        {
            EnabledGestures = GestureType.Tap;
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }
        internal MenuScreen() : this("") { }
        
        internal override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;
            // Back runs OnCancel, which by default exits the screen, but the method keeps going,
            // so the rest of this frame's input is still processed.
            if(input.IsNewButtonPress(Buttons.Back, ControllingPlayer, out playerIndex))
            {
                OnCancel(playerIndex);
            }
            Point position = default(Point);
            // The else-if chain lets only one of up, down or select act per call. With three
            // entries, up from 0 gives 2 and down from 2 gives 0.
            if(input.IsMenuUp(ControllingPlayer))
            {
                selectedEntry--;
                if(selectedEntry < 0) selectedEntry = menuEntries.Count - 1;
            }
            else if(input.IsMenuDown(ControllingPlayer))
            {
                selectedEntry++;
                if (selectedEntry >= menuEntries.Count) selectedEntry = 0;
            }
            else if(input.IsNewKeyPress(Keys.Enter, ControllingPlayer, out playerIndex) || input.IsNewKeyPress(Keys.Space, ControllingPlayer, out playerIndex))
            {
                // Keyboard selection passes position (0, 0), so with positive scale factors the Y
                // test in OnSelectEntry fails and no sound plays.
                OnSelectEntry(selectedEntry, playerIndex, position);
            }
            // The inner loop does not stop at the first match, so every entry whose Layout
            // contains the touch point receives the selection.
            foreach (GestureSample gesture in input.Gestures) if(gesture.GestureType == GestureType.Tap || gesture.GestureType == GestureType.HorizontalDrag || gesture.GestureType == GestureType.VerticalDrag || gesture.GestureType == GestureType.Flick)
            {
                Point touchPoint = new Point((Int32)gesture.Position.X, (Int32)gesture.Position.Y);
                for (Int32 index = 0; index < menuEntries.Count; index++)
                {
                    MenuEntry entry = menuEntries[index];
                    Rectangle bounds = entry.Layout;
                    if (bounds.Contains(touchPoint))
                    {
                        if (AlsaNor.vibration) GamePad.SetVibration(PlayerIndex.One, 0f, 0f);
                        switch (gesture.GestureType)
                        {
                            case GestureType.HorizontalDrag:
                                // Horizontal drags act only inside three rows scaled by screenScaleFactorY:
                                // 90–146, 148–204 and 206–262. With screenScaleFactorY = 2 the middle row spans
                                // 296–408. Drags elsewhere, including the 2-unit gaps, are
                                // ignored.
                                if(gesture.Position.Y >= 206f * AlsaNor.screenScaleFactorY && gesture.Position.Y <= 262f * AlsaNor.screenScaleFactorY)
                                {
                                    // The drag's X delta is added to the touch point. A touch at X
                                    // 400 with Delta.X 15 passes X 415.
                                    touchPoint.X += (Int32)gesture.Delta.X;
                                    OnSelectEntry(index, PlayerIndex.One, touchPoint);
                                }
                                else if(gesture.Position.Y >= 90f * AlsaNor.screenScaleFactorY && gesture.Position.Y <= 146f * AlsaNor.screenScaleFactorY)
                                {
                                    touchPoint.X += (Int32)gesture.Delta.X;
                                    OnSelectEntry(index, PlayerIndex.One, touchPoint);
                                }
                                else if(gesture.Position.Y >= 148f * AlsaNor.screenScaleFactorY && gesture.Position.Y <= 204f * AlsaNor.screenScaleFactorY)
                                {
                                    touchPoint.X += (Int32)gesture.Delta.X;
                                    OnSelectEntry(index, PlayerIndex.One, touchPoint);
                                }
                                break;
                            case GestureType.Flick:
                            case GestureType.VerticalDrag:
                                // Y is replaced by the vertical delta rather than offset by it, so
                                // a touch at (300, 500) with Delta.Y -12 passes (300, -12).
                                touchPoint.Y = (Int32)gesture.Delta.Y;
                                OnSelectEntry(index, PlayerIndex.One, touchPoint);
                                break;
                            default:
                                // Taps pass the raw touch point.
                                OnSelectEntry(index, PlayerIndex.One, touchPoint);
                                break;
                        }
                    }
                }
            }
        }
        protected virtual void OnSelectEntry(Int32 entryIndex, PlayerIndex playerIndex, Point position)
        {
            if (AlsaNor.vibration) GamePad.SetVibration(PlayerIndex.One, 0f, 0f);
            Boolean soundEnabled = AlsaNor.gameManager.IsRuleEnabled(RULES.SoundEffects);
            Boolean playSound = false;
            // Sound plays only when the position is in a side margin (X scaled by screenScaleFactorX) and below
            // 375 (scaled by screenScaleFactorY). The sound setting must also be on, and the entry text must match
            // neither of the two excluded strings.
            if ((position.X > 640f * AlsaNor.screenScaleFactorX || position.X < 158f * AlsaNor.screenScaleFactorX) && position.Y > 375f * AlsaNor.screenScaleFactorY)
            {
                if (!menuEntries[entryIndex].Text.Equals(v.bpr(11411)) && !menuEntries[entryIndex].Text.Equals(v.bpr(5817)))
                    playSound = soundEnabled;
            }
            // With both scale factors at 1, a point (700, 400) passes the position test, while
            // (400, 400) fails the margin check.
            if (playSound) AudioManager.PlaySound(v.bpr(11421));
            // The entry's own handler runs whether or not the sound played.
            menuEntries[entryIndex].OnSelectEntry(playerIndex, position);
        }
        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            // Subclasses override this to change what Back does.
            ExitScreen();
        }
        /// <summary>
        /// Event-handler form, so it can be subscribed to any event that carries
        /// PlayerIndexEventArgs.
        /// </summary>
        protected void OnCancel(Object sender, PlayerIndexEventArgs e)
        {
            OnCancel(e.PlayerIndex);
        }
        internal override void LoadContent()
        {
            base.LoadContent();
        }
        internal override void Update(GameTime gameTime, Boolean otherScreenHasFocus,
            Boolean coveredByOtherScreen)
        {
            // The base update runs first, and then each entry is updated with its selected flag,
            // so an inactive screen shows no highlighted entry.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            for(Int32 index = 0; index < menuEntries.Count; index++)
            {
                Boolean isSelected = IsActive && (index == selectedEntry);
                menuEntries[index].Update(this, isSelected, gameTime);
            }
        }
        
        internal override void Draw(GameTime gameTime)
        {
            for(Int32 index = 0; index < menuEntries.Count; index++)
            {
                MenuEntry entry = menuEntries[index];
                Boolean isSelected = IsActive && (index == selectedEntry);
                // Entries draw in list order, and each receives its own index.
                entry.Draw(this, isSelected, gameTime, index);
            }
        }
    }
}
