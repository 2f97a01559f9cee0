using UnityEngine;
using System.Collections;

public delegate void MobMeterEventHandler ();

/// <summary>
/// This class manages the rendering and updating of the GUI in the scene.
/// </summary>
public class GUIManager : MonoBehaviour
{
	private const int MAX_PROGRESS_SCALE = 18;										// The max width scale, in pixels, for UI elements
	private const int MAX_MOB_METER_SCALE = 128;									// The max total scale, in pixels, of the mob meter
	private const float TIME_TO_ZERO_MOB_METER = 300;								// The amount of time, in seconds, to take to decrease the mob meter to 0% from 100%
	private const float TIME_BEFORE_DROPPING_MOB_METER = 10f;						// The amount of time, in seconds, that needs to occur before decreasing the mob meter after it has been maxed
	private const float ENEMY_DEFEATED_METER_INCREMENT = 2.5f;						// The amount of points to increase the mob meter whenever an enemy has been defeated
	private const float SPECIAL_ENEMY_DEFEATED_METER_INCREMENT = 5f;				// The amount of points to increase the mob meter whenever a special enemy has been defeated (Mage School, Warrior School)
	private const float BOSS_DEFEATED_METER_INCREMENT = 10f;						// The amount of points to increase the mob meter whenever a boss has been defeated
	private const float PROP_DEFEATED_METER_INCREMENT = 1f;							// The amount of points to increase the mob meter whenever a prop has been destroyed
	private const float UNIT_ADDED_METER_INCREMENT = 1f;							// The amount of points to increase the mob meter whenever a new Unit has been added
	
	/// <summary>
	/// The five areas add up to 1.0, which puts the boundaries at 0.25, 0.65, 0.85 and 0.99 of the
	/// bar, or 32, 83.2, 108.8 and 126.72 scale units. MobMeterUpdated, IsMobMeterMaxed and
	/// FixedUpdate all take their thresholds from sums of these constants.
	/// </summary>
	private const float NEGATIVE_AREA = 0.25f;										// The % worth of meter to make the negative effect area
	private const float NEUTRAL_AREA = 0.4f;										// The % worth of meter to make the neutral area
	private const float POSITIVE_AREA_1 = 0.2f;										// The % worth of meter to make the first positive area
	private const float POSITIVE_AREA_2 = 0.14f;									// The % worth of meter to make the second positive area
	private const float POSITIVE_AREA_3 = 0.01f;									// The % worth of meter to make the third positive area
	private const float NEGATIVE_AREA_COMPENSATION_FACTOR = 15;						// The bonus added to increment rate when in negative area
	
	private const float MAX_SCALE_TEXT = 88f;										// The max scale of the hud text in the mob meter
	private const float SCALE_TEXT_TIME = 0.5f;										// The amount of time to take to display the hud text for the mob meter in the mob meter
	
	private const float RECENT_INCREASE_TIME_LEVEL1 = 2;							// The amount of time to wait before decreasing the mob meter after it has recently increased
	private const float RECENT_INCREASE_TIME_LEVEL2 = 5;							// The amount of time to wait before decreasing the mob meter after it has recently increased
	private const float RECENT_INCREASE_TIME_LEVEL3 = 10;							// The amount of time to wait before decreasing the mob meter after it has recently increased
	
	private const float TIME_TO_FADE_GUI = 0.25f;									// The amount of time it takes to fade in/out the GUI
	
	public PlayerGUI playerGUIPrefab;												// The prefab to create our GUI from
	private PlayerGUI playerGUIInstance;											// The instantiated version of the prefab to create our GUI from
	
	private GUIMinimap minimapGUIInstance;											// The GUI script attached to the minimap panel
	
	public GameObject pauseWindowPrefab;											// The window to display when the game is paused
	
	public GameObject GUIPanel;														// The interface window that holds all the HUD labels
	public Camera GUICamera;														// The GUICamera used to render our interface
	
	public Camera minimapCameraPrefab;												// The minimap camera prefab that renders fog of war to the minimap
	public GameObject minimapPanelPrefab;											// The panel that holds the minimap
	public GameObject minimapPanel;													// The minimap panel that holds the minimap
	
	private bool isGUIShown = false;												// A flag that tells us if the GUI is shown
	public bool isFading {															// A flag that tells us if the GUI is currently fading
		get;
		private set;
	}
	
	[HideInInspector] public int waveCount;											// The current wave that the player is on in the final level
	
	public event MobMeterEventHandler OnMobMeterNegativeEffectStart;				// The event that is triggered when the player enters the negative area of the mob meter
	public event MobMeterEventHandler OnMobMeterNegativeEffectEnd;					// The event that is triggered when the player exits the negative area of the mob meter
	public event MobMeterEventHandler OnMobMeterPositiveOneEffectStart;				// The event that is triggered when the player enters the first positive area of the mob meter
	public event MobMeterEventHandler OnMobMeterPositiveOneEffectEnd;				// The event that is triggered when the player exits the first positive area of the mob meter
	public event MobMeterEventHandler OnMobMeterPositiveTwoEffectStart;				// The event that is triggered when the player enters the second positive area of the mob meter
	public event MobMeterEventHandler OnMobMeterPositiveTwoEffectEnd;				// The event that is triggered when the player exits the second positive area of the mob meter
	public event MobMeterEventHandler OnMobMeterPositiveThreeEffectStart;			// The event that is triggered when the player enters the third positive area of the mob meter
	public event MobMeterEventHandler OnMobMeterPositiveThreeEffectEnd;				// The event that is triggered when the player exits the third positive area of the mob meter

	public event GUIDisplayedEventHandler OnGUIHidden;								// The event that is triggered once the GUI has been hidden
	public event GUIDisplayedEventHandler OnGUIShown;								// The event that is triggered once the GUI is completely visible
	
