/*
 * Gives citizen units their voice: each sound hook inherited from RegularUnit picks one of five
 * voice sets from the unit's gender and prefabIndex, then plays the matching clip on this game
 * object through the SoundManager singleton. RegularUnit.Activate attaches the disband, hit and
 * kill handlers to the unit's events, and its TodayIDied calls the death sound, so these overrides
 * only choose a path. All seven methods repeat the same branching, so a change to the index rules
 * has to be made in every one of them.
 */
using UnityEngine;

public class Citizen : RegularUnit {
	
	/// <summary>
	/// For male citizens that are not the old variant, prefab indices below this use the male_1
	/// voice and 4 and above use male_2; for example, index 3 gives male_1 and index 5 gives
	/// male_2.
	/// </summary>
	private const int SMINDEX = 4;
	/// <summary>
	/// Female prefab index that selects the female_1 voice.
	/// </summary>
	private const int SFINDEX1 = 1;
	/// <summary>
	/// Female prefab index that selects the female_2 voice; any female index other than 0, 1 and 7
	/// falls through to female_3.
	/// </summary>
	private const int SFINDEX2 = 7;
	private const int SFINDEX3 = 8;
	/// <summary>
	/// Male prefab index that is checked before the SMINDEX split, so index 2 gets the old-man
	/// voice even though it is below 4.
	/// </summary>
	private const int MALE_OLD_INDEX = 2;
	/// <summary>
	/// Female prefab index for the old-woman voice, tested before the female_1 and female_2
	/// indices.
	/// </summary>
	private const int FEMALE_OLD_INDEX = 0;
	
	/// <summary>
	/// Loads the Citizen stats; unlike the Bureaucrat and Healer it does not call SetAttackMode, so
	/// attack mode keeps whatever value it already had.
	/// </summary>
	void Start () {
		SetBasicStats (UnitTypes.Citizen, false);
	} // Start ()
	
	/// <summary>
	/// The base call plays the generic acquire sound first, then the citizen's own join line is
	/// added, so both are heard when the unit joins.
	/// </summary>
	protected override void PlayUnitAddedSound (){
		base.PlayUnitAddedSound ();
		// Any gender other than Male takes the female branch below.
		if (gender == Gender.Male) {
			// two types of characters:
			if ( prefabIndex == MALE_OLD_INDEX ) {
				// The old voices have their own folders, and their file names carry no sfx_
				// prefix, unlike the male_1 and male_2 clips.
				Singleton<SoundManager>.Instance.PlaySound("Units/citizen_male_old_1/citizen_male_old_1_join", gameObject);
			} else {
				// Example: male index 0, 1 or 3 gives citizen_male_1; index 4 or more gives
				// citizen_male_2.
				Singleton<SoundManager>.Instance.PlaySound((prefabIndex < SMINDEX)?"Units/citizen_male_1/sfx_citizen_male_1_join":"Units/citizen_male_2/sfx_citizen_male_2_join", gameObject);
			}
		} else {
			if ( prefabIndex == FEMALE_OLD_INDEX ) {
				Singleton<SoundManager>.Instance.PlaySound("Units/citizen_female_old_1/citizen_female_old_1_join", gameObject);
			} else {
				// differences given by prefab index:
				string soundNameFemale = "";
				if(prefabIndex == SFINDEX1){
					soundNameFemale = "Units/citizen_female_1/citizen_female_1_join";
				}else if(prefabIndex == SFINDEX2){
					soundNameFemale = "Units/citizen_female_2/citizen_female_2_join";
				}else {
					soundNameFemale = "Units/citizen_female_3/citizen_female_3_join";
				}
				Singleton<SoundManager>.Instance.PlaySound(soundNameFemale, gameObject);
			}
		}
	} // PlayUnitAddedSound()
	
	/// <summary>
	/// RegularUnit.TodayIDied calls this before the base death handling runs; it uses the same
	/// voice choice as the join sound.
	/// </summary>
	protected override void PlayUnitDiedSound(){
		if (gender == Gender.Male) {
			// two types of characters:
			if ( prefabIndex == MALE_OLD_INDEX ) {
				Singleton<SoundManager>.Instance.PlaySound("Units/citizen_male_old_1/citizen_male_old_1_death", gameObject);
			} else {
				Singleton<SoundManager>.Instance.PlaySound((prefabIndex < SMINDEX)?"Units/citizen_male_1/sfx_citizen_male_1_death":"Units/citizen_male_2/sfx_citizen_male_2_death", gameObject);
			}
		} else {
			if ( prefabIndex == FEMALE_OLD_INDEX ) {
				Singleton<SoundManager>.Instance.PlaySound("Units/citizen_female_old_1/citizen_female_old_1_death", gameObject);
			} else {
				// differences given by prefab index:
				string soundNameFemale = "";
				if(prefabIndex == SFINDEX1){
					soundNameFemale = "Units/citizen_female_1/citizen_female_1_death";
				}else if(prefabIndex == SFINDEX2){
					soundNameFemale = "Units/citizen_female_2/citizen_female_2_death";
				}else {
					soundNameFemale = "Units/citizen_female_3/citizen_female_3_death";
				}
				Singleton<SoundManager>.Instance.PlaySound(soundNameFemale, gameObject);
			}
		}
	} // PlayUnitDiedSound()
	
