using System;
using UnityEngine;

public class SortingGO_Script : MonoBehaviour {
	
	/// <summary>
	/// The same objects sorted by name, ordinal, so checkpoints are numbered by their names.
	/// </summary>
	public static GameObject[] SortArray(GameObject[] objects) {
		GameObject[] sorted = (GameObject[])objects.Clone();
		Array.Sort(sorted, (a, b) => string.CompareOrdinal(a.name, b.name));
		return sorted;
	}
	
	/// <summary>
	/// The lap rule: passing the checkpoint after the last one counted (1-based) counts it;
	/// passing the first one after the last adds a lap and counts the first again.
	/// </summary>
	public static void countCheckPoint(GameObject checkPoint, ref int checkPointCount, ref int lapCount) {
		GameObject[] checkPoints = SortArray(GameObject.FindGameObjectsWithTag("checkPoints"));
		int passed = Array.IndexOf(checkPoints, checkPoint) + 1;
		if(passed == checkPointCount + 1){
			checkPointCount = passed;
		}else if(passed == 1 && checkPointCount == checkPoints.Length){
			lapCount++;
			checkPointCount = 1;
		}
	}
}
