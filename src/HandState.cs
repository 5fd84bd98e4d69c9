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
    internal bool iPressedAButton = false;

    protected PokerManager klPOKERMAN;
    protected Player player;
    protected int currentCard;

    internal HandState( PokerManager pm, Player p  )
    {
      klPOKERMAN = pm;
      player = p;
      // Card counting starts at 1, not 0.
      currentCard = 1;
    }
    
    internal abstract HandState HandEntryState();
    /// <summary>
    /// presscode is passed by ref so a state can change the code seen by later handling.
    /// </summary>
    internal abstract void ProcessBtn( ref int presscode );
    internal abstract HandState DatapassThru(ref int presscode);
    internal abstract HandState SetTurn(int pnum, int betamount);
    
    internal abstract HandState HandExitState();
    internal abstract HandState DecidedCallFold(int pnum, int betamount);
    internal abstract HandState GoToDataPassState(int pnum);
    internal abstract HandState DecidedCall(int pnum, int betamount);
    internal abstract HandState DecidedRaise(int pnum, int betamount);
    internal abstract HandState DecidedCheck(int pnum, int betamount);
    internal abstract HandState DecidedFoldState(int pnum);
    internal abstract HandState DecidedRaise_with_Dlrcoausgestiegen(int pnum, int betamount);
    internal abstract HandState DecidedCall_with_LastDecider( int pnum, int betamount );
    
    /// <summary>
    /// Does nothing unless a subclass overrides it.
    /// </summary>
    internal virtual void GetServerdata()
    { }

    /// <summary>
    /// The User and Player methods below hand the call straight to the player; subclasses may
    /// override any of them.
    /// </summary>
    internal virtual void UserCoerceGameCost( int ogCost )
    {
      player.ResultsScreen_GameGetsCost( ogCost );
    }

    internal virtual int UserGetRequestData(ref int presscode )
    {
      // Returns the player's value unchanged; presscode may be rewritten by the player.
      int result = player.GetValidatedCheckFoldData( ref presscode);
      return result;
    }

    internal virtual void UserGetPlayerCash()
    {
      player.RequestCheckFold();
    }

    internal virtual int UserGetPlayerData(ref int presscode)
    {
      int result = player.GetPlayerData(ref presscode);
      return result;
    }

    internal virtual void UserCoerceHelpText(int presscode)
    {
      player.CoerceHelpText(presscode);
    }

    internal virtual int UserGetHelpText(ref int presscode)
    {
      int result = player.GetHelpText(ref presscode);
      return result;
    }

    internal virtual void PlayerUserLeavesTable()
    {
      player.RequestEndState();
    }

    internal virtual int UserGetNextState(ref int presscode)
    {
      int result = player.GetNextState( ref presscode);
      return result; 
    }

    internal virtual void UserCoerceNextScreen(int presscode)
    {
      player.SetNextScreen(presscode);
    }

  }
}
