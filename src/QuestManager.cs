using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The quest of the level the player is in. Quests added by the world (the tutorial's) run first, in
/// order; a generated level gets one from its content: its boss, the oracle's quest props, or else
/// all its enemies. A completed quest opens the level's exit and the next level's entrance.
/// </summary>
public class QuestManager : Singleton<QuestManager>
{
	public event QuestEventHandler OnQuestCompleted;

	private List<int> queuedEnemyCounts = new List<int>();
	private Quest currentQuest;
	private int currentQuestTarget;
	private bool currentQuestCompleted;
	private int questLevelIndex;
	private int questVersion;

	public void AddDefeatEnemiesQuest(int count)
	{
		queuedEnemyCounts.Add(count);
	}

	/// <summary>
	/// Starts the first quest once the world is generated.
	/// </summary>
	public void SetCurrentQuest()
	{
		MoveOntoNextQuest();
	}

	/// <summary>
	/// The next quest: a queued one, else the current level's. LevelTrigger calls it when the leader
	/// enters a level (the level index has already advanced).
	/// </summary>
	public void MoveOntoNextQuest()
	{
		EndCurrentQuest();
		questLevelIndex = Singleton<GameManager>.Instance.GetCurrentLevelIndex();
		if (queuedEnemyCounts.Count > 0)
		{
			int count = queuedEnemyCounts[0];
			queuedEnemyCounts.RemoveAt(0);
			Begin(new DefeatAnyEnemy(count), count);
		}
		else if (HasGeneratedLevels())
		{
			// Waits a frame so that a level activated just now has spawned its enemies.
			StartCoroutine(BeginLevelQuest(questVersion));
		}
		else
		{
			Begin(new CompleteTutorial(), 0);
		}
	}

	IEnumerator BeginLevelQuest(int version)
	{
		yield return null;
		if (version == questVersion)
		{
			BuildLevelQuest(questLevelIndex);
		}
	}

	bool HasGeneratedLevels()
	{
		return Singleton<LevelGenerator>.Instance != null && Singleton<LevelGenerator>.Instance.levelCount > 0;
	}

	void BuildLevelQuest(int levelIndex)
	{
		LevelGenerator levels = Singleton<LevelGenerator>.Instance;
		Vector3 center = levels.GetLevelCenter(levelIndex);
		float half = levels.levelSize * 0.5f;

		int enemyCount = 0;
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Enemy"))
		{
			Enemy enemy = go.GetComponent<Enemy>();
			if (enemy == null || enemy.summoned || enemy.isDestroyed() || !IsInside(go.transform.position, center, half))
			{
				continue;
			}
			if (levelIndex == levels.levelCount - 1 && enemy is Boss)
			{
				Begin(new DefeatBoss(enemy.unitClass), 1);
				return;
			}
			enemyCount++;
		}

		int questProps = 0;
		foreach (QuestItem item in FindObjectsOfType<QuestItem>())
		{
			if (IsInside(item.transform.position, center, half))
			{
				questProps++;
			}
		}
		if (questProps > 0)
		{
			Begin(new DestroyDelphiProp(questProps), questProps);
			return;
		}
		Begin(new DefeatAnyEnemy(enemyCount), enemyCount);
	}

	static bool IsInside(Vector3 position, Vector3 center, float half)
	{
		return Mathf.Abs(position.x - center.x) <= half && Mathf.Abs(position.z - center.z) <= half;
	}

	void Begin(Quest quest, int target)
	{
		currentQuest = quest;
		currentQuestTarget = target;
		currentQuestCompleted = false;
		quest.OnQuestCompleted += HandleQuestCompleted;
		quest.Activate();
		// The boss level shows the boss's life meter (GUIManager keeps it shown there once displayed).
		if (quest is DefeatBoss && Singleton<GameManager>.Instance.GetPlayerManager() != null)
		{
			Singleton<GameManager>.Instance.GetPlayerManager().GetGUIManager().GetPlayerGUIInstance().bossLifeMeter.gameObject.SetActive(true);
		}
		// A level with nothing to do is done at once.
		if (quest is DefeatAnyEnemy && target <= 0)
		{
			quest.ForceComplete();
		}
	}

	void EndCurrentQuest()
	{
		questVersion++;
		if (currentQuest != null)
		{
			currentQuest.OnQuestCompleted -= HandleQuestCompleted;
			currentQuest.Deactivate();
			currentQuest = null;
		}
	}

	void HandleQuestCompleted(Quest quest)
	{
		if (quest != currentQuest || currentQuestCompleted)
		{
			return;
		}
		currentQuestCompleted = true;
		OpenExit(questLevelIndex);
		// The boss defeated ends the world: the victory walk, then the next world.
		if (quest is DefeatBoss)
		{
			new GameObject("EndLevelEvent").AddComponent<EndLevelEvent>();
		}
		if (OnQuestCompleted != null)
		{
			OnQuestCompleted(quest);
		}
		// Without generated levels no entrance moves the quests on, so the next one starts now.
		if (!HasGeneratedLevels() && quest == currentQuest && !(quest is CompleteTutorial))
		{
			MoveOntoNextQuest();
		}
	}

	/// <summary>
	/// Opens the level's exit doors, and the next level's entrance once that level is active. In a
	/// world without generated levels, every exit of the scene opens.
	/// </summary>
	void OpenExit(int levelIndex)
	{
		if (!HasGeneratedLevels())
		{
			foreach (LevelTrigger trigger in FindObjectsOfType<LevelTrigger>())
			{
				if (!trigger.IsEntrance())
				{
					trigger.OpenDoors();
				}
			}
			return;
		}
		LevelHolder holder = GetLevelHolder(levelIndex);
		LevelTrigger exit = holder != null ? GetTrigger(holder.levelExit) : null;
		if (exit != null)
		{
			exit.OpenDoors();
		}
		LevelHolder next = GetLevelHolder(levelIndex + 1);
		LevelTrigger entrance = next != null ? GetTrigger(next.levelEntrance) : null;
		if (entrance != null)
		{
			StartCoroutine(OpenWhenActive(entrance));
		}
	}

	IEnumerator OpenWhenActive(LevelTrigger trigger)
	{
		int version = questVersion;
		while (trigger != null && !trigger.gameObject.activeInHierarchy && version == questVersion)
		{
			yield return null;
		}
		if (trigger != null && version == questVersion)
		{
			trigger.OpenDoors();
		}
	}

	static LevelHolder GetLevelHolder(int levelIndex)
	{
		GameObject go = GameObject.Find("LevelHolder" + levelIndex);
		return go != null ? go.GetComponent<LevelHolder>() : null;
	}

	static LevelTrigger GetTrigger(GameObject door)
	{
		if (door == null)
		{
			return null;
		}
		LevelTrigger[] triggers = door.GetComponentsInChildren<LevelTrigger>(true);
		return triggers.Length > 0 ? triggers[0] : null;
	}

	/// <summary>
	/// A spawned enemy (Pandora's) adds to the enemies to defeat; the count so far is kept.
	/// </summary>
	public void IncreaseCurrentQuestEnemyCount(int amount)
	{
		DefeatAnyEnemy quest = currentQuest as DefeatAnyEnemy;
		if (quest == null || currentQuestCompleted)
		{
			return;
		}
		int defeated = Mathf.RoundToInt(quest.GetProgress() * currentQuestTarget);
		quest.OnQuestCompleted -= HandleQuestCompleted;
		quest.Deactivate();

		DefeatAnyEnemy larger = new DefeatAnyEnemy(currentQuestTarget + amount);
		currentQuest = larger;
		currentQuestTarget += amount;
		larger.OnQuestCompleted += HandleQuestCompleted;
		larger.Activate();
		larger.ForceProgress((float)defeated / currentQuestTarget);
	}

	/// <summary>
	/// The HUD line: the quest and how far it is.
	/// </summary>
	public string GetCurrentQuestProgress()
	{
		if (currentQuest == null)
		{
			return string.Empty;
		}
		if (currentQuest is CompleteTutorial)
		{
			return currentQuest.GetDescription();
		}
		if (currentQuestTarget > 0 && !(currentQuest is DefeatBoss))
		{
			int done = currentQuestCompleted ? currentQuestTarget : Mathf.RoundToInt(currentQuest.GetProgress() * currentQuestTarget);
			return currentQuest.GetDescription() + " " + done + "/" + currentQuestTarget;
		}
		float progress = currentQuestCompleted ? 1f : currentQuest.GetProgress();
		return currentQuest.GetDescription() + " " + Mathf.RoundToInt(progress * 100f) + "%";
	}

	/// <summary>
	/// Drops every quest; the next world adds and sets its own.
	/// </summary>
	public void Reset()
	{
		StopAllCoroutines();
		EndCurrentQuest();
		queuedEnemyCounts.Clear();
		currentQuestTarget = 0;
		currentQuestCompleted = false;
	}
}
