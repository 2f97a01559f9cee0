/** Determines how a call to UpdateGraphs should be delayed over several frames.
 * Usually if a graph update is expected to take more than a few milliseconds, it is preferrable
 * to split it up over several frames. This causes some overhead, but can make the game perform better, even
 * though the processing for the graph update might take longer.
 * 
 * \note This is not relevant for GraphUpdateObject#internalUpdate updates.
 * 
 * \since 3.1
 */
public enum GraphUpdateThreading {
	/** Run the whole update in one frame.
	 * The graph updates are queued and as soon as possible without breaking projects using older versions of the system,
	 * it will be improved so that threading will always be used for all graph update types.
	 * Currently this is used as the default mode and will thus ensure compatibility with other scripts.
	 */
	UnityThread = 0,
	/** Split up the graph update over several frames.
	 * First Prepare() will run as a coroutine in the Unity main thread, then
	 * CalculateNodes(int) will run in a separate thread:
	 * \snippet RuntimeExamples/GraphUpdates/GraphUpdateExample1.cs 0
	 * Afterwards UpdateNodes() will run as a coroutine in the Unity thread.
	 */
	SeparateThread = 1,
	/** Split up the graph update over several frames.
	 * First Init() will be called in the Unity thread, this is to enable initialization which
	 * is not thread safe to take place. Then Prepare() will run as previously but as a coroutine.
	 * Then CalculateNodes(int) will run in a separate thread and finally UpdateNodes()
	 * will run in as a coroutine in the Unity thread.
	 */
	SeparateAndUnityInit = 2,
}
