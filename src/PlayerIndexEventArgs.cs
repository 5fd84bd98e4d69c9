/*
 * Carries a player index and a touch point through menu selection events; the scroll handlers read
 * TouchPoint.Y as a signed scroll step.
 */
using System;
using Microsoft.Xna.Framework;

namespace AlsaNor
{
    class PlayerIndexEventArgs : EventArgs
    {
        PlayerIndex playerIndex;
        Point touchPoint;

        internal PlayerIndexEventArgs(PlayerIndex playerIndex, Point touchPoint)
        {
            this.playerIndex = playerIndex;
            this.touchPoint = touchPoint;
        }

        internal PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }

        internal Point TouchPoint
        {
            get { return touchPoint; }
        }
    }
}
