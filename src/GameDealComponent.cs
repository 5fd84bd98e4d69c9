/*
 * Draws the cards dealt to each seat at the table and works out where each card of a hand sits.
 * AddHolder and AttachPile fill three parallel lists of holder components, card piles and players.
 * AttachPile also turns on dealing, and Draw then walks those lists from the index set by
 * ShiftFocus, placing each card with PlaceCard from its holder's base point. Static tables of
 * angles, scales and spacing are indexed by seat and shared by every instance. LoadContent
 * rescales them for the screen, ApplyCompactLayout swaps in a tighter layout, and ClearDeal
 * empties the lists and stops drawing.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Diagnostics.Tracing;

namespace AlsaNor
{
    class GameDealComponent : DrawableGameComponent
    {
        #region members

        private Dictionary<String, Button> buttons = new Dictionary<string, Button>();
        /// <summary>
        /// Taken from the game's services in the constructor. Draw calls Draw on it without Begin
        /// or End, so a batch must already be begun when this component draws.
        /// </summary>
        private SpriteBatch spriteBatch;
        /// <summary>
        /// gameDealComponents, cardPiles and players are parallel: entry i of each belongs to the
        /// same slot, and Draw reads all three with the same i. Entries can be null after
        /// AttachPile pads the lists, after AddHolder adds a holder, or after DetachPile.
        /// </summary>
        private List<GameDealComponent> gameDealComponents = new List<GameDealComponent>();
        private List<CardPile> cardPiles = new List<CardPile>();
        private List<Player> players = new List<Player>();
        /// <summary>
        /// Only ever cleared, by ClearDeal and Dispose.
        /// </summary>
        private List<int> playersIndex = new List<int>();
        /// <summary>
        /// Static, and reseeded by each instance's Initialize, so the last instance to initialize
        /// sets the seed for all of them.
        /// </summary>
        private static Random random;
        /// <summary>
        /// Scratch values reused by Draw for every card; cardArea's X and Y are passed by ref to
        /// PlaceCard.
        /// </summary>
        private Rectangle cardArea = new Rectangle();
        private Rectangle rect = new Rectangle();
        private Vector2 displayPos = Vector2.Zero;
        private Vector2 stackLabelPos = Vector2.Zero;
        /// <summary>
        /// Set by ShiftFocus from the deal-sound rule and read by AttachPile.
        /// </summary>
        private bool dealSoundsOn;
        /// <summary>
        /// One 1x1 texture per card position 0 to 6, created in the constructor and disposed in
        /// Dispose; DrawHighlight stretches it over a rectangle.
        /// </summary>
        private Texture2D[] highlights = new Texture2D[7];
        /// <summary>
        /// Shared scratch: Draw writes seat for each player and rank and suit for each card through
        /// GetCardProperties, and AttachPile also overwrites seat.
        /// </summary>
        private int seat = 0;
        private int rank = 0;
        private int suit = 0;
        /// <summary>
        /// Set by AttachPile and cleared by ClearDeal; Draw renders no cards while it is false.
        /// </summary>
        private bool dealing = false;
        /// <summary>
        /// List index at which Draw begins its walk, set by ShiftFocus.
        /// </summary>
        private int startPos = 0;
        private Game game;
        /// <summary>
        /// Base screen point of this holder's hand, set through SetPlace; Draw and PlaceNextCards
        /// read it and PlaceCard offsets each card from it.
        /// </summary>
        private int bufferX;
        private int bufferY;

        #endregion
        #region properties
        internal int BufferX
        {
            get { return bufferX; }
            set { bufferX = value; }
        }

        internal int BufferY
        {
            get { return bufferY; }
            set { bufferY = value; }
        }
        #endregion
        #region fields

        /// <summary>
        /// Indexed by rank - 1, so ranks run from 1 for "Ace" to 13 for "King".
        /// </summary>
        private static string[] rankNames = new string[]
        {
            "Ace",
            "Two",
            "Three",
            "Four",
            "Five",
            "Six",
            "Seven",
            "Eight",
            "Nine",
            "Ten",
            "Jack",
            "Queen",
            "King"
        };

        /// <summary>
        /// Indexed by suit - 1, so suits run from 1 to 4.
        /// </summary>
        private static string[] suitNames = new string[]
        {
            "Clubs",
            "Diamonds",
            "Hearts",
            "Spades"
        };

        /// <summary>
        /// Sets the base point that Draw reads from this holder when it lays out the cards of the
        /// seat it is attached to.
        /// </summary>
        internal void SetPlace(int X, int Y)
        {
            BufferX = X;
            BufferY = Y;
        }

        /// <summary>
        /// Indexed by seat, 14 entries for seats 0 to 13. PlaceCard uses the entry to choose the
        /// direction a hand spreads, and its integer value to pick a rotation from angleOffsets.
        /// ApplyCompactLayout rewrites entries 2, 4, 8 and 10.
        /// </summary>
        internal static Angles[] angles = new Angles[]
        {
            Angles.TOP_BOTTOM_UPSIDE_HALF,
            Angles.LEFT_RIGHT_TOP,
            Angles.RIGHT_LEFT,
            Angles.TOP_BOTTOM_UPSIDE_HALF,
            Angles.LEFT_RIGHT_TOP,
            Angles.LEFT_RIGHT_TOP,
            Angles.ZERO,
            Angles.LEFT_RIGHT_TOP,
            Angles.RIGHT_LEFT,
            Angles.TOP_BOTTOM_UPSIDE_HALF,
            Angles.LEFT_RIGHT_TOP,
            Angles.LEFT_RIGHT_TOP,
            Angles.TOP_BOTTOM_UPSIDE_HALF,
            Angles.TOP_BOTTOM_UPSIDE_HALF
        };

        /// <summary>
        /// Base sprite scale per seat. LoadContent sets every entry to its base value times
        /// AlsaNor.screenScaleFactorX, and Draw passes the entry for each seat to SpriteBatch.Draw.
        /// </summary>
        internal static double[] cardScales = new double[]
        {
            0.66, 0.66, 0.75, 1.0, 0.75, 0.66, 1.0, 1.0, 1.0, 1.0, 1.0, 1.0, 0.9, 0.9
        };

        /// <summary>
        /// Pixel step between cards in a seat's hand. Entry 6 is 0 and LoadContent does not touch
        /// it, so every card of seat 6 lands on its base point.
        /// </summary>
        internal static int[] offsets = new int[]
        {
            12, 12, 14, 18, 14, 12, 0, 12, 14, 18, 14, 12, 17, 17
        };

        internal static float[] playerOffsets = new float[]
        {
            0f, 3.15f, 1.8375f, 1.575f, 1.3125f, 1.05f, 0f, 3.15f, 1.8375f, 1.575f, 1.3125f, 1.05f
        };

        /// <summary>
        /// Entry k is k * 0.2625, for example entry 4 is 1.05. PlaceCard indexes this by the Angles
        /// value, so every Angles value it meets needs an entry here.
        /// </summary>
        internal static float[] angleOffsets = new float[]
        {
            0f,
            0.2625f,
            0.525f,
            0.7875f,
            1.05f,
            1.3125f,
            1.575f,
            1.8375f,
            2.1f,
            2.3625f,
            2.625f,
            2.8875f,
            3.15f,
            3.4125f
        };

        #endregion
        #region methods

        /// <summary>
        /// Moves (x, y) from a seat's base point to the spot of card number offset in that seat's
        /// hand, and sets rotation from the seat's angle. Card 0 stays on the base point. The step
        /// per card is offsets[player]. For example, LEFT_RIGHT_TOP with spacing 12 and offset 2 adds
        /// 24 to both x and y, and TOP_BOTTOM_UPSIDE_HALF with the same values adds 2 * 13 = 26 to
        /// x only.
        /// </summary>
        internal static void PlaceCard(int player, int offset, ref int x, ref int y, ref float rotation)
        {
            int spacing = offsets[player];
            Angles angle = angles[player];

            // In the tournament-style modes, and in Omaha, where each of the user's cards lies under
            // its card-select button, seat AlsaNor.humanSeat takes its spacing from AlsaNor.cardWidth
            // scaled by AlsaNor.screenScaleFactorX, plus 4, instead of the table entry.
            if (player == AlsaNor.humanSeat &&
                (AlsaNor.CurrentGame == Games.Omaha ||
                 AlsaNor.CurrentGame == Games.SPEEDTOURNAMENT ||
                 AlsaNor.CurrentGame == Games.TOURNAMENT ||
                 AlsaNor.CurrentGame == Games.FREEZEOUT ||
                 AlsaNor.CurrentGame == Games.SATELLITE ||
                 AlsaNor.CurrentGame == Games.SHOOTOUT))
            {
                spacing = (int)(AlsaNor.cardWidth * AlsaNor.screenScaleFactorX) + 4;
            }

            // Seat 12 spreads along x by the plain spacing with rotation angleOffsets[0], whatever
            // angles[12] holds.
            if (player == 12)
            {
                x += (offset * spacing);
                rotation = angleOffsets[0];
            }

            else
            {
                // Every case multiplies by offset, so offset 0 leaves x and y unchanged in each
                // direction.
                rotation = angleOffsets[(int)angle];

                switch (angle)
                {
                    case Angles.BOTTOM_TOP:
                        y -= (offset * spacing);
                        break;
                    case Angles.TOP_BOTTOM:
                        x += (offset * spacing);
                        // Example: spacing 12 and offset 2 move x by 24 and y up by 96.
                        y -= (offset * spacing) * 4;
                        break;
                    case Angles.LEFT_RIGHT:
                        // Example: spacing 14 and offset 3 give x += 42 - 12 = 30 and y -= 84 - 12
                        // = 72.
                        x += (offset * spacing) - 4 * offset;
                        y -= (offset * spacing * 2 - 4 * offset);
                        break;
                    case Angles.RIGHT_LEFT:
                        x += (offset * spacing);
                        y -= (offset * spacing);
                        break;
                    case Angles.RIGHT_LEFT_TOP:
                        x += (offset * spacing);
                        // Integer division: spacing 12 and offset 3 move y up by 36 / 2 = 18.
                        y -= (offset * spacing) / 2;
                        break;
                    case Angles.TOP_BOTTOM_UPSIDE:
                        x += (offset * spacing);
                        // Example: spacing 14 and offset 3 give y -= 42 / 4 + 6 = 10 + 6 = 16, the
                        // division dropping the remainder.
                        y -= (offset * spacing) / 4 + 2 * offset;
                        break;
                    case Angles.TOP_BOTTOM_UPSIDE_HALF:
                        x += offset * (spacing + 1);
                        break;
                    case Angles.RIGHT_LEFT_BOTTOM:
                        x += (offset * spacing);
                        y += (offset * spacing) / 4 + 2 * offset;
                        break;
                    case Angles.LEFT_RIGHT_BOTTOM:
                        x += (offset * spacing);
                        y += (offset * spacing) / 2;
                        break;
                    case Angles.LEFT_RIGHT_TOP:
                        x += (offset * spacing);
                        y += (offset * spacing);
                        break;
                    case Angles.TOP_BOTTOM_UPSIDE_ONEQUARTER:
                        x += (offset * spacing) - 4 * offset;
                        y += (offset * spacing * 2 - 4 * offset);
                        break;
                    case Angles.TOP_BOTTOM_UPSIDE_ONEQUARTER_PRIME:
                        x += (offset * spacing);
                        y += (offset * spacing) * 4;
                        break;
                    case Angles.RIGHT_LEFT_TOP_HALF:
                        y += (offset * spacing);
                        break;
                    // Any other angle spreads the same way as TOP_BOTTOM_UPSIDE_HALF.
                    default:
                        x += offset * (spacing + 1);
                        break;
                }
            }
        }

        internal GameDealComponent(Game game) : base(game)
        {
            // The SpriteBatch must be registered in game.Services before this component is built,
            // since the cast yields null when none is. The graphics device must also exist,
            // because the highlight textures are created below.
            spriteBatch = (SpriteBatch)game.Services.GetService(
                typeof(SpriteBatch));
            this.game = game;
            for (int i = 0; i < 7; i++)
            {
                highlights[i] = new Texture2D(game.GraphicsDevice, 1, 1);
            }
            bufferX = 0;
            bufferY = 0;
        }

        protected override void Dispose(bool disposing)
        {
            // The highlight textures are released only on explicit disposal; the seat lists are
            // left as they are.
            if (disposing)
            {
                playersIndex.Clear();
                foreach (Texture2D color in highlights)
                {
                    color.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        internal void ClearDeal()
        {
            // Empties every seat list and stops Draw. The static layout tables and startPos keep
            // their values for the next deal.
            ClearLists();
            playersIndex.Clear();
            dealing = false;
        }

        public override void Initialize()
        {
            // The seed is the current second, so it lies between 0 and 59.
            random = new Random(DateTime.Now.Second);
            base.Initialize();
        }

        protected override void LoadContent()
        {
            #region PositionFixes

            // These tables are static, so every instance shares them. Each entry is set from its
            // base number times AlsaNor.screenScaleFactorX, not multiplied in place, so loading content again does
            // not compound the scale.
            cardScales[0] =
                cardScales[1] =
                cardScales[5] = 0.66 * AlsaNor.screenScaleFactorX;

            cardScales[2] =
                cardScales[4] = 0.75 * AlsaNor.screenScaleFactorX;

            cardScales[3] =
                cardScales[6] =
                cardScales[7] =
                cardScales[8] =
                cardScales[9] =
                cardScales[10] =
                cardScales[11] =
                cardScales[12] =
                cardScales[13] = 1.0 * AlsaNor.screenScaleFactorX;

            // The cast drops the fraction: at scale 1.5, 12 becomes 18 and 17 becomes 25.
            offsets[0] = offsets[1] = offsets[5] = offsets[7] = offsets[11] = (int)(12f * AlsaNor.screenScaleFactorX);
            offsets[2] = offsets[4] = offsets[8] = offsets[10] = (int)(14f * AlsaNor.screenScaleFactorX);
            offsets[3] = offsets[9] = (int)(18f * AlsaNor.screenScaleFactorX);
            offsets[12] = offsets[13] = (int)(17f * AlsaNor.screenScaleFactorX);

            base.LoadContent();
            #endregion
        }

        /// <summary>
        /// Changes the static angles as well as the scales. LoadContent resets only cardScales and
        /// offsets, so after this call seats 2, 4, 8 and 10 keep their compact angles.
        /// </summary>
        internal void ApplyCompactLayout()
        {
            // Offsets are not changed here, so card spacing stays as LoadContent set it.
            cardScales[0] =
                cardScales[1] =
                cardScales[5] =
                cardScales[6] =
                cardScales[7] =
                cardScales[11] = 0.58f * AlsaNor.screenScaleFactorX;

            cardScales[2] =
                cardScales[4] =
                cardScales[8] =
                cardScales[10] = 0.63 * AlsaNor.screenScaleFactorX;

            cardScales[3] =
                cardScales[9] =
                cardScales[12] =
                cardScales[13] = 0.95 * AlsaNor.screenScaleFactorX;

            angles[2] = angles[8] = Angles.LEFT_RIGHT_TOP;
            angles[4] = angles[10] = Angles.TOP_BOTTOM_UPSIDE_HALF;
        }

        public override void Draw(GameTime gameTime)
        {
            if (!AlsaNor.isGameRunning || AlsaNor.isPauseScreenActive) return;
            if (AlsaNor.popupShowing) return;

            // Any exception in the walk, such as an index past the end of the lists or a null
            // entry, ends drawing for this frame and is written to Trace below.
            try
            {
                if (dealing)
                {
                    int playersCalculated = 0;
                    int stacked = 0;
                    int flags = 0;
                    float angle = 0f;
                    // The loop visits max * 2 + 1 slots, starting at startPos and wrapping to 0.
                    // In the modes whose range is 0 to max * 2 - 1, one slot is therefore visited
                    // twice in a frame.
                    int max = AlsaNor.gameManager.numberOfPlayers();

                    for (int i = startPos; playersCalculated <= max * 2; playersCalculated++)
                    {
                        seat = players[i].GetSeat();
                        // cardScales is indexed by PlayerID and used as the sprite scale, while the
                        // lists are indexed by i.
                        float newScale = (float)cardScales[seat];

                        if (players[i].folded)
                        {
                            // A folded player gets a single card image at columns 8 and 9 of
                            // layoutPositions for their list index; a value of 0 or less in column
                            // 8 hides it.
                            if (AlsaNor.layoutPositions[i, 8] > 0)
                            {
                                displayPos.X = AlsaNor.layoutPositions[i, 8];
                                displayPos.Y = AlsaNor.layoutPositions[i, 9];
                                int handCardCount = (cardPiles[i] == null) ? 0 : cardPiles[i].Count();

                                // The texture chosen depends on the game. In TOURNAMENT2 and
                                // CASINO it also depends on the hand holding at least five cards,
                                // while in TOURNAMENT the count does not matter.
                                if (AlsaNor.CurrentGame == Games.TOURNAMENT
                                    || (AlsaNor.CurrentGame == Games.TOURNAMENT2 && handCardCount >= 5)
                                    || (AlsaNor.CurrentGame == Games.CASINO && handCardCount >= 5))
                                    spriteBatch.Draw(AlsaNor.gameManager.cardTextures["78"], displayPos, null, Color.White, 0f, Vector2.Zero, newScale, SpriteEffects.None, 0.1f);
                                else
                                    spriteBatch.Draw(AlsaNor.gameManager.cardTextures["77"], displayPos, null, Color.White, 0f, Vector2.Zero, newScale, SpriteEffects.None, 0.1f);
                            }
                        }

                        else
                        {
                            if (cardPiles[i] != null)
                            {
                                for (int j = 0; j < cardPiles[i].Count(); j++)
                                {
                                    Card t = cardPiles[i].GetCard(j);
                                    // flags is a bit field; bits 1, 4 and 8 are tested below.
                                    t.GetCardProperties(ref rank, ref suit, ref flags);

                                    // Every card restarts from the holder's base point, because
                                    // PlaceCard adds card j's step to the values it is given.
                                    cardArea.X = gameDealComponents[i].BufferX;
                                    cardArea.Y = gameDealComponents[i].BufferY;

                                    PlaceCard(seat, j, ref cardArea.X, ref cardArea.Y, ref angle);
                                    displayPos.X = cardArea.X;
                                    displayPos.Y = cardArea.Y;

                                    // Flag bit 1 or bit 8 draws the card back for every seat
                                    // except AlsaNor.humanSeat. That seat always sees its face, with a
                                    // highlight behind it where needed.
                                    if (((flags & 1) > 0 || (flags & 8) > 0) && seat != AlsaNor.humanSeat)
                                    {
                                        spriteBatch.Draw(AlsaNor.gameManager.cardTextures["73"], displayPos, null, Color.White, 0f, Vector2.Zero, newScale, SpriteEffects.None, (j + 1) * 0.1f);
                                    }
                                    else
                                    {
                                        if (seat == AlsaNor.humanSeat)
                                        {
                                            // The highlight is the card's scaled size grown by 2
                                            // pixels on each side; for example, a 70x100 texture
                                            // at scale 1 gives a 74x104 rectangle at (x - 2, y -
                                            // 2).
                                            rect.X = (int)displayPos.X - 2;
                                            rect.Y = (int)displayPos.Y - 2;
                                            rect.Width = (int)(AlsaNor.gameManager.cardTextures["73"].Width * newScale + 4f);
                                            rect.Height = (int)(AlsaNor.gameManager.cardTextures["73"].Height * newScale + 4f);

                                            // Bit 8 takes precedence and gives a red highlight
                                            // even when AlsaNor.highlightUserCards is off.
                                            if ((flags & 8) > 0)
                                            {
                                                DrawHighlight(j, rect, Color.Red);
                                            }
                                            else if (AlsaNor.highlightUserCards)
                                            {
                                                DrawHighlight(j, rect, Color.PaleGreen);
                                            }
                                        }

                                        // The depth (j + 1) * 0.1 grows with the card's position
                                        // in the hand, and an overlay drawn below uses (j + 2) *
                                        // 0.1.
                                        spriteBatch.Draw(AlsaNor.gameManager.cardTextures[CardTextureKey(suit, rank)], displayPos, null, Color.White, 0f, Vector2.Zero, newScale, SpriteEffects.None, (j + 1) * 0.1f);
                                    }

                                    // Texture "79" is laid over the card: for other seats on bit
                                    // 4, for seat AlsaNor.humanSeat on bit 8.
                                    if (((flags & 4) > 0 && seat != AlsaNor.humanSeat) || ((flags & 8) > 0 && seat == AlsaNor.humanSeat))
                                    {
                                        spriteBatch.Draw(AlsaNor.gameManager.cardTextures["79"], displayPos, null, Color.White, 0f, Vector2.Zero, newScale, SpriteEffects.None, (j + 2) * 0.1f);
                                    }

                                    if (AlsaNor.CurrentGame != Games.RANDOM_DEAL)
                                    {
                                        stacked = cardPiles[i].BuffStackCount();
                                        // X moves to a fixed column scaled by screenScaleFactorX
                                        // while Y keeps the current card's spot. Because this sits
                                        // inside the card loop, the stack is drawn again for each
                                        // card in the hand.
                                        displayPos.X = 210f * AlsaNor.screenScaleFactorX;
                                        stackLabelPos = displayPos;
                                        stackLabelPos.X += 13f * AlsaNor.screenScaleFactorX + 4;
                                        stackLabelPos.Y += 32f * AlsaNor.screenScaleFactorX + 8;

                                        // Draws one card back per card in the pile, each shifted 1
                                        // pixel down and right, so the pile shows as a diagonal
                                        // stack. The label position moves the same way.
                                        while (stacked-- > 0)
                                        {
                                            spriteBatch.Draw(AlsaNor.gameManager.cardTextures["73"], displayPos, null, Color.White, 0f, Vector2.Zero, newScale, SpriteEffects.None, (j + 1) * 0.1f);
                                            displayPos.X += 1;
                                            stackLabelPos.X += 1;
                                            displayPos.Y += 1;
                                            stackLabelPos.Y += 1;
                                            spriteBatch.DrawString(AlsaNor.gameManager.regularFont, "", stackLabelPos, Color.Orange, 0f, Vector2.Zero, AlsaNor.screenScaleFactorX, SpriteEffects.None, 0f);
                                        }
                                    }
                                }
                            }
                        }

                        // The condition holds for TOURNAMENT, RANDOM_DEAL, CASINO and TOURNAMENT2,
                        // where i wraps after max * 2 - 1: max 3 gives indexes 0 to 5. Other games
                        // wrap after max * 2, giving 0 to 6.
                        if (!(AlsaNor.CurrentGame != Games.TOURNAMENT && AlsaNor.CurrentGame != Games.RANDOM_DEAL && AlsaNor.CurrentGame != Games.CASINO) ||
                            AlsaNor.CurrentGame == Games.TOURNAMENT2)
                        {
                            i = i < max * 2 - 1 ? ++i : 0;
                        }

                        else
                        {
                            i = i < max * 2 ? ++i : 0;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(EventLevel.Error, "There was an error getting in GameDealComponent; the error was " + e.ToString());
            }
            // Reached even after an exception is caught, so the base class still draws.
            base.Draw(gameTime);
        }

        /// <summary>
        /// The index must be below 7, the length of highlights. Each call rewrites that 1x1 texture
        /// with the colour given.
        /// </summary>
        void DrawHighlight(int index, Rectangle r, Color c)
        {
            // SetData replaces the texture's single pixel, and the same colour is passed as the
            // tint, so the pixel is multiplied by it once more.
            highlights[index].SetData(new[] { c });
            spriteBatch.Draw(highlights[index], r, c);
        }

        internal void AddHolder(GameDealComponent gdc, Player player)
        {
            int i;
            // A holder already in the list, found by IndexOf, keeps its slot but gets the new
            // player and an empty pile. A new holder is appended with an empty pile.
            if((i = gameDealComponents.IndexOf(gdc)) == -1)
            {
                gameDealComponents.Add(gdc);
                cardPiles.Add(null);
                players.Add(player);
            }
            else
            {
                gameDealComponents[i] = gdc;
                cardPiles[i] = null;
                players[i] = player;
            }
        }

        internal void AttachPile(Player p, GameDealComponent holder, CardPile c)
        {
            // Lists are indexed by seat here, unlike AddHolder, which uses each
            // component's position in its list. Seats below this one not in the lists yet are
            // held by empty entries, so p lands at index seat.
            seat = p.GetSeat();

            // Example: with 2 entries and seat 4, null entries fill slots 2 and 3, and p, holder
            // and c land at index 4.
            if (players.Count <= seat)
            {
                while (players.Count < seat)
                {
                    players.Add(null);
                    gameDealComponents.Add(null);
                    cardPiles.Add(null);
                }
                players.Add(p);
                gameDealComponents.Add(holder);
                cardPiles.Add(c);
            }
            else
            {
                gameDealComponents[seat] = holder;
                cardPiles[seat] = c;
                players[seat] = p;
            }

            // Setting dealing makes Draw start rendering the attached piles on the next frame.
            dealing = true;
            if (!dealSoundsOn || AlsaNor.soundsMuted) return;
            // random.Next(1, 5) returns 1 to 4, so one of "wood1" to "wood4" is played.
            AudioManager.PlaySound("wood" + random.Next(1, 5));
        }

        internal void PlaceNextCards(Player p, ref GameDealComponent holder, ref PlayerPile piles, int count, int cardCount)
        {
            Rectangle r = new Rectangle();
            Rectangle area = new Rectangle();
            float rotation = 0f;
            int id = p.GetSeat();

            r.X = holder.BufferX;
            r.Y = holder.BufferY;

            int remaining = cardCount;
            int index = remaining - 1;
            // count becomes the number of cards left alone. With cardCount 5 and count 2 it is 3,
            // so the loop runs for index 4 and then index 3, the last two cards.
            count = cardCount - count;

            while (remaining > count)
            {
                area.X = r.Left;
                area.Y = r.Top;
                PlaceCard(id, index, ref area.X, ref area.Y, ref rotation);
                index--;
                remaining--;
            }
        }

        internal void DetachPile(Player p, GameDealComponent holder, CardPile c)
        {
            for (int i = 0; i < players.Count; i++)
            {
                // Only the first matching slot is changed. The player and holder stay in place, so
                // Draw still reads that slot and shows the folded image if the player folded.
                if (players[i] == p)
                {
                    cardPiles[i] = null;
                    return;
                }
            }
        }

        /// <summary>
        /// Ends a card transfer through the dealer: the dealer's pile is shown again with its
        /// holder.
        /// </summary>
        internal void FinishTransfer(GameDealComponent holder, Player dealer)
        {
            // Through AttachPile this also sets dealing and may play a deal sound.
            AttachPile(dealer, holder, dealer.cards);
        }

        /// <summary>
        /// suit must be 1 to 4 and rank 1 to 13, and any other value throws
        /// IndexOutOfRangeException. For example, suit 3 with rank 12 gives "Queen of Hearts".
        /// </summary>
        internal static string CardTextureKey(int suit, int rank)
        {
            // The key of a card face in the texture table, e.g. "Ace of Clubs".
            return String.Format("{1} of {0}", suitNames[suit - 1], rankNames[rank - 1]);
        }

        /// <summary>
        /// Reads the deal-sound rule once here. AttachPile plays a sound only when
        /// this was true and AlsaNor.soundsMuted is false.
        /// </summary>
        internal void ShiftFocus(int startSeat)
        {
            dealSoundsOn = AlsaNor.gameManager.IsRuleEnabled(RULES.DEAL_SOUNDS);
            // Draw uses startSeat directly as a list index, so it must be below the length of the
            // lists.
            startPos = startSeat;
        }

        internal void ClearLists()
        {
            // The three lists are cleared together so that their indexes stay aligned.
            gameDealComponents.Clear();
            cardPiles.Clear();
            players.Clear();       
        }
        #endregion
    }
}
