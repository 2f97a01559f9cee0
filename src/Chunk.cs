/*
 * Component holding a chunk's size, indices, forced entrance and content flags, with no behaviour
 * of its own.
 */
using UnityEngine;

public class Chunk : MonoBehaviour {
	public ChunkEntrance forcedEntrance;
	public int sizeX;
	public int sizeZ;
	public int worldIndex;
	public int chunkIndex;
	public int enemyCount;
	public bool hasHero;
	public bool hasBoss;
	public bool startingChunk;
}
