namespace AlsaNor
{
    class TexasHoldState : HandState
    {

        internal TexasHoldState(PokerManager xManager, Player xPlayer) : base(xManager, xPlayer)
        {
            // BurnCards is static, so every new state overwrites one shared value with the current
            // rule setting.
            BurnCards = AlsaNor.gameManager.IsRuleEnabled(RULES.BurnCards);
        }

        internal override void AfterDeal()
        {
            base.AfterDeal();
        }

       
        internal static bool BurnCards;

        internal override HandState AfterEndRound()
        {
            TexasHoldDeal xTexasHoldDeal;
            HandState Result;
            // When a round ends, play always goes back into dealing through a new TexasHoldDeal.
            xTexasHoldDeal = new TexasHoldDeal(ref pokerManager, ref player);
            Result = xTexasHoldDeal;
            return Result;
        }

        internal override void AfterPause(ref int xCallStop)
        {
            // Setting xCallStop to zero and marking the state paused keeps the same state object
            // in place.
            xCallStop = 0;
            waitingForInput = true;
        }

        internal override HandState AfterPlayerAction(ref int xInterval)
        {
            HandState Result;
            // A player action clears the pause and returns this same state with a zero interval.
            waitingForInput = false;
            xInterval = 0;
            Result = this;
            return Result;
        }

        /// <summary>
        /// In this base state the input handlers do nothing and return this, so the hand stays
        /// where it is until a subclass overrides them.
        /// </summary>
        internal override HandState Bet(int worldX, int worldY)
        { return this; }

        internal override HandState BetAdd(int worldX, int worldY)
        { return this; }

        internal override HandState Call(int worldX, int worldY)
        { return this; }

        internal override HandState Check(int worldX, int worldY)
        { return this; }

        internal override HandState Continue()
        { return this; }

        internal override HandState Fold(int worldX, int worldY)
        { return this; }

        internal override HandState Raise(int worldX, int worldY)
        { return this; }

        internal override HandState Rebuy(int worldX)
        { return this; }

        internal override HandState Reveal(int worldX, int worldY)
        { return this; }

        internal override HandState ShowHelp(int worldX)
        { return this; }

    }

}
