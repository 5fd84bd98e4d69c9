using Microsoft.Xna.Framework;

namespace AlsaNor
{
    class TexasHoldDeal : TexasHoldState
    {
        protected int HandCount;

        internal TexasHoldDeal(ref PokerManager xManager, ref Player xPlayer) : base(xManager, xPlayer)
        { 
            HandCount = 0; 
        }

        internal override void AfterDeal()
        {
            base.AfterDeal();
        }

        internal override HandState CardDealt(int rank, int suit)
        {
            HandState Result;
            TexasBlindBet xTexasBlindBet;
            TexasHoldBet xTexasHoldBet;
            TexasHoldOpen xTexasHoldOpen;
            // Each dealt card adds one to the count. The state only moves on once the count reaches the
            // number needed for the current game: 2 for Texas Hold'em, 3 for 5-card draw, and 4 for
            // Omaha, whose four hole cards are all dealt before its betting starts, and the stud games.
            HandCount++;
            // In any other game the count never reaches a threshold, so CardDealt keeps returning
            // this.
            if ((HandCount >= 2 && AlsaNor.CurrentGame == Games.TexasHoldem)
                || (HandCount >= 3 && AlsaNor.CurrentGame == Games.FiveCardDraw)
                || (HandCount >= 4 && (AlsaNor.CurrentGame == Games.SevenCardStud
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
                        xTexasBlindBet = new TexasBlindBet(ref pokerManager, ref player, HandCount);
                        // AfterDeal runs after the next state is built and before it is returned.
                        // This happens on every transition.
                        AfterDeal();
                        Result = xTexasBlindBet;
                    }
                    else
                    {
                        xTexasHoldBet = new TexasHoldBet(ref pokerManager, ref player, HandCount);
                        AfterDeal();
                        Result = xTexasHoldBet;
                    }
                }
                else
                {
                    xTexasHoldOpen = new TexasHoldOpen(ref pokerManager, ref player, HandCount);
                    AfterDeal();
                    Result = xTexasHoldOpen;
                }
            }
            else
            {
                Result = this;
            }
            return Result;
        }
    }
}
