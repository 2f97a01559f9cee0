/*
 * Builds random Greek-style names and rare nicknames from fixed word lists, all drawn through one
 * shared System.Random. About one name in twenty is taken whole from a gender-specific list; the
 * rest join a shared prefix to a gender-specific suffix. Nicknames come back wrapped in quotes or
 * as an empty string, so callers get a string either way.
 */
using System;
using UnityEngine;

// Clase estatica amb la intencio de obtenir un nom aleatori


public static class RandomNameGenerator
{
  /// <summary>
  /// Both methods draw from this single generator; it is public, so other code can draw from or
  /// replace it and thereby shift which names come out.
  /// </summary>
  static public System.Random rand = new System.Random();
  /// <summary>
  /// Stems without endings, shared by both genders and completed by a suffix, e.g. Archimed plus os
  /// gives Archimedos.
  /// </summary>
  static private string[] prefixes = new string[]
        {
          "Robert", "Albert", "Stev", 
            "Pizzaman",
            "Aes",
            "Agath",
            "Alex",
            "Ampel",
            "Amynt",
            "Anaklet",
            "Anatol",
            "Anaxag",
            "Androkl",
            "Androkin",
            "Antigon",
            "Antipat",
            "Apollon",
            "Archimed",
            "Archip",
            "Argyr",
            "Aristarch",
            "Aristed",
            "Aristokl",
            "Arist",
            "Arkad",
            "Arsen",
            "Artem",
            "Athan",
            "Athanas",
            "Basil",
            "Beren",
            "Char",
            "Chrysanth",
            "Corinn",
            "Damian",
            "Dar",
            "Demetr",
            "DemoKrit",
            "Demosthen",
            "DioKl",
            "Diod",
            "Diog",
            "Diokl",
            "Dyonis",
            "Drak",
            "Eiren",
            "Epahprodit",
            "Epahpr",
            "Epiktet",
            "Erasm",
            "Erast",
            "Eaurist",
            "Eud",
            "Eudok",
            "Eudox",
            "Eugen",
            "Eumel",
            "Eulal",
            "Euphem",
            "Euphran",
            "Euripid",
            "Eustach",
            "Eustat",
            "Eustorg",
            "Euthym",
            "Eutrop",
            "Eutych",
            "Galen",
            "Gennad",
            "Georg",
            "Herakl",
            "Herm",
            "Her",
            "Herodot",
            "Hesper",
            "Hiernonym",
            "Hilar",
            "Hippokrat",
            "Hippolyt",
            "Homer",
            "Hyakinth",
            "Hygin",
            "Hypat",
            "Ias",
            "Iren",
            "Kallist",
            "Kassandr",
            "Kyriak",
            "Kyril",
            "Kyr",
            "Kleit",
            "Leonid",
            "Lyk",
            "Lysandr",
            "Melath",
            "Method",
            "Metrod",
            "Metroph",
            "Myr",
            "Nykandr",
            "Nykan",
            "Nykodem",
            "Nikol",
            "Nikomach",
            "Nikostrat",
            "Olymp",
            "Onesim",
            "Pamphil",
            "Pancrat",
            "Panth",
            "Param",
            "Pelag",
            "Phaidr",
            "Philandr",
            "Phil",
            "Phillip",
            "Philoth",
            "Phob",
            "Phok",
            "Photin",
            "Phot",
            "Ploutarch",
            "Polykarp",
            "Praixil",
            "Prokop",
            "Ptolom",
            "Roxan",
            "Seleuk",
            "Simonid",
            "Sokrat",
            "Sol",
            "Soph",
            "Sosiegen",
            "Sostrat",
            "Stephan",
            "Strat",
            "Syntech",
            "Telesphor",
            "Temystokl",
            "Theokrit",
            "Theodor",
            "Theodos",
            "Theodot",
            "Theophan",
            "Theophil",
            "Timoth",
            "Tryphan",
            "Tryph",
            "Trych",
            "Xanth",
            "Xen",
            "Xenoph",
            "Zenob",
            "Zen",
            "Zosim",
            "Zotik"
        };