	private bool hasMobMeterMaxedRecently = false;									// A flag telling us that the mob meter has been maxed out recently
	private float maxedMobMeterTimer = 0f;											// A timer letting us know how long the mob meter has been maxed out
	private float recentIncreaseMobMeterTimer = 0f;									// A timer letting us know how long it's been since the last time the mob meter has increased its value
	private float guiSpeedModifier = 1f;											// The amount to modify our speed value by
	
	private MobMeterState currentMobMeterState = MobMeterState.Normal;				// The current state that the mob meter is at
	private MobMeterBonus currentMobMeterBonus = MobMeterBonus.Neutral;				// Whether we are currently in a mob meter bonus state or not
	private Vector3 mobMeterTextOriginalScale;										// The original scale of the hud text in the mob meter
	
	private GameObject noticeGameObject = null;										// The notice that is displayed when receiving powerups
	private GUIText noticeText = null;												// The text that is displayed when receiving powerups
		
	/// <summary>
	/// Initialize the GUI and its dependencies.
	/// </summary>
	public void Initialize (PlayerManager playerManager)
	{
		// Parent our GUI camera to the GUI root
		GameObject GUIRoot = GameObject.FindGameObjectWithTag("MainGUIRoot");
		// Reparenting moves the camera out of this object's hierarchy, which is why OnDestroy
		// destroys it explicitly. FindGameObjectWithTag returns null when nothing is tagged
		// MainGUIRoot, and this line then throws.
		GUICamera.transform.parent = GUIRoot.transform;
		GUICamera.transform.localScale = Vector3.one;
		
		// Create our GUI
		playerGUIInstance = (PlayerGUI)Instantiate(playerGUIPrefab);
		playerGUIInstance.transform.parent = GUIPanel.transform;
		playerGUIInstance.transform.position = Vector3.zero;
		playerGUIInstance.transform.localScale = Vector3.one;
		
		Camera minimapCamera = (Camera)Instantiate(minimapCameraPrefab);
		minimapCamera.transform.localScale = Vector3.one;
		GameManager.Instance.GetCameraController().SetMinimapCamera(minimapCamera);
		
		// Create our minimap GUI
		minimapPanel = (GameObject)Instantiate(minimapPanelPrefab);
		minimapPanel.transform.parent = GUIPanel.transform;
		minimapPanel.transform.position = Vector3.zero;
		minimapPanel.transform.localScale = Vector3.one;
		minimapPanel.GetComponent<UIAnchor>().uiCamera = GUICamera;
		
		minimapGUIInstance = minimapPanel.GetComponent<GUIMinimap>();
		// For world index 2 and level index 0 this gives the world name followed by "2 - 1": the
		// level is shown 1-based and the world index as stored.
		minimapGUIInstance.worldNameText.text = GameManager.Instance.GetCurrentWorldName() + " " + GameManager.Instance.GetCurrentWorldIndex() + " - " + (GameManager.Instance.GetCurrentLevelIndex() + 1).ToString();
		
		// Set the newly created game object(s) to the GUI layer
		int guiLayer = LayerMask.NameToLayer("PrimaryGUI");
		GlobalStuff.SetLayerToObjectAndChildren(minimapPanel, guiLayer);
		
		// Hide all level progression elements
		playerGUIInstance.encyclopaediaNewEntry.gameObject.SetActive(false);
		playerGUIInstance.arrowEast.gameObject.SetActive(false);
		playerGUIInstance.arrowWest.gameObject.SetActive(false);
		playerGUIInstance.arrowNorth.gameObject.SetActive(false);
		playerGUIInstance.arrowSouth.gameObject.SetActive(false);
		
		QuestManager.Instance.OnQuestCompleted += new QuestEventHandler(QuestCompleted);
		
		// Bind our events
		playerManager.myActiveMob.OnMobCountChanged += new MobCountEventHandler(MobCountUpdated);
		playerManager.myActiveMob.OnWaveWarning += new VoidEventHandler(WaveWarning);
		BindMobMeterEvents(playerManager.myActiveMob);
		
		GameManager.Instance.OnWorldLoaded += new VoidEventHandler(NewWorldLoaded);
		GameManager.Instance.OnLevelAdvanced += new VoidEventHandler(LevelAdvanced);
		
		playerGUIInstance.bossLifeMeter.gameObject.SetActive(false);
		playerGUIInstance.bossLifeMeter.hasBeenDisplayed = false;
		
		// Set the x scale of the mob's meter
		playerGUIInstance.mobMeter.transform.localScale = new Vector3(MAX_MOB_METER_SCALE * 0.45f, playerGUIInstance.mobMeter.transform.localScale.y, playerGUIInstance.mobMeter.transform.localScale.z);
		// Set the color of the mob's meter
		playerGUIInstance.mobMeter.color = Color.yellow;
		
		playerGUIInstance.mobMeterText.text = "Cool Mob";
		playerGUIInstance.mobMeterText.color = Color.black;
		mobMeterTextOriginalScale = playerGUIInstance.mobMeterText.gameObject.transform.localScale;
		
		UIWidget[] allWidgets = GUIPanel.GetComponentsInChildren<UIWidget>();
		MinimapPlane minimapPlane = minimapPanel.GetComponentInChildren<MinimapPlane>();
			
		// Hack to make sure the all widgets re-calculate their alpha when the manager is initialized. Caused black flash upon initialization
		foreach (UIWidget widget in allWidgets) {
			widget.alpha = widget.alpha;	
		}
		
		// Also hack the minimap plane to appear blacked out.
		Color tmpMinimapColor = minimapPlane.renderer.material.color;
		tmpMinimapColor.a = 0f;
		minimapPlane.renderer.material.color = tmpMinimapColor;
		
		isGUIShown = false;
		// Initialize leaves the GUI hidden, so ShowInterface must be called to bring it in. The
		// minimap plane was set to alpha 0 above, so the fade-in ramps it up from there.
		NGUITools.SetActive(GUIPanel, false);
	}
	
