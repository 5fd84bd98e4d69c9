using System;
using System.Diagnostics.Tracing;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;

namespace AlsaNor {
   internal abstract class PokerManager {
      private static uint handsPlayed = 0u ;

      protected GameManager       gameManager ;
      protected DealerPile        dealerPile ;
      protected DeckPile          deckPile ;
      protected Player[]          players ;
      protected bool[]            inHand ;
      protected bool              useBlinds ;
      protected bool              limitRule ;
      protected int               seatCount ;
      protected int               smallBlindSeat ;
      protected int               bigBlindSeat ;
      protected int               firstActSeat ;
      protected int               activeCount ;
      protected int[]             roundBets ;
      protected int               currentBet ;
      protected int               pot ;
      protected int               ante ;
      protected int               smallBet ;
      protected int               bigBet ;
      protected int               tableLimit ;
      protected int               markedSeat ;
      protected int               reserved ;
      protected GameChipComponent potChips ;
      protected GameChipComponent potView ;
      protected GameUserComponent userInput ;

      internal static Games      currentGame ;
      internal static int[]      dealCounts = new int[6] ;
      internal static int[,]     rankTable  = new int[,] { { 1, 5, 4, 3, 2 }, { 2, 1, 5, 4, 3 }, { 3, 2, 1, 5, 4 }, { 4, 3, 2, 1, 5 }, { 5, 4, 3, 2, 1 } } ;

      private static System.Random random = null ;
      private int                  humanChips ;
      private static bool          gameOver = false ;
      private static bool          dealerVoice ;
      private static bool          playerVoice ;
      private int                  blindAmount = 0 ;
      private int                  carriedPot = 0 ;

      internal abstract void LoadContent() ;
      internal abstract void Update( GameTime gameTime ) ;
      internal abstract void Draw( GameTime gameTime ) ;
      internal abstract void UnloadContent() ;
      internal abstract void Reset() ;
      internal abstract int  Decide( Games game, GS[] states, int seat, int round ) ;

      #region Constructor & destructor

      internal PokerManager( GameManager manager ) {
         gameManager  =  manager ;

         seatCount      = gameManager.bvl() ;
         smallBlindSeat = AlsaNor.da ;
         roundBets      = new int[seatCount] ;
         players        = new Player[seatCount*2] ;
         inHand         = new bool[seatCount*2] ;
         firstActSeat   = 0 ;
         activeCount    = seatCount ;
         bigBet         = gameManager.bve() ;
         pot            = 0 ;
         ante           = gameManager.bvd() ;
         tableLimit     = gameManager.bvh() ;
         smallBet       = gameManager.bvg() ;
         potChips       = null ;
         potView        = null ;
         deckPile       = null ;
         dealerPile     = null ;
         userInput      = null ;
      }

      internal PokerManager( PokerManager source ) {
         gameManager    = source.gameManager ;
         seatCount      = source.seatCount ;
         smallBlindSeat = AlsaNor.da ;
         roundBets      = new int[seatCount] ;
         players        = new Player[seatCount*2] ;
         inHand         = new bool[seatCount*2] ;
         firstActSeat   = 0 ;
         activeCount    = seatCount ;
         bigBet         = gameManager.bve() ;
         pot            = source.pot ;
         ante           = gameManager.bvd() ;
         tableLimit     = gameManager.bvh() ;
         smallBet       = gameManager.bvg() ;
         potChips       = source.potChips ;
         potView        = source.potView ;
         deckPile       = ( AlsaNor.cv == Games.CTP ) ? source.deckPile : null ;
         dealerPile     = ( AlsaNor.cv == Games.CTP ) ? source.dealerPile : null ;
         userInput      = source.userInput ;
      }

      internal virtual void Release() {
         bool destroyPiles = ( AlsaNor.cv != Games.CTP ) ;

         if( destroyPiles ) {
            if( deckPile != null ) deckPile.bx() ;
            if( dealerPile != null ) dealerPile.bu() ;
         }

         roundBets = null ;
         inHand    = null ;
         players   = null ;
      }

      #endregion

      internal int SetCarriedPot( int amount ) {
         carriedPot = amount ;
         return 1 ;
      }

      internal int AcknowledgeGameOver() {
         if( !gameOver ) return 1 ;
         if( AlsaNor.ds != Responses.None ) gameOver = false ;
         return 0 ;
      }

      /// <summary>
      /// Sets up one hand: reads the table rules, rebuilds the deck, picks the blind or ante amount
      /// and drops seats that cannot cover it. Always returns 1; a short-stacked table is reported
      /// through gameOver and a Yes/No dialog instead.
      /// </summary>
      internal int StartGame( Games game, ref int stake ) {
         // System.Random seeded with the current second, so two games started within the same
         // second get the same sequence.
         random = new System.Random( DateTime.Now.Second ) ;

         // Baccarat and BlackJack never use blinds, whatever the Blinds rule says.
         if( AlsaNor.cu == Games.Baccarat || AlsaNor.cu == Games.BlackJack ) useBlinds = false ;
         else useBlinds = AlsaNor.fd.io( RULES.Blinds ) ;
         limitRule   = AlsaNor.fd.io( RULES.Limit ) ;
         dealerVoice = AlsaNor.fd.io( RULES.DealerVoice ) ;
         playerVoice = AlsaNor.fd.io( RULES.PlayerVoice ) ;
         currentGame = game ;
         handsPlayed++ ;
         AlsaNor.fd.gj++ ;
         Trace.bod( EventLevel.Informational, v.bpr( 6674 ) + handsPlayed ) ;
         AlsaNor.dx = AlsaNor.dy = -1 ;

         // The old piles are released before new ones replace them, so each hand starts from one
         // 52-card deck.
         if( deckPile != null ) deckPile.bx() ;
         if( dealerPile != null ) dealerPile.bu() ;

         deckPile  =  new DeckPile( 52 ) ;
         deckPile.__n216a6bbd2653609466e44d1a( ref deckPile, 1 ) ;
         dealerPile  =  new DealerPile( 52 ) ;
         deckPile.bx( dealerPile, 52 ) ;

         humanChips  = players[AlsaNor.da].__nbd382e595cf2cea09881fd52() ;
         blindAmount = stake ;

         switch( game ) {
            case Games.HoldEm:
            case Games.OmahaHiLo:
            case Games.SevenStud:
            case Games.SevenStudHiLo:
            case Games.Razz:
            case Games.Pineapple:
            case Games.Omaha:
            case Games.CrazyPineapple:
               // With blinds on, the small bet becomes the small blind and the big blind is twice
               // that; otherwise the caller's stake is used as is.
               blindAmount = useBlinds ? smallBet : stake ;
               break ;
            case Games.Baccarat:
            case Games.BlackJack:
               blindAmount = stake ;
               // Stake is passed by ref, so the caller sees it cut to a third, with integer
               // division: a stake of 100 comes back as 33.
               stake = stake / 3 ;
               break ;
            default:
               blindAmount = stake ;
               break ;
         }

         // Counts the seats other than one; each seat that cannot cover blindAmount lowers it, and
         // fewer than two left ends the game.
         int playersLeft = seatCount - 1 ;
         for( int seat = AlsaNor.cz ; seat < seatCount ; seat++ ) {
            // Seat 3 is never dropped here, whatever its chips.
            if( players[seat].__nbd382e595cf2cea09881fd52() < blindAmount && seat != 3 ) {
               inHand[seat] = false ;
               playersLeft-- ;
            }
         }

         // The game ends either when the value read from seat da is below blindAmount or when
         // fewer than two other seats remain.
         if( humanChips < blindAmount || playersLeft < 2 ) {
            gameOver = true ;
            AlsaNor.dv.Clear() ;
            AlsaNor.dv.Insert( 0, CSStrings.ot ) ;
            AlsaNor.fq( DialogType.YesNo ) ;
         }

         return 1 ;
      }

