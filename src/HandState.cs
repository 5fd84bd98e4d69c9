using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace AlsaNor
{
  /// <summary>
  /// Base for betting states; each transition method returns the state to move to next.
  /// </summary>
  internal abstract class HandState
  {
    /// <summary>
    /// Starts false for every new state.
    /// </summary>
    internal bool waitingForInput = false;

    protected PokerManager pokerManager;
    protected Player player;
    protected int currentCard;

    internal HandState( PokerManager manager, Player currentPlayer  )
    {
      pokerManager = manager;
      player = currentPlayer;
      // Card counting starts at 1, not 0.
      currentCard = 1;
    }
    
    internal abstract HandState AfterEndRound();
    /// <summary>
    /// action is passed by ref so a state can change the code seen by later handling.
    /// </summary>
    internal abstract void BeginTurn(ref int action);
    internal abstract HandState AfterPlayerAction(ref int action);
    internal abstract HandState Bet(int seat, int amount);
    
    internal abstract HandState Continue();
    internal abstract HandState Fold(int seat, int amount);
    internal abstract HandState Check(int seat);
    internal abstract HandState Call(int seat, int amount);
    internal abstract HandState Raise(int seat, int amount);
    internal abstract HandState CardDealt(int rank, int suit);
    internal abstract HandState Fold(int seat);
    internal abstract HandState BetAdd(int seat, int amount);
    internal abstract HandState Reveal( int seat, int amount );
    
    /// <summary>
    /// Does nothing unless a subclass overrides it.
    /// </summary>
    internal virtual void AfterDeal()
    { }

    /// <summary>
    /// The dialog methods below hand the call straight to the player; subclasses may
    /// override any of them.
    /// </summary>
    internal virtual void ShowCheckDialog( int round )
    {
      player.UpdateBetRange(round);
    }

    internal virtual int GetUserCheckResponse(ref int action )
    {
      // Returns the player's value unchanged; action may be rewritten by the player.
      return player.ReadBet(ref action);
    }

    internal virtual void ShowCheckDialog()
    {
      player.UpdateBetRange();
    }

    internal virtual int GetUserCurrentBetResponse(ref int action)
    {
      return player.ReadCurrentBet(ref action);
    }

    internal virtual void ShowRaiseDialog(int round)
    {
      player.UpdateRaiseRange(round);
    }

    internal virtual int GetUserRaiseResponse(ref int action)
    {
      return player.ReadRaise(ref action);
    }

    internal virtual void ShowRaiseDialog()
    {
      player.UpdateRaiseRange();
    }

    internal virtual int GetUserCallResponse(ref int action)
    {
      return player.ReadCall(ref action);
    }

    internal virtual void ShowCallDialog(int round)
    {
      player.UpdateCallRange(round);
    }

  }
}
