/** How to visualize the graph.
 * \see AstarPath::debugMode
 */
public enum GraphDebugMode {
	/// <summary>
	/// Areas is value 0, so a default GraphDebugMode shows areas.
	/// </summary>
	Areas,
	G,
	H,
	F,
	Penalty,
	Connections,
	Tags
}
