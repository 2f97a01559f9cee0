/*
 * The market window. Init creates one MarketButton per slot of MarketManager's current market,
 * subscribes to its events, and links the buttons' UIButtonKeys into a vertical ring. Every row's
 * left arrow points to cancel. Update selects the first row once and closes the window on Pause.
 * Buying removes the slot from the shared market list and from the ring, rewires the neighbours,
 * and re-tints the remaining rows. The grid is then repositioned over the next frames before
 * selection moves on.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Signature shared by MarketButton's OnBuy and OnPriceCheck events.
/// </summary>
public delegate void MarketSlotEventHandler(MarketSlot marketSlot);
public class WindowMarket : GUIWindow
{
    public GameObject gridContainter;
    public UIPanel clippingPanel;
    public MarketButton marketButtonPrefab;
    public UIButtonKeys cancelButton;
    public GUIMobModifiersMarket mobModifiersMarket;


    /// <summary>
    /// Set after the first Update, so the first selection happens once and after Start has built
    /// the rows.
    /// </summary>
    bool firstButtonHighlighted = false;
    UIButtonKeys selectedButtonKey;
    List<MarketButton> buttons;

    public override void Start()
    {
        Init();
        
        // Makes every button read as released for this frame, so input held while the window
        // opened is not acted on again.
        Input.ResetInputAxes();

        // Reparenting keeps the world scale by changing localScale, so the prefab's local scale is
        // saved first and restored after.
        Vector3 localScale = transform.localScale;

        transform.parent = GameObject.FindGameObjectWithTag("MainGUIPanel").transform;
        transform.position = Vector3.zero;
        transform.localScale = localScale;
    }
    protected override void Init()
    {
        buttons = new List<MarketButton>();
        UIButtonKeys first = null;
        UIButtonKeys previous = null;
        foreach (MarketSlot marketSlot in MarketManager.Instance.currentWorldMarket)
        {
            MarketButton marketButtonClone = Instantiate(marketButtonPrefab) as MarketButton;

            marketButtonClone.transform.parent = gridContainter.transform;
            // Every row gets the same scroll view, the one on the clipping panel.
            marketButtonClone.Initialize(marketSlot, ((UIScrollView)clippingPanel.gameObject.GetComponent<UIScrollView>()));
            marketButtonClone.OnBuy += new MarketSlotEventHandler(SlotBought);
            marketButtonClone.OnPriceCheck += new MarketSlotEventHandler(HandleOnPriceCheck);
            marketButtonClone.OnFocus += new UIButtonKeyEventHandler(ButtonGainedFocus);
           
            UIButtonKeys button = marketButtonClone.GetComponent<UIButtonKeys>();
            button.selectOnLeft = cancelButton;


            if (previous == null)
                first = button;
            else
            {
                previous.selectOnDown = button;
                button.selectOnUp = previous;
            }
            previous = button;

            buttons.Add(marketButtonClone);
        }

        // Closes the ring: up from the first row wraps to the last, and down from the last wraps
        // to the first. With one slot, first and previous are the same button, so it points to
        // itself both ways.
        if (first != null)
        {
            first.selectOnUp = previous;
            previous.selectOnDown = first;
        }
    }
    void Update()
    {
        if (!firstButtonHighlighted)
        {
            if (buttons.Count > 0)
            {
                // Setting UICamera.selectedObject sends OnSelect to that row, which runs its price
                // check and scroll logic.
                UICamera.selectedObject = buttons[0].gameObject;
                cancelButton.selectOnRight = buttons[0].gameObject.GetComponent<UIButtonKeys>();
            }
            else
            {
                UICamera.selectedObject = cancelButton.gameObject;
            }

            firstButtonHighlighted = true;
        }
        // Pause is ignored while the GUI is fading. Otherwise the state is popped and the window
        // destroys itself.
        if (cInput.GetButtonDown("Pause") && !GameManager.Instance.GetPlayerManager().GetGUIManager().isFading)
        {
            GameManager.Instance.stateManager.PopState();
            Destroy(this.gameObject);
        }
    }

    void SlotBought(MarketSlot marketSlot)
    {

        // Slots are matched by hero alone, and only the first market entry with that hero is
        // removed.
        for (int i = 0; i < MarketManager.Instance.currentWorldMarket.Count; i++)
        {
            if (MarketManager.Instance.currentWorldMarket[i].hero == marketSlot.hero)
            {
                MarketManager.Instance.currentWorldMarket.RemoveAt(i);
                break;
            }
        }
        int indexDelete = 0;
        selectedButtonKey = null;
        // With more than two rows, the bought row's neighbours are linked past it. With rows
        // A,B,C,D and A bought, previous wraps to D and next is B, so D.down=B and B.up=D. Focus
        // then goes to B.
        if (buttons.Count > 2)
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                if (buttons[i].GetMarketSlot().hero == marketSlot.hero)
                {
                    indexDelete = i;
                    UIButtonKeys button = buttons[i].GetComponent<UIButtonKeys>();
                    UIButtonKeys previous;
                    UIButtonKeys next;

                    if (i > 0)
                        previous = buttons[i - 1].GetComponent<UIButtonKeys>();
                    else
                        previous = buttons[buttons.Count - 1].GetComponent<UIButtonKeys>();


                    if (i + 1 < buttons.Count)
                        next = buttons[i + 1].GetComponent<UIButtonKeys>();
                    else
                        next = buttons[0].GetComponent<UIButtonKeys>();

                    previous.selectOnDown = button.selectOnDown;
                    next.selectOnUp = button.selectOnUp;
                    selectedButtonKey = next;
                }
            }
        }
        else
        {
            // With two rows or fewer, the remaining row, if any, points to itself both ways.
            // Buying the last row leaves selectedButtonKey null, so cancel gets focus later.
            for (int i = 0; i < buttons.Count; i++)
            {
                if (buttons[i].GetMarketSlot().hero != marketSlot.hero)
                {
                    UIButtonKeys next = buttons[i].GetComponent<UIButtonKeys>();
                    next.selectOnDown = next;
                    next.selectOnUp = next;
                    selectedButtonKey = next;
                }
                else
                {
                    indexDelete = i;
                }
            }
        }

        cancelButton.selectOnRight = selectedButtonKey;

        // A new delegate instance still unsubscribes, because delegate equality compares the
        // target and the method.
        buttons[indexDelete].OnBuy -= new MarketSlotEventHandler(SlotBought);
        buttons[indexDelete].OnFocus -= new UIButtonKeyEventHandler(ButtonGainedFocus);
        buttons.RemoveAt(indexDelete);

        // Re-tints each remaining row against the mob's current unit counts.
        foreach (MarketButton button in buttons)
        {
            button.Refresh();
        }

        StartCoroutine(WaitAndRepositionGrid());


    }

    /// <summary>
    /// Waits a frame, flags the grid to reposition, and waits one more frame so that the new layout
    /// is in place before the row offsets are reset and focus is moved.
    /// </summary>
    private IEnumerator WaitAndRepositionGrid()
    {
        yield return null;
        gridContainter.GetComponent<UIGrid>().repositionNow = true;
        yield return null;
        for (int i = 0; i < buttons.Count; i++)
        {
            buttons[i].GetComponent<UIButtonOffset>().Reset();
        }

        if (selectedButtonKey != null)
            UICamera.selectedObject = selectedButtonKey.gameObject;
        else
            UICamera.selectedObject = cancelButton.gameObject;
       
       
    }
    /// <summary>
    /// Keeps the cancel button's right arrow pointing at whichever row last gained focus.
    /// </summary>
    void ButtonGainedFocus(UIButtonKeys buttonKey)
    {
            cancelButton.selectOnRight = buttonKey;
    }
    void HandleOnPriceCheck(MarketSlot marketSlot)
    {
        // Uses the same affordability test as MarketButton, with small animals also paid by large
        // ones. The result tells the modifiers panel whether to highlight the cost type's count as
        // payable.
        if (GameManager.Instance.GetMob().GetUnitTypeCount(marketSlot.costType) >= marketSlot.cost
          || (marketSlot.costType == UnitTypes.SmallAnimal 
              && (GameManager.Instance.GetMob().GetUnitTypeCount(UnitTypes.SmallAnimal)+ GameManager.Instance.GetMob().GetUnitTypeCount(UnitTypes.LargeAnimal)) >= marketSlot.cost))
          {
              mobModifiersMarket.HighLightCount(marketSlot.costType, true);
          }
        else
        {
             mobModifiersMarket.HighLightCount(marketSlot.costType, false);
        }
    }
}