	private void OnDestroy ()
	{
		// Removing a freshly built delegate works because removal matches on target and method,
		// not on the delegate instance.
		if (QuestManager.Instance != null) QuestManager.Instance.OnQuestCompleted -= new QuestEventHandler(QuestCompleted);
		if (GUICamera != null) Destroy(GUICamera.gameObject);
		
		if (GameManager.Instance != null) {
			GameManager.Instance.OnWorldLoaded -= new VoidEventHandler(NewWorldLoaded);
			GameManager.Instance.OnLevelAdvanced -= new VoidEventHandler(LevelAdvanced);
			
			if (GameManager.Instance.GetMob() != null) {
				ReleaseMobMeterEvents(GameManager.Instance.GetMob());
			}
		}
	}

	/// <summary>
	/// New units, defeated enemies and destroyed props of the mob raise the mob meter.
	/// </summary>
	private void BindMobMeterEvents (Mob mob)
	{
		// Releasing first keeps one subscription when the same mob is bound again (retry).
		ReleaseMobMeterEvents(mob);
		mob.OnNewUnitAdded += new UnitEventHandler(NewUnitAdded);
		mob.OnEnemyDefeated += new UnitEventHandler(EnemyDefeated);
		mob.OnPropDestroyed += new PropEventHandler(PropDestroyed);
	}
	
	private void ReleaseMobMeterEvents (Mob mob)
	{
		mob.OnNewUnitAdded -= new UnitEventHandler(NewUnitAdded);
		mob.OnEnemyDefeated -= new UnitEventHandler(EnemyDefeated);
		mob.OnPropDestroyed -= new PropEventHandler(PropDestroyed);
	}
	
	/// <summary>
	/// Whenever a new mob is added from the recruitment trigger, update it's values on the GUI
	/// </summary>
	private void NewUnitAdded (Unit unit)
	{
		// If the mob was added, we need to update the stats in the GUI
		Vector3 tmpScale = playerGUIInstance.mobMeter.transform.localScale;
		float meterDelta = 0;
		
		// If character is a Bureaucrat, remove portion of meter
		if (unit.unitClass == UnitTypes.Bureaucrat) {
			// A Bureaucrat lowers the meter by half a unit and, unlike the other paths, does not
			// reset the decay timers.
			meterDelta = -UNIT_ADDED_METER_INCREMENT / 2;
		}
		// Otherwise, add to it
		else {
			meterDelta = UNIT_ADDED_METER_INCREMENT;
			MobMeterIncreased();
		}
		
		// If applying delta in the negative area, add extra bonus to make it feel acceptable
		if ((tmpScale.x / 128f) < NEGATIVE_AREA) {
			meterDelta *= NEGATIVE_AREA_COMPENSATION_FACTOR;
		}
			
		tmpScale.x += meterDelta;
		
		if (tmpScale.x > MAX_MOB_METER_SCALE) {
			tmpScale.x = MAX_MOB_METER_SCALE;
		}
		else if (tmpScale.x < 0f) {
			tmpScale.x = 0f;
		}
		
		playerGUIInstance.mobMeter.transform.localScale = tmpScale;
		MobMeterUpdated();
	}
	
	/// <summary>
	/// Toggle the specified item on or off.
	/// </summary>
	public void SetItemActive (int index, bool active)
	{
		playerGUIInstance.SetItemActive(index, active);
	}
	
	/// <summary>
	/// Adds the speed of a unit to the overall speed
	/// </summary>
	public void SetGUISpeedModifier (float modifier)
	{
		// The modifier is additive from a base of 1. Adding 0.2 and then -0.2 returns it to 1, so
		// a caller removes its effect by passing the negative of what it added.
		guiSpeedModifier += modifier;
		GameManager.Instance.GetMob().NotifyMobCountChanged();
	}
	
	/// <summary>
	/// Update the GUI with the required stats.
	/// </summary>
	private void MobCountUpdated (int newCount)
	{
		// Sums are shown in steps of 5: an attack sum of 47 gives ceil(4.7) × 5 = 25. The "#"
		// format prints nothing for 0, so a zero sum shows an empty label rather than 0.
		playerGUIInstance.attackStat.text = (Mathf.CeilToInt(GameManager.Instance.GetMob().GetAttackSum() / 10f) * 5).ToString("#");
		playerGUIInstance.defenseStat.text = (Mathf.CeilToInt(GameManager.Instance.GetMob().GetDefenseSum() / 10f) * 5).ToString("#");
		playerGUIInstance.hpStat.text = (Mathf.CeilToInt(GameManager.Instance.GetMob().GetHPSum() / 10f) * 5).ToString("#");
		
		// The speed modifier gives adjustments from items, for example. The min/max speed attributes still need to display correctly
		playerGUIInstance.speedStat.text = (Mathf.CeilToInt(GameManager.Instance.GetMob().GetSpeedSum() * guiSpeedModifier / 10f) * 5).ToString("#");
		
		// StatsManager receives the same rounded attack and defense values shown on screen.
		StatsManager.Instance.MaxMobAttack(Mathf.CeilToInt(GameManager.Instance.GetMob().GetAttackSum()/10f)*5);
		StatsManager.Instance.MaxMobDefense(Mathf.CeilToInt(GameManager.Instance.GetMob().GetDefenseSum()/10f)*5);
		StatsManager.Instance.MaxMobSize(newCount);
		StatsManager.Instance.MaxHeroNum(GameManager.Instance.GetMob().GetHeroCount());
	}
	
	/// <summary>
	/// Shows the next wave warning.
	/// </summary>
	private void WaveWarning ()
	{
		// The count is incremented before display, so the first warning reads 1/10. From the tenth
		// call onward the final-wave text is shown with no count.
		waveCount++;
		StartCoroutine(ShowWaveWarning());
	}
	
