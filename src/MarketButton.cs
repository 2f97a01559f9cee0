/*
 * One row of the market list. Initialize fills the labels and icons from the sold unit's stats and
 * the slot's price, then tints the price green or red by whether the mob can pay. Buy raises OnBuy
 * with the stored slot, and Refresh repeats the same tint after the mob has changed. NGUI's hover
 * and select messages raise OnFocus and OnPriceCheck. On selection the row also springs the shared
 * scroll view so that an off-screen row moves back into view. Initialize must run first, because
 * every other member reads the slot and the scroll view it stores.
 */
using UnityEngine;

public class MarketButton : MonoBehaviour
{
    public event MarketSlotEventHandler OnBuy;
    public event MarketSlotEventHandler OnPriceCheck;
    public event UIButtonKeyEventHandler OnFocus;

	public UILabel description;
	public UILabel unitName;
    public UILabel cost;
    public UILabel attack;
    public UILabel defense;
    public UILabel maxHP;
    public UISprite sprite;
    public UISprite costTypeSprite;

    private MarketSlot myMarketSlot;
    /// <summary>
    /// Tracks hover so that OnFocus fires once when the pointer enters, not on every hover message.
    /// </summary>
    private bool isSelected = false;
    private UIScrollView myScrollview;


    private const float SPRITE_SCALE = 2.0f;
    /// <summary>
    /// Height of one row in screen pixels. OnSelect uses it to measure how far a selected row
    /// sticks out above the screen.
    /// </summary>
    private const float BUTTON_HEIGHT = 120.0f;
    private const float BUTTONEER_HEIGHT = 0f;
    
    /// <summary>
    /// Stores the slot and scroll view for later calls, then fills the row. Stats come from the
    /// slot's hero type.
    /// </summary>
    public void Initialize(MarketSlot marketSlot, UIScrollView scrollview)
    {
        myMarketSlot = marketSlot;
        myScrollview = scrollview;

        var unitStats = UnitStatsManager.GetUnitStats(marketSlot.hero);
        unitName.text = unitStats.name;
        unitName.color = Color.black;

        cost.text = "x" + marketSlot.cost;

        //Segun el tipo por el que se te cobra, pongo un icono
        if (marketSlot.costType == UnitTypes.Slave)
        {
            costTypeSprite.spriteName = "iconoEsclavosParaMercado_sprite";
        }
        else if (marketSlot.costType == UnitTypes.Citizen)
        {
            costTypeSprite.spriteName = "iconoCiudadanosParaMercado_sprite";
        }
        else if (marketSlot.costType == UnitTypes.Defender)
        {
            costTypeSprite.spriteName = "iconoDefensoresParaMercado_sprite";
        }
        else if (marketSlot.costType == UnitTypes.Fighter)
        {
            costTypeSprite.spriteName = "iconoGuerrerosParaMercado_sprite";
        }
        else if (marketSlot.costType == UnitTypes.Philosopher)
        {
            costTypeSprite.spriteName = "iconoFilosofosParaMercado_sprite";
        }
        else if (marketSlot.costType == UnitTypes.SmallAnimal
         || marketSlot.costType == UnitTypes.LargeAnimal)
        {
            costTypeSprite.spriteName = "iconoAnimalesParaMercado_sprite";
        }
        else if (marketSlot.costType == UnitTypes.Bureaucrat)
        {
            costTypeSprite.spriteName = "iconoBurocratasParaMercado_sprite";
        }
        // Resizes the widget to the newly chosen sprite, so it has to come after the name is set.
        costTypeSprite.MakePixelPerfect();

        attack.text = unitStats.attack.ToString();
        defense.text = unitStats.defense.ToString();
        maxHP.text = unitStats.maxHealth.ToString();

        description.text = unitStats.abiltyDescription;

        // Affordable when the mob has at least cost units of costType. For a SmallAnimal price,
        // large animals count as well: with cost 3, 1 small and 2 large gives 1+2=3, so the row is
        // green. A LargeAnimal price does not count small ones.
        if (GameManager.Instance.GetMob().GetUnitTypeCount(marketSlot.costType) >= marketSlot.cost
            || (marketSlot.costType == UnitTypes.SmallAnimal
                  && (GameManager.Instance.GetMob().GetUnitTypeCount(UnitTypes.SmallAnimal) + GameManager.Instance.GetMob().GetUnitTypeCount(UnitTypes.LargeAnimal)) >= marketSlot.cost))
        {
            description.color = Constants.CUSTOM_GREEN;
            cost.color = Constants.CUSTOM_GREEN;
        }
        else
        {
            description.color = Color.red;
            cost.color = Color.red;
        }

        sprite.spriteName = Util.GetSpriteNameFromPrefabName(unitStats.prefabName, unitStats.unitClass);
    }

