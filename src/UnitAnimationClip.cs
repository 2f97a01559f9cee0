/*
 * Defines an immutable animation descriptor that pairs a clip name with an interruption priority
 * and a loop flag. The constructor is private, so the static fields below are the only instances.
 * In them, non-looping clips use priorities 10 to 40 and looping clips use 50 or 60, and each
 * "ATRAS" clip repeats the priority and loop flag of the clip it matches.
 */
using UnityEngine;


/// <summary>
/// Being sealed, with a private constructor, lets callers compare instances by reference.
/// </summary>
public sealed class UnitAnimationClip {
    
    public readonly string clip;
    public readonly int priority;
    public readonly bool loop;
    
    /// <summary>
    /// All three values are fixed at construction and cannot change afterward.
    /// </summary>
    private UnitAnimationClip(string clip, int priority, bool loop) {
        this.clip = clip;
        this.priority = priority;
        this.loop = loop;
    }
    
    // Priority MASK: Allows interruptions. Priority per animation:
    // 10: Things that must not be interrupted
    // 20: Things that are unlikely to be interrupted
    // 30: Things that can be interrupted, but when they end, they should return to the idle animation
    // 40+: Things that can be interrupted, but when they end they should return to the idle animation
    // 50+: Idle animation
    // 60+: Always displayable animations
    
    // Animations that can be played
    public static readonly UnitAnimationClip MUERE = new UnitAnimationClip("muere", 10, false);
    /// <summary>
    /// Priority 20 puts this with the rarely interrupted group in the mask above.
    /// </summary>
    public static readonly UnitAnimationClip SALE_VOLANDO = new UnitAnimationClip("saleVolando", 20, false);
    public static readonly UnitAnimationClip DORADO = new UnitAnimationClip("dorado", 20, false);
    public static readonly UnitAnimationClip RECIBE_DANIO = new UnitAnimationClip("recibeDanio", 30, false);
    public static readonly UnitAnimationClip DEFIENDE = new UnitAnimationClip("defiende", 30, false);
    /// <summary>
    /// Every attack, spread, jump, fall and heal clip shares priority 40 and plays once.
    /// </summary>
    public static readonly UnitAnimationClip ATACA = new UnitAnimationClip("ataca", 40, false);
    public static readonly UnitAnimationClip ATACA_ESPECIAL = new UnitAnimationClip("atacaEspecial", 40, false);
    public static readonly UnitAnimationClip ATACA_ESPECIAL_DOS = new UnitAnimationClip("atacaEspecialDos", 40, false);
    public static readonly UnitAnimationClip ATACA_CORRE = new UnitAnimationClip("atacaCorre", 40, false);
    public static readonly UnitAnimationClip DISPERSA = new UnitAnimationClip("dispersa", 40, false);
    public static readonly UnitAnimationClip SALTA = new UnitAnimationClip("salta", 40, false);
    public static readonly UnitAnimationClip CAE = new UnitAnimationClip("cae", 40, false);
    public static readonly UnitAnimationClip DISPERA_CORRE = new UnitAnimationClip("dispersaCorre", 40, false);
    public static readonly UnitAnimationClip CURA = new UnitAnimationClip("cura", 40, false);
    /// <summary>
    /// Priority 50 entries all loop, covering running, turning, sleeping and hiding.
    /// </summary>
    public static readonly UnitAnimationClip CORRE = new UnitAnimationClip("corre", 50, true);
    public static readonly UnitAnimationClip DA_VUELTA = new UnitAnimationClip("daVuelta", 50, true);
    /// <summary>
    /// The two idle clips take the highest value, 60, and loop.
    /// </summary>
    public static readonly UnitAnimationClip IDLE = new UnitAnimationClip("idle", 60, true);
    public static readonly UnitAnimationClip IDLE_ITEM = new UnitAnimationClip("idleCargaItem", 60, true);
    public static readonly UnitAnimationClip CORRE_ITEM = new UnitAnimationClip("correCargaItem", 50, true);
    public static readonly UnitAnimationClip SLEEPING = new UnitAnimationClip("reposo", 50, true);
    public static readonly UnitAnimationClip HIDDEN = new UnitAnimationClip("escondido", 50, true);
    
    /// <summary>
    /// The second group mirrors part of the first, with matching priorities and loop flags.
    /// </summary>
    public static readonly UnitAnimationClip MUERE_ATRAS = new UnitAnimationClip("muereAtras", 10, false);
    public static readonly UnitAnimationClip SALE_VOLANDO_ATRAS = new UnitAnimationClip("saleVolandoAtras", 20, false);
    public static readonly UnitAnimationClip DORADO_ATRAS = new UnitAnimationClip("doradoAtras", 20, false);
    public static readonly UnitAnimationClip RECIBE_DANIO_ATRAS = new UnitAnimationClip("recibeDanioAtras", 30, false);
    public static readonly UnitAnimationClip ATACA_ATRAS = new UnitAnimationClip("atacaAtras", 40, false);
    public static readonly UnitAnimationClip ATACA_ESPECIAL_ATRAS = new UnitAnimationClip("atacaEspecialAtras", 40, false);
    public static readonly UnitAnimationClip ATACA_ESPECIAL_DOS_ATRAS = new UnitAnimationClip("atacaEspecialDosAtras", 40, false);
    public static readonly UnitAnimationClip CURA_ATRAS = new UnitAnimationClip("curaAtras", 40, false);
    public static readonly UnitAnimationClip CORRE_ATRAS = new UnitAnimationClip("correAtras", 50, true);
    public static readonly UnitAnimationClip DA_VUELTA_ATRAS = new UnitAnimationClip("daVueltaAtras", 50, true);
    public static readonly UnitAnimationClip IDLE_ATRAS = new UnitAnimationClip("idleAtras", 60, true);
    
}
