using Microsoft.Xna.Framework;

namespace AlsaNor
{
    class TexasHoldDeal : TexasHoldState
    {
        protected int cardsDealt;

        internal TexasHoldDeal(ref PokerManager manager, ref Player currentPlayer) : base(manager, currentPlayer)
        { 
            cardsDealt = 0; 
        }

        internal override void AfterDeal()
        {
            base.AfterDeal();
        }

        internal override HandState CardDealt(int rank, int suit)
        {
            HandState next;
            // Each dealt card adds one to the count. The state only moves on once the count reaches the
            // number needed for the current game: 2 for Texas Hold'em, 3 for 5-card draw, and 4 for
            // Omaha, whose four hole cards are all dealt before its betting starts, and the stud games.
            cardsDealt++;
            // In any other game the count never reaches a threshold, so CardDealt keeps returning
            // this.
            if ((cardsDealt >= 2 && AlsaNor.CurrentGame == Games.TexasHoldem)
                || (cardsDealt >= 3 && AlsaNor.CurrentGame == Games.FiveCardDraw)
                || (cardsDealt >= 4 && (AlsaNor.CurrentGame == Games.SevenCardStud
                    || AlsaNor.CurrentGame == Games.NL_5CardStud || AlsaNor.CurrentGame == Games.Omaha)))
            {
                if (AlsaNor.gameManager.IsRuleEnabled(RULES.Blinds))
                {
                    // With blinds on, the blind-bet phase starts at seat 1 from the dealer
                    // when more than two others are at the table, or at seat 0 when exactly two
                    // are.
                    if ((player.GetStage() == 1 && AlsaNor.PlayerCount - 1 > 2)
                        || (player.GetStage() == 0 && AlsaNor.PlayerCount - 1 == 2))
                    {
                        next = new TexasBlindBet(ref pokerManager, ref player, cardsDealt);
                        // AfterDeal runs after the next state is built and before it is returned.
                        // This happens on every transition.
                        AfterDeal();
                    }
                    else
                    {
                        next = new TexasHoldBet(ref pokerManager, ref player, cardsDealt);
                        AfterDeal();
                    }
                }
                else
                {
                    next = new TexasHoldOpen(ref pokerManager, ref player, cardsDealt);
                    AfterDeal();
                }
            }
            else
            {
                next = this;
            }
            return next;
        }
    }
}
