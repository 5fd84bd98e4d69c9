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
    //this state is called once the showdown is over.
    class TexasHoldShowDown : TexasHoldState
    {
        /// <summary>
        /// Showdown adds nothing on entry beyond the base state; all of its behavior comes from
        /// Reveal returning itself.
        /// </summary>
        public TexasHoldShowDown(ref PokerManager manager, ref Player currentPlayer) : base(manager, currentPlayer) { }

        internal override void AfterDeal()
        {
            base.AfterDeal();
        }
        /// <summary>
        /// Returns itself for every action, and amount is ignored, so this state never leads to
        /// another one.
        /// </summary>
        internal override HandState Reveal(int seat, int amount = 0)
        {
            return this;
        }
    }
}
