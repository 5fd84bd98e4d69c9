/*
 * Base Texas Hold'em hand state in which every bet, call, raise, fold, reveal, check, deal and
 * continue handler returns the same instance, so the hand does not advance until a subclass
 * overrides the handler. BeginTurn and AfterPlayerAction switch waitingForInput on and off around
 * a player's move, and both zero the action code. AfterEndRound starts the next deal phase with a
 * TexasHoldDeal for the same manager and player.
 */
namespace AlsaNor
{
    class TexasHoldState : HandState
    {

        internal TexasHoldState(PokerManager manager, Player currentPlayer) : base(manager, currentPlayer)
        {
            BurnCards = AlsaNor.gameManager.IsRuleEnabled(RULES.BurnCards);
        }

        internal override void AfterDeal()
        {
            base.AfterDeal();
        }

       
        /// <summary>
        /// Because the field is static, every state instance shares one value, and each constructor
        /// call overwrites it with the current burn-cards rule setting.
        /// </summary>
        internal static bool BurnCards;

        internal override HandState AfterEndRound()
        {
            return new TexasHoldDeal(ref pokerManager, ref player);
        }

        internal override void BeginTurn(ref int action)
        {
            // Setting action to zero and marking the state as waiting keeps the same state object
            // in place.
            action = 0;
            waitingForInput = true;
        }

        internal override HandState AfterPlayerAction(ref int action)
        {
            // A player action clears the wait and returns this same state with a zero action.
            waitingForInput = false;
            action = 0;
            return this;
        }

        internal override HandState Bet(int seat, int amount)
        { return this; }

        internal override HandState BetAdd(int seat, int amount)
        { return this; }

        internal override HandState Call(int seat, int amount)
        { return this; }

        internal override HandState CardDealt(int rank, int suit)
        { return this; }

        internal override HandState Continue()
        { return this; }

        internal override HandState Fold(int seat, int amount)
        { return this; }

        internal override HandState Raise(int seat, int amount)
        { return this; }

        internal override HandState Fold(int seat)
        { return this; }

        internal override HandState Reveal(int seat, int amount)
        { return this; }

        internal override HandState Check(int seat)
        { return this; }

    }

}
