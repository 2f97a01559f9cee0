/*
 * A value type for one market offer: which unit is sold, its subtype, and the price as a count of
 * costType units.
 */
using UnityEngine;

public struct MarketSlot
{
    public UnitTypes hero;
    public HeroSubTypes heroSubtype;
    public int cost;
    public UnitTypes costType;

    public MarketSlot(UnitTypes hero, HeroSubTypes heroSubType, int cost, UnitTypes costType)
    {
        this.hero = hero;
        heroSubtype = heroSubType;
        this.cost = cost;
        this.costType = costType;
    }
}