      /// <summary>
      /// Polls the Yes/No answer to the game-over dialog. Returns 0 while no answer is in, 1 after
      /// a restart or when no game is over, and 1000 when the player declines.
      /// </summary>
      internal int ResolveGameOver( Games game ) {
         if( !gameOver ) return 1 ;
         if( AlsaNor.ds == Responses.None ) return 0 ;

         if( AlsaNor.ds == Responses.Yes ) {
            // On Yes, each seat's dq entry is restored from dr before the restart.
            for( int seat = AlsaNor.cz ; seat < seatCount ; seat++ )
               AlsaNor.dq[seat] = AlsaNor.dr[seat] ;
            Restart( game ) ;
            return 1 ;
         }

         gameOver = false ;
         // In CTP the piles are kept, since a copy made from this manager shares them.
         if( deckPile != null && AlsaNor.cu != Games.CTP ) {
            deckPile.bx() ;
            if( dealerPile != null ) dealerPile.bu() ;
            dealerPile = null ;
            deckPile   = null ;
         }
         return 1000 ;
      }

      /// <summary>
      /// Finds the next small blind, big blind and first seat to act, each the next seat that is
      /// both marked in ey and still in the hand. Each loop needs at least one such seat or it does
      /// not end.
      /// </summary>
      internal int MoveBlinds( Games game ) {
         while( !AlsaNor.ey[smallBlindSeat] || !inHand[smallBlindSeat] )
            smallBlindSeat = ( smallBlindSeat + 1 >= seatCount ) ? AlsaNor.cz : smallBlindSeat + 1 ;

         bigBlindSeat = ( smallBlindSeat + 1 < seatCount ) ? ( smallBlindSeat + 1 ) : AlsaNor.cz ;
         while( !AlsaNor.ey[bigBlindSeat] || !inHand[bigBlindSeat] )
            bigBlindSeat = ( bigBlindSeat + 1 < seatCount ) ? ( bigBlindSeat + 1 ) : AlsaNor.cz ;

         firstActSeat = ( bigBlindSeat + 1 < seatCount ) ? ( bigBlindSeat + 1 ) : AlsaNor.cz ;
         while( !AlsaNor.ey[firstActSeat] || !inHand[firstActSeat] )
            firstActSeat = ( firstActSeat + 1 < seatCount ) ? ( firstActSeat + 1 ) : AlsaNor.cz ;

         // The big blind needs twice blindAmount; a seat short of either amount ends the game
         // through the same dialog.
         if( useBlinds && ( players[smallBlindSeat].__nbd382e595cf2cea09881fd52() < blindAmount
                         || players[bigBlindSeat].__nbd382e595cf2cea09881fd52() < blindAmount * 2 ) ) {
            gameOver = true ;
            AlsaNor.dv.Clear() ;
            AlsaNor.dv.Insert( 0, CSStrings.ou ) ;
            AlsaNor.fq( DialogType.YesNo ) ;
         }

         return 1 ;
      }

      /// <summary>
      /// Same reply handling as ResolveGameOver, but a Yes restarts without restoring dq.
      /// </summary>
      internal int ResolveBankrupt( Games game ) {
         if( !gameOver ) return 1 ;
         if( AlsaNor.ds == Responses.None ) return 0 ;

         if( AlsaNor.ds == Responses.Yes ) {
            Restart( game ) ;
            return 1 ;
         }

         gameOver = false ;
         return 1000 ;
      }

      /// <summary>
      /// Re-seats every seat from cz that has at least blindAmount and is marked in ey; fewer than
      /// two seated ends the game.
      /// </summary>
      internal int SeatPlayers( Games game, int stake ) {
         activeCount = 0 ;

         for( int seat = AlsaNor.cz ; seat < seatCount ; seat++ ) {
            // The per-seat deal count is cleared for every seat, seated or not, so DealCard counts
            // from zero each hand.
            dealCounts[seat] = 0 ;

            if( players[seat].__nbd382e595cf2cea09881fd52() >= blindAmount && AlsaNor.ey[seat] ) {
               activeCount++ ;
               AlsaNor.ez[seat] = inHand[seat] = true ;
               if( AlsaNor.cu == Games.CTP ) players[seat].__n63078565ba2f5cc0251ab237() ;
               else players[seat].__n2fa326703d749e088a65a5fb( smallBlindSeat, bigBlindSeat, blindAmount ) ;
            } else {
               AlsaNor.ez[seat] = inHand[seat] = false ;
            }
         }

         if( activeCount < 2 ) {
            gameOver = true ;
            AlsaNor.dv.Clear() ;
            AlsaNor.dv.Insert( 0, CSStrings.ow ) ;
            AlsaNor.fq( DialogType.YesNo ) ;
         }

         return 1 ;
      }

