/*
 * Runs the betting side of a card table with a fixed number of seats. It tracks each seat's bet in
 * the current round, the highest bet, the pot and whether a seat can still take a blind, and it
 * moves chips and card data between Player objects and the pot display. StartGame builds a fresh
 * 52-card deck and checks stacks, MoveBlinds and SeatPlayers pick the blind seats and who plays,
 * StartHand posts blinds or antes and numbers the seats, and SettleHand ranks hands and pays the
 * pot. The per-turn methods take the current seat and a counter by ref, handle one seat per call
 * and return 0 until the caller should move on, so a frame-driven caller can poll them. A failed
 * stack check sets the static gameOver flag and opens a yes/no dialog; the Resolve, Restart and
 * Acknowledge methods then return 0 until AlsaNor.GameResponseByPlayer holds a reply.
 */
using System;
using System.Diagnostics.Tracing;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;

namespace AlsaNor {
   /// <summary>
   /// Subclasses supply loading, per-frame update and drawing, Reset and Decide, while the shared
   /// betting, dealing and payout steps live here.
   /// </summary>
   internal abstract class PokerManager {
      /// <summary>
      /// Static, so it counts StartGame calls across every manager instance; StartGame writes it to
      /// the trace log.
      /// </summary>
      private static uint handsPlayed = 0u ;

      protected GameManager       gameManager ;
      protected DealerPile        dealerPile ;
      protected DeckPile          deckPile ;
      /// <summary>
      /// Allocated with twice seatCount entries, but the loops here only index seats 0 to seatCount
      /// - 1.
      /// </summary>
      protected Player[]          players ;
      /// <summary>
      /// Whether a seat may still take a blind. MoveBlinds skips seats marked false, and
      /// SetDealerPosition, SeatPlayers and Restart set it. StartGame and Fold clear it for short
      /// stacks.
      /// </summary>
      protected bool[]            inHand ;
      protected bool              useBlinds ;
      protected bool              limitRule ;
      protected int               seatCount ;
      protected int               smallBlindSeat ;
      protected int               bigBlindSeat ;
      protected int               firstActSeat ;
      protected int               activeCount ;
      /// <summary>
      /// Chips each seat has put in during the current betting round. CollectBets zeroes one entry
      /// per step, Bet, Call and Raise add to it, and PlayCallTurn compares it with currentBet.
      /// </summary>
      protected int[]             roundBets ;
      /// <summary>
      /// Highest roundBets entry in the round. Bet, Call and Raise raise it, and every CollectBets
      /// call sets it back to 0.
      /// </summary>
      protected int               currentBet ;
      protected int               pot ;
      protected int               ante ;
      protected int               smallBet ;
      protected int               bigBet ;
      protected int               tableLimit ;
      /// <summary>
      /// Seat recorded by PlayBettingTurn in CrazyPineapple, or set through SetMarkedSeat.
      /// </summary>
      protected int               markedSeat ;
      protected int               reserved ;
      protected GameChipComponent potChips ;
      protected GameChipComponent potView ;
      protected GameUserComponent userInput ;

      internal static Games      currentGame ;
      /// <summary>
      /// Cards dealt to each seat this hand, counted by DealCard and cleared by SeatPlayers. With
      /// six entries, a seat index above 5 throws.
      /// </summary>
      internal static int[]      dealCounts = new int[6] ;
      // Action labels for TexasHoldPlayer.GetActionText (41..46, and 56 the amount format): hidden
      // strings whose ids are lost, so they hold empty placeholders.
      internal string[]          Guide = System.Linq.Enumerable.ToArray( System.Linq.Enumerable.Repeat( string.Empty, 57 ) ) ;
      /// <summary>
      /// Five rows, each a rotation of the cycle 1, 5, 4, 3, 2 that starts at its own one-based row
      /// number. GetSeatRank looks a seat up in one row and uses the column where it finds it.
      /// </summary>
      internal static int[,]     rankTable  = new int[,] { { 1, 5, 4, 3, 2 }, { 2, 1, 5, 4, 3 }, { 3, 2, 1, 5, 4 }, { 4, 3, 2, 1, 5 }, { 5, 4, 3, 2, 1 } } ;

      /// <summary>
      /// Null until StartGame seeds it from the current second. The voice paths in SettleHand,
      /// Call, Raise and Fold replace it with one seeded from the current millisecond.
      /// </summary>
      private static System.Random random = null ;
      /// <summary>
      /// Snapshot of humanSeat's stack, taken in StartGame and compared with blindAmount there.
      /// </summary>
      private int                  humanChips ;
      /// <summary>
      /// Static, so a pending game-over dialog is seen by every instance. StartGame, MoveBlinds and
      /// SeatPlayers set it, and the Resolve and Restart methods clear it once the player replies.
      /// </summary>
      private static bool          gameOver = false ;
      private static bool          dealerVoice ;
      private static bool          playerVoice ;
      /// <summary>
      /// Small blind amount. StartHand posts it for the small blind and twice it for the big blind,
      /// and SeatPlayers and Fold use it as the minimum stack to stay in.
      /// </summary>
      protected int                blindAmount = 0 ;
      /// <summary>
      /// Pot carried into the next hand. StartHand shows it first, then adds it when it sets pot
      /// from the blinds or antes.
      /// </summary>
      private int                  carriedPot = 0 ;

      internal abstract void LoadContent() ;
      internal abstract void Update( GameTime gameTime ) ;
      internal abstract void Draw( GameTime gameTime ) ;
      internal abstract void UnloadContent() ;
      internal abstract void Reset() ;
      internal abstract int  Decide( Games game, GS[] states, int seat, int round ) ;

      #region Constructor & destructor

      /// <summary>
      /// Reads the seat count and bet sizes from the GameManager. Piles, pot views and user input
      /// stay null until StartGame, StartHand or the Set and Attach methods supply them.
      /// </summary>
      internal PokerManager( GameManager manager ) {
         gameManager  =  manager ;

         seatCount      = gameManager.numberOfPlayers() ;
         // The small blind starts at humanSeat until SetDealerPosition or MoveBlinds moves it.
         smallBlindSeat = AlsaNor.humanSeat ;
         roundBets      = new int[seatCount] ;
         players        = new Player[seatCount*2] ;
         inHand         = new bool[seatCount*2] ;
         firstActSeat   = 0 ;
         activeCount    = seatCount ;
         bigBet         = gameManager.GetBigBet() ;
         pot            = 0 ;
         ante           = gameManager.GetAnte() ;
         tableLimit     = gameManager.GetTableLimit() ;
         smallBet       = gameManager.GetSmallBet() ;
         potChips       = null ;
         potView        = null ;
         deckPile       = null ;
         dealerPile     = null ;
         userInput      = null ;
      }

      /// <summary>
      /// Takes over another manager's table. It shares gameManager, pot views and user input with
      /// source and copies its pot. It keeps source's piles only when the previous game was CTP;
      /// otherwise they stay null until StartGame or StartHand build new ones. The seat arrays are
      /// new, so players starts with null entries.
      /// </summary>
      internal PokerManager( PokerManager source ) {
         gameManager    = source.gameManager ;
         seatCount      = source.seatCount ;
         smallBlindSeat = AlsaNor.humanSeat ;
         roundBets      = new int[seatCount] ;
         players        = new Player[seatCount*2] ;
         inHand         = new bool[seatCount*2] ;
         firstActSeat   = 0 ;
         activeCount    = seatCount ;
         bigBet         = gameManager.GetBigBet() ;
         pot            = source.pot ;
         ante           = gameManager.GetAnte() ;
         tableLimit     = gameManager.GetTableLimit() ;
         smallBet       = gameManager.GetSmallBet() ;
         potChips       = source.potChips ;
         potView        = source.potView ;
         deckPile       = ( AlsaNor.previousgame == Games.CTP ) ? source.deckPile : null ;
         dealerPile     = ( AlsaNor.previousgame == Games.CTP ) ? source.dealerPile : null ;
         userInput      = source.userInput ;
      }

      /// <summary>
      /// Clears the piles unless the previous game was CTP, which is the case where the copy
      /// constructor passes the same pile objects on. It then drops the seat arrays, so later calls
      /// that index them would throw.
      /// </summary>
      internal virtual void Release() {
         bool destroyPiles = ( AlsaNor.previousgame != Games.CTP ) ;

         if( destroyPiles ) {
            if( deckPile != null ) deckPile.clear() ;
            if( dealerPile != null ) dealerPile.clear() ;
         }

         roundBets = null ;
         inHand    = null ;
         players   = null ;
      }