	private IEnumerator ShowWaveWarning ()
	{
		playerGUIInstance.GUIWaveWarning.parent.gameObject.SetActive(true);
		
		if (waveCount < 10) {
			playerGUIInstance.GUIWaveWarningText.text = "GET READY FOR WAVE ";
			playerGUIInstance.GUIWaveWarning.text = waveCount.ToString() + "/10";
		}
		else {
			playerGUIInstance.GUIWaveWarningText.text = "GET READY FOR THE FINAL WAVE";
			playerGUIInstance.GUIWaveWarning.text = string.Empty;
		}
		
		TweenAlpha aplhaTween = playerGUIInstance.GUIWaveWarning.parent.GetComponent<TweenAlpha>();
		aplhaTween.PlayForward();

		// The warning holds for 2.5 s after the fade-in starts, then gets 0.25 s of reverse fade
		// before the object is switched off.
		yield return new WaitForSeconds(2.5f);
		aplhaTween.PlayReverse();
		
		yield return new WaitForSeconds(0.25f);
		playerGUIInstance.GUIWaveWarning.parent.gameObject.SetActive(false);
	}
	
	private void FixedUpdate ()
	{
		if (GameManager.Instance.stateManager.GetCurrentState() == GameManager.Instance.gameStates.actionPhase && currentMobMeterState == MobMeterState.Normal) {
			// Time.deltaTime read inside FixedUpdate returns the fixed step, so both timers
			// advance in fixed-step seconds.
			maxedMobMeterTimer += Time.deltaTime;
			recentIncreaseMobMeterTimer += Time.deltaTime;
			
			// Drop the meter value
			if (maxedMobMeterTimer > TIME_BEFORE_DROPPING_MOB_METER && hasMobMeterMaxedRecently) {
				// Set the bar back to the start of the last positive area
				SetMobMeterValue(NEGATIVE_AREA + NEUTRAL_AREA + POSITIVE_AREA_1 + POSITIVE_AREA_2);
				hasMobMeterMaxedRecently = false;
			}
			
			// If the mob meter isn't 0, and it hasn't been maxed yet, decrease the value of the meter
			if (playerGUIInstance.mobMeter.transform.localScale.x > 0f && !hasMobMeterMaxedRecently && 
				GameManager.Instance.GetCurrentLevelIndex() != LevelGenerator.Instance.levelCount - 1 && GameManager.Instance.GetCurrentWorldIndex() != 0) {
				Vector3 tmpScale = playerGUIInstance.mobMeter.transform.localScale;
				// The table is indexed directly by the current world index, so it must hold an
				// entry for every world that reaches this point.
				float adjustmentPerWorld = Constants.MOB_METER_ADJUSTMENT_PER_WORLD[GameManager.Instance.GetCurrentWorldIndex()];
				
				// Slow the mob meter's countdown rate down if recently incremented
				if (recentIncreaseMobMeterTimer > RECENT_INCREASE_TIME_LEVEL3) {
					tmpScale.x -= 0.12f * adjustmentPerWorld;
				}
				else if (recentIncreaseMobMeterTimer > RECENT_INCREASE_TIME_LEVEL2) {
					tmpScale.x -= 0.06f * adjustmentPerWorld;
				}
				else if (recentIncreaseMobMeterTimer > RECENT_INCREASE_TIME_LEVEL1) { 
					tmpScale.x -= 0.04f * adjustmentPerWorld;
				}
				else {
					tmpScale.x -= 0.02f * adjustmentPerWorld;
				}
				
				playerGUIInstance.mobMeter.transform.localScale = tmpScale;
				MobMeterUpdated();
			}
				
			// The count is refreshed every fixed step of the action phase, even when meter decay
			// is skipped.
			minimapGUIInstance.enemyCountText.text = QuestManager.Instance.GetCurrentQuestProgress();
		}
	}
	
	/// <summary>
	/// Whenever a narrative enemy has been defeated, update the mob meter
	/// </summary>
	private void EnemyDefeated (Unit enemy)
	{
		float meterDelta = ENEMY_DEFEATED_METER_INCREMENT;
		MobMeterIncreased();
					
		// The same 15× compensation applies here: from scale 10 a defeat adds 37.5 instead of 2.5
		// and lands at 47.5, inside the neutral area.
		if ((playerGUIInstance.mobMeter.transform.localScale.x / 128f) < NEGATIVE_AREA) {
			meterDelta *= NEGATIVE_AREA_COMPENSATION_FACTOR;
		}
		
		Vector3 tmpScale = playerGUIInstance.mobMeter.transform.localScale;
		tmpScale.x += meterDelta;
		// Deltas here are always positive, so only the upper clamp at 128, the value of
		// MAX_MOB_METER_SCALE, is needed.
		if (tmpScale.x > 128f) {
			tmpScale.x = 128f;	
		}
		playerGUIInstance.mobMeter.transform.localScale = tmpScale;
		
		MobMeterUpdated();
	}
	
	/// <summary>
	/// Whenever a prop has been destroyed, update the mob meter 
	/// </summary>
	private void PropDestroyed (Prop prop)
	{
		float meterDelta = 0f;
		meterDelta = PROP_DEFEATED_METER_INCREMENT;
		MobMeterIncreased();
		
		// Compensate when in negative area for more meter progress
		if ((playerGUIInstance.mobMeter.transform.localScale.x / 128f) < NEGATIVE_AREA) {
			meterDelta *= NEGATIVE_AREA_COMPENSATION_FACTOR;
		}
		
		Vector3 tmpScale = playerGUIInstance.mobMeter.transform.localScale;
		tmpScale.x += meterDelta;
		if (tmpScale.x > 128f) {
			tmpScale.x = 128f;	
		}
		playerGUIInstance.mobMeter.transform.localScale = tmpScale;
		
		MobMeterUpdated();
	}
	
