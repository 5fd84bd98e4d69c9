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
        /// Derived screens fill the menu through this same list.
        /// </summary>
        protected IList<MenuEntry> btt { get { return menuEntries; } }
        List<MenuEntry> menuEntries = new List<MenuEntry>();
        int selectedEntry = 0;
        internal MenuScreen(string menuTitle)
        {
            EnabledGestures = GestureType.Tap;
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }
        
        internal override void __n9454a3b503171c0aef82f6a7(InputState input)
        {
            PlayerIndex playerIndex;
            // There is no else, so after Back the same frame still handles navigation and touch.
            if(input.aft(Buttons.Back, ControllingPlayer, out playerIndex))
            {
                __n975e9af3745c3aacf3f48ae9(playerIndex);
            }
            // Keyboard confirms pass (0,0), so they never take the drag or sound paths that depend
            // on position.
            Point position = default(Point);
            if(input.aft(ControllingPlayer))
            {
                selectedEntry--;
                // Moving up past the first entry wraps to the last, and moving down past the last
                // wraps to the first.
                if(selectedEntry < 0) selectedEntry = menuEntries.Count - 1;
            }
            else if(input.afu(ControllingPlayer))
            {
                selectedEntry++;
                if (selectedEntry >= menuEntries.Count) selectedEntry = 0;
            }
            else if(input.aft(Keys.Enter, ControllingPlayer, out playerIndex) || input.aft(Keys.Space, ControllingPlayer, out playerIndex))
            {
                __n6edc46cd36261c634013a258(selectedEntry, playerIndex, position);
            }
            // Every gesture is tested against every entry, so overlapping bounds would activate
            // each entry hit.
            foreach (GestureSample gesture in input.afs) if(gesture.GestureType == GestureType.Tap || gesture.GestureType == GestureType.HorizontalDrag || gesture.GestureType == GestureType.VerticalDrag || gesture.GestureType == GestureType.Flick)
            {
                Point touchPoint = new Point((Int32)gesture.Position.X, (Int32)gesture.Position.Y);
                for (Int32 index = 0; index < menuEntries.Count; index++)
                {
                    MenuEntry entry = menuEntries[index];
                    Rectangle bounds = entry.btp;
                    if (bounds.Contains(touchPoint))
                    {
                        if (AlsaNor.ee) GamePad.SetVibration(PlayerIndex.One, 0f, 0f);
                        switch (gesture.GestureType)
                        {
                            case GestureType.HorizontalDrag:
                                // Horizontal drags act only inside three rows scaled by fk:
                                // 90–146, 148–204 and 206–262. With fk = 2 the middle row spans
                                // 296–408. Drags elsewhere, including the 2-unit gaps, are
                                // ignored.
                                if(gesture.Position.Y >= 206f * AlsaNor.fk && gesture.Position.Y <= 262f * AlsaNor.fk)
                                {
                                    // The delta is added so the entry sees where the finger moved
                                    // to, not where it started.
                                    touchPoint.X += (Int32)gesture.Delta.X;
                                    __n6edc46cd36261c634013a258(index, PlayerIndex.One, touchPoint);
                                }
                                else if(gesture.Position.Y >= 90f * AlsaNor.fk && gesture.Position.Y <= 146f * AlsaNor.fk)
                                {
                                    touchPoint.X += (Int32)gesture.Delta.X;
                                    __n6edc46cd36261c634013a258(index, PlayerIndex.One, touchPoint);
                                }
                                else if(gesture.Position.Y >= 148f * AlsaNor.fk && gesture.Position.Y <= 204f * AlsaNor.fk)
                                {
                                    touchPoint.X += (Int32)gesture.Delta.X;
                                    __n6edc46cd36261c634013a258(index, PlayerIndex.One, touchPoint);
                                }
                                break;
                            case GestureType.Flick:
                            case GestureType.VerticalDrag:
                                // Flicks and vertical drags replace Y with the drag delta rather
                                // than adding it, so the entry receives a movement amount in Y
                                // while X stays the touch position.
                                touchPoint.Y = (Int32)gesture.Delta.Y;
                                __n6edc46cd36261c634013a258(index, PlayerIndex.One, touchPoint);
                                break;
                            default:
                                __n6edc46cd36261c634013a258(index, PlayerIndex.One, touchPoint);
                                break;
                        }
                    }
                }
            }
        }
        protected virtual void __n6edc46cd36261c634013a258(Int32 entryIndex, PlayerIndex playerIndex, Point position)
        {
            if (AlsaNor.ee) GamePad.SetVibration(PlayerIndex.One, 0f, 0f);
            Boolean soundEnabled = AlsaNor.fd.io(RULES.SoundEffects);
            Boolean playSound = false;
            // Sound plays only when the position is in a side margin (X scaled by fl) and below
            // 375 (scaled by fk). The sound setting must also be on, and the entry text must match
            // neither of the two excluded strings.
            if ((position.X > 640f * AlsaNor.fl || position.X < 158f * AlsaNor.fl) && position.Y > 375f * AlsaNor.fk)
            {
                if (!menuEntries[entryIndex].bto.Equals(v.bpr(11411)) && !menuEntries[entryIndex].bto.Equals(v.bpr(5817)))
                    playSound = soundEnabled;
            }
            if (playSound) AudioManager.ay(v.bpr(11421));
            menuEntries[entryIndex].__naf27355a0332e15beb57104f(playerIndex, position);
        }
        protected virtual void __n975e9af3745c3aacf3f48ae9(PlayerIndex playerIndex)
        {
            ExitScreen();
        }
        protected void bmn(Object sender, PlayerIndexEventArgs e)
        {
            __n975e9af3745c3aacf3f48ae9(e.bsj);
        }
        internal override void __naa52cd823b66ae2f51565341()
        {
            base.__naa52cd823b66ae2f51565341();
        }
        internal override void __n02b12c6625d8eb937a299901(GameTime gameTime, Boolean otherScreenHasFocus,
            Boolean coveredByOtherScreen)
        {
            base.__n02b12c6625d8eb937a299901(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            for(Int32 index = 0; index < menuEntries.Count; index++)
            {
                // Only the active screen highlights its selected entry.
                Boolean isSelected = IsActive && (index == selectedEntry);
                menuEntries[index].__na2a5433aaa1a5f9d3ce08df6(this, isSelected, gameTime);
            }
        }
        
        internal override void __n8b9794607bbcacfe485db95b(GameTime gameTime)
        {
            for(Int32 index = 0; index < menuEntries.Count; index++)
            {
                MenuEntry entry = menuEntries[index];
                Boolean isSelected = IsActive && (index == selectedEntry);
                entry.__n0826c3198dc61e263982e3bd(this, isSelected, gameTime, index);
            }
        }
    }
}