      #endregion

      /// <summary>
      /// Stores the amount that StartHand will show and add to the pot; always returns 1.
      /// </summary>
      internal int SetCarriedPot( int amount ) {
         carriedPot = amount ;
         return 1 ;
      }

      /// <summary>
      /// The seat the hand is dealt from becomes the small blind; MoveBlinds then moves it on past
      /// seats that cannot play, and StartHand hands it back to GameManager as the dealer. Every
      /// seat starts the hand in it, and StartGame drops those that cannot cover the blind.
      /// </summary>
      internal void SetDealerPosition( int seat ) {
         smallBlindSeat = seat ;
         for( int i = 0 ; i < seatCount ; i++ ) inHand[i] = true ;
      }

      /// <summary>
      /// Returns 1 when no game-over is pending. While one is pending it returns 0; once any reply
      /// has arrived it also clears the flag, so the next call returns 1.
      /// </summary>
      internal int AcknowledgeGameOver() {
         if( !gameOver ) return 1 ;
         if( AlsaNor.GameResponseByPlayer != Responses.None ) gameOver = false ;
         return 0 ;
      }

      /// <summary>
      /// Runs at the start of each game: reads the rules, counts the hand, builds a new deck into
      /// dealerPile, sets blindAmount and marks seats that cannot cover it. Always returns 1;
      /// failure is reported only through gameOver and the dialog.
      /// </summary>
      internal int StartGame( Games game, ref int stake ) {
         // Seeded from DateTime.Now.Second, so only 60 different seeds occur.
         random = new System.Random( DateTime.Now.Second ) ;

         // Baccarat and BlackJack ignore the Blinds rule, so StartHand takes the ante path for
         // them.
         if( AlsaNor.CurrentGame == Games.Baccarat || AlsaNor.CurrentGame == Games.BlackJack ) useBlinds = false ;
         else useBlinds = AlsaNor.gameManager.IsRuleEnabled( RULES.Blinds ) ;
         limitRule   = AlsaNor.gameManager.IsRuleEnabled( RULES.Limit ) ;
         dealerVoice = AlsaNor.gameManager.IsRuleEnabled( RULES.DealerVoice ) ;
         playerVoice = AlsaNor.gameManager.IsRuleEnabled( RULES.PlayerVoices ) ;
         currentGame = game ;
         handsPlayed++ ;
         AlsaNor.gameManager.handsPlayed++ ;
         Trace.WriteLine( EventLevel.Informational, v.bpr( 6674 ) + handsPlayed ) ;
         // Sets AlsaNor.dx and dy to -1 at every game start.
         AlsaNor.dx = AlsaNor.dy = -1 ;

         if( deckPile != null ) deckPile.clear() ;
         if( dealerPile != null ) dealerPile.clear() ;

         // A new deck is filled with one 52-card set, and all 52 cards move to dealerPile, from
         // which DealCard draws.
         deckPile  =  new DeckPile( 52 ) ;
         deckPile.FillDeck( ref deckPile, 1 ) ;
         dealerPile  =  new DealerPile( 52 ) ;
         deckPile.deal( dealerPile, 52 ) ;

         humanChips  = players[AlsaNor.humanSeat].GetChips() ;
         // Every switch branch overwrites this. For example, BlackJack with stake 31 keeps
         // blindAmount 31 and hands stake 10 back through the ref, by integer division.
         blindAmount = stake ;

         switch( game ) {
            case Games.TexasHoldem:
            case Games.OmahaHiLo:
            case Games.SevenCardStud:
            case Games.SevenStudHiLo:
            case Games.Razz:
            case Games.Pineapple:
            case Games.Omaha:
            case Games.CrazyPineapple:
               // With blinds on, the poker games take smallBet as the blind; otherwise they take
               // stake.
               blindAmount = useBlinds ? smallBet : stake ;
               break ;
            case Games.Baccarat:
            case Games.BlackJack:
               blindAmount = stake ;
               stake = stake / 3 ;
               break ;
            default:
               blindAmount = stake ;
               break ;
         }

         // Starts at seatCount - 1 and loses one for each short seat from initialPlayerIndex on;
         // seat 3 is never dropped. Example: six seats, initialPlayerIndex 0 and two short seats
         // give playersLeft 3.
         int playersLeft = seatCount - 1 ;
         for( int seat = AlsaNor.initialPlayerIndex ; seat < seatCount ; seat++ ) {
            if( players[seat].GetChips() < blindAmount && seat != 3 ) {
               inHand[seat] = false ;
               playersLeft-- ;
            }
         }

         // The game ends either when the value read from seat humanSeat is below blindAmount or when
         // fewer than two other seats remain.
         if( humanChips < blindAmount || playersLeft < 2 ) {
            // Only sets the flag and opens the dialog; ResolveGameOver reads the reply on later
            // calls.
            gameOver = true ;
            AlsaNor.DialogText.Clear() ;
            AlsaNor.DialogText.Insert( 0, CSStrings.ot ) ;
            AlsaNor.ShowDialog( DialogType.YesNo ) ;
         }

         return 1 ;
      }

      /// <summary>
      /// Polled after StartGame. Returns 1 with nothing pending, 0 while the dialog is open, 1
      /// after a Yes restart, and 1000 after any other reply.
      /// </summary>
      internal int ResolveGameOver( Games game ) {
         if( !gameOver ) return 1 ;
         if( AlsaNor.GameResponseByPlayer == Responses.None ) return 0 ;

         if( AlsaNor.GameResponseByPlayer == Responses.Yes ) {
            // On Yes, each seat's playerMoney entry is restored from startingMoney before the restart.
            for( int seat = AlsaNor.initialPlayerIndex ; seat < seatCount ; seat++ )
               AlsaNor.playerMoney[seat] = AlsaNor.startingMoney[seat] ;
            // gameOver is still set here, so Restart passes its own guards and seats players with
            // the restored money.
            Restart( game ) ;
            return 1 ;
         }

         gameOver = false ;
         // In CTP the piles survive a declined restart.
         if( deckPile != null && AlsaNor.CurrentGame != Games.CTP ) {
            deckPile.clear() ;
            if( dealerPile != null ) dealerPile.clear() ;
            dealerPile = null ;
            deckPile   = null ;
         }
         return 1000 ;
      }

      /// <summary>
      /// Finds the next small blind, big blind and first seat to act, each the next seat that is
      /// both marked in ActivePlayers and still in the hand. Each loop needs at least one such seat or it does
      /// not end.
      /// </summary>
      internal int MoveBlinds( Games game ) {
         while( !AlsaNor.ActivePlayers[smallBlindSeat] || !inHand[smallBlindSeat] )
            smallBlindSeat = ( smallBlindSeat + 1 >= seatCount ) ? AlsaNor.initialPlayerIndex : smallBlindSeat + 1 ;

         // The big blind search starts one seat after the small blind; from the last seat it wraps
         // to initialPlayerIndex, not to 0.
         bigBlindSeat = ( smallBlindSeat + 1 < seatCount ) ? ( smallBlindSeat + 1 ) : AlsaNor.initialPlayerIndex ;
         while( !AlsaNor.ActivePlayers[bigBlindSeat] || !inHand[bigBlindSeat] )
            bigBlindSeat = ( bigBlindSeat + 1 < seatCount ) ? ( bigBlindSeat + 1 ) : AlsaNor.initialPlayerIndex ;

         firstActSeat = ( bigBlindSeat + 1 < seatCount ) ? ( bigBlindSeat + 1 ) : AlsaNor.initialPlayerIndex ;
         while( !AlsaNor.ActivePlayers[firstActSeat] || !inHand[firstActSeat] )
            firstActSeat = ( firstActSeat + 1 < seatCount ) ? ( firstActSeat + 1 ) : AlsaNor.initialPlayerIndex ;

         // With blinds on, the small blind needs blindAmount and the big blind twice that. For
         // blindAmount 10, a big blind holding 15 opens the game-over dialog.
         if( useBlinds && ( players[smallBlindSeat].GetChips() < blindAmount
                         || players[bigBlindSeat].GetChips() < blindAmount * 2 ) ) {
            gameOver = true ;
            AlsaNor.DialogText.Clear() ;
            AlsaNor.DialogText.Insert( 0, CSStrings.ou ) ;
            AlsaNor.ShowDialog( DialogType.YesNo ) ;
         }

         // Returns 1 even after opening the dialog; the reply is handled on later calls that read
         // gameOver.
         return 1 ;
      }

