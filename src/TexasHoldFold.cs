#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace AlsaNor
{
    class TexasHoldFold : TexasHoldState
    {
        public TexasHoldFold(ref PokerManager manager, ref Player currentPlayer) : base(manager, currentPlayer) { }

        internal override void AfterDeal()
        {
            base.AfterDeal();
        }
        /// <summary>
        /// Every action returns this same state and amount is unused, so a folded hand cannot move
        /// on through Reveal.
        /// </summary>
        internal override HandState Reveal(int seat, int amount = 0)
        {
            return this;
        }
    }
}
