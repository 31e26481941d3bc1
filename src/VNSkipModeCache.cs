/*
 * Remembers the latest background music item and one looping sound, which removeLoopingSound
 * clears.
 */
using UnityEngine;

public class VNSkipModeCache {

	VNItem currentBGM;

	VNItem repeatingSound;

	public void changeBGM(VNItem item){
		currentBGM = item;
	}

	public void addLoopingSound(VNItem item) {
		repeatingSound = item;
	}

	public void removeLoopingSound() {
		repeatingSound = null;
	}
}