      /// <summary>
      /// Same reply handling as ResolveGameOver, but a Yes restarts without restoring playerMoney.
      /// </summary>
      internal int ResolveBankrupt( Games game ) {
         if( !gameOver ) return 1 ;
         if( AlsaNor.GameResponseByPlayer == Responses.None ) return 0 ;

         if( AlsaNor.GameResponseByPlayer == Responses.Yes ) {
            Restart( game ) ;
            return 1 ;
         }

         gameOver = false ;
         return 1000 ;
      }

      /// <summary>
      /// Re-seats every seat from initialPlayerIndex that has at least blindAmount and is marked in ActivePlayers; fewer than
      /// two seated ends the game.
      /// </summary>
      internal int SeatPlayers( Games game, int stake ) {
         activeCount = 0 ;

         for( int seat = AlsaNor.initialPlayerIndex ; seat < seatCount ; seat++ ) {
            // Cleared for each seat in the loop, including seats that are not seated.
            dealCounts[seat] = 0 ;

            if( players[seat].GetChips() >= blindAmount && AlsaNor.ActivePlayers[seat] ) {
               activeCount++ ;
               AlsaNor.playerActive[seat] = inHand[seat] = true ;
               // CTP seats are refreshed; in other games each seat starts the hand with the
               // current blind seats and blindAmount.
               if( AlsaNor.CurrentGame == Games.CTP ) players[seat].Refresh() ;
               else players[seat].StartHand( smallBlindSeat, bigBlindSeat, blindAmount ) ;
            } else {
               AlsaNor.playerActive[seat] = inHand[seat] = false ;
            }
         }

         if( activeCount < 2 ) {
            gameOver = true ;
            AlsaNor.DialogText.Clear() ;
            AlsaNor.DialogText.Insert( 0, CSStrings.ow ) ;
            AlsaNor.ShowDialog( DialogType.YesNo ) ;
         }

         return 1 ;
      }

      /// <summary>
      /// Handles the reply to a game-over dialog. Returns 1 with nothing pending, 0 while waiting,
      /// and 1000 after a reply other than Yes. After a Yes it resets stacks through GameManager,
      /// seats each ActivePlayers seat without any chip check, and returns 0.
      /// </summary>
      internal int Restart( Games game ) {
         if( !gameOver ) return 1 ;
         if( AlsaNor.GameResponseByPlayer == Responses.None ) return 0 ;

         gameOver    = false ;
         activeCount = 0 ;
         if( AlsaNor.GameResponseByPlayer != Responses.Yes ) return 1000 ;

         AlsaNor.PlayerCount = seatCount ;
         // The returned value is not used here.
         gameManager.GetStartingStack() ;
         gameManager.ResetPlayers() ;

         for( int seat = AlsaNor.initialPlayerIndex ; seat < seatCount ; seat++ ) {
            if( AlsaNor.ActivePlayers[seat] ) {
               activeCount++ ;
               AlsaNor.playerActive[seat] = inHand[seat] = true ;
               if( AlsaNor.CurrentGame == Games.CTP ) players[seat].Refresh() ;
               else players[seat].StartHand( smallBlindSeat, bigBlindSeat, blindAmount ) ;
            }
         }

         return 0 ;
      }

      /// <summary>
      /// Opens a hand. In CTP it tops up seat 0, builds a multi-deck pile on request and fixes the
      /// small blind at seat 1. Otherwise it posts blinds or antes into the pot, takes seat 0 out
      /// of play and reports the dealer. Both paths then give each active seat its order. Always
      /// returns 1.
      /// </summary>
      internal int StartHand( Games game, bool newDeck ) {
         // Counts antes posted so far, plus one, so pot is carriedPot plus ante times that count.
         // With carriedPot 20 and ante 5, three active seats leave pot at 25, then 30, then 35.
         int anteCount = 1 ;

         if( AlsaNor.CurrentGame == Games.CTP ) {
            int decks    = AlsaNor.IsFree() ? 1 : gameManager.GetDeckCount() ;
            // Seat 0 must hold twice bigBet per active seat. With bigBet 10 and four active that
            // is 80, and a smaller stack is raised to it.
            int required = bigBet * 2 * activeCount ;

            if( players[0].GetChips() < required ) SetChips( 0, required ) ;
            AlsaNor.playerActive[0] = inHand[0] = true ;

            // Built only when the caller asks; when AlsaNor.IsFree() is true one deck is used, so
            // the pile holds 52 cards per deck.
            if( newDeck ) {
               deckPile  =  new DeckPile( 52 * decks ) ;
               deckPile.FillDeck( ref deckPile, decks ) ;
               dealerPile  =  new DealerPile( 52 * decks ) ;
               deckPile.deal( dealerPile, 52 * decks ) ;
               PlayDealSounds() ;
            }

            // In CTP the small blind is always seat 1.
            smallBlindSeat = 1 ;
         } else {
            int remaining = seatCount ;
            // Walks back from the seat before the small blind, at most seatCount - 1 steps, to the
            // nearest seat still marked in playerActive.
            int seat      = smallBlindSeat - 1 ;
            if( seat < 0 ) seat = seatCount - 1 ;

            // Shows the carried pot before anything is posted.
            potView.ShowPot( potChips, carriedPot ) ;

            while( remaining > 1 ) {
               if( AlsaNor.playerActive[seat] ) {
                  players[seat].ShowWaiting() ;
                  break ;
               }
               seat-- ;
               if( seat < 0 ) seat = seatCount - 1 ;
               remaining-- ;
            }

            if( !useBlinds ) {
               // Without blinds, the seat after the active one found above becomes smallBlindSeat
               // and the first ante seat, wrapping to initialPlayerIndex.
               smallBlindSeat = seat + 1 ;
               if( smallBlindSeat >= seatCount ) smallBlindSeat = AlsaNor.initialPlayerIndex ;

               remaining = seatCount ;
               seat      = smallBlindSeat ;
               if( seat >= seatCount ) seat = AlsaNor.initialPlayerIndex ;

               while( remaining > 1 ) {
                  if( AlsaNor.playerActive[seat] ) break ;
                  seat++ ;
                  if( seat >= seatCount ) seat = AlsaNor.initialPlayerIndex ;
                  remaining-- ;
               }
            }

            int anteSeat = smallBlindSeat ;
            int visited  = 0 ;

            PlayDealSounds() ;

            if( useBlinds ) {
               // Heads-up, the two seats swap for posting, so the seat held in bigBlindSeat posts
               // blindAmount and smallBlindSeat posts twice it; the second swap restores the
               // fields. Example: smallBlindSeat 2, bigBlindSeat 4, blindAmount 10: seat 4 posts
               // 10 and seat 2 posts 20.
               if( activeCount == 2 ) {
                  int swap = smallBlindSeat ;
                  smallBlindSeat = bigBlindSeat ;
                  bigBlindSeat = swap ;
               }

               players[smallBlindSeat].SetChips( players[smallBlindSeat].GetChips() - blindAmount ) ;
               players[smallBlindSeat].SetRoundBet( players[smallBlindSeat].GetRoundBet() + blindAmount ) ;
               players[smallBlindSeat].MoveChips( ref potChips, blindAmount ) ;
               // Assigns rather than adds, so any earlier pot is replaced by carriedPot plus the
               // small blind.
               pot = carriedPot + blindAmount ;
               roundBets[smallBlindSeat] = blindAmount ;

               players[bigBlindSeat].SetChips( players[bigBlindSeat].GetChips() - blindAmount * 2 ) ;
               players[bigBlindSeat].SetRoundBet( players[bigBlindSeat].GetRoundBet() + blindAmount * 2 ) ;
               players[bigBlindSeat].MoveChips( ref potChips, blindAmount * 2 ) ;
               // After both posts the pot is carriedPot plus three blindAmounts, for example 30
               // with blindAmount 10 and nothing carried.
               pot += blindAmount * 2 ;
               roundBets[bigBlindSeat] = blindAmount * 2 ;

               if( activeCount == 2 ) {
                  int swap = smallBlindSeat ;
                  smallBlindSeat = bigBlindSeat ;
                  bigBlindSeat = swap ;
               }
            } else {
               // Visits every seat once, starting at anteSeat.
               while( visited < seatCount ) {
                  if( AlsaNor.playerActive[anteSeat] ) {
                     players[anteSeat].SetChips( players[anteSeat].GetChips() - ante ) ;
                     players[anteSeat].MoveChips( ref potChips, ante ) ;
                     pot = carriedPot + ante * anteCount++ ;
                     roundBets[anteSeat] = ante ;
                  }
                  visited++ ;
                  anteSeat++ ;
                  if( anteSeat == seatCount ) anteSeat = AlsaNor.initialPlayerIndex ;
               }
            }

            // Shows the pot after the blinds or antes are in.
            potView.ShowPot( potChips, pot ) ;
            // After posting, seat 0 is taken out of play and initialPlayerIndex is set to 0, so later loops start
            // at seat 0.
            AlsaNor.playerActive[0] = inHand[0] = AlsaNor.ActivePlayers[0] = false ;
            AlsaNor.initialPlayerIndex = 0 ;
            // The small blind seat is reported to GameManager as the dealer seat.
            gameManager.SetDealerSeat( smallBlindSeat ) ;
         }

         // Runs for CTP and the other games alike.
         players[AlsaNor.humanSeat].ShowActive() ;
         // The small blind gets order 0; the other seats still in playerActive follow clockwise as 1, 2, and
         // so on, skipping folded seats.
         players[smallBlindSeat].SetStage( 0 ) ;

         // Steps seatCount - 1 seats after the small blind. Example: four seats,
         // initialPlayerIndex 0, small blind 2 and seat 0 out: seat 3 gets 1, seat 0 is skipped
         // and seat 1 gets 2.
         int order     = 1 ;
         int orderSeat = smallBlindSeat ;
         for( int count = 0 ; count < seatCount - 1 ; count++ ) {
            orderSeat = ( orderSeat + 1 < seatCount ) ? ( orderSeat + 1 ) : AlsaNor.initialPlayerIndex ;
            if( AlsaNor.playerActive[orderSeat] ) players[orderSeat].SetStage( order++ ) ;
         }

         return 1 ;
      }