	/// <summary>
	/// Runs on the disband event that RegularUnit.Activate subscribes; when playEffect is false
	/// nothing plays, so a silent disband stays silent.
	/// </summary>
	protected override void TodayIDisbanded (Actor actorToDisband, bool playEffect){
		if (playEffect) {
			if (gender == Gender.Male) {
				// two types of characters:
				if ( prefabIndex == MALE_OLD_INDEX ) {
					Singleton<SoundManager>.Instance.PlaySound("Units/citizen_male_old_1/citizen_male_old_1_leave", gameObject);
				} else {
					Singleton<SoundManager>.Instance.PlaySound((prefabIndex < SMINDEX)?"Units/citizen_male_1/sfx_citizen_male_1_leave":"Units/citizen_male_2/sfx_citizen_male_2_leave", gameObject);
				}
			} else {
				if ( prefabIndex == FEMALE_OLD_INDEX ) {
					Singleton<SoundManager>.Instance.PlaySound("Units/citizen_female_old_1/citizen_female_old_1_leave", gameObject);
				} else {
					// differences given by prefab index:
					string soundNameFemale = "";
					if(prefabIndex == SFINDEX1){
						soundNameFemale = "Units/citizen_female_1/citizen_female_1_leave";
					}else if(prefabIndex == SFINDEX2){
						soundNameFemale = "Units/citizen_female_2/citizen_female_2_leave";
					}else {
						soundNameFemale = "Units/citizen_female_3/citizen_female_3_leave";
					}
					Singleton<SoundManager>.Instance.PlaySound(soundNameFemale, gameObject);
				}
			}
		} // if we need to play effect
	} // TodayIDisbanded()
	
	/// <summary>
	/// Same voice choice as the other hooks, with the heal clip of each set.
	/// </summary>
	protected override void PlayUnitHealedSound(){
		if (gender == Gender.Male) {
			// two types of characters:
			if ( prefabIndex == MALE_OLD_INDEX ) {
				Singleton<SoundManager>.Instance.PlaySound("Units/citizen_male_old_1/citizen_male_old_1_heal", gameObject);
			} else {
				Singleton<SoundManager>.Instance.PlaySound((prefabIndex < SMINDEX)?"Units/citizen_male_1/sfx_citizen_male_1_heal":"Units/citizen_male_2/sfx_citizen_male_2_heal", gameObject);
			}
		} else {
			if ( prefabIndex == FEMALE_OLD_INDEX ) {
				Singleton<SoundManager>.Instance.PlaySound("Units/citizen_female_old_1/citizen_female_old_1_heal", gameObject);
			} else {
				// differences given by prefab index:
				string soundNameFemale = "";
				if(prefabIndex == SFINDEX1){
					soundNameFemale = "Units/citizen_female_1/citizen_female_1_heal";
				}else if(prefabIndex == SFINDEX2){
					soundNameFemale = "Units/citizen_female_2/citizen_female_2_heal";
				}else {
					soundNameFemale = "Units/citizen_female_3/citizen_female_3_heal";
				}
				Singleton<SoundManager>.Instance.PlaySound(soundNameFemale, gameObject);
			}
		}
	} // PlayUnitHealedSound()
	
	/// <summary>
	/// Plays the attack clip under the same gender and index rules.
	/// </summary>
	protected override void PlayHitSoundEffect (){
		if (gender == Gender.Male) {
			// two types of characters:
			if ( prefabIndex == MALE_OLD_INDEX ) {
				Singleton<SoundManager>.Instance.PlaySound("Units/citizen_male_old_1/citizen_male_old_1_atk", gameObject);
			} else {
				Singleton<SoundManager>.Instance.PlaySound((prefabIndex < SMINDEX)?"Units/citizen_male_1/sfx_citizen_male_1_atk":"Units/citizen_male_2/sfx_citizen_male_2_atk", gameObject);
			}
		} else {
			if ( prefabIndex == FEMALE_OLD_INDEX ) {
				Singleton<SoundManager>.Instance.PlaySound("Units/citizen_female_old_1/citizen_female_old_1_atk", gameObject);
			} else {
				// differences given by prefab index:
				string soundNameFemale = "";
				if(prefabIndex == SFINDEX1){
					soundNameFemale = "Units/citizen_female_1/citizen_female_1_atk";
				}else if(prefabIndex == SFINDEX2){
					soundNameFemale = "Units/citizen_female_2/citizen_female_2_atk";
				}else {
					soundNameFemale = "Units/citizen_female_3/citizen_female_3_atk";
				}
				Singleton<SoundManager>.Instance.PlaySound(soundNameFemale, gameObject);
			}
		}
	} // PlayHitSoundEffect()
	