	// Fade out and hide the interface
	public void HideInterface ()
	{
		StartCoroutine(WaitAndSetGUI(false));
	}
	
	// Show and fade in the interface
	public void ShowInterface ()
	{
		StartCoroutine(WaitAndSetGUI(true));
	}
	
	/// <summary>
	/// Checks whether the GUI is currently being shown or not
	/// </summary>
	/// <returns>Whether the GUI is currently being shown or not</returns>
	public bool IsGUIShown ()
	{
		return isGUIShown;
	}
	
	private IEnumerator WaitAndSetGUI (bool state)
	{
		isFading = true;
		
		if (state) {
			// If we are currently in a boss level, display the boss meter
			if (GameManager.Instance.GetCurrentWorldIndex() != 0 && playerGUIInstance.bossLifeMeter.hasBeenDisplayed && GameManager.Instance.GetCurrentLevelIndex() == LevelGenerator.Instance.levelCount - 1) {
				playerGUIInstance.bossLifeMeter.gameObject.SetActive(true);
			}
			else {
				playerGUIInstance.bossLifeMeter.gameObject.SetActive(false);
			}
		}
		
		// Setting the value here as opposed to after the fade-out, to fix a bug where game would hang on initialization of > levels, requiring an ALT + TAB
		if (state) {
			isGUIShown = true;
		}
		else {
			isGUIShown = false;	
		}
		
		if (!state) {
			// These are collected while the panel is still active, before it is switched off after
			// the fade.
			UIWidget[] allWidgets = GUIPanel.GetComponentsInChildren<UIWidget>();
			MinimapPlane minimapPlane = minimapPanel.GetComponentInChildren<MinimapPlane>();
			
			// Each frame lowers alpha at 4 per second (1 / 0.25 s), so a widget at full alpha is
			// gone after about 0.25 s. Only the first widget decides when the loop ends, and with
			// no widgets the body still runs once. The minimap plane is held at alpha 0
			// throughout.
			do {
				foreach (UIWidget widget in allWidgets) {
					widget.alpha -= (1f/TIME_TO_FADE_GUI) * Time.deltaTime;	
				}
				
				Color tmpMinimapColor = minimapPlane.renderer.material.color;
				tmpMinimapColor.a = 0f;
				minimapPlane.renderer.material.color = tmpMinimapColor;
				
				yield return null;
			} while (allWidgets.Length > 0 && allWidgets[0].alpha >= 0);
			isGUIShown = false;
			
			if (OnGUIHidden != null) {
				OnGUIHidden();
			}
		}
		
		NGUITools.SetActive(GUIPanel, state);
		
		yield return null;
		if (state) {
			// Widgets are collected only after the panel is active, because
			// GetComponentsInChildren without includeInactive skips inactive objects and would
			// return nothing while the panel is hidden.
			UIWidget[] allWidgets = GUIPanel.GetComponentsInChildren<UIWidget>();
			MinimapPlane minimapPlane = minimapPanel.GetComponentInChildren<MinimapPlane>();
			
			// This mirrors the fade-out: widgets and the minimap plane gain alpha at 4 per second
			// until the first widget passes 1.
			do {
				foreach (UIWidget widget in allWidgets) {
					widget.alpha += (1f/TIME_TO_FADE_GUI) * Time.deltaTime;	
				}
				
				Color tmpMinimapColor = minimapPlane.renderer.material.color;
				tmpMinimapColor.a += (1f/TIME_TO_FADE_GUI) * Time.deltaTime;
				minimapPlane.renderer.material.color = tmpMinimapColor;
				
				yield return null;
			} while (allWidgets.Length > 0 && allWidgets[0].alpha <= 1f);
			// Alpha will accumulate rounding errors through iteration
			foreach(UIWidget widget in allWidgets) {
				widget.alpha = 1f;
			}
			
			// Fade in the GUI fully initialized
			isGUIShown = true;
			if (OnGUIShown != null) {
				OnGUIShown();
			}
			
			// Update the mob count in the GUI when we open it
			MobCountUpdated(GameManager.Instance.GetMob().GetMobCount());
		}

		// This runs after every show or hide, so an arrow or new-entry notice still active from
		// ShowLevelArrow is cut off here.
		playerGUIInstance.encyclopaediaNewEntry.gameObject.SetActive(false);
		playerGUIInstance.arrowEast.gameObject.SetActive(false);
		playerGUIInstance.arrowWest.gameObject.SetActive(false);
		playerGUIInstance.arrowNorth.gameObject.SetActive(false);
		playerGUIInstance.arrowSouth.gameObject.SetActive(false);
		
		yield return null;
		// isFading is cleared one frame after everything else, so it covers the whole show or
		// hide.
		isFading = false;
	}
	
	/// <summary>
	/// Manually adds additional UI GameObjects to GUIPanel
	/// </summary>
	public void AddGameWithAnchorObjectToInterface (GameObject newGameObject)
	{
		newGameObject.transform.parent = GUIPanel.transform;
		newGameObject.transform.position = Vector3.zero;
		newGameObject.transform.localScale = Vector3.one;
		newGameObject.GetComponent<UIAnchor>().uiCamera = GUICamera;
		
		int guiLayer = LayerMask.NameToLayer("PrimaryGUI");
		GlobalStuff.SetLayerToObjectAndChildren(newGameObject, guiLayer);
	}
	