      /// <summary>
      /// Plays only with the dealer voice rule on. It plays one sound from the first name with a
      /// suffix from 1 to 8, then three from the second name with suffixes from 1 to 4, since Next
      /// excludes its upper bound. It uses random, which StartGame creates.
      /// </summary>
      internal void PlayDealSounds() {
         if( !dealerVoice ) return ;

         AudioManager.PlaySound( v.bpr( 6698 ) + random.Next( 1, 9 ).ToString() ) ;
         AudioManager.PlaySound( v.bpr( 6689 ) + random.Next( 1, 5 ).ToString() ) ;
         AudioManager.PlaySound( v.bpr( 6689 ) + random.Next( 1, 5 ).ToString() ) ;
         AudioManager.PlaySound( v.bpr( 6689 ) + random.Next( 1, 5 ).ToString() ) ;
      }

      /// <summary>
      /// Deals one card to seat if it is still in playerActive and then always advances dealt and seat,
      /// wrapping to initialPlayerIndex, so the caller can loop over every seat.
      /// </summary>
      internal void DealCard( int mode, ref int dealt, ref int seat ) {
         int cardValue = 0 ;
         int cardFlags = 0 ;

         if( AlsaNor.playerActive[seat] ) {
            // Counts this seat's cards for the hand; SeatPlayers clears the counts.
            dealCounts[seat]++ ;
            // On the fifth card to a seat other than 3, when fifthCardFaceDown is set, mode is forced to 1.
            if( dealCounts[seat] == 5 && AlsaNor.fifthCardFaceDown && seat != 3 ) mode = 1 ;

            // One card moves from dealerPile to the seat; its value and flags come back through
            // the refs for the other seats.
            dealerPile.DealTo( ref players[seat], 1, mode, ref cardValue, ref cardFlags ) ;

            // Each other active seat is told a card was dealt. With the 2 bit of mode set it gets
            // the real value and flags; otherwise it gets zeros.
            for( int other = AlsaNor.initialPlayerIndex ; other < seatCount ; other++ ) {
               if( other != seat && AlsaNor.playerActive[other] ) {
                  if( ( mode & 2 ) > 0 ) players[other].UpdateCommunityCard( cardValue, cardFlags ) ;
                  else players[other].UpdateCommunityCard( 0, 0 ) ;
               }
            }
         }

         // Advances even when the seat was skipped, so dealt counts seat visits, not cards.
         dealt = dealt + 1 ;
         seat  = seat + 1 ;
         if( seat == seatCount ) seat = AlsaNor.initialPlayerIndex ;
      }

      /// <summary>
      /// One step of clearing the round. While count is below seatCount it zeroes one seat's
      /// roundBets, passes an active seat's GetStage value to ResetRound, advances and returns 0.
      /// It then puts seat back to firstSeat, sets count to 0 and returns 1. currentBet is zeroed
      /// on every call, and with fewer than two active seats it returns 1 at once without touching
      /// seat or count.
      /// </summary>
      internal int CollectBets( int mode, ref int seat, ref int count, int firstSeat ) {
         currentBet = 0 ;
         if( activeCount < 2 ) return 1 ;

         if( count < seatCount ) {
            if( AlsaNor.playerActive[seat] ) {
               int bet = players[seat].GetStage() ;
               players[seat].ResetRound( bet ) ;
            }
            roundBets[seat] = 0 ;
            seat  = seat + 1 ;
            count = count + 1 ;
            if( seat == seatCount ) seat = AlsaNor.initialPlayerIndex ;
            return 0 ;
         }

         seat  = firstSeat ;
         count = 0 ;
         return 1 ;
      }

      /// <summary>
      /// One step of a betting lap. Returns 2 if fewer than two seats are active, and 1 after
      /// seatCount finished turns with count back to 0. Returns 2 when a seat finishes with action
      /// 2, 26, 27 or 28, storing that seat in foldedSeat, and 0 otherwise.
      /// </summary>
      internal int PlayBettingTurn( int mode, ref int seat, ref int count, int firstSeat, ref int foldedSeat ) {
         if( activeCount < 2 ) return 2 ;

         if( count >= seatCount ) {
            count = 0 ;
            return 1 ;
         }

         // A seat where isTurnActive is false is skipped if folded; otherwise it is prompted. seat only
         // moves on once turnDone is set, so the same seat is polled again until it has acted.
         if( !players[seat].isTurnActive ) {
            if( !AlsaNor.playerActive[seat] ) {
               seat  = seat + 1 ;
               count = count + 1 ;
               if( seat == seatCount ) seat = AlsaNor.initialPlayerIndex ;
               return 0 ;
            }
            players[seat].BeginTurn() ;
         } else {
            int action = players[seat].ContinueTurn() ;
            // Only these four action codes end the lap early; any other finished action just moves
            // on to the next seat below.
            if( players[seat].turnDone && ( action == 2 || action == 26 || action == 27 || action == 28 ) ) {
               foldedSeat = seat ;
               if( AlsaNor.CurrentGame == Games.CrazyPineapple ) markedSeat = seat ;
               // The round goes on in PlayCallTurn from the seat after the one that acted, and
               // count starts over, as on the other exits, for CollectBets to visit every seat.
               seat = seat + 1 ;
               if( seat >= seatCount ) seat = AlsaNor.initialPlayerIndex ;
               count = 0 ;
               return 2 ;
            }
         }

         if( players[seat].turnDone ) {
            seat  = seat + 1 ;
            count = count + 1 ;
            if( seat == seatCount ) seat = AlsaNor.initialPlayerIndex ;
         }

         return 0 ;
      }