    public MarketSlot GetMarketSlot()
    {
        return myMarketSlot;
    }
    /// <summary>
    /// Checks nothing itself and does nothing when there are no subscribers. The subscriber decides
    /// whether the purchase goes through.
    /// </summary>
    public void Buy()
    {
        if (OnBuy != null)
        {
            OnBuy(myMarketSlot);
        }
    }
    /// <summary>
    /// Re-runs the affordability tint from Initialize against the mob's current counts. The two
    /// tests must stay the same.
    /// </summary>
    public void Refresh()
    {
        if (GameManager.Instance.GetMob().GetUnitTypeCount(myMarketSlot.costType) >= myMarketSlot.cost
            || (myMarketSlot.costType == UnitTypes.SmallAnimal
                  && (GameManager.Instance.GetMob().GetUnitTypeCount(UnitTypes.SmallAnimal) + GameManager.Instance.GetMob().GetUnitTypeCount(UnitTypes.LargeAnimal)) >= myMarketSlot.cost))
        {
            description.color = Constants.CUSTOM_GREEN;
            cost.color = Constants.CUSTOM_GREEN;
        }
        else
        {
            description.color = Color.red;
            cost.color = Color.red;
        }
    }
    /// <summary>
    /// Raises OnFocus with this row's UIButtonKeys so that the window can point its cancel button
    /// at this row.
    /// </summary>
    void OnHover(bool isOver)
    {
        if (!isSelected && isOver)
        {
            isSelected = true;

            if (OnFocus != null)
            {
                OnFocus(GetComponent<UIButtonKeys>());
            }
        }
        if (isSelected && !isOver)
            isSelected = false;



    }

    /// <summary>
    /// The parameter hides the isSelected field, so this method reads only the NGUI selection flag.
    /// </summary>
    void OnSelect(bool isSelected)
    {
        if (isSelected)
        {
            if (OnPriceCheck != null)
            {
                OnPriceCheck(myMarketSlot);
            }

            // Screen-pixel position of the row's pivot, used to test whether the row lies outside
            // the visible screen.
            Vector3 posicion = UICamera.mainCamera.WorldToScreenPoint(transform.position);
            Vector3 dir = transform.localPosition;

            if ((posicion.y + BUTTON_HEIGHT) > Screen.height) //Si el boton de arriba esta fuera de los limites de arriba
            {
                dir = myScrollview.gameObject.transform.localPosition;
                
                // Overflow is rounded down to whole rows. For example, y=1200 on a 1080-pixel
                // screen gives 1320-1080=240, so mod=240 and the panel moves down by 300. At
                // y=1030 the overflow is 70, so mod=0 and the panel moves by 60.
                float diferencia = ( posicion.y + BUTTON_HEIGHT) - Screen.height;
                int mod = Mathf.FloorToInt( diferencia/BUTTON_HEIGHT)*120;

                dir.z = 0;
                dir.x = 0;
                dir.y = dir.y - (mod + 60);

                // Animates the scroll view's panel toward dir, with spring strength 8.
                SpringPanel.Begin(myScrollview.gameObject, dir, 8f);
            }
             else if (posicion.y < 0) //Si el boton de abajo esta fuera de los limites de abajo
            {
                dir.z = 0;
                dir.x = 0;
                // Starts from the row's local y rather than the panel's. For example, local y -900
                // on a 1080-pixel screen gives 120, and the negated target y is -120.
                dir.y = dir.y + (Screen.height - 60);
                SpringPanel.Begin(myScrollview.gameObject, -dir, 8f);
            }
        }

    }
}