      /// <summary>
      /// Returns 0 while waiting, 1000 on a No, and 0 after reseating on a Yes. gameOver and
      /// activeCount are cleared before the answer is checked.
      /// </summary>
      internal int Restart( Games game ) {
         if( !gameOver ) return 1 ;
         if( AlsaNor.ds == Responses.None ) return 0 ;

         gameOver    = false ;
         activeCount = 0 ;
         if( AlsaNor.ds != Responses.Yes ) return 1000 ;

         AlsaNor.dd = seatCount ;
         gameManager.bvj() ;
         gameManager.ja() ;

         for( int seat = AlsaNor.cz ; seat < seatCount ; seat++ ) {
            if( AlsaNor.ey[seat] ) {
               activeCount++ ;
               AlsaNor.ez[seat] = inHand[seat] = true ;
               if( AlsaNor.cu == Games.CTP ) players[seat].__n63078565ba2f5cc0251ab237() ;
               else players[seat].__n2fa326703d749e088a65a5fb( smallBlindSeat, seat, blindAmount ) ;
            }
         }

         return 0 ;
      }

      /// <summary>
      /// Posts blinds or antes and gives each seated player an order number starting at the small
      /// blind. In CTP the house seat 0 is topped up and the deck rebuilt instead.
      /// </summary>
      internal int StartHand( Games game, bool newDeck ) {
         int anteCount = 1 ;

         if( AlsaNor.cu == Games.CTP ) {
            int decks    = AlsaNor.buz() ? 1 : gameManager.bvn() ;
            // Seat 0 is given at least two big bets per active player: a big bet of 10 with 4
            // active needs 80.
            int required = bigBet * 2 * activeCount ;

            if( players[0].__nbd382e595cf2cea09881fd52() < required ) SetChips( 0, required ) ;
            AlsaNor.ez[0] = inHand[0] = true ;

            if( newDeck ) {
               deckPile  =  new DeckPile( 52 * decks ) ;
               deckPile.__n216a6bbd2653609466e44d1a( ref deckPile, decks ) ;
               dealerPile  =  new DealerPile( 52 * decks ) ;
               deckPile.bx( dealerPile, 52 * decks ) ;
               PlayDealSounds() ;
            }

            smallBlindSeat = 1 ;
         } else {
            int remaining = seatCount ;
            // Walks back from the seat before the small blind, at most seatCount - 1 steps, to the
            // nearest seat still marked in ez.
            int seat      = smallBlindSeat - 1 ;
            if( seat < 0 ) seat = seatCount - 1 ;

            potView.bey( potChips, carriedPot ) ;

            while( remaining > 1 ) {
               if( AlsaNor.ez[seat] ) {
                  players[seat].__nf581dfef8831c1633ffe6f53() ;
                  break ;
               }
               seat-- ;
               if( seat < 0 ) seat = seatCount - 1 ;
               remaining-- ;
            }

            if( !useBlinds ) {
               // Without blinds the seat after the one found becomes the first to ante.
               smallBlindSeat = seat + 1 ;
               if( smallBlindSeat >= seatCount ) smallBlindSeat = AlsaNor.cz ;

               remaining = seatCount ;
               seat      = smallBlindSeat ;
               if( seat >= seatCount ) seat = AlsaNor.cz ;

               while( remaining > 1 ) {
                  if( AlsaNor.ez[seat] ) break ;
                  seat++ ;
                  if( seat >= seatCount ) seat = AlsaNor.cz ;
                  remaining-- ;
               }
            }

            int anteSeat = smallBlindSeat ;
            int visited  = 0 ;

            PlayDealSounds() ;

            if( useBlinds ) {
               // Heads up, the two blind seats are swapped so each posts the other's amount, then
               // swapped back below so the stored seats keep their roles.
               if( activeCount == 2 ) {
                  int swap = smallBlindSeat ;
                  smallBlindSeat = bigBlindSeat ;
                  bigBlindSeat = swap ;
               }

               // Each blind is taken out of the value GetChips reads, added to the other counter
               // and moved as chips into the pot.
               players[smallBlindSeat].__n4ee55dbdcfd3965513bfb5d0( players[smallBlindSeat].__nbd382e595cf2cea09881fd52() - blindAmount ) ;
               players[smallBlindSeat].__n1ffad09302ebe76872c58430( players[smallBlindSeat].__nf57e52b7ec7ef1769e3d6222() + blindAmount ) ;
               players[smallBlindSeat].__n3114c4ff5dc468eb97abec67( ref potChips, blindAmount ) ;
               // Starts the pot from the carried amount, so the big blind's post is added on top
               // of it.
               pot = carriedPot + blindAmount ;
               roundBets[smallBlindSeat] = blindAmount ;

               players[bigBlindSeat].__n4ee55dbdcfd3965513bfb5d0( players[bigBlindSeat].__nbd382e595cf2cea09881fd52() - blindAmount * 2 ) ;
               players[bigBlindSeat].__n1ffad09302ebe76872c58430( players[bigBlindSeat].__nf57e52b7ec7ef1769e3d6222() + blindAmount * 2 ) ;
               players[bigBlindSeat].__n3114c4ff5dc468eb97abec67( ref potChips, blindAmount * 2 ) ;
               pot += blindAmount * 2 ;
               roundBets[bigBlindSeat] = blindAmount * 2 ;

               if( activeCount == 2 ) {
                  int swap = smallBlindSeat ;
                  smallBlindSeat = bigBlindSeat ;
                  bigBlindSeat = swap ;
               }
            } else {
               // Visits seatCount - 1 seats starting at anteSeat, so with six seats only five are
               // asked for an ante.
               while( visited < seatCount - 1 ) {
                  if( AlsaNor.ez[anteSeat] ) {
                     players[anteSeat].__n4ee55dbdcfd3965513bfb5d0( players[anteSeat].__nbd382e595cf2cea09881fd52() - ante ) ;
                     players[anteSeat].__n3114c4ff5dc468eb97abec67( ref potChips, ante ) ;
                     // The pot is recomputed from carriedPot on every ante, not added to: with
                     // carriedPot 10 and ante 5, three antes give 15, 20 and then 25.
                     pot = carriedPot + ante * anteCount++ ;
                     roundBets[anteSeat] = ante ;
                  }
                  visited++ ;
                  anteSeat++ ;
                  if( anteSeat == seatCount ) anteSeat = AlsaNor.cz ;
               }
            }

            potView.bey( potChips, pot ) ;
            // After posting, seat 0 is taken out of play and cz is set to 0, so later loops start
            // at seat 0.
            AlsaNor.ez[0] = inHand[0] = AlsaNor.ey[0] = false ;
            AlsaNor.cz = 0 ;
            gameManager.io( smallBlindSeat ) ;
         }

         players[AlsaNor.da].bwn() ;
         // The small blind gets order 0; the other seats still in ez follow clockwise as 1, 2, and
         // so on, skipping folded seats.
         players[smallBlindSeat].ayk( 0 ) ;

         int order     = 1 ;
         int orderSeat = smallBlindSeat ;
         for( int count = 0 ; count < seatCount - 1 ; count++ ) {
            orderSeat = ( orderSeat + 1 < seatCount ) ? ( orderSeat + 1 ) : AlsaNor.cz ;
            if( AlsaNor.ez[orderSeat] ) players[orderSeat].ayk( order++ ) ;
         }

         return 1 ;
      }

