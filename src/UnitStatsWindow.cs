/*
 * Fills a stats panel from one Unit in a single SetStats call. For attack, defense, speed and
 * morale, the panel shows a value plus a coloured modifier. When the modifier is zero, it shows
 * one single-value label and hides the others. Speed and morale are rescaled for display, and
 * health and experience set the widths of three bars.
 */
using UnityEngine;

public class UnitStatsWindow : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel unitTypeLabel;
    public UILabel levelLabel;
    public UILabel lifelLabel;
    public UILabel xpLabel;

    public UILabel attackValueLabel;
    public UILabel attackModifierValueLabel;
    public UILabel attackPlusLabel;
    public UILabel attackUniqueValueLabel;

    public UILabel defenseValueLabel;
    public UILabel defenseModifierValueLabel;
    public UILabel defensePlusLabel;
    public UILabel defenseUniqueValueLabel;

    public UILabel speedValueLabel;
    public UILabel speedModifierValueLabel;
    public UILabel speedPlusLabel;
    public UILabel speedUniqueValueLabel;

    public UILabel moraleValueLabel;
    public UILabel moraleModifierValueLabel;
    public UILabel moralePlusLabel;
    public UILabel moraleUniqueValueLabel;

   

    public UILabel uselessSkillNameLabel;
    public UILabel uselessSkillValueLabel;

    public UISprite portrait;

    public UISprite scalableHealthBar;
    public UISprite scalableXPBar;
    public UISprite scalableMiniHealthBar;

    private const string ANIM_SUFFIX = "_animaciones";
    private const string SPRITE_PREFIX = "portraits_";
    private const string TYPE_PREFIX_ANIMAL = "Animales_";
    private const string TYPE_PREFIX_COMMON = "Comunes_";
    private const string TYPE_PREFIX_HERO = "Heroes_";
    public void SetStats(Unit unit)
    {
        // Relies on UnitTypes order: Philosopher and every later class count as heroes. They show
        // "Hero" as the type and the stats name as the name. Earlier classes show the class name
        // as the type and the unit's own name.
        if (unit.unitClass >= UnitTypes.Philosopher)
        {
            unitTypeLabel.text = "Hero";
            nameLabel.text = UnitStatsManager.GetUnitStats(unit.unitClass).name;
        }
        else
        {
            unitTypeLabel.text = UnitStatsManager.GetUnitStats(unit.unitClass).name;
            // A null nickname also differs from string.Empty, so it would take this branch.
            if (unit.unitNickName != string.Empty)
            {
                nameLabel.text = unit.unitNickName + " " + unit.unitName + " " +unit.unitNameSuffix;
            }
            else
            {
                nameLabel.text = unit.unitName + " "+ unit.unitNameSuffix;
            }
        }
        levelLabel.text = unit.GetLevel().ToString();
        // Current health is rounded to a whole number. For example, 37.6 of 50 shows "38/50".
        lifelLabel.text = Mathf.RoundToInt(unit.currentHealth).ToString("0") + "/" + unit.GetMaxHealth().ToString();
        // Experience is a 0–1 fraction shown as a percentage. For example, 0.42 shows "42/100".
        xpLabel.text = (unit.GetCurrentExperience()*100).ToString("0") + "/" + 100;
        // Every label in the group is made visible again first, because an earlier call for a unit
        // with a zero modifier may have hidden them.
        attackPlusLabel.gameObject.SetActive(true);
        attackValueLabel.gameObject.SetActive(true);
        attackModifierValueLabel.gameObject.SetActive(true);
        attackUniqueValueLabel.gameObject.SetActive(false);

        attackValueLabel.text = unit.GetBaseAttack().ToString();
        // The modifier is current attack minus base attack, rounded. It is green when positive and
        // red when negative. When it is zero, the whole pair is swapped for the single-value label
        // showing base attack.
        attackModifierValueLabel.text = Mathf.Round(unit.GetAttack() - unit.GetBaseAttack()).ToString();
        if (unit.GetAttack() - unit.GetBaseAttack() > 0)
        {
            attackModifierValueLabel.color = Constants.CUSTOM_GREEN;
        }
        else if (unit.GetAttack() - unit.GetBaseAttack() < 0)
        {
            attackModifierValueLabel.color = Color.red;
        }
        else
        {
            attackValueLabel.gameObject.SetActive(false);
            attackModifierValueLabel.gameObject.SetActive(false);
            attackPlusLabel.gameObject.SetActive(false);
            attackUniqueValueLabel.gameObject.SetActive(true);
            attackUniqueValueLabel.text = unit.GetBaseAttack().ToString();
        }

        defenseValueLabel.gameObject.SetActive(true);
        defenseModifierValueLabel.gameObject.SetActive(true);
        defensePlusLabel.gameObject.SetActive(true);
        defenseUniqueValueLabel.gameObject.SetActive(false);

        // Unlike attack, the main label shows current defense, not base. With base 5 and +2 it
        // reads 7 and +2.
        defenseValueLabel.text = Mathf.Round(unit.GetDefense()).ToString();
        defenseModifierValueLabel.text = Mathf.Round(unit.GetDefense() - unit.GetBaseDefense()).ToString();
        defenseModifierValueLabel.color = Color.black;
        if (unit.GetDefense() - unit.GetBaseDefense() > 0)
        {
            defenseModifierValueLabel.color = Constants.CUSTOM_GREEN;
        }
        else if (unit.GetDefense() - unit.GetBaseDefense() < 0)
        {
            defenseModifierValueLabel.color = Color.red;
        }
        else
        {
            defenseValueLabel.gameObject.SetActive(false);
            defenseModifierValueLabel.gameObject.SetActive(false);
            defensePlusLabel.gameObject.SetActive(false);
            defenseUniqueValueLabel.gameObject.SetActive(true);
            defenseUniqueValueLabel.text = unit.GetDefense().ToString();

        }

        speedValueLabel.gameObject.SetActive(true);
        speedModifierValueLabel.gameObject.SetActive(true);
        speedPlusLabel.gameObject.SetActive(true);
        speedUniqueValueLabel.gameObject.SetActive(false);

        // Speed is shown as speed×2−8, so speed 6 reads 4. The modifier is only doubled, because
        // the offset cancels in a difference: +0.5 speed reads +1.
        speedValueLabel.text = Mathf.Round(unit.GetSpeed()*2-8).ToString();
        speedModifierValueLabel.text = Mathf.Round((unit.GetSpeed() - unit.GetBaseSpeed())*2).ToString();
        speedModifierValueLabel.color = Color.black;
        if (unit.GetSpeed() - unit.GetBaseSpeed() > 0)
        {
            speedModifierValueLabel.color = Constants.CUSTOM_GREEN;
        }
        else if (unit.GetSpeed() - unit.GetBaseSpeed() < 0)
        {
            speedModifierValueLabel.color = Color.red;
        }
        else
        {
            speedValueLabel.gameObject.SetActive(false);
            speedModifierValueLabel.gameObject.SetActive(false);
            speedPlusLabel.gameObject.SetActive(false);
            speedUniqueValueLabel.gameObject.SetActive(true);
            speedUniqueValueLabel.text = Mathf.Round(unit.GetSpeed()*2-8).ToString();

        }

        moraleValueLabel.gameObject.SetActive(true);
        moraleModifierValueLabel.gameObject.SetActive(true);
        moralePlusLabel.gameObject.SetActive(true);
        moraleUniqueValueLabel.gameObject.SetActive(false);

        // Morale is scaled by 20. For example, 0.75 reads 15 and a +0.1 difference reads +2.
        moraleValueLabel.text = Mathf.Round(unit.GetMorale()*20).ToString();
        moraleModifierValueLabel.text = Mathf.Round((unit.GetMorale() - unit.GetBaseMorale())*20).ToString();
        moraleModifierValueLabel.color = Color.black;
        if (unit.GetMorale() - unit.GetBaseMorale() > 0)
        {
            moraleModifierValueLabel.color = Constants.CUSTOM_GREEN;
        }
        else if (unit.GetMorale() - unit.GetBaseMorale() < 0)
        {
            moraleModifierValueLabel.color = Color.red;
        }
        else
        {
            moraleValueLabel.gameObject.SetActive(false);
            moraleModifierValueLabel.gameObject.SetActive(false);
            moralePlusLabel.gameObject.SetActive(false);
            moraleUniqueValueLabel.gameObject.SetActive(true);
            moraleUniqueValueLabel.text = Mathf.Round(unit.GetMorale()*20).ToString();

        }

        // The 0–1 health ratio sets the x scale of both the large and the mini health bar. The
        // experience fraction drives the XP bar the same way.
        scalableHealthBar.transform.localScale = new Vector3(unit.GetCurrentHealthRatio(), scalableHealthBar.transform.localScale.y, scalableHealthBar.transform.localScale.z);
        scalableMiniHealthBar.transform.localScale = new Vector3(unit.GetCurrentHealthRatio(), scalableMiniHealthBar.transform.localScale.y, scalableMiniHealthBar.transform.localScale.z);
        scalableXPBar.transform.localScale = new Vector3(unit.GetCurrentExperience(), scalableXPBar.transform.localScale.y, scalableXPBar.transform.localScale.z);
        // Uses the first tk2dSpriteAnimator found on the unit or its children.
        portrait.spriteName = Util.GetSpriteNameFromAnimator(unit.gameObject.GetComponentInChildren<tk2dSpriteAnimator>(), unit.unitClass);

        uselessSkillNameLabel.text = unit.GetUselessSkillName().ToUpper();
        uselessSkillValueLabel.text = unit.GetUselessSkillValue().ToString();
    }
}