	/// <summary>
	/// Resets the mob meter GUI back to the defaults
	/// </summary>
	public void Reset ()
	{
		// Set the x scale of the mob's meter
		playerGUIInstance.mobMeter.transform.localScale = new Vector3(MAX_MOB_METER_SCALE * 0.45f, playerGUIInstance.mobMeter.transform.localScale.y, playerGUIInstance.mobMeter.transform.localScale.z);
		// Set the color of the mob's meter
		playerGUIInstance.mobMeter.color = Color.yellow;
		
		playerGUIInstance.mobMeterText.text = "Cool Mob";
		playerGUIInstance.mobMeterText.color = Color.black;
		// This undoes any tier enlargement left on the text by PlayMobMeterTextAnim.
		playerGUIInstance.mobMeterText.gameObject.transform.localScale = mobMeterTextOriginalScale;
		
		currentMobMeterState = MobMeterState.Normal;
		
		// Every item slot is cleared here.
		for (int i = 0; i < playerGUIInstance.itemActive.Length; i++) {
			SetItemActive(i, false);
		}
		
		playerGUIInstance.arrowEast.gameObject.SetActive(false);
		playerGUIInstance.arrowWest.gameObject.SetActive(false);
		playerGUIInstance.arrowNorth.gameObject.SetActive(false);
		playerGUIInstance.arrowSouth.gameObject.SetActive(false);
		playerGUIInstance.encyclopaediaNewEntry.gameObject.SetActive(false);
		
		playerGUIInstance.bossLifeMeter.gameObject.SetActive(false);
		playerGUIInstance.bossLifeMeter.hasBeenDisplayed = false;
		
		waveCount = 0;
		
		minimapGUIInstance.worldNameText.text = GameManager.Instance.GetCurrentWorldName() + " " + GameManager.Instance.GetCurrentWorldIndex() + " - " + (GameManager.Instance.GetCurrentLevelIndex() + 1).ToString();
	}
	
	// Whenever the mob meter is increased due to an event, reset progression variables
	private void MobMeterIncreased ()
	{
		recentIncreaseMobMeterTimer = 0f;
		maxedMobMeterTimer = 0f;
	}
	