	/// <summary>
	/// Public, unlike the other sound hooks, so code outside the unit can make it cheer.
	/// </summary>
	public override void PlayCheerSoundEffect (){
		if (gender == Gender.Male) {
			// two types of characters:
			if ( prefabIndex == MALE_OLD_INDEX ) {
				Singleton<SoundManager>.Instance.PlaySound("Units/citizen_male_old_1/citizen_male_old_1_celebrate", gameObject);
			} else {
				Singleton<SoundManager>.Instance.PlaySound((prefabIndex < SMINDEX)?"Units/citizen_male_1/sfx_citizen_male_1_celebrate":"Units/citizen_male_2/sfx_citizen_male_2_celebrate", gameObject);
			}
		} else {
			if ( prefabIndex == FEMALE_OLD_INDEX ) {
				Singleton<SoundManager>.Instance.PlaySound("Units/citizen_female_old_1/citizen_female_old_1_celebrate", gameObject);
			} else {
				// differences given by prefab index:
				string soundNameFemale = "";
				if(prefabIndex == SFINDEX1){
					soundNameFemale = "Units/citizen_female_1/citizen_female_1_celebrate";
				}else if(prefabIndex == SFINDEX2){
					soundNameFemale = "Units/citizen_female_2/citizen_female_2_celebrate";
				}else {
					soundNameFemale = "Units/citizen_female_3/citizen_female_3_celebrate";
				}
				Singleton<SoundManager>.Instance.PlaySound(soundNameFemale, gameObject);
			}
		}
	} // PlayCheerSoundEffect()
	
	/// <summary>
	/// Attached to the being-hit event in RegularUnit.Activate; the hit unit argument is not read,
	/// and only this unit's own voice is chosen.
	/// </summary>
	protected override void TodayIWasHit(Unit unitToBeHit){
		if (gender == Gender.Male) {
			// two types of characters:
			if ( prefabIndex == MALE_OLD_INDEX ) {
				Singleton<SoundManager>.Instance.PlaySound("Units/citizen_male_old_1/citizen_male_old_1_hurt", gameObject);
			} else {
				Singleton<SoundManager>.Instance.PlaySound((prefabIndex < SMINDEX)?"Units/citizen_male_1/sfx_citizen_male_1_hurt":"Units/citizen_male_2/sfx_citizen_male_2_hurt", gameObject);
			}
		} else {
			if ( prefabIndex == FEMALE_OLD_INDEX ) {
				Singleton<SoundManager>.Instance.PlaySound("Units/citizen_female_old_1/citizen_female_old_1_hurt", gameObject);
			} else {
				// differences given by prefab index:
				string soundNameFemale = "";
				if(prefabIndex == SFINDEX1){
					soundNameFemale = "Units/citizen_female_1/citizen_female_1_hurt";
				}else if(prefabIndex == SFINDEX2){
					soundNameFemale = "Units/citizen_female_2/citizen_female_2_hurt";
				}else {
					soundNameFemale = "Units/citizen_female_3/citizen_female_3_hurt";
				}
				Singleton<SoundManager>.Instance.PlaySound(soundNameFemale, gameObject);
			}
		}
	} // TodayIWasHit()
	
	/// <summary>
	/// Attached to the kill event; it plays the celebrate clip, the same one PlayCheerSoundEffect
	/// uses.
	/// </summary>
	protected override void TodayIKilled(Unit killer, Unit killed){
		if (gender == Gender.Male) {
			// two types of characters:
			if ( prefabIndex == MALE_OLD_INDEX ) {
				Singleton<SoundManager>.Instance.PlaySound("Units/citizen_male_old_1/citizen_male_old_1_celebrate", gameObject);
			} else {
				Singleton<SoundManager>.Instance.PlaySound((prefabIndex < SMINDEX)?"Units/citizen_male_1/sfx_citizen_male_1_celebrate":"Units/citizen_male_2/sfx_citizen_male_2_celebrate", gameObject);
			}
		} else {
			if ( prefabIndex == FEMALE_OLD_INDEX ) {
				Singleton<SoundManager>.Instance.PlaySound("Units/citizen_female_old_1/citizen_female_old_1_celebrate", gameObject);
			} else {
				// differences given by prefab index:
				string soundNameFemale = "";
				if(prefabIndex == SFINDEX1){
					soundNameFemale = "Units/citizen_female_1/citizen_female_1_celebrate";
				}else if(prefabIndex == SFINDEX2){
					soundNameFemale = "Units/citizen_female_2/citizen_female_2_celebrate";
				}else {
					soundNameFemale = "Units/citizen_female_3/citizen_female_3_celebrate";
				}
				Singleton<SoundManager>.Instance.PlaySound(soundNameFemale, gameObject);
			}
		}
	} // TodayIKilled()
} // Citizen
