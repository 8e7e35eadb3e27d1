/*
 * Links one rewarded-ad id to a target object and a message name.
 */
using UnityEngine;

[System.Serializable]
public class adsFlow
{

		public string id;
		public GameObject target;
		public string func;
}