      /// <summary>
      /// One step of the call round. It returns 1 as soon as the current seat's roundBets reaches
      /// currentBet; otherwise it prompts or polls that seat. A finish with action 4, 5, 26, 27 or
      /// 28 stores the seat in raiserSeat. Example: with currentBet 20, a seat at 10 must act, and
      /// a seat at 20 ends the round.
      /// </summary>
      internal int PlayCallTurn( ref int seat, ref int raiserSeat ) {
         if( activeCount < 2 ) return 1 ;

         if( roundBets[seat] >= currentBet ) {
            // seat is reset to initialPlayerIndex when the round is matched.
            seat = AlsaNor.initialPlayerIndex ;
            return 1 ;
         }

         if( !players[seat].isTurnActive ) {
            if( !AlsaNor.playerActive[seat] ) {
               seat = seat + 1 ;
               if( seat == seatCount ) seat = AlsaNor.initialPlayerIndex ;
               return 0 ;
            }
            players[seat].BeginTurn() ;
         } else {
            int action = players[seat].ContinueTurn() ;
            if( players[seat].turnDone && ( action == 4 || action == 5 || action == 26 || action == 27 || action == 28 ) )
               raiserSeat = seat ;
         }

         if( players[seat].turnDone ) {
            seat = seat + 1 ;
            if( seat == seatCount ) seat = AlsaNor.initialPlayerIndex ;
         }

         return 0 ;
      }

      /// <summary>
      /// Advances the state of one seat per call, active or not, with no wraparound; it returns 1
      /// once seat reaches seatCount.
      /// </summary>
      internal int RevealNext( ref int seat ) {
         if( activeCount < 2 ) return 1 ;
         if( seat >= seatCount ) return 1 ;

         players[seat].AdvanceState() ;
         seat = seat + 1 ;
         return 0 ;
      }

      /// <summary>
      /// Shows one active seat's cards per call, wrapping to initialPlayerIndex, and returns 1
      /// after seatCount calls.
      /// </summary>
      internal int ShowdownNext( ref int seat, ref int count ) {
         if( count >= seatCount ) return 1 ;

         if( AlsaNor.playerActive[seat] ) players[seat].ShowCards() ;
         seat = seat + 1 ;
         if( seat == seatCount ) seat = AlsaNor.initialPlayerIndex ;
         count = count + 1 ;
         return 0 ;
      }

      /// <summary>
      /// Ranks every seat still in playerActive, finds the best hand and any tie, plays a dealer cue and pays
      /// the pot out.
      /// </summary>
      internal void SettleHand( ref int winner, ref int tieSeat, ref int wonPot ) {
         // Eight rank slots but six hand ranks, so seatCount must not exceed six here.
         RANK_INFO[] ranks     = new RANK_INFO[8] ;
         int[]       handRanks = new int[6] ;
         int         tie       = 0 ;
         bool        split     = false ;

         // Seats from initialPlayerIndex start at handValue 999, so seats not evaluated below keep
         // 999 while their handRanks entry stays 0.
         for( int seat = AlsaNor.initialPlayerIndex ; seat < seatCount ; seat++ ) ranks[seat] = new RANK_INFO() { handValue = 999 } ;

         for( int seat = AlsaNor.initialPlayerIndex ; seat < seatCount ; seat++ ) {
            if( !AlsaNor.playerActive[seat] ) continue ;
            // Baccarat and BlackJack evaluate with 5u, the other games with 33u.
            if( AlsaNor.CurrentGame == Games.Baccarat || AlsaNor.CurrentGame == Games.BlackJack )
               handRanks[seat] = players[seat].EvaluateHand( ref ranks[seat], 5u, false ) ;
            else
               handRanks[seat] = players[seat].EvaluateHand( ref ranks[seat], 33u, false ) ;
         }

         int best       = 0 ;
         int challenger = 1 ;
         // Knockout pass: best holds the leader and challenger the next seat. CompareHands results 0 and 1
         // keep the leader and 2 replaces it. The last pass moves challenger past the seats.
         for( int i = AlsaNor.initialPlayerIndex ; i < seatCount - 1 ; i++ ) {
            int result = gameManager.CompareHands( ranks[best], ranks[challenger], true ) ;
            if( result == 0 || result == 1 ) {
               // Example with four seats from 0: seat 1 beats seat 0, so best is 1 and challenger
               // is 2. Seat 1 then holds, so challenger is 3. The last pass compares 1 with 3.
               challenger = i + 2 ;
            } else if( result == 2 ) {
               best = challenger ;
               challenger = i + 2 ;
            }
         }

         for( int seat = AlsaNor.initialPlayerIndex ; seat < seatCount ; seat++ ) {
            // Second pass only over seats whose hand rank equals the leader's; CompareHands 0 records a tie
            // and 2 moves the lead.
            if( handRanks[best] != handRanks[seat] || seat == best || handRanks[best] == 999 ) continue ;
            switch( gameManager.CompareHands( ranks[best], ranks[seat], true ) ) {
               case 0:
                  tie   = seat ;
                  split = true ;
                  break ;
               case 1:
                  break ;
               case 2:
                  best = seat ;
                  break ;
            }
         }

         // With no split, tieSeat is 0.
         wonPot  = pot ;
         winner  = best ;
         tieSeat = split ? tie : 0 ;

         // Audio errors are logged and swallowed so the payout below still runs.
         try {
            // Plays only with the dealer voice rule on, outside CTP, and while MediaPlayer is not
            // stopped. The cue depends on the winning seat number, and a winner in seat 0 gets
            // none.
            if( dealerVoice
                && AlsaNor.CurrentGame != Games.CTP
                && MediaPlayer.State != MediaState.Stopped ) {
               switch( best ) {
                  case 1:
                     AudioManager.PlaySecondarySound( v.bpr( 6706 ) ) ;
                     break ;

                  case 2:
                     if( random.Next( 0, 2 ) == 0 ) AudioManager.PlaySecondarySound( v.bpr( 6715 ) ) ;
                     else AudioManager.PlaySecondarySound( v.bpr( 6734 ) ) ;
                     break ;

                  case 3:
                     random = new System.Random( DateTime.Now.Millisecond ) ;
                     // Ten outcomes but eight cues, so draws of 8 and 9 play nothing.
                     switch( random.Next( 0, 10 ) ) {
                        case 0: AudioManager.PlaySecondarySound( v.bpr( 6736 ) ) ; break ;
                        case 1: AudioManager.PlaySecondarySound( v.bpr( 6756 ) ) ; break ;
                        case 2: AudioManager.PlaySecondarySound( v.bpr( 6760 ) ) ; break ;
                        case 3: AudioManager.PlaySecondarySound( v.bpr( 6780 ) ) ; break ;
                        case 4: AudioManager.PlaySecondarySound( v.bpr( 6784 ) ) ; break ;
                        case 5: AudioManager.PlaySecondarySound( v.bpr( 6802 ) ) ; break ;
                        case 6: AudioManager.PlaySecondarySound( v.bpr( 6823 ) ) ; break ;
                        case 7: AudioManager.PlaySecondarySound( v.bpr( 6827 ) ) ; break ;
                     }
                     break ;

                  case 4:
                     AudioManager.PlaySecondarySound( v.bpr( 6847 ) ) ;
                     break ;

                  case 5:
                     AudioManager.PlaySecondarySound( v.bpr( 6852 ) ) ;
                     break ;
               }
            }
         }
         catch( Exception e ) {
            Trace.WriteLine( EventLevel.Error, v.bpr( 6863 ) + e.ToString() ) ;
         }

         try {
            // The pot display moves to the winner, and on a split to the tie seat as well.
            potView.MovePotTo( players[best].GetChipDisplay() ) ;
            if( split ) potView.MovePotTo( players[tie].GetChipDisplay() ) ;

            for( int seat = AlsaNor.initialPlayerIndex ; seat < seatCount ; seat++ ) {
               // Example: pot 25 splits as 12 to best, then share becomes 13 for the tie seat
               // because 24 is below 25. Each seat from initialPlayerIndex hears both OnWin calls,
               // winner or not.
               int share = pot >> 1 ;
               players[seat].DescribeHand() ;

               if( split ) {
                  players[seat].OnWin( best, share ) ;
                  if( share * 2 < pot ) share++ ;
                  players[seat].OnWin( tie, share ) ;
               } else {
                  players[seat].OnWin( best, pot ) ;
               }

               if( AlsaNor.playerActive[seat] ) players[seat].UpdateChips( 1 ) ;
            }

            // The pot is emptied here and redrawn as zero.
            pot = 0 ;
            potView.ShowPot( potChips, pot ) ;
            players[best].UpdateChips( 1 ) ;
         }
         catch( Exception e ) {
            Trace.WriteLine( EventLevel.Error, v.bpr( 6890 ) + e.ToString() ) ;
         }
      }

