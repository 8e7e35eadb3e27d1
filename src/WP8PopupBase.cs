/*
 * Shared popup data; OnComplete starts as an empty delegate, so invoking it needs no subscriber.
 */
using System;
using UnityEngine;


public class WP8PopupBase : MonoBehaviour  {
	
	public string title;
	public string message;
	
	
	public System.Action<WP8DialogResult> OnComplete = delegate { };


}
