/*
 * Turns a Texas Hold'em seat's last action into display text and resets the seat's hand state when
 * its play style changes. GetActionText maps the numeric lastAction code to a label from the
 * manager's Guide table. SetPlayStyle first lets any existing state run AfterDeal, then replaces
 * it with a fresh TexasHoldState bound to this player.
 */
using System;

namespace AlsaNor
{
    class TexasHoldPlayer : Player
    {
        internal TexasHoldPlayer(string playerName, PokerManager pokerManager, int seatIndex) : base(playerName, pokerManager, seatIndex)
        { }

        internal TexasHoldPlayer(PokerManager pokerManager, ref Player source) : base(pokerManager, ref source)
        { }

        internal void Deal()
        { }

        internal override void GetActionText(ref string action, ref string amount)
        {
            action = null;
            amount = null;
            // A zero code returns early with both outputs null. The switch has no default, so
            // codes other than 1 to 5 and 12 also leave both outputs null.
            if (lastAction == 0) return;
            switch (lastAction)
            {
                case 1:
                    action = manager.Guide[41];
                    break;
                case 2:
                    action = manager.Guide[42];
                    // Only bet-type actions (codes 2, 4 and 5) fill the amount text, formatting
                    // the amount through the same template entry.
                    amount = string.Format(manager.Guide[56], actionAmount);
                    break;
                case 3:
                    action = manager.Guide[43];
                    break;
                case 4:
                    action = manager.Guide[44];
                    amount = string.Format(manager.Guide[56], actionAmount);
                    break;
                case 5:
                    action = manager.Guide[45];
                    amount = string.Format(manager.Guide[56], actionAmount);
                    break;
                case 12:
                    action = manager.Guide[46];
                    break;
            }
        }

        internal override void SetPlayStyle(int value)
        {
            // A null state skips the AfterDeal call; in either case playStyle is stored before the
            // new state object is built.
            if (state != null)
            {
                state.AfterDeal();
            }
            playStyle = value;
            state = new TexasHoldState(manager, this);
        }

    }
}
