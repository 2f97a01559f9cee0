/*
 * Adds nothing to BonusManager; all behaviour comes from the base class.
 */
using UnityEngine;


public class BonusManagerSparta : BonusManager
{
}
