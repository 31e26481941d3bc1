/*
 * Maps each known speaker name to an index. VNUIManager.ChangeName reports names missing here, and
 * "None" clears the speaker.
 */
using UnityEngine;
using System.Collections.Generic;

public static class VNScriptNames {

	public static Dictionary<string,int> names;

	static VNScriptNames() {
		Dictionary<string , int> VNnames = new Dictionary<string , int> ();
		VNnames.Add ("Jonathan", 0);
		VNnames.Add ("Alex", 1);
		VNnames.Add ("Lilian", 2);
		VNnames.Add ("Jorang", 3);
		VNnames.Add ("Jojo", 4);
		VNnames.Add ("None", 5);
		names = VNnames;
	}
}
