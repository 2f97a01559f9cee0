//NEW GetNextTarget delegate for all movement scripts to utilize
//Returns a vector of targets, since an AI needs to be able to track
//more than just the next node.
public delegate UnityEngine.Vector3[] GetNextTargetDelegate(Pathfinding.Path p, UnityEngine.Vector3 currentPosition);
