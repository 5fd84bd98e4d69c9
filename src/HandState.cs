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

    internal HandState( PokerManager pm, Player p  )
    {
      pokerManager = pm;
      player = p;
      // Card counting starts at 1, not 0.
      currentCard = 1;
    }
    
    internal abstract HandState AfterEndRound();
    /// <summary>
    /// presscode is passed by ref so a state can change the code seen by later handling.
    /// </summary>
    internal abstract void AfterPause( ref int presscode );
    internal abstract HandState AfterPlayerAction(ref int presscode);
    internal abstract HandState Bet(int pnum, int betamount);
    
    internal abstract HandState Continue();
    internal abstract HandState Fold(int pnum, int betamount);
    internal abstract HandState ShowHelp(int pnum);
    internal abstract HandState Call(int pnum, int betamount);
    internal abstract HandState Raise(int pnum, int betamount);
    internal abstract HandState Check(int pnum, int betamount);
    internal abstract HandState Rebuy(int pnum);
    internal abstract HandState BetAdd(int pnum, int betamount);
    internal abstract HandState Reveal( int pnum, int betamount );
    
    /// <summary>
    /// Does nothing unless a subclass overrides it.
    /// </summary>
    internal virtual void AfterDeal()
    { }

    /// <summary>
    /// The User and Player methods below hand the call straight to the player; subclasses may
    /// override any of them.
    /// </summary>
    internal virtual void ShowCheckDialog( int ogCost )
    {
      player.UpdateBetRange( ogCost );
    }

    internal virtual int GetUserCheckResponse(ref int presscode )
    {
      // Returns the player's value unchanged; presscode may be rewritten by the player.
      int result = player.ReadBet( ref presscode);
      return result;
    }

    internal virtual void UserGetPlayerCash()
    {
      player.UpdateBetRange();
    }

    internal virtual int UserGetPlayerData(ref int presscode)
    {
      int result = player.ReadCurrentBet(ref presscode);
      return result;
    }

    internal virtual void UserCoerceHelpText(int presscode)
    {
      player.UpdateRaiseRange(presscode);
    }

    internal virtual int UserGetHelpText(ref int presscode)
    {
      int result = player.ReadRaise(ref presscode);
      return result;
    }

    internal virtual void PlayerUserLeavesTable()
    {
      player.UpdateRaiseRange();
    }

    internal virtual int GetUserCallResponse(ref int presscode)
    {
      int result = player.ReadCall( ref presscode);
      return result; 
    }

    internal virtual void ShowCallDialog(int presscode)
    {
      player.UpdateCallRange(presscode);
    }

  }
}
