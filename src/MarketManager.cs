using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Each world's hero market and the prize level of the heroes that are not sold there. A hero sold
/// in any market is never handed out as a prize (PrizeInstantiator) nor by the oracle (OracleTent).
/// </summary>
public class MarketManager : Singleton<MarketManager>
{
	// The market of each world, by world index (0 is the tutorial, which has none).
	static readonly MarketSlot[][] MARKETS =
	{
		new MarketSlot[0],
		new MarketSlot[]
		{
			new MarketSlot(UnitTypes.HeroSocrates, HeroSubTypes.SuperPhilosopher, 4, UnitTypes.Philosopher),
			new MarketSlot(UnitTypes.HeroHeracles, HeroSubTypes.StatBooster, 6, UnitTypes.Fighter),
			new MarketSlot(UnitTypes.HeroAsclepius, HeroSubTypes.Healer, 5, UnitTypes.Citizen),
			new MarketSlot(UnitTypes.HeroKingMidas, HeroSubTypes.King, 8, UnitTypes.Slave),
		},
		new MarketSlot[]
		{
			new MarketSlot(UnitTypes.HeroLeonidas, HeroSubTypes.StatBooster, 6, UnitTypes.Defender),
			new MarketSlot(UnitTypes.HeroPlato, HeroSubTypes.SuperPhilosopher, 5, UnitTypes.Philosopher),
			new MarketSlot(UnitTypes.HeroHipocrates, HeroSubTypes.Healer, 6, UnitTypes.Citizen),
			new MarketSlot(UnitTypes.HeroSpartacus, HeroSubTypes.StatBooster, 8, UnitTypes.Slave),
			new MarketSlot(UnitTypes.HeroPericles, HeroSubTypes.StatBooster, 3, UnitTypes.Bureaucrat),
		},
		new MarketSlot[]
		{
			new MarketSlot(UnitTypes.HeroHeraclitus, HeroSubTypes.SuperPhilosopher, 6, UnitTypes.Philosopher),
			new MarketSlot(UnitTypes.HeroGalen, HeroSubTypes.Healer, 6, UnitTypes.SmallAnimal),
			new MarketSlot(UnitTypes.HeroKingMinos, HeroSubTypes.King, 8, UnitTypes.Citizen),
			new MarketSlot(UnitTypes.HeroAchilles, HeroSubTypes.StatBooster, 8, UnitTypes.Fighter),
		},
		new MarketSlot[]
		{
			new MarketSlot(UnitTypes.HeroAristotle, HeroSubTypes.SuperPhilosopher, 7, UnitTypes.Philosopher),
			new MarketSlot(UnitTypes.HeroKingAlexanderTheGreat, HeroSubTypes.King, 10, UnitTypes.Fighter),
			new MarketSlot(UnitTypes.HeroNoah, HeroSubTypes.SpecialAbility, 8, UnitTypes.SmallAnimal),
			new MarketSlot(UnitTypes.HeroOdysseus, HeroSubTypes.StatBooster, 8, UnitTypes.Defender),
			new MarketSlot(UnitTypes.HeroPatanjali, HeroSubTypes.SpecialAbility, 3, UnitTypes.Bureaucrat),
		},
	};

