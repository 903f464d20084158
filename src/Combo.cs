/*
 * Shows a combo count. It plays the "combo" animation, spawns one "numberPVP" digit sprite per
 * digit at the matching numPos entry, and destroys itself after three seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class Combo : MonoBehaviour 
{
	List<tk2dSprite> numbers;
	public Transform[] numPos;
	public int number;
	public SkeletonAnimation self;
	
	void Start ()
	{
		numbers = new List<tk2dSprite> ();
		SetNumber (number);
		Destroy(gameObject,3);
	}

	public void SetNumber(int num)
	{
		self.state.SetAnimation(0,"combo",false);
		for (int i=0; i<numbers.Count; i++) 
		{

			Destroy(numbers[i]);
		}
		numbers.Clear ();

		// Clamping to 0..999 keeps the text within the three digit slots.
		if (num < 0) {
						num = 0;
				} else if (num > 999) {
						num = 999;
				}

		string numStr = num.ToString ();
		// -1 marks unused slots. For 42 the slots become {4, 2, -1}, so sprites "04" and "02" go
		// to numPos[0] and numPos[1], and numPos needs an entry for each digit shown.
		int[] digits = new int[3]{ -1, -1, -1 };
		int j = 0;
		foreach (char ch in numStr) {
			
			digits [j] = int.Parse (ch.ToString ());
			j++;
		}

		for (int i = 0; i<digits.Length; i++) {
			
			if (digits [i] != -1) {
				
				GameObject prefab = null;
				GameTool.LoadPrefabAsGameObject (ref prefab, "numberPVP", transform);
				prefab.transform.position = numPos [i].position;
				prefab.GetComponent<tk2dSprite> ().SetSprite ("0" + digits [i]);
				numbers.Add (prefab.GetComponent<tk2dSprite> ());
			}
		}
	}
}
