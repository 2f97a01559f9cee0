/** Sets the Heuristic to use.
 * The heuristic is more known as the 'H' score. This is an estimated cost from a node to the target.
 * The G score is the cost of the path from the start node to that node. The F score which is what
 * the pathfinding algoritm sorts it's nodes by is normally: \a F = \a G + \a H.
 * \see AstarPath::heuristic
 */
public enum Heuristic {
	/**  A standard, quite fast  but inaccurate heuristic. Suitable for a 4-Directional graph */
	Manhattan,
	/**  Another standard heuristic, very inaccurate but extremely fast. Suitable for an 8-Directional graph */
	DiagonalManhattan,
	/** Accurate heuristic for a 3-dimensional graphs. Sligtly slower than Manhattan.
	  * If you use a 4-Directional or a 6-Directional graph, this is the most accurate heuristic.
	  * If you are using an 8-Directional graph, this heuristic will not be as fast,
	  * but it will not be inadmissable either.
	  */
	Euclidean,
	/** Use this to disable the heuristic completely. Not recommended. */
	None
}