      internal void PlayDealSounds() {
         if( !dealerVoice ) return ;

         // Plays one random cue numbered 1 to 8, then three picked from 1 to 4; Next's upper bound
         // is exclusive.
         AudioManager.ay( v.bpr( 6698 ) + random.Next( 1, 9 ).ToString() ) ;
         AudioManager.ay( v.bpr( 6689 ) + random.Next( 1, 5 ).ToString() ) ;
         AudioManager.ay( v.bpr( 6689 ) + random.Next( 1, 5 ).ToString() ) ;
         AudioManager.ay( v.bpr( 6689 ) + random.Next( 1, 5 ).ToString() ) ;
      }

      /// <summary>
      /// Deals one card to seat if it is still in ez and then always advances dealt and seat,
      /// wrapping to cz, so the caller can loop over every seat.
      /// </summary>
      internal void DealCard( int mode, ref int dealt, ref int seat ) {
         int cardValue = 0 ;
         int cardFlags = 0 ;

         if( AlsaNor.ez[seat] ) {
            dealCounts[seat]++ ;
            // On the fifth card to a seat other than 3, when cr is set, mode is forced to 1.
            if( dealCounts[seat] == 5 && AlsaNor.cr && seat != 3 ) mode = 1 ;

            dealerPile.bu( ref players[seat], 1, mode, ref cardValue, ref cardFlags ) ;

            for( int other = AlsaNor.cz ; other < seatCount ; other++ ) {
               if( other != seat && AlsaNor.ez[other] ) {
                  // Other seats are told the card only when bit 2 of mode is set; otherwise they
                  // are sent zeros.
                  if( ( mode & 2 ) > 0 ) players[other].__n07ab5c1e82d223dd2f57b3f4( cardValue, cardFlags ) ;
                  else players[other].__n07ab5c1e82d223dd2f57b3f4( 0, 0 ) ;
               }
            }
         }

         dealt = dealt + 1 ;
         seat  = seat + 1 ;
         if( seat == seatCount ) seat = AlsaNor.cz ;
      }

      /// <summary>
      /// Called once per step: each call handles one seat and returns 0, and once count reaches
      /// seatCount it resets seat to firstSeat, zeroes count and returns 1.
      /// </summary>
      internal int CollectBets( int mode, ref int seat, ref int count, int firstSeat ) {
         // currentBet is zeroed on every call, so each betting round starts from no bet.
         currentBet = 0 ;
         if( activeCount < 2 ) return 1 ;

         if( count < seatCount ) {
            if( AlsaNor.ez[seat] ) {
               int bet = players[seat].aym() ;
               players[seat].__nb104fe81cc6fdb0f1606ef27( bet ) ;
            }
            // The round bet is cleared for every seat, seated or not.
            roundBets[seat] = 0 ;
            seat  = seat + 1 ;
            count = count + 1 ;
            if( seat == seatCount ) seat = AlsaNor.cz ;
            return 0 ;
         }

         seat  = firstSeat ;
         count = 0 ;
         return 1 ;
      }

      /// <summary>
      /// One step of a betting round. Returns 2 when fewer than two are left or a seat has acted
      /// with action 2, 26, 27 or 28, 1 when every seat has had a turn, and 0 otherwise.
      /// </summary>
      internal int PlayBettingTurn( int mode, ref int seat, ref int count, int firstSeat, ref int foldedSeat ) {
         if( activeCount < 2 ) return 2 ;

         if( count >= seatCount ) {
            count = 0 ;
            return 1 ;
         }

         // A seat where axb is false is skipped if folded; otherwise it is prompted. seat only
         // moves on once axc is set, so the same seat is polled again until it has acted.
         if( !players[seat].axb ) {
            if( !AlsaNor.ez[seat] ) {
               seat  = seat + 1 ;
               count = count + 1 ;
               if( seat == seatCount ) seat = AlsaNor.cz ;
               return 0 ;
            }
            players[seat].__n13717ef2873c471090065994() ;
         } else {
            int action = players[seat].__na89f8b7ed4a44a2fc474b443() ;
            if( players[seat].axc && ( action == 2 || action == 26 || action == 27 || action == 28 ) ) {
               foldedSeat = seat ;
               if( AlsaNor.cu == Games.CrazyPineapple ) markedSeat = seat ;
               // On this exit count is not raised, so the next call goes on from the seat after
               // the one that acted.
               seat = seat + 1 ;
               if( seat >= seatCount ) seat = AlsaNor.cz ;
               return 2 ;
            }
         }

         if( players[seat].axc ) {
            seat  = seat + 1 ;
            count = count + 1 ;
            if( seat == seatCount ) seat = AlsaNor.cz ;
         }

         return 0 ;
      }

      /// <summary>
      /// Goes on until the current seat's round bet has reached currentBet. Actions 4, 5, 26, 27
      /// and 28 record that seat in raiserSeat.
      /// </summary>
      internal int PlayCallTurn( ref int seat, ref int raiserSeat ) {
         if( activeCount < 2 ) return 1 ;

         if( roundBets[seat] >= currentBet ) {
            // seat is reset to cz when the round is matched.
            seat = AlsaNor.cz ;
            return 1 ;
         }

         if( !players[seat].axb ) {
            if( !AlsaNor.ez[seat] ) {
               seat = seat + 1 ;
               if( seat == seatCount ) seat = AlsaNor.cz ;
               return 0 ;
            }
            players[seat].__n13717ef2873c471090065994() ;
         } else {
            int action = players[seat].__na89f8b7ed4a44a2fc474b443() ;
            if( players[seat].axc && ( action == 4 || action == 5 || action == 26 || action == 27 || action == 28 ) )
               raiserSeat = seat ;
         }

         if( players[seat].axc ) {
            seat = seat + 1 ;
            if( seat == seatCount ) seat = AlsaNor.cz ;
         }

         return 0 ;
      }

