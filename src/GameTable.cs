/*
 * Draws the table area (Ditch) for a card game and places seats relative to its top-left corner.
 * LoadContent fetches the "card_holder" texture and the game's shared SpriteBatch, both of which
 * Draw needs. Reset refits Ditch to the viewport, and seat positions follow it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlsaNor
{
    internal class GameTable : DrawableGameComponent
    {
        internal string Graphic { get; private set; }


        internal Texture2D Texture { get; private set; }


        internal Texture2D Corners { get; private set; }
        internal Vector2 Center { get; private set; }


        /// <summary>
        /// This comes from the game services in LoadContent and is null before then. Draw never
        /// calls Begin or End, so the batch must already be open when Draw runs.
        /// </summary>
        protected SpriteBatch _spriteBatch;


        internal Rectangle Ditch { get; private set; }


        internal int PlayerCount { get; private set; }


        /// <summary>
        /// The index must be a valid row of AlsaNor.layoutPositions, or reading the seat throws.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Seat")]
        internal Vector2 this[int index]
        {
            get
            {
                // A seat's place is where its cards are dealt (columns 0-1 of its row in
                // AlsaNor.layoutPositions), taken from the top-left corner of Ditch.
                return new Vector2(this.Ditch.Left + AlsaNor.layoutPositions[index, 0], this.Ditch.Top + AlsaNor.layoutPositions[index, 1]);
            }
        }


        internal GameTable(Rectangle ditch, Vector2 center, int playerCount, string graphic, Game game) : base(game)
        {
            this.Graphic = graphic;
            this.Ditch = ditch;
            this.PlayerCount = playerCount;
            // center is relative to Ditch, so a center of (10, 20) inside a Ditch at (100, 50)
            // gives a Center of (110, 70).
            this.Center = center + new Vector2(ditch.Left, ditch.Top);
        }


        /// <summary>
        /// This constructor leaves PlayerCount at 0 and Center at the zero vector.
        /// </summary>
        internal GameTable(Rectangle ditch, string graphic, Game game) : base(game)
        {
            this.Ditch = ditch;
            this.Graphic = graphic;
        }


        public override void Initialize()
        {
            base.Initialize();
        }


        internal void Reset()
        {
            // Center keeps the value the constructor set and does not follow this change.
            this.Ditch = base.GraphicsDevice.Viewport.Bounds;
        }


        internal void Load()
        {
            this.Corners = AlsaNor.gameManager.cardTextures["card_holder"];
        }


        protected override void LoadContent()
        {
            this.Load();
            this._spriteBatch = (SpriteBatch)base.Game.Services.GetService(typeof(SpriteBatch));
            base.LoadContent();
        }


        public override void Draw(GameTime gameTime)
        {
            // Nothing is drawn until Load has set Corners, or while the current game is
            // _SpadeFive.
            if (this.Corners != null && AlsaNor.CurrentGame != Games._SpadeFive)
            {
                // The texture is stretched to fill all of Ditch.
                this._spriteBatch.Draw(this.Corners, this.Ditch, Color.White);
            }

            base.Draw(gameTime);
        }
    }
}