  /// <summary>
  /// Repeated entries weight the draw: os appears three times and on twice among 19 entries, so a
  /// combined male name ends in os with chance 3/19.
  /// </summary>
  static private string[] maleSufixes = new string[]
    {
      "os",
"os",
"os",
"aios",
"ykos",
"otos",
"idas",
"es",
"op",
"on",
"andros",
"ios",
"as",
"oras",
"eas",
"eios",
"ike",
"or",
"on"
    };

  /// <summary>
  /// Nine endings for non-male combined names; several, such as idas, as, eas and ike, also occur
  /// in the male list.
  /// </summary>
  static private string[] femaleSufixes = new string[]
  {

"idas",
"as",
"eas",
"ike",
"ia",
"ya",
"e",
"eus",
"ora"
  };


  /// <summary>
  /// Whole names used unchanged for roughly 5% of male names.
  /// </summary>
  static private string[] fullMaleNames = new string[]
  {
     "Amauros",
"Bion",
"Callias",
"Cleon",
"Demon",
"Dion",
"Draco",
"Eaunthe",
"Euclid",
"Evaristos",
"Helodoros",
"Hermes",
"Homer",
"Isidoros",
"Isokrates",
"Karpos",
"Kleisthenes",
"Kleitos",
"Kleon",
"Leon",
"Ligeia",
"Linos",
"Loukianos",
"Mnason",
"Myron",
"Neophytos",
"Neros",
"Pyrrhos",
"Sebastos",
"Thais",
"Thales",
"Theron",
"Thucydides",
"Timaios",
"Zopyros"
  };

  /// <summary>
  /// Whole names used unchanged for roughly 5% of non-male names; a few, such as Thais and Pyrrhos,
  /// also appear in the male list.
  /// </summary>
  static private string[] fullFemaleNames = new string[]
{
  "Eunice",
"Eupraxia",
"Euthal",
"Gaiane",
"Hagne",
"Helene",
"Kallias",
"Kleisthenes",
"Korinna",
"Kosmas",
"Ligeia",
"Maskhale",
"Melissa",
"Nike",
"Pherenike",
"Pyrrhos",
"Rhode",
"Thais"
};


  //http://en.wikipedia.org/wiki/List_of_Ancient_Greek_figures

  static private string[] nicknames = new string[]
  {
        "Kahoots",
    "Krazy",
    "Gyros",
    "Two-fingers",
    "Bad Medicine",
    "Jackpot",
    "Tundra",
    "One-eyed",
    "Spear",
    "No joke",
    "Olive-garden",
    "Donkey Slayer",
    "Tito"
  };

  /// <summary>
  /// Retorna un nom aleatori
  /// </summary>
  static public string GetRandomName(Gender gender)
  {
    // One draw picks the pattern: below 0.05 a full name, otherwise prefix plus suffix; any gender
    // other than Male takes the female lists.
    double nameType = rand.NextDouble();

    string myName = string.Empty;
    if (nameType < 0.05)
    {
      if (gender == Gender.Male)
      {
        myName = fullMaleNames[RandomNameGenerator.rand.Next(RandomNameGenerator.fullMaleNames.Length)];
      }
      else
      {
        myName = fullFemaleNames[RandomNameGenerator.rand.Next(RandomNameGenerator.fullFemaleNames.Length)];
      }
    }
    else
    {
      if (gender == Gender.Male)
      {
        // Prefix and suffix are drawn independently; Next(n) yields 0..n-1, so every index stays
        // within its array.
        myName = RandomNameGenerator.prefixes[RandomNameGenerator.rand.Next(RandomNameGenerator.prefixes.Length)] + RandomNameGenerator.maleSufixes[RandomNameGenerator.rand.Next(RandomNameGenerator.maleSufixes.Length)];
      }
      else
      {
        myName = RandomNameGenerator.prefixes[RandomNameGenerator.rand.Next(RandomNameGenerator.prefixes.Length)] + RandomNameGenerator.femaleSufixes[RandomNameGenerator.rand.Next(RandomNameGenerator.femaleSufixes.Length)];
      }
    }
    return myName;
  }

  static public string GetRandomNickName()
  {
    // Only about 2% of calls yield a nickname, returned with a double quote mark on each side; all
    // others get an empty string.
    double getNickName = rand.NextDouble();
    if (getNickName < 0.02)
      return "\"" + RandomNameGenerator.nicknames[rand.Next(RandomNameGenerator.nicknames.Length)] + "\"";
    else
      return string.Empty;
  }
}