      /// <summary>
      /// One step of the blind round. When every seat has been visited once, needsAction is 0 only if
      /// currentBet is exactly twice smallBet, that is, still the big blind.
      /// </summary>
      internal int PlayBlindTurn( ref int seat, ref int count, ref int needsAction ) {
         // Brings an out-of-range seat back to initialPlayerIndex before anything else.
         if( seat >= seatCount ) seat = AlsaNor.initialPlayerIndex ;

         if( count >= seatCount ) {
            // Example: smallBet 10 and currentBet 20 give 0; after a raise to 40 it is 1.
            needsAction = ( currentBet == smallBet * 2 ) ? 0 : 1 ;
            count = 0 ;
            return 1 ;
         }

         if( !players[seat].isTurnActive ) {
            if( !AlsaNor.playerActive[seat] ) {
               seat  = seat + 1 ;
               count = count + 1 ;
               if( seat == seatCount ) seat = AlsaNor.initialPlayerIndex ;
               return 0 ;
            }
            players[seat].BeginTurn() ;
         } else {
            // The action code is not checked here; a finished turn simply moves on.
            players[seat].ContinueTurn() ;
         }

         if( players[seat].turnDone ) {
            seat  = seat + 1 ;
            count = count + 1 ;
            if( seat == seatCount ) seat = AlsaNor.initialPlayerIndex ;
         }

         return 0 ;
      }

      internal void ResetBets() {
      }

      internal virtual void SetPlayStyle( int seat, int value ) {
         players[seat].SetPlayStyle( value ) ;
      }

      internal virtual void SetPlayerName( int seat, string name ) {
         players[seat].SetName( name ) ;
      }

      internal virtual int GetDisplayedAction( int seat, string action, string amount ) {
         return players[seat].GetDisplayedAction( action, amount ) ;
      }

      internal int GetProfit( int seat ) {
         return players[seat].GetProfit() ;
      }

      /// <summary>
      /// Refreshes each seat from initialPlayerIndex and redraws the pot with its current value.
      /// </summary>
      internal virtual void ResetPlayers() {
         for( int seat = AlsaNor.initialPlayerIndex ; seat < seatCount ; seat++ )
            players[seat].Refresh() ;
         potView.ShowPot( potChips, pot ) ;
      }

      internal int GetActiveCount() {
         return activeCount ;
      }

      internal int GetMarkedSeat() {
         return markedSeat ;
      }

      internal void SetMarkedSeat( int seat ) {
         markedSeat = seat ;
      }

      /// <summary>
      /// Finds seat's column in row row - 1 of rankTable, so row and seat must both be 1 to 5 or
      /// the search runs past the row and throws. With two active seats the column is ignored: the
      /// result is 0 when row equals seat, else 2. Three or four seats give 2 for column 4, else 0.
      /// Five give 2, 1 or 0 for columns 4, 2 to 3 and 0 to 1. Six give column / 2, and any other
      /// count gives 0. Example: row 2, seat 5 is column 2, so five or six active give 1.
      /// </summary>
      internal int GetSeatRank( int seat, int row ) {
         int index = 0 ;
         while( seat != rankTable[row - 1, index] ) index++ ;

         switch( activeCount ) {
            case 2:
               return ( row != seat ) ? 2 : 0 ;
            case 3:
            case 4:
               return ( index > 3 ) ? 2 : 0 ;
            case 5:
               if( index > 3 ) return 2 ;
               if( index < 2 ) return 0 ;
               return 1 ;
            case 6:
               return index / 2 ;
         }
         return 0 ;
      }

      /// <summary>
      /// Counts active seats from initialPlayerIndex whose stack covers the ante.
      /// </summary>
      internal int CountAnteReadyPlayers() {
         int count = 0 ;
         for( int seat = AlsaNor.initialPlayerIndex ; seat < seatCount ; seat++ ) {
            if( players[seat].GetChips() >= ante && AlsaNor.playerActive[seat] ) count++ ;
         }
         return count ;
      }

      internal int GetPot() {
         return pot ;
      }

      internal int GetAnte() {
         return ante ;
      }

      internal Card GetCard( int seat, int index ) {
         return players[seat].cards.GetCard( index ) ;
      }

      /// <summary>
      /// Reads value, suit and flags but returns only the flags.
      /// </summary>
      internal int GetCardFlags( int seat, int index ) {
         int value = 0 ;
         int suit  = 0 ;
         int flags = 0 ;
         Card card = players[seat].cards.GetCard( index ) ;
         card.GetCardProperties( ref value, ref suit, ref flags ) ;
         return flags ;
      }

      /// <summary>
      /// Sets the state of one card in the seat's cards. It then finds the same card, by rank and
      /// suit, among the hole cards of each of the seat's six handValues entries and sets the same
      /// state there. Outside Omaha third and fourth stay null, so only two hole cards are
      /// compared.
      /// </summary>
      internal void SetCardState( int seat, int index, int state ) {
         players[seat].cards.SetCard( index, state ) ;
         Card card   = players[seat].cards.GetCard( index ) ;
         Card third  = null ;
         Card fourth = null ;

         for( int hand = 0 ; hand < 6 ; hand++ ) {
            Card first  = players[seat].handValues[hand].GetHoleCard( 0 ) ;
            Card second = players[seat].handValues[hand].GetHoleCard( 1 ) ;
            if( AlsaNor.CurrentGame == Games.Omaha ) {
               third  = players[seat].handValues[hand].GetHoleCard( 2 ) ;
               fourth = players[seat].handValues[hand].GetHoleCard( 3 ) ;
            }

            if( first != null && card.GetRank() == first.GetRank() && card.GetSuit() == first.GetSuit() )
               players[seat].handValues[hand].SetCardState( 0, state ) ;
            if( second != null && card.GetRank() == second.GetRank() && card.GetSuit() == second.GetSuit() )
               players[seat].handValues[hand].SetCardState( 1, state ) ;
            if( third != null && card.GetRank() == third.GetRank() && card.GetSuit() == third.GetSuit() )
               players[seat].handValues[hand].SetCardState( 2, state ) ;
            if( fourth != null && card.GetRank() == fourth.GetRank() && card.GetSuit() == fourth.GetSuit() )
               players[seat].handValues[hand].SetCardState( 3, state ) ;
         }
      }

      /// <summary>
      /// Counts the seat's cards whose flags have the 8 bit set: flags 12 counts, flags 4 does not.
      /// </summary>
      internal int CountFlaggedCards( int seat ) {
         int count = 0 ;
         for( int index = 0 ; index < players[seat].cards.Count() ; index++ ) {
            if( ( GetCardFlags( seat, index ) & 8 ) > 0 ) count++ ;
         }
         return count ;
      }

      internal int GetChips( int seat ) {
         return players[seat].GetChips() ;
      }

      internal void SetChips( int seat, int chips ) {
         players[seat].SetChips( chips ) ;
      }

      /// <summary>
      /// Only the won, lost and folded counters are cleared.
      /// </summary>
      internal void ClearPlayerStats( int seat ) {
         players[seat].handsWon = 0 ;
         players[seat].handsLost = 0 ;
         players[seat].handsFolded = 0 ;
      }

      internal Player[] GetPlayers() {
         return players ;
      }

      internal bool IsInHand( int seat ) {
         return inHand[seat] ;
      }

      /// <summary>
      /// Each Attach overload hands a pair of components to the seat's Player.
      /// </summary>
      internal void AttachComponents( int seat, GamePlayerComponent first, GamePlayerComponent second ) {
         players[seat].SetComponents( ref first, ref second ) ;
      }

      internal void AttachComponents( int seat, GameChipComponent first, GameChipComponent second ) {
         players[seat].SetComponents( ref first, ref second ) ;
      }

      internal void AttachComponents( int seat, GameDealComponent first, GameDealComponent second ) {
         players[seat].SetComponents( ref first, ref second ) ;
      }

      internal void SetUserInput( GameUserComponent input ) {
         userInput = input ;
      }

      internal void AttachComponents( int seat, GameBetComponent first, GameBetComponent second ) {
         players[seat].SetComponents( ref first, ref second ) ;
      }

      /// <summary>
      /// The first argument becomes potView and the second potChips.
      /// </summary>
      internal void SetPotComponents( GameChipComponent view, GameChipComponent chips ) {
         potChips = chips ;
         potView  = view ;
      }

