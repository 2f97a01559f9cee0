/*
 * Maps a UnitTypes value to a freshly built UnitStats holding that unit's fixed base numbers,
 * display text and, for most units, a prefab name. GetUnitStats is the only member and it keeps no
 * state between calls, so it can be called in any order and each caller gets its own object. The
 * cases fall into three groups. Basic units set core numbers and text, heroes add ability text,
 * and a final group sets threat and attack radii instead of a prefab name or descriptions. Bonus
 * percentages that appear in the text are only strings here; no modifier is computed or applied by
 * this code.
 */
using UnityEngine;

/// <summary>
/// Static holder with no fields, so it works as a stateless lookup table; nothing has to be created
/// or initialized before GetUnitStats is called.
/// </summary>
public static class UnitStatsManager {
    /// <summary>
    /// Builds the result by constructing an empty UnitStats and letting exactly one switch case
    /// fill it in. Every figure is a constant written directly in its case rather than read from a
    /// file or a shared table, so tuning a unit means editing its case here. Callers can call this
    /// each time they need the figures or keep the returned object; the method never touches an
    /// object again once it is returned.
    /// </summary>
    public static UnitStats GetUnitStats(UnitTypes unitClass) {
        // A new object is created on every call, so changes a caller makes to the returned stats
        // never leak into later results or into another unit of the same class. Any member a case
        // leaves unassigned keeps whatever value a newly constructed UnitStats starts with, which
        // matters for the many members that only some groups set.
        UnitStats myStats = new UnitStats();
        // There is no default branch. A UnitTypes value with no case skips every assignment and
        // the untouched object from the previous line is returned, so not even unitClass is
        // written for it. Adding a member to UnitTypes therefore needs a matching case here before
        // that unit gets any real figures.
        switch (unitClass) {
            //Basic units
            case UnitTypes.Bureaucrat:
                // Each case writes back the same enum value it matched, so the returned object
                // records its own class. Code that tells units apart should compare this member:
                // display names and prefab names are not unique and often do not follow the enum
                // labels.
                myStats.unitClass = UnitTypes.Bureaucrat;
                myStats.attack = 10;
                myStats.defense = 15;
                // Basic units take fractional morale, from 0.4 for Slave up to 0.6 for
                // Philosopher, with Bureaucrat as the one basic unit at 1, the value that every
                // hero and every case in the final group also uses. Morale receives float literals
                // such as 0.5f elsewhere, so the member holds fractions.
                myStats.morale = 1;
                // Speed is set in every case and ranges from 5 (Automaton) to 30 (several cases in
                // the final group); basic units stay between 8 and 12.
                myStats.speed = 10;
                // maxHealth is the only health figure this method sets; across basic units it runs
                // from 10 to 30, and across the whole table from 1 (SoldierCoward) to 600.
                myStats.maxHealth = 30;
                // name is the text shown for the unit and can differ from the enum label: Fighter
                // is shown as "Warrior" below, and several later cases use names unlike their
                // labels, so name should not serve as a lookup key.
                myStats.name = "Bureaucrat";
                // fullDescription is the long text, set in every basic and hero case; no case in
                // the final group assigns it.
                myStats.fullDescription = "These vicious creatures will keep people around busy, filling out forms in triplicate, so they can't attack or do much else";
                // Basic and hero cases set prefabName to a plain string; nothing in this method
                // checks it, so it has to be kept in step with whatever code looks it up.
                myStats.prefabName = "BurocrataGordo";
                break;
            case UnitTypes.Citizen:
                myStats.unitClass = UnitTypes.Citizen;
                myStats.attack = 10;
                myStats.defense = 10;
                // Citizen serves as the baseline the other basic cases vary from: attack, defense
                // and speed all at 10, and maxHealth 10, the lowest basic health, shared only with
                // Healer and SmallAnimal.
                myStats.morale = 0.5f;
                myStats.speed = 10;
                myStats.maxHealth = 10;
                myStats.name = "Citizen";
                myStats.fullDescription = "Yes, he is a simple man, doing the best he can (Also applicable to women)";
                // This prefab string is also given to Philosopher, so two classes carry one prefab
                // name; only unitClass separates them once built.
                myStats.prefabName = "FilosofoTunicaRosa";
                break;
            case UnitTypes.Defender:
                myStats.unitClass = UnitTypes.Defender;
                myStats.attack = 10;
                myStats.defense = 20;
                myStats.morale = 0.5f;
                // Defender trades speed for protection: defense 20, the highest of the basic
                // units, against speed 8, tied with Philosopher as the slowest basic unit.
                myStats.speed = 8;
                myStats.maxHealth = 30;
                myStats.name = "Defender";
                myStats.fullDescription = "He will defend your mob at any cost! But only If he is very near... Kind of a douche";
                myStats.prefabName = "DefEspartanoEscudo";
                break;
            case UnitTypes.Fighter:
                myStats.unitClass = UnitTypes.Fighter;
                // Fighter mirrors Defender: attack 20, the highest basic attack, with defense back
                // at 10 and speed 12, the fastest basic unit.
                myStats.attack = 20;
                myStats.defense = 10;
                myStats.morale = 0.5f;
                myStats.speed = 12;
                myStats.maxHealth = 20;
                myStats.name = "Warrior";
                myStats.fullDescription = "The warrior can damage enemies and destroy props! And it's red, like in that film with semi naked guys";
                myStats.prefabName = "GuerreroEspartano";
                break;
            case UnitTypes.Healer:
                myStats.unitClass = UnitTypes.Healer;
                myStats.attack = 10;
                myStats.defense = 10;
                myStats.morale = 0.5f;
                // Healer matches Citizen in every number except speed, 9 against 10; no healing
                // amount or range is set here, only the numbers and text.
                myStats.speed = 9;
                myStats.maxHealth = 10;
                myStats.name = "Healer";
                myStats.fullDescription = "The healer can heal any of your units. At no extra cost*!";
                myStats.prefabName = "ChicaOraculoBordesDorados";
                break;
            case UnitTypes.LargeAnimal:
                myStats.unitClass = UnitTypes.LargeAnimal;
                myStats.attack = 10;
                myStats.defense = 10;
                myStats.morale = 0.5f;
                myStats.speed = 10;
                myStats.maxHealth = 20;
                myStats.name = "Large Animal";
                myStats.fullDescription = "Beware of the headbutt!";
                // LargeAnimal doubles SmallAnimal's maxHealth, 20 against 10, and has attack 10
                // where SmallAnimal has 0.
                myStats.prefabName = "Buey";
                break;
            case UnitTypes.Philosopher:
                myStats.unitClass = UnitTypes.Philosopher;
                myStats.attack = 10;
                myStats.defense = 10;
                myStats.morale = 0.6f;
                myStats.speed = 8;
                myStats.maxHealth = 30;
                myStats.name = "Philosopher";
                myStats.fullDescription = "The philosophers are the mob's intellectal pushers, plus they can recruit more people and replace the leader if he dies";
                // Shares its prefab with Citizen; against Citizen it is slower, 8 against 10, has
                // triple the health, 30 against 10, and morale 0.6 instead of 0.5.
                myStats.prefabName = "FilosofoTunicaRosa";
                break;
            case UnitTypes.Slave:
                myStats.unitClass = UnitTypes.Slave;
                myStats.attack = 10;
                myStats.defense = 10;
                // Slave has the lowest morale of any case, 0.4; its other figures match the
                // Citizen baseline except maxHealth, 20 instead of 10.
                myStats.morale = 0.4f;
                myStats.speed = 10;
                myStats.maxHealth = 20;
                myStats.name = "Slave";
                myStats.fullDescription = "The slaves are the most common unit. Democracy, right?";
                myStats.prefabName = "EsclavoBlanco";
                break;
            case UnitTypes.SmallAnimal:
                myStats.unitClass = UnitTypes.SmallAnimal;
                // SmallAnimal is the one case with attack 0, and its defense of 8 is the lowest
                // defense anywhere in the table.
                myStats.attack = 0;
                myStats.defense = 8;
                myStats.morale = 0.5f;
                myStats.speed = 10;
                myStats.maxHealth = 10;
                myStats.name = "Small Animal";
                myStats.fullDescription = "Oh! They are cute! Completely useless, but cute";
                myStats.prefabName = "Gallina";
                break;

            //Heroes
            case UnitTypes.HeroAnaximandros:
                // Heroes share one layout: morale fixed at 1, plus abiltyDescription and fluff on
                // top of the basic members. Their speeds run from 8 to 20 and their maxHealth from
                // 35 to 75.
                myStats.unitClass = UnitTypes.HeroAnaximandros;
                myStats.attack = 10;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 8;
                myStats.maxHealth = 45;
                myStats.name = "Anaximandros";
                myStats.fullDescription = "As a super philosopher, Anaximandros will increase the morale by 10%";
                // abiltyDescription is only the short ability text. The percentage it names, here
                // 10 percent morale, is not applied anywhere in this method, so editing the string
                // changes only what is displayed.
                myStats.abiltyDescription = "Morale +10%";
                // fluff is assigned in every hero case and in no basic case or case of the final
                // group.
                myStats.fluff = "";
                myStats.prefabName = "Anaximandro";
                break;
            case UnitTypes.HeroAristotle:
                myStats.unitClass = UnitTypes.HeroAristotle;
                // Aristotle's defense of 28 is the third-highest among heroes, behind
                // Bellerophon's 75 and Heracles' 30.
                myStats.attack = 15;
                myStats.defense = 28;
                myStats.morale = 1;
                myStats.speed = 8;
                myStats.maxHealth = 50;
                myStats.name = "Aristotle";
                myStats.fullDescription = "The super philosopher Aristotle will increase max HP by 10% (they like having him around)";
                myStats.abiltyDescription = "Max HP +50%";
                myStats.fluff = "";
                myStats.prefabName = "Aristoteles";
                break;
            case UnitTypes.HeroArquimedes:
                myStats.unitClass = UnitTypes.HeroArquimedes;
                myStats.attack = 14;
                myStats.defense = 25;
                myStats.morale = 1;
                myStats.speed = 8;
                myStats.maxHealth = 48;
                myStats.name = "Arquimedes";
                myStats.fullDescription = "The super philosopher Arquimedes will give the mob a 10% max HP boost faster than you can say Eureka";
                myStats.abiltyDescription = "Max HP +25%";
                myStats.fluff = "";
                myStats.prefabName = "Arquimedes";
                break;
            case UnitTypes.HeroAsclepius:
                myStats.unitClass = UnitTypes.HeroAsclepius;
                myStats.attack = 20;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 9;
                // Asclepius has maxHealth 60 and attack 20, well above the other heroes whose
                // ability text is healing, Hipocrates at 40 and Galen at 38.
                myStats.maxHealth = 60;
                myStats.name = "Asclepius";
                myStats.fullDescription = "His magic staff grants him with super healing powers that will boost other healers on the mob";
                myStats.abiltyDescription = "Heals nearby units / Increases healing abilty of other healers";
                myStats.fluff = "";
                myStats.prefabName = "Asclepius";
                break;
            case UnitTypes.HeroLeonidas:
                myStats.unitClass = UnitTypes.HeroLeonidas;
                // Leonidas pairs attack 26 with defense 10, the lowest hero defense; speed 12 puts
                // him among the quicker heroes.
                myStats.attack = 26;
                myStats.defense = 10;
                myStats.morale = 1;
                myStats.speed = 12;
                myStats.maxHealth = 50;
                myStats.name = "Leonidas";
                myStats.fullDescription = "The fearless Leonidas will inspire courage and fierceness to all warriors, in addition to do some serious ass kicking";
                myStats.abiltyDescription = "Atack +75% / Defense -25%";
                myStats.fluff = "";
                myStats.prefabName = "Leonidas";
                break;
            case UnitTypes.HeroPerseus:
                myStats.unitClass = UnitTypes.HeroPerseus;
                myStats.attack = 24;
                myStats.defense = 18;
                myStats.morale = 1;
                myStats.speed = 8;
                myStats.maxHealth = 45;
                myStats.name = "Perseus";
                myStats.fullDescription = "Wileder of the legendary cap of invisibility, that allows the whole mob to go undetected by  enemies (and tax attornyes)";
                myStats.abiltyDescription = "Enemies do not see you until you attack them";
                myStats.fluff = "";
                myStats.prefabName = "Perseus";
                break;
            case UnitTypes.HeroEpicurus:
                myStats.unitClass = UnitTypes.HeroEpicurus;
                myStats.attack = 10;
                myStats.defense = 18;
                myStats.morale = 1;
                myStats.speed = 8;
                myStats.maxHealth = 38;
                myStats.name = "Epicurus";
                myStats.fullDescription = "Epicurus is a harsh super philosopher, but he increases morale by 10%";
                myStats.abiltyDescription = "Morale +10%";
                myStats.fluff = "";
                myStats.prefabName = "Epicuro";
                break;
            case UnitTypes.HeroHeracles:
                myStats.unitClass = UnitTypes.HeroHeracles;
                myStats.attack = 30;
                myStats.defense = 30;
                myStats.morale = 1;
                // Heracles has 30 attack, 30 defense, speed 14 and maxHealth 75, the highest
                // health of any hero; only Bellerophon exceeds his attack and defense.
                myStats.speed = 14;
                myStats.maxHealth = 75;
                myStats.name = "Heracles";
                myStats.fullDescription = "The strongest man alive! A hero amongst heroes! He can wear lion's fur like no other! (and give a 40% attack bonus)";
                myStats.abiltyDescription = "Attack +50%";
                myStats.fluff = "";
                myStats.prefabName = "Heracles";
                break;
            case UnitTypes.HeroHeraclitus:
                myStats.unitClass = UnitTypes.HeroHeraclitus;
                myStats.attack = 10;
                myStats.defense = 15;
                myStats.morale = 1;
                myStats.speed = 8;
                myStats.maxHealth = 50;
                myStats.name = "Heraclitus";
                myStats.fullDescription = "What will change? Well, this super philosopher will increase morale by 10%";
                myStats.abiltyDescription = "Morale +25%";
                myStats.fluff = "";
                myStats.prefabName = "Heraclito";
                break;
            case UnitTypes.HeroHipocrates:
                myStats.unitClass = UnitTypes.HeroHipocrates;
                myStats.attack = 10;
                myStats.defense = 15;
                myStats.morale = 1;
                myStats.speed = 9;
                myStats.maxHealth = 40;
                myStats.name = "Hipocrates";
                myStats.fullDescription = "The father of medicine it's like a healer unit... overpowered... on meth";
                myStats.abiltyDescription = "Heals nearby units";
                myStats.fluff = "";
                myStats.prefabName = "Hipocrates";
                break;
            case UnitTypes.HeroKingLycaon:
                // King Lycaon, Midas, Minos, Orestes and Rhadamanthus all use speed 10, while
                // Alexander The Great further down uses 14. Their mob capacity increases exist
                // only as text here.
                myStats.unitClass = UnitTypes.HeroKingLycaon;
                myStats.attack = 10;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 10;
                myStats.maxHealth = 45;
                myStats.name = "King Lycaon";
                myStats.fullDescription = "King Lycaon will add 30 people to your mob capacity, but in return he will sacrifice 25% of your mob";
                myStats.abiltyDescription = "Mob Capacity +30 / Kills 30% of the mob immediatley";
                myStats.fluff = "";
                myStats.prefabName = "ReyLycaon";
                // mobOrder is assigned by just three cases: 0 here, and 2 for Noah and for
                // Oedipus. Every other case leaves it as a new UnitStats has it.
                myStats.mobOrder = 0;
                break;
            case UnitTypes.HeroKingMidas:
                myStats.unitClass = UnitTypes.HeroKingMidas;
                myStats.attack = 15;
                myStats.defense = 15;
                myStats.morale = 1;
                myStats.speed = 10;
                myStats.maxHealth = 50;
                myStats.name = "King Midas";
                myStats.fullDescription = "King Midas will add 15 people to your mob capacity and turn into gold any enemy he touches, but only for a while. So no pawning them off";
                myStats.abiltyDescription = "Mob Capacity +15 / Converts touched enemies into gold";
                myStats.fluff = "";
                myStats.prefabName = "ReyMidas";
                break;
            case UnitTypes.HeroKingMinos:
                myStats.unitClass = UnitTypes.HeroKingMinos;
                myStats.attack = 15;
                myStats.defense = 15;
                myStats.morale = 1;
                myStats.speed = 10;
                myStats.maxHealth = 35;
                myStats.name = "King Minos";
                myStats.fullDescription = "The King will add 15 people to your mob capacity";
                myStats.abiltyDescription = "Mob Capacity +15";
                myStats.fluff = "";
                myStats.prefabName = "ReyMinos";
                break;
            case UnitTypes.HeroKingOrestes:
                myStats.unitClass = UnitTypes.HeroKingOrestes;
                myStats.attack = 10;
                myStats.defense = 17;
                myStats.morale = 1;
                myStats.speed = 10;
                myStats.maxHealth = 40;
                myStats.name = "King Orestes";
                myStats.fullDescription = "The King will add 10 people to your mob capacity(He's short on cohort)";
                myStats.abiltyDescription = "Mob Capacity +10";
                myStats.fluff = "";
                myStats.prefabName = "ReyOrestes";
                break;
            case UnitTypes.HeroKingRhadamanthus:
                myStats.unitClass = UnitTypes.HeroKingRhadamanthus;
                myStats.attack = 14;
                myStats.defense = 18;
                myStats.morale = 1;
                myStats.speed = 10;
                myStats.maxHealth = 42;
                myStats.name = "King Rhadamanthus";
                myStats.fullDescription = "The King will add 15 people to your mob capacity";
                myStats.abiltyDescription = "Mob Capacity +15";
                myStats.fluff = "";
                myStats.prefabName = "ReyRhadamanthus";
                break;
            case UnitTypes.HeroNoah:
                myStats.unitClass = UnitTypes.HeroNoah;
                myStats.attack = 12;
                myStats.defense = 22;
                myStats.morale = 1;
                myStats.speed = 8;
                myStats.maxHealth = 49;
                myStats.name = "Noah";
                myStats.fullDescription = "Noah has a sacred task, to gather two animals of each species. If he grabs just one, he will clone it or something";
                myStats.abiltyDescription = "Duplicates all animals that enter the mob";
                myStats.fluff = "";
                myStats.prefabName = "Noah";
                // Second of the three mobOrder assignments; Noah and Oedipus both receive 2.
                myStats.mobOrder = 2;
                break;
            case UnitTypes.HeroOdysseus:
                myStats.unitClass = UnitTypes.HeroOdysseus;
                myStats.attack = 21;
                myStats.defense = 22;
                myStats.morale = 1;
                myStats.speed = 12;
                myStats.maxHealth = 54;
                myStats.name = "Odysseus";
                myStats.fullDescription = "Odysseus the Cunning. He cunningly stuns enemies when he hits them. Never trust his cunning gifts";
                myStats.abiltyDescription = "Stuns enemies he attacks";
                myStats.fluff = "";
                myStats.prefabName = "Odysseus";
                break;
            case UnitTypes.HeroParmenides:
                myStats.unitClass = UnitTypes.HeroParmenides;
                myStats.attack = 10;
                myStats.defense = 19;
                myStats.morale = 1;
                myStats.speed = 8;
                myStats.maxHealth = 43;
                myStats.name = "Parmenides";
                myStats.fullDescription = "Parmenides may be the philosopher of nothingness but he still insisted on giving the mob a morale bonus of 10%";
                myStats.abiltyDescription = "Morale +25%";
                myStats.fluff = "";
                myStats.prefabName = "Parmenides";
                break;
            case UnitTypes.HeroPheidippides:
                myStats.unitClass = UnitTypes.HeroPheidippides;
                myStats.attack = 14;
                myStats.defense = 18;
                myStats.morale = 1;
                // Pheidippides' speed of 15 is the third-highest among heroes, behind Bellerophon
                // at 20 and Atalanta at 16.
                myStats.speed = 15;
                myStats.maxHealth = 38;
                myStats.name = "Pheidippides";
                myStats.fullDescription = "Pheidippides will make everyone run faster, longer, harder! But one of your followers will take damage for that. Maybe";
                myStats.abiltyDescription = "Dash duration incresed but after each dash one unit will take damage";
                myStats.fluff = "";
                myStats.prefabName = "Pheidippides";
                break;
            case UnitTypes.HeroPlato:
                myStats.unitClass = UnitTypes.HeroPlato;
                myStats.attack = 16;
                myStats.defense = 22;
                myStats.morale = 1;
                myStats.speed = 8;
                myStats.maxHealth = 50;
                myStats.name = "Plato";
                myStats.fullDescription = "Plato will be so kind as to mimic the idea of hit points, and increase the mob's max HP by 10%";
                myStats.abiltyDescription = "Max HP +50%";
                myStats.fluff = "";
                myStats.prefabName = "Platon";
                break;
            case UnitTypes.HeroPlotinus:
                myStats.unitClass = UnitTypes.HeroPlotinus;
                myStats.attack = 10;
                myStats.defense = 19;
                myStats.morale = 1;
                myStats.speed = 8;
                myStats.maxHealth = 46;
                myStats.name = "Plotinus";
                myStats.fullDescription = "Plotinus is a philosopher that increases morale by 10%";
                myStats.abiltyDescription = "Morale +10%";
                myStats.fluff = "";
                myStats.prefabName = "Plotino";
                break;
            case UnitTypes.HeroPatanjali:
                myStats.unitClass = UnitTypes.HeroPatanjali;
                myStats.attack = 15;
                myStats.defense = 24;
                myStats.morale = 1;
                myStats.speed = 10;
                myStats.maxHealth = 55;
                myStats.name = "Patanjali";
                myStats.fullDescription = "Patanjali can stop projectiles in mid-air using the power of the mind (and some camera tricks)";
                myStats.abiltyDescription = "Stops projectiles in area";
                myStats.fluff = "";
                myStats.prefabName = "Patanjali";
                break;
            case UnitTypes.HeroSnake:
                myStats.unitClass = UnitTypes.HeroSnake;
                myStats.attack = 21;
                myStats.defense = 16;
                myStats.morale = 1;
                myStats.speed = 8;
                myStats.maxHealth = 48;
                myStats.name = "Snake";
                myStats.fullDescription = "Turns the mob into a super fun conga line that attacks automatically. Conga time!";
                myStats.abiltyDescription = "The mob walks in single file";
                myStats.fluff = "";
                myStats.prefabName = "Snake";
                break;
            case UnitTypes.HeroSocrates:
                myStats.unitClass = UnitTypes.HeroSocrates;
                myStats.attack = 16;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 8;
                myStats.maxHealth = 52;
                myStats.name = "Socrates";
                myStats.fullDescription = "Socrates can argue his way out of anything and give the mob a 10% bonus to max HP";
                myStats.abiltyDescription = "Max HP +25%";
                myStats.fluff = "";
                myStats.prefabName = "Socrates";
                break;
            case UnitTypes.HeroSpartacus:
                myStats.unitClass = UnitTypes.HeroSpartacus;
                myStats.attack = 26;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 13;
                myStats.maxHealth = 55;
                myStats.fullDescription = "Spartacus it's a popular hero and inspiration. He will make the slaves revolt, getting a 50% to attack and defense";
                myStats.abiltyDescription = "Slaves get: Attack +50% / Defense +50%";
                myStats.fluff = "";
                // Here name is written after the descriptions, unlike the neighbouring cases; each
                // statement writes a different member, so the order does not change the value any
                // member ends with.
                myStats.name = "Spartacus";
                myStats.prefabName = "Spartacus";
                break;
            case UnitTypes.HeroThales:
                myStats.unitClass = UnitTypes.HeroThales;
                myStats.attack = 10;
                myStats.defense = 16;
                myStats.morale = 1;
                myStats.speed = 8;
                myStats.maxHealth = 44;
                myStats.name = "Thales";
                myStats.fullDescription = "Thales is not only a auper philosopher, he will also increase max hit points by 10%";
                myStats.abiltyDescription = "Max HP +10%";
                myStats.fluff = "";
                myStats.prefabName = "Thales";
                break;

            case UnitTypes.HeroOrpheus:
                myStats.unitClass = UnitTypes.HeroOrpheus;
                myStats.attack = 10;
                myStats.defense = 24;
                myStats.morale = 1;
                myStats.speed = 10;
                myStats.maxHealth = 56;
                myStats.name = "Orpheus";
                myStats.fullDescription = "His singing is so amazing that it makes everyone that listen to him be the best they can be (which is 40% better). Has bad luck with chicks";
                // Orpheus combines attack 10 with defense 24 and maxHealth 56; the three 40
                // percent bonuses in this text are not applied here.
                myStats.abiltyDescription = "Nearby units get: Attack +40% / Defense +40% / Morale +40%";
                myStats.fluff = "";
                myStats.prefabName = "Orpheus";
                break;

            case UnitTypes.HeroAchilles:
                myStats.unitClass = UnitTypes.HeroAchilles;
                myStats.attack = 27;
                myStats.defense = 24;
                myStats.morale = 1;
                myStats.speed = 14;
                myStats.maxHealth = 65;
                myStats.name = "Achilles";
                myStats.fullDescription = "Maybe one of the best warriors of all time, he'll make the mob's attack go up. And he was played by Brad Pitt. Life is full of ups and downs";
                myStats.abiltyDescription = "Attack +25%";
                myStats.fluff = "";
                myStats.prefabName = "Achilles";
                break;
            case UnitTypes.HeroHector:
                myStats.unitClass = UnitTypes.HeroHector;
                myStats.attack = 24;
                // Hector's maxHealth of 70 ties with Bellerophon for the second-highest hero
                // health, behind Heracles at 75.
                myStats.defense = 27;
                myStats.morale = 1;
                myStats.speed = 12;
                myStats.maxHealth = 70;
                myStats.name = "Hector";
                myStats.fullDescription = "One of the bravest warriors, Hector will add tons of defense to your mob, just to compensate having being played by Eric Bana";
                myStats.abiltyDescription = "Defense +30%";
                myStats.fluff = "";
                myStats.prefabName = "Hector";
                break;
            case UnitTypes.HeroJason:
                myStats.unitClass = UnitTypes.HeroJason;
                myStats.attack = 25;
                myStats.defense = 25;
                myStats.morale = 1;
                myStats.speed = 13;
                myStats.maxHealth = 68;
                myStats.name = "Jason";
                myStats.fullDescription = "Legend says he gave the Argonauts a nice 30% modifier to their Morale and Max HP. He's willing to do the same for the mob";
                myStats.abiltyDescription = "Morale +30% / Max HP +30%";
                myStats.fluff = "";
                myStats.prefabName = "Jason";
                break;

            case UnitTypes.HeroElvirosPresliros:
                myStats.unitClass = UnitTypes.HeroElvirosPresliros;
                myStats.attack = 10;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 10;
                myStats.maxHealth = 48;
                myStats.name = "ElvirosPresliros";
                myStats.fullDescription = "Master of imitating the mythical Roc call, Elviros' skills give a 20% boost to all the stats of nearby units";
                myStats.abiltyDescription = "Nearby units get: Attack +20% / Defense +20% / Morale +20%";
                myStats.fluff = "";
                myStats.prefabName = "ElvirosPresliros";
                break;
            case UnitTypes.HeroTheseus:
                myStats.unitClass = UnitTypes.HeroTheseus;
                myStats.attack = 28;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 12;
                myStats.maxHealth = 62;
                myStats.name = "Theseus";
                myStats.fullDescription = "Minotaurs beware! Theseus is here and he brings might to the mob. A 10% increase to be precise";
                myStats.abiltyDescription = "Attack +10%";
                myStats.fluff = "";
                myStats.prefabName = "Theseus";
                break;

            case UnitTypes.HeroBellerophon:
                myStats.unitClass = UnitTypes.HeroBellerophon;
                // Bellerophon has by far the largest hero base figures, attack 150 and defense 75,
                // against 30 and 30 for Heracles, with speed 20. These are fixed constants. The
                // mob-size scaling his ability text describes is not computed here, so every call
                // returns these same values.
                myStats.attack = 150;
                myStats.defense = 75;
                myStats.morale = 1;
                myStats.speed = 20;
                myStats.maxHealth = 70;
                myStats.name = "Bellerophon";
                myStats.fullDescription = "Perseus! Give me back my steed! Nevermind, I fight better alone, anyway";
                myStats.abiltyDescription = "The smaller the mob is, the greater his attack, defense and Max HP values are";
                myStats.fluff = "";
                myStats.prefabName = "Bellerophon";
                break;

            case UnitTypes.HeroDrakularos:
                myStats.unitClass = UnitTypes.HeroDrakularos;
                myStats.attack = 25;
                myStats.defense = 18;
                myStats.morale = 1;
                myStats.speed = 8;
                myStats.maxHealth = 54;
                myStats.name = "Drakularos";
                myStats.fullDescription = "Time to start driking the blood of your enemies (and healing your units in the process)! Drakularos is here!";
                myStats.abiltyDescription = "Heals everyone a little in the mob every time an enemy is killed";
                myStats.fluff = "";
                myStats.prefabName = "Drakularos";
                break;

            case UnitTypes.HeroPirithous:
                myStats.unitClass = UnitTypes.HeroPirithous;
                myStats.attack = 24;
                myStats.defense = 18;
                myStats.morale = 1;
                myStats.speed = 11;
                myStats.maxHealth = 49;
                myStats.name = "Pirithous";
                myStats.fullDescription = "Theseus' friend will not only wrestle centaurs, he will bind enemies to the ground";
                myStats.abiltyDescription = "Enemies he attacks are temporarly binded to the grounded";
                myStats.fluff = "";
                myStats.prefabName = "Pirithous";
                break;

            case UnitTypes.HeroPandora:
                myStats.unitClass = UnitTypes.HeroPandora;
                myStats.attack = 13;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 10;
                myStats.maxHealth = 44;
                myStats.name = "Pandora";
                myStats.fullDescription = "Box expert, she gets lots of stuff out of them. Although sometimes it's more than she bargained for. She can also guess your music taste.";
                myStats.abiltyDescription = "Props have a greater chance of dropping items but they can also spawn enemies";
                myStats.fluff = "";
                myStats.prefabName = "Pandora";
                break;

            case UnitTypes.HeroAndromeda:
                myStats.unitClass = UnitTypes.HeroAndromeda;
                myStats.attack = 10;
                myStats.defense = 18;
                myStats.morale = 1;
                myStats.speed = 10;
                myStats.maxHealth = 40;
                myStats.name = "Andromeda";
                myStats.fullDescription = "Chained to a rock, rescued by Perseus, Andromeda now increases the maximum HP and morale of every unit in the mob by 20%";
                myStats.abiltyDescription = "Max HP +20% / Morale +20%";
                myStats.fluff = "";
                myStats.prefabName = "Andromeda";
                break;

            case UnitTypes.HeroAntigone:
                myStats.unitClass = UnitTypes.HeroAntigone;
                myStats.attack = 12;
                myStats.defense = 21;
                myStats.morale = 1;
                myStats.speed = 10;
                myStats.maxHealth = 35;
                myStats.name = "Antigone";
                myStats.fullDescription = "By sticking to the laws of the gods over the unjust laws of humans, she gives 10% bonus to HP and morale. Even though they want to kill the gods.";
                myStats.abiltyDescription = "Max HP +10% / Morale +10%";
                myStats.fluff = "";
                myStats.prefabName = "Antigone";
                break;

            case UnitTypes.HeroAtalanta:
                myStats.unitClass = UnitTypes.HeroAtalanta;
                myStats.attack = 22;
                myStats.defense = 26;
                myStats.morale = 1;
                // Atalanta's speed of 16 is second among heroes only to Bellerophon; her 25
                // percent speed bonus is stored only as text.
                myStats.speed = 16;
                myStats.maxHealth = 50;
                myStats.name = "Atalanta";
                myStats.fullDescription = "Excellent hunter and the faster runner of her time (although easily tricked by golden apples), Atalanta gives a 25% boost to the mob's speed.";
                myStats.abiltyDescription = "Speed +25%";
                myStats.fluff = "";
                myStats.prefabName = "Atalanta";
                break;

            case UnitTypes.HeroCastorYPollux:
                myStats.unitClass = UnitTypes.HeroCastorYPollux;
                myStats.attack = 26;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 12;
                myStats.maxHealth = 50;
                myStats.name = "Castor & Pollux";
                myStats.fullDescription = "Two heroes for the price of one! Their boxing prowess inspire everyone to improves their attack by 20%. None of them is Nicolas Cage, though :(";
                myStats.abiltyDescription = "Attack +10%";
                myStats.fluff = "";
                myStats.prefabName = "CastorYPolux";
                break;

            case UnitTypes.HeroElectra:
                myStats.unitClass = UnitTypes.HeroElectra;
                myStats.attack = 21;
                myStats.defense = 18;
                myStats.morale = 1;
                myStats.speed = 14;
                myStats.maxHealth = 45;
                myStats.name = "Electra";
                myStats.fullDescription = "She will give the mob a 10% boost to speed, to make the process of revenge against the gods faster.";
                myStats.abiltyDescription = "Speed +10%";
                myStats.fluff = "";
                myStats.prefabName = "Electra";
                break;

            case UnitTypes.HeroHelen:
                myStats.unitClass = UnitTypes.HeroHelen;
                myStats.attack = 10;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 10;
                myStats.maxHealth = 50;
                myStats.name = "Helen";
                myStats.fullDescription = "The face that launch'd a thousand ships, she incites a combat fervor that increases attack by 30%, but reduces mob defense by 10%.";
                myStats.abiltyDescription = "Attack +30% but Defense -10%";
                myStats.fluff = "";
                myStats.prefabName = "Helen";
                break;

            case UnitTypes.HeroParis:
                myStats.unitClass = UnitTypes.HeroParis;
                myStats.attack = 21;
                myStats.defense = 19;
                myStats.morale = 1;
                myStats.speed = 12;
                myStats.maxHealth = 46;
                myStats.name = "Paris";
                myStats.fullDescription = "Prince of Troy, Ogler of naked goddesses, Skilled with the bow. Paris increases the mob's range by 10%";
                myStats.abiltyDescription = "Attack Range +10%";
                myStats.fluff = "";
                myStats.prefabName = "Paris";
                break;

            case UnitTypes.HeroPericles:
                myStats.unitClass = UnitTypes.HeroPericles;
                myStats.attack = 19;
                myStats.defense = 26;
                myStats.morale = 1;
                myStats.speed = 10;
                myStats.maxHealth = 58;
                myStats.name = "Pericles";
                myStats.fullDescription = "The big head of Athens holds philosophers in so high esteem that every philosopher raises the defense of the mob.";
                myStats.abiltyDescription = "Defense +X%, where X is larger the more philosophers are in the mob";
                myStats.fluff = "";
                myStats.prefabName = "Pericles";
                break;

            case UnitTypes.HeroKingAlexanderTheGreat:
                myStats.unitClass = UnitTypes.HeroKingAlexanderTheGreat;
                myStats.attack = 22;
                myStats.defense = 26;
                myStats.morale = 1;
                myStats.speed = 14;
                myStats.maxHealth = 64;
                myStats.name = "Alexander The Great";
                myStats.fullDescription = "Increases mob capacity by 25";
                myStats.abiltyDescription = "Mob Capacity +25";
                myStats.fluff = "";
                myStats.prefabName = "ReyAlexanderTheGreat";
                break;

            case UnitTypes.HeroMeleager:
                myStats.unitClass = UnitTypes.HeroMeleager;
                myStats.attack = 26;
                myStats.defense = 19;
                myStats.morale = 1;
                myStats.speed = 10;
                myStats.maxHealth = 57;
                myStats.name = "Meleager";
                myStats.fullDescription = "Increases Strength by 10%";
                myStats.abiltyDescription = "Attack +10%";
                myStats.fluff = "";
                myStats.prefabName = "Meleager";
                break;

            case UnitTypes.HeroPenelope:
                myStats.unitClass = UnitTypes.HeroPenelope;
                myStats.attack = 16;
                myStats.defense = 19;
                myStats.morale = 1;
                myStats.speed = 10;
                myStats.maxHealth = 40;
                myStats.name = "Penelope";
                myStats.fullDescription = "Gives a 20% bonus to max HP";
                myStats.abiltyDescription = "Max HP +20%";
                myStats.fluff = "";
                myStats.prefabName = "Penelope";
                break;

            case UnitTypes.HeroCadmus:
                myStats.unitClass = UnitTypes.HeroCadmus;
                myStats.attack = 18;
                myStats.defense = 21;
                myStats.morale = 1;
                myStats.speed = 10;
                myStats.maxHealth = 38;
                myStats.name = "Cadmus";
                myStats.fullDescription = "Gives a 10% bonus to max HP";
                myStats.abiltyDescription = "Max HP +10%";
                myStats.fluff = "";
                myStats.prefabName = "Cadmus";
                break;

            case UnitTypes.HeroPatroclus:
                myStats.unitClass = UnitTypes.HeroPatroclus;
                myStats.attack = 23;
                myStats.defense = 21;
                myStats.morale = 1;
                myStats.speed = 11;
                myStats.maxHealth = 39;
                myStats.name = "Patroclus";
                myStats.fullDescription = "Gives 10% bonus to morale";
                myStats.abiltyDescription = "Morale +10%";
                myStats.fluff = "";
                myStats.prefabName = "Patroclus";
                break;

            case UnitTypes.HeroDaedalus:
                myStats.unitClass = UnitTypes.HeroDaedalus;
                myStats.attack = 16;
                myStats.defense = 22;
                myStats.morale = 1;
                myStats.speed = 12;
                myStats.maxHealth = 52;
                myStats.name = "Daedalus";
                myStats.fullDescription = "Props and building are easier to destroy";
                myStats.abiltyDescription = "Props and building are easier to destroy";
                myStats.fluff = "";
                myStats.prefabName = "Daedalus";
                break;

            case UnitTypes.HeroHippolyta:
                myStats.unitClass = UnitTypes.HeroHippolyta;
                myStats.attack = 25;
                myStats.defense = 23;
                myStats.morale = 1;
                myStats.speed = 13;
                myStats.maxHealth = 48;
                myStats.name = "Hippolyta";
                myStats.fullDescription = "All women in the mob get a 50% bonus to attack and defense";
                myStats.abiltyDescription = "Women get: Attack +50% / Defense +50%";
                myStats.fluff = "";
                myStats.prefabName = "Hippolyta";
                break;

            case UnitTypes.HeroMedea:
                myStats.unitClass = UnitTypes.HeroMedea;
                myStats.attack = 14;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 10;
                myStats.maxHealth = 44;
                myStats.name = "Medea";
                // Medea's text describes a random bonus and a loss of half the mob, but no
                // randomness happens here; the returned figures are identical on every call.
                myStats.fullDescription = "Random stat gets a 50% bonus but kills 50% of the mob";
                myStats.abiltyDescription = "Random Stat +50% but immediately kills 50% of the mob";
                myStats.fluff = "";
                myStats.prefabName = "Medea";
                break;

            case UnitTypes.HeroNarcissus:
                myStats.unitClass = UnitTypes.HeroNarcissus;
                myStats.attack = 10;
                myStats.defense = 23;
                myStats.morale = 1;
                myStats.speed = 8;
                myStats.maxHealth = 58;
                myStats.name = "Narcissus";
                myStats.fullDescription = "All units nearby get a %25 malus to stats";
                myStats.abiltyDescription = "";
                myStats.fluff = "";
                myStats.prefabName = "Narcissus";
                break;

            case UnitTypes.HeroGaspode:
                myStats.unitClass = UnitTypes.HeroGaspode;
                myStats.attack = 18;
                myStats.defense = 22;
                myStats.morale = 1;
                myStats.speed = 10;
                myStats.maxHealth = 54;
                myStats.name = "Gaspode";
                myStats.fullDescription = "Animals get: MAX HP +40% / Morale +40%";
                // For Gaspode, as for Daedalus, fullDescription and abiltyDescription receive the
                // same string.
                myStats.abiltyDescription = "Animals get: MAX HP +40% / Morale +40%";
                myStats.fluff = "";
                myStats.prefabName = "Gaspode";
                break;

            case UnitTypes.HeroGalen:
                myStats.unitClass = UnitTypes.HeroGalen;
                myStats.attack = 11;
                myStats.defense = 14;
                myStats.morale = 1;
                myStats.speed = 8;
                myStats.maxHealth = 38;
                myStats.name = "Galen";
                myStats.fullDescription = "If your units need healing, and no one else can help you, and you can find him, maybe you can hire ... Galen [cue to music]";
                myStats.abiltyDescription = "Heals nearby units";
                myStats.fluff = "";
                myStats.prefabName = "Galen";
                break;

            case UnitTypes.HeroOedipus:
                myStats.unitClass = UnitTypes.HeroOedipus;
                myStats.attack = 16;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 8;
                myStats.maxHealth = 35;
                myStats.name = "Oedipus";
                myStats.fullDescription = "Oedipus will boost defense and morale by 10% but at the cost of very awkward family gatherings";
                myStats.abiltyDescription = "Defense +10% / Morale +10%";
                myStats.fluff = "";
                myStats.prefabName = "Oedipus";
                // Oedipus, the last hero case, carries the third mobOrder assignment, 2, the same
                // as Noah.
                myStats.mobOrder = 2;
                break;

            // From here on, cases set none of prefabName, fullDescription, abiltyDescription or
            // fluff; most give threatRadius and attackRadius instead. Code reading prefabName or
            // descriptions for these classes gets whatever a new UnitStats holds.
            case UnitTypes.CyclopsLeaderKiller:
                myStats.unitClass = UnitTypes.CyclopsLeaderKiller;
                myStats.attack = 10;
                myStats.defense = 15;
                myStats.morale = 1;
                myStats.speed = 10;
                myStats.maxHealth = 30;
                myStats.name = "Olympian Berseker";
                // threatRadius and attackRadius are set only in this final group and take float
                // literals such as 0.75f, so both hold fractions. Here the threat radius, 4, is
                // four times the attack radius of 1.
                myStats.threatRadius = 4;
                myStats.attackRadius = 1;
                break;

            case UnitTypes.CyclopsLeaderKillerArtemis:
                // Differs from CyclopsLeaderKiller above in defense, 20 against 15, maxHealth, 50
                // against 30, threatRadius, 5 against 4, and display name.
                myStats.unitClass = UnitTypes.CyclopsLeaderKillerArtemis;
                myStats.attack = 10;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 10;
                myStats.maxHealth = 50;
                myStats.name = "Savage Berseker";
                myStats.threatRadius = 5;
                myStats.attackRadius = 1;
                break;

            case UnitTypes.ForestGiant:
                // ForestGiant and OlympianGiant carry identical numbers: attack 10, defense 20,
                // speed 6, maxHealth 60 and radii 5 and 1. Only unitClass and name tell them
                // apart, so both need editing if the two are to stay matched.
                myStats.unitClass = UnitTypes.ForestGiant;
                myStats.attack = 10;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 6;
                myStats.maxHealth = 60;
                myStats.name = "Savage Gigantes";
                myStats.threatRadius = 5;
                myStats.attackRadius = 1;
                break;

            case UnitTypes.OlympianGiant:
                myStats.unitClass = UnitTypes.OlympianGiant;
                myStats.attack = 10;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 6;
                myStats.maxHealth = 60;
                myStats.name = "Olympian Gigantes";
                myStats.threatRadius = 5;
                myStats.attackRadius = 1;
                break;

            case UnitTypes.AresMiniMinion:
                myStats.unitClass = UnitTypes.AresMiniMinion;
                myStats.attack = 10;
                myStats.defense = 10;
                myStats.morale = 1;
                // AresMiniMinion pairs speed 30, the top speed used anywhere in this table, with a
                // threat radius of only 3.
                myStats.speed = 30;
                myStats.maxHealth = 30;
                myStats.name = "AresMiniMinion";
                myStats.threatRadius = 3;
                myStats.attackRadius = 1;
                break;

            // CyclopsBasic matches Cyclops further down in every figure except defense, 30 against
            // 20, and name.
            case UnitTypes.CyclopsBasic:
                myStats.unitClass = UnitTypes.CyclopsBasic;
                myStats.attack = 25;
                myStats.defense = 30;
                myStats.morale = 1;
                myStats.speed = 10;
                myStats.maxHealth = 50;
                myStats.name = "Olympian Cyclops";
                myStats.threatRadius = 5;
                myStats.attackRadius = 1;
                break;

            // Neither rock thrower sets either radius, unlike the cyclops cases around them, so
            // both keep the starting values of a new UnitStats; their maxHealth of 10 is the
            // lowest among the cyclops cases.
            case UnitTypes.CyclopsRockThrower:
                myStats.unitClass = UnitTypes.CyclopsRockThrower;
                myStats.attack = 20;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 10;
                myStats.maxHealth = 10;
                myStats.name = "Olympian Rock Thrower";
                break;

            // Same figures as CyclopsRockThrower; only unitClass and name differ.
            case UnitTypes.SavageCyclopsRockThrower:
                myStats.unitClass = UnitTypes.SavageCyclopsRockThrower;
                myStats.attack = 20;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 10;
                myStats.maxHealth = 10;
                myStats.name = "Savage Rock Thrower";
                break;

            // AtlanteanCyclops matches Cyclops below except for maxHealth, 60 against 50, and
            // name.
            case UnitTypes.AtlanteanCyclops:
                myStats.unitClass = UnitTypes.AtlanteanCyclops;
                myStats.attack = 25;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 10;
                myStats.maxHealth = 60;
                myStats.name = "Atlantean Cyclops";
                myStats.threatRadius = 5;
                myStats.attackRadius = 1;
                break;

            case UnitTypes.Cyclops:
                myStats.unitClass = UnitTypes.Cyclops;
                myStats.attack = 25;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 10;
                myStats.maxHealth = 50;
                myStats.name = "Cyclops";
                myStats.threatRadius = 5;
                myStats.attackRadius = 1;
                break;

            // Griffon sets threatRadius equal to attackRadius, both 1; its attack of 5 is above
            // only SoldierTutorial's 4 within this group.
            case UnitTypes.Griffon:
                myStats.unitClass = UnitTypes.Griffon;
                myStats.attack = 5;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 20;
                myStats.maxHealth = 30;
                myStats.threatRadius = 1;
                myStats.attackRadius = 1;
                myStats.name = "Griffon";
                break;

            case UnitTypes.Hosioi:
                myStats.unitClass = UnitTypes.Hosioi;
                myStats.attack = 10;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 20;
                // Hosioi and Prophetai have very small maxHealth, 4 and 5, while Hosioi's threat
                // radius of 6 is exceeded only by Deimos at 7 and Witch at 8.
                myStats.maxHealth = 4;
                myStats.threatRadius = 6;
                myStats.attackRadius = 1;
                myStats.name = "Hosioi";
                break;

            case UnitTypes.Prophetai:
                myStats.unitClass = UnitTypes.Prophetai;
                myStats.attack = 10;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 20;
                myStats.maxHealth = 5;
                myStats.threatRadius = 1;
                myStats.attackRadius = 1;
                myStats.name = "Prophetai";
                break;

            case UnitTypes.RhythmicAdonis:
                myStats.unitClass = UnitTypes.RhythmicAdonis;
                // RhythmicAdonis has attack 90 and maxHealth 250, far above the surrounding
                // regular cases, yet radii of only 1 and 1.
                myStats.attack = 90;
                myStats.defense = 30;
                myStats.morale = 1;
                myStats.speed = 20;
                myStats.maxHealth = 250;
                myStats.threatRadius = 1;
                myStats.attackRadius = 1;
                myStats.name = "Rhythmic Adonis";
                break;

            case UnitTypes.Soldier:
                myStats.unitClass = UnitTypes.Soldier;
                myStats.attack = 10;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 30;
                myStats.maxHealth = 25;
                myStats.name = "Olympian Soldier";
                myStats.threatRadius = 5;
                // Soldier uses a fractional attackRadius of 0.75f; SoldierTutorial and
                // SoldierCoward below have the same shape with changed figures.
                myStats.attackRadius = 0.75f;
                break;

            // SoldierTutorial differs from Soldier in attack, 4 against 10, defense, 15 against
            // 20, and radii, 4 and 1 against 5 and 0.75.
            case UnitTypes.SoldierTutorial:
                myStats.unitClass = UnitTypes.SoldierTutorial;
                myStats.attack = 4;
                myStats.defense = 15;
                myStats.morale = 1;
                myStats.speed = 30;
                myStats.maxHealth = 25;
                myStats.name = "Tutorial Soldier";
                myStats.threatRadius = 4;
                myStats.attackRadius = 1;
                break;

            case UnitTypes.SoldierCoward:
                myStats.unitClass = UnitTypes.SoldierCoward;
                myStats.attack = 10;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 30;
                // maxHealth 1 is the lowest value any case assigns.
                myStats.maxHealth = 1;
                myStats.name = "Coward Soldier";
                myStats.threatRadius = 3;
                myStats.attackRadius = 1;
                break;

            case UnitTypes.MinionProphetai:
                myStats.unitClass = UnitTypes.MinionProphetai;
                myStats.attack = 10;
                myStats.defense = 10;
                myStats.morale = 1;
                myStats.speed = 30;
                myStats.maxHealth = 25;
                myStats.name = "Prophetai Minion";
                myStats.threatRadius = 4;
                myStats.attackRadius = 1;
                break;

            case UnitTypes.SeaGiant:
                myStats.unitClass = UnitTypes.SeaGiant;
                myStats.attack = 15;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 8;
                myStats.maxHealth = 80;
                // SeaGiant is sturdier and quicker than the two giants above: maxHealth 80 against
                // 60, speed 8 against 6 and attack 15 against 10.
                myStats.name = "Atlantean Gigantes";
                myStats.threatRadius = 5;
                myStats.attackRadius = 1;
                break;

            case UnitTypes.Triton:
                myStats.unitClass = UnitTypes.Triton;
                myStats.attack = 15;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 8;
                myStats.maxHealth = 100;
                myStats.name = "Triton";
                myStats.threatRadius = 5;
                // Triton, Centaur, Automaton and SatyrMystic set threatRadius but not
                // attackRadius, so their attack radius is the starting value of a new UnitStats.
                break;

            case UnitTypes.ShieldBearer:
                myStats.unitClass = UnitTypes.ShieldBearer;
                myStats.attack = 10;
                myStats.defense = 25;
                myStats.morale = 1;
                myStats.speed = 6;
                myStats.maxHealth = 40;
                myStats.name = "Olympian Shield Bearer";
                myStats.threatRadius = 5;
                myStats.attackRadius = 1;
                break;

            case UnitTypes.Nymph:
                myStats.unitClass = UnitTypes.Nymph;
                myStats.attack = 10;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 6;
                myStats.maxHealth = 100;
                myStats.name = "Nymph";
                myStats.threatRadius = 4;
                // Nymph combines an attackRadius of 0.5f with maxHealth 100.
                myStats.attackRadius = 0.5f;
                break;

            case UnitTypes.Centaur:
                myStats.unitClass = UnitTypes.Centaur;
                myStats.attack = 20;
                myStats.defense = 10;
                myStats.morale = 1;
                myStats.speed = 10;
                myStats.maxHealth = 50;
                myStats.name = "Centaur";
                myStats.threatRadius = 4;
                break;

            case UnitTypes.Witch:
                myStats.unitClass = UnitTypes.Witch;
                myStats.attack = 40;
                myStats.defense = 40;
                myStats.morale = 1;
                myStats.speed = 30;
                myStats.maxHealth = 200;
                myStats.name = "Witch";
                myStats.threatRadius = 8;
                // Witch has the largest threat radius of any case, 8, with attackRadius 1.5f.
                myStats.attackRadius = 1.5f;
                break;

            case UnitTypes.Automaton:
                myStats.unitClass = UnitTypes.Automaton;
                myStats.attack = 15;
                myStats.defense = 30;
                myStats.morale = 1;
                myStats.speed = 5;
                myStats.maxHealth = 200;
                // Automaton is displayed as "Talos" and has the lowest speed in the table, 5, with
                // maxHealth 200.
                myStats.name = "Talos";
                myStats.threatRadius = 5;
                break;

            case UnitTypes.Saint:
                myStats.unitClass = UnitTypes.Saint;
                myStats.attack = 20;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 10;
                myStats.maxHealth = 100;
                myStats.name = "Saint";
                myStats.threatRadius = 5;
                myStats.attackRadius = 1.5f;
                break;

            case UnitTypes.SoldierSkeleton:
                myStats.unitClass = UnitTypes.SoldierSkeleton;
                myStats.attack = 20;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 8;
                myStats.maxHealth = 120;
                myStats.name = "Skeleton Soldier";
                // SoldierSkeleton's threatRadius of 0.5f is smaller than its attackRadius of 1.
                // Lamnia, Medusa and SatyrMystic share its attack 20, defense 20, speed 8 and
                // maxHealth 120, differing only in radii and name.
                myStats.threatRadius = 0.5f;
                myStats.attackRadius = 1;
                break;

            case UnitTypes.Lamnia:
                myStats.unitClass = UnitTypes.Lamnia;
                myStats.attack = 20;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 8;
                myStats.maxHealth = 120;
                myStats.name = "Lamnia";
                myStats.threatRadius = 4;
                myStats.attackRadius = 0.8f;
                break;

            case UnitTypes.Medusa:
                myStats.unitClass = UnitTypes.Medusa;
                myStats.attack = 20;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 8;
                myStats.maxHealth = 120;
                myStats.name = "Medusa";
                myStats.threatRadius = 5;
                myStats.attackRadius = 1.5f;
                break;

            case UnitTypes.SatyrWarrior:
                myStats.unitClass = UnitTypes.SatyrWarrior;
                myStats.attack = 15;
                myStats.defense = 15;
                myStats.morale = 1;
                myStats.speed = 7;
                myStats.maxHealth = 80;
                myStats.name = "Satyr Warrior";
                myStats.threatRadius = 5;
                myStats.attackRadius = 1;
                break;

            case UnitTypes.SatyrMystic:
                myStats.unitClass = UnitTypes.SatyrMystic;
                myStats.attack = 20;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 8;
                myStats.maxHealth = 120;
                myStats.name = "Satyr Shaman";
                myStats.threatRadius = 5;
                break;

            case UnitTypes.Harpy:
                myStats.unitClass = UnitTypes.Harpy;
                myStats.attack = 20;
                myStats.defense = 20;
                myStats.morale = 1;
                myStats.speed = 20;
                myStats.maxHealth = 90;
                myStats.threatRadius = 5;
                myStats.attackRadius = 1;
                myStats.name = "Harpy";
                break;

            // Apollo is one of four cases after the heroes that set neither radius, along with the
            // two rock throwers and Artemis; its maxHealth is 400.
            case UnitTypes.Apollo:
                myStats.unitClass = UnitTypes.Apollo;
                myStats.attack = 20;
                myStats.defense = 40;
                myStats.morale = 1;
                myStats.speed = 30;
                myStats.maxHealth = 400;
                myStats.name = "Apollo";
                break;

            // Ares has attack and defense 50, the highest defense in the final group, and
            // maxHealth 600, the largest value in the table, shared with Artemis, Posidon and
            // Hermes. It sets attackRadius but not threatRadius.
            case UnitTypes.Ares:
                myStats.unitClass = UnitTypes.Ares;
                myStats.attack = 50;
                myStats.defense = 50;
                myStats.morale = 1;
                myStats.speed = 30;
                myStats.maxHealth = 600;
                myStats.name = "Ares";
                myStats.attackRadius = 1;
                break;

            // Deimos and Phobos share attack 10, defense 25, speed 10 and maxHealth 300, differing
            // only in radii, 7 and 3.5 here against 1.5 and 0.45, and in name.
            case UnitTypes.Deimos:
                myStats.unitClass = UnitTypes.Deimos;
                myStats.attack = 10;
                myStats.defense = 25;
                myStats.morale = 1;
                myStats.speed = 10;
                myStats.maxHealth = 300;
                myStats.threatRadius = 7;
                myStats.attackRadius = 3.5f;
                myStats.name = "Deimos";
                break;

            case UnitTypes.Phobos:
                myStats.unitClass = UnitTypes.Phobos;
                myStats.attack = 10;
                myStats.defense = 25;
                myStats.morale = 1;
                myStats.speed = 10;
                myStats.maxHealth = 300;
                myStats.threatRadius = 1.5f;
                myStats.attackRadius = 0.45f;
                myStats.name = "Phobos";
                break;

            // Artemis, Posidon and Hermes share attack 40, defense 40, speed 30 and maxHealth 600;
            // Posidon and Hermes add attackRadius 1, while Artemis sets no radius.
            case UnitTypes.Artemis:
                myStats.unitClass = UnitTypes.Artemis;
                myStats.attack = 40;
                myStats.defense = 40;
                myStats.morale = 1;
                myStats.speed = 30;
                myStats.maxHealth = 600;
                myStats.name = "Artemis";
                break;

            case UnitTypes.Posidon:
                myStats.unitClass = UnitTypes.Posidon;
                myStats.attack = 40;
                myStats.defense = 40;
                myStats.morale = 1;
                myStats.speed = 30;
                myStats.maxHealth = 600;
                myStats.name = "Posidon";
                myStats.attackRadius = 1;
                break;

            case UnitTypes.Hermes:
                myStats.unitClass = UnitTypes.Hermes;
                myStats.attack = 40;
                myStats.defense = 40;
                myStats.morale = 1;
                myStats.speed = 30;
                myStats.maxHealth = 600;
                myStats.name = "Hermes";
                myStats.attackRadius = 1;
                break;
        }
        // The object is returned whether or not a case matched. For an unmatched value, only
        // members still at their starting state, unitClass included, show that nothing was filled
        // in.
        return myStats;
    }
}