	// Whenever the mob meter has been updated, sets the state that the meter is in
	private void MobMeterUpdated ()
	{
		// Get the percent value (between 0 and 1) that the meter is currently at
		float mobMeterValue = GetMobMeterValue();
		
		// Adjustable bar area scale factors
		float positiveOneMeterPercentageValue = (NEGATIVE_AREA + NEUTRAL_AREA);
		float positiveTwoMeterPercentageValue = (NEGATIVE_AREA + NEUTRAL_AREA + POSITIVE_AREA_1);
		// Areas are compared with strict < and >, so a value exactly on 0.25, 0.65, 0.85 or 0.99
		// matches no branch below. Colour, text and bonus then stay as they were, and only the
		// maxed check at the end, which uses >=, still applies.
		float positiveThreeMeterPercentageValue = (NEGATIVE_AREA + NEUTRAL_AREA + POSITIVE_AREA_1 + POSITIVE_AREA_2);
		
		// If the meter is in the negative effect area
		if (mobMeterValue < NEGATIVE_AREA) {
			// Set the gradient of the progress bar behind the mob meter to be between Yellow and Red
			playerGUIInstance.mobMeter.color = Color.Lerp(Color.yellow, Color.red, ((1 - mobMeterValue) / NEGATIVE_AREA));
			
			// If the state hasn't changed, perform the necessary code in order to show the new state
			if (currentMobMeterBonus != MobMeterBonus.Negative) {
				// Entering the negative area always replays the text animation, whichever area the
				// meter came from.
				StartCoroutine(PlayMobMeterTextAnim(1f));
				currentMobMeterBonus = MobMeterBonus.Negative;
				playerGUIInstance.mobMeterText.text = "Depressing Mob";
				playerGUIInstance.mobMeterText.color = Color.red;
				
				if (OnMobMeterNegativeEffectStart != null) {
					OnMobMeterNegativeEffectStart();
				}
			}
		}
		// If the meter is in the neutral effect area
		else if (mobMeterValue > NEGATIVE_AREA && mobMeterValue < positiveOneMeterPercentageValue) {
			// Set the gradient of the progress bar behind the mob meter to be between Yellow and Green, and red at points in between like this:  [Red]-->[Yellow]-->[Red]-->[Green]
			if (mobMeterValue < (positiveOneMeterPercentageValue/2f)) {
				playerGUIInstance.mobMeter.color = Color.Lerp(Color.red, Color.yellow, ((mobMeterValue) / POSITIVE_AREA_1));
			}
			else {
				playerGUIInstance.mobMeter.color = Color.Lerp(Color.yellow, Color.green, (mobMeterValue - NEGATIVE_AREA - POSITIVE_AREA_1));
			}
			
			// If the state hasn't changed, perform the necessary code in order to show the new state
			if (currentMobMeterBonus != MobMeterBonus.Neutral) {
				// We had a negative value before so it's hit the threshold	
				if (currentMobMeterBonus == MobMeterBonus.Negative) {
					StartCoroutine(PlayMobMeterTextAnim(1f));
				}
				currentMobMeterBonus = MobMeterBonus.Neutral;
				playerGUIInstance.mobMeterText.text = "Cool Mob";
				playerGUIInstance.mobMeterText.color = Color.black;
				
				// Both end events fire on entering neutral, whether the meter came from the
				// negative or the first positive area, so a handler may receive an end without its
				// own start.
				if (OnMobMeterNegativeEffectEnd != null) {
					OnMobMeterNegativeEffectEnd();
				}
				if (OnMobMeterPositiveOneEffectEnd != null) {
					OnMobMeterPositiveOneEffectEnd();
				}
			}
		}
		// If the meter is in the positive effect area 1
		else if (mobMeterValue > positiveOneMeterPercentageValue && mobMeterValue < positiveTwoMeterPercentageValue) {
			// Set the gradient of the progress bar behind the mob meter to be between Yellow and Green like this:   [Yellow]------>[Green]
			playerGUIInstance.mobMeter.color = Color.Lerp(Color.yellow, Color.green, (mobMeterValue - 0.36363637f));
			
			// If the state hasn't changed, perform the necessary code in order to show the new state
			if (currentMobMeterBonus != MobMeterBonus.PositiveOne) {
				// Animation and sound play only when rising from neutral; dropping back from the
				// second area changes the text silently.
				if (currentMobMeterBonus == MobMeterBonus.Neutral) {
					StartCoroutine(PlayMobMeterTextAnim(1));
					SoundManager.Instance.PlaySound("UI & HUD/mob_status/sfx_hud_mobup_reckless", gameObject);
				}
				currentMobMeterBonus = MobMeterBonus.PositiveOne;
				playerGUIInstance.mobMeterText.text = "Reckless Mob";
				playerGUIInstance.mobMeterText.color = Color.black;
				
				// Now at first positive state, so disable the effects from the neutral state
				if (OnMobMeterPositiveOneEffectStart != null) {
					OnMobMeterPositiveOneEffectStart();
				}
				if (OnMobMeterPositiveTwoEffectEnd != null) {
					OnMobMeterPositiveTwoEffectEnd();
				}
			}
		}
		// If the meter is in the positive effect area 2
		else if (mobMeterValue > positiveTwoMeterPercentageValue && mobMeterValue < positiveThreeMeterPercentageValue) {
			// Set the gradient of the progress bar behind the mob meter to be between Yellow and Green like this:   [Yellow]------>[Green]
			playerGUIInstance.mobMeter.color = Color.Lerp(Color.yellow, Color.green, (mobMeterValue - 0.36363637f));
			
			// If the state hasn't changed, perform the necessary code in order to show the new state
			if (currentMobMeterBonus != MobMeterBonus.PositiveTwo) {
				// As with the first area, the effects play only when rising from the area below.
				if (currentMobMeterBonus == MobMeterBonus.PositiveOne) {
					StartCoroutine(PlayMobMeterTextAnim(1.2f));
					SoundManager.Instance.PlaySound("UI & HUD/mob_status/sfx_hud_mobup_frenetic", gameObject);
				}
				currentMobMeterBonus = MobMeterBonus.PositiveTwo;
				playerGUIInstance.mobMeterText.text = "Frenetic Mob!";
				playerGUIInstance.mobMeterText.color = Color.black;
				
				// Now at second positive state, so disable the effects from the first positive state
				if (OnMobMeterPositiveTwoEffectStart != null) {
					OnMobMeterPositiveTwoEffectStart();
				}
				if (OnMobMeterPositiveOneEffectEnd != null) {
					OnMobMeterPositiveOneEffectEnd();
				}
				if (OnMobMeterPositiveThreeEffectEnd != null) {
					OnMobMeterPositiveThreeEffectEnd();
				}
			}
		}
		// If the meter is in the positive effect area 3, which is the last section
		else if (mobMeterValue > positiveThreeMeterPercentageValue) {
			// Set the gradient of the progress bar behind the mob meter to be between Yellow and Green like this:   [Yellow]------>[Green]
			playerGUIInstance.mobMeter.color = Color.Lerp(Color.yellow, Color.green, (mobMeterValue - 0.36363637f));
			
			// If the state hasn't changed, perform the necessary code in order to show the new state
			if (currentMobMeterBonus != MobMeterBonus.PositiveThree) {
				// Sound and the 1.5× animation play whichever area the meter came from.
				SoundManager.Instance.PlaySound("UI & HUD/mob_status/sfx_hud_mobup_mechachaotic", gameObject);	
				StartCoroutine(PlayMobMeterTextAnim(1.5f));
				currentMobMeterBonus = MobMeterBonus.PositiveThree;
				playerGUIInstance.mobMeterText.text = "Mega Chaotic Mob!!";
				playerGUIInstance.mobMeterText.color = Color.black;
				
				// Now at third positive state, so disable the effects from the second positive state
				if (OnMobMeterPositiveThreeEffectStart != null) {
					OnMobMeterPositiveThreeEffectStart();
				}
				if (OnMobMeterPositiveTwoEffectEnd != null) {
					OnMobMeterPositiveTwoEffectEnd();
				}
			}
		}
		
		// Reaching 0.99 (126.72 of 128) starts the hold that FixedUpdate counts down. The flag is
		// not set again until FixedUpdate clears it, so simply staying at the top does not restart
		// the 10 s.
		if (mobMeterValue >= positiveThreeMeterPercentageValue && !hasMobMeterMaxedRecently) {
			hasMobMeterMaxedRecently = true;
			maxedMobMeterTimer = 0f;
		}
	}
	
	/// <summary>
	///  Returns the perceived value of the meter that the player can see
	/// </summary>
	/// <returns>A value between 0 and 1 of the meter's current value</returns>
	public float GetMobMeterValue ()
	{
		return playerGUIInstance.mobMeter.transform.localScale.x / MAX_MOB_METER_SCALE;
	}
	
	/// <summary>
	/// Sets the perceived value of the meter that the player can see
	/// </summary>
	/// <param name="percentage">A value between 0 and 1 to set the meter's perceived value to</param>
	public void SetMobMeterValue (float percentage)
	{
		// The input is clamped to 0..1, so 1.2 gives a full bar of 128. Only the scale changes
		// here; colour, text, bonus and events wait for the next MobMeterUpdated.
		if (percentage < 0f) {
			percentage = 0f;
		}
		if (percentage > 1f) {
			percentage = 1f;
		}
		
		playerGUIInstance.mobMeter.transform.localScale = new Vector3((percentage * MAX_MOB_METER_SCALE), playerGUIInstance.mobMeter.transform.localScale.y, playerGUIInstance.mobMeter.transform.localScale.z);
	}
	
