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
        public TexasHoldFold(ref PokerManager parent,ref Player play) : base(ref parent, ref play) { }

        public override void StateEntry()
        {
            base.StateEntry();
        }
        /// <summary>
        /// Every action returns this same state and betpot is unused, so a folded hand cannot move
        /// on through ExitLogic.
        /// </summary>
        public override HandState ExitLogic(int action, int betpot = 0)
        {
            return this;
        }
    }
}
