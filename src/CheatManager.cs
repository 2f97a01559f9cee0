/*
 * Gathers keystrokes into a text buffer each frame. When the buffer contains one of a fixed set of
 * code strings, it runs the matching debug action against the game's singletons and clears the
 * buffer. The actions kill nearby enemies, change health, the mob meter, audio or time scale, move
 * pedestrians, or load victory. Most codes also call NotifyCheat, which creates an on-screen
 * GUIText message that a coroutine destroys two seconds later. The buffer persists across frames
 * and is only emptied by a match or trimmed once it grows past MAX_STR_LEN.
 */
using UnityEngine;
using System.Collections;

public class CheatManager : MonoBehaviour 
{
	// Maximum length of characters that can be stored
	const int MAX_STR_LEN = 100;
	
	// Minimum length of characters that must be remaining
	const int MIN_STR_LEN = 10;
	
	// Variable for font for cheat notification purpose
	public Font font;
	
	// List of cheat in string
	string textInput = string.Empty;
	
	
	
	/**********************************Update and trigger CHEAT*******************************/
	void Update ()
	{
		
	
		// Because this is an else-if chain, at most one character is appended per frame; if
		// several listed keys go down in the same frame, only the first one checked is recorded.
		if(Input.GetKeyDown(KeyCode.A))
		{
			textInput+="a";
		}
		else if(Input.GetKeyDown(KeyCode.B))
		{
			textInput+="b";
		}
		else if(Input.GetKeyDown(KeyCode.C))
		{
			textInput+="c";
		}
		else if(Input.GetKeyDown(KeyCode.D))
		{
			textInput+="d";
		}
		else if(Input.GetKeyDown(KeyCode.E))
		{
			textInput+="e";
		}
		else if(Input.GetKeyDown(KeyCode.F))
		{
			textInput+="f";
		}
		else if(Input.GetKeyDown(KeyCode.G))
		{
			textInput+="g";
		}
		else if(Input.GetKeyDown(KeyCode.H))
		{
			textInput+="h";
		}
		else if(Input.GetKeyDown(KeyCode.I))
		{
			textInput+="i";
		}
		else if(Input.GetKeyDown(KeyCode.J))
		{
			textInput+="j";
		}
		else if(Input.GetKeyDown(KeyCode.K))
		{
			textInput+="k";
		}
		else if(Input.GetKeyDown(KeyCode.M))
		{
			textInput+="m";
		}
		else if(Input.GetKeyDown(KeyCode.N))
		{
			textInput+="n";
		}
		else if(Input.GetKeyDown(KeyCode.L))
		{
			textInput+="l";
		}
		else if(Input.GetKeyDown(KeyCode.O))
		{
			textInput+="o";
		}
		else if(Input.GetKeyDown(KeyCode.P))
		{
			textInput+="p";
		}
		else if(Input.GetKeyDown(KeyCode.Q))
		{
			textInput+="q";
		}
		else if(Input.GetKeyDown(KeyCode.R))
		{
			textInput+="r";
		}
		else if(Input.GetKeyDown(KeyCode.S))
		{
			textInput+="s";
		}
		else if(Input.GetKeyDown(KeyCode.T))
		{
			textInput+="t";
		}
		else if(Input.GetKeyDown(KeyCode.U))
		{
			textInput+="u";
		}
		else if(Input.GetKeyDown(KeyCode.V))
		{
			textInput+="v";
		}
		else if(Input.GetKeyDown(KeyCode.W))
		{
			textInput+="w";
		}
		else if(Input.GetKeyDown(KeyCode.X))
		{
			textInput+="x";
		}
		else if(Input.GetKeyDown(KeyCode.Y))
		{
			textInput+="y";
		}
		else if(Input.GetKeyDown(KeyCode.Z))
		{
			textInput+="z";
		}
		else if(Input.GetKeyDown(KeyCode.Alpha0))
		{
			textInput+="0";
		}
		else if(Input.GetKeyDown(KeyCode.Alpha1))
		{
			textInput+="1";
		}
		else if(Input.GetKeyDown(KeyCode.Alpha2))
		{
			textInput+="2";
		}
		else if(Input.GetKeyDown(KeyCode.Alpha3))
		{
			textInput+="3";
		}
		else if(Input.GetKeyDown(KeyCode.Alpha4))
		{
			textInput+="4";
		}
		else if(Input.GetKeyDown(KeyCode.Alpha5))
		{
			textInput+="5";
		}
		else if(Input.GetKeyDown(KeyCode.Alpha6))
		{
			textInput+="6";
		}
		else if(Input.GetKeyDown(KeyCode.Alpha7))
		{
			textInput+="7";
		}
		else if(Input.GetKeyDown(KeyCode.Alpha8))
		{
			textInput+="8";
		}
		else if(Input.GetKeyDown(KeyCode.Alpha9))
		{
			textInput+="9";
		}
		else if(Input.GetKeyDown(KeyCode.KeypadPlus))
		{
			textInput+="+";
		}
		else if(Input.GetKeyDown(KeyCode.KeypadMinus))
		{
			textInput+="-";
		}
		else if(Input.GetKeyDown(KeyCode.KeypadMultiply))
		{
			textInput+="*";
		}
		
		
		// Codes match anywhere in the buffer, so stray keys typed beforehand do not block them.
		// Only the first matching branch runs, and clearing the buffer afterwards stops the same
		// code from firing again next frame.
		if (textInput.Contains("idkfa"))
		{
			//looping all the enemy units and kill them
			if (GameManager.Instance.GetMob().GetTopActor()!=null)
			{
				// Searches a sphere of radius 200 around the leader position; the top actor's unit
				// then instantly kills each collider tagged "Enemy" found there.
				Collider[] hit = Physics.OverlapSphere(GameManager.Instance.GetMob().GetLeaderPos(), 200);
		  
				foreach (Collider c in hit) 
				{
					if(c.tag=="Enemy")
 						GameManager.Instance.GetMob().GetTopActor().unit.InstantKill(c.gameObject.GetComponent<Actor>());
				}
				NotifyCheat("KILL ALL ENEMIES");
			}
			else
			{
				NotifyCheat("YOU NEED AT LEAST ONE OTHER MOBSTER");
			}
			
			textInput = string.Empty;
		}
		
		else if (textInput.Contains("iddqd"))
		{
			// Max health is raised before current health is set on the chasee actor.
			GameManager.Instance.GetMob().GetChaseeActor().unit.SetMaxHealth(99999999);
			GameManager.Instance.GetMob().GetChaseeActor().unit.SetCurrentHealth(100000000);
			NotifyCheat("IMMORTAL PHILOSOPHER");
			
			textInput = string.Empty;
		}
		
		else if (textInput.Contains("+"))
		{
			GameManager.Instance.GetPlayerManager().GetGUIManager().SetMobMeterValue(GameManager.Instance.GetPlayerManager().GetGUIManager().GetMobMeterValue()+.1f);
			NotifyCheat("MOB METER UP");
			
			textInput = string.Empty;
		}
		
		else if (textInput.Contains("-"))
		{
			GameManager.Instance.GetPlayerManager().GetGUIManager().SetMobMeterValue(GameManager.Instance.GetPlayerManager().GetGUIManager().GetMobMeterValue()-.1f);
			NotifyCheat("MOB METER DOWN");
			
			textInput = string.Empty;
		}
		
		else if (textInput.Contains("stopmusic"))
		{
			SoundManager.Instance.DisableMusic();
			NotifyCheat("STOP MUSIC");
			
			textInput = string.Empty;
		}
		
		else if (textInput.Contains("stopsound"))
		{
			SoundManager.Instance.DisableSound();
			NotifyCheat("STOP SOUND");
			
			textInput = string.Empty;
		}
		
		else if (textInput.Contains("mute"))
		{
			// Does the same as "stopmusic" and "stopsound" together.
			SoundManager.Instance.DisableMusic();
			SoundManager.Instance.DisableSound();
			NotifyCheat("MUSIC");
			
			textInput = string.Empty;
		}
		
		else if (textInput.Contains("reordermob"))
		{
			// The mob is reordered and then every member is stopped.
			GameManager.Instance.GetMob().ReorderMob();	
			GameManager.Instance.GetMob().StopAllMob();
			NotifyCheat("REORDER MOB");
			
			textInput = string.Empty;
		}
		
		else if (textInput.Contains("speedup"))
		{
			// Time scale multiplies, so repeated use compounds: 1 → 3 → 9.
			Time.timeScale *= 3;
			NotifyCheat("SPEED UP");
			
			textInput = string.Empty;
		}
		
		else if (textInput.Contains("speeddown"))
		{
			// 0.33 is not an exact inverse of 3: 1 × 3 × 0.33 = 0.99.
			Time.timeScale *= 0.33f;
			NotifyCheat("SPEED DOWN");
			
			textInput = string.Empty;
		}
		else if (textInput.Contains("leaderspeed"))
		{
			GameManager.Instance.GetTargetController().SpeedUp(2f);
			NotifyCheat("LEADER SPEED UP");
			
			textInput = string.Empty;
		}
		
		else if (textInput.Contains("autodie"))
		{
			// Same action as the "*" branch, but with no notification.
			GameManager.Instance.GetMob().GetChaseeActor().unit.AutoDeath();
			
			textInput = string.Empty;
		}
		
		else if (textInput.Contains("*"))
		{
			GameManager.Instance.GetMob().GetChaseeActor().unit.AutoDeath();
			NotifyCheat("AUTO DIE");
			
			textInput = string.Empty;
		}
		
		else if (textInput.Contains("autowin"))
		{
			// Loads victory without showing a notification.
			GameManager.Instance.LoadVictory();
			
			textInput = string.Empty;
		}
		
		else if (textInput.Contains("attractall"))
		{
			Vector3 chasePos = GameManager.Instance.GetMob().GetChaseeActor().transform.position;
			// Every object tagged "Pedestrian" with a Unit is moved onto the chasee actor, except
			// Bureaucrats. Tagged objects without a Unit are logged and left in place.
			GameObject[] crowds = GameObject.FindGameObjectsWithTag("Pedestrian");
			foreach(GameObject crowd in crowds)
			{
				if(crowd.GetComponent<Unit>()==null)
					Debug.Log(crowd.gameObject.name+" tiene tag de pedestrian pero no script ");
				else if (crowd.GetComponent<Unit>().unitClass != UnitTypes.Bureaucrat)
				{
					crowd.transform.position = chasePos;
				}
			}
			
			NotifyCheat("ATTRACT ALL PEDESTRIANS");
			textInput = string.Empty;
		}
		else if (textInput.Contains("7979"))
		{
			
			// Combines the effects of "speedup", "attractall" and "autowin", with a single
			// notification.
			Time.timeScale *= 3;
			// reference of the target transform
			Vector3 chasePos = GameManager.Instance.GetMob().GetChaseeActor().transform.position;
			
			// detect all the pedestrians with the tag
			GameObject[] crowds = GameObject.FindGameObjectsWithTag("Pedestrian");
			
			// teleport all the pedestrians to toward the mob position
			foreach(GameObject crowd in crowds)
   			{
				// debugging in case there's a pedestrian without the script
				if(crowd.GetComponent<Unit>()==null)
					Debug.Log(crowd.gameObject.name+" tiene tag de pedestrian pero no script ");
				
				// teleport the pedestrians except bureaucrat
				else if (crowd.GetComponent<Unit>().unitClass != UnitTypes.Bureaucrat)
				{
					crowd.transform.position = chasePos;
				}
   			}
			
			GameManager.Instance.LoadVictory();
			NotifyCheat("WINNER'S COMBO");
			textInput = string.Empty;
		}
		// Remove part of string if the length is too long (to save memory)
		else if (textInput.Length > MAX_STR_LEN)
		{
			// Keeps MIN_STR_LEN characters from near the end. At length 101 the start is 101 − 10
			// − 1 = 90, so indices 90–99 are kept.
			textInput = string.Empty + textInput.Substring((textInput.Length - MIN_STR_LEN) - 1, MIN_STR_LEN);
		}
	}
	/**********************************END OF Update and trigger CHEAT*******************************/
	
	
	/***************** Create/Destroy Cheat Notification**********************/
	void NotifyCheat(string cheat)
	{
		//new game object
		GameObject messageHolder = new GameObject("CheatNotification");
		// A GUIText position is in viewport space, so this places the text at the left edge, three
		// quarters of the way up the screen.
		messageHolder.transform.position = new Vector3(0, .75f, 0);
		GUIText textObject = messageHolder.AddComponent<GUIText>();
		textObject.font = font;
		textObject.text = "CHEAT ENABLED: "+cheat;
		
		// The coroutine runs on this component, so the message is destroyed through this manager
		// rather than by the message object itself.
		StartCoroutine(WaitAndDestroyMessage(messageHolder));
	}
	
	IEnumerator WaitAndDestroyMessage(GameObject messageHolder)
	{
		// WaitForSeconds follows Time.timeScale, so after "speedup" the message disappears sooner
		// in real time.
		yield return new WaitForSeconds(2);
		Destroy(messageHolder);
	}
	/***************** END OF Create/Destroy Cheat Notification**********************/
	
}