	// Prize levels of the heroes that are found in the levels; any other type has none.
	static readonly UnitTypes[] PRIZE_LEVEL_ONE =
	{
		UnitTypes.HeroAnaximandros, UnitTypes.HeroAndromeda, UnitTypes.HeroAntigone, UnitTypes.HeroArquimedes,
		UnitTypes.HeroCadmus, UnitTypes.HeroDrakularos, UnitTypes.HeroElectra, UnitTypes.HeroEpicurus,
		UnitTypes.HeroGaspode, UnitTypes.HeroNarcissus, UnitTypes.HeroOedipus, UnitTypes.HeroParis,
		UnitTypes.HeroPirithous, UnitTypes.HeroSnake,
	};
	static readonly UnitTypes[] PRIZE_LEVEL_TWO =
	{
		UnitTypes.HeroAtalanta, UnitTypes.HeroMeleager, UnitTypes.HeroPatroclus, UnitTypes.HeroCastorYPollux,
		UnitTypes.HeroDaedalus, UnitTypes.HeroOrpheus, UnitTypes.HeroElvirosPresliros, UnitTypes.HeroPheidippides,
		UnitTypes.HeroPenelope, UnitTypes.HeroHelen, UnitTypes.HeroKingLycaon, UnitTypes.HeroKingOrestes,
		UnitTypes.HeroKingRhadamanthus, UnitTypes.HeroThales, UnitTypes.HeroParmenides, UnitTypes.HeroPlotinus,
	};
	static readonly UnitTypes[] PRIZE_LEVEL_THREE =
	{
		UnitTypes.HeroPerseus, UnitTypes.HeroJason, UnitTypes.HeroTheseus, UnitTypes.HeroHector,
		UnitTypes.HeroBellerophon, UnitTypes.HeroHippolyta, UnitTypes.HeroMedea, UnitTypes.HeroPandora,
	};

	private List<MarketSlot> market;
	private int marketWorldIndex = -1;

	/// <summary>
	/// The slots still on sale in the current world; the market window removes the ones bought. A
	/// world change (or a game continued in a later world) loads that world's market.
	/// </summary>
	public List<MarketSlot> currentWorldMarket
	{
		get
		{
			int world = CurrentWorldIndex();
			if (market == null || world != marketWorldIndex)
			{
				LoadMarket(world);
			}
			return market;
		}
	}

	int CurrentWorldIndex()
	{
		return Singleton<GameManager>.Instance != null ? Singleton<GameManager>.Instance.GetCurrentWorldIndex() : 0;
	}

	void LoadMarket(int world)
	{
		marketWorldIndex = world;
		market = new List<MarketSlot>();
		if (world >= 0 && world < MARKETS.Length)
		{
			market.AddRange(MARKETS[world]);
		}
	}

	/// <summary>
	/// Called once the world index has moved on to the next world.
	/// </summary>
	public void LoadNextWorldMarket()
	{
		LoadMarket(CurrentWorldIndex());
	}

	/// <summary>
	/// A new game: the first world's market, full again.
	/// </summary>
	public void ResetMarkets()
	{
		LoadMarket(0);
	}

	/// <summary>
	/// True for a hero that a market sells, and for one that is no longer in the world's hero table
	/// (already handed out).
	/// </summary>
	public bool IsHeroSold(UnitTypes hero)
	{
		if (IsInAnyMarket(hero))
		{
			return true;
		}
		WorldGenerator world = Singleton<WorldGenerator>.Instance;
		if (world == null || world.heroConstructorDictionary == null || world.heroConstructorDictionary.ContainsKey(hero))
		{
			return false;
		}
		return true;
	}

	public HeroPrizeLevel GetHeroPrizeLevel(UnitTypes hero)
	{
		if (IsInAnyMarket(hero))
		{
			return HeroPrizeLevel.None;
		}
		if (System.Array.IndexOf(PRIZE_LEVEL_THREE, hero) >= 0)
		{
			return HeroPrizeLevel.Three;
		}
		if (System.Array.IndexOf(PRIZE_LEVEL_TWO, hero) >= 0)
		{
			return HeroPrizeLevel.Two;
		}
		if (System.Array.IndexOf(PRIZE_LEVEL_ONE, hero) >= 0)
		{
			return HeroPrizeLevel.One;
		}
		return HeroPrizeLevel.None;
	}

	bool IsInAnyMarket(UnitTypes hero)
	{
		foreach (MarketSlot[] worldMarket in MARKETS)
		{
			foreach (MarketSlot slot in worldMarket)
			{
				if (slot.hero == hero)
				{
					return true;
				}
			}
		}
		return false;
	}
}