	/// <summary>
	/// Returns whether the mob meter has been maxed out or not
	/// </summary>
	/// <returns>Whether the meter is maxed out</returns>
	public bool IsMobMeterMaxed ()
	{
		// This is strictly above 0.99, so a bar set to exactly 0.99 by FixedUpdate does not count
		// as maxed, whereas MobMeterUpdated flags it at >= 0.99.
		return (playerGUIInstance.mobMeter.transform.localScale.x / MAX_MOB_METER_SCALE) > (NEGATIVE_AREA + NEUTRAL_AREA + POSITIVE_AREA_1 + POSITIVE_AREA_2);
	}
	
	/// <summary>
	/// Whenever the mob meter reaches a new state, perform the scaling display animation with the updated text
	/// </summary>
	private IEnumerator PlayMobMeterTextAnim (float tierAdjustment)
	{
		// The text jumps to 88 and shrinks toward its original scale times the tier factor, so
		// higher tiers (1.2 and 1.5) stay larger. Lerp works on the already-shrunk value, so most
		// of the shrink happens early, and lerpTime reaches 1 after 0.5 s. The z scale stays at 1.
		Vector3 originalScale = mobMeterTextOriginalScale * tierAdjustment;
		Vector3 tmpScale = new Vector3(MAX_SCALE_TEXT, MAX_SCALE_TEXT, 1f);
		playerGUIInstance.mobMeterText.gameObject.transform.localScale = tmpScale;
		
		float lerpTime = 0;
		
		do {
			lerpTime += Time.deltaTime/SCALE_TEXT_TIME;
			tmpScale.x = Mathf.Lerp(tmpScale.x, originalScale.x, lerpTime);
			tmpScale.y = Mathf.Lerp(tmpScale.y, originalScale.y, lerpTime);
			
			playerGUIInstance.mobMeterText.gameObject.transform.localScale = tmpScale;
			yield return null;
		} while (tmpScale.x != originalScale.x);
	}
	
	/// <summary>
	/// Whenever the player completes the level quest, open up the next levels
	/// - Enable minimap arrows in the direction of the opened up entrance
	/// - Play new level increased arrow sprite animation
	/// </summary>
	private void QuestCompleted (Quest quest)
	{
		// Only if there is another level can we perform this operation
		if (GameManager.Instance.GetCurrentLevelIndex() < LevelGenerator.Instance.levelCount - 1) {
			GameObject exit = WorldGenerator.Instance.GetLevelExit(GameManager.Instance.GetCurrentLevelIndex());
			MinimapTrigger exitMinimapTrigger = exit.GetComponent<MinimapTrigger>();
			
			SoundManager.Instance.PlaySound("UI & HUD/sfx_area_finished");
		
			// Based on what direction the new level opened up, show the minimap arrows determining where the player should head next
			if (exitMinimapTrigger.direction == new Vector3(0, 0, 1)) {
				StartCoroutine(ShowLevelArrow(playerGUIInstance.arrowNorth.gameObject));
			}
			else if (exitMinimapTrigger.direction == new Vector3(0, 0, -1)) {
				StartCoroutine(ShowLevelArrow(playerGUIInstance.arrowSouth.gameObject));
			}
			else if (exitMinimapTrigger.direction == new Vector3(1, 0, 0)) {
				StartCoroutine(ShowLevelArrow(playerGUIInstance.arrowEast.gameObject));
			}
			else if (exitMinimapTrigger.direction == new Vector3(-1, 0, 0)) {
				StartCoroutine(ShowLevelArrow(playerGUIInstance.arrowWest.gameObject));
			}
		}
	}
	
	/// <summary>
	/// Shows the level increased minimap arrow for 4 seconds then hides it
	/// </summary>
	private IEnumerator ShowLevelArrow (GameObject levelArrow)
	{
		levelArrow.SetActive(true);
		
		yield return new WaitForSeconds(4f);
		
		levelArrow.SetActive(false);
	}
	
	/// <summary>
	/// Returns the current state that the mob meter is in as a MobMeterState
	/// </summary>
	public MobMeterState GetCurrentMobMeterState ()
	{
		return currentMobMeterState;	
	}
	
	/// <summary>
	/// Sets the current state that the mob meter is in as a MobMeterState
	/// </summary>
	public void SetCurrentMobMeterState (MobMeterState mobMeterState)
	{
		currentMobMeterState = mobMeterState;
	}
	
	/// <summary>
	/// Returns the instantiated version of the player GUI
	/// </summary>
	/// <returns>The PlayerGUI script instance of the player GUI</returns>
	public PlayerGUI GetPlayerGUIInstance ()
	{
		return playerGUIInstance;
	}
	
	/// <summary>
	/// Whenever a new world is loaded, attach the events for the new mob and reset the appropriate states
	/// </summary>
	private void NewWorldLoaded ()
	{
		GameManager.Instance.GetMob().OnMobCountChanged += new MobCountEventHandler(MobCountUpdated);
		GameManager.Instance.GetMob().OnWaveWarning += new VoidEventHandler(WaveWarning);
		BindMobMeterEvents(GameManager.Instance.GetMob());
		waveCount = 0;
		minimapGUIInstance.worldNameText.text = GameManager.Instance.GetCurrentWorldName() + " " + GameManager.Instance.GetCurrentWorldIndex() + " - " + (GameManager.Instance.GetCurrentLevelIndex() + 1).ToString();
		
		// Stats are refreshed at once rather than waiting for the next count change.
		MobCountUpdated(GameManager.Instance.GetMob().GetMobCount());
	}
	
	/// <summary>
	/// Whenever a new level is advanced to, update the level text to display the new area name
	/// </summary>
	private void LevelAdvanced ()
	{
		minimapGUIInstance.worldNameText.text = GameManager.Instance.GetCurrentWorldName() + " " + GameManager.Instance.GetCurrentWorldIndex() + " - " + (GameManager.Instance.GetCurrentLevelIndex() + 1).ToString();
	}
}