      internal int GetSmallBet() {
         return smallBet ;
      }

      internal int GetBigBet() {
         return bigBet ;
      }

      /// <summary>
      /// The street is round shifted per game: unchanged in TexasHoldem and Pineapple, minus 1 in
      /// the stud games, minus 2 in the Omaha games, and 0 otherwise. Past street 5 the bet
      /// doubles. The raise is capped by the stack: 0 if the seat cannot call, and the chips left
      /// after calling if it cannot cover the call plus the bet. Example: smallBet 10, TexasHoldem
      /// round 6, toCall 15: a stack of 30 gives 15, a stack of 100 gives 20.
      /// </summary>
      internal int GetSmallRaise( int seat, int round ) {
         int street = 0 ;
         switch( AlsaNor.CurrentGame ) {
            case Games.TexasHoldem:
            case Games.Pineapple:
               street = round ;
               break ;
            case Games.SevenCardStud:
            case Games.SevenStudHiLo:
            case Games.Razz:
               street = round - 1 ;
               break ;
            case Games.OmahaHiLo:
            case Games.Omaha:
               street = round - 2 ;
               break ;
         }

         int bet    = ( street > 5 ) ? smallBet * 2 : smallBet ;
         int toCall = players[seat].GetAmountToCall() ;
         int chips  = players[seat].GetChips() ;
         if( chips < toCall ) return 0 ;
         return ( chips < bet + toCall ) ? chips - toCall : bet ;
      }

      /// <summary>
      /// Same street rule and cap as GetSmallRaise with twice the bet: smallBet 10 on street 3
      /// returns 20 when the stack covers toCall plus 20.
      /// </summary>
      internal int GetDoubleRaise( int seat, int round ) {
         int street = 0 ;
         switch( AlsaNor.CurrentGame ) {
            case Games.TexasHoldem:
            case Games.Pineapple:
               street = round ;
               break ;
            case Games.SevenCardStud:
            case Games.SevenStudHiLo:
            case Games.Razz:
               street = round - 1 ;
               break ;
            case Games.OmahaHiLo:
            case Games.Omaha:
               street = round - 2 ;
               break ;
         }

         int bet    = ( street > 5 ) ? smallBet * 2 : smallBet ;
         int toCall = players[seat].GetAmountToCall() ;
         int chips  = players[seat].GetChips() ;
         if( chips < toCall ) return 0 ;
         return ( chips < bet * 2 + toCall ) ? chips - toCall : bet * 2 ;
      }

      /// <summary>
      /// Same rule with bigBet; in Omaha, round 8 is street 6, so the raise is twice bigBet.
      /// </summary>
      internal int GetBigRaise( int seat, int round ) {
         int street = 0 ;
         switch( AlsaNor.CurrentGame ) {
            case Games.TexasHoldem:
            case Games.Pineapple:
               street = round ;
               break ;
            case Games.SevenCardStud:
            case Games.SevenStudHiLo:
            case Games.Razz:
               street = round - 1 ;
               break ;
            case Games.OmahaHiLo:
            case Games.Omaha:
               street = round - 2 ;
               break ;
         }

         int bet    = ( street > 5 ) ? bigBet * 2 : bigBet ;
         int toCall = players[seat].GetAmountToCall() ;
         int chips  = players[seat].GetChips() ;
         if( chips < toCall ) return 0 ;
         return ( chips < bet + toCall ) ? chips - toCall : bet ;
      }

      /// <summary>
      /// Fixed at twice bigBet, capped by the stack the same way as the street-based raises.
      /// </summary>
      internal int GetDoubleBigBet( int seat ) {
         int toCall = players[seat].GetAmountToCall() ;
         int chips  = players[seat].GetChips() ;
         if( chips < toCall ) return 0 ;
         return ( chips < bigBet * 2 + toCall ) ? chips - toCall : bigBet * 2 ;
      }

      /// <summary>
      /// Fixed at four times smallBet, with the same stack cap.
      /// </summary>
      internal int GetQuadrupleBet( int seat ) {
         int toCall = players[seat].GetAmountToCall() ;
         int chips  = players[seat].GetChips() ;
         if( chips < toCall ) return 0 ;
         return ( chips < smallBet * 4 + toCall ) ? chips - toCall : smallBet * 4 ;
      }

      /// <summary>
      /// Fixed at twice smallBet, with the same stack cap.
      /// </summary>
      internal int GetDoubleSmallBet( int seat ) {
         int toCall = players[seat].GetAmountToCall() ;
         int chips  = players[seat].GetChips() ;
         if( chips < toCall ) return 0 ;
         return ( chips < smallBet * 2 + toCall ) ? chips - toCall : smallBet * 2 ;
      }

      internal int GetTableLimit() {
         return tableLimit ;
      }

      internal int GetCurrentBet() {
         return currentBet ;
      }

      /// <summary>
      /// Out-of-range seats are logged and ignored. Otherwise the amount goes into the seat's
      /// roundBets and the pot, and currentBet follows if it is passed. Seats from
      /// initialPlayerIndex hear OnBet before the chips move, then the pot is redrawn. Example:
      /// currentBet 20, seat at 5, bet 20: roundBets 25 and currentBet 25.
      /// </summary>
      internal virtual void Bet( int seat, int amount ) {
         if( seat < 0 || seat >= seatCount ) {
            Trace.WriteLine( EventLevel.Error, v.bpr( 7438 ) ) ;
            return ;
         }

         roundBets[seat] += amount ;
         pot += amount ;
         if( roundBets[seat] > currentBet ) currentBet = roundBets[seat] ;

         for( int other = AlsaNor.initialPlayerIndex ; other < seatCount ; other++ )
            players[other].OnBet( seat, amount ) ;

         // ShowAction gets 2 here; Check passes 3, Call 4 and Raise 5.
         players[seat].ShowAction( 2, amount ) ;
         players[seat].MoveChips( ref potChips, amount ) ;
         potView.ShowPot( potChips, pot ) ;

         // Seats other than humanSeat are updated after acting.
         if( seat != AlsaNor.humanSeat ) players[seat].DescribeHand() ;
      }

      /// <summary>
      /// Moves no chips; seats hear OnCheck and the action is shown.
      /// </summary>
      internal virtual void Check( int seat ) {
         for( int other = AlsaNor.initialPlayerIndex ; other < seatCount ; other++ )
            players[other].OnCheck( seat ) ;

         players[seat].ShowAction( 3, 0 ) ;

         if( seat != AlsaNor.humanSeat ) players[seat].DescribeHand() ;
      }

      /// <summary>
      /// Works like Bet, except that an out-of-range seat is ignored without logging and the other
      /// seats hear OnCall only after the chips move.
      /// </summary>
      internal virtual void Call( int seat, int amount ) {
         if( seat < 0 || seat >= seatCount ) return ;

         roundBets[seat] += amount ;
         pot += amount ;
         if( roundBets[seat] > currentBet ) currentBet = roundBets[seat] ;

         players[seat].ShowAction( 4, amount ) ;
         players[seat].MoveChips( ref potChips, amount ) ;
         potView.ShowPot( potChips, pot ) ;

         for( int other = AlsaNor.initialPlayerIndex ; other < seatCount ; other++ )
            players[other].OnCall( seat, amount ) ;

         if( seat != AlsaNor.humanSeat ) {
            players[seat].DescribeHand() ;
            return ;
         }

         // No player voice line for a call of 1 or less, or while soundsMuted is set.
         if( !playerVoice || AlsaNor.soundsMuted || amount <= 1 ) return ;

         random = new System.Random( DateTime.Now.Millisecond ) ;
         // Twenty outcomes but nine cues, so most human calls are silent.
         switch( random.Next( 0, 20 ) ) {
            case 0: AudioManager.PlaySecondarySound( v.bpr( 7471 ) ) ; break ;
            case 1: AudioManager.PlaySecondarySound( v.bpr( 7475 ) ) ; break ;
            case 2: AudioManager.PlaySecondarySound( v.bpr( 7481 ) ) ; break ;
            case 3: AudioManager.PlaySecondarySound( v.bpr( 7503 ) ) ; break ;
            case 4: AudioManager.PlaySecondarySound( v.bpr( 7507 ) ) ; break ;
            case 5: AudioManager.PlaySecondarySound( v.bpr( 7514 ) ) ; break ;
            case 6: AudioManager.PlaySecondarySound( v.bpr( 7534 ) ) ; break ;
            case 7: AudioManager.PlaySecondarySound( v.bpr( 7538 ) ) ; break ;
            case 8: AudioManager.PlaySecondarySound( v.bpr( 7544 ) ) ; break ;
         }
      }

