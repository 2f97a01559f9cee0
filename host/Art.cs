// The engine's part: blank placeholder art (tk2d sprite collections and clip libraries, materials, meshes, particle systems), made in code.
using System;
using System.Reflection;
using UnityEngine;

public static class Art
{
	public static tk2dSpriteCollectionData collection;
	public static tk2dSpriteAnimation units, foliage;
	public static Material material;

	// Called between BeginPrefabs and EndPrefabs.
	public static void Build()
	{
		collection = new GameObject("blankCollection").AddComponent<tk2dSpriteCollectionData>();
		collection.spriteDefinitions = new[] { new tk2dSpriteDefinition { name = "blank" } };
		material = Material("blank");
		// Every clip a unit plays, named as UnitAnimationClip names them; loops or one-shots as it says.
		FieldInfo[] fields = typeof(UnitAnimationClip).GetFields(BindingFlags.Public | BindingFlags.Static);
		tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[fields.Length];
		for (int i = 0; i < fields.Length; i++)
		{
			UnitAnimationClip c = (UnitAnimationClip)fields[i].GetValue(null);
			clips[i] = Clip(c.clip, c.loop ? 4 : 6, c.loop ? 8f : 12f, c.loop);
			// Attacks, special attacks and jumps act on an event frame (Attacking, SpecialAttacking, StartJumping).
			if (c.clip.StartsWith("ataca") || c.clip == "salta")
			{
				clips[i].frames[3].triggerEvent = true;
				clips[i].frames[3].eventInfo = "hit";
			}
		}
		units = Library("unitAnimations", clips);
		foliage = Library("foliageAnimations", Clip("idle", 4, 4f, true));
	}

	public static tk2dSpriteAnimationClip Clip(string name, int frames, float fps, bool loop)
	{
		tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip { name = name, fps = fps, wrapMode = loop ? tk2dSpriteAnimationClip.WrapMode.Loop : tk2dSpriteAnimationClip.WrapMode.Once, frames = new tk2dSpriteAnimationFrame[frames] };
		for (int i = 0; i < frames; i++)
		{
			clip.frames[i] = new tk2dSpriteAnimationFrame { spriteCollection = collection };
		}
		return clip;
	}

	public static tk2dSpriteAnimation Library(string name, params tk2dSpriteAnimationClip[] clips)
	{
		tk2dSpriteAnimation library = new GameObject(name).AddComponent<tk2dSpriteAnimation>();
		library.clips = clips;
		return library;
	}

	public static Material Material(string name)
	{
		return new Material(Shader.Find("Diffuse")) { name = name };
	}

	// A tk2d sprite, animated from the library when one is given.
	public static tk2dSprite Sprite(GameObject go, tk2dSpriteAnimation library = null, bool play = false)
	{
		tk2dSprite sprite = go.AddComponent<tk2dSprite>();
		sprite.SetSprite(collection, 0);
		if (library != null)
		{
			tk2dSpriteAnimator animator = go.AddComponent<tk2dSpriteAnimator>();
			animator.Library = library;
			animator.playAutomatically = play;
		}
		return sprite;
	}

	// A mesh renderer with its own blank material and a mesh of the given name (Building reads it).
	public static MeshRenderer Mesh(GameObject go, string meshName)
	{
		go.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = meshName };
		MeshRenderer renderer = go.AddComponent<MeshRenderer>();
		renderer.sharedMaterial = Material(meshName);
		return renderer;
	}

	public static ParticleSystem Particles(GameObject go, float duration, bool loop)
	{
		ParticleSystem ps = go.AddComponent<ParticleSystem>();
		ps.duration = duration;
		ps.loop = loop;
		return ps;
	}

	public static Animation Animation(GameObject go, params string[] clips)
	{
		Animation anim = go.AddComponent<Animation>();
		foreach (string clip in clips)
		{
			anim.AddClip(clip, 0.5f);
		}
		return anim;
	}
}
