/// <summary>
/// Values are implicit from 0, so an unset AttackResult reads as Hit.
/// </summary>
public enum AttackResult
{
    Hit,
    CriticalHit,
    Miss,
    Kill,
    CriticalKill
}

//Describes the horizontal (X) Facing
//Of an object (Used for SPRITES)
public enum HorizontalFacingDirection
{
    Left = 0,
    Right = 1
}
//A generic gender identifier
public enum Gender
{
    Male = 0,
    Female = 1
}

//Rarity of Heroes
public enum HeroRarityType
{
    common = 0,
    uncommon = 1,
    rare = 2,
    unique = 3,
    none = 4
}