      /// <summary>
      /// amount is everything the seat adds with this action. roundBets and the pot take all of it,
      /// but the shown action and the moved chips use raiseBy, the part above what the seat owed.
      /// Example: currentBet 20, seat at 10, amount 30: raiseBy 20, roundBets 40, pot up 30,
      /// currentBet 40.
      /// </summary>
      internal virtual void Raise( int seat, int amount ) {
         if( seat < 0 || seat >= seatCount ) return ;

         int raiseBy = amount - ( currentBet - roundBets[seat] ) ;
         roundBets[seat] += amount ;
         pot += amount ;
         if( roundBets[seat] > currentBet ) currentBet = roundBets[seat] ;

         for( int other = AlsaNor.initialPlayerIndex ; other < seatCount ; other++ )
            players[other].OnRaise( seat, amount ) ;

         players[seat].ShowAction( 5, raiseBy ) ;
         players[seat].MoveChips( ref potChips, raiseBy ) ;
         potView.ShowPot( potChips, pot ) ;

         if( seat != AlsaNor.humanSeat ) {
            players[seat].DescribeHand() ;
            return ;
         }

         if( !playerVoice || AlsaNor.soundsMuted ) return ;

         random = new System.Random( DateTime.Now.Millisecond ) ;
         // Fifteen outcomes but seven sounds.
         switch( random.Next( 0, 15 ) ) {
            case 0: AudioManager.PlaySound( v.bpr( 7566 ) ) ; break ;
            case 1: AudioManager.PlaySound( v.bpr( 7570 ) ) ; break ;
            case 2: AudioManager.PlaySound( v.bpr( 7590 ) ) ; break ;
            case 3: AudioManager.PlaySound( v.bpr( 7507 ) ) ; break ;
            case 4: AudioManager.PlaySound( v.bpr( 7592 ) ) ; break ;
            case 5: AudioManager.PlaySound( v.bpr( 6823 ) ) ; break ;
            case 6: AudioManager.PlaySound( v.bpr( 6827 ) ) ; break ;
         }
      }

      internal virtual void Fold( int seat ) {
         if( seat < 0 || seat >= seatCount ) return ;

         // Folding removes the seat from playerActive and lowers activeCount; the betting steps stop once it
         // is below two.
         AlsaNor.playerActive[seat] = false ;
         activeCount-- ;

         for( int other = AlsaNor.initialPlayerIndex ; other < seatCount ; other++ ) {
            players[other].OnFold( seat ) ;
            // When humanSeat folds in Single mode with showCardsOnFold set, every seat's cards are shown.
            if( seat == AlsaNor.humanSeat && AlsaNor.showCardsOnFold && AlsaNor.CurrentGameMode == GameModes.GAME_AI )
               players[other].ShowCards() ;
         }

         if( seat != AlsaNor.humanSeat ) players[seat].DescribeHand() ;

         if( seat == AlsaNor.humanSeat ) {
            if( playerVoice && !AlsaNor.soundsMuted ) {
               random = new System.Random( DateTime.Now.Millisecond ) ;
               // Fifteen outcomes but nine cues.
               switch( random.Next( 0, 15 ) ) {
                  case 0: AudioManager.PlaySecondarySound( v.bpr( 7614 ) ) ; break ;
                  case 1: AudioManager.PlaySecondarySound( v.bpr( 7618 ) ) ; break ;
                  case 2: AudioManager.PlaySecondarySound( v.bpr( 7624 ) ) ; break ;
                  case 3: AudioManager.PlaySecondarySound( v.bpr( 7646 ) ) ; break ;
                  case 4: AudioManager.PlaySecondarySound( v.bpr( 7648 ) ) ; break ;
                  case 5: AudioManager.PlaySecondarySound( v.bpr( 7668 ) ) ; break ;
                  case 6: AudioManager.PlaySecondarySound( v.bpr( 7544 ) ) ; break ;
                  case 7: AudioManager.PlaySecondarySound( v.bpr( 7538 ) ) ; break ;
                  case 8: AudioManager.PlaySecondarySound( v.bpr( 6734 ) ) ; break ;
               }
            }
            // The human seat returns here, so only other seats can lose inHand below.
            return ;
         }

         // A short stack after folding keeps the seat out of later blind choices in MoveBlinds.
         if( players[seat].GetChips() < blindAmount ) inHand[seat] = false ;
      }

      /// <summary>
      /// Uses the same two-pass ranking as SettleHand, with three differences: only active seats
      /// whose GetSeat differs from excludedTeam are evaluated, they are evaluated with 4u, and the
      /// knockout pass compares with false. It returns the best seat and writes that seat's
      /// handValue into rank, with no payout or sound.
      /// </summary>
      internal int FindBestHand( ref int rank, int excludedTeam ) {
         RANK_INFO[] ranks     = new RANK_INFO[6] ;
         int[]       handRanks = new int[6] ;

         for( int seat = AlsaNor.initialPlayerIndex ; seat < seatCount ; seat++ ) ranks[seat] = new RANK_INFO() { handValue = 999 } ;

         for( int seat = AlsaNor.initialPlayerIndex ; seat < seatCount ; seat++ ) {
            if( AlsaNor.playerActive[seat] && players[seat].GetSeat() != excludedTeam )
               handRanks[seat] = players[seat].EvaluateHand( ref ranks[seat], 4u, false ) ;
         }

         int best       = 0 ;
         int challenger = 1 ;
         for( int i = AlsaNor.initialPlayerIndex ; i < seatCount - 1 ; i++ ) {
            switch( gameManager.CompareHands( ranks[best], ranks[challenger], false ) ) {
               case 0:
               case 1:
                  challenger = i + 2 ;
                  break ;
               case 2:
                  best = challenger ;
                  challenger = i + 2 ;
                  break ;
            }
         }

         for( int seat = AlsaNor.initialPlayerIndex ; seat < seatCount ; seat++ ) {
            if( handRanks[best] == handRanks[seat] && seat != best && handRanks[best] != 999 ) {
               if( gameManager.CompareHands( ranks[best], ranks[seat], true ) == 2 ) best = seat ;
            }
         }

         // A seat that was not evaluated still holds 999.
         rank = ranks[best].handValue ;
         return best ;
      }

      /// <summary>
      /// The Show methods open a dialog. Each Read method returns -1 until any of the four answered
      /// flags is set, not only its own dialog's, and then returns its Take result.
      /// </summary>
      internal virtual void ShowAmountInput( int first, int second, int third ) {
         userInput.ShowBetDialog( first, second, third ) ;
      }

      internal virtual int ReadAmountInput( ref int value ) {
         if( userInput.betDialogAnswered || userInput.raiseDialogAnswered || userInput.callDialogAnswered || userInput.altBetDialogAnswered )
            return userInput.TakeBetResult( ref value ) ;
         return -1 ;
      }

      /// <summary>
      /// Opens the raise dialog that ReadActionInput reads.
      /// </summary>
      internal virtual void ShowActionInput( int first, int second, int third, int fourth ) {
         userInput.ShowRaiseDialog( first, second, third, fourth ) ;
      }

      internal virtual int ReadActionInput( ref int value ) {
         if( userInput.betDialogAnswered || userInput.raiseDialogAnswered || userInput.callDialogAnswered || userInput.altBetDialogAnswered )
            return userInput.TakeRaiseResult( ref value ) ;
         return -1 ;
      }

      /// <summary>
      /// Opens the call dialog that ReadChoiceInput reads.
      /// </summary>
      internal virtual void ShowChoiceInput( int first, int second, int third, int fourth ) {
         userInput.ShowCallDialog( first, second, third, fourth ) ;
      }

      internal virtual int ReadChoiceInput( ref int value ) {
         if( userInput.betDialogAnswered || userInput.raiseDialogAnswered || userInput.callDialogAnswered || userInput.altBetDialogAnswered )
            return userInput.TakeCallResult( ref value ) ;
         return -1 ;
      }
   }
}
