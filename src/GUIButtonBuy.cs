/*
 * Buys a market slot's hero by paying its cost in mob units of the slot's cost type. It then
 * spawns the hero, refreshes unit stats, records the sale and removes the market button.
 */
using UnityEngine;


public class GUIButtonBuy : MonoBehaviour {

    public MarketButton myMarketButton;
      

    void OnClick()
    {
        // A SmallAnimal cost can also be paid with small and large animals combined.
        if(Singleton<GameManager>.Instance.GetMob().GetUnitTypeCount(myMarketButton.GetMarketSlot().costType) >= myMarketButton.GetMarketSlot().cost || 
			(myMarketButton.GetMarketSlot().costType == UnitTypes.SmallAnimal && Singleton<GameManager>.Instance.GetMob().GetUnitTypeCount(UnitTypes.SmallAnimal) + Singleton<GameManager>.Instance.GetMob().GetUnitTypeCount(UnitTypes.LargeAnimal) >= myMarketButton.GetMarketSlot().cost ))
        {
			if(myMarketButton.GetMarketSlot().costType == UnitTypes.SmallAnimal)
			{
				int mobsterCount = Singleton<GameManager>.Instance.GetMob().GetUnitTypeCount(myMarketButton.GetMarketSlot().costType);
				// Small animals are spent first and large animals cover the rest; for example, a
				// cost of 5 with 3 small animals removes 3 small and 2 large.
				if(mobsterCount<myMarketButton.GetMarketSlot().cost)
				{
					Singleton<GameManager>.Instance.GetMob().RemoveSomeMobsters(mobsterCount,UnitTypes.SmallAnimal);
					Singleton<GameManager>.Instance.GetMob().RemoveSomeMobsters(myMarketButton.GetMarketSlot().cost-mobsterCount,UnitTypes.LargeAnimal);
				}
				else
				{
					Singleton<GameManager>.Instance.GetMob().RemoveSomeMobsters(myMarketButton.GetMarketSlot().cost,UnitTypes.SmallAnimal);
				}
				
			}
			else
			{
				Singleton<GameManager>.Instance.GetMob().RemoveSomeMobsters(myMarketButton.GetMarketSlot().cost, myMarketButton.GetMarketSlot().costType);
			}
			Singleton<GameManager>.Instance.GetMob().SpawnAndAddUnit(myMarketButton.GetMarketSlot().hero, true);
			Singleton<GameManager>.Instance.GetMob().UpdateUnitStats();
			myMarketButton.Buy();
			Singleton<StatsManager>.Instance.UnitsSold(myMarketButton.GetMarketSlot().cost);
            Destroy(myMarketButton.gameObject);
        }
    }
}