      internal int RevealNext( ref int seat ) {
         if( activeCount < 2 ) return 1 ;
         if( seat >= seatCount ) return 1 ;

         players[seat].__n67659e1d72f97ccb643adc44() ;
         seat = seat + 1 ;
         return 0 ;
      }

      /// <summary>
      /// Unlike RevealNext, this wraps the seat and stops by count, so starting mid-table still
      /// covers every seat once.
      /// </summary>
      internal int ShowdownNext( ref int seat, ref int count ) {
         if( count >= seatCount ) return 1 ;

         if( AlsaNor.ez[seat] ) players[seat].__n004722074c6950c53a096461() ;
         seat = seat + 1 ;
         if( seat == seatCount ) seat = AlsaNor.cz ;
         count = count + 1 ;
         return 0 ;
      }

      /// <summary>
      /// Ranks every seat still in ez, finds the best hand and any tie, plays a dealer cue and pays
      /// the pot out.
      /// </summary>
      internal void SettleHand( ref int winner, ref int tieSeat, ref int wonPot ) {
         RANK_INFO[] ranks     = new RANK_INFO[8] ;
         int[]       handRanks = new int[6] ;
         int         tie       = 0 ;
         bool        split     = false ;

         // 999 marks seats that were never ranked; such seats are left out of the tie scan.
         for( int seat = AlsaNor.cz ; seat < seatCount ; seat++ ) ranks[seat] = new RANK_INFO() { aot = 999 } ;

         for( int seat = AlsaNor.cz ; seat < seatCount ; seat++ ) {
            if( !AlsaNor.ez[seat] ) continue ;
            if( AlsaNor.cu == Games.Baccarat || AlsaNor.cu == Games.BlackJack )
               handRanks[seat] = players[seat].__n3842b5e9ccf3a37a47b03d94( ref ranks[seat], 5u, false ) ;
            else
               handRanks[seat] = players[seat].__n3842b5e9ccf3a37a47b03d94( ref ranks[seat], 33u, false ) ;
         }

         int best       = 0 ;
         int challenger = 1 ;
         // Knockout pass: best holds the leader and challenger the next seat. io results 0 and 1
         // keep the leader and 2 replaces it. The last pass moves challenger past the seats.
         for( int i = AlsaNor.cz ; i < seatCount - 1 ; i++ ) {
            int result = gameManager.io( ranks[best], ranks[challenger], true ) ;
            if( result == 0 || result == 1 ) {
               challenger = i + 2 ;
            } else if( result == 2 ) {
               best = challenger ;
               challenger = i + 2 ;
            }
         }

         for( int seat = AlsaNor.cz ; seat < seatCount ; seat++ ) {
            // Second pass only over seats whose hand rank equals the leader's; io 0 records a tie
            // and 2 moves the lead.
            if( handRanks[best] != handRanks[seat] || seat == best || handRanks[best] == 999 ) continue ;
            switch( gameManager.io( ranks[best], ranks[seat], true ) ) {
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

         wonPot  = pot ;
         winner  = best ;
         // tieSeat of 0 means no split, so a tie at seat 0 cannot be told apart from none.
         tieSeat = split ? tie : 0 ;

         try {
            // Voice cues are skipped in CTP and when MediaPlayer is stopped, and a failure is
            // logged rather than stopping the payout.
            if( dealerVoice
                && AlsaNor.cu != Games.CTP
                && MediaPlayer.State != MediaState.Stopped ) {
               switch( best ) {
                  case 1:
                     AudioManager.az( v.bpr( 6706 ) ) ;
                     break ;

                  case 2:
                     if( random.Next( 0, 2 ) == 0 ) AudioManager.az( v.bpr( 6715 ) ) ;
                     else AudioManager.az( v.bpr( 6734 ) ) ;
                     break ;

                  case 3:
                     random = new System.Random( DateTime.Now.Millisecond ) ;
                     // Next(0, 10) can give 8 or 9, and those values play nothing.
                     switch( random.Next( 0, 10 ) ) {
                        case 0: AudioManager.az( v.bpr( 6736 ) ) ; break ;
                        case 1: AudioManager.az( v.bpr( 6756 ) ) ; break ;
                        case 2: AudioManager.az( v.bpr( 6760 ) ) ; break ;
                        case 3: AudioManager.az( v.bpr( 6780 ) ) ; break ;
                        case 4: AudioManager.az( v.bpr( 6784 ) ) ; break ;
                        case 5: AudioManager.az( v.bpr( 6802 ) ) ; break ;
                        case 6: AudioManager.az( v.bpr( 6823 ) ) ; break ;
                        case 7: AudioManager.az( v.bpr( 6827 ) ) ; break ;
                     }
                     break ;

                  case 4:
                     AudioManager.az( v.bpr( 6847 ) ) ;
                     break ;

                  case 5:
                     AudioManager.az( v.bpr( 6852 ) ) ;
                     break ;
               }
            }
         }
         catch( Exception e ) {
            Trace.bod( EventLevel.Error, v.bpr( 6863 ) + e.ToString() ) ;
         }

         try {
            potView.bey( players[best].bwj() ) ;
            if( split ) potView.bey( players[tie].bwj() ) ;

            for( int seat = AlsaNor.cz ; seat < seatCount ; seat++ ) {
               // With a split, the first share is half the pot rounded down and the second gets
               // any odd chip: a pot of 7 pays 3 to best and 4 to tie.
               int share = pot >> 1 ;
               players[seat].bwh() ;

               if( split ) {
                  players[seat].__n98b2ec83b29df37989cf0490( best, share ) ;
                  if( share * 2 < pot ) share++ ;
                  players[seat].__n98b2ec83b29df37989cf0490( tie, share ) ;
               } else {
                  players[seat].__n98b2ec83b29df37989cf0490( best, pot ) ;
               }

               if( AlsaNor.ez[seat] ) players[seat].__n80a294835fa1d2634c1ff310( 1 ) ;
            }

            // The pot is emptied only after the payout loop; if it throws, the error is logged and
            // pot keeps its value.
            pot = 0 ;
            potView.bey( potChips, pot ) ;
            players[best].__n80a294835fa1d2634c1ff310( 1 ) ;
         }
         catch( Exception e ) {
            Trace.bod( EventLevel.Error, v.bpr( 6890 ) + e.ToString() ) ;
         }
      }

      /// <summary>
      /// One step of the blind round. When seatCount - 1 seats have acted, needsAction is 0 only if
      /// currentBet is exactly twice smallBet, that is, still the big blind.
      /// </summary>
      internal int PlayBlindTurn( ref int seat, ref int count, ref int needsAction ) {
         if( seat >= seatCount ) seat = AlsaNor.cz ;

         if( count >= seatCount - 1 ) {
            needsAction = ( currentBet == smallBet * 2 ) ? 0 : 1 ;
            return 1 ;
         }

         if( !players[seat].axb ) {
            if( !AlsaNor.ez[seat] ) {
               seat  = seat + 1 ;
               count = count + 1 ;
               if( seat == seatCount ) seat = AlsaNor.cz ;
               return 0 ;
            }
            players[seat].__n13717ef2873c471090065994() ;
         } else {
            players[seat].__na89f8b7ed4a44a2fc474b443() ;
         }

         if( players[seat].axc ) {
            seat  = seat + 1 ;
            count = count + 1 ;
            if( seat == seatCount ) seat = AlsaNor.cz ;
         }

         return 0 ;
      }

      internal void Idle() {
      }

      internal virtual void SetPlayerValue( int seat, int value ) {
         players[seat].__nb15e3d43d3494d1ce469f8e0( value ) ;
      }

      internal virtual void SetPlayerName( int seat, string name ) {
         players[seat].ayj( name ) ;
      }

      internal virtual int RenamePlayer( int seat, string oldName, string newName ) {
         return players[seat].ayj( oldName, newName ) ;
      }

      internal int GetPlayerOrder( int seat ) {
         return players[seat].ayk() ;
      }

      internal virtual void ResetPlayers() {
         for( int seat = AlsaNor.cz ; seat < seatCount ; seat++ )
            players[seat].__n63078565ba2f5cc0251ab237() ;
         potView.bey( potChips, pot ) ;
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
      /// Looks up seat in row - 1 of rankTable; row must be 1 to 5 and seat one of 1 to 5, or the
      /// search runs past the row.
      /// </summary>
      internal int GetSeatRank( int seat, int row ) {
         int index = 0 ;
         while( seat != rankTable[row - 1, index] ) index++ ;

         switch( activeCount ) {
            case 2:
               // Heads up, the result depends only on whether row equals seat.
               return ( row != seat ) ? 2 : 0 ;
            case 3:
            case 4:
               return ( index > 3 ) ? 2 : 0 ;
            case 5:
               if( index > 4 ) return 2 ;
               if( index < 2 ) return 0 ;
               return 1 ;
            case 6:
               // With six active, positions 0 to 4 give 0, 0, 1, 1, 2.
               return index / 2 ;
         }
         return 0 ;
      }

      internal int CountAnteReadyPlayers() {
         int count = 0 ;
         for( int seat = AlsaNor.cz ; seat < seatCount ; seat++ ) {
            if( players[seat].__nbd382e595cf2cea09881fd52() >= ante && AlsaNor.ez[seat] ) count++ ;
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
         return players[seat].axf.__nd3bff2f46df9d97c71c9e1e2( index ) ;
      }

      internal int GetCardFlags( int seat, int index ) {
         int value = 0 ;
         int suit  = 0 ;
         int flags = 0 ;
         Card card = players[seat].axf.__nd3bff2f46df9d97c71c9e1e2( index ) ;
         card.bl( ref value, ref suit, ref flags ) ;
         return flags ;
      }

      internal void SetCardState( int seat, int index, int state ) {
         players[seat].axf.__nd3bff2f46df9d97c71c9e1e2( index, state ) ;
         Card card   = players[seat].axf.__nd3bff2f46df9d97c71c9e1e2( index ) ;
         Card third  = null ;
         Card fourth = null ;

         for( int hand = 0 ; hand < 6 ; hand++ ) {
            Card first  = players[seat].axg[hand].awo( 0 ) ;
            Card second = players[seat].axg[hand].awo( 1 ) ;
            if( AlsaNor.cu == Games.Omaha ) {
               third  = players[seat].axg[hand].awo( 2 ) ;
               fourth = players[seat].axg[hand].awo( 3 ) ;
            }

            if( first != null && card.but() == first.but() && card.bn() == first.bn() )
               players[seat].axg[hand].awr( 0, state ) ;
            if( second != null && card.but() == second.but() && card.bn() == second.bn() )
               players[seat].axg[hand].awr( 1, state ) ;
            if( third != null && card.but() == third.but() && card.bn() == third.bn() )
               players[seat].axg[hand].awr( 2, state ) ;
            if( fourth != null && card.but() == fourth.but() && card.bn() == fourth.bn() )
               players[seat].axg[hand].awr( 3, state ) ;
         }
      }

      internal int CountFlaggedCards( int seat ) {
         int count = 0 ;
         for( int index = 0 ; index < players[seat].axf.__n5af0acca57065538ce20fc86() ; index++ ) {
            // Counts the cards whose flags have bit 8 set.
            if( ( GetCardFlags( seat, index ) & 8 ) > 0 ) count++ ;
         }
         return count ;
      }

      internal int GetChips( int seat ) {
         return players[seat].__nbd382e595cf2cea09881fd52() ;
      }

      internal void SetChips( int seat, int chips ) {
         players[seat].__n4ee55dbdcfd3965513bfb5d0( chips ) ;
      }

      internal void ClearPlayerStats( int seat ) {
         players[seat].aya = 0 ;
         players[seat].axz = 0 ;
         players[seat].ayb = 0 ;
      }

      internal Player[] GetPlayers() {
         return players ;
      }

      internal bool IsInHand( int seat ) {
         return inHand[seat] ;
      }

      internal void AttachComponents( int seat, GamePlayerComponent first, GamePlayerComponent second ) {
         players[seat].ayj( ref first, ref second ) ;
      }

      internal void AttachComponents( int seat, GameChipComponent first, GameChipComponent second ) {
         players[seat].ayj( ref first, ref second ) ;
      }

      internal void AttachComponents( int seat, GameDealComponent first, GameDealComponent second ) {
         players[seat].ayj( ref first, ref second ) ;
      }

      internal void SetUserInput( GameUserComponent input ) {
         userInput = input ;
      }

      internal void AttachComponents( int seat, GameBetComponent first, GameBetComponent second ) {
         players[seat].ayj( ref first, ref second ) ;
      }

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
      /// Street is the round shifted by game: HoldEm and Pineapple use it as is, stud games one
      /// less, Omaha games two less; other games use 0.
      /// </summary>
      internal int GetSmallRaise( int seat, int round ) {
         int street = 0 ;
         switch( AlsaNor.cu ) {
            case Games.HoldEm:
            case Games.Pineapple:
               street = round ;
               break ;
            case Games.SevenStud:
            case Games.SevenStudHiLo:
            case Games.Razz:
               street = round - 1 ;
               break ;
            case Games.OmahaHiLo:
            case Games.Omaha:
               street = round - 2 ;
               break ;
         }

         // Past street 5 the raise unit doubles.
         int bet    = ( street > 5 ) ? smallBet * 2 : smallBet ;
         int toCall = players[seat].__n18ee7070c1f0d51074705149() ;
         int chips  = players[seat].__nbd382e595cf2cea09881fd52() ;
         if( chips < toCall ) return 0 ;
         // Capped by what the seat has after calling: 30 chips with 10 to call and a bet of 40
         // gives 20. Fewer chips than the call gives 0.
         return ( chips < bet + toCall ) ? chips - toCall : bet ;
      }

      internal int GetDoubleRaise( int seat, int round ) {
         int street = 0 ;
         switch( AlsaNor.cu ) {
            case Games.HoldEm:
            case Games.Pineapple:
               street = round ;
               break ;
            case Games.SevenStud:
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
         int toCall = players[seat].__n18ee7070c1f0d51074705149() ;
         int chips  = players[seat].__nbd382e595cf2cea09881fd52() ;
         if( chips < toCall ) return 0 ;
         // Same cap against two bet units.
         return ( chips < bet * 2 + toCall ) ? chips - toCall : bet * 2 ;
      }

      internal int GetBigRaise( int seat, int round ) {
         int street = 0 ;
         switch( AlsaNor.cu ) {
            case Games.HoldEm:
            case Games.Pineapple:
               street = round ;
               break ;
            case Games.SevenStud:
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
         int toCall = players[seat].__n18ee7070c1f0d51074705149() ;
         int chips  = players[seat].__nbd382e595cf2cea09881fd52() ;
         if( chips < toCall ) return 0 ;
         return ( chips < bet + toCall ) ? chips - toCall : bet ;
      }

      internal int GetDoubleBigBet( int seat ) {
         int toCall = players[seat].__n18ee7070c1f0d51074705149() ;
         int chips  = players[seat].__nbd382e595cf2cea09881fd52() ;
         if( chips < toCall ) return 0 ;
         return ( chips < bigBet * 2 + toCall ) ? chips - toCall : bigBet * 2 ;
      }

      internal int GetQuadrupleBet( int seat ) {
         int toCall = players[seat].__n18ee7070c1f0d51074705149() ;
         int chips  = players[seat].__nbd382e595cf2cea09881fd52() ;
         if( chips < toCall ) return 0 ;
         return ( chips < smallBet * 4 + toCall ) ? chips - toCall : smallBet * 4 ;
      }

      internal int GetDoubleSmallBet( int seat ) {
         int toCall = players[seat].__n18ee7070c1f0d51074705149() ;
         int chips  = players[seat].__nbd382e595cf2cea09881fd52() ;
         if( chips < toCall ) return 0 ;
         return ( chips < smallBet * 2 + toCall ) ? chips - toCall : smallBet * 2 ;
      }

      internal int GetTableLimit() {
         return tableLimit ;
      }

      internal int GetCurrentBet() {
         return currentBet ;
      }

      internal virtual void Bet( int seat, int amount ) {
         if( seat < 0 || seat >= seatCount ) {
            Trace.bod( EventLevel.Error, v.bpr( 7438 ) ) ;
            return ;
         }

         roundBets[seat] += amount ;
         pot += amount ;
         // currentBet only rises: it follows the highest round bet at the table.
         if( roundBets[seat] > currentBet ) currentBet = roundBets[seat] ;

         for( int other = AlsaNor.cz ; other < seatCount ; other++ )
            players[other].__ncb93ab8084cb849653a00665( seat, amount ) ;

         players[seat].__n8bb086125749b84f96ba5c06( 2, amount ) ;
         players[seat].__n3114c4ff5dc468eb97abec67( ref potChips, amount ) ;
         potView.bey( potChips, pot ) ;

         // Seats other than da are updated after acting.
         if( seat != AlsaNor.da ) players[seat].bwh() ;
      }

      internal virtual void Check( int seat ) {
         for( int other = AlsaNor.cz ; other < seatCount ; other++ )
            players[other].__na8ec8bc52940d9987f3039fc( seat ) ;

         players[seat].__n8bb086125749b84f96ba5c06( 3, 0 ) ;

         if( seat != AlsaNor.da ) players[seat].bwh() ;
      }

      internal virtual void Call( int seat, int amount ) {
         if( seat < 0 || seat >= seatCount ) return ;

         roundBets[seat] += amount ;
         pot += amount ;
         if( roundBets[seat] > currentBet ) currentBet = roundBets[seat] ;

         players[seat].__n8bb086125749b84f96ba5c06( 4, amount ) ;
         players[seat].__n3114c4ff5dc468eb97abec67( ref potChips, amount ) ;
         potView.bey( potChips, pot ) ;

         for( int other = AlsaNor.cz ; other < seatCount ; other++ )
            players[other].__n0c2892daebbe738c6d3e1832( seat, amount ) ;

         if( seat != AlsaNor.da ) {
            players[seat].bwh() ;
            return ;
         }

         // No player voice line for a call of 1 or less, or while eh is set.
         if( !playerVoice || AlsaNor.eh || amount <= 1 ) return ;

         random = new System.Random( DateTime.Now.Millisecond ) ;
         switch( random.Next( 0, 20 ) ) {
            case 0: AudioManager.az( v.bpr( 7471 ) ) ; break ;
            case 1: AudioManager.az( v.bpr( 7475 ) ) ; break ;
            case 2: AudioManager.az( v.bpr( 7481 ) ) ; break ;
            case 3: AudioManager.az( v.bpr( 7503 ) ) ; break ;
            case 4: AudioManager.az( v.bpr( 7507 ) ) ; break ;
            case 5: AudioManager.az( v.bpr( 7514 ) ) ; break ;
            case 6: AudioManager.az( v.bpr( 7534 ) ) ; break ;
            case 7: AudioManager.az( v.bpr( 7538 ) ) ; break ;
            case 8: AudioManager.az( v.bpr( 7544 ) ) ; break ;
         }
      }

      internal virtual void Raise( int seat, int amount ) {
         if( seat < 0 || seat >= seatCount ) return ;

         // raiseBy is the part above what the seat owed: currentBet 20, round bet 5 and amount 30
         // give 15. It must be taken before roundBets changes.
         int raiseBy = amount - ( currentBet - roundBets[seat] ) ;
         roundBets[seat] += amount ;
         pot += amount ;
         if( roundBets[seat] > currentBet ) currentBet = roundBets[seat] ;

         for( int other = AlsaNor.cz ; other < seatCount ; other++ )
            players[other].__nac5c66000f6320356e107519( seat, amount ) ;

         players[seat].__n8bb086125749b84f96ba5c06( 5, raiseBy ) ;
         players[seat].__n3114c4ff5dc468eb97abec67( ref potChips, raiseBy ) ;
         potView.bey( potChips, pot ) ;

         if( seat != AlsaNor.da ) {
            players[seat].bwh() ;
            return ;
         }

         if( !playerVoice || AlsaNor.eh ) return ;

         random = new System.Random( DateTime.Now.Millisecond ) ;
         switch( random.Next( 0, 15 ) ) {
            case 0: AudioManager.ay( v.bpr( 7566 ) ) ; break ;
            case 1: AudioManager.ay( v.bpr( 7570 ) ) ; break ;
            case 2: AudioManager.ay( v.bpr( 7590 ) ) ; break ;
            case 3: AudioManager.ay( v.bpr( 7507 ) ) ; break ;
            case 4: AudioManager.ay( v.bpr( 7592 ) ) ; break ;
            case 5: AudioManager.ay( v.bpr( 6823 ) ) ; break ;
            case 6: AudioManager.ay( v.bpr( 6827 ) ) ; break ;
         }
      }

      internal virtual void Fold( int seat ) {
         if( seat < 0 || seat >= seatCount ) return ;

         // Folding removes the seat from ez and lowers activeCount; the betting steps stop once it
         // is below two.
         AlsaNor.ez[seat] = false ;
         activeCount-- ;

         for( int other = AlsaNor.cz ; other < seatCount ; other++ ) {
            players[other].__na25cef635aa463e29eca1825( seat ) ;
            // When da folds in Single mode with ei set, every seat's cards are shown.
            if( seat == AlsaNor.da && AlsaNor.ei && AlsaNor.cw == GameModes.Single )
               players[other].__n004722074c6950c53a096461() ;
         }

         if( seat != AlsaNor.da ) players[seat].bwh() ;

         if( seat == AlsaNor.da ) {
            if( playerVoice && !AlsaNor.eh ) {
               random = new System.Random( DateTime.Now.Millisecond ) ;
               switch( random.Next( 0, 15 ) ) {
                  case 0: AudioManager.az( v.bpr( 7614 ) ) ; break ;
                  case 1: AudioManager.az( v.bpr( 7618 ) ) ; break ;
                  case 2: AudioManager.az( v.bpr( 7624 ) ) ; break ;
                  case 3: AudioManager.az( v.bpr( 7646 ) ) ; break ;
                  case 4: AudioManager.az( v.bpr( 7648 ) ) ; break ;
                  case 5: AudioManager.az( v.bpr( 7668 ) ) ; break ;
                  case 6: AudioManager.az( v.bpr( 7544 ) ) ; break ;
                  case 7: AudioManager.az( v.bpr( 7538 ) ) ; break ;
                  case 8: AudioManager.az( v.bpr( 6734 ) ) ; break ;
               }
            }
            return ;
         }

         // A folded seat with less than blindAmount left also leaves inHand, so later hands skip
         // it.
         if( players[seat].__nbd382e595cf2cea09881fd52() < blindAmount ) inHand[seat] = false ;
      }

      /// <summary>
      /// Like SettleHand's ranking but with mask 4u, skipping seats of excludedTeam; returns the
      /// best seat and its rank value through rank.
      /// </summary>
      internal int FindBestHand( ref int rank, int excludedTeam ) {
         RANK_INFO[] ranks     = new RANK_INFO[6] ;
         int[]       handRanks = new int[6] ;

         for( int seat = AlsaNor.cz ; seat < seatCount ; seat++ ) ranks[seat] = new RANK_INFO() { aot = 999 } ;

         for( int seat = AlsaNor.cz ; seat < seatCount ; seat++ ) {
            if( AlsaNor.ez[seat] && players[seat].__n8cd7613cbba05ca501511efb() != excludedTeam )
               handRanks[seat] = players[seat].__n3842b5e9ccf3a37a47b03d94( ref ranks[seat], 4u, false ) ;
         }

         int best       = 0 ;
         int challenger = 1 ;
         for( int i = AlsaNor.cz ; i < seatCount - 1 ; i++ ) {
            switch( gameManager.io( ranks[best], ranks[challenger], false ) ) {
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

         for( int seat = AlsaNor.cz ; seat < seatCount ; seat++ ) {
            if( handRanks[best] == handRanks[seat] && seat != best && handRanks[best] != 999 ) {
               if( gameManager.io( ranks[best], ranks[seat], true ) == 2 ) best = seat ;
            }
         }

         rank = ranks[best].aot ;
         return best ;
      }

      internal virtual void ShowAmountInput( int first, int second, int third ) {
         userInput.bke( first, second, third ) ;
      }

      internal virtual int ReadAmountInput( ref int value ) {
         // Reads only when one of the four input flags is set; otherwise -1 means no input yet.
         if( userInput.bje || userInput.bjg || userInput.bjd || userInput.bjf )
            return userInput.bke( ref value ) ;
         return -1 ;
      }

      internal virtual void ShowActionInput( int first, int second, int third, int fourth ) {
         userInput.bkf( first, second, third, fourth ) ;
      }

      internal virtual int ReadActionInput( ref int value ) {
         if( userInput.bje || userInput.bjg || userInput.bjd || userInput.bjf )
            return userInput.bkf( ref value ) ;
         return -1 ;
      }

      internal virtual void ShowChoiceInput( int first, int second, int third, int fourth ) {
         userInput.bkg( first, second, third, fourth ) ;
      }

      internal virtual int ReadChoiceInput( ref int value ) {
         if( userInput.bje || userInput.bjg || userInput.bjd || userInput.bjf )
            return userInput.bkg( ref value ) ;
         return -1 ;
      }
   }
}
