/*
 * Shows short action captions and quotes for the players at a card table, and can play a voice
 * clip when a caption first appears. ClearTexts and AddHolder build four parallel lists with one
 * slot per seat. SetQuote and ShowActionText fill a seat's slot, and SetPlayer picks the seat to
 * caption and reads whether voices are on. Draw uses the selected seat's slot to draw its caption
 * with a shadow and counts frames to end it. It also draws per-seat markers and quotes at
 * positions from the shared layout table. Every list lookup is by seat index, so the lists must be
 * built before captions are set or drawn.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace AlsaNor
{
	class GameBetComponent : DrawableGameComponent
	{
		#region Initiate Components

		Game game;

		#endregion Initiate Components

		#region Initiate Variable

		/// <summary>
		/// Frames drawn for the current caption. ShowActionText and the expiry branch in Draw reset
		/// it to 0, and the value 1 marks the one frame where a voice may start.
		/// </summary>
		int captionFrame;

		/// <summary>
		/// Seat recorded on caption frames that do not start a voice. Draw compares it with the
		/// current seat and skips the voice when they match.
		/// </summary>
		int lastSoundPlayer;

		internal static int mindOfPosition = 13;
		/// <summary>
		/// Seat of the most recent ShowActionText call. It is set even when that call returns
		/// without a caption.
		/// </summary>
		int actingSeat;

		/// <summary>
		/// Seat whose caption Draw shows, set by SetPlayer and by ShowActionText, and used as the
		/// index into all four lists.
		/// </summary>
		int player;
		int textX;
		int textY;
		string sayWhat;
		/// <summary>
		/// captionPositions, quotes, captions and actionCodes are parallel lists indexed by seat,
		/// and AddHolder and ClearTexts keep them the same length.
		/// </summary>
		List<Vector2> captionPositions;
		List<string> quotes;
		List<string> captions;
		List<int> actionCodes;
		/// <summary>
		/// Scratch position reused by every DrawString call in Draw; each step overwrites or nudges
		/// it.
		/// </summary>
		Vector2 textVector;
		Random voiceRandom;
		/// <summary>
		/// Shared batch used by Draw, which calls DrawString without Begin or End, so the batch
		/// must already be open when Draw runs.
		/// </summary>
		SpriteBatch spriteBatch;
		bool captionShowing;
		/// <summary>
		/// False until SetPlayer reads the PlayerVoices rule, so no voice plays before SetPlayer
		/// has been called.
		/// </summary>
		bool voicesOn;
		int selectedPlayer;

		#endregion Initiate Variable

		#region Advanced Getter Setter Methods

		internal int TextX
		{
			get { return textX; }
			set { textX = value; }
		}

		internal int TextY
		{
			get { return textY; }
			set { textY = value; }
		}

		/// <summary>
		/// Sets both text coordinates at once. AddHolder and ShowActionText read them from a holder
		/// instance to place that seat's caption.
		/// </summary>
		internal void SetCoors(int x, int y)
		{
			textX = x;
			textY = y;

		}

		#endregion Advanced Getter Setter Methods

		internal GameBetComponent(Game game) : base(game)
		{
			this.game = game;
			captionPositions = new List<Vector2>();
			quotes = new List<string>();
			captions = new List<string>();
			actionCodes = new List<int>();
			// GetService returns null when no SpriteBatch is registered, so the service must be
			// added before this component is built, or every DrawString in Draw throws and is only
			// logged.
			spriteBatch = (SpriteBatch)game.Services.GetService(typeof(SpriteBatch));
		}

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		#endregion Dispose

		#region Important methods

		/// <summary>
		/// Empties all per-seat lists. AddHolder must rebuild one entry per seat before a caption or
		/// Draw indexes them again.
		/// </summary>
		internal void ClearTexts()
		{
			captionPositions.Clear();
			captions.Clear();
			quotes.Clear();
			actionCodes.Clear();
			captionShowing = false;
		}

		/// <summary>
		/// Stores the quote for the parent's seat. A null quote keeps the previous one, and the
		/// seat index must already exist in quotes.
		/// </summary>
		internal void SetQuote(Player parent, GameBetComponent holder, string say)
		{
			if (say == null) return;
			quotes[parent.GetSeat()] = say;
		}

		/// <summary>
		/// Draws in two passes: the selected seat's action caption, with an optional quote and a
		/// first-frame voice, then the per-seat marker and quote texts. The frame counter and
		/// caption flags change here, so Draw also decides when a caption ends.
		/// </summary>
		public override void Draw(GameTime gameTime)
		{
			// Nothing runs while no game is running or the pause screen is up, not even base.Draw,
			// and the caption frame count is frozen meanwhile.
			if (!AlsaNor.isGameRunning || AlsaNor.isPauseScreenActive) return;
			try
			{
				// Captions draw while captionShowing is set, or while captionFrame is still inside the fade
				// window. The window is textDuration/4 in fast mode and textDuration*2 otherwise.
				// For example, textDuration 100 gives a window of 25 or 200 frames.
				if (captionShowing || (captionFrame > 0 && captionFrame < (AlsaNor.fastMode ? AlsaNor.textDuration >> 2 : AlsaNor.textDuration << 1)))
				{
					// A seat that ShowActionText never filled still holds Y 0 from AddHolder, so
					// nothing is drawn for it and the frame counter does not advance.
					if (captionPositions[player].Y > 0f)
					{
						// captionFrame counts drawn frames and is incremented after the compare, so a
						// caption lives textDuration*2 frames. Once it passes that, the else
						// branch clears captionFrame and captionShowing.
						if (captionFrame++ < AlsaNor.textDuration << 1)
						{
							textVector.X = captionPositions[player].X;
							textVector.Y = captionPositions[player].Y;
							// Each text is drawn twice, black at 1.015 times the scale and then
							// yellow one pixel higher, which leaves a dark shadow around the
							// yellow text.
							spriteBatch.DrawString(AlsaNor.gameManager.regularFont, captions[player], textVector, Microsoft.Xna.Framework.Color.Black, 0, Vector2.Zero, AlsaNor.screenScaleFactorX * 1.015f, SpriteEffects.None, 0);
							textVector.Y--;
							spriteBatch.DrawString(AlsaNor.gameManager.regularFont, captions[player], textVector, Microsoft.Xna.Framework.Color.Yellow, 0, Vector2.Zero, AlsaNor.screenScaleFactorX, SpriteEffects.None, 0);
							if (AlsaNor.CurrentGameMode == GameModes.ignition && AlsaNor.showQuotes && quotes[player].Length > 0)
							{
								textVector.X++;
								textVector.Y = textVector.Y + 18f * AlsaNor.screenScaleFactorY + 2f;
								Vector2 size = AlsaNor.gameManager.regularFont.MeasureString(quotes[player]);
								// The quote is pulled left so that it ends 10 pixels inside the
								// viewport. For example, with width 800, X 700 and a quote 150
								// wide, it ends at 850, is 60 past 790, and moves to X 640.
								if (textVector.X + size.X > game.GraphicsDevice.Viewport.Width - 10)
								{
									textVector.X -= textVector.X + size.X - (game.GraphicsDevice.Viewport.Width - 10);
								}

								spriteBatch.DrawString(AlsaNor.gameManager.regularFont, "\"" + quotes[player] + "\"", textVector, Color.Black, 0, Vector2.Zero, AlsaNor.screenScaleFactorX * 1.015f, SpriteEffects.None, 0);
								textVector.Y--;

								spriteBatch.DrawString(AlsaNor.gameManager.regularFont, "\"" + quotes[player] + "\"", textVector, Color.Yellow, 0, Vector2.Zero, AlsaNor.screenScaleFactorX, SpriteEffects.None, 0);
							}
							// Voice plays only on the first frame of a caption (captionFrame == 1 after
							// the increment). It is skipped when the same seat spoke last, in
							// DoubleBoard, in fast mode, or when the media player is stopped.
							if (captionFrame == 1 && voicesOn && AlsaNor.CurrentGame != Games.DoubleBoard && !AlsaNor.fastMode && MediaPlayer.State != MediaState.Stopped && lastSoundPlayer != player)
							{
								// A new generator is made for each voice, seeded with the current
								// millisecond (0 to 999).
								voiceRandom = new Random(DateTime.Now.Millisecond);
								// Seats 1 to 5 each map the stored action code to a clip. Seat 0
								// and any code without a case play nothing.
								switch (player)
								{
									case 4:
										switch (actionCodes[player])
										{
											case 20:
												AudioManager.PlaySecondarySound(Sounds.f3);
												break;

											case 1:
												AudioManager.PlaySecondarySound(Sounds.f3);
												break;

											case 2:
												AudioManager.PlaySecondarySound(Sounds.f3);
												break;

											case 3:
												AudioManager.PlaySecondarySound(Sounds.f3);
												break;

											case 4:
												AudioManager.PlaySecondarySound(Sounds.f2);
												break;

											case 5:
												AudioManager.PlaySecondarySound(Sounds.j4);
												break;

										}
										break;

									case 1:
										switch (actionCodes[player])
										{
											case 20:
												AudioManager.PlaySecondarySound(Sounds.j11);
												break;

											case 1:
												// Draw 0 to 3: results 0, 1 and 3 play j2 and 2
												// plays f7, so j2 comes up about three times in
												// four.
												switch (voiceRandom.Next(0, 4))
												{
													case 0:
													case 1:
														if (AlsaNor.gameManager.handsPlayed > 100)
														{
															AudioManager.PlaySecondarySound(Sounds.j2);
														}
														else
														{
															AudioManager.PlaySecondarySound(Sounds.j2);
														}

														break;

													case 2:
														AudioManager.PlaySecondarySound(Sounds.f7);
														break;

													case 3:
														AudioManager.PlaySecondarySound(Sounds.j2);
														break;
												}
												break;

											case 2:
												AudioManager.PlaySecondarySound(Sounds.f2);
												break;

											case 3:
												AudioManager.PlaySecondarySound(Sounds.j6);
												break;

											case 4:
												AudioManager.PlaySecondarySound(Sounds.j12);
												break;

											case 5:
												AudioManager.PlaySecondarySound(Sounds.j4);
												break;
										}
										break;

									case 2:
										switch (actionCodes[player])
										{
											case 20:
												AudioManager.PlaySecondarySound(Sounds.j30);
												break;

											case 1:
												switch (voiceRandom.Next(0, 4))
												{
													case 0:
														AudioManager.PlaySecondarySound(Sounds.j5);
														break;

													case 1:
														AudioManager.PlaySecondarySound(Sounds.f3);
														break;

													case 2:
														AudioManager.PlaySecondarySound(Sounds.j13);
														break;

													case 3:
														AudioManager.PlaySecondarySound(Sounds.j5);
														break;
												}
												break;

											case 2:
												AudioManager.PlaySecondarySound(Sounds.f5);
												break;

											case 3:
												AudioManager.PlaySecondarySound(Sounds.j6);
												break;

											case 4:
												AudioManager.PlaySecondarySound(Sounds.j7);
												break;

											case 5:
												AudioManager.PlaySecondarySound(Sounds.j10);
												break;
										}
										break;

									case 5:
										switch (actionCodes[player])
										{
											case 20:
												AudioManager.PlaySecondarySound(Sounds.f4);
												break;

											case 1:
												// More than 100 hands played switches this seat's
												// clip for code 1 from j8 to j3.
												if (AlsaNor.gameManager.handsPlayed > 100)
												{
													AudioManager.PlaySecondarySound(Sounds.j3);
												}
												else
												{
													AudioManager.PlaySecondarySound(Sounds.j8);
												}
												break;

											case 2:
												AudioManager.PlaySecondarySound(Sounds.j14);
												break;

											case 3:
												AudioManager.PlaySecondarySound(Sounds.j17);
												break;

											case 4:
												AudioManager.PlaySecondarySound(Sounds.j18);
												break;

											case 5:
												AudioManager.PlaySecondarySound(Sounds.j21);
												break;
										}
										break;

									// This seat has cases only for codes 1, 4 and 5, so codes 2, 3
									// and 20 stay silent.
									case 3:
										switch (actionCodes[player])
										{
											case 1:
												// Only draws 0 to 6 of the 15 possible values pick a
												// clip, so this seat stays silent for code 1 on
												// about 8 draws in 15.
												switch (voiceRandom.Next(0, 15))
												{
													case 0:
														AudioManager.PlaySecondarySound(Sounds.g8);
														break;

													case 1:
														AudioManager.PlaySecondarySound(Sounds.g9);
														break;

													case 2:
														AudioManager.PlaySecondarySound(Sounds.g10);
														break;

													case 3:
														AudioManager.PlaySecondarySound(Sounds.g12);
														break;

													case 4:
														AudioManager.PlaySecondarySound(Sounds.g13);
														break;

													case 5:
														AudioManager.PlaySecondarySound(Sounds.g15);
														break;

													case 6:
														AudioManager.PlaySecondarySound(Sounds.g3);
														break;
												}
												break;

											case 4:
												// Draws 0 to 8 of 20 pick a clip, and the other 11
												// play nothing.
												switch (voiceRandom.Next(0, 20))
												{
													case 0:
														AudioManager.PlaySecondarySound(Sounds.g5);
														break;

													case 1:
														AudioManager.PlaySecondarySound(Sounds.g7);
														break;

													case 2:
														AudioManager.PlaySecondarySound(Sounds.g2);
														break;

													case 3:
														AudioManager.PlaySecondarySound(Sounds.g14);
														break;

													case 4:
														AudioManager.PlaySecondarySound(Sounds.g11);
														break;

													case 5:
														AudioManager.PlaySecondarySound(Sounds.g17);
														break;

													case 6:
														AudioManager.PlaySecondarySound(Sounds.g4);
														break;

													case 7:
														AudioManager.PlaySecondarySound(Sounds.g16);
														break;

													case 8:
														AudioManager.PlaySecondarySound(Sounds.g3);
														break;
												}
												break;

											case 5:
												// Code 5 here goes through PlaySong with Musics
												// values rather than PlaySecondarySound. Draws 0 to
												// 4 of 15 pick a song, and the other ten play
												// nothing.
												switch (voiceRandom.Next(0, 15))
												{
													case 0:
														AudioManager.PlaySong(Musics.g20);
														break;

													case 1:
														AudioManager.PlaySong(Musics.g21);
														break;

													case 2:
														AudioManager.PlaySong(Musics.g18);
														break;

													case 3:
														AudioManager.PlaySong(Musics.g10);
														break;

													case 4:
														AudioManager.PlaySong(Musics.g19);
														break;
												}
												break;
										}
										break;
								}
							}
							else
							{
								// Reached on every caption frame that does not start a voice, from
								// frame 2 onward. Once a seat's caption has shown for two frames,
								// that seat's next caption stays silent unless another seat's
								// caption has run in between.
								lastSoundPlayer = player;
							}
						}
						else
						{
							// Both flags are cleared, so the outer check fails until
							// ShowActionText sets captionShowing again.
							captionFrame = 0;
							captionShowing = false;
						}
					}
				}

				if (AlsaNor.showPlayerTexts)
				{
					// DoubleBoard doubles the loop count, and i % 6 folds the extra indexes onto
					// the six seat slots. For example, with 4 players, i runs 0 to 7, and i 6 and
					// 7 reuse slots 0 and 1.
					int numPlayers = AlsaNor.CurrentGame == Games.DoubleBoard ? AlsaNor.gameManager.numberOfPlayers() * 2 : AlsaNor.gameManager.numberOfPlayers();
					for (int i = 0; i < numPlayers; i++)
					{
						sayWhat = "";
						if (AlsaNor.ActivePlayers[i % 6] && AlsaNor.playerActive[i % 6])
						{
							// A negative value in column 4 of layoutPositions means the seat has
							// no text position, so a fixed point scaled to the screen is used:
							// 374,348 in DoubleBoard and 354,324 otherwise.
							if (AlsaNor.layoutPositions[i % 6, 4] < 0)
							{
								if (AlsaNor.CurrentGame == Games.DoubleBoard)
								{
									textVector.X = 374f * AlsaNor.screenScaleFactorX;
									textVector.Y = 348f * AlsaNor.screenScaleFactorY;
								}
								else
								{
									textVector.X = 354f * AlsaNor.screenScaleFactorX;
									textVector.Y = 324f * AlsaNor.screenScaleFactorY;
								}
							}
							else
							{
								textVector.X = AlsaNor.layoutPositions[i % 6, 4];
								textVector.Y = AlsaNor.layoutPositions[i % 6, 5];
							}

							// The marker is drawn only for the two offset players, and i is
							// compared before the % 6 fold.
							if (i == AlsaNor.offsetPlayer || i == AlsaNor.offsetPlayer2)
							{
								sayWhat = CSStrings.marker;
								spriteBatch.DrawString(AlsaNor.gameManager.regularFont, sayWhat, textVector, Microsoft.Xna.Framework.Color.Black, 0, Vector2.Zero, AlsaNor.screenScaleFactorX * 1.015f, SpriteEffects.None, 0);
								textVector.Y--;
								spriteBatch.DrawString(AlsaNor.gameManager.regularFont, sayWhat, textVector, Microsoft.Xna.Framework.Color.Yellow, 0, Vector2.Zero, AlsaNor.screenScaleFactorX, SpriteEffects.None, 0);

							}
							// quotes is indexed by i without the fold, so outside DoubleBoard it
							// must hold at least numberOfPlayers entries.
							if (AlsaNor.CurrentGame != Games.DoubleBoard && quotes[i].Length > 0)
							{
								textVector.X++;
								// The quote sits 20 scaled units plus 2 below the marker position,
								// a little lower than the 18 used under a caption.
								textVector.Y += 20f * AlsaNor.screenScaleFactorY + 2f;
								Vector2 size = AlsaNor.gameManager.regularFont.MeasureString(quotes[i]);
								float right = textVector.X + size.X;
								if (right > game.GraphicsDevice.Viewport.Width - 10)
								{
									textVector.X -= right - (game.GraphicsDevice.Viewport.Width - 10);
								}
								spriteBatch.DrawString(AlsaNor.gameManager.regularFont, quotes[i], textVector, Microsoft.Xna.Framework.Color.Black, 0, Vector2.Zero, AlsaNor.screenScaleFactorX * 1.015f, SpriteEffects.None, 0);
								textVector.Y--;
								spriteBatch.DrawString(AlsaNor.gameManager.regularFont, quotes[i], textVector, Microsoft.Xna.Framework.Color.Yellow, 0, Vector2.Zero, AlsaNor.screenScaleFactorX, SpriteEffects.None, 0);
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				// Any exception in either pass, such as an index past the end of a seat list, is
				// logged and drawing goes on to base.Draw.
				Trace.WriteLine(EventLevel.Error, CSStrings.bau + e.ToString());
			}
			base.Draw(gameTime);
		}

		#endregion Important methods

		#region Shadow methods

		/// <summary>
		/// Adds a blank entry to all four parallel lists when the holder's position is not already
		/// present, which keeps the lists the same length. When the position is found, it is
		/// rewritten with the same coordinates.
		/// </summary>
		internal void AddHolder(GameBetComponent holder)
		{
			// IndexOf compares exact Vector2 values, and new slots are Vector2.Zero. A holder at
			// (0,0) therefore matches an existing blank slot and adds nothing, while a holder at a
			// position not yet in the list adds one slot.
			int place = 0;
			Vector2 position = new Vector2(holder.TextX, holder.TextY);
			if ((place = captionPositions.IndexOf(position)) == -1)
			{
				captionPositions.Add(Vector2.Zero);
				actionCodes.Add(0);
				quotes.Add(string.Empty);
				captions.Add(string.Empty);
			}
			else
			{
				Vector2 value = captionPositions[place];
				value.X = holder.TextX;
				value.Y = holder.TextY;
				captionPositions[place] = value;
			}
		}

		/// <summary>
		/// Also refreshes voicesOn from the PlayerVoices rule. The index must be a valid seat for
		/// the lists, because Draw indexes them with it.
		/// </summary>
		internal void SetPlayer(int index)
		{
			selectedPlayer = index;
			player = selectedPlayer;
			voicesOn = AlsaNor.gameManager.IsRuleEnabled(RULES.PlayerVoices);
		}

		/// <summary>
		/// Turns a seat's action code and bet into caption text and stores it, with the holder's
		/// coordinates and the code, in that seat's slot. It then makes that seat the one Draw
		/// shows. Actions from the human seat and codes 7, 9, 10 and 11 produce no caption.
		/// </summary>
		internal void ShowActionText(Player parent, GameBetComponent holder, int action, int betValue)
		{
			// Resetting captionFrame before the human check makes even an ignored human action cut off
			// the current caption's fade.
			captionFrame = 0;
			actingSeat = parent.GetSeat();
			if (actingSeat == AlsaNor.humanSeat) return;
			// Negative bets are clamped to 0, so actions 2 and 4 fall back to their no-amount
			// texts. For example, action 2 with -5 shows CSStrings.briag.
			if (betValue < 0)
			{
				betValue = 0;
			}
			string text;

			// Codes 2 and 4 show the amount only when it is nonzero, codes 5, 8 and 23 always
			// format it, and unknown codes put the code number itself into storedText.
			switch (action)
			{
				case 13:
					text = CSStrings.check;
					break;

				case 14:
					text = CSStrings.no;
					break;

				case 18:
					text = CSStrings.small;
					break;

				case 22:
					text = CSStrings.start;
					break;

				case 15:
					text = CSStrings.bet;
					break;

				case 16:
					text = CSStrings.up;
					break;

				case 17:
					text = CSStrings.all_in;
					break;

				case 19:
					text = CSStrings.towPair;
					break;

				case 20:
					text = CSStrings.fold;
					break;

				case 23:
					text = string.Format(CSStrings.oldCallValue, betValue);
					break;

				case 1:
					text = CSStrings.ante;
					break;

				case 2:
					if (betValue != 0)
					{
						text = string.Format(CSStrings.oldCallValue, betValue);
					}
					else
					{
						text = CSStrings.briag;
					}

					break;

				case 3:
					text = CSStrings.call;
					break;

				case 4:
					if (betValue != 0)
					{
						text = string.Format(CSStrings.bigAmount, betValue);
					}
					else
					{
						text = CSStrings.pic;
					}

					break;

				case 5:
					text = string.Format(CSStrings.overBet, betValue);
					break;

				case 9:
					return;

				case 8:
					text = string.Format(CSStrings.poorDislay, betValue);
					break;

				case 7:
					return;

				case 10:
					return;

				case 11:
					return;

				default:
					text = string.Format(CSStrings.storedText, action);
					break;
			}

			// actingSeat must be a valid index into the lists built by AddHolder.
			Vector2 position = captionPositions[actingSeat];
			position.X = holder.TextX;
			position.Y = holder.TextY;
			captionPositions[actingSeat] = position;
			captions[actingSeat] = text;
			// Draw reads the stored code on the caption's first frame to choose the voice clip.
			actionCodes[actingSeat] = action;
			player = actingSeat;
			// Because captionFrame was reset at the top, Draw starts this caption's count from 0
			// and the caption lasts its full length.
			captionShowing = true;
		}

		#endregion Shadow methods
	}
}
