/*
 * Orders Actor objects by their mob's flockSize in descending order, so the largest flock sorts
 * first.
 */
using System.Collections;
using System.Collections.Generic;

public class ActorFlockSizeComparer: IComparer {

    public int Compare(object a, object b) {
        if (((Actor)a).myMob.flockSize < ((Actor)b).myMob.flockSize) {
            return 1;
        } else if (((Actor)a).myMob.flockSize > ((Actor)b).myMob.flockSize) {
            return -1;
        } else {
            return 0;
        }
    }
}
