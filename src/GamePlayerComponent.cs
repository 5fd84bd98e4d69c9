/*
 * Draws a per-player status panel and short yellow event labels each frame of an XNA game loop.
 * Init or Prepare binds an owner player, a partner component and an event id, and Draw reads that
 * state together with static AlsaNor flags. Labels for events 10, 2 and 3 are placed at the
 * partner's TextX/TextY, so the partner needs Setup first. statusTimer counts frames for the
 * labels and limits how long a Prepare call keeps them visible. The panel rectangle comes from
 * PlacePanel, which LoadContent runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlsaNor
{
	internal class GamePlayerComponent : DrawableGameComponent
	{
		private Rectangle rect;
		private Vector2 pos;
		private Vector2 strPos;
		/// <summary>
		/// Frame counter where 0 means idle; Prepare starts it at 1, and Draw advances it once per
		/// shown frame and wraps it to 0 at twice GPWaitInteract.
		/// </summary>
		private int statusTimer;
		private SpriteBatch spriteBatch;
		private string statusText;
		private string amountText;
		/// <summary>
		/// Set by Init and cleared by Hide; while true the labels show whatever statusTimer holds,
		/// and the panel shows its texts.
		/// </summary>
		private bool display;
		private Game game;
		/// <summary>
		/// textX and textY mark where partner components draw their event labels, read through
		/// TextX and TextY.
		/// </summary>
		private int textX;
		private int textY;

		internal GamePlayerComponent(Game game)
			: base(game)
		{
			this.game = game;
			// The SpriteBatch is fetched once here, so the service must be registered before this
			// constructor runs.
			this.spriteBatch = (SpriteBatch)game.Services.GetService(typeof(SpriteBatch));
		}

		private int EventId { get; set; }

		private Player Owner { get; set; }

		private GamePlayerComponent Partner { get; set; }

		internal int TextX
		{
			get
			{
				return textX;
			}
			set
			{
				textX = value;
			}
		}

		internal int TextY
		{
			get
			{
				return textY;
			}
			set
			{
				textY = value;
			}
		}

		internal void Setup(int x, int y)
		{
			textX = x;
			textY = y;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		internal void Hide()
		{
			display = false;
		}

		protected override void LoadContent()
		{
			PlacePanel();
			base.LoadContent();
		}

		internal void PlacePanel()
		{
			// Scaled from a reference layout; with screenScaleFactorX 1.5 the Rummy500 panel
			// starts at x 750 and the others at 517, since the cast truncates 517.5.
			if (AlsaNor.CurrentGame == Games.Rummy500)
			{
				rect.X = (int)(500f * AlsaNor.screenScaleFactorX);
			}
			else
			{
				rect.X = (int)(345f * AlsaNor.screenScaleFactorX);
			}
			// Draw uses rect, so PlacePanel must run first or the panel has zero size.
			rect.Y = (int)(8f * AlsaNor.screenScaleFactorY);
			rect.Width = (int)(120f * AlsaNor.screenScaleFactorX);
			rect.Height = (int)(81f * AlsaNor.screenScaleFactorY);
		}

		public override void Draw(GameTime gameTime)
		{
			if (!AlsaNor.isGameRunning || AlsaNor.isPauseScreenActive)
			{
				return;
			}
			if (AlsaNor.popupShowing)
			{
				return;
			}
			// With GPWaitInteract 40 and display false, a Prepare window lasts while statusTimer
			// is 1 to 79 on normal screens but only 1 to 9 on large screens, since 40 >> 2 is 10.
			if (display || (statusTimer > 0 && statusTimer < (AlsaNor.isLargeScreen ? (AlsaNor.GPWaitInteract >> 2) : (AlsaNor.GPWaitInteract << 1))))
			{
				// The post-increment compares the old value; when it reaches 80 in that example
				// the timer resets to 0, and without display the labels stop.
				if (statusTimer++ < AlsaNor.GPWaitInteract << 1)
				{
					switch (EventId)
					{
					case 10:
						// Partner must be set for events 10, 2 and 3, or this dereference fails.
						pos.X = Partner.TextX;
						pos.Y = Partner.TextY;
						spriteBatch.DrawString(AlsaNor.gameManager.regularFont, CSStrings.ni, pos, Color.Yellow, 0f, Vector2.Zero, AlsaNor.screenScaleFactorX, SpriteEffects.None, 0f);
						// The second label appears only when neither focus coordinate is 3 or -1
						// and the owner is not all in.
						if (AlsaNor.focusX != 3 && AlsaNor.focusX != -1 && AlsaNor.focusY != 3 && AlsaNor.focusY != -1 && !Owner.isAllIn)
						{
							pos.X = AlsaNor.layoutPositions[AlsaNor.humanSeat, 6];
							pos.Y = AlsaNor.layoutPositions[AlsaNor.humanSeat, 7];
							spriteBatch.DrawString(AlsaNor.gameManager.regularFont, CSStrings.nj, pos, Color.Yellow, 0f, Vector2.Zero, AlsaNor.screenScaleFactorX, SpriteEffects.None, 0f);
						}
						break;
					case 2:
						pos.X = Partner.TextX;
						pos.Y = Partner.TextY;
						spriteBatch.DrawString(AlsaNor.gameManager.regularFont, CSStrings.np, pos, Color.Yellow, 0f, Vector2.Zero, AlsaNor.screenScaleFactorX, SpriteEffects.None, 0f);
						break;
					case 3:
						pos.X = Partner.TextX;
						pos.Y = Partner.TextY;
						spriteBatch.DrawString(AlsaNor.gameManager.regularFont, CSStrings.nu, pos, Color.Yellow, 0f, Vector2.Zero, AlsaNor.screenScaleFactorX, SpriteEffects.None, 0f);
						break;
					case 1:
						// Event 1 only sets the panel text, which is shown later and only while
						// display is true.
						statusText = CSStrings.ng;
						amountText = null;
						break;
					case 0:
						// Event 0 pulls the owner's action text each frame, but only on the
						// owner's turn with GroupPlay enabled.
						if (Owner.GetSeat() == AlsaNor.currentPlayerIndex)
						{
							if (AlsaNor.gameManager.IsRuleEnabled(RULES.GroupPlay))
							{
								Owner.GetActionText(ref statusText, ref amountText);
							}
						}
						break;
					}
				}
				else
				{
					statusTimer = 0;
				}
			}
			// The panel background is drawn whenever this holds, even with display false; only its
			// texts depend on display and the owner's turn.
			if (AlsaNor.gameManager.IsRuleEnabled(RULES.GroupPlay) && !AlsaNor.isPauseScreenActive && AlsaNor.CurrentGame > 0)
			{
				spriteBatch.Draw(AlsaNor.gameManager.cardTextures[v.bpr(10925)], rect, Color.White);
				if (display)
				{
					// playFortune replaces both texts every frame, overriding what the event cases
					// set.
					if (AlsaNor.playFortune)
					{
						statusText = v.bpr(10934);
						amountText = v.bpr(10929);
					}
					if (Owner.GetSeat() == AlsaNor.currentPlayerIndex)
					{
						pos.X = rect.X;
						pos.Y = rect.Y;
						if (statusText != null)
						{
							Vector2 stringSize = AlsaNor.gameManager.regularFont.MeasureString(statusText);
							if (AlsaNor.CurrentGame == Games.Rummy500)
							{
								// Centers the text on a scaled reference point; at scale 1 a
								// string 60 wide around x 406 starts at 376.
								strPos.X = 558f * AlsaNor.screenScaleFactorX - stringSize.X * AlsaNor.screenScaleFactorX / 2f;
								strPos.Y = 50f * AlsaNor.screenScaleFactorY - stringSize.Y * AlsaNor.screenScaleFactorY / 2f;
							}
							else
							{
								strPos.X = 406f * AlsaNor.screenScaleFactorX - stringSize.X * AlsaNor.screenScaleFactorX / 2f;
								strPos.Y = 47f * AlsaNor.screenScaleFactorY - stringSize.Y * AlsaNor.screenScaleFactorY / 2f;
							}
							spriteBatch.DrawString(AlsaNor.gameManager.regularFont, statusText, strPos, Color.Black, 0f, Vector2.Zero, AlsaNor.screenScaleFactorX, SpriteEffects.None, 0f);
						}
						if (amountText != null)
						{
							Vector2 stringSize = AlsaNor.gameManager.regularFont.MeasureString(amountText);
							if (AlsaNor.CurrentGame == Games.Rummy500)
							{
								strPos.X = 558f * AlsaNor.screenScaleFactorX - stringSize.X * AlsaNor.screenScaleFactorX / 2f;
								// Same centering, moved 17 scaled units down so the amount sits
								// below the status text.
								strPos.Y = 50f * AlsaNor.screenScaleFactorY - stringSize.Y * AlsaNor.screenScaleFactorY / 2f + 17f * AlsaNor.screenScaleFactorY;
							}
							else
							{
								strPos.X = 406f * AlsaNor.screenScaleFactorX - stringSize.X * AlsaNor.screenScaleFactorX / 2f;
								strPos.Y = 47f * AlsaNor.screenScaleFactorY - stringSize.Y * AlsaNor.screenScaleFactorY / 2f + 17f * AlsaNor.screenScaleFactorY;
							}
							spriteBatch.DrawString(AlsaNor.gameManager.regularFont, amountText, strPos, Color.Black, 0f, Vector2.Zero, AlsaNor.screenScaleFactorX, SpriteEffects.None, 0f);
						}
					}
				}
			}
			base.Draw(gameTime);
		}

		/// <summary>
		/// statusTimer is left as it is, so a running timed window goes on alongside the lasting
		/// display.
		/// </summary>
		internal void Init(Player player, GamePlayerComponent partner, int eventId)
		{
			EventId = eventId;
			Owner = player;
			Partner = partner;
			display = true;
		}

		/// <summary>
		/// Like Init, but the labels show only for the timed window that statusTimer starts.
		/// </summary>
		internal void Prepare(Player player, GamePlayerComponent partner, int eventId)
		{
			EventId = eventId;
			Owner = player;
			Partner = partner;
			statusTimer = 1;
		}
	}
}
