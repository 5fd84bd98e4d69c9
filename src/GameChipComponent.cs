using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlsaNor
{
    /// <summary>
    /// Draws the chip amounts of all seats and the pot. Like its siblings, one shared drawer
    /// (AlsaNor.gameChipComponent) does the drawing, and the per-seat holders (GameManager.chipComponents) only store a
    /// position: the drawer is told which holder shows which amount.
    /// </summary>
    internal class GameChipComponent : DrawableGameComponent
    {
        private SpriteBatch spriteBatch;
        private Texture2D marker;
        private Dictionary<GameChipComponent, int> amounts = new Dictionary<GameChipComponent, int>();
        private GameChipComponent pot;
        private int potAmount;
        private GameChipComponent moveFrom;
        private GameChipComponent moveTo;
        private int moveAmount;
        private int moveFrame;
        private int dealer = -1;
        private const int MoveFrames = 20;

        internal int BufferX { get; set; }

        internal int BufferY { get; set; }

        internal GameChipComponent(Game game) : base(game)
        {
            spriteBatch = (SpriteBatch)game.Services.GetService(typeof(SpriteBatch));
        }

        /// <summary>
        /// Position of a holder.
        /// </summary>
        internal void SetPlace(int x, int y)
        {
            BufferX = x;
            BufferY = y;
        }

        /// <summary>
        /// The dealer marker follows this seat.
        /// </summary>
        internal void SetDealer(int seat)
        {
            dealer = seat;
        }

        /// <summary>
        /// Clears the pot display and any chip move.
        /// </summary>
        internal void ClearPot()
        {
            pot = null;
            potAmount = 0;
            moveAmount = 0;
        }

        /// <summary>
        /// Shows amount on the pot holder.
        /// </summary>
        internal void ShowPot(GameChipComponent chips, int amount)
        {
            pot = chips;
            potAmount = amount;
        }

        /// <summary>
        /// Moves the pot to the winner's holder.
        /// </summary>
        internal void MovePotTo(GameChipComponent winnerView)
        {
            MoveChips(pot, winnerView, potAmount);
        }

        /// <summary>
        /// Chip stack of a seat.
        /// </summary>
        internal void ShowStack(Player player, GameChipComponent view, int chips)
        {
            amounts[view] = chips;
        }

        /// <summary>
        /// Chip count of a seat.
        /// </summary>
        internal void ShowCount(Player player, GameChipComponent view, int chips)
        {
            amounts[view] = chips;
        }

        /// <summary>
        /// Moves amount chips from one holder to another, drawn over MoveFrames frames.
        /// </summary>
        internal void MoveChips(GameChipComponent from, GameChipComponent to, int amount)
        {
            moveFrom = from;
            moveTo = to;
            moveAmount = amount;
            moveFrame = 0;
        }

        protected override void LoadContent()
        {
            marker = new Texture2D(GraphicsDevice, 1, 1);
            marker.SetData(new[] { Color.White });
            base.LoadContent();
        }

        public override void Draw(GameTime gameTime)
        {
            if (!AlsaNor.isGameRunning || AlsaNor.isPauseScreenActive) return;
            SpriteFont font = AlsaNor.gameManager.regularFont;
            float scale = AlsaNor.screenScaleFactorX;
            foreach (KeyValuePair<GameChipComponent, int> entry in amounts)
            {
                spriteBatch.DrawString(font, entry.Value.ToString(), new Vector2(entry.Key.BufferX, entry.Key.BufferY), Color.Gold, 0f, Vector2.Zero, scale, SpriteEffects.None, 0f);
            }
            if (pot != null && potAmount > 0)
            {
                spriteBatch.DrawString(font, potAmount.ToString(), new Vector2(pot.BufferX, pot.BufferY), Color.Gold, 0f, Vector2.Zero, scale, SpriteEffects.None, 0f);
            }
            if (moveFrom != null && moveTo != null && moveAmount != 0 && moveFrame < MoveFrames)
            {
                Vector2 start = new Vector2(moveFrom.BufferX, moveFrom.BufferY);
                Vector2 end = new Vector2(moveTo.BufferX, moveTo.BufferY);
                Vector2 at = Vector2.Lerp(start, end, (float)moveFrame++ / MoveFrames);
                spriteBatch.DrawString(font, moveAmount.ToString(), at, Color.Yellow, 0f, Vector2.Zero, scale, SpriteEffects.None, 0f);
            }
            if (dealer >= 0 && AlsaNor.gameManager.chipComponents[dealer] != null && marker != null)
            {
                GameChipComponent seat = AlsaNor.gameManager.chipComponents[dealer];
                spriteBatch.Draw(marker, new Rectangle(seat.BufferX - (int)(14f * scale), seat.BufferY, (int)(10f * scale), (int)(10f * scale)), Color.White);
            }
            base.Draw(gameTime);
        }
    }
}
